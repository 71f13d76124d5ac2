using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GalteVan
{
    /// <summary>
    /// Fila de downloads (Configuracoes.Baixar): ShowDialog baixa um a um mostrando a mensagem e fecha
    /// </summary>
    public class frmProgresso : Form
    {
        private Label lblMensagem;
        private List<string[]> downloads = new List<string[]>();

        public frmProgresso()
        {
            lblMensagem = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(lblMensagem);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 80);
            Shown += async (s, e) =>
            {
                foreach (string[] d in downloads)
                {
                    lblMensagem.Text = d[0];
                    try
                    {
                        await Task.Run(() => Configuracoes.ativo.Baixar(d[2], "", d[3], d[1], false, d[4] == "S"));
                    }
                    catch (Exception erro)
                    {
                        ArqLog.GeraLog(Configuracoes.ativo.PrefixoAPP, "log", erro);
                    }
                }
                Close();
            };
        }

        /// <summary>
        /// Cria fp se for null e põe o arquivo na fila. flag "S": sobrepõe o arquivo se já existir
        /// </summary>
        public static void msgBaixar(string msg, ref frmProgresso fp, string app, string arquivo, string pastaDestino, string flag = "N")
        {
            if (fp == null) fp = new frmProgresso();
            fp.downloads.Add(new string[] { msg, app, arquivo, pastaDestino, flag });
        }
    }
}
