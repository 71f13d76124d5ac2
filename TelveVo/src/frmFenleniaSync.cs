using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelveVo
{
    /// <summary>
    /// cysaFen sem exame na linha de comando: o usuário dá os valores que o CysaFen recebe e
    /// Enviar ou Receber abre o CysaFen com eles e com essa ação
    /// </summary>
    public class frmFenleniaSync : Form
    {
        private TextBox[] txtCampos = new TextBox[5];

        public frmFenleniaSync()
        {
            string[] rotulos = { "Pasta do exame:", "Clínica:", "Sequência:", "Uid:", "Número Dicom:" };
            for (int i = 0; i < rotulos.Length; i++)
            {
                Controls.Add(new Label { Text = rotulos[i], Location = new Point(12, 15 + i * 26), AutoSize = true });
                txtCampos[i] = new TextBox { Location = new Point(110, 12 + i * 26), Width = 300 };
                Controls.Add(txtCampos[i]);
            }
            Button btnEnviar = new Button { Text = "Enviar", Location = new Point(254, 145) };
            Button btnReceber = new Button { Text = "Receber", Location = new Point(335, 145) };
            btnEnviar.Click += (s, e) => AbrirCysaFen("enviar");
            btnReceber.Click += (s, e) => AbrirCysaFen("receber");
            Controls.AddRange(new Control[] { btnEnviar, btnReceber });
            Text = "cysaFen";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(422, 180);
        }

        private void AbrirCysaFen(string acao)
        {
            try
            {
                // Mesma ordem da linha de comando: pasta, ação, clínica, sequência, uid, número Dicom
                using (CysaFen cysaFen = new CysaFen(new string[] { txtCampos[0].Text, acao, txtCampos[1].Text, txtCampos[2].Text, txtCampos[3].Text, txtCampos[4].Text }))
                {
                    cysaFen.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.Message);
            }
        }
    }
}
