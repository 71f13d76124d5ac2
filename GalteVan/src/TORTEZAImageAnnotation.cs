/*
 * Shows a raster image, or a blank page of a given size, inside a PictureBox and lets the user
 * create, select, move, resize, crop and delete annotation drawings held in the shared Graficos
 * collection `desenhos`. The mouse handlers work as one state machine over the fields des,
 * desInicial, blnMovendo, pontaSelecionada, ancx/ancy and the bezier flags: MouseDown picks or
 * creates a drawing, MouseMove pans, drags or stretches it, and MouseUp finishes it and records an
 * undo action. Mouse positions are divided by zoom/100, so drawings are stored at 100% scale, and
 * painting and the text editor multiply them back. Painting starts from bufferImage, the zoomed
 * background without drawings. When pintarTodosDesenhos is set, all drawings are baked into a
 * fresh copy of it; otherwise only the current drawing is drawn over the screen. The host must
 * call setProps/novo or abrir first, because painting, zoom and saving need picImagem.Image and
 * bufferImage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using GalteVan.PST;
using System.Reflection;


namespace GalteVan
{

    /// <summary>
    /// User control whose surface is panel1 holding picImagem, which auto-sizes to its image. It
    /// also holds a hidden drawing-list combo and a hidden text-entry combo used to type into text
    /// drawings. The right-click context menu and every mouse and paint handler work on the picture
    /// box, not on the control itself.
    /// </summary>
    public class TORTEZAImageAnnotation : UserControl
    {

        /// <summary>
        /// When false, Paint draws only the guide lines and the disabled overlay, and skips
        /// drawings, highlights and bezier handles.
        /// </summary>
        bool exibirDesenhos = true;
        /// <summary>
        /// Zoom in percent, where 100 means one image pixel per screen pixel. Mouse positions are
        /// divided by zoom/100 before use, so at zoom 150 a click at screen x 300 is stored as x
        /// 200.
        /// </summary>
        private float zoom = 100;
        /// <summary>
        /// Number of points already in the bezier being created. AddPontosBezier treats
        /// Pontos[iBezier - 1] as the last anchor and raises this by 3 per segment.
        /// </summary>
        private int iBezier = 0;
        /// <summary>
        /// Index in des.Pontos of the bezier point grabbed by MouseDown, or -1 when none is held.
        /// MouseMove replaces that point while it is held.
        /// </summary>
        private int iPernaBz = -1;
        /// <summary>
        /// Full lower-cased path of the last file opened by abrir(string). When it is empty, the
        /// Zoom setter treats the picture as a blank page and rebuilds imgOriginal at page size.
        /// </summary>
        private string caminhoImagem = "";
        private bool sombraAtual = false;
        /// <summary>
        /// Guide line positions in unzoomed image coordinates. abrir resets both to the image
        /// centre, and a drag on a guide moves it by the mouse delta.
        /// </summary>
        private int retaHorizontal = 0;
        private int retaVertical = 0;
        private bool exibirRetaH = false;
        private bool exibirRetaV = false;
        /// <summary>
        /// Shared drawing collection: the drawing list, the undo history, image caches, zoom and
        /// DPI used when drawing. Most public methods of this control pass straight through to it.
        /// </summary>
        public Graficos desenhos;
        private TipoDesenho ferramentaSelecionada;
        private int corAtual;
        private int espessuraAtual;
        private float tamanhoFonteAtual;
        private string referenciaAtual;
        private string textoReferencia;
        private bool modoBezier;
        private bool editandoBezier;
        /// <summary>
        /// Copy of des taken when an interaction starts. MouseUp compares des against it to decide
        /// whether the drawing moved, and passes it to setAcaoDesenho so an undo can restore the
        /// earlier state.
        /// </summary>
        private Desenho desInicial;
        /// <summary>
        /// Zoomed background with no drawings on it. A full repaint clones it into picImagem.Image
        /// and draws every drawing onto the clone, so it must be rebuilt whenever zoom, page size
        /// or image changes.
        /// </summary>
        private Image bufferImage;
        /// <summary>
        /// Set while a drag is in progress. It covers moving a drawing or guide and panning the
        /// picture; MouseUp clears it.
        /// </summary>
        private bool blnMovendo = false;
        private bool blnDireito = false; //boleano para indicar se houve um click com o botão direito
        private bool blnMostrarContextMenu = false;
        /// <summary>
        /// Which part of the drawing is being dragged. The value comes from
        /// desenhos.PontaSelecionada after a hit test, or is set here to 20/21/22 for the guides.
        /// MouseMove reads it: 0 moves the whole drawing, 1 to 4 move corner pairs, 5 rotates, 10
        /// and 11 move inner points, 31 to 34 move crop edges.
        /// </summary>
        private int pontaSelecionada = 0;
        /// <summary>
        /// Group number given to new drawings. MouseDown raises it before creating a drawing, and
        /// the segments that MouseMove adds during the same freehand drag reuse it. So one stroke
        /// is every drawing sharing that Grupo string, which ExcluirGrupo and the quick paint path
        /// rely on.
        /// </summary>
        private int igrupo = 0;
        private bool tamanhoImgPadrao = false;
        /// <summary>
        /// The opened image converted to 96 DPI and never resized. Zoom rescales from it, so
        /// repeated zooming does not lose quality.
        /// </summary>
        private Image imgOriginal;
        /// <summary>
        /// Grid spacing in millimetres. It is converted to pixels with 96/25.4, both for the grid
        /// dots and for snapping in MouseMove.
        /// </summary>
        private int tamanhoQuadro = 2;
        private bool exibirQuadro = false;
        /// <summary>
        /// Set only while X or Z is held alone. X keeps Y fixed and Z keeps X fixed while a drawing
        /// is dragged, and each one also turns off grid snapping on the axis that stays free.
        /// </summary>
        public bool xPress = false;
        public bool zPress = false;
        private string estiloAtual;
        private Point ultimoPontoClicado;
        private int desenhoAtualLargura;
        private int desenhoAtualAltura;
        /// <summary>
        /// Blank page size in pixels at 100% zoom, computed by novo from millimetres.
        /// AtualizaQuadro does nothing while either value is 0.
        /// </summary>
        private int RelatorioAltura;
        private int RelatorioLargura;
        /// <summary>
        /// Added to every value given to the Zoom setter, so the stored zoom is the request plus
        /// this amount.
        /// </summary>
        float magnificacao = 0;
        /// <summary>
        /// Asks the next Paint to rebuild picImagem.Image from bufferImage with every drawing baked
        /// in. Paint clears it afterwards.
        /// </summary>
        private bool pintarTodosDesenhos = false;
        /// <summary>
        /// When true, Paint draws all drawings straight onto the screen on each pass, and
        /// LimpaMemoria invalidates instead of forcing a garbage collection.
        /// </summary>
        private bool repintarSempre;

        //edicao
        private Desenho des;
        /// <summary>
        /// Last drawing copied or pasted. The clipboard holds its own serialized copy, so this
        /// field serves only as a local working copy.
        /// </summary>
        private Desenho copia;
        //link
        private List<Desenho> selecionados;
        /// <summary>
        /// Anchor of the current drag. It is in screen pixels relative to the picture while panning
        /// and in unzoomed image pixels otherwise, and each MouseMove measures its delta from it.
        /// </summary>
        private int ancx;
        private int ancy;
        /// <summary>
        /// Time of the last bezier segment added during a drag. MouseMove adds a new segment only
        /// after 200 ms have passed since this time.
        /// </summary>
        private DateTime hClique = DateTime.Now;
        // The alpha of the stamp or image being dragged was halved on MouseDown.
        private bool alfaMetade = false;
        private string prefixoImagemAtendimento;
        private string prefixoTORTEZA;
        private string pastaTema;
        private string sufixoPagina;
        /// <summary>
        /// Rotating position in listaCores for new medida drawings. MouseDown uses the colour and
        /// then advances with wrap, desfazer steps back with wrap, and a double click resets it to
        /// 0.
        /// </summary>
        private int indexListaCores = 0;
        private List<int> listaCores;

        /// <summary>
        /// Designer container that owns the context menu. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox picImagem;
        private ContextMenuStrip contextMenuStrip1;
        public ToolStripMenuItem excluirToolStripMenuItem;
        protected ToolStripMenuItem propriedadesToolStripMenuItem;
        public ToolStripMenuItem copiarToolStripMenuItem;
        public ToolStripMenuItem colarToolStripMenuItem;
        private ComboBox cmbObjetos;
        private ToolStripMenuItem ferramentaDeSeleçãoToolStripMenuItem;
        private ToolStripMenuItem enviarParaFrenteToolStripMenuItem;
        private ToolStripMenuItem enviarParaTrásToolStripMenuItem;
        private ToolStripMenuItem alinharToolStripMenuItem;
        private ToolStripMenuItem superiorToolStripMenuItem;
        private ToolStripMenuItem inferiorToolStripMenuItem;
        private ToolStripMenuItem direitaToolStripMenuItem;
        private ToolStripMenuItem esquerdaToolStripMenuItem;
        private ToolStripMenuItem formatarToolStripMenuItem;
        private ToolStripMenuItem todosComMesmaAlturaToolStripMenuItem;
        private ToolStripMenuItem todosComMesmaLarguraToolStripMenuItem;
        private ToolStripMenuItem todosDoMesmoTamanhoToolStripMenuItem;
        private Panel panel1;
        private ToolStripSeparator toolStripSeparator1;
        private ComboBox txtEntradaTexto;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem cortarImagemToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem conteúdoToolStripMenuItem;
        private ToolStripMenuItem paginadoToolStripMenuItem;
        private ToolStripMenuItem valoresDeTabelaToolStripMenuItem;
        private ToolStripMenuItem converterEmToolStripMenuItem;
        private ToolStripMenuItem textoToolStripMenuItem;
        private ToolStripMenuItem imagemToolStripMenuItem;
        public ToolStripMenuItem selecionarTodosToolStripMenuItem;
        private ToolStripMenuItem editarToolStripMenuItem;
        private ToolStripMenuItem mnuAtualizar;

        /// <summary>
        /// Eventos
        /// </summary>
        /// <param name="desenho"></param>
        public delegate void FerramentaClicadaHandler(Desenho desenho);
        public delegate void FerramentaCriadaHandler(Desenho ferramenta);
        public delegate void FerramentaRemovidaHandler(Desenho ferramenta);
        /// <summary>
        /// FerramentaClicada is raised when MouseDown hits an existing drawing and again after a
        /// whole-drawing drag. FerramentaCriada is raised for a new drawing, either at once or when
        /// MouseUp finishes it. FerramentaRemovida is raised by Excluir and by undoing an
        /// "adicionou" action.
        /// </summary>
        public event FerramentaClicadaHandler FerramentaClicada;
        public event FerramentaCriadaHandler FerramentaCriada;
        public event FerramentaRemovidaHandler FerramentaRemovida;
        
        public delegate void PropriedadeHandler(Desenho des);
        public event PropriedadeHandler Propriedades;

        /// <summary>
        /// Raised during panning with the offset from the drag anchor, not the new absolute
        /// location. A mirrored control can pass that offset to setLocalImagem(local, false) to
        /// follow the pan.
        /// </summary>
        public delegate void ImagemSincronizadaHandler(Point Local);
        public event ImagemSincronizadaHandler ImagemSincronizada;

        /// <summary>
        /// Raised with false after a whole-drawing drag whose new centre leaves the old bounds. It
        /// is raised with true when a non-bezier drawing is finished and when a double click ends
        /// bezier creation.
        /// </summary>
        public delegate void SoltaMouseHandler(Desenho desenho,bool ferramentaCriada);
        public event SoltaMouseHandler SoltaMouse;

        public delegate void MouseWheelHandler(object sender, MouseEventArgs e);
        public event MouseWheelHandler RodaMouse;

        public delegate void ExcluiFerramentaHandler(object sender, MouseEventArgs e);
        public event ExcluiFerramentaHandler ExcluiFerramenta;

        public delegate void TeclaPressionadaHandler(object sender, KeyEventArgs e);
        public event TeclaPressionadaHandler TeclaPressionada;

        public delegate void SalvarHandler();
        public event SalvarHandler EventoSalvar;

        public delegate void AbrirHandler(string nomeArq);
        public event AbrirHandler EventoAbrir;

        /// <summary>
        /// Builds the child controls and wires the mouse wheel, which is only forwarded through
        /// RodaMouse. It creates the drawing collection with its base image folder, preferring a
        /// "base" folder under the data path when that folder exists. The default tool is pincel.
        /// </summary>
        public TORTEZAImageAnnotation()
        {
            InitializeComponent();
            this.MouseWheel += new MouseEventHandler(TORTEZAImageAnnotation_MouseWheel);
            desenhos = new Graficos();
            desenhos.CaminhoBaseComplemento = Funcoes.pastaTORTEZA + "/imagens/base/";
            if (Directory.Exists(Configuracoes.ativo.CaminhoDados + "/base"))
                desenhos.CaminhoBaseComplemento = Configuracoes.ativo.CaminhoDados + "/base/";
            ferramentaSelecionada = TipoDesenho.pincel;
            selecionados = null;
        }

        #region Propriedades

        public string TextoReferencia
        {
            get { return textoReferencia; }
            set { textoReferencia = value; }
        }

        public int DesenhoAtualLargura
        {
            get { return desenhoAtualLargura; }
            set { desenhoAtualLargura = value; }
        }

        public int DesenhoAtualAltura
        {
            get { return desenhoAtualAltura; }
            set { desenhoAtualAltura = value; }
        }

        public string CaminhoImagem
        {
            get { return caminhoImagem; }
            set { caminhoImagem = value; }
        }
        /// <summary>
        /// Estilo do desenho que acabou ser criado
        /// </summary>
        public string EstiloAtual
        {
            get { return estiloAtual; }
            set { estiloAtual = value; }
        }

        public Point UltimoPontoClicado
        {
            get { return ultimoPontoClicado; }
            set { ultimoPontoClicado = value; }
        }

        public bool ExibirRetaH
        {
            get { return exibirRetaH; }
            set { exibirRetaH = value; }
        }

        public bool ExibirRetaV
        {
            get { return exibirRetaV; }
            set { exibirRetaV = value; }
        }

        public float TamanhoFonteAtual
        {
            get { return tamanhoFonteAtual; }
            set { tamanhoFonteAtual = value; }
        }

        //exibe/oculta quadro
        public bool ExibirQuadro
        {
            get { return exibirQuadro; }
            set
            {
                exibirQuadro = value;
                AtualizaQuadro();
            }
        }
        //tamanho do quadro
        public int TamanhoQuadro
        {
            get { return tamanhoQuadro; }
            set
            {
                tamanhoQuadro = value;
                AtualizaQuadro();
            }
        }
        //magnificação
        public float Magnificacao
        {
            get { return magnificacao; }
            set { magnificacao = value; }
        }

        public bool SombraAtual
        {
            get { return sombraAtual; }
            set { sombraAtual = value; }
        }

        public int GrupoAtual
        {
            get { return igrupo; }
            set { igrupo = value; }
        }

        public List<int> ListaCores
        {
            get { return listaCores; }
            set { listaCores = value; }
        }

        /// <summary>
        /// Turning crop mode on or off also seeds the current drawing's crop rectangle from its
        /// bounds when that rectangle is still empty, with CorteX2 and CorteY2 both 0. This makes
        /// the crop handles start at the drawing's edges.
        /// </summary>
        public bool Corte
        {
            get { return desenhos.Corte; }
            set
            {
                desenhos.Corte = value;
                if (des != null && des.CorteX2 == 0 && des.CorteY2 == 0)
                {
                    des.CorteX = des.X;
                    des.CorteY = des.Y;
                    des.CorteX2 = des.X2;
                    des.CorteY2 = des.Y2;
                }
            }
        }

        #endregion

        /// <summary>
        /// Retorna a última ação ao ctrl+z
        /// </summary>
        /// <returns></returns>
        public Graficos.Desfazer UltimaAcao()
        {
            return desenhos.UltimaAcao();
        }

        #region Métodos
        /// <summary>
        /// Altera o caminho de imagens base
        /// </summary>
        /// <param name="caminho"></param>
        public void setCaminhoBaseComplemento(string caminho)
        {
            desenhos.CaminhoBaseComplemento = caminho;
        }

        /// <summary>
        /// Adiciona uma palavra chave e o seu valor substituto para referencia na frase
        /// </summary>
        /// <param name="chave"></param>
        /// <param name="valor"></param>
        public void AddDicionario(string chave, string valor)
        {
            desenhos.AddDicionario(chave, valor);
        }

        /// <summary>
        /// Remove palavra chave da variável dicionario
        /// </summary>
        /// <param name="chave"></param>
        public void RemoveDicionario(string chave)
        {
            desenhos.RemoveDicionario(chave);
        }

      
        /// <summary>
        /// Define o grupo do desenho atual
        /// </summary>
        /// <param name="valor"></param>
        public void setGrupoAtual(int valor)
        {
            igrupo = valor;
        }

        /// <summary>
        /// Adiciona desenho à lista  DE DESENHOS principal (NÃO ALTERA DE DESENHO ATUAL)
        /// </summary>
        /// <param name="des"></param>
        public void AddDesenho(Desenho des)
        {
            // The drawing gets the current group, and the counter moves on afterwards, so each
            // drawing added this way sits in its own group.
            des.Grupo = igrupo.ToString();
            desenhos.Item.Add(des);
            igrupo++;
        }

        /// <summary>
        /// Atualiza os quadros auxiliares e magnificação.
        /// </summary>
        public void resizePicImagem()
        {
            AtualizaQuadro();
        }

        /// <summary>
        /// Força um repinte no desenho;
        /// </summary>
        public void Repintar()
        {
            // Refresh paints at once, so the full redraw has baked the drawings into
            // picImagem.Image before LimpaMemoria collects the replaced bitmap.
            pintarTodosDesenhos = true;
            picImagem.Refresh();
            LimpaMemoria();
        }
        /// <summary>
        /// força o repinte do desenho, mas de forma rápida.
        /// </summary>
        public void InvalidateImage()
        {
            // Only invalidates. Unless pintarTodosDesenhos is already set, the next Paint takes
            // the quick path and draws just the current drawing or group over the existing image.
            picImagem.Invalidate();
        }

        /// <summary>
        /// Ao mudar alguma propriedade eu peço para atualizar
        /// </summary>
        /// <param name="chave"></param>
        public void AtualizaImagem(string chave)
        {
            // Finds the first cached key that contains the lower-cased chave and removes that
            // entry, falling back to chave itself, so the next full repaint loads the image again.
            // For example, chave "Logo" matches a key such as ".../logo.png".
            foreach (var d in desenhos.ImagensBuffer)
            {
                if (d.Key.Contains(chave.ToLower()))
                {
                    chave = d.Key;
                    break;
                }
            }
            if (desenhos.ImagensBuffer.ContainsKey(chave))
                desenhos.ImagensBuffer.Remove(chave);
          
            Repintar();
           
        }

        /// <summary>
        /// Novo desenho
        /// </summary>
        /// <param name="largura"></param>
        /// <param name="altura"></param>
        /// <param name="cor"></param>
        public void novo(int largura, int altura, Color cor,bool compativelDS=false)
        {
            des = null;

            // Page size from millimetres. In compatible mode it is multiplied by the fixed factor
            // 3.94, so 210 becomes 827. Otherwise it is converted at 96 DPI, so 210 becomes 210 /
            // 25.4 * 96 ≈ 793.7, which rounds to 794.
            if (Configuracoes.ativo.CompativelDS | compativelDS) { 
                
                RelatorioLargura = Convert.ToInt32(largura*3.94);
                RelatorioAltura = Convert.ToInt32(altura * 3.94);
            }
            else
            {
                RelatorioLargura = System.Convert.ToInt32(largura / 25.4 * 96);
                RelatorioAltura = System.Convert.ToInt32(altura / 25.4 * 96);

            }

            // AtualizaQuadro replaces picImagem.Image with a transparent page-sized bitmap, which
            // may carry grid dots. The background colour then shows through from the PictureBox
            // BackColor, and bufferImage is cloned from that bitmap.
            AtualizaQuadro();
            picImagem.BackColor = cor;
            bufferImage = (Image)picImagem.Image.Clone();
            LimpaMemoria();
        }

        /// <summary>
        /// atualiza a imagem do quadro geométrico
        /// </summary>
        private void AtualizaQuadro()
        {
            try
            {
                // Runs only after novo has set a page size. It then replaces the picture with a
                // new transparent bitmap of page size times zoom, so 794 wide at zoom 50 gives
                // 397. Any exception is swallowed, leaving the previous image.
                if (RelatorioLargura > 0 && RelatorioAltura > 0)
                {
                    picImagem.Image = new Bitmap(Convert.ToInt32(RelatorioLargura * zoom / 100), Convert.ToInt32(RelatorioAltura * zoom / 100));


                    if (exibirQuadro)
                    {
                        var quadro = Graphics.FromImage(picImagem.Image);
                        // The dot colour contrasts with the background: white on black, black
                        // otherwise.
                        var brush = new SolidBrush(picImagem.BackColor == Color.Black ? Color.White : Color.Black);
                        // Dot spacing is the grid size in millimetres converted to 96-DPI pixels
                        // and then zoomed. A step that rounds to 0 draws no dots, since the loops
                        // would never advance.
                        int size = Convert.ToInt32((tamanhoQuadro * 96 / 25.4) * zoom / 100);
                        // With tamanhoQuadro 2 at zoom 100, the step is Convert.ToInt32(192 /
                        // 25.4) = 8, so dots land every 8 pixels on both axes.
                        for (int x = 0; size > 0 && x < picImagem.Image.Width; x += size)
                        {
                            for (int y = 0; y < picImagem.Image.Height; y += size)
                                quadro.FillEllipse(brush, x, y, 2, 2);
                        }
                        


                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Faz referência ao nome do relatório.
        /// </summary>
        /// <param name="nome"></param>
        public void setNomeRel(string nome)
        {
            desenhos.setNomeRel(nome);
        }

        /// <summary>
        /// Definição do tamanho da imagem para exibição e cor do fundo, faça antes de abrir uma imagem.
        /// </summary>
        /// <param name="largura"></param>
        /// <param name="altura"></param>
        /// <param name="cor"></param>
        public void setProps(int largura, int altura, Color cor)
        {
            // A zero width or height leaves the current page untouched.
            if (largura == 0 || altura == 0) return;

            novo(largura, altura, cor,false);
        }

        /// <summary>
        /// Permite que/impede de girar a imagem à noventa graus.
        /// </summary>
        /// <param name="permitir"></param>
        public void setPodeGirar(bool permitir)
        {
            desenhos.setPodeGirar(permitir);
        }

        public string PaginaKey
        {
            // Name of the opened file without folder or extension, for example "pg1" for
            // "c:\img\pg1.jpg". It is lower-case because caminhoImagem is stored lower-cased.
            get { return Path.GetFileNameWithoutExtension(caminhoImagem); }
        }

        /// <summary>
        /// Abre uma determinada imagem em jpg.
        /// </summary>
        /// <param name="arquivo"></param>
        public void abrir(string arquivo)
        {
            try
            {
                // The file is opened read-only with shared read and passed to the Image overload,
                // which keeps only clones, so both streams can close here. caminhoImagem changes
                // only after a load succeeds.
                using (FileStream fs = File.Open(arquivo, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (Image original = Image.FromStream(fs))
                    {
                        abrir(original, true);
                    }
                }
                caminhoImagem = Path.GetFullPath(arquivo.ToLower());
               
            }
            catch (Exception e)
            {
                // A failed load is logged, and the user is asked whether to retry. Yes calls this
                // method again, so the prompt repeats until the load succeeds or the user answers
                // No.
                ArqLog.GeraLog(Configuracoes.ativo.PrefixoAPP, "log", e.StackTrace + " - " + e.Message);
                DialogResult result = MessageBox.Show("Erro ao abrir arquivo: \n\n" + arquivo + "\n\n Deseja tentar novamente?", Configuracoes.ativo.PrefixoAPP, MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                    abrir(arquivo);
            }
        }


        public void abrir(Image original, bool dispose=true)
        {
            des = null;

            try
            {
                // Works on a clone normalised by Graficos.Dpi96. The caller keeps its own image
                // and may dispose it after the call returns.
                imgOriginal = Graficos.Dpi96((Image)original.Clone());

                // The average of both resolutions is passed to desenhos, and later font sizes are
                // scaled with it through getDpiImagem.
                double dpi = (imgOriginal.HorizontalResolution + imgOriginal.VerticalResolution) / 2;
                desenhos.setDpiImagem(dpi);


                retaHorizontal = imgOriginal.Height / 2;
                retaVertical = imgOriginal.Width / 2;

                // Standard-size mode picks the zoom that makes the picture 698 pixels tall. A
                // 1396-pixel image gives Zoom 50. It goes through the Zoom setter, so the range
                // check and magnificacao still apply.
                if (tamanhoImgPadrao) Zoom = Convert.ToInt32(698 / (float)imgOriginal.Height * 100);
                Size size = new Size(Convert.ToInt32(imgOriginal.Size.Width * (zoom / 100d)), Convert.ToInt32(imgOriginal.Size.Height * (zoom / 100d)));


                // The shown picture is the original resized to the current zoom, and bufferImage
                // is a clone of it with no drawings.
                picImagem.Image = Funcoes.redimencionarImagem((Image)imgOriginal.Clone(), size);
               
                bufferImage = (Image)picImagem.Image.Clone();
                LimpaMemoria();
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao carregar imagem: \n\n" + e.Message, Configuracoes.ativo.PrefixoAPP);
            }
        }

        /// <summary>
        /// Rotaciona a imagem no angulo escolhido.
        /// </summary>
        /// <param name="type"></param>
        public void RotateFlipImage(RotateFlipType type)
        {
            // All three bitmaps are turned together so the display, the repaint buffer and the
            // zoom source stay aligned. The drawing coordinates are left as they are.
            picImagem.Image.RotateFlip(type);
            bufferImage.RotateFlip(type);
            imgOriginal.RotateFlip(type);
        }

        /// <summary>
        /// Indica a margem da imagem (boardas pontilhadas)
        /// </summary>
        /// <param name="mX"></param>
        /// <param name="mY"></param>
        public void SetaMargem(int mX, int mY)
        {
            desenhos.MargemX = mX;
            desenhos.MargemY = mY;
        }
        /// <summary>
        /// Indica o grupo visivel (default 'todos')
        /// </summary>
        public string GrupoVisivel
        {
            set { desenhos.GrupoVisivel = value; }
            get { return desenhos.GrupoVisivel; }
        }

        /// <summary>
        /// Cor de desenho atual
        /// </summary>
        public int CorAtual
        {
            get { return corAtual; }
            set { corAtual = value; }
        }
        /// <summary>
        /// Espessura do desenho atual
        /// </summary>
        public int EspessuraAtual
        {
            get { return espessuraAtual; }
            set { espessuraAtual = value; }
        }
        /// <summary>
        /// Referência atual (Frente/verso ou anatomico)
        /// </summary>
        public string ReferenciaAtual
        {
            get { return referenciaAtual; }
            set { referenciaAtual = value; }
        }

        /// <summary>
        /// Indica se todos os desenhos devem ser exibidos
        /// </summary>
        public bool ExibirDesenhos
        {
            get { return exibirDesenhos; }
            set { exibirDesenhos = value; }
        }
        /// <summary>
        /// retorna a ferramenta atual
        /// </summary>
        public TipoDesenho FerramentaSelecionada
        {
            get { return ferramentaSelecionada; }
            set { ferramentaSelecionada = value; }
        }
        /// <summary>
        /// Se setado para true ignora o Zoom e deixa a imagem no tamanho padrao 698 pixels por cima independente do tamanho da miniatura ou da imagem.
        /// </summary>
        public bool TamanhoImgPadrao
        {
            get { return tamanhoImgPadrao; }
            set { tamanhoImgPadrao = value; }
        }

        public bool PintarTodosDesenhos
        {
            get { return pintarTodosDesenhos; }
            set { pintarTodosDesenhos = value; }
        }

        public bool RepintarSempre
        {
            get { return repintarSempre; }
            set { repintarSempre = value; }
        }

        public string CaminhoCarimbo
        {
            get { return desenhos.CaminhoCarimbo; }
            set { desenhos.CaminhoCarimbo = value; }
        }

        /// <summary>
        /// Retorna a localização da imagem no painel
        /// </summary>
        public Point getImageLocation()
        {
            return picImagem.Location;
        }

        /// <summary>
        /// Define a localização da imagem no painel
        /// </summary>
        /// <param name="local"></param>
        public void setLocalImagem(Point local)
        {
            setLocalImagem(local, false);
        }
        /// <summary>
        /// Define a localização da imagem no painel.
        /// </summary>
        /// <param name="local"></param>
        /// <param name="absoluto">Se for true ignora ações no dispositivo secundário(usado no sincronismo quando true... se for false usado no sincronismo para espelhamento de ações no modo secundário)</param>
        public void setLocalImagem(Point local, bool absoluto)
        {
            // Absolute places the picture at the given point. Otherwise the point is treated as an
            // offset from where the picture is now, matching the offset sent by
            // ImagemSincronizada.
            if (absoluto)
                picImagem.Location = new Point(local.X, local.Y);
            else
                picImagem.Location = new Point(picImagem.Left + local.X, picImagem.Top + local.Y);

        }
        /// <summary>
        /// Retorna a lista de strings com o nome das ferramentas possíveis de uso, onde a posição do item em questão me retornará o tipo do enum
        /// </summary>
        /// <returns></returns>
        public List<string> strFerramentas()
        {
            return Desenho.strFerramentas();
        }

        public void Selecionar(TipoDesenho ferramenta)
        {
            this.ferramentaSelecionada = ferramenta;
        }

        public void Selecionar(string ferramenta)
        {
            // Choosing a tool by name also leaves bezier creation and editing. The TipoDesenho
            // overload changes only the tool.
            modoBezier = false;
            editandoBezier = false;
            this.FerramentaSelecionada = Desenho.getFerramenta(ferramenta);

        }

        public void desfazer()
        {
            // With the medida tool and a colour list, the colour index steps back one with
            // wrap-around. With three colours, index 0 becomes 2, so the undone measure's colour
            // is used next.
            if (ferramentaSelecionada == TipoDesenho.medida && listaCores != null && listaCores.Count > 0)
                indexListaCores = indexListaCores == 0 ? listaCores.Count - 1 : indexListaCores - 1;
            // The last action is read before it is undone, so an undone "adicionou" can be
            // reported through FerramentaRemovida.
            var ult = desenhos.UltimaAcao();
            desenhos.DesfazerAlteracao();
            if(ult !=null)
                if (ult.acao == "adicionou" && FerramentaRemovida != null)
                    FerramentaRemovida.Invoke(ult.objeto);

         
            pintarTodosDesenhos = true;
            picImagem.Invalidate();
            LimpaMemoria();
        }

        /// <summary>
        /// Destaca visualmente o desenho atual
        /// </summary>
        private void destacaAtual()
        {
            Graphics graph = System.Drawing.Graphics.FromImage(picImagem.Image);
            graph.CompositingMode = CompositingMode.SourceOver;
            graph.CompositingQuality = CompositingQuality.HighSpeed;

            // Draws a yellow box around des straight into picImagem.Image, so it stays until the
            // next full repaint replaces that image.
            graph.DrawRectangle(Pens.Yellow, des.X, des.Y, des.X2 - des.X, des.Y2 - des.Y);
        }
        #endregion

        #region eventos mouse


        private void TORTEZAImageAnnotation_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (RodaMouse != null)
                RodaMouse.Invoke(sender, e);
            
        }

        private void AddPontosBezier(int lX,int lY)
        {
            try
            {
                // Appends one cubic segment from the last anchor to the new point. The two control
                // points sit at one and two thirds of the straight line, using integer division.
                // From (0,0) to (30,60) it adds (10,20), (20,40) and (30,60), so Pontos grows as 1
                // + 3n.
                Point t = des.Pontos[iBezier - 1];
                Point f = new Point(lX, lY);

                int differenceX = (lX - t.X) / 3;
                int differenceY = (lY - t.Y) / 3;

                Point f1 = new Point(t.X + differenceX, t.Y + differenceY);
                Point f2 = new Point(lX - differenceX, lY - differenceY);

                des.Pontos.Add(f1);
                des.Pontos.Add(f2);
                des.Pontos.Add(f);
                iBezier += 3;
            }
            catch (Exception) { }
        }

        public void CentralizaImagem()
        {
           this.picImagem.Left = (this.Width - picImagem.Width) / 2;
           this.picImagem.Top = (this.Height - picImagem.Height) / 2;
        }
        private void TORTEZAImageAnnotation_MouseDown(object sender, MouseEventArgs e)
        {
            // Screen position inside the picture is turned into an unzoomed image position: e.X *
            // 100 is an integer, then divided by the float zoom and rounded.
            int lX = Convert.ToInt32(e.X * 100 / zoom);
            int lY = Convert.ToInt32(e.Y * 100 / zoom);

            // A visible text editor is committed first, so its text lands on the drawing it was
            // opened for before the selection changes.
            if (txtEntradaTexto.Visible)
            {
                txtEntradaTexto_Leave(null, null);
            }

            // The right button, or the left button with tool nenhum, starts a pan. des is cleared,
            // so a right click without movement picks the drawing again in MouseUp.
            if (e.Button == System.Windows.Forms.MouseButtons.Right ||
                e.Button == System.Windows.Forms.MouseButtons.Left && ferramentaSelecionada == TipoDesenho.nenhum)
            {
                ancx = e.X;
                ancy = e.Y;
                blnMovendo = true;
                blnDireito = true;//click com o botão diretio aumenta a imagem e arrasta
                blnMostrarContextMenu = true;
                des = null;
            }
            else
            {
                //verificar o click nas retas e marca os pontos selecionados
                if (e.Button == System.Windows.Forms.MouseButtons.Left && (exibirRetaH || exibirRetaV))
                {
                    // A left click within 20 unzoomed pixels of a shown guide grabs it, and a
                    // click near both guides grabs both as 22. The return skips drawing selection,
                    // so guides take priority over drawings beneath them.
                    int prox = 20;//proximidade
                    bool sel1 = false;
                    bool sel2 = false;
                    if (exibirRetaH)
                    {
                        //reta Y
                        if (lY < retaHorizontal + prox && lY > retaHorizontal - prox)
                        {
                            pontaSelecionada = 20;
                            sel1 = true;

                        }
                    }
                    if (exibirRetaV)
                    {
                        //reta X
                        if (lX < retaVertical + prox && lX > retaVertical - prox)
                        {
                            pontaSelecionada = 21;
                            sel2 = true;

                        }

                    }
                    if (sel1 & sel2) pontaSelecionada = 22;

                    if (sel1 | sel2)
                    {
                        blnMovendo = true;
                        blnDireito = false;
                        ancx = lX;
                        ancy = lY;
                        return;
                    }

                }


                //se clicar com botão direito não foi clicado em um desenho existente com o botão esquerdo o modo livre está habilitado
                if (e.Button == System.Windows.Forms.MouseButtons.Left && modoBezier && ferramentaSelecionada == TipoDesenho.bezier ||
                    editandoBezier && e.Button == MouseButtons.Left)
                {
                    // Bezier creation or editing: each point of the current curve is tested
                    // against an 8-pixel box. iPernaBz is raised once per point tested, so on a
                    // hit it equals that point's index, and the method returns to let MouseMove
                    // drag it.
                    if (des != null && des.Pontos != null)
                    {
                        iPernaBz = -1;
                        foreach (Point p in des.Pontos)
                        {
                            int prox = 8;
                            if (lX >= p.X - prox && lX <= p.X + prox &&
                                lY >= p.Y - prox && lY <= p.Y + prox)
                            {
                                ancx = lX;
                                ancy = lY;
                                iPernaBz++;//sinaliza ponto clicado
                                picImagem.Invalidate();
                                return;//sai fora se clicar em cima de um ponto de bezier
                            }
                            iPernaBz++;
                        }
                    }
                    //não foi clicado em cima de uma perna, adiciona nova
                    if (des != null && iBezier > 0 && des.Pontos != null && !editandoBezier)
                    {
                        // A miss during creation appends a new segment ending at the click.
                        iPernaBz = -1;
                        try
                        {
                            AddPontosBezier(lX, lY);
                        }
                        catch (Exception) { }

                        picImagem.Invalidate();
                    }
                    // A miss while editing an existing curve ends editing and falls through to
                    // normal selection. In creation mode it returns, so no new drawing is started.
                    if (editandoBezier)
                    {
                        iPernaBz = -1;
                        editandoBezier = false;
                    }
                    else
                        return;//sai fora, não faz operações de add nem desenha pontos
                }

                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // With Shift, the selection list is started from the current drawing, and the
                    // drawing under the click is added or, if already listed, removed.
                    bool multiselect = (ModifierKeys & Keys.Shift) == Keys.Shift;
                    if (multiselect)
                    {
                        if (selecionados == null)
                        {
                            selecionados = new List<Desenho>();
                            selecionados.Add(des);
                        }

                        des = desenhos.selecionar(lX, lY);
                        if (!selecionados.Contains(des)) selecionados.Add(des);
                        else selecionados.Remove(des);

                    }
                    else

                    {
                        bool ctrl = (ModifierKeys & Keys.Control) == Keys.Control;
                        // When the SelecionarComControl setting is on, existing drawings are
                        // hit-tested only with Ctrl held. Without Ctrl, des stays null and the
                        // click creates a new drawing.
                        if (!Configuracoes.ativo.SelecionarComControl | ctrl)
                        {
                            // The selected drawing is moved to the end of the list for the hit
                            // test, so that it wins when drawings overlap. Afterwards
                            // it goes back to its old index, saved in UltimoDesenho, so the
                            // z-order does not change.
                            Desenho temp = null;
                            if (des != null && desenhos.Item.IndexOf(des) >= 0)
                            {
                                temp = des;
                                desenhos.UltimoDesenho = desenhos.Item.IndexOf(des);
                                desenhos.Item.Remove(des);
                                desenhos.Item.Add(des);
                            }

                            des = desenhos.selecionar(lX, lY);

                            if (temp != null)
                            {
                                desenhos.Item.Remove(temp);
                                desenhos.Item.Insert(desenhos.UltimoDesenho, temp);
                            }
                        }
                        else des = null;
                        // Clicking empty space clears the selection flag in desenhos and turns
                        // crop mode and its menu check off.
                        if (des == null)
                        {
                            desenhos.ItemSelecionado = false;
                            cortarImagemToolStripMenuItem.Checked = Corte = false;
                        }
                        else
                            desenhos.ItemSelecionado = true;

                        // Selecting an existing bezier enters edit mode, so its points can be
                        // dragged in later clicks.
                        if (des != null && des.Tipo == TipoDesenho.bezier)
                            editandoBezier = true;
                        else
                            editandoBezier = false;

                        // Clicking a drawing that is outside the current multi-selection drops
                        // that selection.
                        if (selecionados != null && !selecionados.Contains(des))
                            selecionados = null;

                    }

                    if (des != null)
                    {
                        // Snapshot taken before any drag, used by MouseUp for move detection and
                        // undo.
                        desInicial = des.clone(false);


                        if (FerramentaClicada != null)
                            FerramentaClicada(des);

                        // Takes the handle that desenhos found under the click during selecionar;
                        // 0 means the body of the drawing.
                        pontaSelecionada = desenhos.PontaSelecionada;
                        blnMovendo = true;
                        blnDireito = false;
                        ancx = lX;
                        ancy = lY;

                        // While dragging, stamps and images are drawn at half their alpha so that
                        // what lies beneath shows through. MouseUp doubles a halved alpha back. The 25
                        // floor stops a faint color from fading to near invisibility, and the 256
                        // cap in MouseUp stops the doubled value leaving the byte range.
                        if (des != null && (des.Tipo == TipoDesenho.referencia || des.Tipo == TipoDesenho.imagem))
                        {
                            Color c = Color.FromArgb(des.Cor);
                            // For example, alpha 200 becomes 100 and alfaMetade is set, while
                            // alpha 40 would give 20, so it is left as it is.
                            alfaMetade = c.A / 2 > 25;
                            if (c.A / 2 > 25) des.Cor = Color.FromArgb(c.A / 2, c.R, c.G, c.B).ToArgb();

                        }


                    }
                    else
                        if (ferramentaSelecionada == TipoDesenho.selecionar)
                    {
                        // The selection tool only records the start corner of the rubber band;
                        // MouseUp selects what it covers.
                        ancx = lX;
                        ancy = lY;

                    }
                    else
                    {
                        // Each new drawing starts a new group, which freehand segments added in
                        // MouseMove then share.
                        igrupo++;

                        // A second zero-size drawing of the same tool and colour at the exact same
                        // point is not created, for example on a quick repeated click.
                        if (desenhos.Item.Any(d => d.Tipo == ferramentaSelecionada && d.X == lX && d.Y == lY && d.X2 == lX && d.Y2 == lY && d.Cor == corAtual))
                            return;

                        des = new Desenho();
                        // Ids are the highest existing Id plus one, or 1 for an empty list, so
                        // they stay unique while drawings are only added.
                        des.Id = desenhos.Item.Count() == 0 ? 1 : desenhos.Item.Max(d => d.Id) + 1;
                        des.Tipo = ferramentaSelecionada;
                        des.Estilo = estiloAtual;
                        des.Sombra = sombraAtual;
                        des.GrupoVisivel = GrupoVisivel;


                        des.X = lX;
                        des.Y = lY;
                        des.X2 = lX;
                        des.Y2 = lY;



                        des.Grupo = igrupo.ToString();

                        des.Cor = corAtual;
                        // Measures take their colour from the list in turn. With three colours and
                        // index 2, the measure gets colour 2 and the index wraps to 0.
                        if (des.Tipo == TipoDesenho.medida && listaCores != null && listaCores.Count > 0)
                        {
                            des.Cor = listaCores.ElementAt(indexListaCores);
                            indexListaCores = listaCores.Count - 1 == indexListaCores ? 0 : indexListaCores + 1;
                        }
                        des.Espessura = espessuraAtual;
                        if (des.Tipo== TipoDesenho.texto) des.Espessura = 4; //tapa um bug na espessura do texto ao ser criado pela primeira vez.
                        // A font size of 0 falls back to 8.
                        des.TamanhoFonte = tamanhoFonteAtual == 0 ? 8 : tamanhoFonteAtual;
                        des.Tag = referenciaAtual;
                        desenhos.ItemSelecionado = true;

                        if (des.Tipo == TipoDesenho.referencia)
                        {

                            // The stamp's text is textoReferencia when that is set and not empty,
                            // otherwise the reference name itself.
                            des.Texto = (textoReferencia??"") != "" ? textoReferencia : referenciaAtual;
                            // When a PNG with the reference name exists, it is cached once per
                            // name and colour. The key is the lower-cased name followed by the
                            // colour as an integer, and the cached image opacity follows the
                            // colour's alpha, so each alpha gets its own cached copy.
                            if (File.Exists(CaminhoCarimbo + "/" + referenciaAtual + ".png"))
                            {

                                //se não existir add
                                if (!desenhos.ImagensCarimbo.ContainsKey(referenciaAtual.ToLower() + des.Cor.ToString()))
                                {
                                    using (FileStream fs = File.Open(CaminhoCarimbo + "/" + referenciaAtual + ".png", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                    {
                                        using (Image imagemCarimbo = Image.FromStream(fs))
                                        {
                                            desenhos.ImagensCarimbo.Add(referenciaAtual.ToLower() + des.Cor.ToString(), Funcoes.ChangeOpacity((Image)imagemCarimbo.Clone(), 0.0039f * Color.FromArgb(des.Cor).A));
                                            imagemCarimbo.Dispose();
                                        }

                                    }
                                }
                                // The stamp is centred on the click, using
                                // desenhoAtualLargura/Altura when they are positive and the PNG
                                // size otherwise. A click at x 100 with width 40 gives X 80 and X2
                                // 120.
                                int w = desenhoAtualLargura > 0 ? desenhoAtualLargura : desenhos.ImagensCarimbo[referenciaAtual.ToLower() + des.Cor.ToString()].Width;
                                int h = desenhoAtualAltura > 0 ? desenhoAtualAltura : desenhos.ImagensCarimbo[referenciaAtual.ToLower() + des.Cor.ToString()].Height;

                                des.X = des.X - w / 2;
                                des.X2 = des.X + w;
                                des.Y = des.Y - h / 2;
                                des.Y2 = des.Y + h;
                            }
                            else
                            {
                                // A stamp without a PNG is sized to its text, measured with the
                                // font size scaled by image DPI over screen DPI, and centred on
                                // the click.
                                if (!string.IsNullOrEmpty(des.Texto))
                                {
                                    using (var gi = Graphics.FromImage(picImagem.Image))
                                    {
                                        SizeF ss = gi.MeasureString(des.Texto, new Font(des.Fonte, (des.TamanhoFonte * (float)desenhos.getDpiImagem()) / gi.DpiX, FontStyle.Regular));
                                        des.X -= (int)ss.Width / 2;
                                        des.Y -= (int)ss.Height / 2;
                                        des.X2 = des.X + (int)ss.Width;
                                        des.Y2 = des.Y + (int)ss.Height;
                                        gi.Dispose();
                                    }

                                }
                            }

                        }
                        // Arrows with three points and measures get an empty point list. MouseUp
                        // fills it with the middle point or the label box.
                        if (des.Tipo == TipoDesenho.seta3pontos || des.Tipo == TipoDesenho.medida)
                            des.Pontos = new List<Point>();

                        // A new bezier starts with the click as its first anchor and a 10-pixel
                        // placeholder box. Setting hClique here means the first drag segment waits
                        // 200 ms.
                        if (des.Tipo == TipoDesenho.bezier)
                        {
                            des.Pontos = new List<Point>();
                            modoBezier = true;
                            iBezier = 0;
                            iPernaBz = -1;
                            des.X2 = des.X + 10;
                            des.Y2 = des.Y + 10;
                            des.Pontos.Add(new Point(lX, lY));
                            iBezier++;
                            hClique = DateTime.Now;

                        }
                        else 
                            modoBezier = false;

                        
                        // The drawing joins the list before FerramentaCriada. Drawings whose
                        // PontoInicialFinal is false are reported here at once; the others are
                        // reported by MouseUp when their end point is set.
                        desenhos.Add(des);

                        if (!des.PontoInicialFinal() && FerramentaCriada != null)
                            FerramentaCriada(des);


                        picImagem.Invalidate();
                        // Snapshot taken after creation, so MouseUp sees the dragged size as a
                        // change and records it.
                        desInicial = des.clone(false);
                    }
                }

            }

        }

        private void TORTEZAImageAnnotation_MouseMove(object sender, MouseEventArgs e)
        {
            int lX = Convert.ToInt32(e.X * 100 / zoom);
            int lY = Convert.ToInt32(e.Y * 100 / zoom);

            if (e.Button == System.Windows.Forms.MouseButtons.Right ||
                e.Button == System.Windows.Forms.MouseButtons.Left && ferramentaSelecionada == TipoDesenho.nenhum)
            {
                blnMostrarContextMenu = false;//se moveu ignora click direito

                // e.X is relative to the picture, and the picture moves with the cursor. So e.X -
                // ancx stays the drag offset, and the anchor does not need updating.
                int cx = picImagem.Left + (e.X - ancx);
                int cy = picImagem.Top + (e.Y - ancy);

                Point loc = new Point(cx, cy);

                picImagem.Location = loc;
                if (ImagemSincronizada != null)
                {
                    // Listeners receive the offset, not the new absolute location.
                    loc.X = e.X - ancx;
                    loc.Y = e.Y - ancy;
                    ImagemSincronizada(loc);
                }


                if (!repintarSempre)
                    picImagem.Invalidate();
         
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if ((modoBezier && ferramentaSelecionada == TipoDesenho.bezier) || editandoBezier)
                {
                    // A held bezier point follows the mouse. Point is a struct, so the changed
                    // copy must be written back into the list by removing and inserting it.
                    if (iPernaBz >= 0)
                    {
                        Point t = des.Pontos[iPernaBz];
                        t.X = lX;
                        t.Y = lY;

                        ancx = lX;
                        ancy = lY;


                        //substitui o ponto antigo (atualmente movido) no index da lista pelo novo
                        try
                        {
                            des.Pontos.RemoveAt(iPernaBz);
                            des.Pontos.Insert(iPernaBz, t);
                        }
                        catch (Exception) { }
                    }
                    else
                        if (DateTime.Now.Subtract(hClique).TotalMilliseconds > 200 && !editandoBezier)
                    {
                        // While creating a bezier, dragging with no point held appends a segment
                        // at most every 200 ms, so the curve follows the mouse in coarse steps.
                        AddPontosBezier(lX, lY);
                        hClique = DateTime.Now;

                    }
                    else
                                if (DateTime.Now.Subtract(hClique).Milliseconds > 200 && !editandoBezier)
                    {
                        if (des.Pontos.Count > 3) //perna da direita
                        {
                            des.Pontos.Remove(des.Pontos[des.Pontos.Count - 1]);
                            des.Pontos.Remove(des.Pontos[des.Pontos.Count - 1]);
                            des.Pontos.Remove(des.Pontos[des.Pontos.Count - 1]);
                            AddPontosBezier(lX, lY);
                        }
                    }
                    picImagem.Invalidate();

                }
                else if (ferramentaSelecionada == TipoDesenho.selecionar && selecionados==null)
                {
                    // With the selection tool and no multi-selection, a drag only repaints;
                    // MouseUp does the selecting.
                    picImagem.Invalidate();
                }
                else
                    if (blnMovendo)
                {
                    // Any drag hides the context menu and stops MouseUp from opening it.
                    blnMostrarContextMenu = false;
                    contextMenuStrip1.Hide();

                    // Grabbed guides move by the mouse delta, and the delta is measured from the
                    // anchor that is updated at the end of this pass.
                    if (pontaSelecionada == 20 || pontaSelecionada == 22)
                        retaHorizontal = retaHorizontal + (lY - ancy);

                    if (pontaSelecionada == 21 || pontaSelecionada == 22)
                        retaVertical = retaVertical + (lX - ancx);


                        // Mouse position that becomes the new anchor. Grid snapping may round it,
                        // so later deltas are measured from the snapped point.
                        int newx = lX;
                        int newy = lY;
                        if (selecionados == null)
                        {

                            if (des != null)
                            {
                                // The middle point of a three-point arrow moves with a
                                // whole-drawing drag, or alone when its own handle 10 is grabbed.
                                if (des.Pontos != null && des.Pontos.Count > 0 && des.Tipo == TipoDesenho.seta3pontos && (pontaSelecionada == 10 || pontaSelecionada == 0))
                                {
                                    Point t = des.Pontos[0];
                                    t.X += lX - ancx;
                                    t.Y += lY - ancy;

                                    try
                                    {
                                        des.Pontos.RemoveAt(0);
                                        des.Pontos.Insert(0, t);
                                    }
                                    catch (Exception) { }

                                }
                                // Both label box points of a measure move together on a whole drag
                                // or on handle 11. The code reads indexes 0 and 1, so the label
                                // points must already exist.
                                if (des.Pontos != null && des.Pontos.Count > 0 && des.Tipo == TipoDesenho.medida && (pontaSelecionada == 11 || pontaSelecionada == 0))
                                {
                                    Point t = des.Pontos[0];
                                    t.X += lX - ancx;
                                    t.Y += lY - ancy;

                                    Point t1 = des.Pontos[1];
                                    t1.X += lX - ancx;
                                    t1.Y += lY - ancy;

                                    try
                                    {
                                        des.Pontos.Clear();
                                        des.Pontos.Add(t);
                                        des.Pontos.Add(t1);
                                    }
                                    catch (Exception) { }

                                }



                                int X = des.X + (lX - ancx);
                                int Y = des.Y + (lY - ancy);

                                int X2 = des.X2 + (lX - ancx);
                                int Y2 = des.Y2 + (lY - ancy);

                                // With the grid shown, the mouse and the drawing's top-left corner
                                // snap to grid multiples, and the size is kept. With an 8-pixel
                                // grid, X 13, anchor 16 and mouse 21: the mouse snaps to 24, X
                                // becomes round(21 / 8) * 8 = 24, and X2 becomes 24 plus the
                                // width.
                                if (exibirQuadro)
                                {
                                    int tamQuadro = Convert.ToInt32(tamanhoQuadro * 96 / 25.4);

                                    if (!xPress)
                                    {
                                        newx = Convert.ToInt32((double)newx / tamQuadro) * tamQuadro;

                                        X = Convert.ToInt32((des.X + (newx - ancx)) / (double)tamQuadro) * tamQuadro;
                                        X2 = X + des.X2 - des.X;
                                    }

                                    if (!zPress)
                                    {
                                        newy = Convert.ToInt32((double)newy / tamQuadro) * tamQuadro;
                                        Y = Convert.ToInt32((des.Y + (newy - ancy)) / (double)tamQuadro) * tamQuadro;
                                        Y2 = Y + des.Y2 - des.Y;
                                    }

                                }


                                // Axis locks: X held keeps the vertical position, and Z held keeps
                                // the horizontal position.
                                if (xPress)
                                {
                                    Y = des.Y;
                                    Y2 = des.Y2;
                                }

                                if (zPress)
                                {
                                    X = des.X;
                                    X2 = des.X2;
                                }

                                // An anatomical point moves its origin directly, whatever handle
                                // was reported.
                                if (des.Tipo == TipoDesenho.pontoAnatomico)
                                {
                                    des.X = X;
                                    des.Y = Y;
                                }

                                // Handles cannot resize a stamp that has no PNG file, and the
                                // method returns before any corner changes.
                                if (pontaSelecionada != 0 && des.Tipo == TipoDesenho.referencia)
                                    if (!File.Exists(CaminhoCarimbo + "/" + des.Tag + ".png"))
                                        return;

                                // Handle map: 0 moves every edge, 1 moves the top-left, 2 the
                                // top-right, 3 the bottom-left and 4 the bottom-right, each taking
                                // the matching X/X2 and Y/Y2.
                                if (pontaSelecionada == 0 || pontaSelecionada == 1 || pontaSelecionada == 3) des.X = X;
                                if (pontaSelecionada == 0 || pontaSelecionada == 1 || pontaSelecionada == 2) des.Y = Y;
                                if (pontaSelecionada == 0 || pontaSelecionada == 2 || pontaSelecionada == 4) des.X2 = X2;
                                if (pontaSelecionada == 0 || pontaSelecionada == 4 || pontaSelecionada == 3) des.Y2 = Y2;
                                // Rotation follows horizontal movement: dragging 10 pixels left
                                // adds 10 to Giro.
                                if (pontaSelecionada == 5) des.Giro = des.Giro + (ancx - lX);

                                // Dragging any crop handle turns cropping on for this drawing, and
                                // the matching crop edges move by the mouse delta.
                                if (!des.Cortar && (pontaSelecionada == 31 || pontaSelecionada == 32 || pontaSelecionada == 33 || pontaSelecionada == 34))
                                    des.Cortar = true;

                                if (pontaSelecionada == 31 || pontaSelecionada == 33) des.CorteX = des.CorteX + (newx - ancx);
                                if (pontaSelecionada == 31 || pontaSelecionada == 32) des.CorteY = des.CorteY + (newy - ancy);
                                if (pontaSelecionada == 32 || pontaSelecionada == 34) des.CorteX2 = des.CorteX2 + (newx - ancx);
                                if (pontaSelecionada == 34 || pontaSelecionada == 33) des.CorteY2 = des.CorteY2 + (newy - ancy);


                                // Outside crop mode, a drawing that already has a crop rectangle
                                // carries it along with the same edge moves, so the crop stays
                                // fixed on the content.
                                if (!Corte)
                                    if (des.CorteX2 != 0 || des.CorteY2 != 0)
                                    {
                                        if (pontaSelecionada == 0 || pontaSelecionada == 1 || pontaSelecionada == 3) des.CorteX = des.CorteX + (newx - ancx);
                                        if (pontaSelecionada == 0 || pontaSelecionada == 1 || pontaSelecionada == 2) des.CorteY = des.CorteY + (newy - ancy);
                                        if (pontaSelecionada == 0 || pontaSelecionada == 2 || pontaSelecionada == 4) des.CorteX2 = des.CorteX2 + (newx - ancx);
                                        if (pontaSelecionada == 0 || pontaSelecionada == 4 || pontaSelecionada == 3) des.CorteY2 = des.CorteY2 + (newy - ancy);
                                    }

                            }
                        }
                        else//multiplos selecionados
                        {
                            // Every drawing in a multi-selection gets the same delta by handle,
                            // with no grid snapping or axis locks.
                            foreach (Desenho d in selecionados)
                            {
                                if (d != null)
                                {
                                    if (pontaSelecionada == 0 || pontaSelecionada == 1 || pontaSelecionada == 3) d.X = d.X + (lX - ancx);
                                    if (pontaSelecionada == 0 || pontaSelecionada == 1 || pontaSelecionada == 2) d.Y = d.Y + (lY - ancy);
                                    if (pontaSelecionada == 0 || pontaSelecionada == 2 || pontaSelecionada == 4) d.X2 = d.X2 + (lX - ancx);
                                    if (pontaSelecionada == 0 || pontaSelecionada == 4 || pontaSelecionada == 3) d.Y2 = d.Y2 + (lY - ancy);
                                }
                            }
                        }


                        // The anchor moves to the point just used, so each pass applies only the
                        // movement since the last one.
                        ancx = newx;
                        ancy = newy;

                        picImagem.Invalidate();

                }
                else if (des != null && !des.PontoInicialFinal())
                {
                    // Freehand tools add a new point drawing for each move. No point is added when
                    // an existing drawing of the same tool, colour and visible group lies closer
                    // than the current thickness, which keeps strokes from piling points on one
                    // spot.
                    if (desenhos.Item.Any(d => d.GrupoVisivel == GrupoVisivel && d.Tipo == ferramentaSelecionada && Calculos.CalcMedida(lX, lY, d.X, d.Y) < espessuraAtual && d.Cor == corAtual))
                        return;

                    des = new Desenho();
                    des.Id = desenhos.Item.Count() == 0 ? 1 : desenhos.Item.Max(d => d.Id) + 1;
                    des.Tipo = ferramentaSelecionada;
                    des.Estilo = estiloAtual;
                    des.Sombra = sombraAtual;
                    des.GrupoVisivel = GrupoVisivel;


                    des.X = lX;
                    des.Y = lY;

                    des.Grupo = igrupo.ToString();
                    des.Cor = corAtual;
                    des.Espessura = espessuraAtual;
                    // The new segment copies the Tag of the last drawing in the list and shares
                    // the current group, so the stroke paints and deletes as one.
                    des.Tag = desenhos.Item[desenhos.Count - 1].Tag;
                  
                    desenhos.Add(des);

                    picImagem.Invalidate();
                }

                else
                {
                    // Other tools stretch the end point to the mouse. A stamp whose PNG is missing
                    // stops here, and a stamp already backed by a cached PNG keeps its size.
                    if (des != null)
                    {
                        if (des.Tipo==TipoDesenho.referencia)
                            if (!File.Exists(CaminhoCarimbo + "/" + des.Tag + ".png"))
                                return;
        
                        if (des.Texto == null || des.Tag == null || !desenhos.ImagensCarimbo.ContainsKey(des.Tag.ToLower() + des.Cor.ToString()))
                        {
                            des.X2 = lX;
                            des.Y2 = lY;
                        }
                    }
                    picImagem.Invalidate();
                }


            }
        }

        private void TORTEZAImageAnnotation_MouseUp(object sender, MouseEventArgs e)
        {
            int lX = Convert.ToInt32(e.X * 100 / zoom);
            int lY = Convert.ToInt32(e.Y * 100 / zoom);

            // Only a left button release updates the last clicked point exposed to the host.
            if (e.Button == MouseButtons.Left)
                ultimoPontoClicado = new Point(lX, lY);

            // A right click with no drag picks the drawing under the cursor with extra flags to
            // selecionar, then shows the context menu there. Editar is visible only for a
            // subreport.
            if (blnMostrarContextMenu && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                des = desenhos.selecionar(lX, lY, true, true);//ignoraCor , considera ultimo criado
                blnMovendo = false;
                blnDireito = false;
                editarToolStripMenuItem.Visible = (des != null && des.Tipo == TipoDesenho.subrelatorio);

                contextMenuStrip1.Show(picImagem, e.X, e.Y);
            }
            else
                
                if (ferramentaSelecionada == TipoDesenho.selecionar && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The rubber band is normalised by swapping, so a drag from (100,80) to (20,30)
                // covers (20,30)-(100,80). A drawing is selected when its box touches the band,
                // and the second test also covers boxes fully inside.
                int cax = ancx;
                int cay = ancy;

                if (cax > lX)
                {
                    ancx = lX;
                    lX = cax;

                }

                if (cay > lY)
                {
                    ancy = lY;
                    lY = cay;

                }


                selecionados = new List<Desenho>();
                foreach (Desenho d in desenhos.Item)
                {
                    if (d.X >= ancx && d.Y >= ancy && d.X2 <= lX && d.Y2 <= lY)
                    {
                        selecionados.Add(d);
                    }
                    else
                        if (d.X2 >= ancx && d.Y2 >= ancy && d.X <= lX && d.Y <= lY)
                    {
                        selecionados.Add(d);
                    }

                }
                // A drawing edited before the band was drawn still has its change recorded for
                // undo.
                if (des != null && !des.Igual(desInicial)) desenhos.setAcaoDesenho("modificou", desInicial);
                picImagem.Invalidate();

            }
            else if (blnMovendo) //move a imagem
            {
                // Release after a drawing drag, a guide drag or a pan.
                blnMovendo = false;
                blnDireito = false;
                // Whole-drawing drags are reported only when someone listens to SoltaMouse. An
                // event fires only if the new centre left the old box: a 100-pixel box moved by 30
                // keeps its centre inside and sends nothing, while a move of 120 sends it.
                if (e.Button == MouseButtons.Left && pontaSelecionada == 0 && SoltaMouse != null)
                {

                    if (des != null)
                    {

                        if (FerramentaClicada != null)
                            FerramentaClicada(des);


                        if (des.X != desInicial.X || des.Y != desInicial.Y || des.X2 != desInicial.X2 || des.Y2 != desInicial.Y2)
                        {

                            int x1 = (des.X + des.X2) / 2;
                            int y1 = (des.Y + des.Y2) / 2;

                            //não foi clicado em cima de um objeto mas dentro do desenho original pintou também
                            if (!(x1 > desInicial.X && x1 < desInicial.X2 && y1 > desInicial.Y && y1 < desInicial.Y2))
                                SoltaMouse(des, false);
                        }
                        else
                        {
                            // A drawing that did not move gets its halved alpha doubled back, and
                            // any other change is recorded. The early return skips the full
                            // repaint below.
                            var c = Color.FromArgb(des.Cor);
                            if (alfaMetade && c.A * 2 < 256) des.Cor = Color.FromArgb(c.A * 2, c.R, c.G, c.B).ToArgb();
                            alfaMetade = false;
                            if (!des.Igual(desInicial)) desenhos.setAcaoDesenho("modificou", desInicial);
                            picImagem.Invalidate();
                            return;
                        }
                    }

                }
                if (des != null && (des.Tipo == TipoDesenho.referencia || des.Tipo == TipoDesenho.imagem))
                {
                    Color c = Color.FromArgb(des.Cor);
                    if (alfaMetade && c.A * 2 < 256) des.Cor = Color.FromArgb(c.A * 2, c.R, c.G, c.B).ToArgb();
                    alfaMetade = false;

                }

                // A left release rebuilds the picture with every drawing baked in, since the quick
                // paint path only drew over the screen.
                if (e.Button == MouseButtons.Left)
                {
                    pintarTodosDesenhos = true;
                    picImagem.Invalidate();
                }


                // Any change since MouseDown becomes a "modificou" undo step holding the earlier
                // copy.
                if (desInicial != null && des != null)
                    if (!des.Igual(desInicial)) 
                        desenhos.setAcaoDesenho("modificou", desInicial);

                LimpaMemoria();

            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right ||
                e.Button == System.Windows.Forms.MouseButtons.Left && ferramentaSelecionada == TipoDesenho.nenhum)
            {

                // End of a pan, or a click with tool nenhum, where the finishing logic below is
                // not used.
                if (des != null)
                    if (!des.Igual(desInicial)) desenhos.setAcaoDesenho("modificou", desInicial);

                picImagem.Invalidate();
            }

            else
            {
                //finaliza o desenho
                if (des != null && e.Button == MouseButtons.Left && des.PontoInicialFinal())
                {
                    // Finishing a drawing with an end point. Stamps backed by a cached PNG skip
                    // the geometry fixes below and go straight to FerramentaCriada.
                    if (des.Texto == null || (desenhos.Count > 0 && !desenhos.ImagensCarimbo.ContainsKey(des.Tag.ToLower() + des.Cor.ToString())))
                    {
                        // Text, box and circle drawn right-to-left or bottom-to-top get their
                        // corners swapped, so X ≤ X2 and Y ≤ Y2.
                        if (des.Tipo == TipoDesenho.texto || des.Tipo == TipoDesenho.quadro || des.Tipo == TipoDesenho.circulo)
                        {
                            if (des.X2 < des.X) //menor de lado em relacão ao inicial
                            {
                                int aux = des.X;
                                des.X = des.X2;
                                des.X2 = aux;
                            }

                            if (des.Y2 < des.Y)
                            {
                                int aux = des.Y;
                                des.Y = des.Y2;
                                des.Y2 = aux;
                            }
                        }
                        // A click with no drag leaves a zero-size drawing, which is removed again
                        // with no event.
                        if (des.X == des.X2 && des.Y == des.Y2)
                        {
                            desenhos.Item.Remove(des);
                            des = null;
                            picImagem.Invalidate();
                            return;
                        }


                        // The hidden combo is laid over the new text box in screen coordinates,
                        // with the font scaled by zoom and image DPI, and given focus for typing.
                        if (des.Tipo == TipoDesenho.texto)
                        {
                            int ix = Convert.ToInt32(des.X * zoom / 100);
                            int iy = Convert.ToInt32(des.Y * zoom / 100);
                            int ix2 = Convert.ToInt32(des.X2 * zoom / 100);
                            int iy2 = Convert.ToInt32(des.Y2 * zoom / 100);
                            float tf = (des.TamanhoFonte * zoom / 100);
                            FontStyle ft = FontStyle.Regular;

                            if (des.Negrito) ft |= FontStyle.Bold;
                            if (des.Sublinhado) ft |= FontStyle.Underline;
                            if (des.Italico) ft |= FontStyle.Italic;

                            txtEntradaTexto.Text = "";
                            txtEntradaTexto.Top = iy + picImagem.Top;
                            txtEntradaTexto.Left = ix + picImagem.Left;
                            txtEntradaTexto.Width = Math.Abs(ix2 - ix);
                            txtEntradaTexto.Height = Math.Abs(iy2 - iy);
                            txtEntradaTexto.Font = new Font(des.Fonte, (tf * (float)desenhos.getDpiImagem()) / 96 - 2, ft);

                            txtEntradaTexto.Visible = true;
                            txtEntradaTexto.Focus();
                        }

                        // The middle point of a three-point arrow starts at the midpoint of its
                        // two ends.
                        if (des.Tipo == TipoDesenho.seta3pontos)
                        {
                            des.Pontos.Add(new Point((des.X2 + des.X) / 2, (des.Y2 + des.Y) / 2));
                        }

                        if (des.Tipo == TipoDesenho.medida)
                        {
                            //se existir medida salva ponto do texto
                            using (Graphics gm = Graphics.FromImage(picImagem.Image))
                            {
                                // The label box of a measure is placed from the start point. It
                                // sits espTexto pixels along the line's angle plus k, and h flips
                                // the side when the line runs left or straight up or down. Two
                                // points are stored: the label's top-left, shifted back by its
                                // measured size, and its bottom-right.
                                float sizeDes = tamanhoFonteAtual == 0 ? 12 : tamanhoFonteAtual; //para textos verticais
                                SizeF s = gm.MeasureString(des.Texto, new Font(des.Fonte, (float)desenhos.getDpiImagem() / sizeDes, FontStyle.Regular));
                                double espTexto = 14 * (float)desenhos.getDpiImagem() / gm.DpiX;
                                double k = 3.14;
                                double ang = Calculos.angRadiano2(des.X, des.Y, des.X2, des.Y2);
                                double px, py;
                                int h = 1;
                                if (des.X2 <= des.X) { h = -1; }
                                if (des.X2 == des.X && des.Y2 < des.Y) { h = -1; }
                                if (des.X2 == des.X && des.Y2 > des.Y) { h = -1; }

                                px = des.X + Math.Cos(ang + k) * espTexto * h;
                                py = des.Y + Math.Sin(ang + k) * espTexto * h;
                                double di = 2;
                                if(des.X2 < des.X) di = 2.3;

                                des.Pontos.Add(new Point((int)(px - s.Width / di), (int)(py - s.Height / 2)));

                                if(des.Pontos.Count>0) des.Pontos.Add(new Point(des.Pontos[0].X + (int)s.Width, des.Pontos[0].Y +(int)s.Height));
                                gm.Dispose();
                            }


                        }

                    }

                    // Drawings whose end point is set by dragging are reported as created here.
                    if (FerramentaCriada != null)
                        FerramentaCriada(des);
                }
                if (des != null && desInicial != null)
                {
                    // Arrow types are left out of the undo history here. A measure is recorded as
                    // "adicionou" so an undo removes it; the rest are recorded as "modificou".
                    if (!des.Igual(desInicial) && !des.Tipo.ToString().Contains("seta"))
                    {
                        string acao = des.Tipo == TipoDesenho.medida ? "adicionou" : "modificou";
                        desenhos.setAcaoDesenho(acao, desInicial);
                    }

                }

                // The release is reported as a creation unless a bezier is still being built or
                // edited.
                if (SoltaMouse != null && !editandoBezier && !modoBezier)
                    SoltaMouse(des, true);

         
                pintarTodosDesenhos = true;
                picImagem.Invalidate();
                LimpaMemoria();

            }
        }




        #endregion

        #region desenho
        /// <summary>
        /// Cria um novo desenho baseado no atual (sem esperar salvar) para casos de inclusão de desenhos.
        /// </summary>
        public void NovoBaseadoNeste()
        {
            // Removes every drawing except subreports. It walks backwards so RemoveAt does not
            // shift indexes not yet visited.
            for (int f = desenhos.Count - 1; f >= 0; f--)
            {
                if (desenhos.Item[f].Tipo == TipoDesenho.subrelatorio) continue;
                desenhos.Item.RemoveAt(f);
            }
        }


        private void LimpaMemoria()
        {
            // Forces a collection so the bitmaps replaced by zooming and repainting are freed
            // promptly. In repintarSempre mode it invalidates instead.
            if (!repintarSempre)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            else
                picImagem.Invalidate();
        }

        private void TORTEZAImageAnnotation_Paint(object sender, PaintEventArgs e)
        {
            // Paints on the picture box surface. The guides are drawn first in zoomed coordinates,
            // so the drawings appear over them.
            if (picImagem.Image == null) return;

            if (exibirRetaH)
                e.Graphics.DrawLine(new Pen(Color.Blue, 1), new Point(0, Convert.ToInt32(retaHorizontal * zoom / 100)), new Point(picImagem.Image.Width, Convert.ToInt32(retaHorizontal * zoom / 100)));

            if (exibirRetaV)
                e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(Convert.ToInt32(retaVertical * zoom / 100), 0), new Point(Convert.ToInt32(retaVertical * zoom / 100), picImagem.Image.Height));

            // A disabled control is greyed with a half-transparent overlay and shows a centred
            // prompt.
            if (!Enabled)
            {
                var b = new SolidBrush(Color.FromArgb(128, Color.LightGray));
                e.Graphics.FillRectangle(b, 0, 0, picImagem.Width, picImagem.Height);
                var f = new Font("Arial", 26, FontStyle.Bold);
                string s = "Selecione uma Região/Dente!";
                SizeF size = e.Graphics.MeasureString(s, f);
                e.Graphics.DrawString(s, f, Brushes.Yellow, (picImagem.Width - size.Width) / 2, (this.Height / 2) - picImagem.Top);
            }

            // Nothing more is painted while panning, which keeps the drag light.
            if (blnMovendo && blnDireito) return; //se estiver usando o direito para arrastar a imagem não repinta
            if (exibirDesenhos)
            {
                if (repintarSempre)
                {
                    desenhos.Desenhar(e.Graphics);
                }
                else
                {
                    if (bufferImage != null)
                    {
                        // Full redraw: a fresh clone of the background replaces the picture's
                        // image, and all drawings are drawn into it, so they persist until the
                        // next full redraw.
                        if (pintarTodosDesenhos)
                        {
                            picImagem.Image = (Image)bufferImage.Clone();
                            Graphics g = System.Drawing.Graphics.FromImage(picImagem.Image);
                            desenhos.Desenhar(g);
                            g.Dispose();
                            pintarTodosDesenhos = false;
                        }
                        else
                        {
                            // Quick path: only the current drawing, or the group of the last
                            // drawing in the list when nothing or a freehand stroke is current, is
                            // drawn on the screen over the image baked earlier.
                            if (des == null || des.Tipo==TipoDesenho.pincel) desenhos.Desenhar(e.Graphics,0,0,desenhos.Item.Where(p => p.Grupo == desenhos.Item[desenhos.Item.Count-1].Grupo).ToList(), 0);
                            else desenhos.Desenhar(e.Graphics, 0, 0, desenhos.Item.Where(p => p == des).ToList(),0);

                        }
                    }
                }

                //destaque
                if (!blnMovendo || (des!=null && (des.Tipo == TipoDesenho.imagem || des.Tipo==TipoDesenho.texto)))
                {
                    // Highlights the current drawing, found again by Id, or every drawing of a
                    // multi-selection. A measure is highlighted only once its label points exist.
                    if (selecionados == null)
                    {
                        if (des != null)
                        {
                            if (des.Tipo != TipoDesenho.medida || (des.Tipo == TipoDesenho.medida && des.Pontos != null && des.Pontos.Count > 0))
                            {
                                Desenho d = desenhos.Item.FirstOrDefault(d1 => d1.Id == des.Id);
                                if (d != null) desenhos.Destacar(e.Graphics, d);


                            }

                        }
                    }
                    else
                    {
                        foreach (Desenho d in selecionados)
                        {
                            desenhos.Destacar(e.Graphics, d);
                        }
                    }



                }



                // Bezier points are drawn as green dots. For a held point, i rounds its index down
                // to a multiple of three, the start of its segment, and the two control arms of
                // that segment are drawn. Held index 5 gives i = 3, with arms 3→4 and 5→6.
                if (des != null && des.Pontos != null && (ferramentaSelecionada == TipoDesenho.bezier || editandoBezier))
                {
                    foreach (Point p in des.Pontos)
                    {

                        int diametro = Convert.ToInt32(6.5 * zoom / 100);
                        e.Graphics.FillEllipse(Brushes.LawnGreen, Convert.ToInt32((p.X - 4) * zoom / 100), Convert.ToInt32((p.Y - 4) * zoom / 100), diametro, diametro);
                    }

                    if (iPernaBz >= 0)
                    {
                        int i = iPernaBz / 3 * 3;
                        if (i >= 0 && i <= des.Pontos.Count - 3)
                        {
                            try
                            {
                                Point p1 = new Point(Convert.ToInt32(des.Pontos[i].X * zoom / 100), Convert.ToInt32(des.Pontos[i].Y * zoom / 100));
                                Point p2 = new Point(Convert.ToInt32(des.Pontos[i + 1].X * zoom / 100), Convert.ToInt32(des.Pontos[i + 1].Y * zoom / 100));
                                e.Graphics.DrawLine(new Pen(Brushes.HotPink, 2), p1, p2);

                                p1 = new Point(Convert.ToInt32(des.Pontos[i + 2].X * zoom / 100), Convert.ToInt32(des.Pontos[i + 2].Y * zoom / 100));
                                p2 = new Point(Convert.ToInt32(des.Pontos[i + 3].X * zoom / 100), Convert.ToInt32(des.Pontos[i + 3].Y * zoom / 100));
                                e.Graphics.DrawLine(new Pen(Brushes.HotPink, 2), p1, p2);
                            }
                            catch (Exception) { }

                        }

                    }

                }

            }
        }


        #endregion

        private void txtEntradaTexto_Leave(object sender, EventArgs e)
        {
            // Empty text leaves the drawing as it was and just hides the editor. Changed text
            // resizes the box to the measured text plus 4 by 2 pixels before storing it.
            if (des != null && (txtEntradaTexto.Text ?? "") != "")
            {
                if (des.Texto != txtEntradaTexto.Text)
                {
                    using (var g = Graphics.FromImage(getImagem()))
                    {

                        SizeF s = g.MeasureString(txtEntradaTexto.Text, new Font(des.Fonte, (des.TamanhoFonte * (float)desenhos.getDpiImagem()) / g.DpiX, FontStyle.Regular));
                        des.X2 = des.X + (int)s.Width+4;      //reajusta o tamanho do quadro //mais 4 é para ficar reto com a edição
                        des.Y2 = des.Y + (int)s.Height+2;

                        g.Dispose();
                    }

                }
                des.Texto = txtEntradaTexto.Text;
                Repintar();

            }
            txtEntradaTexto.Visible = false;
        }

        /// <summary>
        /// This setter, and the three that follow, store the value and pass it on to the drawing
        /// collection.
        /// </summary>
        public void setprefixoImagemAtendimento(string prefixoImagemAtendimento)
        {
            this.prefixoImagemAtendimento = prefixoImagemAtendimento;
            desenhos.PrefixoImagemAtendimento = prefixoImagemAtendimento;
        }

        public void setSufixoPagina(string sufix)
        {
            sufixoPagina = sufix;
            desenhos.SufixoPagina = sufix;
        }

        public void setprefixoTORTEZA(string prefixoTORTEZA)
        {
            this.prefixoTORTEZA = prefixoTORTEZA;
            desenhos.PrefixoTORTEZA = prefixoTORTEZA;
        }

        public void setPastaTema(string pastaTema)
        {
            this.pastaTema = pastaTema;
            //atualiza o temas se já houver nas variaveis
            desenhos.CaminhoTema = pastaTema;
        }


        /// <summary>
        /// Retorna o desenho atual, caso o usuário queira alguma informação do mesmo
        /// </summary>
        public Desenho DesenhoSelecionado
        {
            get { return des; }
            set { des = value; }
        }
        /// <summary>
        /// Retorna a lista de todos os desenhos que estão sendo exibidos no momento.
        /// </summary>
        /// <returns></returns>
        public List<Desenho> getDesenhos()
        {
            return desenhos.Item;
        }

        /// <summary>
        /// Substitui os desenhos carregados
        /// </summary>
        public void setDesenhos(List<Desenho> valor)
        {
            // The given list becomes the drawing list itself. The object combo is rebuilt, and the
            // group counter moves past the highest numeric group, or falls to 0 when the list is
            // empty or a group is not numeric.
            desenhos.LimparEspelhar();
            pintarTodosDesenhos = true;
            desenhos.Item = valor;
            picImagem.Invalidate();
            cmbObjetos.Items.Clear();
            foreach (Desenho d in valor)
                cmbObjetos.Items.Add(d);
            try
            {
                if (valor.Count > 0)
                {
                    igrupo = valor.Max(p => Convert.ToInt32(p.Grupo));
                    igrupo++;
                }
                else
                    igrupo = 0;
            }
            catch (Exception)
            {
                igrupo = 0;

            }
            LimpaMemoria();
        }

        private void propriedadesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MostraPropriedades();
        }

        public void MostraPropriedades()
        {
            // Opens the properties form without blocking, passing the DICOM data when present,
            // then raises Propriedades for the selected drawing.
            frmPropriedades f = new frmPropriedades();
            if (desenhos.dicomInfo != null)
                f.setDicomInfo(desenhos.dicomInfo);
            
            f.setaDesenho(des, this);
            f.StartPosition = FormStartPosition.CenterScreen;
            f.Show(this);

            if (DesenhoSelecionado != null && Propriedades != null)
                Propriedades(des);

        }

        /// <summary>
        /// Exclui o desenho atual caso haja algum selecionado
        /// </summary>
        public void Excluir()
        {
            if (des == null) return;

            // Deleting a freehand segment removes its whole stroke, that is every drawing with the
            // same group and colour, and returns without an undo entry.
            if (des.Tipo == TipoDesenho.pincel)
            {
                ExcluirGrupo();
                if (FerramentaRemovida != null) FerramentaRemovida(des);

                pintarTodosDesenhos = true;
                picImagem.Invalidate();
                LimpaMemoria();
                return;
            }

            // Without a multi-selection, every drawing sharing the current Id is removed;
            // otherwise every selected drawing is removed and the selection list is emptied.
            if (selecionados == null)
            {
                desenhos.Item.RemoveAll(d => d.Id == des.Id);
            }
            else
            {
                while (selecionados.Count > 0)
                {
                    Desenho d = selecionados[0];
                    desenhos.Item.Remove(d);
                    selecionados.Remove(d);
                }
            }

            // Only the current drawing goes into the undo history and into FerramentaRemovida.
            if (des != null) desenhos.setAcaoDesenho("removeu",des);
            if (FerramentaRemovida != null) FerramentaRemovida(des);

            des = null;
            blnMovendo = false;

            pintarTodosDesenhos = true;
            picImagem.Invalidate();
            LimpaMemoria();

        }

        public void ExcluirGrupo()
        {
            if (des == null) return;
            // Removes every drawing that has both the group and the colour of the current one.
            desenhos.Item.RemoveAll(p => p.Grupo == des.Grupo && p.Cor == des.Cor);
            des = null;
            blnMovendo = false;
            picImagem.Invalidate();
        }
        private void excluirToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Excluir();
        }

        private void txtEntradaTexto_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the typed text the same way as leaving the editor.
            if (e.KeyChar == '\r')
            {
                txtEntradaTexto_Leave(null, null);
            }
        }

        private void copiarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copiar();
        }

        public void copiar()
        {
            // A single drawing goes to the clipboard under the "Desenho" format, and a
            // multi-selection goes as a list under "Desenhos". colar reads them back in the
            // opposite order.
            if (selecionados == null)
            {
                if (des == null) return;
                copia = des.clone(false);
                Clipboard.SetData("Desenho", copia);
            }
            else
            {
                Clipboard.SetData("Desenhos", selecionados);

            }
         
        }

        /// <summary>
        /// Faz o ctrl+v (cola o desenho copiado)
        /// </summary>
        public void colar()
        {
            // A pasted list replaces the selection. Each clone is moved 30 pixels right, and all
            // of them share one new group.
            selecionados = (List<Desenho>)Clipboard.GetData("Desenhos");
            if (selecionados != null)
            {
                

                foreach (Desenho d in selecionados)
                {
                    copia = d.clone(false);
                    copia.X += 30;
                    copia.X2 += 30;
                    copia.Grupo = igrupo.ToString();
                    desenhos.Add(copia);

                }
            }
            else
            {
                copia = (Desenho)Clipboard.GetData("Desenho");
                if (copia == null) return;
                copia.X += 30;
                copia.X2 += 30;
                copia.Grupo = igrupo.ToString();
                desenhos.Add(copia);
                // The pasted object stays in the list, and copia becomes a separate clone of it.
                copia = copia.clone(false);
            }
            igrupo++;

            Repintar();

        }


        private void colarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            colar();
        }

        /// <summary>
        /// Controle de zoom
        /// </summary>
        public float Zoom
        {
            get { return zoom; }
            set
            {
               
                // Values of 1 to 800 that differ from the current zoom are accepted, and
                // magnificacao is added to them. Setting 150 with magnificacao 10 stores 160.
                if (zoom != value && value >= 1 && value <= 800) //se for diferente
                {

                    zoom = value + magnificacao;
                    desenhos.Zoom = zoom;

                    if (picImagem.Image != null && imgOriginal != null)
                    {

                        if ((CaminhoImagem ?? "") == "")
                        {
                            // For a blank page, the zoom source is rebuilt at page size, and the
                            // grid is redrawn at the new zoom.
                            imgOriginal = new Bitmap(RelatorioLargura, RelatorioAltura);
                            AtualizaQuadro();
                        }



                        Size size = new Size();
                        size.Height = Convert.ToInt32(imgOriginal.Size.Height * zoom / 100);
                        size.Width = Convert.ToInt32(imgOriginal.Size.Width * zoom / 100);
                        // The picture moves by half its size change so it stays centred. Growing
                        // from 400 to 600 pixels wide moves it 100 pixels left.
                        Point loc = new Point(picImagem.Left, picImagem.Top);    //atualiza localização da imagem para nao perder a centralizaçã em relação ao zoom
                        loc.X = loc.X - (size.Width - picImagem.Width) / 2;
                        loc.Y = loc.Y - (size.Height - picImagem.Height) / 2;


                        // The background buffer is rebuilt at the new size, and the synchronous
                        // Refresh bakes the drawings into it before the picture moves.
                        bufferImage = Funcoes.redimencionarImagem((Image)imgOriginal.Clone(), size);

                        pintarTodosDesenhos = true;


                        picImagem.Refresh();

                        picImagem.Location = loc;
                    }

                }
            }
        }

        public void salvaThumb(string arquivo)
        {
            // Fills the whole picture with the current colour, draws every drawing and saves a
            // one-tenth JPEG thumbnail. It then replaces the picture with a blank bitmap, so the
            // view must be rebuilt afterwards.
            var g = Graphics.FromImage(picImagem.Image);
            var b = new SolidBrush(Color.FromArgb(corAtual));
            // corAtual 0 is transparent black, so black is used as the fill in that case.
            if (corAtual == 0) b = (SolidBrush)Brushes.Black; //preto como padrão nao acontece de fato o preenchimento

            g.FillRectangle(b, 0, 0, picImagem.Image.Width, picImagem.Image.Height);

            desenhos.Desenhar(g);
            try
            {
                picImagem.Image.GetThumbnailImage(Convert.ToInt32(picImagem.Image.Width / 10f), Convert.ToInt32(picImagem.Image.Height / 10f), null, IntPtr.Zero).Save(arquivo, ImageFormat.Jpeg);
                picImagem.Image = new Bitmap(picImagem.Image.Width, picImagem.Image.Height);
            }
            catch (Exception) { }


        }


        public Image getMiniatura()
        {
            // One-tenth size thumbnail of the picture as it is now shown.
            return picImagem.Image.GetThumbnailImage(Convert.ToInt32(picImagem.Image.Width / 10f), Convert.ToInt32(picImagem.Image.Height / 10f), null, IntPtr.Zero);
        }

        public void salvaImagem(string arquivo)
        {
            salvaImagem(arquivo, false);
        }
        public void salvaImagem(string arquivo, bool dpiOriginal)
        {
            // The drawing collection's zoom is saved here and put back in finally, because the
            // original-resolution path draws at zoom 100.
            float zoomOriginal = desenhos.Zoom;
            try
            {

                Image salvar = null;
                // Original-resolution path: the source file is read again and the drawings are
                // drawn onto a copy at zoom 100. The file format is picked from the extension.
                // Without this flag, the shown picture is written as JPEG whatever the extension.
                if (dpiOriginal)
                {
                    using (FileStream fs = File.Open(CaminhoImagem, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (Image newImg = Image.FromStream(fs))
                        {
                            salvar = (Image)newImg.Clone();
                            if (desenhos.Item.Count > 0)
                            {
                                Graphics gi = Graphics.FromImage(salvar);
                                desenhos.Zoom = 100;
                                desenhos.Desenhar(gi);
                                if (arquivo.ToLower().EndsWith(".jpg"))
                                {
                                    // JPEG files with "tomo" in the name are written through the
                                    // JPEG codec with quality 95; other JPEG files use the default
                                    // encoder settings.
                                    if (Path.GetFileName(arquivo).ToLower().Contains("tomo"))
                                    {
                                        System.Drawing.Imaging.Encoder iEncoder = System.Drawing.Imaging.Encoder.Quality;
                                        EncoderParameters iParams = new EncoderParameters(1);
                                        EncoderParameter iParam = new EncoderParameter(iEncoder, 95L);
                                        iParams.Param[0] = iParam;
                                        ImageCodecInfo jGEncoder = ImageCodecInfo.GetImageDecoders().Where(c => c.FormatID == ImageFormat.Jpeg.Guid).FirstOrDefault();


                                        salvar.Save(arquivo, jGEncoder, iParams);
                                    }
                                    else
                                        salvar.Save(arquivo, ImageFormat.Jpeg);

                                }
                                else
                                    if (arquivo.ToLower().Contains(".bmp"))
                                    salvar.Save(arquivo, ImageFormat.Bmp);
                                else
                                        if (arquivo.ToLower().Contains(".png"))
                                    salvar.Save(arquivo, ImageFormat.Png);
                                else
                                            if (arquivo.ToLower().Contains(".gif"))
                                    salvar.Save(arquivo, ImageFormat.Gif);
                                else
                                                if (arquivo.ToLower().Contains(".tif"))
                                    salvar.Save(arquivo, ImageFormat.Tiff);
                                else
                                    salvar.Save(arquivo, ImageFormat.Jpeg);

                            }

                            // With no drawings the copy of the source is written as JPEG.
                            if (desenhos.Item.Count == 0) salvar.Save(arquivo, ImageFormat.Jpeg);
                            fs.Dispose();
                            newImg.Dispose();
                        }
                    }
                }
                else
                    picImagem.Image.Save(arquivo, ImageFormat.Jpeg);

            }
            finally
            {
                // A failed save reaches the caller, with the viewer zoom put back.
                desenhos.Zoom = zoomOriginal;
            }
            // Frees the temporary full-size bitmaps promptly.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void cmbObjetos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a drawing in the combo makes it current, and runs a hit test at its top-left
            // corner so desenhos marks it as selected.
            des = cmbObjetos.Items[cmbObjetos.SelectedIndex] as Desenho;
            desenhos.selecionar(des.X, des.Y);
            picImagem.Invalidate();
        }

        public void ligaObjetos()
        {
            this.cmbObjetos.Visible = true;
        }

        public void desligaObjetos()
        {
            this.cmbObjetos.Visible = false;
        }

        public void limpaZerados()
        {
            // Removes, one at a time, drawings whose width and height are both zero or negative,
            // querying again after each removal. It then rebuilds the combo.
            Desenho d = desenhos.Item.Where(p => p.X2 - p.X <= 0 && p.Y2 - p.Y <= 0).FirstOrDefault();
            while (d != null)
            {
                desenhos.Remove(d);
                d = desenhos.Item.Where(p => p.X2 - p.X <= 0 && p.Y2 - p.Y <= 0).FirstOrDefault();
            }

            cmbObjetos.Items.Clear();

            foreach (Desenho d1 in desenhos.Item)
            {
                cmbObjetos.Items.Add(d1);
            }
        }

        private void picImagem_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a text drawing reopens the editor with its text selected. On an
            // image it toggles crop mode. Otherwise it resets the measure colours, ends bezier
            // editing, and moves a bezier under construction into edit mode, reporting it as
            // created.
            if (des != null)
                if (des.Tipo == TipoDesenho.texto)
                {
                    int ix = Convert.ToInt32(des.X * zoom / 100);
                    int iy = Convert.ToInt32(des.Y * zoom / 100);
                    int ix2 = Convert.ToInt32(des.X2 * zoom / 100);
                    int iy2 = Convert.ToInt32(des.Y2 * zoom / 100);
                    float tf = (des.TamanhoFonte * zoom / 100);
                    FontStyle ft = FontStyle.Regular;

                    if (des.Negrito) ft |= FontStyle.Bold;
                    if (des.Sublinhado) ft |= FontStyle.Underline;
                    if (des.Italico) ft |= FontStyle.Italic;

                    txtEntradaTexto.Text = des.Texto;
                    txtEntradaTexto.SelectAll();
                    txtEntradaTexto.Top = iy + picImagem.Top;
                    txtEntradaTexto.Left = ix + picImagem.Left;
                    txtEntradaTexto.Width = Math.Abs(ix2 - ix);
                    txtEntradaTexto.Height = Math.Abs(iy2 - iy);
                    txtEntradaTexto.Font = new Font(des.Fonte, (tf * (float)desenhos.getDpiImagem()) / 96 - 2, ft);

                    txtEntradaTexto.Visible = true;
                    txtEntradaTexto.Focus();
                    return;
                }
                else
                    if (des.Tipo == TipoDesenho.imagem)
                {
                    cortarImagemToolStripMenuItem.Checked = Corte = !Corte;
                    return;
                }

            //se eu estiver com a ferramenta de medida ativa e o indice da lista de cores for diferente que 0
            if (indexListaCores > 0 && ferramentaSelecionada == TipoDesenho.medida) indexListaCores = 0;

            if (editandoBezier) editandoBezier = false;

            if (modoBezier)
            {
                editandoBezier = true;
                modoBezier = false;
                if (SoltaMouse != null) SoltaMouse(des, true);
            }
        }

        private void ferramentaDeSeleçãoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ferramentaSelecionada = TipoDesenho.selecionar;
        }

        public System.Drawing.Image getImagem()
        {
            return picImagem.Image;
        }

        /// <summary>
        /// Retorna a imagem original sem redimencionamento nem desenhos
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image getImagemOriginal()
        {
            return imgOriginal;
        }

        public void DisposeImages()
        {

            // All three images must exist, since each is disposed without a check.
            picImagem.Image.Dispose();
            picImagem.Image = null;
            imgOriginal.Dispose();
            imgOriginal = null;
            bufferImage.Dispose();
            bufferImage = null;

        }

        public void setImageNull()
        {

            picImagem.Image = null;
            picImagem.Refresh();
        }

        private void enviarParaFrenteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Drawings paint in list order, so moving one to the end puts it on top, and inserting
            // at index 0 puts it behind every other drawing.
            desenhos.Remove(des);
            desenhos.Add(des);

            picImagem.Invalidate();
        }

        private void enviarParaTrásToolStripMenuItem_Click(object sender, EventArgs e)
        {
            desenhos.Remove(des);
            desenhos.Item.Insert(0, des);
            picImagem.Invalidate();
        }

        public void setDicionario(Dictionary<string, string> dic, object licenca)
        {
            desenhos.setDicionario(dic, licenca);
        }

        public void setTraducaofrase(string nomeArq)
        {
            desenhos.setTraducaoFrases(nomeArq);
        }

        public void setDataSet(DataSet ds)
        {
            desenhos.setDataSet(ds);
        }

        public void setObjeto(Object obj)
        {
            if (obj==null) return;
            desenhos.setObjeto(obj);
            valoresDeTabelaToolStripMenuItem.DropDownItems.Clear();
            CarregaPropriedades(valoresDeTabelaToolStripMenuItem, obj);
        }

        public void CarregaPropriedades(ToolStripMenuItem menuItem, object obj, String relacionamento = "")
        {
            // Builds menu items from the object's public properties by reflection, sorted by name.
            // It skips list-like properties and one property by name. Values from two specific
            // namespaces become submenus with a dotted prefix; any other property becomes a leaf
            // item.
            PropertyInfo[] pi = obj.GetType().GetProperties();

            foreach (PropertyInfo p in pi.Where(p => !p.PropertyType.Name.StartsWith("IList") & p.Name != "ObjAgendamento"  ).OrderBy(p => p.Name))
            {
                try
                {
                    object o = p.GetValue(obj, null);

                    // Property getters that throw are skipped by the empty catch.
                    if (o != null && (o.GetType().Namespace == "ZalterexXData" || o.GetType().Namespace == "LaudosData"))
                    {

                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Text = p.Name;
                        menuItem.DropDownItems.Add(item);
                        CarregaPropriedades(item, o, relacionamento + p.Name + ".");
                    }
                    else
                    {
                        // Leaf text is the full dotted path, for example "Obj.Campo", which
                        // Tsi_Click stores as the drawing text "#Obj.Campo".
                        ToolStripItem item = menuItem.DropDownItems.Add(relacionamento + p.Name);
                        item.Click += new EventHandler(Tsi_Click);
                    }
                }
                catch { }
            }

        }

        private void Tsi_Click(object sender, EventArgs e)
        {
            if (des == null) return;
            des.Texto = "#" + (sender as ToolStripItem).Text;
            picImagem.Invalidate();
        }

        public void setPastaAvulsa(string avulsa)
        {
            desenhos.setPastaAvulsa(avulsa);
        }

        private void superiorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selecionados == null || selecionados.Count == 0) return;

            // The first selected drawing is the reference. Every other selected drawing moves so
            // its top edge matches the reference, keeping its height.
            Desenho prioridade = selecionados[0];

            foreach (Desenho d in selecionados)
            {
                if (!d.Equals(prioridade))
                {
                    int curHeight = d.Y2 - d.Y;
                    d.Y = prioridade.Y;
                    d.Y2 = prioridade.Y + curHeight;
                }
            }

            picImagem.Invalidate();
        }

        private void inferiorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selecionados == null || selecionados.Count == 0) return;

            // Bottom edges are matched to the reference, keeping heights.
            Desenho prioridade = selecionados[0];

            foreach (Desenho d in selecionados)
            {
                if (!d.Equals(prioridade))
                {
                    int curHeight = d.Y2 - d.Y;
                    d.Y2 = prioridade.Y2;
                    d.Y = prioridade.Y2 - curHeight;
                }

            }

            picImagem.Invalidate();
        }

        private void direitaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selecionados == null || selecionados.Count == 0) return;
            // Right edges are matched to the first selected drawing, keeping widths.
            Desenho prioridade = selecionados[0];

            foreach (Desenho d in selecionados)
            {
                if (!d.Equals(prioridade))
                {
                    int curLargura = d.X2 - d.X;
                    d.X2 = prioridade.X2;
                    d.X = prioridade.X2 - curLargura;
                }

            }

            picImagem.Invalidate();
        }

        private void esquerdaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selecionados == null || selecionados.Count == 0) return;
            // Left edges are matched to the first selected drawing, keeping widths.
            Desenho prioridade = selecionados[0];

            foreach (Desenho d in selecionados)
            {
                if (!d.Equals(prioridade))
                {
                    int curLargura = d.X2 - d.X;

                    d.X = prioridade.X;
                    d.X2 = prioridade.X + curLargura;
                }

            }

            picImagem.Invalidate();
        }

        private void todosComMesmaAlturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selecionados == null || selecionados.Count == 0) return;
            Desenho prioridade = selecionados[0];
            int altura = prioridade.Y2 - prioridade.Y;
            int largura = prioridade.X2 - prioridade.X;

            foreach (Desenho d in selecionados)
            {
                if (!d.Equals(prioridade))
                {
                    // Shared by three menu items, with the sender choosing the effect: the height
                    // item sets only heights, the width item only widths, and the size item both,
                    // all from the first selected drawing.
                    if (!sender.Equals(todosComMesmaAlturaToolStripMenuItem)) d.X2 = d.X + largura;
                    if (!sender.Equals(todosComMesmaLarguraToolStripMenuItem)) d.Y2 = d.Y + altura;

                }
            }

            picImagem.Invalidate();
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on the empty panel centres the picture on the click point.
            picImagem.Location = new Point(e.X - (int)(picImagem.Width / 2f), e.Y - (int)(picImagem.Height / 2f));
        }

        /// <summary>
        /// Public so a host form can forward keys. X or Z pressed alone sets the drag axis locks,
        /// the event is forwarded, and the arrow keys nudge every selected drawing by one unzoomed
        /// pixel, followed by a full repaint.
        /// </summary>
        public void TORTEZAImageAnnotation_KeyDown(object sender, KeyEventArgs e)
        {
            //teclas quadrantes trava a direcao
            xPress = e.KeyData == Keys.X;
            zPress = e.KeyData == Keys.Z;

            if (TeclaPressionada != null)
                TeclaPressionada(sender, e);


            if (selecionados != null)
            {
                foreach (Desenho d in selecionados)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Left: d.X -= 1; d.X2 -= 1;
                            break;
                        case Keys.Right: d.X += 1; d.X2 += 1;
                            break;
                        case Keys.Up: d.Y -= 1; d.Y2 -= 1;
                            break;

                        case Keys.Down: d.Y += 1; d.Y2 += 1;
                            break;
                    }

                }

                Repintar();
            }
        }
        private void TORTEZAImageAnnotation_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key clears both axis locks.
            xPress = false;
            zPress = false;

        }

        private void cortarImagemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles crop mode and the menu check together.
            Corte = cortarImagemToolStripMenuItem.Checked = !cortarImagemToolStripMenuItem.Checked;
            Repintar();
        }

        private void paginadoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            transformaPaginado(des);
            Repintar();
        }

        /// <summary>
        /// Uma das funções da nova versão do TORTEZA é a possibilidade de paginar radiografias, com las você pode usar vários png, isto faz com que o controle busque o primeiro png e complete o resto de maneira automática.
        /// </summary>
        /// <param name="ndes"></param>
        public void transformaPaginado(Desenho ndes)
        {
            try
            {
                // Swaps the "pg" part of an underscore-separated name for "[pag]", for example
                // "exame_pg1_a.jpg" to "exame_[pag]_a.jpg". With no such part, Replace gets an
                // empty string and throws, which the catch swallows, leaving the text as it was.
                string[] partes = ndes.Texto.Replace(".jpg", "").Split('_');
                string parteDaPagina = partes.FirstOrDefault(s => s.StartsWith("pg")) ?? "";
                ndes.Texto = ndes.Texto.Replace(parteDaPagina, "[pag]");

            }
            catch (Exception)
            {

            }
        }

        private void imagemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the type changes; the text and bounds are kept and are read the new way on the
            // next paint.
            des.Tipo = TipoDesenho.imagem;
            picImagem.Invalidate();
        }

        private void textoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            des.Tipo = TipoDesenho.texto;
            picImagem.Invalidate();
        }

        private void txtEntradaTexto_DropDown(object sender, EventArgs e)
        {
            if (File.Exists(@"c:\torteza\ListaTexto.txt"))
            {
                // Each time the list drops down, the non-empty lines of a fixed text file are
                // appended as suggestions, when that file exists.
                var txt = File.ReadAllText(@"c:\torteza\ListaTexto.txt").Split('\n').Where(s => s != "").ToArray();
                txtEntradaTexto.Items.AddRange(txt);
            }
        }

        private void selecionarTodosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selecionarTodos();
        }

        private void editarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The subreport path is resolved from its tags. When the file exists and there are
            // unsaved changes, Cancel stops, and Yes raises EventoSalvar. The file is then opened
            // in a new process of this same executable.
            string f = desenhos.TraduzTagsImagens(des.Texto);

            if (File.Exists(f))
            {
                if (desenhos.TeveAlteracao)
                {
                    var resposta = MessageBox.Show(this, "Salvar?", "Salvar", MessageBoxButtons.YesNoCancel);


                    if (resposta == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }

                    if (resposta == System.Windows.Forms.DialogResult.Yes && EventoSalvar != null)
                    {
                        EventoSalvar();
                    }
                }

                Process.Start(Application.ExecutablePath, "\"" + f + "\"");
            }
            else
            {
                MessageBox.Show("Arquivo não encontrado : " + f);
            }


        }

        private void mnuAtualizar_Click(object sender, EventArgs e)
        {
            if (des == null) return;
            // Loads the subreport file named by the current drawing and replaces the drawing's
            // sub-drawings with the loaded ones.
            RelatorioCDTPST rel = new RelatorioCDTPST();
            dmp.RelatorioTORTEZA r = rel.Carregar(desenhos.TraduzTagsImagens(des.Texto));
            
            des.setSubs(r.Desenhos);
            Repintar();
        }

        public void selecionarTodos()
        {
            // The selection is a new list, so later changes to it do not change the drawing list.
            selecionados = new List<Desenho>();
            selecionados.AddRange(desenhos.Item);
            Repintar();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components, such as the context menu, before the base control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. panel1 fills the control and holds the picture box, which auto-sizes to
        /// its image, plus the two hidden combos. Paint and mouse events are wired on the picture
        /// box, key events on the control, and the three format items share one click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbObjetos = new System.Windows.Forms.ComboBox();
            this.picImagem = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selecionarTodosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copiarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excluirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.todosComMesmaAlturaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.todosComMesmaLarguraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.todosDoMesmoTamanhoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alinharToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.superiorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inferiorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.direitaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.esquerdaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conteúdoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.paginadoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.valoresDeTabelaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.converterEmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imagemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cortarImagemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.enviarParaFrenteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enviarParaTrásToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ferramentaDeSeleçãoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.propriedadesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtEntradaTexto = new System.Windows.Forms.ComboBox();
            this.mnuAtualizar = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.picImagem)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbObjetos
            // 
            this.cmbObjetos.FormattingEnabled = true;
            this.cmbObjetos.Location = new System.Drawing.Point(0, 77);
            this.cmbObjetos.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmbObjetos.Name = "cmbObjetos";
            this.cmbObjetos.Size = new System.Drawing.Size(660, 28);
            this.cmbObjetos.TabIndex = 2;
            this.cmbObjetos.Visible = false;
            this.cmbObjetos.SelectedIndexChanged += new System.EventHandler(this.cmbObjetos_SelectedIndexChanged);
            // 
            // picImagem
            // 
            this.picImagem.Location = new System.Drawing.Point(0, 40);
            this.picImagem.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.picImagem.Name = "picImagem";
            this.picImagem.Size = new System.Drawing.Size(79, 76);
            this.picImagem.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picImagem.TabIndex = 0;
            this.picImagem.TabStop = false;
            this.picImagem.Paint += new System.Windows.Forms.PaintEventHandler(this.TORTEZAImageAnnotation_Paint);
            this.picImagem.DoubleClick += new System.EventHandler(this.picImagem_DoubleClick);
            this.picImagem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TORTEZAImageAnnotation_MouseDown);
            this.picImagem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TORTEZAImageAnnotation_MouseMove);
            this.picImagem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TORTEZAImageAnnotation_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editarToolStripMenuItem,
            this.selecionarTodosToolStripMenuItem,
            this.copiarToolStripMenuItem,
            this.colarToolStripMenuItem,
            this.excluirToolStripMenuItem,
            this.formatarToolStripMenuItem,
            this.alinharToolStripMenuItem,
            this.conteúdoToolStripMenuItem,
            this.toolStripSeparator2,
            this.cortarImagemToolStripMenuItem,
            this.toolStripSeparator3,
            this.enviarParaFrenteToolStripMenuItem,
            this.enviarParaTrásToolStripMenuItem,
            this.ferramentaDeSeleçãoToolStripMenuItem,
            this.toolStripSeparator1,
            this.mnuAtualizar,
            this.propriedadesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(281, 503);
            // 
            // editarToolStripMenuItem
            // 
            this.editarToolStripMenuItem.Name = "editarToolStripMenuItem";
            this.editarToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.editarToolStripMenuItem.Text = "Editar";
            this.editarToolStripMenuItem.Click += new System.EventHandler(this.editarToolStripMenuItem_Click);
            // 
            // selecionarTodosToolStripMenuItem
            // 
            this.selecionarTodosToolStripMenuItem.Name = "selecionarTodosToolStripMenuItem";
            this.selecionarTodosToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selecionarTodosToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.selecionarTodosToolStripMenuItem.Text = "Selecionar Todos";
            this.selecionarTodosToolStripMenuItem.Click += new System.EventHandler(this.selecionarTodosToolStripMenuItem_Click);
            // 
            // copiarToolStripMenuItem
            // 
            this.copiarToolStripMenuItem.Name = "copiarToolStripMenuItem";
            this.copiarToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copiarToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.copiarToolStripMenuItem.Text = "Copiar";
            this.copiarToolStripMenuItem.Click += new System.EventHandler(this.copiarToolStripMenuItem_Click);
            // 
            // colarToolStripMenuItem
            // 
            this.colarToolStripMenuItem.Name = "colarToolStripMenuItem";
            this.colarToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.colarToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.colarToolStripMenuItem.Text = "Colar";
            this.colarToolStripMenuItem.Click += new System.EventHandler(this.colarToolStripMenuItem_Click);
            // 
            // excluirToolStripMenuItem
            // 
            this.excluirToolStripMenuItem.Name = "excluirToolStripMenuItem";
            this.excluirToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.excluirToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.excluirToolStripMenuItem.Text = "Excluir";
            this.excluirToolStripMenuItem.Click += new System.EventHandler(this.excluirToolStripMenuItem_Click);
            // 
            // formatarToolStripMenuItem
            // 
            this.formatarToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.todosComMesmaAlturaToolStripMenuItem,
            this.todosComMesmaLarguraToolStripMenuItem,
            this.todosDoMesmoTamanhoToolStripMenuItem});
            this.formatarToolStripMenuItem.Name = "formatarToolStripMenuItem";
            this.formatarToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.formatarToolStripMenuItem.Text = "Formatar";
            // 
            // todosComMesmaAlturaToolStripMenuItem
            // 
            this.todosComMesmaAlturaToolStripMenuItem.Name = "todosComMesmaAlturaToolStripMenuItem";
            this.todosComMesmaAlturaToolStripMenuItem.Size = new System.Drawing.Size(330, 34);
            this.todosComMesmaAlturaToolStripMenuItem.Text = "Todos com mesma altura";
            this.todosComMesmaAlturaToolStripMenuItem.Click += new System.EventHandler(this.todosComMesmaAlturaToolStripMenuItem_Click);
            // 
            // todosComMesmaLarguraToolStripMenuItem
            // 
            this.todosComMesmaLarguraToolStripMenuItem.Name = "todosComMesmaLarguraToolStripMenuItem";
            this.todosComMesmaLarguraToolStripMenuItem.Size = new System.Drawing.Size(330, 34);
            this.todosComMesmaLarguraToolStripMenuItem.Text = "Todos com mesma largura";
            this.todosComMesmaLarguraToolStripMenuItem.Click += new System.EventHandler(this.todosComMesmaAlturaToolStripMenuItem_Click);
            // 
            // todosDoMesmoTamanhoToolStripMenuItem
            // 
            this.todosDoMesmoTamanhoToolStripMenuItem.Name = "todosDoMesmoTamanhoToolStripMenuItem";
            this.todosDoMesmoTamanhoToolStripMenuItem.Size = new System.Drawing.Size(330, 34);
            this.todosDoMesmoTamanhoToolStripMenuItem.Text = "Todos do mesmo tamanho";
            this.todosDoMesmoTamanhoToolStripMenuItem.Click += new System.EventHandler(this.todosComMesmaAlturaToolStripMenuItem_Click);
            // 
            // alinharToolStripMenuItem
            // 
            this.alinharToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.superiorToolStripMenuItem,
            this.inferiorToolStripMenuItem,
            this.direitaToolStripMenuItem,
            this.esquerdaToolStripMenuItem});
            this.alinharToolStripMenuItem.Name = "alinharToolStripMenuItem";
            this.alinharToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.alinharToolStripMenuItem.Text = "Alinhar";
            // 
            // superiorToolStripMenuItem
            // 
            this.superiorToolStripMenuItem.Name = "superiorToolStripMenuItem";
            this.superiorToolStripMenuItem.Size = new System.Drawing.Size(187, 34);
            this.superiorToolStripMenuItem.Text = "Superior";
            this.superiorToolStripMenuItem.Click += new System.EventHandler(this.superiorToolStripMenuItem_Click);
            // 
            // inferiorToolStripMenuItem
            // 
            this.inferiorToolStripMenuItem.Name = "inferiorToolStripMenuItem";
            this.inferiorToolStripMenuItem.Size = new System.Drawing.Size(187, 34);
            this.inferiorToolStripMenuItem.Text = "Inferior";
            this.inferiorToolStripMenuItem.Click += new System.EventHandler(this.inferiorToolStripMenuItem_Click);
            // 
            // direitaToolStripMenuItem
            // 
            this.direitaToolStripMenuItem.Name = "direitaToolStripMenuItem";
            this.direitaToolStripMenuItem.Size = new System.Drawing.Size(187, 34);
            this.direitaToolStripMenuItem.Text = "Direita";
            this.direitaToolStripMenuItem.Click += new System.EventHandler(this.direitaToolStripMenuItem_Click);
            // 
            // esquerdaToolStripMenuItem
            // 
            this.esquerdaToolStripMenuItem.Name = "esquerdaToolStripMenuItem";
            this.esquerdaToolStripMenuItem.Size = new System.Drawing.Size(187, 34);
            this.esquerdaToolStripMenuItem.Text = "Esquerda";
            this.esquerdaToolStripMenuItem.Click += new System.EventHandler(this.esquerdaToolStripMenuItem_Click);
            // 
            // conteúdoToolStripMenuItem
            // 
            this.conteúdoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.paginadoToolStripMenuItem,
            this.valoresDeTabelaToolStripMenuItem,
            this.converterEmToolStripMenuItem});
            this.conteúdoToolStripMenuItem.Name = "conteúdoToolStripMenuItem";
            this.conteúdoToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.conteúdoToolStripMenuItem.Text = "Conteúdo";
            // 
            // paginadoToolStripMenuItem
            // 
            this.paginadoToolStripMenuItem.Name = "paginadoToolStripMenuItem";
            this.paginadoToolStripMenuItem.Size = new System.Drawing.Size(250, 34);
            this.paginadoToolStripMenuItem.Text = "Paginado";
            this.paginadoToolStripMenuItem.Click += new System.EventHandler(this.paginadoToolStripMenuItem_Click);
            // 
            // valoresDeTabelaToolStripMenuItem
            // 
            this.valoresDeTabelaToolStripMenuItem.Name = "valoresDeTabelaToolStripMenuItem";
            this.valoresDeTabelaToolStripMenuItem.Size = new System.Drawing.Size(250, 34);
            this.valoresDeTabelaToolStripMenuItem.Text = "Valores de Tabela";
            // 
            // converterEmToolStripMenuItem
            // 
            this.converterEmToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textoToolStripMenuItem,
            this.imagemToolStripMenuItem});
            this.converterEmToolStripMenuItem.Name = "converterEmToolStripMenuItem";
            this.converterEmToolStripMenuItem.Size = new System.Drawing.Size(250, 34);
            this.converterEmToolStripMenuItem.Text = "Converter em";
            // 
            // textoToolStripMenuItem
            // 
            this.textoToolStripMenuItem.Name = "textoToolStripMenuItem";
            this.textoToolStripMenuItem.Size = new System.Drawing.Size(180, 34);
            this.textoToolStripMenuItem.Text = "Texto";
            this.textoToolStripMenuItem.Click += new System.EventHandler(this.textoToolStripMenuItem_Click);
            // 
            // imagemToolStripMenuItem
            // 
            this.imagemToolStripMenuItem.Name = "imagemToolStripMenuItem";
            this.imagemToolStripMenuItem.Size = new System.Drawing.Size(180, 34);
            this.imagemToolStripMenuItem.Text = "Imagem";
            this.imagemToolStripMenuItem.Click += new System.EventHandler(this.imagemToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(277, 6);
            // 
            // cortarImagemToolStripMenuItem
            // 
            this.cortarImagemToolStripMenuItem.Name = "cortarImagemToolStripMenuItem";
            this.cortarImagemToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.cortarImagemToolStripMenuItem.Text = "Cortar Imagem";
            this.cortarImagemToolStripMenuItem.Click += new System.EventHandler(this.cortarImagemToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(277, 6);
            // 
            // enviarParaFrenteToolStripMenuItem
            // 
            this.enviarParaFrenteToolStripMenuItem.Name = "enviarParaFrenteToolStripMenuItem";
            this.enviarParaFrenteToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.enviarParaFrenteToolStripMenuItem.Text = "Enviar para frente";
            this.enviarParaFrenteToolStripMenuItem.Click += new System.EventHandler(this.enviarParaFrenteToolStripMenuItem_Click);
            // 
            // enviarParaTrásToolStripMenuItem
            // 
            this.enviarParaTrásToolStripMenuItem.Name = "enviarParaTrásToolStripMenuItem";
            this.enviarParaTrásToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.enviarParaTrásToolStripMenuItem.Text = "Enviar para trás";
            this.enviarParaTrásToolStripMenuItem.Click += new System.EventHandler(this.enviarParaTrásToolStripMenuItem_Click);
            // 
            // ferramentaDeSeleçãoToolStripMenuItem
            // 
            this.ferramentaDeSeleçãoToolStripMenuItem.Name = "ferramentaDeSeleçãoToolStripMenuItem";
            this.ferramentaDeSeleçãoToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.ferramentaDeSeleçãoToolStripMenuItem.Text = "Ferramenta de Seleção";
            this.ferramentaDeSeleçãoToolStripMenuItem.Click += new System.EventHandler(this.ferramentaDeSeleçãoToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(277, 6);
            // 
            // propriedadesToolStripMenuItem
            // 
            this.propriedadesToolStripMenuItem.Name = "propriedadesToolStripMenuItem";
            this.propriedadesToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.propriedadesToolStripMenuItem.Size = new System.Drawing.Size(280, 32);
            this.propriedadesToolStripMenuItem.Text = "Propriedades";
            this.propriedadesToolStripMenuItem.Click += new System.EventHandler(this.propriedadesToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtEntradaTexto);
            this.panel1.Controls.Add(this.cmbObjetos);
            this.panel1.Controls.Add(this.picImagem);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(284, 242);
            this.panel1.TabIndex = 2;
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // txtEntradaTexto
            // 
            this.txtEntradaTexto.FormattingEnabled = true;
            this.txtEntradaTexto.Location = new System.Drawing.Point(4, 5);
            this.txtEntradaTexto.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtEntradaTexto.Name = "txtEntradaTexto";
            this.txtEntradaTexto.Size = new System.Drawing.Size(180, 28);
            this.txtEntradaTexto.TabIndex = 3;
            this.txtEntradaTexto.Visible = false;
            this.txtEntradaTexto.DropDown += new System.EventHandler(this.txtEntradaTexto_DropDown);
            this.txtEntradaTexto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEntradaTexto_KeyPress);
            this.txtEntradaTexto.Leave += new System.EventHandler(this.txtEntradaTexto_Leave);
            // 
            // mnuAtualizar
            // 
            this.mnuAtualizar.Name = "mnuAtualizar";
            this.mnuAtualizar.Size = new System.Drawing.Size(280, 32);
            this.mnuAtualizar.Text = "Atualizar";
            this.mnuAtualizar.Click += new System.EventHandler(this.mnuAtualizar_Click);
            // 
            // TORTEZAImageAnnotation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "TORTEZAImageAnnotation";
            this.Size = new System.Drawing.Size(284, 242);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TORTEZAImageAnnotation_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TORTEZAImageAnnotation_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.picImagem)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
