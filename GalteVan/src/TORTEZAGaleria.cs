/*
 * Shows a folder's image and PDF files as a grid of thumbnail labels in a scrolling panel, with a
 * search box that filters by file name. The loading methods scan a folder and pass each match to
 * addLabel, which builds a Label whose Tag holds the full path. Filtering, selection, drag and the
 * ImagemSelecionada event all read that Tag. Labels are placed left to right in cells of the image
 * size plus 10 pixels, wrapping to new rows, and the layout is redone on resize and after each
 * search.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace GalteVan
{
    public class TORTEZAGaleria : UserControl
    {
        /// <summary>
        /// Cell size in pixels. Changing it affects only labels added or laid out afterwards,
        /// because existing thumbnails are not rebuilt.
        /// </summary>
        private int larguraImagem = 70;
        private int alturaImagem = 70;
        private bool abreAuto;
        private bool permiteArrastar;
        /// <summary>
        /// Full path of the last label pressed. It stays empty until a label receives a mouse
        /// press.
        /// </summary>
        private string ultimoSelecionado = "";

        private ToolTip toolTip1;
        private TextBox txtPesquisa;
        private Panel panel1;
        private IContainer components = null;

        public delegate void ImagemSelecionadaHandler(string arquivo);
        /// <summary>
        /// Raised on double click with the label's full path.
        /// </summary>
        public event ImagemSelecionadaHandler ImagemSelecionada;

        public TORTEZAGaleria()
        {
            InitializeComponent();
            permiteArrastar = true;
        }

        public void setaPesquisa(string texto)
        {
            txtPesquisa.Text = texto;
            // Runs the same filter as pressing Enter in the search box. The null sender is not
            // read by the handler.
            txtPesquisa_KeyPress(null, new KeyPressEventArgs('\r'));
        }

        /// <summary>
        /// Places the new label one cell after the last Label in control order, wrapping when x
        /// passes the panel width minus 10. With no labels, it goes at (0,0).
        /// </summary>
        public void addArquivo(string nome)
        {
            int i = 0;
            int j = 0;
            foreach (object o in panel1.Controls)
            {
                if (o is Label)
                {
                    Label x = o as Label;
                    i = x.Left;
                    j = x.Top;
                    i += larguraImagem + 10;
                    if (i > panel1.Width - 10)
                    {
                        i = 0;
                        j += alturaImagem + 10;
                    }
                }
            }
            addLabel(nome, i, j);
        }

        /// <summary>
        /// Método que limpa o painel e carrega a pasta baseado no que foi passado
        /// por parâmetro
        /// </summary>
        /// <param name="nome">Path da pasta que será carregada</param>
        /// <param name="extensao">Extensao dos arquivos que deseja buscar</param>
        /// <param name="prefixo">Prefixo que os arquivos devem possuir. * quando deseja carregar sem prefixo</param>
        public void abrirPasta(string nome, string extensao, string prefixo)
        {
            // Clears the panel and loads with validation on, so only names starting with the
            // prefix, or files in a folder whose path contains "quickexport", are shown.
            panel1.Controls.Clear();
            adicionaPasta(nome, extensao, prefixo, true);
         }

        public void Limpar()
        {
        }

        public void CarregarPasta(string nome, string extensao, string prefixo)
        {
            CarregarPasta(nome, extensao, prefixo, false);
        }

        public void CarregarPasta(string nome, string extensao, string prefixo, bool validar)
        {
            // Scrolling is off during the reload. Each thumbnail and label is disposed before
            // Clear, which only removes the controls from the panel.
            panel1.AutoScroll = false;
            foreach (Label l in panel1.Controls.OfType<Label>().ToList())
            {
                l.Image?.Dispose();
                l.Dispose();
            }
            panel1.Controls.Clear();
            adicionaPasta(nome, extensao, prefixo, validar);
            panel1.AutoScroll = true;
        }

        public void adicionaPasta(string pasta, string extensao, string prefixo)
        {
            adicionaPasta(pasta, extensao, prefixo, false);
        }

        public void adicionaPasta(string pasta, string extensao, string prefixo, bool validar)
        {
            DirectoryInfo di = new DirectoryInfo(pasta);
            // The search pattern is prefix, wildcard, extension. For example, "fig" and "jpg" give
            // "fig*.jpg".
            FileInfo[] fi = di.GetFiles(prefixo + "*." + extensao);
            PainelImagens pimg = new PainelImagens(larguraImagem,alturaImagem);
            int i = 0;
            int j = 0;
           
            foreach (FileInfo f in fi)
            {
                // Only names containing one of these image or PDF extensions get a label, whatever
                // extension was requested.
                if (f.Name.ToLower().Contains(".jpg") || f.Name.ToLower().Contains(".png") ||
                    f.Name.ToLower().Contains(".bmp") || f.Name.ToLower().Contains(".tif") ||
                    f.Name.ToLower().Contains(".gif") ||
                    f.Name.ToLower().Contains(".pdf") )
                {
                    // Processes pending UI messages between files, so other events can run while
                    // the folder loads.
                    Application.DoEvents();
                    //Caso esteja validando, exibe apenas arquivos com o prefixo ou da pasta quickexport
                    if (!validar || f.Name.ToLower().StartsWith(prefixo.ToLower()) || pasta.ToLower().Contains("quickexport"))
                    {
                        //Usa arquivo igual. Ex.: fig23.jpg
                        addLabel(pasta + Path.DirectorySeparatorChar + f.Name, i, j);
                        // With the default 70-pixel cell and a 289-pixel panel, labels go at x 0,
                        // 80, 160 and 240, and the next one wraps to y 80.
                        i += larguraImagem + 10;
                        if (i > panel1.Width - 10)
                        {
                            i = 0;
                            j += alturaImagem + 10;
                        }
                    }
                }
            }


        }

        private bool existe(string arquivo)
        {
            foreach (object o in panel1.Controls)
            {
                if (o is Label)
                { 
                    if ((o as Label).Tag != null && (o as Label).Tag.ToString() == arquivo)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Any failure, such as an unreadable image or a failing PDF thumbnail, is swallowed and no
        /// label is added.
        /// </summary>
        private void addLabel(string arquivo, int i, int j)
        {
            try
            {
                Label x = new Label();
                if (arquivo.ToLower().EndsWith(".pdf"))
                {
                    //Thumbnail do arquivo PDF
                    Image imgPdf = Funcoes.GetPdfThumbnail(arquivo);
                    // Scales the longer side to fill the cell and keeps the aspect ratio. For
                    // example, a 100x200 page becomes 35x70.
                    if (imgPdf.Height > imgPdf.Width)
                        x.Image = imgPdf.GetThumbnailImage(Convert.ToInt32(larguraImagem * (imgPdf.Width / (float)imgPdf.Height)), alturaImagem, null, IntPtr.Zero);
                    else
                        x.Image = imgPdf.GetThumbnailImage(larguraImagem, Convert.ToInt32(alturaImagem * (imgPdf.Height / (float)imgPdf.Width)), null, IntPtr.Zero);
                    imgPdf.Dispose();
                }
                else
                {
                    // permite que abra arquivos que estão em uso pelo Quick -- gabarito
                    using (FileStream stream = File.Open(arquivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // GetThumbnailImage returns a separate image, so the source and stream can
                        // be disposed once the thumbnail is made.
                        using (Image img = Image.FromStream(stream))
                        {
                            if (img.Height > img.Width)
                                x.Image = img.GetThumbnailImage(Convert.ToInt32(larguraImagem * (img.Width / (float)img.Height)), alturaImagem, null, IntPtr.Zero);
                            else
                                x.Image = img.GetThumbnailImage(larguraImagem, Convert.ToInt32(alturaImagem * (img.Height / (float)img.Width)), null, IntPtr.Zero);
                            img.Dispose();
                            stream.Dispose();
                        }
                    }
                    
                }
                

                x.Text = "";
                x.Visible = true;
                x.Top = j;
                x.Left = i;
                x.Width = larguraImagem;
                x.Height = alturaImagem;
                // The full path kept here is what search, selection, drag and the event use.
                x.Tag = arquivo;

                // PDFs show a red "PDF" caption over their thumbnail. Mouse down also leaves their
                // highlight unchanged.
                if (arquivo.ToLower().EndsWith(".pdf"))
                {
                    x.ForeColor = System.Drawing.Color.Red;
                    x.Font = new Font("Arial", 10, FontStyle.Bold);
                    x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    x.Text = "PDF";
                }
                x.MouseDown += new MouseEventHandler(lblBotao_MouseDown);
                x.DoubleClick += new EventHandler(lblBotao_DoubleClick);
                toolTip1.SetToolTip(x, Path.GetFileName(arquivo));
                panel1.Controls.Add(x);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Background colour of the thumbnail panel.
        /// </summary>
        public Color corDeFundo
        {
            get { return panel1.BackColor; }
            set { panel1.BackColor = value; }
        }

        public bool AbreAuto
        {
            get { return abreAuto; }
            set { abreAuto = value; }
        }

        public int AlturaImagem
        {
            get { return alturaImagem; }
            set { alturaImagem = value; }
        }

        public int LarguraImagem
        {
            get { return larguraImagem; }
            set { larguraImagem = value; }
        }

        public bool PermiteArrastar
        {
            get { return permiteArrastar; }
            set { permiteArrastar = value; }
        }

        /// <summary>
        /// Read-only; only a mouse press on a label changes it.
        /// </summary>
        public string ArquivoSelecionado
        {
            get { return ultimoSelecionado; }
        }

        /// <summary>
        /// Lays out visible labels only, in control order, so filtered results pack together. It
        /// wraps when the next x passes the panel width minus the image width, so a 289-pixel panel
        /// fits three 70-pixel cells per row. The search also calls it with null arguments.
        /// </summary>
        private void TORTEZAGaleria_Resize(object sender, EventArgs e)
        {
            int i = 0;
            int j = 0;
            foreach (Control o in panel1.Controls)
            {
                if (o is Label)
                {
                    Label x = o as Label;
                    if (x.Visible)
                    {
                        x.Top = j;
                        x.Left = i;
                        i += larguraImagem + 10;
                        //caso ultrapasse a largura do control
                        if (i > panel1.Width - larguraImagem)
                        {
                            i = 0;
                            j += alturaImagem + 10;
                        }
                    }

                }
            }
        }

        private void lblBotao_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                string arquivo = (sender as Label).Tag.ToString();
                // The event fires before the optional open. Any exception, whether from a handler
                // or from opening the file, is shown in a message box.
                if (ImagemSelecionada != null)
                    ImagemSelecionada(arquivo);//dispara o evento

                if (abreAuto)
                {
                    System.Diagnostics.Process.Start(arquivo);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        private void lblBotao_MouseDown(object sender, MouseEventArgs e)
        {
            //limpa seleção
            ultimoSelecionado = (sender as Label).Tag.ToString();
            // Pressing a non-PDF label paints it blue and every other label transparent.
            if (! ultimoSelecionado.ToLower().EndsWith(".pdf"))
            {
                foreach (object o in panel1.Controls)
                {
                    if (o is Label)
                    {
                        if (o == sender)
                            (o as Label).BackColor = Color.Blue;
                        else
                            (o as Label).BackColor = Color.Transparent;
                    }
                }
            }

            if (permiteArrastar)
            {
                //evento drag and drop - desde que que seja pressionado o botão esquerdo
                if (e.Button == MouseButtons.Left && e.Clicks == 1)
                {
                    try
                    {
                        string arquivo = (sender as Label).Tag.ToString();
                        DoDragDrop(arquivo, DragDropEffects.Copy);
                        
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void txtPesquisa_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filtering runs only on Enter.
            if (e.KeyChar == '\r')
            {
                foreach (object o in panel1.Controls)
                {
                    if (o is Label)
                    {
                        Label l = o as Label;
                        // Case-insensitive substring match on the file name alone, so empty search
                        // text shows every label.
                        l.Visible = (Path.GetFileName(l.Tag.ToString()).ToLower().Contains(txtPesquisa.Text.ToLower()));
                    }
                }
                // Relays out the labels so the visible ones close the gaps left by hidden ones.
                TORTEZAGaleria_Resize(null, null);
            }
        }

        private void panel1_MouseHover(object sender, EventArgs e)
        {
            // Gives the panel focus when the mouse rests on it, so mouse-wheel input scrolls it.
            panel1.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtPesquisa = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // txtPesquisa
            // 
            this.txtPesquisa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPesquisa.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPesquisa.Location = new System.Drawing.Point(0, 0);
            this.txtPesquisa.Name = "txtPesquisa";
            this.txtPesquisa.Size = new System.Drawing.Size(272, 18);
            this.txtPesquisa.TabIndex = 4;
            this.txtPesquisa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPesquisa_KeyPress);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(289, 206);
            this.panel1.TabIndex = 5;
            this.panel1.MouseHover += new System.EventHandler(this.panel1_MouseHover);
            // 
            // TORTEZAGaleria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPesquisa);
            this.Controls.Add(this.panel1);
            this.Name = "TORTEZAGaleria";
            this.Size = new System.Drawing.Size(289, 206);
            this.Resize += new System.EventHandler(this.TORTEZAGaleria_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
