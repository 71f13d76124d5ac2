using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalteVan.dmp;

namespace GalteVan
{
    /// <summary>
    /// Propriedades do desenho selecionado; duplo clique num elemento DICOM põe "=" + nome no Texto
    /// </summary>
    public class frmPropriedades : Form
    {
        private PropertyGrid pgdDesenho;
        private ListBox lstDicom;
        private Desenho des;
        private TORTEZAImageAnnotation anotacao;

        public frmPropriedades()
        {
            pgdDesenho = new PropertyGrid { Dock = DockStyle.Fill };
            lstDicom = new ListBox { Dock = DockStyle.Bottom, Height = 150, Visible = false };
            // Every grid edit redraws, so setaDesenho must have supplied anotacao first.
            pgdDesenho.PropertyValueChanged += (s, e) => Atualizar();
            lstDicom.DoubleClick += (s, e) =>
            {
                // Ignores double clicks before setaDesenho has run or when nothing is selected.
                if (des == null || lstDicom.SelectedItem == null) return;
                des.Texto = "=" + lstDicom.SelectedItem;
                Atualizar();
            };
            Controls.Add(pgdDesenho);
            Controls.Add(lstDicom);
            Text = "Propriedades";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ClientSize = new Size(320, 480);
        }

        public void setDicomInfo(DicomInfo dicomInfo)
        {
            // A null Elements list counts as empty. The list stays hidden until this runs.
            foreach (Element el in dicomInfo.Elements ?? new List<Element>())
                lstDicom.Items.Add(el.Name);
            lstDicom.Visible = true;
        }

        public void setaDesenho(Desenho des, TORTEZAImageAnnotation anotacao)
        {
            this.des = des;
            this.anotacao = anotacao;
            pgdDesenho.SelectedObject = des;
        }

        /// <summary>
        /// Mostra o valor novo na grade e redesenha o controle (AtualizaImagem também tira a imagem do cache)
        /// </summary>
        private void Atualizar()
        {
            pgdDesenho.Refresh();
            // A null Texto is passed as "".
            anotacao.AtualizaImagem(des.Texto ?? "");
        }
    }
}
