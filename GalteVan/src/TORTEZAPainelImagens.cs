/*
 * Shows image files as a grid of thumbnails: abrirPasta builds a PainelImagensBLL for a folder and
 * binds its list to grdPainel, while addArquivo fills a separate in-memory list one name at a
 * time. The control remembers the last folder, extension and prefix, so the filter combo, the
 * newest-first box and the delete menu item can reload that folder with the current filter and
 * order. Each visible grid column c is paired with column c - 10, whose value is taken as the file
 * path; the double-click, drag, preview, delete and ArquivoSelecionado code all use this pairing.
 * One preview window is created once and reused, and it shows the hovered image only when both
 * preview and dragging are on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GalteVan
{
    public partial class TORTEZAPainelImagens : UserControl
    {
        /// <summary>
        /// Thumbnails per row. It is read by addArquivo and by each abrirPasta, so a change takes
        /// effect on the next load.
        /// </summary>
        private int qtdColunas = 2;
        /// <summary>
        /// Image size in pixels. Both values go to the BLL, and abrirPasta sets the grid's row
        /// height and column width to 1.2 times these.
        /// </summary>
        private int alturaImagem = 80;
        private int larguraImagem = 80;
        private bool abreAuto = false;
        private bool permiteArrastar = false;
        /// <summary>
        /// Last folder, prefix and extension given to abrirPasta, which atualizarControles reuses
        /// to reload the same folder.
        /// </summary>
        private String ultimaPasta = "";
        private String ultimoPrefixo = "";
        private String ultimaExtensao = "jpg";
        /// <summary>
        /// Replaced by each abrirPasta. It stays null until abrirPasta or adicionaPasta runs, which
        /// is why Limpar and Refresh check it.
        /// </summary>
        PainelImagensBLL imgPnBLL;
        /// <summary>
        /// Rows built only by addArquivo; abrirPasta binds the BLL list instead and leaves this
        /// list unchanged.
        /// </summary>
        List<PainelImagens> listaAvulsa;
        /// <summary>
        /// One preview window for the control's lifetime; when the user closes it, it is only
        /// hidden.
        /// </summary>
        Form frmPreview;
        PictureBox picPreview;
        bool showPreview = false;

        public TORTEZAPainelImagens()
        {
            InitializeComponent();

            // The picture box fills the preview window and zooms the image to fit while keeping
            // its proportions.
            listaAvulsa = new List<PainelImagens>();
            frmPreview = new Form();
            picPreview = new PictureBox();
            frmPreview.Controls.Add(picPreview);
            frmPreview.Text = "Preview";
            frmPreview.Name = "frmPreview";
            picPreview.Dock = DockStyle.Fill;
            picPreview.SizeMode = PictureBoxSizeMode.Zoom;

            frmPreview.FormClosing += FrmPreview_FormClosing;
            frmPreview.Load += FrmPreview_Load;

        }

        private void FrmPreview_Load(object sender, EventArgs e)
        {
            // Any error while restoring the window position is ignored, so the preview still
            // opens.
            try
            {
                Funcoes.PosicionarJanela(frmPreview, "evoldx", "");
            }
            catch (Exception exc)
            {
            }
        }

        private void FrmPreview_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The position is saved before the close reason is checked, so it is kept both when
            // the window is hidden and when it really closes.
            Funcoes.SalvarPosicaoJanela(frmPreview, "evoldx", "");
            // Closed by the user, the preview is only hidden, so the next thumbnail shows it again.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                frmPreview.Hide();
            }
        }

        /// <summary>
        /// Puts the name in the first empty slot of the last row, from the left up to qtdColunas,
        /// and starts a new row only when every slot in that row is taken. Only slots 1 to 10 are
        /// checked, so a qtdColunas above 10 still puts at most 10 names in a row.
        /// </summary>
        public void addArquivo(string nome)
        {
            bool adicionou = false;
            PainelImagens item = new PainelImagens();

            // With no rows yet, the loop is skipped and the name starts the first row.
            if (listaAvulsa.Count != 0)
            {
                item = listaAvulsa[listaAvulsa.Count - 1];

                // For example, with qtdColunas 2 and a last row holding only Imagem1, i = 1 finds
                // Imagem2 empty and fills it. A third name then finds both slots taken and starts
                // a new row.
                for (int i = 0; i < qtdColunas && !adicionou; i++)
                {
                    // A null or empty slot counts as free, and adicionou stops the loop after the
                    // first slot is filled.
                    if (i == 0 && (item.Imagem1 ?? "") == "") { item.Imagem1 = nome; adicionou = true; }
                    if (i == 1 && (item.Imagem2 ?? "") == "") { item.Imagem2 = nome; adicionou = true; }
                    if (i == 2 && (item.Imagem3 ?? "") == "") { item.Imagem3 = nome; adicionou = true; }
                    if (i == 3 && (item.Imagem4 ?? "") == "") { item.Imagem4 = nome; adicionou = true; }
                    if (i == 4 && (item.Imagem5 ?? "") == "") { item.Imagem5 = nome; adicionou = true; }
                    if (i == 5 && (item.Imagem6 ?? "") == "") { item.Imagem6 = nome; adicionou = true; }
                    if (i == 6 && (item.Imagem7 ?? "") == "") { item.Imagem7 = nome; adicionou = true; }
                    if (i == 7 && (item.Imagem8 ?? "") == "") { item.Imagem8 = nome; adicionou = true; }
                    if (i == 8 && (item.Imagem9 ?? "") == "") { item.Imagem9 = nome; adicionou = true; }
                    if (i == 9 && (item.Imagem10 ?? "") == "") { item.Imagem10 = nome; adicionou = true; }
                }
            }

            if (!adicionou)
            {
                item = new PainelImagens();
                item.Imagem1 = nome;
                listaAvulsa.Add(item);
            }
            // A new copy of the list is bound each time, so the grid gets a different DataSource
            // and rebuilds its rows, including the one just changed.
            grdPainel.DataSource = listaAvulsa.ToList();
            grdPainel.Refresh();
        }

        public void abrirPasta(string nome, string extencao, string prefixo, string filtro = "", int ordem = 0)
        {
            // Stored before loading so that atualizarControles can repeat this call with a new
            // filter or order.
            ultimaPasta = nome;
            ultimoPrefixo = prefixo;
            ultimaExtensao = extencao;
            // Any old BLL is replaced, so folders added earlier through adicionaPasta are dropped.
            imgPnBLL = new PainelImagensBLL(nome, extencao, prefixo, qtdColunas, larguraImagem, alturaImagem, filtro, ordem);
            // Two fixed folders, when they exist, are appended after the main folder, with png
            // files and no prefix.
            if (Directory.Exists(@"c:/torteza/art/")) imgPnBLL.AdicionaPasta(@"c:/torteza/art/", "png", "", qtdColunas);
            if (Directory.Exists(@"c:/torteza/3d/art/")) imgPnBLL.AdicionaPasta(@"c:/torteza/3d/art/", "png", "", qtdColunas);
            // Rows and columns are 20% larger than the image. For example, an 80 px image gets a
            // 96 px row and 96 px columns. The row height is set before binding, which creates the rows.
            grdPainel.RowTemplate.Height = Convert.ToInt32(alturaImagem * 1.2);
            grdPainel.DataSource = imgPnBLL.lista;
            try
            {
                // Only the first 21 columns are handled, each in its own try so that a missing
                // column is logged and the rest are still set. Columns 0 to 10 are hidden, as are
                // those past 10 + qtdColunas; with qtdColunas 3, only columns 11, 12 and 13 stay
                // visible.
                for (int i = 0; i < 21; i++)
                {
                    try
                    {
                        grdPainel.Columns[i].Width = Convert.ToInt32(larguraImagem * 1.2);
                        if (i < 11 || i > 10 + qtdColunas) grdPainel.Columns[i].Visible = false;
                    }
                    catch (Exception exc)
                    {
                        ArqLog.GeraLog("GalteVan", Funcoes.pastaTORTEZA + "galtevan.log", exc);
                    }
                }

                // Only the first two visible columns get a tooltip with the file name. When a row
                // has 21 cells, Count - 20 and Count - 19 are columns 1 and 2, the same c - 10
                // pairing used elsewhere.
                for (int i = 0; i < grdPainel.Rows.Count; i++)
                {
                    string caminho = grdPainel.Rows[i].Cells[grdPainel.Rows[i].Cells.Count - 20].Value?.ToString() ?? "";
                    grdPainel.Rows[i].Cells[11].ToolTipText = Path.GetFileName(caminho);
                    caminho = grdPainel.Rows[i].Cells[grdPainel.Rows[i].Cells.Count - 19].Value?.ToString() ?? "";
                    grdPainel.Rows[i].Cells[12].ToolTipText = Path.GetFileName(caminho);
                }

            }
            catch (Exception exc)
            {
                // Errors while building the tooltips end up here and are logged, and the grid
                // keeps the binding set above.
                ArqLog.GeraLog("GalteVan", Funcoes.pastaTORTEZA + "galtevan.log", exc);
            }

            grdPainel.Refresh();
        }

        /// <summary>
        /// Returns the value that atualizarControles passes as ordem: 1 when the newest-first box
        /// is checked, otherwise 0.
        /// </summary>
        public int getOrdem()
        {
            if (chkNovos.Checked)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Returns the combo text, which may be typed in and need not be one of the listed items.
        /// </summary>
        public string getFiltro()
        {
            return cmbPesquisa.Text;
        }


        /// <summary>
        /// Does nothing before a folder has been opened, and it does not change the grid binding.
        /// </summary>
        public void Limpar()
        {
            if (imgPnBLL != null)
                imgPnBLL.Limpar();

        }

        /// <summary>
        /// Rebinds the grid to the current BLL list in place of the base repaint. Without a BLL or
        /// a list it does nothing.
        /// </summary>
        public override void Refresh()
        {
            if (imgPnBLL != null && imgPnBLL.lista != null)
                grdPainel.DataSource = imgPnBLL.lista;
        }

        /// <summary>
        /// When the grid is still unbound, abrirPasta opens this as the first folder and replaces
        /// the BLL made just above. Otherwise the folder is appended to the existing BLL, and the
        /// grid is not rebound here.
        /// </summary>
        public void adicionaPasta(string nome, string extencao, string prefixo)
        {
            if (imgPnBLL == null)
                imgPnBLL = new PainelImagensBLL(nome, extencao, prefixo, qtdColunas, larguraImagem, alturaImagem, "", 0);
            if (grdPainel.DataSource == null)
            {
                abrirPasta(nome, extencao, prefixo);
            }
            else
                imgPnBLL.AdicionaPasta(nome, extencao, prefixo, qtdColunas);
        }

        /// <summary>
        /// Raised on double-click with the path from the paired column. The argument is empty when
        /// that cell has no value.
        /// </summary>
        public delegate void ImagemSelecionadaHandler(string arquivo);
        public event ImagemSelecionadaHandler ImagemSelecionada;


        private void grdPainel_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A current column below 10 gives a negative index, and the resulting error is
                // shown in the message box.
                string arq = grdPainel.CurrentRow.Cells[grdPainel.CurrentCell.ColumnIndex - 10].Value?.ToString() ?? "";

                if (ImagemSelecionada != null)
                    ImagemSelecionada(arq);
                // The event is raised first; then, with AbreAuto on, the path is opened with the
                // program the shell associates with it.
                if (abreAuto)
                {
                    System.Diagnostics.Process.Start(arq);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        public Color corDeFundo
        {
            get
            {
                return grdPainel.BackgroundColor;
            }
            set
            {
                // The row template applies to rows created after it is set, such as those of the
                // next abrirPasta. The label and checkbox text is set to black either way.
                grdPainel.RowTemplate.DefaultCellStyle.BackColor = value;
                grdPainel.BackgroundColor = value;
                lblPesquisa.ForeColor = Color.Black;
                chkNovos.ForeColor = Color.Black;
            }
        }

        public bool AbreAuto
        {
            get
            {
                return abreAuto;
            }
            set
            {
                abreAuto = value;
            }
        }

        public int QtdColuna
        {
            get
            {
                return qtdColunas;
            }
            set
            {
                // Rows already shown keep their layout until the next addArquivo or abrirPasta.
                qtdColunas = value;
            }
        }

        public int AlturaImagem
        {
            get
            {
                return alturaImagem;
            }
            set
            {
                alturaImagem = value;
            }
        }

        public int LarguraImagem
        {
            get
            {
                return larguraImagem;
            }
            set
            {
                larguraImagem = value;
            }
        }

        public bool PermiteArrastar
        {
            get
            {
                return permiteArrastar;
            }
            set
            {
                permiteArrastar = value;
            }
        }

        public string ArquivoSelecionado
        {
            get
            {
                // Needs a current cell: without a current row the getter throws, and a current
                // column below 10 gives a negative index.
                return grdPainel.CurrentRow.Cells[grdPainel.CurrentCell.ColumnIndex - 10].Value?.ToString() ?? "";
            }
        }

        public bool ShowPreview
        {
            get
            {
                return showPreview;
            }
            set
            {
                showPreview = value;
            }
        }
        private void grdPainel_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single left click starts a drag, and only while PermiteArrastar is on.
            if (permiteArrastar && e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                try
                {
                    // A point outside any cell gives index -1, so the lookup throws, the empty
                    // catch swallows it and no drag starts. Otherwise the path is sent as text
                    // with the copy effect.
                    var row_index = grdPainel.HitTest(e.X, e.Y).RowIndex;
                    var col_index = grdPainel.HitTest(e.X, e.Y).ColumnIndex;

                    string arq = grdPainel.Rows[row_index].Cells[col_index - 10].Value?.ToString() ?? "";

                    DoDragDrop(arq, DragDropEffects.Copy);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Reloads with the folder, extension and prefix of the last abrirPasta call.
        /// </summary>
        private void atualizarControles()
        {
            abrirPasta(ultimaPasta, ultimaExtensao, ultimoPrefixo, cmbPesquisa.Text, chkNovos.Checked ? 1 : 0);
            Refresh();
        }
        private void cmbPesquisa_Validated(object sender, EventArgs e)
        {
        }
        private void chkNovos_CheckedChanged(object sender, EventArgs e)
        {
            atualizarControles();
        }

        private void cmbPesquisa_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies a typed filter; other keys only edit the text.
            if (e.KeyChar == '\r')
                atualizarControles();
        }

        private void grdPainel_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The picture box is made visible whenever ShowPreview is on, even when
            // PermiteArrastar is off and no image was loaded.
            if (showPreview)
            {
                if (permiteArrastar)
                {
                    try
                    {
                        var row_index = e.RowIndex;
                        var col_index = e.ColumnIndex;

                        // Any failure here, such as a missing file or a cell left of column 10, is
                        // swallowed.
                        string arq = grdPainel.Rows[row_index].Cells[col_index - 10].Value?.ToString() ?? "";
                        picPreview.Load(arq);
                        frmPreview.Text = Path.GetFileNameWithoutExtension(arq);
                        if (!frmPreview.Visible)
                        {
                            frmPreview.Show(this.Parent);
                            // The window is placed only when it first opens, so a position the
                            // user moves it to is kept while it stays visible. For example, a
                            // parent at Left 100 and Width 1000, a 300 px preview and this control
                            // 495 px wide give 100 + 1000 - 300 - 495 - 75 = 230.
                            frmPreview.Left = this.Parent.Left + this.Parent.Width - frmPreview.Width - this.Width - 75;
                        }
                    }
                    catch
                    {

                    }
                }
                picPreview.Visible = true;
            }
        }

        private void grdPainel_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void excluirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A relative path is resolved against the current directory. After the delete, the
            // folder is reloaded so the file leaves the grid.
            string arq = grdPainel.CurrentRow.Cells[grdPainel.CurrentCell.ColumnIndex - 10].Value?.ToString() ?? "";
            File.Delete(Path.GetFullPath(arq));
            atualizarControles();
        }

        private void cmbPesquisa_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPesquisa.Text == "(todos)")
                cmbPesquisa.Text = "";
            atualizarControles();
        }
    }
}
