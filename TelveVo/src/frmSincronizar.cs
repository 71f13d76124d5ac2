/*
 * Builds a settings window that downloads changed images from the remote service on a repeating
 * timer. The constructor loads the configuration, lays out the fields and starts the timer. Each
 * tick or button press runs Sincronizar, which lists images changed in a time window, saves each
 * one under a three-character subfolder, and then advances the stored checkpoint. Salvar copies
 * the fields back into the configuration and resets the timer period.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using TelveVo.fwRemoto;

namespace TelveVo
{
    /// <summary>
    /// Sincronização pelo web service fwRemoto: a cada SyncTime minutos baixa para CaminhoImagens as
    /// imagens mudadas desde UltimaVerificacao. Sem argumento na linha de comando a janela começa
    /// escondida e o ícone da bandeja a abre ou fecha o programa.
    /// </summary>
    public class frmSincronizar : Form
    {
        private ConfigSync cfg = ConfigSync.ativo;
        private TextBox txtEndereco, txtUsuario, txtSenha, txtCaminhoImagens, txtLog;
        private NumericUpDown numSyncTime;
        private CheckBox chkSyncImagens;
        private Timer timer = new Timer();

        public frmSincronizar()
        {
            cfg.Carregar(@"c:\torteza\3duser.ini");
            txtEndereco = (TextBox)Campo("Endereço:", new TextBox { Text = cfg.endereco });
            txtUsuario = (TextBox)Campo("Usuário:", new TextBox { Text = cfg.usuario });
            txtSenha = (TextBox)Campo("Senha:", new TextBox { Text = cfg.senha, PasswordChar = '*' });
            txtCaminhoImagens = (TextBox)Campo("Caminho Imagens:", new TextBox { Text = cfg.CaminhoImagens });
            // The value is clamped to 1..1440 before it is assigned, so an out-of-range SyncTime
            // does not throw. For example, 0 becomes 1 and 2000 becomes 1440.
            numSyncTime = (NumericUpDown)Campo("Minutos:", new NumericUpDown { Minimum = 1, Maximum = 1440, Value = Math.Max(1, Math.Min(1440, cfg.SyncTime)) });
            chkSyncImagens = (CheckBox)Campo("", new CheckBox { Text = "Sincronizar imagens", Checked = cfg.SyncImagens });
            Button btnSalvar = new Button { Text = "Salvar", Location = new Point(224, 170) };
            Button btnSincronizar = new Button { Text = "Sincronizar", Location = new Point(305, 170) };
            txtLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 202), Size = new Size(368, 200) };
            btnSalvar.Click += (s, e) => Salvar();
            btnSincronizar.Click += (s, e) => Sincronizar();
            Controls.AddRange(new Control[] { btnSalvar, btnSincronizar, txtLog });
            Text = "TelveVo - Sincronizar";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(392, 414);

            // Minutes are converted to milliseconds: 15 becomes 900000. The maximum, 1440, gives
            // 86400000, which still fits in an int.
            timer.Interval = (int)numSyncTime.Value * 60000;
            timer.Tick += (s, e) => Sincronizar();
            timer.Start();

            // The array holds only the program path when no argument was given. Only in that case
            // are the tray icon and the hide-on-close behavior set up.
            if (Environment.GetCommandLineArgs().Length == 1)
            {
                NotifyIcon icone = new NotifyIcon { Icon = Properties.Resources.cysaFen, Text = "TelveVo", Visible = true };
                icone.ContextMenu = new ContextMenu(new MenuItem[] {
                    new MenuItem("Abrir", (s, e) => Show()),
                    new MenuItem("Sair", (s, e) => { icone.Visible = false; Application.Exit(); }) });
                // Fechar a janela só a esconde: o programa segue na bandeja
                FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
            }
        }

        private Control Campo(string rotulo, Control controle)
        {
            // Each call adds two controls, a label and a field, so Controls.Count / 2 is the row
            // index. The first call gets y = 12, the second y = 38, and the sixth y = 142. Any
            // control added before these calls would shift every row down.
            int y = 12 + Controls.Count / 2 * 26;
            Controls.Add(new Label { Text = rotulo, Location = new Point(12, y + 3), AutoSize = true });
            controle.Location = new Point(130, y);
            controle.Width = 250;
            Controls.Add(controle);
            return controle;
        }

        private void Salvar()
        {
            cfg.endereco = txtEndereco.Text;
            cfg.usuario = txtUsuario.Text;
            cfg.senha = txtSenha.Text;
            cfg.CaminhoImagens = txtCaminhoImagens.Text;
            cfg.SyncTime = (int)numSyncTime.Value;
            cfg.SyncImagens = chkSyncImagens.Checked;
            cfg.Salvar();
            // The new period applies from the next tick onward.
            timer.Interval = cfg.SyncTime * 60000;
            Log("Configuração salva");
        }

        /// <summary>
        /// Uma sincronização: lista no web service as imagens mudadas entre UltimaVerificacao e agora
        /// e baixa cada uma em CaminhoImagens\ddd\, ddd = três primeiros dígitos do nome (a sequência
        /// do atendimento, como no CysaFen). Só grava a nova verificação se tudo foi baixado.
        /// </summary>
        private async void Sincronizar()
        {
            // Stopping the timer keeps a tick from starting another run while this one waits on
            // the network.
            timer.Stop();
            // The end of the window is taken before the listing request. It becomes the next
            // start, so changes made during this run fall into the next window.
            DateTime agora = DateTime.UtcNow;
            bool erro = false;
            Log("Sincronizando com " + cfg.endereco + "...");
            try
            {
                if (cfg.SyncImagens)
                {
                    wsZalterexWebSoapClient ws = new wsZalterexWebSoapClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue },
                        new EndpointAddress("http://" + cfg.endereco + "/wsZalterexWeb.asmx"));
                    DateTime desde = DateTime.Parse(cfg.UltimaVerificacao, CultureInfo.InvariantCulture);
                    // Task.Run keeps the synchronous service call off the UI thread. The later
                    // downloads resume on the UI thread.
                    ImagensPaciente[] imagens = await Task.Run(() => ws.listarSincronizacao(cfg.usuario, cfg.GetSenha(), desde, agora, "", "*.jpg"));
                    ws.Close();
                    // A null result is treated as an empty list.
                    foreach (ImagensPaciente imagem in imagens ?? new ImagensPaciente[0])
                    {
                        try
                        {
                            string nome = Path.GetFileName(imagem.Nome);
                            // A name shorter than three characters makes Substring throw. The
                            // catch below counts that as a failed image.
                            string pasta = Path.Combine(cfg.CaminhoImagens, nome.Substring(0, 3));
                            Directory.CreateDirectory(pasta);
                            using (ExtendedWebClient wc = new ExtendedWebClient())
                            {
                                await wc.DownloadFileTaskAsync(imagem.Link, Path.Combine(pasta, nome));
                            }
                            Log(imagem.Nome + " baixado");
                        }
                        catch (Exception ex)
                        {
                            // A failure here does not stop the loop, so the remaining images are
                            // still downloaded.
                            erro = true;
                            Log(imagem.Nome + " -> " + ex.GetBaseException().Message);
                        }
                    }
                }
                // If SyncImagens is off, no request is made and the checkpoint still advances to
                // agora.
                if (!erro)
                {
                    // The "s" format writes yyyy-MM-ddTHH:mm:ss in invariant culture, which the
                    // invariant DateTime.Parse above reads back.
                    cfg.UltimaVerificacao = agora.ToString("s", CultureInfo.InvariantCulture);
                    cfg.Salvar();
                    Log("Sincronizado");
                }
            }
            catch (Exception ex)
            {
                Log("Erro: " + ex.GetBaseException().Message);
            }
            // The timer restarts on every path, including after a caught error.
            timer.Start();
        }

        private void Log(string texto)
        {
            // Each entry is stamped with local time, while the sync window uses UTC.
            txtLog.AppendText(DateTime.Now.ToString("G") + " " + texto + "\r\n");
        }
    }
}
