/*
 * Gathers static helpers used across the application: image cropping, scaling and opacity with
 * GDI+, PDF page rendering through Ghostscript, machine identifiers from WMI, wmic or diskutil,
 * update checks that compare version strings and start an external updater, CPF and CNPJ check
 * digits, Portuguese amount-in-words, dated offline keys, AES text encryption, and XML loading
 * into DataSets or serialized objects. Most file paths hang off pastaTORTEZA, which uses isMacOS
 * to choose between a folder under HOME and a fixed folder on drive C. The update routines share
 * one flow: get the newest version from a server, compare it with the local one, fetch the updater
 * files through cfg.Baixar, start the updater (through mono on Unix-like systems) and exit.
 * serialMaquina feeds both the controller update query and getURLValidar, so changing its output
 * changes how the machine is identified to the server. The XML readers rewrite the file on disk,
 * replacing bare ampersands, before parsing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GalteVan
{

    public static class Funcoes
    {

        #region pastaTORTEZA

        /// <summary>
        /// Base folder for the ini, dat and json files used below; the trailing slash lets callers
        /// append a file name directly, as in pastaTORTEZA + "janelas.ini". When isMacOS is true it
        /// is the HOME variable plus a fixed subfolder, otherwise a fixed folder on drive C written
        /// with forward slashes.
        /// </summary>
        public static String pastaTORTEZA
        {
            get
            {
                if (isMacOS())
                {
                    return Environment.GetEnvironmentVariable("HOME") + "/torteza/";
                }
                else
                {
                    return "c:/torteza/";
                }
            }
        }

        #endregion

        #region funcoes de mapeamento

        /// <summary>
        /// Copies each public property value of origem into the property of the same name on
        /// destino, found by reflection at runtime, so the two objects may be of unrelated types.
        /// The CanWrite test is made on the source property, not on the destination; a destination
        /// without a setter or with an incompatible type throws inside SetValue and is skipped
        /// silently. A getter that throws is not guarded, because GetValue runs before the try.
        /// </summary>
        public static void Mapear(object destino, Object origem)
        {
            Type tipoDestino = destino.GetType();
            Type tipoOrigem = origem.GetType();
            foreach (System.Reflection.PropertyInfo pi in tipoOrigem.GetProperties())
            {
                String nome = pi.Name;
                System.Reflection.PropertyInfo piDestino = tipoDestino.GetProperty(nome);
                object valor = pi.GetValue(origem, null);
                try
                {
                    if (pi.CanWrite && piDestino != null)
                        piDestino.SetValue(destino, valor, null);
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Same name-based copy as Mapear, but the source properties are filtered first: only
        /// writable ones, never one named ID, and none whose type full name contains ZalterexXData.
        /// Here the getter is read inside the try, so a failing getter or setter just skips that
        /// property.
        /// </summary>
        public static void MapearSO(object destino, Object origem)
        {
            Type tipoDestino = destino.GetType();
            Type tipoOrigem = origem.GetType();
            foreach (System.Reflection.PropertyInfo pi in tipoOrigem.GetProperties().Where(p => p.CanWrite && p.Name != "ID" && p.PropertyType.FullName.Contains("ZalterexXData") == false))
            {
                String nome = pi.Name;
                System.Reflection.PropertyInfo piDestino = tipoDestino.GetProperty(nome);
                try
                {
                    if (piDestino != null)
                    {
                        object valor = pi.GetValue(origem, null);
                        piDestino.SetValue(destino, valor, null);
                    }
                }
                catch { }
            }
        }
        #endregion


        /// <summary>
        /// Scales the image to fit inside size while keeping its aspect ratio: the smaller of the
        /// two ratios is applied to both sides. Example: 800x600 into 200x200 gives ratios 0.25 and
        /// 0.333, so 0.25 is used and the result is 200x150. The source image is not disposed; the
        /// caller owns both images.
        /// </summary>
        public static System.Drawing.Image resizeImage(System.Drawing.Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercentH = 0, nPercentW = 0, nPercent = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;


            // The cast truncates, so a 333x250 source at ratio 0.6 becomes 199 (from 199.8) by
            // 150.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            System.Drawing.Bitmap b = new System.Drawing.Bitmap(destWidth, destHeight);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);

            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);

            g.Dispose();
            return b;
        }

        /// <summary>
        /// redimenciona a imagem com qualidade mexendo no resize do chanel alpha
        /// </summary>
        /// <param name="imgToResize"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static System.Drawing.Image redimencionarImagem(System.Drawing.Image imgToResize, Size size)
        {
            // Same fit-inside scaling as resizeImage, with higher-quality rendering settings;
            // unlike resizeImage, the source image is disposed at the end, so callers must not use
            // imgToResize after this call.
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercentH = 0, nPercentW = 0, nPercent = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;


            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            System.Drawing.Bitmap b = new System.Drawing.Bitmap(destWidth, destHeight); System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            // SourceCopy writes the source pixels, alpha included, over the blank bitmap instead
            // of blending them, so transparent areas of the source stay transparent.
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            System.Drawing.Rectangle rc = new System.Drawing.Rectangle(0, 0, destWidth, destHeight);

            // The explicit source rectangle in pixels maps the whole source image onto rc, so the
            // output is exactly destWidth by destHeight.
            g.DrawImage(imgToResize, rc, 0, 0, sourceWidth, sourceHeight, System.Drawing.GraphicsUnit.Pixel);


            g.Dispose();
            imgToResize.Dispose();
            return b;
        }

        /// <summary>
        /// Pré-formata o connection string do firebird.
        /// </summary>
        /// <param name="ServerFx">o IP do firebird</param>
        /// <param name="BaseFx">o diretorio + Nome da Base</param>
        /// <returns></returns>
        public static string getFBString(string ServerFx, string BaseFx)
        {
            // Only the server and the database path vary; port 3050, dialect 3, pooling off, a
            // connection lifetime of 15 and the other settings are fixed in the text.
            return "user=SYSDBA;password=CHANGE_ME_DB_PASSWORD;database=" + BaseFx + ";datasource=" + ServerFx + ";port=3050;dialect=3;charset=NONE;connection lifetime=15;pooling=false;packet size=8192;servertype=0";
        }


        /// <summary>
        /// recet a foratação da imagem para que esta possa ser maipulada corretamente no 3D
        /// </summary>
        /// <param name="nomeImg">caminho da imagem original</param>
        /// <param name="miniatura">caminho da miniatura (bmp) </param>
        /// <param name="imgFiltro"> caminho da imagem filtro (palha) </param>
        public static void RecortaImagem(string nomeImg, string miniatura, string imgFiltro)
        {


            // The top-left pixel is taken as the background colour, and every pixel with a
            // different ARGB value widens a bounding box. The box starts as the single centre
            // point, so the crop always includes the centre even when the content lies elsewhere.
            // Example: a 100x100 image whose only content spans x 10 to 30 ends with minx 10 and
            // maxx 50.
            System.Drawing.Image img = System.Drawing.Image.FromFile(nomeImg);
            // The Bitmap is a separate copy of img, which is what allows img to be disposed before
            // the crop is saved over the same path.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(img);
            System.Drawing.Color corClara = bmp.GetPixel(0, 0);
            int minx = bmp.Width / 2;
            int miny = bmp.Height / 2;
            int maxx = bmp.Width / 2;
            int maxy = bmp.Height / 2;

            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    // The comparison is exact on ARGB, so a pixel that differs from the background
                    // by a single unit in any channel already counts as content.
                    if (bmp.GetPixel(x, y).ToArgb() != corClara.ToArgb())
                    {
                        if (x < minx) minx = x;
                        if (y < miny) miny = y;

                        if (x > maxx) maxx = x;
                        if (y > maxy) maxy = y;
                    }
                }
            }
            try
            {
                var recorte = bmp.Clone(new System.Drawing.Rectangle(minx, miny, maxx - minx, maxy - miny), bmp.PixelFormat);
                // Image.FromFile keeps the file open, so img must be disposed before Save writes
                // to nomeImg; saving first would fail on the locked file.
                img.Dispose();
                // The original file is replaced by the crop, always encoded as JPEG whatever its
                // extension.
                recorte.Save(nomeImg, System.Drawing.Imaging.ImageFormat.Jpeg);
                // Thumbnails are created only when missing, so an existing miniature is never
                // refreshed by a new crop; an empty path skips it.
                if (miniatura != "" && System.IO.File.Exists(miniatura)==false)
                    recorte.GetThumbnailImage(50, 50, null, IntPtr.Zero).Save(miniatura);

                // Path of the larger 150x150 thumbnail: the name is lowercased and .bmp becomes
                // A.bmp, so Foto.BMP gives fotoA.bmp. An empty miniatura yields an empty name,
                // which is skipped.
                string miniaturaMaior = miniatura.ToLower().Replace(".bmp", "A.bmp");
                if (miniaturaMaior != "" && System.IO.File.Exists(miniaturaMaior) == false)
                    recorte.GetThumbnailImage(150, 150, null, IntPtr.Zero).Save(miniaturaMaior);

                // The filter image is another 50x50 thumbnail of the same crop, also written only
                // when absent.
                if (imgFiltro != "" && System.IO.File.Exists(imgFiltro)==false)
                    recorte.GetThumbnailImage(50, 50, null, IntPtr.Zero).Save(imgFiltro);
            }
            catch
            {
                //se a figura estiver em branca ele da esse erro, sim então retornamos a mesma figura.
            }
        }

        /// <summary>
        /// Draws img onto a new bitmap of the same size through a colour matrix whose alpha entry
        /// Matrix33 is opacityvalue, scaling each pixel's alpha: 0.5 turns an opaque pixel's 255
        /// into about 128, and 0 makes it fully transparent. A new ColorMatrix is the identity, so
        /// the colours pass unchanged. The input image is disposed, so the caller keeps only the
        /// returned bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ChangeOpacity(System.Drawing.Image img, float opacityvalue)
        {
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(img.Width, img.Height); // Determining Width and Height of Source Image
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp);
            System.Drawing.Imaging.ColorMatrix colormatrix = new System.Drawing.Imaging.ColorMatrix();
            colormatrix.Matrix33 = opacityvalue;
            System.Drawing.Imaging.ImageAttributes imgAttribute = new System.Drawing.Imaging.ImageAttributes();
            imgAttribute.SetColorMatrix(colormatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            graphics.DrawImage(img, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, imgAttribute);
            graphics.Dispose();
            img.Dispose();
            return bmp;
        }
        
        /// <summary>
        /// Returns true for any platform reported as Unix as well as MacOSX, and for the raw value
        /// 128, so Linux under Mono also takes the Unix paths. Callers use it to pick the HOME
        /// folder, mono-launched updaters and diskutil-based serials.
        /// </summary>
        public static bool isMacOS()
        {
            if ((Environment.OSVersion.Platform == PlatformID.Unix) ||
                      (Environment.OSVersion.Platform == PlatformID.MacOSX) ||
                      (((int)Environment.OSVersion.Platform) == 128))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns true when the version in the server's deployment manifest for app is newer than
        /// the one in the local manifest beside exeName; beta switches to a second server. Any
        /// error in the download or parsing is logged and reported as no update.
        /// </summary>
        public static bool verificarAtualizacao(String app, String exeName, bool beta = false)
        {
            try
            {
                String url = "http://www.vendor.example/install/";
                if (beta) url = "http://min.vendor.example/install/";
                // Strips folder and extension from the executable path: C:\app\Foo.exe gives
                // \Foo.exe and then Foo. A path without the platform separator makes LastIndexOf
                // return -1, Substring throw, and the method return false through the catch.
                String appFile = exeName.Substring(exeName.LastIndexOf(Path.DirectorySeparatorChar));
                appFile = appFile.Substring(1, appFile.LastIndexOf('.') - 1);
                WebClient wc = new WebClient();
                // The remote manifest is named after the executable:
                // <server>/<app>/<name>.application.
                String dadosArq = wc.DownloadString(url + app + "/" + appFile + ".application");
                dadosArq = getVersionAppFile(dadosArq, appFile);
                String dadosLocal = "";
                try
                {
                    // The local manifest sits in the same folder as the executable, with its
                    // extension replaced by .application.
                    dadosLocal = File.ReadAllText(exeName.Substring(0, exeName.LastIndexOf('.')) + ".application");
                    dadosLocal = getVersionAppFile(dadosLocal, appFile);
                }
                catch (Exception)
                {
                    // With no readable local manifest a minimal version in the same padded format
                    // is assumed, so almost any remote version counts as newer.
                    dadosLocal = "0001.0000.0000.0001";
                }

                return comparaVersao(dadosArq, dadosLocal);
            }
            catch (Exception ex)
            {
                ArqLog.GeraLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Overload for callers that do not need the server message.
        /// </summary>
        public static bool verificarAtualizacaoController(string versao)
        {
            string saida;
            return verificarAtualizacaoController(versao, out saida);
        }
        /// <summary>
        /// Asks the server for the newest version for this machine serial and AppID and compares it
        /// with versao through comparaVersaoController. saida receives the reply text, which
        /// AtualizaController also scans for status words, or the exception message on failure, in
        /// which case false is returned.
        /// </summary>
        public static bool verificarAtualizacaoController(string versao, out string saida)
        {
            try
            {
                String url = string.Format("http://gd.vendor.example/cli/api/mobile/clientes/VerificaAtualizacao/{0}/{1}", serialMaquina(""), Configuracoes.ativo.AppID);
                WebClient wc = new WebClient();
                String dadosArq = wc.DownloadString(url).Replace("\"", ""); //recupera o numero da versao
                saida = dadosArq;
                //verifica se há uma nova versão
                return comparaVersaoController(dadosArq, versao);
            }
            catch (Exception ex)
            {
                ArqLog.GeraLog(ex);
                saida = ex.Message;
                return false;
            }
        }

        public static String getVersionAppFile(String dados, String appFile)
        {
            dados = dados.Substring(dados.IndexOf("<assemblyIdentity"));
            dados = dados.Substring(dados.IndexOf(appFile + ".application"));
            dados = dados.Substring(dados.IndexOf("version="));
            dados = dados.Substring(9, dados.IndexOf("publicKeyToken") - 11);
            String[] valores = dados.Split('.');
            String saida = "";


            foreach (String valor in valores)
            {
                // Convert.ToInt32 throws on an empty or non-numeric part.
                saida += Convert.ToInt32(valor).ToString("0000") + ".";
            }

            // The trailing dot produces an empty fifth element when split; comparaVersao reads
            // only the first four.
            return saida;
        }

        /// <summary>
        /// Compares two padded versions from getVersionAppFile: the first three fields are
        /// concatenated and compared as one number, which orders correctly because every field has
        /// the same four-digit width. Example: 0001.0003.0000 against 0001.0002.0009 gives
        /// 100030000 minus 100020009, positive, so true. On a tie the fourth fields decide; a parse
        /// failure leaves val at 0, so the fourth field decides then too.
        /// </summary>
        public static bool comparaVersao(String versaoRemota, String versaoLocal)
        {
            //recupera os valores da versão e converte em string juntando todos os numeros
            String[] vr = versaoRemota.Split('.');
            String[] vl = versaoLocal.Split('.');
            String x = vr[0] + vr[1] + vr[2];
            String y = vl[0] + vl[1] + vl[2];

            //agora sim faz uma comparação dos 3 primeiros campos e se a diferenca der o giro pula pra proxima.
            float val = 0;
            try
            {
                val = float.Parse(x) - float.Parse(y);
            }
            catch { }
            if (val > 0) return true; // retorn true se maior que zero
            else if (val == 0) // se a comparação for igual, compara o ultimo campo da versão
                return Convert.ToInt32(vr[3]) > Convert.ToInt32(vl[3]); // true se a versao remota for maior
            return false; // retorno false se a versao remota for menor
        }

        /// <summary>
        /// Decides from the controller reply whether to run the updater. The first branch is taken
        /// when comparaVersaoController found a newer version or the reply contains
        /// atualizar_versao; a reply with atualizar_versao_obrigatorio also contains that word,
        /// skips the Yes/No prompt and forces the update. That branch fetches the updater files,
        /// starts the updater and returns true. A reply containing bloquear_licenca returns true
        /// without starting anything; declining the prompt or no match returns false.
        /// </summary>
        public static bool AtualizaController(Configuracoes cfg, string versao)
        {
            string msg;
            bool precisaAtualizar = verificarAtualizacaoController(versao, out msg);
            if (precisaAtualizar || msg.Contains("atualizar_versao"))
            {
                if (!msg.Contains("atualizar_versao_obrigatorio"))
                {
                    DialogResult ret = MessageBox.Show("Existe uma nova versão, deseja atualizar agora?", "Atualização", MessageBoxButtons.YesNo);
                    if (ret == DialogResult.No) return false;
                }

                String pastaAtual = Path.GetDirectoryName(Application.ExecutablePath);

                String tortezaUpdaterPath = pastaAtual + Path.DirectorySeparatorChar + "GalteVanUpdate.exe";

                // Download failures are ignored, so an updater already on disk is still started.
                try
                {
                    //baixar o galtevan atualizado
                    cfg.Baixar("GalteVanUpdate.exe.deploy", "", Path.GetDirectoryName(Application.ExecutablePath), "diversos", false, true);
                    cfg.Baixar("TORTEZAFxUpdate.dll.deploy", "", Path.GetDirectoryName(Application.ExecutablePath), "diversos", false, true);
                }
                catch (Exception) { }

                // The arguments are the lowercase app prefix, the prefix as written and a dot;
                // when isMacOS is true the same arguments go through mono.
                if (isMacOS() == false)
                    System.Diagnostics.Process.Start(tortezaUpdaterPath, cfg.PrefixoAPP.ToLower() + " " + cfg.PrefixoAPP + " . ");
                else
                    System.Diagnostics.Process.Start("mono", tortezaUpdaterPath + " " + cfg.PrefixoAPP.ToLower() + " " + cfg.PrefixoAPP + " .  & ");

                return true;
            }
            else if (precisaAtualizar || msg.Contains("bloquear_licenca"))
            {
                return true;
            }
            else
                return false;
        }

        public static bool comparaVersaoController(string versaoRemota, string versaoLocal)
        {
            try
            {
                //recupera os valores da versão e converte em string juntando todos os numeros
                String[] vr = versaoRemota.Split('.');
                String[] vl = versaoLocal.Split('.');

                if (int.Parse(vr[0]) > int.Parse(vl[0])) return true;
                if (int.Parse(vr[0]) == int.Parse(vl[0]))
                {
                    if (int.Parse(vr[1]) > int.Parse(vl[1])) return true;
                    if (int.Parse(vr[1]) == int.Parse(vl[1]))
                    {
                        if (int.Parse(vr[2]) > int.Parse(vl[2])) return true;
                        if (int.Parse(vr[2]) == int.Parse(vl[2]))
                        {
                            if (int.Parse(vr[3]) > int.Parse(vl[3])) return true;
                            if (int.Parse(vr[3]) == int.Parse(vl[3]))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            return false; // retorno false se a versao remota for menor

        }
        /// <summary>
        /// Manual update entry point: with versaoBeta the server check is skipped and the updater
        /// always starts with the extra argument Beta; otherwise verificarAtualizacao decides. When
        /// updating, the updater files are fetched, the updater is started and the application
        /// exits. Because verificarAtualizacao logs its own errors and returns false, a failed
        /// check shows the translated up-to-date message rather than the failure one.
        /// </summary>
        public static void atualizarSoftware(Boolean versaoBeta, Configuracoes cfg)
        {
            try
            {
                String pastaAtual = Path.GetDirectoryName(Application.ExecutablePath);
                String tortezaUpdaterPath = pastaAtual + Path.DirectorySeparatorChar + "GalteVanUpdate.exe";
                String parametro = "";
                if (versaoBeta) parametro = "Beta";
                //baixa infroamões do software para atualizar
                if (versaoBeta || verificarAtualizacao(cfg.PrefixoAPP.ToLower(), Application.ExecutablePath, versaoBeta))
                {
                    try
                    {
                        //baixar o galtevan atualizado
                        cfg.Baixar("GalteVanUpdate.exe.deploy", "", Path.GetDirectoryName(Application.ExecutablePath), "diversos", false, true);
                        cfg.Baixar("TORTEZAFxUpdate.dll.deploy", "", Path.GetDirectoryName(Application.ExecutablePath), "diversos", false, true);

                    }
                    catch (Exception) { }
                    if (isMacOS() == false)
                        System.Diagnostics.Process.Start(tortezaUpdaterPath, cfg.PrefixoAPP.ToLower() + " " + cfg.PrefixoAPP + " . " + parametro);
                    else
                        System.Diagnostics.Process.Start("mono", tortezaUpdaterPath + " " + cfg.PrefixoAPP.ToLower() + " " + cfg.PrefixoAPP + " . " + parametro + " & ");
                    Application.Exit();
                }
                else
                {
                    MessageBox.Show(cfg.Traducao.Traduzir("Atualizacao.Atualizado", "Sua versão já está atualizada!", "", ""));
                }
            }
            catch (Exception ex)
            {
                ArqLog.GeraLog(ex);
                MessageBox.Show(cfg.Traducao.Traduzir("Atualizacao.Indisponivel", "Houve um problema com a atualização, tente mais tarde!", "", ""));
            }
        }
        /// <summary>
        /// Downloads, once per destination folder, the files the server lists for app. The list
        /// arrives as XML read into a DataSet: column 0 holds the server path and column 2 the
        /// modification time. Only files not yet present are fetched, each saved without its
        /// .deploy suffix and stamped with the server time; a failure on one file is logged and the
        /// loop goes on. lblMensagem, when given, shows progress, with a generic text when mudo is
        /// set.
        /// </summary>
        public static void baixarPasta(string app, string destino, System.Windows.Forms.Label lblMensagem = null, Boolean mudo = false)
        {
            try
            {
                // The marker file written at the end makes every later call return here, even if
                // some files failed during that first pass; deleting it forces a new pass.
                if (File.Exists(destino + Path.DirectorySeparatorChar + "dataDownload.txt"))
                {
                    return;
                }

                String url = "https://www.vendor.example/install";
                WebClient wc = new WebClient();
                String retorno = wc.DownloadString(url + "/getDados.aspx?app=" + app + "&pasta=2");
                DataSet ds = new DataSet("arqs");
                ds.ReadXml(System.Xml.XmlReader.Create(new StringReader(retorno)));
                DataTable arqs = ds.Tables[0];

                foreach (DataRow dr in arqs.Rows)
                {
                    try
                    {
                        // The name is turned back into ISO-8859-1 bytes and decoded as UTF-8,
                        // which restores accented names whose UTF-8 bytes were read as Latin-1.
                        String stringArq = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(dr[0] + ""));
                        // Server paths use forward slashes and are appended straight to destino
                        // and to the download address after /dados, so they start with a slash, as
                        // in /bin/x.dll.deploy.
                        String arq = stringArq.Replace("/", Path.DirectorySeparatorChar + "");
                        // ParseExact throws on any other date layout, which skips this file
                        // through the per-file catch.
                        DateTime dataMod = DateTime.ParseExact(dr[2] + "", "dd/MM/yyyy HH:mm", null);

                        // Creates the file's subfolders; CreateDirectory does nothing when they
                        // already exist.
                        Directory.CreateDirectory(Path.GetDirectoryName(destino + arq));

                        if (!File.Exists(destino + arq))
                        {
                            if (lblMensagem != null)
                            {
                                lblMensagem.Width = 400;
                                if (mudo)
                                    lblMensagem.Text = "Baixando bibliotecas de link dinâmico... aguarde...";
                                else
                                    lblMensagem.Text = "Downloading " + stringArq + "...";
                                // DoEvents lets the label repaint while the download blocks the UI
                                // thread.
                                Application.DoEvents();
                            }
                            // When the data path contains the app name and the unsuffixed file
                            // already exists, it is moved into a backup folder named with today's
                            // date under the data path before being replaced. A second backup of
                            // the same file on the same day makes File.Move throw, and that file
                            // is skipped by the catch.
                            if (Configuracoes.ativo.CaminhoDados.ToLower().Contains(app.ToLower()) && File.Exists(destino + arq.Replace(".deploy", "")))
                            {
                                String dirBk = Configuracoes.ativo.CaminhoDados + "\\backup " + DateTime.Now.ToString("dd-MM-yyyy") + "\\";
                                Directory.CreateDirectory(Path.GetDirectoryName(dirBk + arq));
                                File.Move(destino + arq.Replace(".deploy", ""), dirBk + arq.Replace(".deploy", ""));
                            }
                            // Remote address is <url>/<app>/dados<path>, keeping the server's
                            // slashes and the .deploy suffix, while the local copy drops the
                            // suffix.
                            wc.DownloadFile(url + "/" + app + "/dados"+ stringArq, destino + arq.Replace(".deploy", ""));
                            File.SetLastWriteTime(destino + arq.Replace(".deploy", ""), dataMod);
                        }
                    }
                    catch (Exception ex) { ArqLog.GeraLog(ex); }
                }
                File.WriteAllText(destino + Path.DirectorySeparatorChar + "dataDownload.txt", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
                if (lblMensagem != null)
                {
                    // After the pass the label goes back to showing the application version.
                    lblMensagem.Text = Configuracoes.ativo.VersaoAPP;
                }
            }
            catch (Exception ex)
            {
                ArqLog.GeraLog(ex);
            }

        }

        /// <summary>
        /// Compares the running executable's file version with the version the server lists for
        /// &lt;prefix&gt;.exe and, if newer and the user agrees, fetches and starts the updater and
        /// exits. release picks listing 4 instead of 3. Every path returns false; errors are
        /// logged, not shown.
        /// </summary>
        public static bool verificaAtualizacaoApp(Configuracoes cfg, Boolean release = false)
        {
            try
            {
                //recupera informações da versão
                String app = cfg.PrefixoAPP.ToLower();
                System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
                String versaoLocal = myFileVersionInfo.FileMajorPart.ToString("0000") +
                    "." + myFileVersionInfo.FileMinorPart.ToString("0000") +
                    "." + myFileVersionInfo.FileBuildPart.ToString("0000") +
                    "." + myFileVersionInfo.FilePrivatePart.ToString("0000");

                //faz o download do xml das ultimas informações
                String pasta = (release) ? "&pasta=4" : "&pasta=3";
                String url = "http://gd.vendor.example/install";
                WebClient wc = new WebClient();
                String retorno = wc.DownloadString(url + "/getDados.aspx?app=" + app + pasta);
                DataSet ds = new DataSet("arqs");
                ds.ReadXml(System.Xml.XmlReader.Create(new StringReader(retorno)));
                DataTable arqs = ds.Tables[0];

                foreach (DataRow dr in arqs.Rows)
                {
                    try
                    {
                        // Same Latin-1 to UTF-8 repair as in baixarPasta; column 3 of the matching
                        // row holds the remote version.
                        String stringArq = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(dr[0] + ""));
                        // Only the first listed file whose name contains <prefix>.exe is
                        // considered; the break below ends the scan whether or not an update was
                        // offered.
                        if (stringArq.ToLower().Contains(app + ".exe"))
                        {
                            String versaoRemota = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(dr[3] + ""));
                            if (checaVersao(versaoLocal, versaoRemota))
                            {
                                DialogResult d = MessageBox.Show("Há uma nova versão. Deseja atualizar?", "DiagX", MessageBoxButtons.YesNo);
                                if (d == DialogResult.Yes)
                                {
                                    String pastaAtual = Path.GetDirectoryName(Application.ExecutablePath);

                                    String tortezaUpdaterPath = pastaAtual + Path.DirectorySeparatorChar + "GalteVanUpdate.exe";

                                    try
                                    {
                                        //baixar o galtevan atualizado
                                        cfg.Baixar("GalteVanUpdate.exe.deploy", "", Path.GetDirectoryName(Application.ExecutablePath), "diversos", false, true);
                                        cfg.Baixar("TORTEZAFxUpdate.dll.deploy", "", Path.GetDirectoryName(Application.ExecutablePath), "diversos", false, true);
                                    }
                                    catch (Exception) { }
                                    // Unlike the other updater launches, neither the dot nor the
                                    // Beta argument is passed here.
                                    if (isMacOS() == false)
                                        System.Diagnostics.Process.Start(tortezaUpdaterPath, cfg.PrefixoAPP.ToLower() + " " + cfg.PrefixoAPP);
                                    else
                                        System.Diagnostics.Process.Start("mono", tortezaUpdaterPath + " " + cfg.PrefixoAPP.ToLower() + " " + cfg.PrefixoAPP + " & ");

                                    Application.Exit();

                                }
                            }
                            break;
                        }
                    }
                    catch (Exception ex0) { ArqLog.GeraLog(ex0); }

                }
            }
            catch (Exception ex) { ArqLog.GeraLog(ex); }

            return false;
        }

        /// <summary>
        /// Returns true only when fversao is strictly newer than versao under System.Version
        /// ordering, so 1.2.10 is newer than 1.2.9; equal or older gives false. Version's
        /// constructor throws on text that is not two to four numeric parts, and that exception
        /// reaches the caller.
        /// </summary>
        public static bool checaVersao(string versao, string fversao)
        {
            Version versionV2 = new Version(versao);
            Version versionV3 = new Version(fversao);

            int bigger = versionV2.CompareTo(versionV3);

            if (bigger > 0)
            {
                return false;
            }
            else if (bigger < 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Machine identifier sent to the server: the boot volume UUID on Unix-like systems,
        /// otherwise the machine UUID joined to a disk volume serial.
        /// </summary>
        public static string serialMaquina(string nome)
        {
            if (isMacOS())
            {
                return serialMac(nome);
            }
            else
            {
                return UUIDMaquinaComHD(nome);
            }
        }

        /// <summary>
        /// Builds &lt;machine UUID&gt;-&lt;first volume serial&gt;. Unix-like systems get serialMac
        /// instead, so the result matches serialMaquina there.
        /// </summary>
        static public string UUIDMaquinaComHD(string nome)
        {
            if (isMacOS()) return serialMac(nome);
            String serial = getMachineUUID(nome);
            serial = serial + "-" + HardDiskID();
            return serial;
        }

        //get the machine UUID from Windows
        static public string getMachineUUID(string nome)
        {
            // The wmic output is tried first; only when it yields nothing usable is
            // Win32_ComputerSystemProduct queried through WMI, taking the UUID of the first
            // instance. With no instance, the empty string from cmdMachineUUID is returned.
            string rsl = cmdMachineUUID();
            if (rsl != "")
            {
                return rsl;
            }
            ManagementClass oMClass = new ManagementClass("Win32_ComputerSystemProduct");
            ManagementObjectCollection colList = oMClass.GetInstances();


            foreach (ManagementObject oMObject in colList)
            {
                rsl = oMObject.Properties["UUID"].Value.ToString();
                break;
            }
            return rsl;
        }
        //SERIAL UUID
        /// <summary>
        /// recupero o serial totalmente desvinculado de wmi apenas usando promptar de comando windows
        /// </summary>
        /// <returns></returns>
        static public string cmdMachineUUID()
        {
            // Runs wmic csproduct get UUID without a window and captures its output, the header
            // UUID followed by the value. Line breaks, spaces and the header word are removed, and
            // the result is kept only when it has exactly 36 characters, the length of a
            // hyphenated UUID; anything else, or a failure to start wmic, gives an empty string.
            try
            {
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.FileName = "wmic";
                    process.StartInfo.Arguments = "csproduct get UUID";
                    process.Start();
                    process.WaitForExit();
                    string result = process.StandardOutput.ReadToEnd();
                    process.Close();
                    string retorno = result.Replace("\n", "").Replace("\r", "").Replace(" ", "").Replace("UUID", "");
                    return retorno.Length == 36 ? retorno : "";
                }
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// recupera o numero serial bom o unico de casa computador da apple
        /// </summary>
        /// <param name="nome"></param>
        /// <returns></returns>
        static public string serialMac(string nome)
        {
            // Runs diskutil info / and returns the trimmed value after Volume UUID: on the first
            // line containing it. When no such line exists, the string from getNetworkInterfaces
            // is used instead. Start throws if diskutil is absent, and nothing here catches that.
            System.Diagnostics.Process p = new System.Diagnostics.Process();

            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.FileName = "diskutil";
            p.StartInfo.Arguments = "info /";
            p.Start();
            // Ler saída
            string output = p.StandardOutput.ReadToEnd();

            p.WaitForExit();
            foreach (var str in output.Split('\n'))
            {
                if (str.Contains("Volume UUID:"))
                {
                    return str.Replace("Volume UUID:", "").Trim();
                }
            }
            return getNetworkInterfaces();
        }


        /// <summary>
        /// Builds an identifier from the baseboard serial number read through WMI plus the first
        /// volume serial. If WMI fails, the machine name takes the board serial's place; if the
        /// joined text is shorter than 10 characters it is rebuilt as machine name plus volume
        /// serial, so an empty or short board serial still yields a longer string.
        /// </summary>
        static public string serialWindows(string nome)
        {
            string serial = "";
            try
            {
                ManagementScope scope = new ManagementScope("\\\\" + Environment.MachineName + "\\root\\cimv2");
                scope.Connect();
                ManagementObject wmiClass = new ManagementObject(scope,
                    new ManagementPath("Win32_BaseBoard.Tag=\"Base Board\""),
                    new ObjectGetOptions());
                serial = wmiClass.Properties["SerialNumber"].Value + "";
            }
            catch (Exception)
            {
                serial = Environment.MachineName;
            }

            serial += HardDiskID();
            if (serial.Length < 10)
            {
                serial = Environment.MachineName + HardDiskID();
            }
            return serial;
        }

        /// <summary>
        /// Concatenates the hardware addresses of all interfaces in enumeration order. Each byte is
        /// written twice, first as two hex digits and then as three decimal digits, so byte 0x1A
        /// gives 1A026. The text is cut to 50 characters, and when it is empty the current time as
        /// yyyyMMddHHmm is returned, a value that changes from one minute to the next.
        /// </summary>
        static public string getNetworkInterfaces()
        {
            string macAddresses = "";
            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            if (nics == null || nics.Length < 1)
            {
                return "";
            }

            foreach (System.Net.NetworkInformation.NetworkInterface adapter in nics)
            {
                string str1 = "";
                System.Net.NetworkInformation.PhysicalAddress address = adapter.GetPhysicalAddress();
                byte[] bytes = address.GetAddressBytes();
                for (int i = 0; i < bytes.Length; i++)
                {
                    str1 = $"{str1}{bytes[i]:X2}";
                    str1 = $"{str1}{bytes[i]:000}";
                }
                macAddresses += str1;
            }
            if (macAddresses.Length > 50) macAddresses = macAddresses.Substring(0, 50);
            if (macAddresses.Length == 0) macAddresses = DateTime.Now.ToString("yyyyMMddHHmm");
            return macAddresses;
        }

        /// <summary>
        /// Returns the VolumeSerialNumber of the first logical disk, in WMI order, that reports
        /// one; a disk without a serial gives an empty string through Convert.ToString and is
        /// passed over. If no disk has one, the empty string is returned.
        /// </summary>
        static public string HardDiskID()
        {
            ManagementClass oMClass = new ManagementClass("Win32_LogicalDisk");
            ManagementObjectCollection colList = oMClass.GetInstances();
            string rsl = String.Empty;
            foreach (ManagementObject oMObject in colList)
            {
                rsl = Convert.ToString(oMObject["VolumeSerialNumber"]);
                if (rsl != String.Empty) return rsl;
            }
            return rsl;
        }

        /// <summary>
        /// Same lookup limited to the logical disk whose DeviceId matches letra ignoring case, so
        /// J: matches j:. Returns empty when the letter is absent or has no serial.
        /// </summary>
        static public string HardDiskIDServidor(string letra)
        {
            ManagementClass oMClass = new ManagementClass("Win32_LogicalDisk");
            ManagementObjectCollection colList = oMClass.GetInstances();
            string rsl = String.Empty;
            foreach (ManagementObject oMObject in colList)
            {
                if (letra.ToLower() == (oMObject["DeviceId"]+"").ToLower())
                {
                    rsl = Convert.ToString(oMObject["VolumeSerialNumber"]);
                    if (rsl != String.Empty) return rsl;
                }
            }
            return rsl;
        }


        #region funcoes uteis

        /// <summary>
        /// calcula a idade 
        /// </summary>
        /// <param name="dataNasc">data do nascimento</param>
        /// <param name="dataReferencia">data de referência</param>
        /// <returns></returns>
        public static String calculaIdade(String dataReferencia, String dataNasc)
        {
            // Parameters are the reference date first, then the birth date, both parsed as
            // dd/MM/yyyy; any other layout makes ParseExact throw.
            return calculaIdade(DateTime.ParseExact(dataReferencia, "dd/MM/yyyy", null), DateTime.ParseExact(dataNasc, "dd/MM/yyyy", null));
        }

        /// <summary>
        /// Computes completed years and months between dataNasc and dataReferencia and formats them
        /// as Na Mm, or Ny Mm when the active culture is en-us. Example: birth 20/05/2000,
        /// reference 15/03/2024: mr starts at 3-5 = -2, years drop from 24 to 23 because May comes
        /// after March, mr becomes 12-5+3 = 10, and since day 15 is before 20 it drops to 9, giving
        /// 23a 9m.
        /// </summary>
        public static String calculaIdade(DateTime dataReferencia, DateTime dataNasc)
        {
            int ai, mr;
            mr = dataReferencia.Month - dataNasc.Month;

            ai = dataReferencia.Year - dataNasc.Year;
            if (dataNasc.Month > dataReferencia.Month)
                ai--;
            else if (dataNasc.Month == dataReferencia.Month && dataReferencia.Day < dataNasc.Day) { ai--; mr = 11; }

            // A negative month difference wraps into the previous year: birth in October and
            // reference in February give 12-10+2 = 4.
            if (mr < 0) mr = 12 - dataNasc.Month + dataReferencia.Month;
            // before the birth day of the reference month, the month is not complete yet
            if (dataNasc.Month != dataReferencia.Month && dataReferencia.Day < dataNasc.Day) mr--;
            // Configuracoes.ativo must be set before any age is computed.
            if (Configuracoes.ativo.Cultura.ToLower() == "en-us")
                return ai.ToString() + "y " + mr.ToString() + "m";
            else
                return ai.ToString() + "a " + mr.ToString() + "m";
        }

        /// <summary>
        /// quando a janela é fechada guarda um registro com varias informaçoes
        /// do tamanho e local da janela para ser recuperado posteriormente
        /// com "posicionarJanela".
        /// </summary>
        /// <param name="frm">a janela q esta sendo fechada</param>
        /// <param name="sistema">o nome do sistemo que esta guardando
        /// as informações (nomeSistema)</param>
        /// <param name="complemtento"> um complemento ao nome caso as
        /// informaçoes sejam guardadas a partir do caminho das telas por exemplo</param>
        public static void PosicionarJanela(Form frm, String sistema, String complemtento)
        {
            // Section name is <form name> - <sistema> - <complemtento>; each missing key keeps the
            // form's current value. The bounds are applied before WindowState, so a window
            // restored as maximized still has its normal bounds to return to.
            IniFile arq = new IniFile(Funcoes.pastaTORTEZA + "janelas.ini");
            String nome = frm.Name + " - " + sistema + " - " + complemtento;
            frm.Left = arq.LerInteiro(nome, "Left", frm.Left);
            frm.Top = arq.LerInteiro(nome, "Top", frm.Top);
            frm.Width = arq.LerInteiro(nome, "Width", frm.Width);
            frm.Height = arq.LerInteiro(nome, "Height", frm.Height);

            // If the restored rectangle touches no connected screen, for instance after a monitor
            // was removed, the window is maximized instead of being left out of view.
            if (Screen.AllScreens.Any(s => s.Bounds.IntersectsWith(frm.Bounds)) == false)
                frm.WindowState = FormWindowState.Maximized;
            else
            {
                frm.WindowState = (FormWindowState)arq.LerInteiro(nome, "WindowState", (int)frm.WindowState);
            }
        }

        /// <summary>
        /// quando uma janela é posicinada por este metodo suas coordenadas
        /// da tela são guardadas counforme os parametros informados
        /// para ser recuperadas com "posicionarJanela"
        /// </summary>
        /// <param name="frm">a janela q esta sendo fechada/posicionada</param>
        /// <param name="sistema">o nome do sistemo que esta guardando
        /// as informações (nomeSistema)</param>
        /// <param name="complemtento"> um complemento ao nome caso as
        /// informaçoes sejam guardadas a partir do caminho das telas por exemplo</param>
        public static void SalvarPosicaoJanela(Form frm, String sistema, String complemtento)
        {
            // Writes under the same section name PosicionarJanela reads, so the form name and both
            // strings must match between save and restore. WindowState is stored as its integer
            // value.
            IniFile arq = new IniFile(pastaTORTEZA + "janelas.ini");
            String nome = frm.Name + " - " + sistema + " - " + complemtento;
            arq.salvaInteiro(nome, "Left", frm.Left);
            arq.salvaInteiro(nome, "Top", frm.Top);
            arq.salvaInteiro(nome, "Width", frm.Width);
            arq.salvaInteiro(nome, "Height", frm.Height);
            arq.salvaInteiro(nome, "WindowState", (int)frm.WindowState);
        }

        /// <summary>
        /// geraa um dialocago como visual basic "InputBox"
        /// </summary>
        /// <param name="pergunta"></param>
        /// <returns></returns>
        public static String inputBox(String pergunta)
        {

            // ShowDialog is modal, so the return below runs only after the dialog closes, giving
            // whatever resposta holds then.
            frmInputBox fib = new frmInputBox();
            fib.setPergunta(pergunta);
            fib.ShowDialog();
            return fib.resposta;
        }

        #endregion

        /// <summary>
        /// Checks the two CPF check digits using weights 10 to 2 and 11 to 2 modulo 11. Dots and
        /// dashes are removed first; any other non-digit makes int.Parse throw, which is not caught
        /// here. Example 111.444.777-35: the first nine digits weighted give 162, 162 mod 11 is 8,
        /// so the digit is 3; with that 3 appended the second sum is 204, 204 mod 11 is 6, so the
        /// digit is 5, and the number ends in 35 and is accepted.
        /// </summary>
        public static bool ValidaCPF(String cpf)
        {
            int[] multiplicador1 = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

            cpf = cpf.Trim();
            cpf = cpf.Replace(".", "").Replace("-", "");
            if (cpf.Length != 11)
                return false;

            string digito;
            int soma;

            // Eleven equal digits satisfy the check-digit formula, so they are rejected
            // explicitly.
            switch (cpf)
            {
                case "11111111111": return false;
                case "00000000000": return false;
                case "22222222222": return false;
                case "33333333333": return false;
                case "44444444444": return false;
                case "55555555555": return false;
                case "66666666666": return false;
                case "77777777777": return false;
                case "88888888888": return false;
                case "99999999999": return false;
            }

            string tempCpf = cpf.Substring(0, 9);
            soma = 0;

            for (int i = 0; i < 9; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador1[i];

            int resto = soma % 11;
            // Remainders 0 and 1 map to digit 0; any other remainder r gives 11 - r.
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito = resto.ToString();
            tempCpf = tempCpf + digito;
            soma = 0;

            for (int i = 0; i < 10; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador2[i];

            resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito = digito + resto;
            return cpf.EndsWith(digito);
        }
        /// <summary>
        /// Same modulo-11 scheme over 14 digits, with weights 5 to 2 then 9 to 2 for the first
        /// check digit and 6 to 2 then 9 to 2 for the second; dots, dashes and slashes are removed
        /// first and any other non-digit makes int.Parse throw. Example 11.222.333/0001-81: the
        /// first sum is 102, remainder 3, digit 8; the second sum with that 8 is 120, remainder 10,
        /// digit 1, matching the ending 81.
        /// </summary>
        public static bool ValidaCnpj(String cnpj)
        {
            int[] multiplicador1 = new int[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            cnpj = cnpj.Trim();
            cnpj = cnpj.Replace(".", "").Replace("-", "").Replace("/", "");
            if (cnpj.Length != 14)
                return false;

            string tempCnpj = cnpj.Substring(0, 12);
            int soma = 0;

            for (int i = 0; i < 12; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multiplicador1[i];

            int divisao = soma % 11;
            if (divisao < 2)
                divisao = 0;
            else
                divisao = 11 - divisao;

            string digito = divisao.ToString();
            tempCnpj = tempCnpj + digito;
            soma = 0;
            for (int i = 0; i < 13; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multiplicador2[i];

            divisao = soma % 11;
            if (divisao < 2)
                divisao = 0;
            else
                divisao = 11 - divisao;

            digito += divisao.ToString();

            return cnpj.EndsWith(digito);
        }

        /// <summary>
        /// Collects outline points: for the rows it scans, the leftmost and rightmost point, and
        /// for the columns it scans, the topmost and bottommost. A point already in the result with
        /// the same X and Y is not added twice. An empty list makes Min throw before any loop runs;
        /// a scanned row or column with no points makes Min throw inside its try and is skipped.
        /// </summary>
        public static List<Desenho> PegarContorno(List<Desenho> desenhos)
        {
            int minX = desenhos.Min(p => p.X), minY = desenhos.Min(p => p.Y);
            int maxX = desenhos.Max(p => p.X), maxY = desenhos.Max(p => p.Y);
            var retorn = new List<Desenho>();
            for (int i = 0; i < maxY - minY; i++)
            {
                try
                {
                    int minXi = desenhos.Where(p => p.Y == minY + i).Min(p => p.X);
                    var desMin = desenhos.Where(p => p.Y == minY + i && p.X == minXi).FirstOrDefault();
                    if (desMin != null && retorn.Where(p => p.X == desMin.X && p.Y == desMin.Y).Count() == 0)
                        retorn.Add(desMin);
                }
                catch { }
                try
                {
                    int maxXi = desenhos.Where(p => p.Y == minY + i).Max(p => p.X);
                    var desMax = desenhos.Where(p => p.Y == minY + i && p.X == maxXi).FirstOrDefault();
                    if (desMax != null && retorn.Where(p => p.X == desMax.X && p.Y == desMax.Y).Count() == 0)
                        retorn.Add(desMax);

                }
                catch { }
                i++;
            }
            for (int i = 0; i < maxX - minX; i++)
            {
                try
                {
                    int minYi = desenhos.Where(p => p.X == minX + i).Min(p => p.Y);
                    var desMin = desenhos.Where(p => p.X == minX + i && p.Y == minYi).FirstOrDefault();
                    if (desMin != null && retorn.Where(p => p.X == desMin.X && p.Y == desMin.Y).Count() == 0)
                        retorn.Add(desMin);
                }
                catch { }
                try
                {
                    int maxYi = desenhos.Where(p => p.X == minX + i).Max(p => p.Y);
                    var desMax = desenhos.Where(p => p.X == minX + i && p.Y == maxYi).FirstOrDefault();
                    if (desMax != null && retorn.Where(p => p.X == desMax.X && p.Y == desMax.Y).Count() == 0)
                        retorn.Add(desMax);

                }
                catch { }
                i++;
            }

            return retorn;

        }

        #region Funcoes Chave offline
        /// <summary>
        /// A key is the base text, two hex digits of shift and six hex digits for day, month and
        /// year, as built by GerarChaveOffLine. Each date part decodes as its hex value minus the
        /// matching base character plus shift, and the key is accepted only when that date is
        /// today. Example: base ABC, shift 14 and 3C3148 give 60-65+20 = 15, 49-66+20 = 3 and
        /// 72-67+20+2000 = 2025. A base under three characters, bad hex or an impossible date ends
        /// in the catch and false.
        /// </summary>
        public static bool ValidarChaveOffLine(string chave)
        {
            try
            {
                string chaveBase = chave.Substring(0, chave.Length - 8);
                string shiftHex = chave.Substring(chaveBase.Length, 2);
                int shift = int.Parse(shiftHex, System.Globalization.NumberStyles.HexNumber);
                string chaveExpiracao = chave.Substring(chaveBase.Length + 2);

                int dia = int.Parse(chaveExpiracao.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) - chaveBase[0] + shift;
                int mes = int.Parse(chaveExpiracao.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) - chaveBase[1] + shift;
                int ano = int.Parse(chaveExpiracao.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) - chaveBase[2] + shift + 2000;
                DateTime dataExpira = new DateTime(ano, mes, dia);

                return dataExpira.Date == DateTime.Now.Date;
            }
            catch (Exception) { return false; }

        }

        /// <summary>
        /// Builds the key ValidarChaveOffLine reads: returns empty unless confirmacao matches a
        /// fixed word, then appends the shift in hex and, for the first three characters of chave,
        /// character code plus day, month or two-digit year minus shift, each as two hex digits.
        /// Example: chave ABC, day 15, month 3, year 2025 and shift 20 give 60 (3C), 49 (31) and 72
        /// (48), so ABC143C3148.
        /// </summary>
        public static string GerarChaveOffLine(string chave, DateTime data, string confirmacao)
        {
            if (confirmacao != "CHANGE_ME_CONFIRMATION") { return ""; }
            String chaveFinal = "";
            int chaveUtilizar = 0;
            int temp = 0;
            int shift = new Random().Next(30);
            // Next(30) yields 0 to 29; lifting values below 16 gives 16 to 31, so shift in hex
            // always has two digits, which the validator's fixed two-character read needs.
            if (shift < 16) shift += 16;
            for (int i = 0; i < 3; i++)
            {
                if (chaveUtilizar == 0) temp = data.Day;
                if (chaveUtilizar == 1) temp = data.Month;
                if (chaveUtilizar == 2) temp = data.Year - 2000;
                if (chaveUtilizar == 3) temp = data.Hour;
                if (chaveUtilizar == 4) temp = data.Minute;
                // The sum must stay between 0 and 255 to fit two hex digits; a one-digit result is
                // padded below, so 7 becomes 07.
                string v = (chave[i] + temp - shift).ToString("X");
                if (v.Length == 1) v = "0" + v;
                chaveFinal += v;
                chaveUtilizar++;
            }
            return chave + shift.ToString("X") + chaveFinal;
        }
        #endregion

        /// <summary>
        /// Expresses filespec relative to folder through Uri.MakeRelativeUri and converts the
        /// separators back. Example: C:\a\b\c.txt against C:\a gives b\c.txt, or C:\a\b\c.txt again
        /// when rewriteNameWithFolder prefixes the folder. A path that is not absolute makes the
        /// Uri constructor throw, and filespec is returned unchanged.
        /// </summary>
        public static string GetRelativePath(string filespec, string folder, bool rewriteNameWithFolder = false)
        {
            try
            {
                var pathUri = new Uri(filespec);
                // Folders must end in a slash
                if (!folder.EndsWith(Path.DirectorySeparatorChar + ""))
                {
                    folder += Path.DirectorySeparatorChar;
                }
                // Without the trailing separator the last folder segment counts as a file name,
                // and the same example would give a\b\c.txt.
                var folderUri = new Uri(folder);

                string prefixo = rewriteNameWithFolder ? folder : "";
                // UnescapeDataString turns %20 and other escapes produced by Uri back into plain
                // characters.
                return prefixo + Uri.UnescapeDataString(
                  folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
            }
            catch (Exception)
            {
                return filespec;
            }
        }

        #region criptografia da licença

        /// <summary>
        /// The password, salt and IV below are shared by Encrypt and Decrypt; changing any of them
        /// makes all previously encrypted text unreadable.
        /// </summary>
        private static readonly string PasswordHash = "CHANGE_ME_PASSWORD";
        private static readonly string SaltKey = "CHANGE_ME_SALT";
        /// <summary>
        /// Read as ASCII, this must be exactly 16 bytes, the block size used for the CBC IV; any
        /// other length makes CreateEncryptor and CreateDecryptor throw.
        /// </summary>
        private static readonly string VIKey = "CHANGE_ME_IV_16B";

        /// <summary>
        /// Encrypts UTF-8 text with AES-256 in CBC mode: the 32-byte key comes from
        /// Rfc2898DeriveBytes over the password and salt, the IV is fixed, and the last block is
        /// filled with zero bytes. The result is Base64; an empty input returns an empty string
        /// without encrypting, and with key and IV fixed the same input always gives the same
        /// output.
        /// </summary>
        public static string Encrypt(string plainText)
        {
            if (plainText == "") return "";
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            byte[] keyBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(PasswordHash, System.Text.Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
            var symmetricKey = new System.Security.Cryptography.RijndaelManaged() { Mode = System.Security.Cryptography.CipherMode.CBC, Padding = System.Security.Cryptography.PaddingMode.Zeros };
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, System.Text.Encoding.ASCII.GetBytes(VIKey));
            byte[] cipherTextBytes;
            using (var memoryStream = new System.IO.MemoryStream())
            {
                using (var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    // FlushFinalBlock must run before ToArray, or the last padded block would be
                    // missing from the result.
                    cryptoStream.FlushFinalBlock();
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }
            return Convert.ToBase64String(cipherTextBytes);
        }

        /// <summary>
        /// Reverses Encrypt with the same key and IV but without padding removal, then strips the
        /// trailing zero bytes that Encrypt's zero padding added; a plaintext that itself ended in
        /// NUL characters loses them. Invalid Base64 throws FormatException.
        /// </summary>
        public static string Decrypt(string encryptedText)
        {
            if (encryptedText == "") return "";
            byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
            byte[] keyBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(PasswordHash, System.Text.Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
            var symmetricKey = new System.Security.Cryptography.RijndaelManaged() { Mode = System.Security.Cryptography.CipherMode.CBC, Padding = System.Security.Cryptography.PaddingMode.None };
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, System.Text.Encoding.ASCII.GetBytes(VIKey));
            var memoryStream = new System.IO.MemoryStream(cipherTextBytes);
            var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];
            // The buffer is sized to the ciphertext, which is never shorter than the plaintext;
            // decryptedByteCount limits the decoding to the bytes actually read.
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
        }
        #endregion


        /// <summary>
        /// finaliza o TORTEZAFxUpdate para que o mesmo possa ser atualizado
        /// </summary>
        public static void FinalizarFxUpdate()
        {
            // Kills the first running process whose name contains each of two fixed fragments, so
            // the updater files can be overwritten afterwards; only one matching process is
            // stopped per fragment, and failures such as denied access are ignored.
            try
            {
                var pro = System.Diagnostics.Process.GetProcesses().Where(p => p.ProcessName.ToLower().Contains("galtevanupdate")).ToList();
                if (pro.Count > 0)
                    pro.FirstOrDefault().Kill();
            }
            catch (Exception) { }

            try
            {
                var pro = System.Diagnostics.Process.GetProcesses().Where(p => p.ProcessName.ToLower().Contains("fotonx27")).ToList();
                if (pro.Count > 0)
                    pro.FirstOrDefault().Kill();
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Uses the fixed Windows folder with backslashes and starts the updater after any refresh.
        /// </summary>
        public static void getGalteVanUpdate()
        {
            getGalteVanUpdate("c:\\torteza\\", true);
        }
        /// <summary>
        /// faz o download do GalteVanUpdate e coloca em execução
        /// </summary>
        public static void getGalteVanUpdate(string pasta, bool start)
        {
            // Refreshes the updater DLL when it is missing or stale, and the updater executable
            // when it is missing or whenever the DLL was refreshed. pasta must end with a
            // separator, since file names are appended directly.
            Boolean atualiza = false;
            try
            {

                // FileInfo for a missing file reports a very old write time instead of throwing,
                // so a missing DLL also sets atualiza.
                System.IO.FileInfo fi = new FileInfo(pasta + "TORTEZAFxUpdate.dll");
                //se ficar 30 dias ou mais sem atualizar então atualiza.
                if (System.DateTime.Now.AddDays(-30) > fi.LastWriteTime)
                {
                    atualiza = true;
                }
            }
            catch (Exception) { }
            try
            {
                if (!System.IO.File.Exists(pasta + "TORTEZAFxUpdate.dll") || atualiza)
                {
                    try
                    {
                        FinalizarFxUpdate();
                        WebClient wc = new WebClient();
                        // Downloading to a .bk file first means a failed download leaves the
                        // current DLL in place; Copy with overwrite then replaces it.
                        wc.DownloadFile("https://www.vendor.example/install/diversos/TORTEZAFxUpdate.dll.deploy", pasta + "TORTEZAFxUpdate.dll.bk");
                        System.IO.File.Copy(pasta + "TORTEZAFxUpdate.dll.bk", pasta + "TORTEZAFxUpdate.dll", true);
                        // Setting atualiza here forces the executable refresh below even when the
                        // DLL was only missing.
                        atualiza = true;
                    }
                    catch (Exception ex) { Console.Write(ex.Message); }
                }

                //guarda a versao antiga do GalteVanUpdate
                if (!System.IO.File.Exists(pasta + "GalteVanUpdate.exe") || atualiza)
                {
                    WebClient wc = new WebClient();
                    wc.DownloadFile("https://www.vendor.example/install/diversos/GalteVanUpdate.exe.deploy", pasta + "GalteVanUpdate.exe.bk");
                    // The previous executable is kept as .old: an older .old is deleted first
                    // because File.Move throws when the target exists, then the current file is
                    // renamed and the new copy placed. Unlike the DLL step, a download failure
                    // here skips the rest through the outer catch.
                    if (System.IO.File.Exists(pasta + "GalteVanUpdate.exe.old"))
                        System.IO.File.Delete(pasta + "GalteVanUpdate.exe.old");
                    if (System.IO.File.Exists(pasta + "GalteVanUpdate.exe"))
                        System.IO.File.Move(pasta + "GalteVanUpdate.exe", pasta + "GalteVanUpdate.exe.old");
                    System.IO.File.Copy(pasta + "GalteVanUpdate.exe.bk", pasta + "GalteVanUpdate.exe");
                    if (start) System.Diagnostics.Process.Start(pasta + "GalteVanUpdate.exe", "/fotonx");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the part of bmp inside the bounding box of pixels whose ARGB differs from cor,
        /// using the same centre-seeded scan as RecortaImagem. When the box has no width or height,
        /// or Clone fails, the same bmp object is returned, so the caller cannot assume a new
        /// bitmap was created.
        /// </summary>
        public static Bitmap RemoveCorSobrando(Bitmap bmp, Color cor)
        {

            int minx = bmp.Width / 2;
            int miny = bmp.Height / 2;
            int maxx = bmp.Width / 2;
            int maxy = bmp.Height / 2;

            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    if (bmp.GetPixel(x, y).ToArgb() != cor.ToArgb())
                    {
                        if (x < minx) minx = x;
                        if (y < miny) miny = y;

                        if (x > maxx) maxx = x;
                        if (y > maxy) maxy = y;
                    }
                }
            }
            try
            {
                if (maxx - minx > 0 && maxy - miny > 0)                    
                    return bmp.Clone(new System.Drawing.Rectangle(minx, miny, maxx - minx, maxy - miny), bmp.PixelFormat);
                else return bmp;
                
            }
            catch (Exception)
            {
                //se a figura estiver em branca ele da esse erro, sim então retornamos a mesma figura.
                return bmp;
            }
        }

        /// <summary>
        /// Returns a bitmap of the PDF's first page, cached beside the PDF as m&lt;name&gt;.jpg in
        /// lowercase, so report.PDF gives mreport.jpg. The cache is rendered by Ghostscript at 72
        /// dpi into 256x256 only when missing, so later changes to the PDF are not reflected. Any
        /// failure returns null.
        /// </summary>
        public static Bitmap GetPdfThumbnail(String caminhoPdf)
        {
            Bitmap img = null;
            try
            {
                String img1 = Path.GetDirectoryName(caminhoPdf) + Path.DirectorySeparatorChar + "m" + Path.GetFileName(caminhoPdf).ToLower().Replace(".pdf", ".jpg");
                if (!File.Exists(img1))
                    GhostscriptSharp.GhostscriptWrapper.GeneratePageThumb(caminhoPdf, img1, 1, 72, 72, 256, 256);
                // FileShare.ReadWrite lets the cache be read while another handle has it open; the
                // clone is what is returned, and the read image and stream are disposed.
                using (var stream = new FileStream(img1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var imagemLida = System.Drawing.Image.FromStream(stream))
                    {
                        img = (Bitmap)imagemLida.Clone();
                        imagemLida.Dispose();
                        stream.Dispose();
                    }
                }
            }
            catch (Exception)
            {


            }
            return img;
        }
        /// <summary>
        /// Renders the single 1-based page pagina of the PDF to a PNG with alpha at 72 dpi on a
        /// letter-size page, written to destinationPngFilePath. Errors from Ghostscript are not
        /// caught here.
        /// </summary>
        public static void PdfToImage(String sourcePdfFilePath, String destinationPngFilePath, int pagina)
        {
            var ghostSettings = new GhostscriptSharp.GhostscriptSettings();

            //Resolução
            ghostSettings.Resolution = new System.Drawing.Size(72, 72);


            //Extensão de saída da imagem
            ghostSettings.Device = GhostscriptSharp.Settings.GhostscriptDevices.pngalpha;
            ghostSettings.Page = new GhostscriptSharp.Settings.GhostscriptPages()
            {
                Start = pagina,
                End = pagina,
                AllPages = false
            };
            
            ghostSettings.Size = new GhostscriptSharp.Settings.GhostscriptPageSize
            {
                Native = GhostscriptSharp.Settings.GhostscriptPageSizes.letter

            };
            //Caminho de saida da imagem

            GhostscriptSharp.GhostscriptWrapper.GenerateOutput(sourcePdfFilePath, destinationPngFilePath, ghostSettings);


        }

        /// <summary>
        /// recupera o dicionario dos xmls do evolreport 3
        /// </summary>
        /// <param name="caminho"> caminho do xml</param>
        /// <returns></returns>
        public static Dictionary<String, String> getDicionarioNew(string caminho)
        {
            // Loads a report dictionary from an XML whose table has one column per field: each
            // column name becomes a key holding the row's value. DataNasc, Codigo and Sexo get
            // special handling and Idade is derived. Any failure shows a message, logs it and
            // replaces the whole dictionary with fixed sample values, so callers get those keys
            // instead of an exception.
            Dictionary<String, String> campos = new Dictionary<string, string>();
            try
            {
                DataSet ds = abreXML(caminho);

                // Keys are added with Add, so a second row repeats keys, throws and ends in the
                // sample fallback; the file is expected to hold one row.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        string campo = ds.Tables[0].Columns[i].ColumnName;
                        string valor = dr[i] + "";
                        switch (campo)
                        {
                            case "DataNasc":
                                try
                                {
                                    // Idade is first computed against today; if DataNasc is not
                                    // dd/MM/yyyy, both Idade and DataNasc are stored as 0.
                                    campos.Add("Idade", calculaIdade(DateTime.Now, DateTime.ParseExact(valor, "dd/MM/yyyy", null)));
                                    campos.Add(campo, valor);
                                }
                                catch (Exception)
                                {
                                    campos.Add("Idade", "0");
                                    campos.Add(campo, "0");
                                }
                                break;
                            case "Codigo":
                                // Codigo is padded to six digits and split in halves: 1234 gives
                                // Codigo 001234, CodigoPasta 001 and FinalCodigo 234. A
                                // non-numeric code throws and triggers the fallback.
                                campos.Add("Codigo", Convert.ToInt32(dr[i]).ToString("000000"));
                                campos.Add("CodigoPasta", Convert.ToInt32(dr[i]).ToString("000000").Substring(0, 3));
                                campos.Add("FinalCodigo", Convert.ToInt32(dr[i]).ToString("000000").Substring(3));
                                break;
                            case "Sexo":
                                // Any value starting with capital M becomes Masculino; everything
                                // else, including an empty value, becomes Feminino.
                                var sexo = valor.StartsWith("M") ? "Masculino" : "Feminino";
                                campos.Add(campo, sexo);
                                break;
                            default:
                                campos.Add(campo, valor);
                                break;
                        }
                    }

                }
                try
                {
                    // When DataAtendimento exists, the age is recomputed at the attendance date
                    // instead of today; a missing key or a bad date keeps the earlier value.
                    campos["Idade"] = calculaIdade(DateTime.ParseExact(campos["DataAtendimento"], "dd/MM/yyyy", null),
                        DateTime.ParseExact(campos["DataNasc"], "dd/MM/yyyy", null));
                }
                catch (Exception) { }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar XML: " + ex.Message);
                ArqLog.GeraLog("fenleniaReport", "log", ex.StackTrace + " - " + ex.Message);
                campos.Clear();
                campos.Add("Nome", "Maria Exemplo");
                campos.Add("Indicacao", "Dr. João Exemplo");
                campos.Add("DataNasc", "01/01/2002");
                campos.Add("Sexo", "Masculino");
                campos.Add("Idade", "25a 8m");
                campos.Add("DataAtendimento", DateTime.Now.Date.ToString("dd/MM/yyyy"));
            }
            return campos;
        }

        public static Dictionary<String, String> getDicionario(string caminho)
        {
            // Prefers the column-format file caminho + .new when it exists. Otherwise the XML
            // holds rows of chave and valor, each row adding one key, with the same special cases,
            // Idade derivation and sample fallback as getDicionarioNew.
            if (System.IO.File.Exists(caminho + ".new")) return getDicionarioNew(caminho + ".new");
            Dictionary<String, String> campos = new Dictionary<string, string>();
            try
            {
                DataSet ds = abreXML(caminho);

                // A repeated chave makes Add throw and sends the whole load to the sample
                // fallback.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {

                    // Line breaks are removed from key and value, CR LF pairs first and then any
                    // lone CR or LF, so a value wrapped across lines is joined without a space.
                    // Only the in-memory row changes, not the file.
                    dr["chave"] = (dr["chave"] + "").Replace("\r\n", "");
                    dr["valor"] = (dr["valor"] + "").Replace("\r\n", "");

                    dr["chave"] = (dr["chave"] + "").Replace("\r", "");
                    dr["valor"] = (dr["valor"] + "").Replace("\r", "");

                    dr["chave"] = (dr["chave"] + "").Replace("\n", "");
                    dr["valor"] = (dr["valor"] + "").Replace("\n", "");

                    if (dr["chave"] + "" == "DataNasc")
                    {
                        try
                        {
                            campos.Add("Idade", calculaIdade(DateTime.Now, DateTime.ParseExact(dr["valor"] + "", "dd/MM/yyyy", null)));
                            campos.Add(dr["chave"] + "", dr["valor"] + "");
                        }
                        catch (Exception)
                        {
                            campos.Add("Idade", "0");
                            campos.Add(dr["chave"] + "", "0");
                        }
                    }
                    else if (dr["chave"] + "" == "Codigo")
                    {
                        campos.Add("Codigo", Convert.ToInt32(dr["valor"]).ToString("000000"));
                        campos.Add("CodigoPasta", Convert.ToInt32(dr["valor"]).ToString("000000").Substring(0, 3));
                        campos.Add("FinalCodigo", Convert.ToInt32(dr["valor"]).ToString("000000").Substring(3));
                    }
                    else if (dr["chave"] + "" == "Sexo")
                    {
                        String sexo = (dr["valor"] + "").StartsWith("M") ? "Masculino" : "Feminino";
                        campos.Add(dr["chave"] + "", sexo);
                    }
                    else
                        campos.Add(dr["chave"] + "", dr["valor"] + "");

                }
                try
                {
                    campos["Idade"] = calculaIdade(DateTime.ParseExact(campos["DataAtendimento"], "dd/MM/yyyy", null),
                        DateTime.ParseExact(campos["DataNasc"], "dd/MM/yyyy", null));
                }
                catch (Exception) { }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar XML: " + ex.Message);
                ArqLog.GeraLog("fenleniaReport", "log", ex.StackTrace + " - " + ex.Message);
                campos.Clear();
                campos.Add("Nome", "Maria Exemplo");
                campos.Add("Indicacao", "Dr. João Exemplo");
                campos.Add("DataNasc", "01/01/2002");
                campos.Add("Sexo", "Masculino");
                campos.Add("Idade", "25a 8m");
                campos.Add("DataAtendimento", DateTime.Now.Date.ToString("dd/MM/yyyy"));
            }
            return campos;
        }

        /// <summary>
        /// Fills a license object from the first row of an XML whose columns start with lic. licId
        /// is parsed only when present and non-empty, and Bairro tolerates a missing column. A
        /// missing required column or an empty table shows a message and logs it, and the object is
        /// returned with whatever fields were set before the failure.
        /// </summary>
        public static GalteVan.dmp.Licenca getLicenca(string caminho)
        {
            GalteVan.dmp.Licenca campos = new GalteVan.dmp.Licenca();
            try
            {
                DataSet ds = abreXML(caminho);
                DataRow dr = ds.Tables[0].Rows[0];

                if (dr["licId"] + "" != "")
                    campos.Id = int.Parse(dr["licId"] + "");
                campos.AppID = dr["licAppID"] + "";
                campos.Site = dr["licSite"] + "";
                campos.Email = dr["licEmail"] + "";
                campos.Telefone = dr["licTelefone"] + "";
                campos.Fax = dr["licFax"] + "";
                campos.Endereco = dr["licEndereco"] + "";
                campos.Cidade = dr["licCidade"] + "";

                try
                {
                    // For AppID 64 the two trade names come from a JSON license fetched once from
                    // the server and cached as lic64.json in the base folder; later calls read the
                    // cached file, and any failure leaves both names unset.
                    if (campos.AppID == "64")
                    {
                        var pastacdt = GalteVan.Funcoes.pastaTORTEZA;
                        if (!System.IO.File.Exists(pastacdt + "/lic64.json"))
                        {
                            WebClient wc = new WebClient();
                            wc.Encoding = System.Text.Encoding.UTF8;
                            wc.DownloadFile("http://portal.vendor.example/cli/api/mobile/Licencas/GetLicenca/CHANGE_ME_TOKEN/" + campos.Id.ToString() + "/64", pastacdt + "/lic64.json");
                        }
                        string json = System.IO.File.ReadAllText(pastacdt + "/lic64.json");
                        var log = Newtonsoft.Json.JsonConvert.DeserializeObject<GalteVan.dmp.Licenca>(json);
                        campos.RazaoSocial = log.RazaoSocial;
                        campos.NomeFantasia = log.NomeFantasia;
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    // Reading a column absent from the table throws; this field alone falls back
                    // to empty instead of ending the load.
                    campos.Bairro = dr["licBairro"] + "";
                }
                catch (Exception)
                {
                    campos.Bairro = "";
                }
                campos.Estado = dr["licEstado"] + "";
                campos.Cep = dr["licCep"] + "";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar Licença: " + ex.Message);
                ArqLog.GeraLog("fenleniaReport", "log", ex.StackTrace + " - " + ex.Message);
            }
            return campos;
        }

        // Only a bare "&" (not an entity reference) is replaced, so a valid file is written back unchanged.
        private const string eComercialSolto = "&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)";

        /// <summary>
        /// Loads an XML file into a DataSet after overwriting it on disk with bare ampersands
        /// turned into E, so A &amp; B is stored as A E B while &amp;amp; stays. The rewrite must
        /// come first because ReadXml reads the path, not the cleaned text; the file is written
        /// even when nothing changed, so a read-only file makes this throw.
        /// </summary>
        public static DataSet abreXML(string caminho)
        {

            string texto = System.IO.File.ReadAllText(caminho);
            texto = System.Text.RegularExpressions.Regex.Replace(texto, eComercialSolto, "E");

            System.IO.File.WriteAllText(caminho, texto);

            DataSet ds = new DataSet();
            ds.ReadXml(caminho);
            return ds;
        }

        /// <summary>
        /// Serializes dados by its runtime type, so that same type must be given to CarregarXml to
        /// read it back; the file is created or overwritten.
        /// </summary>
        public static void salvaXML(object dados, String arquivo)
        {
            System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(dados.GetType());
            StreamWriter sw = new StreamWriter(arquivo);
            x.Serialize(sw, dados);
            sw.Close();
        }
        /// <summary>
        /// retorna um objeto instanciado a partir de um arquivo xml
        /// </summary>
        /// <typeparam name="D">tipo do objeto</typeparam>
        /// <param name="caminhoXml">caminho do arquivo xml</param>
        /// <returns>deve ser passado o tipo generico do retorno</returns>
        /// por exemplo : CarregarXml<String> seria retornado uma string
        /// ou first = CarregarXml<Aluno>(dados); aluno primeiro
        /// instancia.
        public static D CarregarXml<D>(string caminhoXml)
        {
            // Cleans the file on disk before deserializing: bare ampersands become E and every
            // character XmlConvert.IsXmlChar rejects is dropped, which removes control characters
            // and both halves of surrogate pairs. The cleaned text is saved back and then read as
            // type D; a root element that does not match D makes Deserialize throw.
            var texto = System.IO.File.ReadAllText(caminhoXml);
            texto = System.Text.RegularExpressions.Regex.Replace(texto, eComercialSolto, "E");
            
            texto = new string(texto.Where(ch => System.Xml.XmlConvert.IsXmlChar(ch)).ToArray());
            System.IO.File.WriteAllText(caminhoXml, texto);

            System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(D));
            TextReader reader = new StreamReader(caminhoXml);
            object retorn = s.Deserialize(reader);
            reader.Close();
            return (D)retorn;
        }

        /// <summary>
        /// Uses the default validation site and no key.
        /// </summary>
        public static string getURLValidar(string razaoSocial)
        {
            return getURLValidar("http://gd.vendor.example/cli/p/", razaoSocial, "");
        }
        /// <summary>
        /// Builds the validation address: maquinaSerial from serialMaquina, r with razaoSocial as
        /// given, lg with machine and user name plus -hdServidor-&lt;serial&gt;.s when drive J:
        /// reports a volume serial, s with AppID, uid from UUIDMaquinaComHD, then vs with the app
        /// version and c with the key when present. site must end with a slash, since validar.aspx
        /// is appended directly.
        /// </summary>
        public static string getURLValidar(string site, string razaoSocial, string chave)
        {
            String versao = "";
            string cha = "";
            string disco = "";
            // A null chave counts as empty and adds no c parameter.
            if ((chave??"") != "")
                cha = "&c=" + chave;
            try
            {
                versao = "&vs=" + Configuracoes.ativo.VersaoAPP;
            }
            catch (Exception) { }
            try
            {
                var hd = HardDiskIDServidor("J:");
                if ((hd ?? "") != "")
                disco = "-hdServidor-"+ hd + ".s";
            }
            catch (Exception) { }
            string retorno = site + "validar.aspx?maquinaSerial=" + serialMaquina("") +
                  "&r=" + razaoSocial + "&lg="+ Environment.MachineName + "-"+Environment.UserName+ disco +"&s=" + Configuracoes.ativo.AppID + "&uid=" + UUIDMaquinaComHD("") + versao + cha;
                        
            return retorno;
        }

        public static object GetObj(string progID)
        {
            object o = null;

            try
            {

                // Returns the running COM instance registered under progID, or null when none is
                // running or the lookup fails; the failure is logged.
                o = Marshal.GetActiveObject(progID);
            }
            catch (System.Exception exx)
            {
                ArqLog.GeraLog(exx);

            }

            return o;
        }


        /// <summary>
        /// compara duas strings e determina se existe ou não
        /// </summary>
        public static bool Contem(string source, string toCheck, StringComparison comp)
        {
            // Null for either string gives false instead of throwing; otherwise a substring search
            // under comp, such as OrdinalIgnoreCase for a case-insensitive match.
            return source != null && toCheck != null && source.IndexOf(toCheck, comp) >= 0;
        }

        /// <summary>
        /// compara duas strings e determina se existe ou não
        /// </summary>
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // Extension form of Contem, callable as text.Contains(part, comp).
            return source != null && toCheck != null && source.IndexOf(toCheck, comp) >= 0;
        }

        /// <summary>
        /// Spells a currency amount in Portuguese capitals with REAL or REAIS and CENTAVO or
        /// CENTAVOS. The value is formatted as 15 integer digits plus two decimals and walked in
        /// groups of three: trillions, billions, millions, thousands, units, then the cents group.
        /// Example 1234.56 gives UM MIL E DUZENTOS E TRINTA E QUATRO REAIS E CINQUENTA E SEIS
        /// CENTAVOS. Zero, negatives and values of 10^15 or more return a fixed message.
        /// </summary>
        public static string toExtenso(decimal valor)
        {
            if (valor <= 0 | valor >= 1000000000000000)
                return "Valor não suportado pelo sistema.";
            else
            {
                // The decimal separator in this text follows the current culture; the group read
                // at position 15 includes it, and escreva_parte turns that fraction back into a
                // whole number of cents.
                string strValor = valor.ToString("000000000000000.00");
                string _extenso_ = string.Empty;

                for (int i = 0; i <= 15; i = i + 3)
                {

                    // Each group of three digits becomes words; an all-zero group adds nothing.
                    _extenso_ += escreva_parte(Convert.ToDecimal(strValor.Substring(i, 3)));
                    // The scale word follows the group just written, singular for exactly one and
                    // plural above; E is added only when some lower group is non-zero. The test is
                    // on the text built so far, so a zero group after a non-zero one adds no scale
                    // word.
                    if (i == 0 & _extenso_ != string.Empty)
                    {
                        if (Convert.ToInt32(strValor.Substring(0, 3)) == 1)
                            _extenso_ = _extenso_ + " TRILHÃO" + (Convert.ToDecimal(strValor.Substring(3, 12)) > 0 ? " E " : string.Empty);

                        else if (Convert.ToInt32(strValor.Substring(0, 3)) > 1)
                            _extenso_ = _extenso_ + " TRILHÕES" + (Convert.ToDecimal(strValor.Substring(3, 12)) > 0 ? " E " : string.Empty);


                    }
                    else if (i == 3 & _extenso_ != string.Empty)
                    {
                        if (Convert.ToInt32(strValor.Substring(3, 3)) == 1)
                            _extenso_ = _extenso_ + " BILHÃO" + (Convert.ToDecimal(strValor.Substring(6, 9)) > 0 ? " E " : string.Empty);

                        else if (Convert.ToInt32(strValor.Substring(3, 3)) > 1)
                            _extenso_ = _extenso_ + " BILHÕES" + (Convert.ToDecimal(strValor.Substring(6, 9)) > 0 ? " E " : string.Empty);


                    }
                    else if (i == 6 & _extenso_ != string.Empty)
                    {
                        if (Convert.ToInt32(strValor.Substring(6, 3)) == 1)
                            _extenso_ = _extenso_ + " MILHÃO" + (Convert.ToDecimal(strValor.Substring(9, 6)) > 0 ? " E " : string.Empty);

                        else if (Convert.ToInt32(strValor.Substring(6, 3)) > 1)
                            _extenso_ = _extenso_ + " MILHÕES" + (Convert.ToDecimal(strValor.Substring(9, 6)) > 0 ? " E " : string.Empty);


                    }
                    else if (i == 9 & _extenso_ != string.Empty)
                        if (Convert.ToInt32(strValor.Substring(9, 3)) > 0)
                            _extenso_ = _extenso_ + " MIL" + (Convert.ToDecimal(strValor.Substring(12, 3)) > 0 ? " E " : string.Empty);

                    // After the units group, text ending right after MILHÃO, BILHÃO or their
                    // plurals takes DE, as in UM MILHÃO DE REAIS; then REAL for exactly one and
                    // REAIS above, and E before any cents. A value under one real has no integer
                    // words, so 0.50 gives just CINQUENTA CENTAVOS.
                    if (i == 12)
                    {
                        if (_extenso_.Length > 8)
                            if (_extenso_.Substring(_extenso_.Length - 6, 6) == "BILHÃO" | _extenso_.Substring(_extenso_.Length - 6, 6) == "MILHÃO")
                                _extenso_ += " DE";
                            else if (_extenso_.Substring(_extenso_.Length - 7, 7) == "BILHÕES" | _extenso_.Substring(_extenso_.Length - 7, 7) == "MILHÕES" | _extenso_.Substring(_extenso_.Length - 8, 7) == "TRILHÕES")
                                _extenso_ += " DE";
                            else if (_extenso_.Substring(_extenso_.Length - 8, 8) == "TRILHÕES")
                                _extenso_ += " DE";

                        if (Convert.ToInt64(strValor.Substring(0, 15)) == 1)
                            _extenso_ += " REAL";
                        else if (Convert.ToInt64(strValor.Substring(0, 15)) > 1)
                            _extenso_ += " REAIS";

                        if (Convert.ToInt32(strValor.Substring(16, 2)) > 0 && _extenso_ != string.Empty)
                            _extenso_ += " E ";
                    }
                    if (i == 15)
                        if (Convert.ToInt32(strValor.Substring(16, 2)) == 1)
                            _extenso_ += " CENTAVO";
                        else if (Convert.ToInt32(strValor.Substring(16, 2)) > 1)
                            _extenso_ += " CENTAVOS";
                }
                return _extenso_;
            }
        }

        /// <summary>
        /// Writes a number from 1 to 999 in Portuguese capitals; a value below 1 is the cents
        /// fraction and is scaled by 100 first, so 0.56 becomes 56. Zero or less returns empty.
        /// Example 115: CENTO, then E QUINZE for the teens, giving CENTO E QUINZE; exactly 100 is
        /// CEM.
        /// </summary>
        private static string escreva_parte(decimal valor)
        {
            if (valor <= 0)
                return string.Empty;
            else
            {
                string montagem = string.Empty;
                if (valor > 0 & valor < 1)
                {
                    valor *= 100;
                }
                string strValor = valor.ToString("000");
                int a = Convert.ToInt32(strValor.Substring(0, 1));
                int b = Convert.ToInt32(strValor.Substring(1, 1));
                int c = Convert.ToInt32(strValor.Substring(2, 1));

                if (a == 1) montagem += (b + c == 0) ? "CEM" : "CENTO";
                else if (a == 2) montagem += ("DUZENTOS");
                else if (a == 3) montagem += ("TREZENTOS");
                else if (a == 4) montagem += ("QUATROCENTOS");
                else if (a == 5) montagem += ("QUINHENTOS");
                else if (a == 6) montagem += ("SEISCENTOS");
                else if (a == 7) montagem += ("SETECENTOS");
                else if (a == 8) montagem += ("OITOCENTOS");
                else if (a == 9) montagem += ("NOVECENTOS");

                if (b == 1)
                {
                    if (c == 0) montagem += ((a > 0) ? " E " : string.Empty) + "DEZ";
                    else if (c == 1) montagem += ((a > 0) ? " E " : string.Empty) + "ONZE";
                    else if (c == 2) montagem += ((a > 0) ? " E " : string.Empty) + "DOZE";
                    else if (c == 3) montagem += ((a > 0) ? " E " : string.Empty) + "TREZE";
                    else if (c == 4) montagem += ((a > 0) ? " E " : string.Empty) + "QUATORZE";
                    else if (c == 5) montagem += ((a > 0) ? " E " : string.Empty) + "QUINZE";
                    else if (c == 6) montagem += ((a > 0) ? " E " : string.Empty) + "DEZESSEIS";
                    else if (c == 7) montagem += ((a > 0) ? " E " : string.Empty) + "DEZESSETE";
                    else if (c == 8) montagem += ((a > 0) ? " E " : string.Empty) + "DEZOITO";
                    else if (c == 9) montagem += ((a > 0) ? " E " : string.Empty) + "DEZENOVE";
                }
                else if (b == 2) montagem += ((a > 0) ? " E " : string.Empty) + "VINTE";
                else if (b == 3) montagem += ((a > 0) ? " E " : string.Empty) + "TRINTA";
                else if (b == 4) montagem += ((a > 0) ? " E " : string.Empty) + "QUARENTA";
                else if (b == 5) montagem += ((a > 0) ? " E " : string.Empty) + "CINQUENTA";
                else if (b == 6) montagem += ((a > 0) ? " E " : string.Empty) + "SESSENTA";
                else if (b == 7) montagem += ((a > 0) ? " E " : string.Empty) + "SETENTA";
                else if (b == 8) montagem += ((a > 0) ? " E " : string.Empty) + "OITENTA";
                else if (b == 9) montagem += ((a > 0) ? " E " : string.Empty) + "NOVENTA";

                // E joins the units digit to a preceding hundreds or tens word, as in VINTE E UM;
                // teens already include their units, so they are left out here.
                if (strValor.Substring(1, 1) != "1" & c != 0 & montagem != string.Empty)
                    montagem += " E ";

                if (strValor.Substring(1, 1) != "1")
                    if (c == 1) montagem += "UM";
                    else if (c == 2) montagem += "DOIS";
                    else if (c == 3) montagem += "TRÊS";
                    else if (c == 4) montagem += "QUATRO";
                    else if (c == 5) montagem += "CINCO";
                    else if (c == 6) montagem += "SEIS";
                    else if (c == 7) montagem += "SETE";
                    else if (c == 8) montagem += "OITO";
                    else if (c == 9) montagem += "NOVE";

                return montagem;
            }
        }

        /// <summary>
        /// retorna a atualização de orientação da imagem
        /// lendo o dado Exif
        /// </summary>
        /// <param name="img">nome da imagem </param>
        /// <returns>retorn smomente o valor da correção</returns>
        public static System.Int32 getExifGiro(System.Drawing.Image img)
        {
            // Maps the EXIF orientation value to a rotation in degrees: 3 and 4 give 180, 5 and 6
            // give 90, 7 and 8 give 270, anything else 0. The mirrored variants share the rotation
            // of their pair; the mirroring itself is not reported.
            int r = 0;
            if (!img.PropertyIdList.Contains(0x0112))  // No EXIF-Metadata --> no Rotation --> return.
                return r;

            PropertyItem propItem = img.GetPropertyItem(0x0112);  // Orientation property item.
            // The value is read as an unsigned 16-bit number from the item's first two bytes, in
            // the machine's byte order.
            int orientation = BitConverter.ToUInt16(propItem.Value, 0);

            if (orientation == 3 || orientation == 4) r = 180;
            if (orientation == 5 || orientation == 6) r = 90;
            if (orientation == 7 || orientation == 8) r = 270;

            return r;
        }

        public static void abreDiagX_exe(string pastaTorteza)
        {
            // Finds and starts an external executable: the path comes from the CaminhoExecutavel
            // entry of the ini file in pastaTorteza, and each following candidate is tried only
            // while the previous one does not exist. The last three steps rewrite the current
            // candidate's folder, adding bin, then inserting a space in the folder name, then
            // dropping bin, rather than starting fresh. If nothing exists a message box is shown;
            // otherwise the program starts with a fixed argument.
            string arq = "";
            IniFile ini = new IniFile(pastaTorteza + "DiagX.ini");
            arq = ini.LerString("Config", "CaminhoExecutavel", "C:\\torteza\\DiagX3\\DiagX.exe");
            if (!System.IO.File.Exists(arq)) arq = "D:\\projects\\GalteVan3d\\Laudos\\bin\\Release\\DiagX.exe";
            if (!System.IO.File.Exists(arq)) arq = "D:\\Trabalho\\GalteVan3d\\Laudos\\bin\\Release\\DiagX.exe";
            if (!System.IO.File.Exists(arq)) arq = System.IO.Path.GetFullPath(pastaTorteza + "DiagX\\bin\\DiagX.exe");
            if (!System.IO.File.Exists(arq)) arq = System.IO.Path.GetFullPath(pastaTorteza + "DiagX3\\DiagX.exe");
            if (!System.IO.File.Exists(arq)) arq = arq.Replace("DiagX3\\", "DiagX3\\bin\\");
            if (!System.IO.File.Exists(arq)) arq = arq.Replace("DiagX3\\bin", "DiagX 3\\bin");
            if (!System.IO.File.Exists(arq)) arq = arq.Replace("DiagX 3\\bin", "DiagX 3");
            if (!System.IO.File.Exists(arq))
            {
                System.Windows.Forms.MessageBox.Show("DiagX3 não encontrado!", Configuracoes.ativo.PrefixoAPP);
            }
            else
                System.Diagnostics.Process.Start(arq, "CHANGE_ME_LAUNCH_KEY");
        }
        public static void geraevolReldat(string caminhoDados, Dictionary<string, string> dicionario, dmp.RelatorioTORTEZA relatorio, string pastaPaci)
        {
            // Writes a one-line file Codigo;<report name in lowercase without extension>;<full
            // path of paci.xml in pastaPaci> into the base folder and then moves it into the diagx
            // subfolder. Example: Codigo 001234 and report Laudo.RTF give
            // 001234;laudo;<folder>\paci.xml. Both files are deleted first because File.Move
            // throws when the target exists; the subfolder must already exist and dicionario must
            // contain Codigo.
            string arquivoOriginal = pastaTORTEZA + "fenleniaRel.dat";
            string arquivoDestino = pastaTORTEZA + "diagx/fenleniaRel.dat";
            if (System.IO.File.Exists(arquivoOriginal)) System.IO.File.Delete(arquivoOriginal);
            if (System.IO.File.Exists(arquivoDestino)) System.IO.File.Delete(arquivoDestino);
            System.IO.File.WriteAllText(arquivoOriginal, dicionario["Codigo"] + ";" + Path.GetFileNameWithoutExtension(relatorio._NomeArquivo.ToLower()) + ";" + System.IO.Path.GetFullPath(pastaPaci + "\\paci.xml"));
            System.IO.File.Move(arquivoOriginal, arquivoDestino);
        }
    }
}
