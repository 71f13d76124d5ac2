using System;
using System.Drawing;
using System.Windows.Forms;
using GalteVan.dmp;

namespace GalteVan
{
    /// <summary>
    /// Registro da licença: associa a chave do usuário ao serial desta máquina e valida (Cfg.Valida_e_Salva)
    /// </summary>
    public class frmRegSistema : Form
    {
        private Configuracoes cfg;
        private TextBox txtChave;
        private Label lblMensagem;

        /// <summary>
        /// Write-only. It must be set before Registrar is clicked, because the click validates
        /// through it.
        /// </summary>
        public Configuracoes Cfg
        {
            set { cfg = value; }
        }

        public frmRegSistema()
        {
            Label lblSerial = new Label { Text = "Número de série desta máquina:", Location = new Point(12, 12), AutoSize = true, BackColor = Color.Transparent };
            TextBox txtSerial = new TextBox { ReadOnly = true, TabStop = false, Location = new Point(12, 32), Width = 376 };
            Label lblChave = new Label { Text = "Chave de ativação:", Location = new Point(12, 64), AutoSize = true, BackColor = Color.Transparent };
            txtChave = new TextBox { Location = new Point(12, 84), Width = 376 };
            lblMensagem = new Label { Location = new Point(12, 114), Size = new Size(376, 44), ForeColor = Color.DarkRed, BackColor = Color.Transparent };
            // No DialogResult here, so a failed validation leaves the dialog open showing the
            // message.
            Button btnRegistrar = new Button { Text = "Registrar", Location = new Point(232, 164) };
            Button btnCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(313, 164) };
            btnRegistrar.Click += btnRegistrar_Click;
            Controls.AddRange(new Control[] { lblSerial, txtSerial, lblChave, txtChave, lblMensagem, btnRegistrar, btnCancelar });
            AcceptButton = btnRegistrar;
            CancelButton = btnCancelar;
            Text = "Registro do Sistema";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(400, 199);
            // A failure reading the serial is logged and leaves the box empty; the form still
            // opens.
            try
            {
                txtSerial.Text = Funcoes.serialMaquina("");
            }
            catch (Exception erro)
            {
                ArqLog.GeraLog(erro);
            }
        }

        private void btnRegistrar_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // A blank key skips association but still validates, so a key associated earlier
                // can pass.
                if (txtChave.Text.Trim() != "") new Licenca().AssociarChave(txtChave.Text.Trim());
                if (cfg.Valida_e_Salva())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                lblMensagem.Text = "Licença não validada para esta máquina! Confira a chave ou entre em contato com a TORTEZA.";
            }
            catch (Exception erro)
            {
                ArqLog.GeraLog(erro);
                lblMensagem.Text = "Não foi possível registrar: " + erro.Message;
            }
            finally
            {
                // Runs on every path, including the return after a successful close.
                Cursor = Cursors.Default;
            }
        }
    }
}
