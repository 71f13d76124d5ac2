using System.Drawing;
using System.Windows.Forms;

namespace GalteVan
{
    /// <summary>
    /// Diálogo como o "InputBox" do visual basic: Cancelar deixa resposta em ""
    /// </summary>
    public class frmInputBox : Form
    {
        private Label lblPergunta;
        private TextBox txtResposta;
        public string resposta = "";

        public frmInputBox()
        {
            lblPergunta = new Label { Location = new Point(12, 9), Size = new Size(336, 30) };
            txtResposta = new TextBox { Location = new Point(12, 42), Width = 336 };
            // The button's DialogResult closes the modal dialog without a handler.
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 72) };
            Button btnCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(273, 72) };
            // AcceptButton performs this click, so Enter fills resposta too. A reused dialog keeps
            // the answer from an earlier OK.
            btnOK.Click += (s, e) => resposta = txtResposta.Text;
            Controls.AddRange(new Control[] { lblPergunta, txtResposta, btnOK, btnCancelar });
            AcceptButton = btnOK;
            CancelButton = btnCancelar;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 107);
        }

        public void setPergunta(string pergunta)
        {
            lblPergunta.Text = pergunta;
        }
    }
}
