/*
 * Uploads or downloads the files of one case between a local folder tree and blob storage, then
 * shows each file in a grid with live progress. The constructor reads credentials from an INI file
 * and the case fields from the arguments. When the form is shown, the action argument picks upload
 * or download. Either path first builds a list of CloudFile rows by comparing local write times
 * with blob LastModified, binds that list to the grid, and then starts one transfer per outdated
 * row. Progress callbacks find their row by CloudFile.Index, so each Index must equal the row's
 * position in the bound list.
 */
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs;
using GalteVan;
using TelveVo.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using System.Net.Http;

namespace TelveVo
{
    public partial class CysaFen : Form
    {
        /// <summary>
        /// Fixed INI location. Both ConfigSync and the credentials below are loaded from it.
        /// </summary>
        private string caminhoIni = @"c:/torteza/3duser.ini";
        /// <summary>
        /// Running row number shared by both GetUploadFiles calls of one upload, so the image rows
        /// continue numbering after the dcm rows. It is reset to zero when the upload ends.
        /// </summary>
        private int fileCount;
        private string acao;
        private string pastaLocal;
        private string idClinica;
        private int seqAtend;
        private string uid;
        private string numDicom;
        private string user;
        private string pwd;

        /// <summary>
        /// The argument order is local folder, action, clinic id, sequence number, uid, numDicom.
        /// Fewer than six arguments, or a non-numeric fourth one, throws here, before the form
        /// opens.
        /// </summary>
        public CysaFen(string[] parms)
        {
            InitializeComponent();

            if (!File.Exists(caminhoIni))
            {
                MessageBox.Show("Arquivo 3duser.ini não encontrado!");
                // Returning here leaves every case field null, and the form still opens.
                return;
            }

            // Loads the shared settings that SetUltimoUpload (BaseUrl) and btnReceber_Click
            // (CaminhoImagens) read later.
            ConfigSync.ativo.Carregar(caminhoIni);
            IniFile iniFile = new IniFile(caminhoIni);
            user = iniFile.LerString("Config", "usuario", "");
            pwd = iniFile.LerString("Config", "senha", "");


            // When the plain "senha" entry is empty, the password is read from "senhac" and
            // decrypted through Criptografia.
            if (pwd == "")
            {
                pwd = iniFile.LerString("Config", "senhac", "");
                pwd = Criptografia.DecryptTORTEZA(pwd);
            }

            acao = parms[1];
            pastaLocal = parms[0];
            idClinica = parms[2];
            seqAtend = int.Parse(parms[3]);
            uid = parms[4];
            numDicom = parms[5];
            // Normalized to the system separator (backslashes on Windows) because later code joins sub-folders by plain
            // concatenation and compares lowercased full paths.
            pastaLocal = pastaLocal.Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The transfer starts only after the form is visible, so the grid and label it updates
        /// already exist. Any other action leaves the form waiting for a button click.
        /// </summary>
        private void CysaFen_Shown(object sender, EventArgs e)
        {
            if (acao == "enviar")
            {
                btnEnviar_Click(null, null);
            }
            else if (acao == "receber")
            {
                btnReceber_Click(null, null);
            }

        }

        private async void btnEnviar_Click(object sender, EventArgs e)
        {
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                SetStatus("Enviando...\r\n");
                var storage = new AzureStorageV12(idClinica);
                // Upload concurrency scales with the machine, for example 8 cores give 32 parallel
                // transfers. Each file goes in 4 MiB (4,194,304 byte) pieces.
                BlobUploadOptions options = new BlobUploadOptions
                {
                    TransferOptions = new Azure.Storage.StorageTransferOptions
                    {
                        MaximumConcurrency = Environment.ProcessorCount * 4,
                        InitialTransferLength = 4096 * 1024,
                        MaximumTransferLength = 4096 * 1024,
                    }
                };

                var tasks = new Queue<Task>();

                List<CloudFile> upFiles = new List<CloudFile>();

                var remotePath = Path.Combine(seqAtend.ToString("000000"), uid, "dcm", numDicom);
                var remoteFileList = await storage.ListBlobsHierarchicalAsync(remotePath);

                var files = GetUploadFiles(remoteFileList, pastaLocal, remotePath, new string[] { "*.*" });
                upFiles.AddRange(files);

                var dirInfo = new DirectoryInfo(pastaLocal);
                // Images sit two levels above the local dcm folder, under img and the first three
                // digits of the padded number. For example, C:\base\dcm\7 with seqAtend 1234 gives
                // C:\base\img\001. A folder too shallow to have a grandparent throws, and the
                // catch below reports it.
                var pastaImagens = Path.Combine(dirInfo.Parent.Parent.FullName, "img", seqAtend.ToString("000000").Substring(0, 3));
                if (Directory.Exists(pastaImagens))
                {
                    remotePath = Path.Combine(seqAtend.ToString("000000"), uid, "img");
                    remoteFileList = await storage.ListBlobsHierarchicalAsync(remotePath);

                    // Only files whose names start with the six-digit number are picked up, for
                    // example "001234*.jpg".
                    var filtros = new string[]
                    {
                    seqAtend.ToString("000000") + "*.jpg",
                    seqAtend.ToString("000000") + "*.pdf",
                    seqAtend.ToString("000000") + "*.doc",
                    seqAtend.ToString("000000") + "*.pt"
                    };
                    files = GetUploadFiles(remoteFileList, pastaImagens, remotePath, filtros);
                    upFiles.AddRange(files);
                }

                // The grid is bound before any transfer starts, because the progress callbacks
                // address rows by index.
                CarregaGrid(upFiles);

                // Rows marked "Atualizado" already match the remote copy and are skipped.
                foreach (var file in upFiles.Where(f => f.Progresso != "Atualizado"))
                {
                    var blockBlob = storage.GetBlobClient(file.UploadPath, file.Arquivo);
                    var arquivoLocal = Path.Combine(file.LocalPath, file.Arquivo);
                    var progress = new ProgressStorage();
                    progress.Data = file;
                    progress.AtualizaProgress += Progress_AtualizaProgress;
                    options.ProgressHandler = progress;

                    // The async continuation makes ContinueWith return a Task of Task. Unwrap
                    // makes WhenAll wait for the header update too, and lets its errors reach the
                    // catch.
                    tasks.Enqueue(
                    blockBlob
                    .UploadAsync(arquivoLocal, options)
                    .ContinueWith(async task =>
                    {
                        // Awaiting the finished upload task rethrows its failure, so the headers
                        // and timestamp are set only after a successful upload.
                        var ur = await task;
                        var mimeType = MimeMapping.GetMimeMapping(file.Arquivo);
                        await blockBlob.SetHttpHeadersAsync(new BlobHttpHeaders() { ContentType = mimeType, ContentHash = ur.Value.ContentHash });
                        // The local file gets the blob's LastModified time, so the next comparison
                        // in GetUploadFiles finds them equal and does not send the file again.
                        File.SetLastWriteTime(arquivoLocal, ur.Value.LastModified.DateTime.ToLocalTime());
                        Progress_AtualizaProgress(file.Index, 100);
                    }).Unwrap());
                }

                await Task.WhenAll(tasks);

                // Awaited, so the completion message comes after the web service call and its
                // failures are caught here.
                await SetUltimoUpload();

                watch.Stop();
                SetStatus("Enviado!\r\nDuração: " + watch.Elapsed.TotalSeconds + " segundos");
                MessageBox.Show("Concluído!");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.Message);
            }
            finally
            {
                // Reset whether or not the upload succeeds, so a later upload starts numbering its
                // rows at zero.
                fileCount = 0;
            }
        }

        /// <summary>
        /// Scans localPath recursively with each filter and skips any "bk" folder and existing
        /// "_m.jpg" thumbnails. It orders the files by size, largest first, and marks each one for
        /// sending when no blob has its name or the blob is older than the local file. A JPEG also
        /// gets a 256-pixel-high thumbnail row right after its own row.
        /// </summary>
        private List<CloudFile> GetUploadFiles(List<BlobItem> blobs, string localPath, string uploadPath, string[] filtros)
        {
            List<CloudFile> items = new List<CloudFile>();
            var dirInfo = new DirectoryInfo(localPath);
            List<FileInfo> files = new List<FileInfo>();
            foreach (var filtro in filtros)
            {
                files.AddRange(dirInfo.GetFiles(filtro, SearchOption.AllDirectories));
            }
            foreach (FileInfo file in files.Where(f => !f.FullName.Contains(Path.DirectorySeparatorChar + "bk" + Path.DirectorySeparatorChar) && !f.Name.EndsWith("_m.jpg")).OrderByDescending(f => f.Length))
            {
                var fileExtension = Path.GetExtension(file.Name);
                // The extension is lowercased, so the name match against blobs and the ".jpg" test
                // both see lowercase.
                var fullName = fileExtension == "" ? file.FullName : file.FullName.Replace(fileExtension, fileExtension.ToLower());
                var fileName = Path.GetFileName(fullName);
                // Matching is by file name, so the first blob with the same name in any folder
                // counts as this file's remote copy. Blobs under dfx are ignored.
                var remoteFile = blobs.FirstOrDefault(p => !p.Name.Contains("/dfx/") && p.Name.EndsWith("/" + fileName));

                var send = remoteFile == null;
                if (!send)
                {
                    send = remoteFile.Properties.LastModified.Value.DateTime.ToLocalTime() < file.LastWriteTime;
                }

                CloudFile item = new CloudFile() { Index = fileCount, Arquivo = fileName, Tamanho = file.Length, Progresso = send ? "Enviando..." : "Atualizado" };
                item.LocalPath = localPath;
                item.UploadPath = uploadPath;

                // For the dcm tree, the row keeps the subfolder relative to localPath. For
                // example, root C:\x\7 and file C:\x\7\sub\a.dcm give "\sub", which is appended to
                // uploadPath. Image rows keep "img" with the flat paths passed in.
                item.Pasta = Path.GetFileName(uploadPath);
                if (item.Pasta != "img")
                {
                    var pasta = fullName.ToLower().Replace(dirInfo.FullName.ToLower(), "");
                    item.Pasta = Path.GetDirectoryName(pasta);

                    item.LocalPath = Path.GetDirectoryName(file.FullName);
                    item.UploadPath = uploadPath + item.Pasta;
                }

                items.Add(item);
                fileCount++;

                //Jpg
                if (item.Arquivo.EndsWith(".jpg"))
                {
                    try
                    {
                        // Thumbnails are only created and listed here, never by the scan, so each
                        // one always directly follows its source row and the indices stay
                        // contiguous.
                        var arquivoLocalThumb = item.Arquivo.Replace(".jpg", "_m.jpg");
                        var arquivoLocalThumbPath = Path.Combine(item.LocalPath, arquivoLocalThumb);
                        // The thumbnail is rebuilt when its source is being sent or when it is
                        // missing. Rebuilding marks it for sending too.
                        if (send || !File.Exists(arquivoLocalThumbPath))
                        {
                            using (Image imageFile = Image.FromFile(file.FullName))
                            {
                                //Pequena
                                int thumbnailHeight = 256;
                                // The width keeps the aspect ratio. For example, 1024×768 gives
                                // (int)(256 × 1.333) = 341.
                                int thumbnailWidth = (int)(thumbnailHeight * ((double)imageFile.Width / (double)imageFile.Height));
                                using (Image myThumbnail = imageFile.GetThumbnailImage(thumbnailWidth, thumbnailHeight, null, IntPtr.Zero))
                                {
                                    myThumbnail.Save(arquivoLocalThumbPath);
                                    send = true;
                                }
                            }
                        }

                        CloudFile itemMiniatura = new CloudFile() { Index = fileCount, Arquivo = arquivoLocalThumb, Tamanho = new FileInfo(arquivoLocalThumbPath).Length, Progresso = send ? "Enviando..." : "Atualizado", Pasta = item.Pasta, LocalPath = item.LocalPath, UploadPath = item.UploadPath };
                        items.Add(itemMiniatura);
                        fileCount++;
                    }
                    catch { }
                }

            }

            return items;
        }

        /// <summary>
        /// Posts the user, password and uid as JSON to the Atendimento SetUltimoUpload endpoint
        /// under the configured base URL. The response is not read.
        /// </summary>
        private async Task SetUltimoUpload()
        {
            string url = string.Format("{0}/api/v1/Atendimento/SetUltimoUpload", ConfigSync.ativo.BaseUrl);
            var qryParams = new { user, pwd, uid };
            string urlData = JsonConvert.SerializeObject(qryParams);

            using (HttpClient client = new HttpClient())
            {
                await client.PostAsync(url, new StringContent(urlData, Encoding.UTF8, "application/json")).ConfigureAwait(false);
            }
            
        }

        private void Progress_AtualizaProgress(int index, int percentage)
        {
            // The index must equal the row position in the grid, which is why rows are numbered in
            // the order they are added.
            // Upload progress and the transfer continuations arrive off the UI thread, like SetStatus.
            if (grdLista.InvokeRequired)
            {
                grdLista.Invoke(new Action(() => Progress_AtualizaProgress(index, percentage)));
                return;
            }
            var row = grdLista.Rows[index];
            // The value 100 comes from the transfer continuations. It marks the row done in lime,
            // whatever the last percentage report was.
            row.Cells["Progresso"].Value = percentage == 100 ? "Concluído" : percentage.ToString() + "%";
            row.DefaultCellStyle.BackColor = percentage == 100 ? Color.Lime : Color.White;
        }

        /// <summary>
        /// Lists the dcm and img blobs of the case and skips any "/bk/" path. It orders them
        /// largest first, marks each for download when the local copy is missing or older, binds
        /// the grid, and then downloads the marked blobs in parallel with WebClient.
        /// </summary>
        private async void btnReceber_Click(object sender, EventArgs e)
        {
            try
            {
                SetStatus("Recebendo...\r\n");
                Stopwatch watch = Stopwatch.StartNew();
                var tasks = new Queue<Task>();
                var gridList = new List<CloudFile>();


                System.IO.Directory.CreateDirectory(pastaLocal);

                var path = Path.Combine(seqAtend.ToString("000000"), uid, "dcm", numDicom);

                var storage = new AzureStorageV12(idClinica);
                var lista = await storage.ListBlobsHierarchicalAsync(path);
                var pathImg = Path.Combine(seqAtend.ToString("000000"), uid, "img");
                var listaImg = await storage.ListBlobsHierarchicalAsync(pathImg);
                lista.AddRange(listaImg);

                foreach (var remoto in lista.Where(r => !r.Name.Contains("/bk/")).OrderByDescending(s => s.Properties.ContentLength))
                {
                    // Strips the case prefix, with its separators turned into forward slashes,
                    // from the blob name. For example, "001234/u/dcm/7/sub/a.dcm" gives
                    // "/sub/a.dcm", whose folder is "\sub".
                    var caminho = remoto.Name.Replace(path.Replace("\\", "/"), "");
                    var caminhoImg = remoto.Name.Replace(pathImg.Replace("\\", "/"), "");

                    var pasta = Path.GetDirectoryName(caminho);
                    // An image blob such as "001234/u/img/x.jpg" gives folder "\" + "img" =
                    // "\img". That is the value the download loop checks for.
                    if (remoto.Name.Contains("/img/"))
                    {
                        pasta = Path.GetDirectoryName(caminhoImg) + "img";
                    }

                    // A dfx copy is skipped when any other blob in the list has the same file
                    // name.
                    if (pasta.EndsWith("dfx") && lista.Count(r => r.Name.EndsWith("/" + Path.GetFileName(remoto.Name))) > 1)
                    {
                        continue;
                    }

                    var nome = Path.GetFileName(remoto.Name);

                    var arq = Path.Combine(pastaLocal + pasta, nome);

                    if (remoto.Name.Contains("/img/"))
                    {
                        arq = Path.Combine(Path.Combine(ConfigSync.ativo.CaminhoImagens, seqAtend.ToString("000000").Substring(0, 3)), nome);
                    }

                    // The file is downloaded when it is missing, or when its write time is earlier
                    // than the blob's LastModified.
                    var download = !File.Exists(arq);

                    if (!download)
                    {
                        download = File.Exists(arq) && File.GetLastWriteTime(arq) < remoto.Properties.LastModified.Value.DateTime.ToLocalTime();
                    }

                    // The Index equals the list position, which is the row the progress callbacks
                    // update.
                    CloudFile file = new CloudFile() { Index = gridList.Count, Arquivo = nome, Pasta = pasta, Tamanho = remoto.Properties.ContentLength.Value, Progresso = download ? "Baixando..." : "Atualizado" };

                    gridList.Add(file);
                }

                CarregaGrid(gridList);

                foreach (var file in gridList.Where(f => f.Progresso != "Atualizado"))
                {
                    // The blob folder is rebuilt from the case path plus the row's folder. Image
                    // rows use the img path instead.
                    string blobPath = path + file.Pasta;
                    if (file.Pasta == Path.DirectorySeparatorChar + "img")
                    {
                        blobPath = pathImg;
                    }
                    var blob = storage.GetBlobClient(blobPath, file.Arquivo);

                    // Files from a dfx folder are written to its parent folder. Image files go to
                    // CaminhoImagens under the three-digit prefix.
                    var localFile = pastaLocal + file.Pasta.Replace(Path.DirectorySeparatorChar + "dfx", "");
                    if (file.Pasta == Path.DirectorySeparatorChar + "img")
                    {
                        localFile = Path.Combine(ConfigSync.ativo.CaminhoImagens, seqAtend.ToString("000000").Substring(0, 3));
                    }

                    System.IO.Directory.CreateDirectory(localFile);
                    var arquivoLocal = Path.Combine(localFile, file.Arquivo);

                    // A new client per file carries its own row index, because WebClient handles
                    // one download at a time.
                    CustomWebClient client = new CustomWebClient();
                    client.Index = file.Index;
                    client.DownloadProgressChanged += DownloadProgress;
                    tasks.Enqueue(client.DownloadFileTaskAsync(blob.Uri, arquivoLocal).ContinueWith(t =>
                    {
                        // A failed download leaves no file, so the next receive fetches it again, and
                        // its error reaches the WhenAll below; only a finished one gets the blob's time.
                        if (t.IsFaulted) File.Delete(arquivoLocal);
                        t.GetAwaiter().GetResult();
                        File.SetLastWriteTime(arquivoLocal, blob.GetProperties().Value.LastModified.DateTime.ToLocalTime());
                        Progress_AtualizaProgress(file.Index, 100);
                    }));

                }

                await Task.WhenAll(tasks);
                watch.Stop();
                SetStatus("Recebido!\r\nDuração: " + watch.Elapsed.TotalSeconds + " segundos");
                MessageBox.Show("Concluído!");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Maps a WebClient progress event back to its grid row through the sender's Index.
        /// </summary>
        private void DownloadProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            var client = sender as CustomWebClient;
            Progress_AtualizaProgress(client.Index, e.ProgressPercentage);
        }

        public class CustomWebClient : WebClient
        {
            public int Index { get; set; }
        }

        /// <summary>
        /// Turns the byte counts reported by the blob upload into whole percentages of
        /// CloudFile.Tamanho. For example, 250 of 1000 bytes gives 25.
        /// </summary>
        public class ProgressStorage : IProgress<long>
        {
            public CloudFile Data;
            private long percentAnterior = 0;

            public delegate void AtualizaProgressHandler(int index, int percentage);
            // Create an event using the delegate as the data type.
            public event AtualizaProgressHandler AtualizaProgress;
            public void Report(long value)
            {
                if (value <= 0)
                {
                    return;
                }
                int percentage = (int)(value * 100 / Data.Tamanho);

                // The event is raised only when the percentage rises, so repeated or equal reports
                // don't touch the grid.
                if (this.percentAnterior < percentage && AtualizaProgress != null)
                {
                    this.percentAnterior = percentage;
                    AtualizaProgress(this.Data.Index, percentage);
                }

            }

        }

        /// <summary>
        /// One grid row. The grid makes a column from each public property and looks up columns by
        /// these property names.
        /// </summary>
        public class CloudFile
        {
            public int Index { get; set; }
            public string Arquivo { get; set; }
            public string Pasta { get; set; }
            public long Tamanho { get; set; }
            public string Progresso { get; set; }
            public string LocalPath { get; set; }
            public string UploadPath { get; set; }

        }

        /// <summary>
        /// Binding by DataSource makes the list order the row order. The gray default marks rows
        /// that have no progress yet, and Progress_AtualizaProgress recolors them row by row.
        /// </summary>
        private void CarregaGrid(List<CloudFile> files)
        {
            grdLista.DataSource = files;
            grdLista.DefaultCellStyle.BackColor = Color.LightGray;
            // Index, LocalPath and UploadPath stay in the bound data for the transfers but are
            // hidden from the user.
            grdLista.Columns["Index"].Visible = false;
            grdLista.Columns["Tamanho"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grdLista.Columns["Progresso"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdLista.Columns["LocalPath"].Visible = false;
            grdLista.Columns["UploadPath"].Visible = false;
            grdLista.Refresh();
        }

        /// <summary>
        /// Marshals the label update onto the UI thread when it is called from a transfer thread.
        /// </summary>
        private void SetStatus(string text)
        {
            if (lblStatus.InvokeRequired)
            {
                lblStatus.Invoke(new Action(() =>
                {
                    lblStatus.Text = text;
                }));
            }
            else
            {
                lblStatus.Text = text;
            }
        }

        private void btnInfo_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Pasta local: " + pastaLocal + "\n" +
                "IdClinica: " + idClinica + "\n" +
                "SeqAtend: " + seqAtend.ToString() + "\n" +
                "Uid: " + uid + "\n" +
                "NumDicom: " + numDicom + "\n\n" +
                "Versão: 1.0.8\n"
                );
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
