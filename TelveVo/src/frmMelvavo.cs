/*
 * Syncs the files of each "atendimento" between a local folder tree and a remote server, in either
 * direction. The constructor loads saved settings into the text boxes and, when given an action,
 * runs it at once. DownloadSO gets the server base address from a lookup service and fetches the
 * user's pending records as JSON. For each record it fetches the remote file list as XML, turns it
 * into a DataTable keyed by name, and passes it to receberArqs (download) or enviarArqs (upload).
 * Both methods compare timestamps with that list to skip unchanged files, and they share the
 * servidor field and the qtdTransf/qtdiguais counters that the button handlers reset and report.
 */
using TelveVo.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;

namespace TelveVo
{
    public partial class frmMelvavo : Form
    {
        /// <summary>
        /// Shared client for the lookup, the lists and the downloads; enviarArqs creates its own
        /// client so it can attach progress and completion handlers.
        /// </summary>
        WebClient wc = new WebClient();
        /// <summary>
        /// Base URL returned by the lookup in DownloadSO; receberArqs and enviarArqs build every
        /// request from it, so they depend on DownloadSO having set it first.
        /// </summary>
        string servidor = "";
        /// <summary>
        /// Files skipped because the copy on the other side is already up to date; only counted for
        /// files that passed the type filters.
        /// </summary>
        private int qtdiguais;
        /// <summary>
        /// Files actually sent or received, summed over all records of one button run.
        /// </summary>
        private int qtdTransf;
        /// <summary>
        /// Set before an async upload and cleared by Client_UploadFileCompleted; the upload loop
        /// pumps UI messages until it turns false.
        /// </summary>
        bool aguardarSubir = false;
        public frmMelvavo(string paciente, string acao)
        {
            InitializeComponent();

            // Process-wide setting, applied before any request is made.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // The same ini path is written back in DownloadSO when the user agrees to save changed
            // settings.
            ConfigSync.ativo.Carregar(@"c:\torteza\3duser.ini");
            txtUsuario.Text = ConfigSync.ativo.usuario;
            txtSenha.Text = ConfigSync.ativo.senha;
            txtCaminhoDicom.Text = ConfigSync.ativo.CaminhoDicom;
            txtPastaFW.Text = ConfigSync.ativo.pastaFW;
            txtNomePac.Text = paciente;
            // A null or empty action just opens the form; only "download" or "upload", in any
            // letter case, start a run.
            if ((acao??"") != "")
            {
                try
                {
                    // The form is shown first so the log boxes are visible while the synchronous
                    // transfer runs inside the constructor.
                    this.Show();
                    if (acao.ToLower() == "download")
                        DownloadSO(paciente, 1);
                    if (acao.ToLower() == "upload")
                        DownloadSO(paciente, 2);
                }
                catch (Exception ex)
                {
                    // Exceptions not caught per record end the automatic run with a message box.
                    MessageBox.Show(ex.Message);
                }

            }
        }

        /// <summary>
        /// codigoNome is sent as the last URL segment to select records; acao 1 receives files and
        /// 2 sends them. If the folder, user or password box is empty, nothing happens and nothing
        /// is reported.
        /// </summary>
        private void DownloadSO(string codigoNome, int acao)
        {
            if (txtPastaFW.Text != "" && txtUsuario.Text != "" && txtSenha.Text != "")
            {
                // Any difference in the four fields, compared as one joined string, triggers the
                // save prompt.
                if (ConfigSync.ativo.usuario + ConfigSync.ativo.senha + ConfigSync.ativo.CaminhoDicom + ConfigSync.ativo.pastaFW
                    != txtUsuario.Text + txtSenha.Text + txtCaminhoDicom.Text + txtPastaFW.Text)
                {
                    if (MessageBox.Show("Salvar configuracoes?", "Pastas e usuario mudou", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        ConfigSync.ativo.usuario = txtUsuario.Text;
                        ConfigSync.ativo.senha = txtSenha.Text;
                        ConfigSync.ativo.CaminhoDicom = txtCaminhoDicom.Text;
                        ConfigSync.ativo.pastaFW = txtPastaFW.Text;
                        ConfigSync.ativo.Salvar(@"c:\torteza\3duser.ini");
                    }
                }

                servidor = wc.DownloadString("https://sync-lookup.example/cli/p/so.ashx?so=" + txtPastaFW.Text + "&geturl=S");
                if (servidor.StartsWith("http://") || servidor.StartsWith("https://"))
                {
                    string url = servidor+ "/api/mobile/AgendamentoAtendimento/ListaPorLoginProcessoPendente/" + txtUsuario.Text + "/" + txtSenha.Text + "/" + codigoNome;
                    string lista = wc.DownloadString(url);
                    // Only a JSON array of objects is parsed; an empty array or an error text
                    // falls to the message below.
                    if (lista.StartsWith("[{\""))
                    {
                        List<AtendimentoMobile> atendimentos = JsonConvert.DeserializeObject<List<AtendimentoMobile>>(lista);
                        foreach (AtendimentoMobile pac in atendimentos)
                        {
                            try
                            {
                                // The number is padded to six digits and its first three name the
                                // bucket folder, e.g. SeqAtend 7 gives "000007" under ".../000/",
                                // and 123456 gives ".../123/".
                                string seq = pac.SeqAtend.Value.ToString("000000");
                                string pasta = txtCaminhoDicom.Text + "/" + seq.Substring(0, 3) + "/";

                                // The XML answer is expected to contain an "arqs" element;
                                // anything else is logged as a list failure for this record.
                                lista =  wc.DownloadString(servidor + "/p/ListDicom.aspx?atd=" + pac.SeqAtend.ToString());
                                if (lista.Contains("<arqs"))
                                {
                                    DataTable dt = null;
                                    DataSet ds = new DataSet("arqs");
                                    ds.ReadXml(System.Xml.XmlReader.Create(new StringReader(lista)));
                                    if (ds.Tables.Count > 0)
                                    {
                                        dt = ds.Tables[0];
                                        // Sorting by Name descending and copying with ToTable
                                        // fixes the row order. Column 0 becomes the primary key so
                                        // enviarArqs can look rows up with Rows.Find.
                                        dt.DefaultView.Sort = "Name desc";
                                        dt = dt.DefaultView.ToTable();
                                        dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
                                    }

                                    // A download needs the remote list, but an upload goes ahead
                                    // with a null table, and then every local file is treated as
                                    // new.
                                    if (acao == 1)
                                    {
                                        if (dt != null)
                                        {
                                            receberArqs(pasta, pac.SeqAtend.Value, dt);
                                        }
                                    }
                                    if (acao == 2)
                                    {
                                        enviarArqs(pasta, seq, dt);
                                    }
                                }
                                else
                                {
                                    txtErro.Text += seq + " -> Houve um erro ao baixar lista de arquivos\r\nVerfique a internet\r\n";
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures are caught per record, so the remaining records are
                                // still processed.
                                txtErro.Text += ex.Message + "\r\n";
                            }

                        }
                    }
                    else
                    {
                        txtErro.Text += servidor + " - > Houve um erro ao baixar os dados do paciente\r\nVerifique a internet! ";
                    }
                }
                else
                {
                    txtErro.Text += servidor + " - > nao é um endereço valido! ";
                }

            }

        }

        /// <summary>
        /// Signals the wait loop in enviarArqs that the async upload finished.
        /// </summary>
        private void Client_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            aguardarSubir = false;
        }

        /// <summary>
        /// Walks the record folder and all its subfolders, root first, filters each file, and
        /// uploads those missing remotely or newer than the remote copy. A missing root folder
        /// throws from GetDirectories, outside the per-folder catch, and ends up in DownloadSO's
        /// per-record catch.
        /// </summary>
        private void enviarArqs(string pasta, string seq, DataTable dt)
        {
            // Used only to stamp the elapsed seconds into per-file error messages.
            var dtini = DateTime.Now;
            WebClient wc = new WebClient();
            wc.UploadProgressChanged += new System.Net.UploadProgressChangedEventHandler(UploadProgressCallback);
            wc.UploadFileCompleted += new UploadFileCompletedEventHandler(Client_UploadFileCompleted);
            foreach (string pastaini in Directory.GetDirectories(pasta + seq + "/", "*.*", SearchOption.AllDirectories).Prepend(pasta + seq + "/")) {
                try
                {
                    foreach (FileInfo fi in new DirectoryInfo(pastaini).GetFiles("*.*"))
                    {
                        string nomeRemoto = "";
                        try
                        {
                            // Converts the local path to the remote name. With root
                            // C:\d\000\000007 and file C:\d\000\000007\sub\a.dcm, the result is
                            // "@DCM//sub/a.dcm", and the lookup below strips "@DCM//" to find
                            // "sub/a.dcm" in the list.
                            nomeRemoto = fi.FullName.Replace(Path.GetFullPath(pasta + seq), "@DCM/").Replace("\\", "/");
                            DataRow drOld = null;
                            if (dt != null)
                            {
                                drOld = dt.Rows.Find(nomeRemoto.Replace("@DCM//", ""));
                            }

                            // Files absent from the remote list get an epoch reference, so any
                            // write time counts as newer.
                            var dtref = new DateTime(1970, 1, 1);
                            if (drOld != null)
                                dtref = DateTime.ParseExact(drOld[2]?.ToString() ?? "", "dd/MM/yyyy HH:mm", null).AddMinutes(1);

                            string arq = fi.FullName.ToLower();
                            bool enviar = true;

                            // .exe and thumbs.db are never sent; .dcm is sent only when
                            // chkBaixarDCM is checked, and .zip/.rar only when chkBaixarZip is
                            // checked.
                            if (arq.EndsWith(".dcm") && !chkBaixarDCM.Checked)
                                enviar = false;
                            if (arq.EndsWith(".exe"))
                                enviar = false;
                            if ((arq.EndsWith(".zip")) && !chkBaixarZip.Checked)
                                enviar = false;
                            if ((arq.EndsWith(".rar")) && !chkBaixarZip.Checked)
                                enviar = false;
                            if (arq.ToLower().EndsWith("thumbs.db"))
                                enviar = false;

                            // A dot must occur in the last ten characters of the full path,
                            // otherwise the file counts as having no extension and is not sent.
                            if (!arq.ToLower().Substring(arq.Length - 10).Contains("."))
                            {
                                enviar = false;
                                if (chkBaixarDCM.Checked)
                                    txtErro.Text += arq + " sem extensao - nao enviado!\r\n";
                            }

                            if (enviar)
                            {
                                if ((drOld == null)
                                    || (System.IO.File.GetLastWriteTime(fi.FullName) > dtref))
                                {
                                    txtLog.Text = fi.FullName + "\r\n" + txtLog.Text;
                                    // DoEvents lets the log repaint during this long synchronous
                                    // loop on the UI thread.
                                    Application.DoEvents();

                                    string url = servidor;
                                    string resp = "";
                                    // lwt carries the local write time to the minute with hyphens;
                                    // atd and p both carry the padded record number.
                                    string urlArr = string.Format("{0}/p/PostFile.aspx?nome={1}&atd={2}&p={3}&ovr=S&lwt={4}", url, Uri.EscapeDataString(nomeRemoto), seq, seq,
                                        System.IO.File.GetLastWriteTime(fi.FullName).ToString("yyyy-MM-dd HH-mm"));

                                    // With Dividir checked, a volume.dcdt file goes up in
                                    // 10485760-byte (10 MiB) parts named "-part-0", "-part-1" and
                                    // so on, uploaded until a number is missing. An "ovr=J"
                                    // request then follows, and the parts are deleted. A 25 MiB
                                    // file gives three parts of 10, 10 and 5 MiB.
                                    if ((fi.FullName.ToLower().Contains("volume.dcdt"))&&(chkDividir.Checked))
                                    {
                                        SplitFile(fi.FullName, 10485760);
                                        int j = 0;                                        
                                        string part = fi.FullName + "-part-" + j.ToString();
                                        while (File.Exists(part))
                                        {
                                            try
                                            {
                                                string nomeRemotoParte = part.Replace(Path.GetFullPath(pasta + seq), "@DCM/").Replace("\\", "/");
                                                string urlArrP = string.Format("{0}/p/PostFile.aspx?nome={1}&atd={2}&p={3}&ovr=S&lwt={4}", url, Uri.EscapeDataString(nomeRemotoParte), seq, seq,
                                                                                       System.IO.File.GetLastWriteTime(fi.FullName).ToString("yyyy-MM-dd HH-mm"));
                                                wc.UploadFile(urlArrP, part);
                                                txtLog.Text = nomeRemotoParte + " -> " + resp + "\r\n" + txtLog.Text;

                                                j++;
                                                part = fi.FullName + "-part-" + j.ToString();


                                                Application.DoEvents();
                                            }
                                            catch (Exception ex)
                                            {
                                                txtErro.Text += ex.Message + "\r\n";
                                                // Rethrowing stops sending this file's remaining
                                                // parts; the per-file catch below logs it again with
                                                // elapsed time, and the parts already written stay
                                                // on disk.
                                                throw;
                                            }

                                        }
                                        urlArr = string.Format("{0}/p/PostFile.aspx?nome={1}&atd={2}&p={3}&ovr=J&lwt={4}", url, Uri.EscapeDataString(nomeRemoto), seq, seq,
                                                                                       File.GetLastWriteTime(fi.FullName).ToString("yyyy-MM-dd HH-mm"));

                                        // The join request is a plain GET; its answer is only
                                        // written to the log.
                                        string respJunta = wc.DownloadString(urlArr);
                                        {
                                            txtLog.Text = respJunta + "\r\n" + txtLog.Text;
                                            try
                                            {
                                                j = 0;
                                                part = fi.FullName + "-part-" + j.ToString();
                                                // Part deletion failures are logged and do not stop
                                                // deletion of the higher-numbered parts.
                                                while (File.Exists(part))
                                                {
                                                    try
                                                    {
                                                        File.Delete(part);
                                                        Application.DoEvents();

                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        txtErro.Text += ex.Message + "\r\n";
                                                    }

                                                    j++;
                                                    part = fi.FullName + "-part-" + j.ToString();
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }



                                    else
                                        if ((fi.FullName.ToLower().Contains("volume.dcdt")) && chkAsync.Checked)
                                    {
                                        // The async branch applies only to volume.dcdt when
                                        // Dividir is off and Assincrono is checked; progress then
                                        // reaches lblProgresso through UploadProgressCallback.
                                        aguardarSubir = true;
                                        Uri uri = new Uri(urlArr);
                                        wc.UploadFileAsync(uri, fi.FullName);
                                        while (aguardarSubir)
                                        {
                                            Application.DoEvents();
                                        }
                                    }

                                    else
                                    {

                                        // The default path is a blocking upload. A reply
                                        // containing "Erro!" is logged, but the file is still
                                        // counted in qtdTransf below.
                                        var uploadFile = wc.UploadFile(urlArr, fi.FullName);
                                        resp = System.Text.Encoding.UTF8.GetString(uploadFile);

                                        if (resp.Contains("Erro!"))
                                            txtErro.Text += nomeRemoto + " -> " + resp + "\r\n";
                                    }
                                    Application.DoEvents();
                                    qtdTransf++;
                                }
                                else
                                    qtdiguais++;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors for one file are caught here, so the walk continues with the
                            // next file.
                            double segundos = DateTime.Now.Subtract(dtini).TotalSeconds;
                            txtErro.Text += nomeRemoto + segundos.ToString(@"######0.000") + " -> "+ ex.Message + "\r\n";
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Errors listing one folder skip only that folder's files.
                    txtErro.Text += pastaini + " -> " + ex.Message + "\r\n";
                }
            }
        }

        /// <summary>
        /// For each row of the remote list, it decides whether the local copy is missing or older
        /// and downloads it into the record folder. It keeps each file's local write time equal to
        /// the remote time.
        /// </summary>
        private void receberArqs(string pasta, int seqAtend, DataTable dt)
        {
            string seq;
            foreach (DataRow dr in dt.Rows)
            {
                seq = seqAtend.ToString("000000");
                pasta = txtCaminhoDicom.Text + "/" + seq.Substring(0, 3) + "/";

                // The remote name is read as bytes in three encodings (system default, Latin-1,
                // UTF-8) and each is decoded as UTF-8. The first candidate that stays inside the
                // record folder and whose directory can be created is used. If all fail, the last
                // candidate remains and the check below rejects it.
                List<string> lstEncod = new List<string>();
                lstEncod.Add(Encoding.UTF8.GetString(Encoding.Default.GetBytes(dr[0]?.ToString() ?? "")));
                lstEncod.Add(Encoding.UTF8.GetString(Encoding.GetEncoding("iso-8859-1").GetBytes(dr[0]?.ToString() ?? "")));
                lstEncod.Add(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(dr[0]?.ToString() ?? "")));
                string arq = "";
                string dir = "";
                foreach (var enc in lstEncod)
                {
                    try
                    {
                        arq = "/" + enc;
                        dir = Path.GetDirectoryName(pasta + seq + arq);
                        // Names that resolve outside the record folder, such as ones with "../",
                        // are refused here and again below.
                        if (!DentroDaPasta(pasta + seq, pasta + seq + arq))
                            throw new IOException(arq + " fora da pasta do atendimento");
                        Directory.CreateDirectory(dir);
                        break;
                    }
                    catch (Exception)
                    {
                    }
                }
                string nomeArq = Path.GetFileName(pasta + seq + arq);
                if (!DentroDaPasta(pasta + seq, pasta + seq + arq))
                {
                    txtErro.Text += arq + " -> fora da pasta do atendimento - nao recebido!\r\n";
                    continue;
                }

                // This parse is outside any try, so a badly formatted time ends this record's
                // remaining rows through DownloadSO's per-record catch.
                DateTime arqUTime = DateTime.ParseExact(dr[2]?.ToString() ?? "", "dd/MM/yyyy HH:mm", null);
                bool receber = true;
                if (arq.ToLower().EndsWith(".exe"))
                    receber = false;

                if (arq.ToLower().EndsWith(".dcm") && !chkBaixarDCM.Checked)
                    receber = false;
                if ((arq.ToLower().EndsWith(".zip")|| arq.ToLower().EndsWith(".rar")) && !chkBaixarZip.Checked)
                    receber = false;

                if (arq.ToLower().EndsWith("thumbs.db"))
                    receber = false;

                // Same no-extension rule as upload; Math.Max keeps Substring in range for short
                // names.
                if (!arq.ToLower().Substring(Math.Max(0, arq.Length - 10)).Contains("."))
                    receber = false;

                if (receber)
                {
                    // Download happens when the local file is missing or written strictly before
                    // the remote time.
                    receber = (!File.Exists(pasta + seq + arq));

                    if (!receber)
                        receber = System.IO.File.GetLastWriteTime(pasta + seq + arq) < arqUTime;

                    if (!receber)
                        qtdiguais++;
                }

                if (receber)
                {
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    try
                    {
                        txtLog.Text = dir + "\\" + nomeArq + "\r\n" + txtLog.Text;
                        Application.DoEvents();
                        // cmp is the escaped "@DCM/" plus arq, and arq starts with "/", so it
                        // takes the same "@DCM//sub/a.dcm" form that uploads use.
                        string url = string.Format("{0}/p/getfile.aspx?err=S&atd={2}&cmp={1}&ex={3}", servidor, Uri.EscapeDataString("@DCM/" + arq), seqAtend, Path.GetExtension(nomeArq));
                        wc.DownloadFile(url, Path.Combine(dir, nomeArq));

                        // Matching the remote time makes the next run treat the file as unchanged
                        // in both directions. A download sees it as not older, and an upload
                        // compares it with remote time plus one minute.
                        File.SetLastWriteTime(Path.Combine(dir, nomeArq), arqUTime);
                        Application.DoEvents();
                        qtdTransf++;
                    }
                    catch (Exception ex)
                    {
                        txtErro.Text += Path.Combine(dir, nomeArq) + " -> " + ex.Message;
                    }
                }
            }
        }
        /// <summary>
        /// Both paths are fully resolved, and the base gets a trailing separator so a sibling such
        /// as "0000070" does not match base "000007". The comparison ignores case.
        /// </summary>
        private static bool DentroDaPasta(string pastaBase, string caminho)
        {
            string baseCompleta = Path.GetFullPath(pastaBase).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string completo = Path.GetFullPath(caminho);
            return completo.StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// UploadFileAsync is called without a user token, so UserState is null and the first slot
        /// of the text is empty.
        /// </summary>
        private void UploadProgressCallback(object sender, UploadProgressChangedEventArgs e)
        {
            lblProgresso.Visible = true;
            lblProgresso.Text = string.Format("{0}    enviando {1} of {2} bytes. {3} % complete...",
                (string)e.UserState,
                e.BytesSent,
                e.TotalBytesToSend,
                e.ProgressPercentage);
        }

        /// <summary>
        /// Resets the log, errors and counters, then runs DownloadSO once per code. A trailing ";"
        /// is dropped first so Split yields no empty last code, e.g. "12;34;" gives the codes 12
        /// and 34.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            txtLog.Text = "Baixando...\r\n";
            txtErro.Text = "";
            qtdiguais = 0;
            qtdTransf = 0;
            if (txtNomePac.Text.EndsWith(";"))
                txtNomePac.Text = txtNomePac.Text.Substring(0,txtNomePac.Text.Length-1);
            foreach (var codnom in txtNomePac.Text.Split(';'))
                DownloadSO(codnom, 1);
            MessageBox.Show(string.Format("Recebido(s) {0}\nInalterado(s) :{1} arq(s)!", qtdTransf, qtdiguais));
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            txtLog.Text = "Enviando...\r\n";
            txtErro.Text = "";
            qtdiguais = 0;
            qtdTransf = 0;
            if (txtNomePac.Text.EndsWith(";"))
                txtNomePac.Text = txtNomePac.Text.Substring(0, txtNomePac.Text.Length - 1);
            foreach (var codnom in txtNomePac.Text.Split(';'))
                DownloadSO(codnom, 2);
            MessageBox.Show(string.Format("Enviado(s) {0}\nInalterado(s) :{1} arq(s)!", qtdTransf, qtdiguais));
        }


        /// <summary>
        /// Rebuilds inputFile from "-part-0", "-part-1" and so on, stopping at the first missing
        /// number. It copies at most chunkSize bytes from each part and pauses 500 ms after each
        /// one. File.Create truncates any existing target.
        /// </summary>
        public void ReadFully(string inputFile, int chunkSize)
        {
            byte[] buffer = new byte[0x5000];
            int i = 0;
            using (Stream output = File.Create(inputFile))
            {
                var part = inputFile + "-part-" + i.ToString();
                while (File.Exists(part))
                {
                    using (Stream input = File.OpenRead(part))
                    {
                        int bytesToRead = chunkSize;

                        int bytesRead;
                        while (bytesToRead > 0 &&
                                (bytesRead = input.Read(buffer, 0, Math.Min(bytesToRead, buffer.Length))) > 0)
                        {
                            output.Write(buffer, 0, bytesRead);
                            bytesToRead -= bytesRead;
                        }
                    }
                    i++;
                    part = inputFile + "-part-" + i.ToString();
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Writes consecutive chunkSize-byte pieces to "-part-N" files, with the last one shorter,
        /// and pauses 500 ms after each. An empty file produces no parts, and existing parts with
        /// the same numbers are overwritten.
        /// </summary>
        public static void SplitFile(string inputFile, int chunkSize)
        {
            // Reads go through a 0x5000-byte (20480) buffer, so a 10 MiB chunk takes 512 reads.
            byte[] buffer = new byte[0x5000];

            using (Stream input = File.OpenRead(inputFile))
            {
                int index = 0;
                while (input.Position < input.Length)
                {
                    using (Stream output = File.Create(inputFile + "-part-" + index.ToString()))
                    {
                        int bytesToRead = chunkSize;

                        int bytesRead;
                        while (bytesToRead > 0 &&
                                (bytesRead = input.Read(buffer, 0, Math.Min(bytesToRead, buffer.Length))) > 0)
                        {
                            output.Write(buffer, 0, bytesRead);
                            bytesToRead -= bytesRead;
                        }

                    }
                    index++;
                    System.Threading.Thread.Sleep(500);
                }
            }
        }
    }

}
