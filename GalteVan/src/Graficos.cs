/*
 * Keeps an ordered list of Desenho items and draws it three ways: to a GDI+ Graphics for the
 * screen (Desenhar, DesenhaObj, DesenhaImagem, with zoom and margins), as selection handles
 * (Destacar), and into a PDF (criaPDF, DesenhaObjPDF). selecionar does the matching hit-test from
 * a mouse point. Image items load lazily through carregarImagem into a cache keyed by the
 * lowercased item text with "[pag]" replaced by the page suffix, and texts and file paths are
 * expanded by TraduzTagDicionario and TraduzTagsImagens from the dictionary, a JSON file, DICOM
 * data, a DataSet or any object's properties. Edits are recorded as cloned snapshots that
 * DesfazerAlteracao replays newest first. Everything shares instance state (zoom, margins,
 * dictionary, prefixes, page suffix, caches), so set the dictionary, prefixes and page suffix
 * before painting or exporting, because the cache key and the resolved path both depend on them. A
 * static importer also turns a text form definition into a page of drawing items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Reflection;
using System.Data;
using GalteVan.PST;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BarcodeLib;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace GalteVan
{
    /// <summary>
    /// All state is held per instance: the drawing list, the undo snapshots, the image and stamp
    /// caches and the tag sources, so pages drawn through one instance share caches and tag values.
    /// </summary>
    public class Graficos
    {

        /// <summary>
        /// Offsets in control pixels, added after zooming in Desenhar and Destacar and taken off
        /// again, unzoomed, in selecionar. A page item at X 200 with zoom 150 and MargemX 10 is
        /// painted at 310.
        /// </summary>
        public int MargemX { get; set; }
        public int MargemY { get; set; }

        /// <summary>
        /// When true, carregarImagem applies each item's own print options while loading:
        /// sharpening when SharpenImpressao is set, and brightness, contrast and gamma when
        /// BrilhoContrasteImpressao is set.
        /// </summary>
        public bool ModoDry { get; set; }
        /// <summary>
        /// Sharpens every JPEG, PNG, BMP or GIF that carregarImagem loads, whatever ModoDry and the
        /// item's flags say. The result stays in the cache until the cache is cleared.
        /// </summary>
        public bool AplicarSharpen { get; set; }


        /// <summary>
        /// The newest entry is at the end. DesfazerAlteracao undoes it and removes it, and
        /// TeveAlteracao is true while any entry remains.
        /// </summary>
        private List<Desfazer> ListaDesfazer = new List<Desfazer>();

        /// <summary>
        /// One undo step. acao is "adicionou", "modificou" or "removeu", the three values
        /// DesfazerAlteracao acts on. objeto is a clone made by setAcaoDesenho, so later edits to
        /// the live item leave it unchanged.
        /// </summary>
        public class Desfazer
        {
            public string acao;
            public Desenho objeto;
        }
        /// <summary>
        /// Paint order: later items are drawn over earlier ones, and selecionar walks the list
        /// backwards so the topmost item under the pointer wins.
        /// </summary>
        List<Desenho> lista = new List<Desenho>();
        /// <summary>
        /// Handle chosen by the last selecionar call: -1 nothing, 0 move, 1 to 4 corners (1 start
        /// point and 4 end point for lines and arrows), 5 rotate, 6 to 9 edge midpoints, 10 middle
        /// point of a three-point arrow, 11 measure label, 31 to 34 crop corners.
        /// </summary>
        public int PontaSelecionada
        {
            get
            {
                return pontaSelecionada;
            }
            set
            {
                pontaSelecionada = value;
            }
        }
        int pontaSelecionada = 0;
        /// <summary>
        /// Path prefixes that TraduzTagsImagens substitutes. prefixoImagemAtendimento also replaces
        /// a data-folder base path, and its last six characters are cut off to build the
        /// "[paciente1]" to "[paciente6]" paths.
        /// </summary>
        string prefixoTORTEZA, prefixoImagemAtendimento;
        /// <summary>
        /// carregarImagem falls back to this folder when a resolved image file does not exist.
        /// criaPDF blanks it for the length of an export and restores it after saving.
        /// </summary>
        string caminhoBaseComplemento;
        string caminhoTema;
        /// <summary>
        /// Empty or null means CaminhoCarimbo returns the default sprites folder.
        /// </summary>
        string caminhoCarimbo;
        /// <summary>
        /// Replaces "[avulsas]" in image paths and in getPaginas. setPastaAvulsa also reads the
        /// JSON and DICOM files kept there.
        /// </summary>
        string pastaImagensAvulsas = "";
        /// <summary>
        /// Replaces "[pag]" both in the cache key and in the file path, so the same item shows a
        /// different file per page. criaPDF sets it to "Pg1", "Pg2" and so on, or to "" for a
        /// single page.
        /// </summary>
        string sufixoPagina;

        /// <summary>
        /// Source of the "=Key" tags. It is the caller's own dictionary (setDicionario keeps the
        /// reference), so entries written here, such as the computed "Idade", are visible to the
        /// caller too.
        /// </summary>
        Dictionary<string, string> dicionario;
        public Dictionary<string, string> Dicionario
        {
            get { return dicionario; }
        }
        /// <summary>
        /// Percentage: 100 draws page pixels one to one and 200 doubles them. Every drawing path
        /// scales coordinates by zoom / 100.
        /// </summary>
        private float zoom = 100;
        public float Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        public string PrefixoTORTEZA
        {
            get
            {
                return prefixoTORTEZA;
            }
            set
            {
                prefixoTORTEZA = value;
            }
        }


        /// <summary>
        /// Setting a new theme folder drops every cached image whose key holds "[tema]", so those
        /// images reload from the new folder on the next paint.
        /// </summary>
        public string CaminhoTema
        {
            get
            {
                return caminhoTema;
            }
            set
            {
                caminhoTema = value;
                LimparTemas();
            }
        }

        /// <summary>
        /// Keys are first joined into a ';' string and removed afterwards, because a Dictionary
        /// cannot be changed while its Keys are being enumerated. The empty piece before the first
        /// ';' is skipped. The match ignores case, although cache keys are already lowercase.
        /// </summary>
        private void LimparTemas()
        {
            string rSel = "";
            foreach (var item in imagens.Keys)
            {
                if (item.ToLower().Contains("[tema]")) rSel = rSel + ";" + item;
            }
            foreach (var item in rSel.Split(';'))
            {
                if ((item ?? "") != "") imagens.Remove(item);
            }
        }



        public string PrefixoImagemAtendimento
        {
            get
            {
                return prefixoImagemAtendimento;
            }
            set
            {
                prefixoImagemAtendimento = value;
            }
        }

        public string CaminhoBaseComplemento
        {
            get
            {
                return caminhoBaseComplemento;
            }
            set
            {
                caminhoBaseComplemento = value;
            }
        }

        /// <summary>
        /// Stamp images for referencia items, keyed by the lowercased Tag followed by the colour
        /// integer. One stamp used with two colours or alphas therefore gets two entries, each
        /// already carrying its opacity.
        /// </summary>
        Dictionary<string, Image> imagensCarimbo = new Dictionary<string, Image>();

        public Dictionary<string, Image> ImagensCarimbo
        {
            get
            {
                return imagensCarimbo;
            }
            set
            {
                imagensCarimbo = value;
            }
        }

        /// <summary>
        /// Filled by carregarImagem and read by DesenhaImagem. The stored images are shared and
        /// changed in place: flips in DesenhaImagem and rotations in giroHorario and
        /// giroAntiHorario persist until the entry is removed.
        /// </summary>
        Dictionary<string, Image> imagens = new Dictionary<string, Image>();

        public Dictionary<string, Image> ImagensBuffer
        {
            get
            {
                return imagens;
            }
            set
            {
                imagens = value;
            }
        }



        /// <summary>
        /// Whole-text replacements loaded by setTraducaoFrases. TraduzTagDicionario applies them
        /// after its dictionary substitutions, so a key must match the already expanded text.
        /// </summary>
        private Dictionary<string, string> traducaoFrases = new Dictionary<string, string>();
        /// <summary>
        /// Size of the last image drawn by the fit branch of DesenhaImagem. The wildcard layout in
        /// DesenhaObj advances by these values to place the next file.
        /// </summary>
        private double ultimaLarg = 0, ultimaAlt = 0;
        /// <summary>
        /// Top-left corner where DesenhaImagem last placed a fitted image, taken before any
        /// style-specific recentring.
        /// </summary>
        private double ultimoDX = 0, ultimoDY = 0;
        /// <summary>
        /// Page background for criaPDF as an ARGB integer. 0 and 16777215 carry no alpha, so
        /// FromArgb would make them transparent; they are mapped to opaque black and white instead.
        /// </summary>
        public int Cor = 0;
        /// <summary>
        /// Turns off the rotate handle that Destacar draws under images and stamps.
        /// </summary>
        private bool podeGirar = true;
        /// <summary>
        /// Set by the caller while an item is selected. Only then does selecionar test the corner,
        /// crop and rotate handles of box items.
        /// </summary>
        private bool itemSelecionado = false;
        /// <summary>
        /// Makes the "R" and "E" image styles size images at a fixed 96 (screen) or 72 (PDF) pixels
        /// per inch instead of the device resolution.
        /// </summary>
        private bool modoVisualizar = false;
        /// <summary>
        /// When false, DesenhaObj skips image items entirely; not even the empty-image outline is
        /// drawn.
        /// </summary>
        public bool pintarImagens = true;
        /// <summary>
        /// Editor mode hides brush strokes in Desenhar and lets undo continue past removed strokes
        /// to the last recorded action. It also shows red placeholders for items with Estilo ".",
        /// and lets TraduzTagDicionario return the raw tag when the expansion is empty.
        /// </summary>
        private bool modoEditor = false;



        public bool ItemSelecionado
        {
            get
            {
                return itemSelecionado;
            }
            set
            {
                itemSelecionado = value;
            }
        }

        public bool ModoEditor
        {
            get
            {
                return modoEditor;
            }
            set
            {
                modoEditor = value;
            }
        }

        public string CaminhoCarimbo
        {
            get
            {
                // Default used when no stamp folder was set.
                if ((caminhoCarimbo ?? "") == "") return Funcoes.pastaTORTEZA + "sprites";
                else return caminhoCarimbo;
            }
            set
            {
                caminhoCarimbo = value;
            }
        }

        /// <summary>
        /// gDPI is refreshed from each Graphics passed to Desenhar. dpiImagemAtual turns measure
        /// lengths into millimetres and also scales font sizes against the device DPI.
        /// </summary>
        private float gDPI = 96.0f;
        /// <summary>
        /// Page pixels per displayed unit. The value 1 means not calibrated: Desenhar then converts
        /// through dpiImagemAtual into millimetres.
        /// </summary>
        private double dCalibragem = 1.0;
        private double dpiImagemAtual = 96.0;

        public double AlturaPagina;
        public double LarguraPagina;


        /// <summary>
        /// The mirror lists have no initializer, so LimparEspelhar must run here before any image
        /// item is drawn.
        /// </summary>
        public Graficos()
        {
            ListaDesfazer = new List<Desfazer>();
            lista = new List<Desenho>();
            selecao = new List<string>();
            imagens = new Dictionary<string, Image>();
            imagensCarimbo = new Dictionary<string, Image>();
            zoom = 100;
            grupoVisivel = "";
            paraGravar = new List<Desenho>();
            ModoDry = false;
            LimparEspelhar();
        }

        public int Count
        {
            get
            {
                return lista.Count;
            }
        }
        public List<Desenho> Item
        {
            get
            {
                return lista;
            }
            set
            {
                lista = value;
            }
        }

        /// <summary>
        /// Forgets which cached images have been flipped. Call it whenever the cache is rebuilt:
        /// the fresh images are unflipped, and stale ids here would keep DesenhaImagem from
        /// flipping them again.
        /// </summary>
        public void LimparEspelhar()
        {
            EspelhadasVertical = new List<int>();
            EspelhadasHorizontal = new List<int>();
        }

        /// <summary>
        /// Records a snapshot for undo. For "modificou" it has to be called before the item is
        /// changed, since this clone is what DesfazerAlteracao puts back.
        /// </summary>
        public void setAcaoDesenho(string acao, Desenho des)
        {
            Desfazer des_ = new Desfazer();
            des_.acao = acao;
            des_.objeto = des.clone(false);
            ListaDesfazer.Add(des_);
        }

        /// <summary>
        /// A trailing brush stroke is undone as a whole: every stroke of its group is removed, and
        /// outside editor mode that is all this call does. Otherwise the newest snapshot is
        /// replayed. An added item is removed by Id. A modified one is replaced by a fresh clone of
        /// the snapshot, with its sub-drawings and points copied back. A removed one is appended at
        /// the end of the list, so it returns on top of everything.
        /// </summary>
        public void DesfazerAlteracao()
        {
            Desenho des = lista.LastOrDefault();
            if (des != null)
            {
                if (des.Tipo == TipoDesenho.pincel)
                {
                    lista.RemoveAll(d => d.Tipo == TipoDesenho.pincel && d.Grupo == des.Grupo);
                    if (!modoEditor) return;
                }
            }
            // The entry is removed even if replaying it failed, so the next call moves on to the
            // older step.
            Desfazer ultimo = ListaDesfazer.LastOrDefault();
            if (ultimo != null)
            {
                if (ultimo.acao == "adicionou")
                {
                    // Every item carrying the recorded Id goes.
                    lista.RemoveAll(d => d.Id == ultimo.objeto.Id);
                }
                else if (ultimo.acao == "modificou")
                {
                    try
                    {
                        // The item to replace is found by Id. If no item has it, FindIndex gives
                        // -1, the indexer throws, and the catch below leaves the list as it was.
                        lista[lista.FindIndex(d => d.Id == ultimo.objeto.Id)] = ultimo.objeto.clone(false);
                        // Sub-drawings and points are then set again from the snapshot.
                        lista[lista.FindIndex(d => d.Id == ultimo.objeto.Id)].getSubs().Clear();
                        lista[lista.FindIndex(d => d.Id == ultimo.objeto.Id)].setSubs(ultimo.objeto.getSubs());
                        if (lista[lista.FindIndex(d => d.Id == ultimo.objeto.Id)].Pontos != null)
                        {
                            lista[lista.FindIndex(d => d.Id == ultimo.objeto.Id)].Pontos.Clear();
                            lista[lista.FindIndex(d => d.Id == ultimo.objeto.Id)].Pontos.AddRange(ultimo.objeto.Pontos);
                        }
                    }
                    catch (Exception) { }

                }
                else if (ultimo.acao == "removeu")
                {
                    // The snapshot itself becomes the live item again. It keeps its Id, so older
                    // snapshots of the same item still match it.
                    lista.Add(ultimo.objeto);
                }
                ListaDesfazer.Remove(ultimo);
            }
        }

        /// <summary>
        /// Drops the whole history, so TeveAlteracao becomes false.
        /// </summary>
        public void LimpaDesfazer()
        {
            ListaDesfazer = new List<Desfazer>();
        }

        public Desfazer UltimaAcao()
        {
            return ListaDesfazer.LastOrDefault();
        }

        /// <summary>
        /// True when an add, removal or change was recorded since the last LimpaDesfazer. Brush
        /// strokes and measures added through Add are not recorded, so adding them alone never
        /// makes it true.
        /// </summary>
        public bool TeveAlteracao
        {
            get
            {
                return ListaDesfazer.Count > 0;
            }
        }

        /// <summary>
        /// Matching is by substring: with grupoVisivel "A10;B2", items of group "A1" or "B" also
        /// show. In selecionar an empty item group always passes, since Contains("") is true, while
        /// Desenhar hides items whose group is empty.
        /// </summary>
        private string grupoVisivel = "";//para o editor, para mostrar apenas o grupo selecionado, ou os desenhos que custumam estar sem grupo

        public string GrupoVisivel
        {
            get
            {
                return grupoVisivel;
            }
            set
            {
                grupoVisivel = value;
            }

        }

        /// <summary>
        /// Crop-editing mode. selecionar tests the crop corners (31 to 34) first, and Destacar
        /// draws the green crop frame and the full box handles of a cropped image.
        /// </summary>
        private bool corte = false;

        public bool Corte
        {
            get
            {
                return corte;
            }
            set
            {
                corte = value;
            }
        }

        private int ultimoDesenho = -1;

        public int UltimoDesenho
        {
            get
            {
                return ultimoDesenho;
            }
            set
            {
                ultimoDesenho = value;
            }
        }



        public string SufixoPagina
        {
            get { return sufixoPagina; }
            set { sufixoPagina = value; }
        }

        /// <summary>
        /// A non-brush item gets a new Id when its own is 0 or already taken: with ids 1, 2 and 5
        /// present, the new one gets 6. Brush strokes keep whatever Id they have. Undo is recorded
        /// for everything except brush strokes and measures.
        /// </summary>
        public void Add(Desenho desenho)
        {
            if (desenho.Tipo != TipoDesenho.pincel && (desenho.Id == 0 || lista.FirstOrDefault(p => p.Id == desenho.Id) != null))
                desenho.Id = lista.Count > 0 ? lista.Max(d => d.Id) + 1 : 1; //atribui id, caso nao tenha
            lista.Add(desenho);
            if (desenho.Tipo != TipoDesenho.pincel && desenho.Tipo != TipoDesenho.medida) setAcaoDesenho("adicionou", desenho);
        }

        /// <summary>
        /// Removes by reference. The snapshot lets DesfazerAlteracao append the item back, at the
        /// top of the paint order.
        /// </summary>
        public void Remove(Desenho desenho)
        {
            lista.Remove(desenho);
            setAcaoDesenho("removeu", desenho);
        }

        /// <summary>
        /// Values for the "[sel000]", "[sel001]" and following path tags, in the order added: the
        /// first addSelecao call fills "[sel000]".
        /// </summary>
        private List<string> selecao = new List<string>();
        public void limpaSelecao()
        {
            selecao.Clear();
        }
        public void addSelecao(string complemento)
        {
            selecao.Add(complemento);
        }
        /// <summary>
        /// Pixels per inch of the current image. Desenhar uses it to turn measure lengths into
        /// millimetres, and DesenhaObj scales font sizes by it over the device DPI.
        /// </summary>
        public void setDpiImagem(double dpi)
        {
            dpiImagemAtual = dpi;
        }
        public double getDpiImagem()
        {
            return dpiImagemAtual;
        }
        /// <summary>
        /// When true, carregarImagem caches raster images as 150 by 150 thumbnails made by
        /// Funcoes.redimencionarImagem.
        /// </summary>
        public bool miniaturaPainel = false;

        /// <summary>
        /// Replaces "[rel]" in image paths.
        /// </summary>
        private string nomeRel = "";

        public void setNomeRel(string nome)
        {
            nomeRel = nome;
        }


        /// <summary>
        /// Swaps in an empty cache so every image reloads on the next paint. Pair it with
        /// LimparEspelhar, because the reloaded images are unflipped.
        /// </summary>
        public void limparBufferImage()
        {
            imagens = new Dictionary<string, Image>();
        }

        /// <summary>
        /// Brush strokes cannot be selected through this overload; bezier curves can.
        /// </summary>
        public Desenho selecionar(int x, int y)
        {
            return selecionar(x, y, false);
        }

        /// <summary>
        /// Coordinates arrive in page pixels (control pixels * 100 / zoom) and are shifted by the
        /// margins, which are drawn in control pixels and so are unzoomed the same way. They are
        /// then compared with raw drawing coordinates.
        /// </summary>
        public Desenho selecionar(int mouseX, int mouseY, bool incluirPincel, bool podeSelecionarBezier = true)
        {
            // Example: mouseX 250 with MargemX 50 at zoom 200 gives 250 - 50 * 100 / 200 = 225.
            int x = (int)(mouseX - MargemX * 100 / zoom);
            int y = (int)(mouseY - MargemY * 100 / zoom);
            // -1 stays when nothing is hit, so a caller can tell "no handle" from "move" (0).
            pontaSelecionada = -1;
            Desenho rt = null;
            // Tolerance in page pixels around points and handles. AppID "40" widens it to 10 and
            // "52" to 20.
            int dX = 6;
            int dY = 6;
            if (Configuracoes.ativo.AppID == "40")
            {
                dX = 10;
                dY = 10;
            }
            if (Configuracoes.ativo.AppID == "52")
            {
                dX = 20;
                dY = 20;
            }
            // Walks backwards so the topmost item is found first; the first hit returns at once.
            for (int iDes = lista.Count - 1; iDes >= 0; iDes--)
            {
                Desenho des = lista[iDes];
                if (des.Tipo == TipoDesenho.bezier)
                {
                    if (podeSelecionarBezier)
                    {
                        if (des.Pontos != null)
                        {
                            if ((grupoVisivel ?? "") == "" || grupoVisivel.Contains(des.GrupoVisivel ?? ""))
                            {
                                // Each cubic segment uses four points (start, two controls, end)
                                // and shares its end with the next segment, hence the step of 3.
                                // It is sampled at a number of steps equal to its longer axis span
                                // divided by 5. A segment from (0,0) to (100,20) is tested at 20
                                // points, t = 0, 0.05 … 0.95, each within 6 pixels. A segment
                                // spanning under 5 pixels has no samples and cannot be hit.
                                for (int i = 0; i < des.Pontos.Count - 3; i += 3)
                                {
                                    int iMax = 0;
                                    if (Math.Abs(des.Pontos[i].X - des.Pontos[i + 3].X) > Math.Abs(des.Pontos[i].Y - des.Pontos[i + 3].Y)) iMax = (Math.Abs(des.Pontos[i].X - des.Pontos[i + 3].X)) / 5;
                                    else iMax = (Math.Abs(des.Pontos[i].Y - des.Pontos[i + 3].Y)) / 5;
                                    for (int j = 0; j < iMax; j++)
                                    {
                                        Point tp = PST.StlPST.Bezier4(des.Pontos[i], des.Pontos[i + 1], des.Pontos[i + 2], des.Pontos[i + 3], 1.0 * j / iMax);
                                        if (Calculos.CalcMedida(x, y, tp.X, tp.Y) <= 6)
                                        {
                                            rt = des;
                                            return rt;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if ((grupoVisivel ?? "") == "" || grupoVisivel.Contains(des.GrupoVisivel ?? ""))
                    {
                        // Normalised box, so an item drawn from bottom-right to top-left hits the
                        // same as one drawn the other way.
                        Desenho temp = new Desenho();
                        temp.X = des.X;
                        temp.X2 = des.X2;
                        if (des.X > des.X2)
                        {
                            temp.X = des.X2;
                            temp.X2 = des.X;
                        }
                        temp.Y = des.Y;
                        temp.Y2 = des.Y2;
                        if (des.Y > des.Y2)
                        {
                            temp.Y = des.Y2;
                            temp.Y2 = des.Y;
                        }
                        // A measure with two Pontos carries its label box from Pontos[0] to
                        // Pontos[1], and a hit there returns handle 11. The test expects Pontos[0]
                        // to be the top-left corner.
                        if (des.Tipo == TipoDesenho.medida && des.Pontos != null && des.Pontos.Count == 2)
                        {
                            if (x > des.Pontos[0].X - dX && x < des.Pontos[1].X + dX && y > des.Pontos[0].Y - dY && y < des.Pontos[1].Y + dY)
                            {
                                pontaSelecionada = 11;
                                rt = des;
                                return rt;
                            }
                        }

                        // The middle point is tested first so it wins over the two legs, which
                        // both pass through it. Either leg near the pointer means move, and the
                        // two ends then override that to 1 or 4.
                        if (des.Tipo == TipoDesenho.seta3pontos && des.Pontos != null && des.Pontos.Count > 0)
                        {
                            if (x > des.Pontos[0].X - dX && x < des.Pontos[0].X + dX && y > des.Pontos[0].Y - dY && y < des.Pontos[0].Y + dY)
                            {
                                //click no centro de uma seta
                                pontaSelecionada = 10; //mover o ponto intermediario
                                rt = des;
                                return rt;
                            }

                            // PontosDaReta gives the discrete points of the leg; any of them
                            // closer than dX counts as a hit.
                            List<Point> pontosDaReta = Calculos.PontosDaReta(des.X, des.Y, des.Pontos[0].X, des.Pontos[0].Y);
                            if (pontosDaReta.Where(p => Calculos.CalcMedida(x, y, p.X, p.Y) < dX).Count() > 0)
                            {
                                pontaSelecionada = 0; //mover
                                rt = des;

                            }
                            pontosDaReta = Calculos.PontosDaReta(des.Pontos[0].X, des.Pontos[0].Y, des.X2, des.Y2);
                            if (pontosDaReta.Where(p => Calculos.CalcMedida(x, y, p.X, p.Y) < dX).Count() > 0)
                            {
                                pontaSelecionada = 0; //mover
                                rt = des;

                            }
                            if (x > des.X - dX && x < des.X + dX && y > des.Y - dY && y < des.Y + dY)
                                pontaSelecionada = 1; //mexer na ponta superior
                            if (x > des.X2 - dY && x < des.X2 + dY && y > des.Y2 - dY && y < des.Y2 + dY)
                                pontaSelecionada = 4; //mexer na ponta inferior direita

                            if (rt != null) return rt;
                        }
                        else
                            if (x > temp.X - dX && x < temp.X2 + dX && y > temp.Y - dY && y < temp.Y2 + 21 + dY &&
                                des.Tipo != TipoDesenho.pincel)
                        {
                            // Lines, measures and plain arrows get here only when the pointer lies
                            // in the box widened by dX and dY, with 21 extra pixels below Y2 (the
                            // band where Destacar draws the rotate handle). Near the segment means
                            // move, and near an end means 1 or 4.
                            if (des.Tipo == TipoDesenho.linha || des.Tipo == TipoDesenho.medida || des.Tipo == TipoDesenho.seta)
                            {
                                List<Point> pontosDaReta = Calculos.PontosDaReta(des.X, des.Y, des.X2, des.Y2);
                                if (pontosDaReta.Where(p => Calculos.CalcMedida(x, y, p.X, p.Y) < dX).Count() > 0)
                                {
                                    pontaSelecionada = 0; //mover
                                    rt = des;

                                }
                                if (x > des.X - dX && x < des.X + dX && y > des.Y - dY && y < des.Y + dY)
                                    pontaSelecionada = 1; //mexer na ponta superior
                                if (x > des.X2 - dY && x < des.X2 + dY && y > des.Y2 - dY && y < des.Y2 + dY)
                                    pontaSelecionada = 4; //mexer na ponta inferior direita

                                if (pontaSelecionada == 0)
                                {
                                    // With the active license AppID "52", a non-vertical line can
                                    // be moved only from a square at its midpoint. Elsewhere on
                                    // the line the item is still returned, but with handle -1.
                                    if (!(x > (des.X + des.X2) / 2 - dX && x < (des.X + des.X2) / 2 + dX && y > (des.Y + des.Y2) / 2 - dY && y < (des.Y + des.Y2) / 2 + dY)
                                        && des.X != des.X2 && Configuracoes.ativo.LicencaAtiva.AppID == "52")
                                        pontaSelecionada = -1;
                                }
                                if (rt != null) return rt;
                            }
                            else
                            {
                                // Corner, crop and rotate handles exist only for an item already
                                // selected. With nothing selected, a box item can only be picked
                                // up to move.
                                if (itemSelecionado)
                                {


                                    // Crop corners: 31 top-left, 32 top-right, 33 bottom-left, 34
                                    // bottom-right. Later checks win where the squares overlap on
                                    // a tiny crop.
                                    if (corte)
                                    {
                                        if (x > des.CorteX - dX && x < des.CorteX + dY && y > des.CorteY - dY && y < des.CorteY + dY)
                                            pontaSelecionada = 31; //mexer no canto do corte
                                        if (x > des.CorteX2 - dY && x < des.CorteX2 + dY && y > des.CorteY - dY && y < des.CorteY + dY)
                                            pontaSelecionada = 32; //mexer no canto do corte
                                        if (x > des.CorteX - dX && x < des.CorteX + dY && y > des.CorteY2 - dY && y < des.CorteY2 + dY)
                                            pontaSelecionada = 33; //mexer no canto do corte
                                        if (x > des.CorteX2 - dY && x < des.CorteX2 + dY && y > des.CorteY2 - dY && y < des.CorteY2 + dY)
                                            pontaSelecionada = 34; //mexer no canto do corte
                                    }
                                    // Box corners are skipped once a crop corner matched, so in
                                    // crop mode the crop handles take precedence.
                                    if (pontaSelecionada == -1)
                                    {
                                        if (x > des.X - dX && x < des.X + dY && y > des.Y - dY && y < des.Y + dY)
                                            pontaSelecionada = 1; //mexer na ponta superior
                                        if (x > des.X2 - dY && x < des.X2 + dY && y > des.Y - dY && y < des.Y + dY)
                                            pontaSelecionada = 2; //mexer na ponta superior
                                        if (x > des.X - dX && x < des.X + dY && y > des.Y2 - dY && y < des.Y2 + dY)
                                            pontaSelecionada = 3; //mexer na ponta inferior esquerda
                                        if (x > des.X2 - dY && x < des.X2 + dY && y > des.Y2 - dY && y < des.Y2 + dY)
                                            pontaSelecionada = 4; //mexer na ponta inferior direita
                                        // Rotate handle for images and stamps: a band 10 to 21
                                        // pixels below Y2 around the horizontal centre, where
                                        // Destacar draws the rotate icon.
                                        if ((des.Tipo == TipoDesenho.imagem || des.Tipo == TipoDesenho.referencia) && itemSelecionado && x > (des.X + des.X2) / 2 - dX && x < (des.X + des.X2) / 2 + 6 + dY && y > des.Y2 + 10 - dY && y < des.Y2 + 21 + dY)
                                            pontaSelecionada = 5; //girar
                                    }
                                }
                                // With no handle hit, an image cropped outside crop mode is
                                // grabbed only inside its crop rectangle; anything else is grabbed
                                // anywhere in its box.
                                if (pontaSelecionada == -1)
                                {
                                    if (!corte && des.Cortar && des.Tipo == TipoDesenho.imagem)
                                    {
                                        if (x > des.CorteX - dX && x < des.CorteX2 + dY && y > des.CorteY - dY && y < des.CorteY2 + dY) pontaSelecionada = 0;
                                    }
                                    else if (x > temp.X - dX && x < temp.X2 + dX && y > temp.Y - dY && y < temp.Y2 + dY) pontaSelecionada = 0; //mover
                                }
                                //meio das bordas do retangulo
                                if (des.Tipo != TipoDesenho.referencia && Configuracoes.ativo.AppID == "52")
                                {
                                    if (x > (des.X + des.X2) / 2 - dX && x < (des.X + des.X2) / 2 + dX && y > des.Y - dY && y < des.Y + dY)
                                        pontaSelecionada = 6; //mexer na ponta intermediaria
                                    if (x > des.X2 - dY && x < des.X2 + dY && y > (des.Y + des.Y2) / 2 - dY && y < (des.Y + des.Y2) / 2 + dY)
                                        pontaSelecionada = 7; //mexer na ponta intermediaria
                                    if (x > (des.X + des.X2) / 2 - dX && x < (des.X + des.X2) / 2 + dX && y > des.Y2 - dY && y < des.Y2 + dY)
                                        pontaSelecionada = 8; //mexer na ponta intermediaria
                                    if (x > des.X - dY && x < des.X + dY && y > (des.Y + des.Y2) / 2 - dY && y < (des.Y + des.Y2) / 2 + dY)
                                        pontaSelecionada = 9; //mexer na ponta intermediaria
                                }
                                // Only a matched handle ends the search; otherwise the loop goes
                                // on to items lower in the paint order.
                                if (pontaSelecionada != -1)
                                {
                                    rt = des;
                                    return rt;
                                }
                            }
                        }
                        else
                            if (incluirPincel && des.Tipo == TipoDesenho.pincel)
                        {
                            // Brush strokes hit only when incluirPincel is set, within 5 pixels of
                            // their single X,Y point.
                            if (x >= des.X - 5 && x <= des.X + 5 && y >= des.Y - 5 && y <= des.Y + 5)
                            {
                                rt = des;
                                return rt;
                            }
                        }
                    }
                }
            }
            // Null when nothing matched.
            return rt;
        }

        public void setPodeGirar(bool permitir)
        {
            podeGirar = permitir;
        }
        public void setModoVisualizar(bool permitir)
        {
            modoVisualizar = permitir;
        }

        /// <summary>
        /// Ids whose cached image is currently flipped. RotateFlip changes the shared cached image,
        /// so DesenhaImagem flips only when the item's flag and this record disagree, and then
        /// updates the record.
        /// </summary>
        List<int> EspelhadasVertical;
        List<int> EspelhadasHorizontal;

        /// <summary>
        /// Draws the image at its own pixel size at 0,0 through a colour matrix. Values are
        /// percentages: contraste scales red, green and blue, brilho adds brilho / 100 - 1 to each,
        /// and gama sets the gamma. Example: brilho 120, contraste 150 and gama 100 multiply each
        /// channel by 1.5 and add 0.2 of full scale, with gamma 1.
        /// </summary>
        public void DesenharImagem(Graphics g, Bitmap originalImage, int brilho, int contraste, int gama)
        {
            float brilho_ = brilho / 100.0f;
            float contraste_ = contraste / 100.0f;
            float gamma_ = gama / 100.0f;

            float tranX = brilho_ - 1;
            float[][] ptsArray ={
                new float[] {contraste_, 0, 0, 0, 0}, // scale red
                new float[] {0, contraste_, 0, 0, 0}, // scale green
                new float[] {0, 0, contraste_, 0, 0}, // scale blue
                new float[] {0, 0,  0, 1, 0},
                new float[] {tranX, tranX, tranX, 0, 1}};

            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.ClearColorMatrix();
            imageAttributes.SetColorMatrix(new System.Drawing.Imaging.ColorMatrix(ptsArray), System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            imageAttributes.SetGamma(gamma_, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            g.DrawImage(originalImage, new Rectangle(0, 0, originalImage.Width, originalImage.Height), 0, 0, originalImage.Width, originalImage.Height, GraphicsUnit.Pixel, imageAttributes);
        }
        /// <summary>
        /// Quick preview without margins: each item's box scaled by zoom, its cached image if any,
        /// and a red outline with its raw text. The cache lookup uses the lowercased text with no
        /// "[pag]" replacement.
        /// </summary>
        public void DesenharRascunho(Graphics gr)
        {
            int iMedX = 0, iMedY = 0;
            float zoom_ = zoom;
            Font fnt;
            // A failure reading the DPI is logged, and drawing goes on with the previous value.
            try { gDPI = gr.DpiX; } catch (Exception ex) { ArqLog.GeraLog(ex); }
            fnt = new System.Drawing.Font("Arial", 8);
            foreach (Desenho d in lista)
            {
                Desenho tt = d.clone(false);
                tt.X = iMedX + Convert.ToInt32(d.X * zoom_ / 100);
                tt.X2 = iMedX + Convert.ToInt32(d.X2 * zoom_ / 100);
                tt.Y = iMedY + Convert.ToInt32(d.Y * zoom_ / 100);
                tt.Y2 = iMedY + Convert.ToInt32(d.Y2 * zoom_ / 100);
                tt.CorteX = iMedX + Convert.ToInt32(d.CorteX * zoom_ / 100);
                tt.CorteX2 = iMedX + Convert.ToInt32(d.CorteX2 * zoom_ / 100);
                tt.CorteY = iMedY + Convert.ToInt32(d.CorteY * zoom_ / 100);
                tt.CorteY2 = iMedY + Convert.ToInt32(d.CorteY2 * zoom_ / 100);

                string nomeArq = (d.Texto ?? "").ToLower();
                if (nomeArq != "" && imagens.ContainsKey(nomeArq) && imagens[nomeArq] != null)
                    gr.DrawImage(imagens[nomeArq], tt.getRect());
                gr.DrawRectangle(Pens.Red, tt.getRect());
                gr.DrawString(d.Texto, fnt, Brushes.Red, tt.getRect());
            }
        }
        public void Desenhar(Graphics g)
        {
            Desenhar(g, 0, 0, lista, 0);
        }
        /// <summary>
        /// Draws oLista at its own offset mX, mY plus the margins. A non-zero escala replaces the
        /// zoom, so escala 1.5 draws at 150 percent. Each item is cloned and scaled, so the list
        /// keeps page coordinates. Nested subreports come back through desenharSubrelatorio, which
        /// calls this method again.
        /// </summary>
        public void Desenhar(Graphics g, int mX, int mY, List<Desenho> oLista, float escala = 0)
        {
            float zoom_ = zoom;
            if (escala != 0) zoom_ = escala * 100;
            try { gDPI = g.DpiX; } catch (Exception ex) { ArqLog.GeraLog(ex); }
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Filters a copy; brush strokes stay in lista.
            if (modoEditor) oLista = oLista.Where(d => d.Tipo != TipoDesenho.pincel).ToList();
            foreach (Desenho d in oLista)
            {
                Desenho tt = d.clone(false);
                // Page to control pixels: mX + MargemX + round(X * zoom / 100).
                tt.X = mX + MargemX + Convert.ToInt32(d.X * zoom_ / 100);
                tt.X2 = mX + MargemX + Convert.ToInt32(d.X2 * zoom_ / 100);
                tt.Y = mY + MargemY + Convert.ToInt32(d.Y * zoom_ / 100);
                tt.Y2 = mY + MargemY + Convert.ToInt32(d.Y2 * zoom_ / 100);
                tt.CorteX = mX + MargemX + Convert.ToInt32(d.CorteX * zoom_ / 100);
                tt.CorteX2 = mX + MargemX + Convert.ToInt32(d.CorteX2 * zoom_ / 100);
                tt.CorteY = mY + MargemY + Convert.ToInt32(d.CorteY * zoom_ / 100);
                tt.CorteY2 = mY + MargemY + Convert.ToInt32(d.CorteY2 * zoom_ / 100);
                if (d.Pontos != null)
                {
                    tt.Pontos = new List<Point>();
                    foreach (Point p in d.Pontos)
                    {
                        // Points get the same offset as the box.
                        tt.Pontos.Add(new Point(Convert.ToInt32(p.X * zoom_ / 100 + mX + MargemX), Convert.ToInt32(p.Y * zoom_ / 100) + mY + MargemY));
                    }
                }
                // Font sizes scale with zoom. Line thickness scales too, but never below 1 pixel,
                // except for stamps, which keep their own.
                tt.TamanhoFonte = (d.TamanhoFonte * zoom_ / 100);
                if (tt.Tipo != TipoDesenho.referencia)
                {
                    int esp = Convert.ToInt32(d.Espessura * zoom_ / 100);
                    if (esp < 1) tt.Espessura = 1; else tt.Espessura = esp;
                }
                // Sub-drawings come from the source item, so a subreport carries its children into
                // desenharSubrelatorio.
                tt.setSubs(d.getSubs());
                // An empty filter shows everything. Otherwise only items with a non-empty group
                // contained in grupoVisivel are drawn.
                if (grupoVisivel == "" || ((tt.GrupoVisivel ?? "") != "" && grupoVisivel.Contains(tt.GrupoVisivel ?? "")))
                {
                    // Rotates by Giro degrees around the centre of the scaled box; subreports
                    // rotate inside desenharSubrelatorio instead. ResetTransform afterwards clears
                    // every transform on g, including any the caller set.
                    if (d.Giro != 0 && d.Tipo != TipoDesenho.subrelatorio)
                    {
                        g.TranslateTransform((tt.X + tt.X2) / 2, (tt.Y + tt.Y2) / 2);
                        g.RotateTransform(d.Giro, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                        g.TranslateTransform(-(tt.X + tt.X2) / 2, -(tt.Y + tt.Y2) / 2);
                        g.Flush(System.Drawing.Drawing2D.FlushIntention.Sync);
                    }
                    // Measures recompute their text from page coordinates on every paint. Example:
                    // a length of 378 pixels at 96 dpi shows 378 * 25.4 / 96 = 100.0, and with
                    // dCalibragem 3.78 it shows 378 / 3.78 = 100.0.
                    if (d.Tipo == TipoDesenho.medida)
                    {
                        double calc = 0;
                        if (dCalibragem == 1)
                            calc = Calculos.CalcMedida(d.X, d.Y, d.X2, d.Y2) * 25.4 / dpiImagemAtual;
                        else
                            calc = Calculos.CalcMedida(d.X, d.Y, d.X2, d.Y2) / dCalibragem;
                        tt.Texto = calc.ToString("#0.0");
                        // Written back to the list item, so the PDF export and the rest of the
                        // program see the same value.
                        d.Texto = tt.Texto;
                    }
                    DesenhaObj(g, tt);
                    if (d.Giro != 0 && d.Tipo != TipoDesenho.subrelatorio)
                    {
                        g.ResetTransform();
                    }
                }
                // Subreports whose file ends in ".pla" are skipped here; DesenhaImagem draws them
                // over the image with the same base name instead. The margins are taken off the
                // offset because Desenhar adds them again.
                if (d.Tipo == TipoDesenho.subrelatorio && (d.Texto ?? "") != "" && !d.Texto.ToLower().EndsWith(".pla"))
                {
                    desenharSubrelatorio(g, tt.X - MargemX, tt.Y - MargemY, d, zoom_, tt, escala);
                }
            }
        }

        /// <summary>
        /// Rotates the whole subreport around the centre of comTamanho, draws its children through
        /// Desenhar, then resets the transform. PixelOffsetMode.Half stays set on g afterwards.
        /// </summary>
        public void desenharSubrelatorio(Graphics g, int mX, int mY, Desenho item, float novoZoom, Desenho comTamanho, float escala = 0)
        {
            if (item.Giro != 0)
            {
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                g.TranslateTransform((comTamanho.X + comTamanho.X2) / 2, (comTamanho.Y + comTamanho.Y2) / 2);
                g.RotateTransform(item.Giro, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                g.TranslateTransform(-(comTamanho.X + comTamanho.X2) / 2, -(comTamanho.Y + comTamanho.Y2) / 2);
                g.Flush(System.Drawing.Drawing2D.FlushIntention.Sync);
            }
            Desenhar(g, mX, mY, comTamanho.getSubs(), escala);
            if (item.Giro != 0)
            {
                g.ResetTransform();
            }
        }

        /// <summary>
        /// Draws selection handles in control pixels. Each square is drawn white at 8 pixels and
        /// then black at 6 pixels inside it, so it shows on any background. The rotate icon and
        /// angle appear for stamps, and for images unless they are cropped outside crop mode.
        /// </summary>
        public void Destacar(Graphics g, Desenho des)
        {
            if (des != null && des.Tipo != TipoDesenho.pincel)
            {
                Desenho tt = des.clone(false);
                tt.X = MargemX + Convert.ToInt32(des.X * zoom / 100);
                tt.X2 = MargemX + Convert.ToInt32(des.X2 * zoom / 100);
                tt.Y = MargemY + Convert.ToInt32(des.Y * zoom / 100);
                tt.Y2 = MargemY + Convert.ToInt32(des.Y2 * zoom / 100);
                tt.CorteX = MargemX + Convert.ToInt32(des.CorteX * zoom / 100);
                tt.CorteX2 = MargemX + Convert.ToInt32(des.CorteX2 * zoom / 100);
                tt.CorteY = MargemY + Convert.ToInt32(des.CorteY * zoom / 100);
                tt.CorteY2 = MargemY + Convert.ToInt32(des.CorteY2 * zoom / 100);

                Desenho temp = new Desenho();
                temp.X = tt.X;
                temp.X2 = tt.X2;
                if (tt.X > tt.X2)
                {
                    temp.X = tt.X2;
                    temp.X2 = tt.X;
                }
                temp.Y = tt.Y;
                temp.Y2 = tt.Y2;
                if (tt.Y > tt.Y2)
                {
                    temp.Y = tt.Y2;
                    temp.Y2 = tt.Y;
                }
                int dQuad = 4;
                int dQuad2 = 3;

                if (podeGirar && ((tt.Tipo == TipoDesenho.imagem && (corte || !tt.Cortar)) || tt.Tipo == TipoDesenho.referencia))
                {
                    int mTamAlcaX = 8;

                    int mX1 = (tt.X + tt.X2) / 2 - mTamAlcaX;
                    int mY1 = tt.Y2 + 15 - mTamAlcaX;
                    // The angle is written twice, black one pixel down and right and then white,
                    // giving a shadow that reads on light and dark images.
                    g.DrawString(tt.Giro.ToString() + "°", new Font("Arial", 8, System.Drawing.FontStyle.Regular), Brushes.Black, new PointF(mX1 + 1, mY1 - 14));
                    g.DrawString(tt.Giro.ToString() + "°", new Font("Arial", 8, System.Drawing.FontStyle.Regular), Brushes.White, new PointF(mX1, mY1 - 15));
                    g.DrawImage(Properties.Resources.rotate, mX1, mY1, mTamAlcaX * 2, mTamAlcaX * 2);
                }
                if (des.Tipo == TipoDesenho.seta3pontos && tt.Pontos.Count > 0)
                {
                    // The middle point is scaled by zoom but, unlike the corners, gets no margin
                    // offset.
                    Point pP = new Point(Convert.ToInt32(tt.Pontos[0].X * zoom / 100), Convert.ToInt32(tt.Pontos[0].Y * zoom / 100));
                    g.DrawRectangle(Pens.White, pP.X - dQuad, pP.Y - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.Black, pP.X - dQuad2, pP.Y - dQuad2, dQuad2 * 2, dQuad2 * 2);
                }
                // Start and end corners for all items but beziers. An item with Cortar set gets
                // them only in crop mode or when it is a text.
                if (tt.Tipo != TipoDesenho.bezier &&
                    ((corte || !tt.Cortar) || tt.Tipo == TipoDesenho.texto))
                {
                    g.DrawRectangle(Pens.White, tt.X - dQuad, tt.Y - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.White, tt.X2 - dQuad, tt.Y2 - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.Black, tt.X - dQuad2, tt.Y - dQuad2, dQuad2 * 2, dQuad2 * 2);
                    g.DrawRectangle(Pens.Black, tt.X2 - dQuad2, tt.Y2 - dQuad2, dQuad2 * 2, dQuad2 * 2);
                }
                // The other two corners, for circles, frames, texts, stamps, subreports, and
                // images unless they are cropped outside crop mode.
                if (!(tt.Tipo != TipoDesenho.circulo &&
                    ((tt.Tipo != TipoDesenho.imagem) || (!corte && tt.Cortar)) &&
                    tt.Tipo != TipoDesenho.quadro && tt.Tipo != TipoDesenho.texto && tt.Tipo != TipoDesenho.referencia)
                    || tt.Tipo == TipoDesenho.subrelatorio)
                {
                    g.DrawRectangle(Pens.White, tt.X2 - dQuad, tt.Y - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.White, tt.X - dQuad, tt.Y2 - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.Black, tt.X2 - dQuad2, tt.Y - dQuad2, dQuad2 * 2, dQuad2 * 2);
                    g.DrawRectangle(Pens.Black, tt.X - dQuad2, tt.Y2 - dQuad2, dQuad2 * 2, dQuad2 * 2);
                }
                if (tt.Tipo == TipoDesenho.quadro)
                {
                    g.DrawRectangle(Pens.White, tt.X - dQuad, (tt.Y + tt.Y2) / 2 - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.White, tt.X2 - dQuad, (tt.Y + tt.Y2) / 2 - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.White, (tt.X + tt.X2) / 2 - dQuad, tt.Y - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.White, (tt.X + tt.X2) / 2 - dQuad, tt.Y2 - dQuad, dQuad * 2, dQuad * 2);

                    g.DrawRectangle(Pens.Black, tt.X - dQuad2, (tt.Y + tt.Y2) / 2 - dQuad2, dQuad2 * 2, dQuad2 * 2);
                    g.DrawRectangle(Pens.Black, tt.X2 - dQuad2, (tt.Y + tt.Y2) / 2 - dQuad2, dQuad2 * 2, dQuad2 * 2);
                    g.DrawRectangle(Pens.Black, (tt.X + tt.X2) / 2 - dQuad2, tt.Y - dQuad2, dQuad2 * 2, dQuad2 * 2);
                    g.DrawRectangle(Pens.Black, (tt.X + tt.X2) / 2 - dQuad2, tt.Y2 - dQuad2, dQuad2 * 2, dQuad2 * 2);
                }
                if (tt.Tipo == TipoDesenho.linha)
                {
                    g.FillRectangle(Brushes.White, (tt.X + tt.X2) / 2 - dQuad2, (tt.Y + tt.Y2) / 2 - dQuad2, dQuad2 * 2, dQuad2 * 2);
                    g.FillRectangle(Brushes.Black, (tt.X + tt.X2) / 2 - dQuad2, (tt.Y + tt.Y2) / 2 - dQuad2, dQuad2 * 2, dQuad2 * 2);
                }
                // Crop corners are drawn in yellow; the crop frame itself appears only in crop
                // mode.
                if ((des.Cortar || corte) && tt.Tipo == TipoDesenho.imagem)
                {
                    if (corte) g.DrawRectangle(Pens.LightGreen, tt.CorteX, tt.CorteY, tt.CorteX2 - tt.CorteX, tt.CorteY2 - tt.CorteY);

                    g.DrawRectangle(Pens.Yellow, tt.CorteX - dQuad, tt.CorteY - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.Yellow, tt.CorteX2 - dQuad, tt.CorteY2 - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.Yellow, tt.CorteX2 - dQuad, tt.CorteY - dQuad, dQuad * 2, dQuad * 2);
                    g.DrawRectangle(Pens.Yellow, tt.CorteX - dQuad, tt.CorteY2 - dQuad, dQuad * 2, dQuad * 2);
                }
            }
        }

        /// <summary>
        /// Clears the vectors that DesenhaImagem collected from "DX=" tags, before a new
        /// gravarVetores run.
        /// </summary>
        internal void limparGravar()
        {
            paraGravar.Clear();
        }

        /// <summary>
        /// Removing the cache entry makes the next paint reload the image from disk. The key is
        /// built as in carregarImagem, with "[pag]" replaced.
        /// </summary>
        public void atualizarImagem(Desenho obj)
        {
            // A null text becomes "" on the item itself.
            if (obj.Texto == null) obj.Texto = "";
            imagens.Remove(obj.Texto.Replace("[pag]", sufixoPagina).ToLower());
        }

        /// <summary>
        /// Draws one item already in control pixels. A shadowed item first draws a black copy
        /// shifted by one pixel, with Sombra turned off so the recursion stops. Any exception ends
        /// this item silently, and the caller moves on to the next.
        /// </summary>
        private void DesenhaObj(Graphics g, Desenho obj)
        {
            try
            {
                if (obj.Sombra)
                {
                    int fator = 1;
                    Desenho sombra = obj.clone(false);
                    sombra.Sombra = false;
                    sombra.Cor = Color.Black.ToArgb();
                    sombra.X += fator;
                    sombra.Y += fator;
                    sombra.X2 += fator;
                    sombra.Y2 += fator;
                    DesenhaObj(g, sombra);
                }


                // Pen in the item's colour and thickness. A bezier with thickness 0 uses its font
                // size as the width.
                Pen p = new Pen(Color.FromArgb(obj.Cor));
                p.Width = obj.Espessura;
                if (obj.Tipo == TipoDesenho.bezier && obj.Espessura == 0)
                {
                    p.Width = obj.TamanhoFonte;
                }
                // Brush strokes and anatomical points are filled circles of radius Espessura
                // centred on X,Y. A tagged point gets its tag in red bold at 2 * Espessura points,
                // 5 pixels right and 15 up.
                if (obj.Tipo == TipoDesenho.pincel || obj.Tipo == TipoDesenho.pontoAnatomico)
                {
                    SolidBrush sb = new SolidBrush(Color.FromArgb(obj.Cor));
                    g.FillEllipse(sb, obj.X - obj.Espessura, obj.Y - obj.Espessura, 2 * obj.Espessura, 2 * obj.Espessura);
                    if (obj.Tipo == TipoDesenho.pontoAnatomico && (obj.Tag ?? "") != "")
                    {
                        Font f_ = new Font("Arial", 2 * obj.Espessura, System.Drawing.FontStyle.Bold);
                        g.DrawString(obj.Tag, f_, new SolidBrush(Color.Red), obj.X + 5, obj.Y - 15);
                    }
                }
                if (obj.Tipo == TipoDesenho.linha || obj.Tipo == TipoDesenho.medida || obj.Tipo == TipoDesenho.carie)
                {

                    // The line width comes from the item in lista with the same Id, not from the
                    // scaled clone, times zoom. Both ends get a short crossbar cap, and the line
                    // is drawn in black one pixel off first, then in its colour, as a shadow.
                    if (obj.Tipo == TipoDesenho.medida)
                    {
                        var desenhoOriginal = lista.Where(d => d.Id == obj.Id).FirstOrDefault();
                        float Larg = desenhoOriginal.Espessura * zoom / 100;
                        var lApont = new System.Drawing.Pen(Color.Black, Larg);
                        var cap = new System.Drawing.Drawing2D.AdjustableArrowCap(5, 5);
                        cap.Filled = false;
                        using (var arrowPath = new System.Drawing.Drawing2D.GraphicsPath())
                        {
                            arrowPath.AddLine(3, 0, -3, 0);
                            using (var arrowCap = new System.Drawing.Drawing2D.CustomLineCap(null, arrowPath))
                            {
                                lApont.CustomStartCap = arrowCap;
                                lApont.CustomEndCap = arrowCap;
                            }
                        }
                        g.DrawLine(lApont, obj.X2 + 1, obj.Y2 + 1, obj.X + 1, obj.Y + 1);
                        lApont.Color = Color.FromArgb(obj.Cor);
                        g.DrawLine(lApont, obj.X2, obj.Y2, obj.X, obj.Y);
                    }
                    else
                        g.DrawLine(p, obj.X, obj.Y, obj.X2, obj.Y2);
                }
                // Arrows are drawn from X2,Y2 to X,Y, so the 5 by 5 arrow head (the start cap)
                // lands at X2,Y2. "ST" makes the head hollow and ends the line in an open fork;
                // "SC" ends it in a small ring cap scaled three times.
                if (obj.Tipo == TipoDesenho.seta || obj.Tipo == TipoDesenho.seta3pontos)
                {
                    Pen lapis = new Pen(Color.FromArgb(obj.Cor), obj.Espessura);
                    System.Drawing.Drawing2D.AdjustableArrowCap capa = new System.Drawing.Drawing2D.AdjustableArrowCap(5, 5);
                    if (obj.Estilo == "ST")
                    {
                        capa.Filled = false;
                        using (var arrowPath = new System.Drawing.Drawing2D.GraphicsPath())
                        {
                            arrowPath.AddLine(0, 0, -3, 3);
                            arrowPath.AddLine(0, 0, 3, 3);
                            using (var arrowCap = new System.Drawing.Drawing2D.CustomLineCap(null, arrowPath))
                            {
                                lapis.CustomEndCap = arrowCap;
                            }
                        }
                    }
                    if (obj.Estilo == "SC")
                    {
                        using (var capP = new System.Drawing.Drawing2D.GraphicsPath())
                        {
                            capP.AddEllipse(-0.5f, -0.5f, 1f, 1f);
                            using (var arrowCap = new System.Drawing.Drawing2D.CustomLineCap(null, capP))
                            {
                                arrowCap.WidthScale = 3.0f;
                                lapis.CustomEndCap = arrowCap;
                            }
                        }
                    }
                    lapis.CustomStartCap = capa;
                    // A three-point arrow runs from X2,Y2 through Pontos[0] to X,Y as one
                    // polyline.
                    if (obj.Tipo == TipoDesenho.seta3pontos && obj.Pontos.Count > 0)
                    {
                        List<Point> pp = new List<Point>();
                        pp.Add(new Point(obj.X2, obj.Y2));
                        pp.Add(new Point(obj.Pontos[0].X, obj.Pontos[0].Y));
                        pp.Add(new Point(obj.X, obj.Y));
                        g.DrawLines(lapis, pp.ToArray());
                    }
                    else
                        g.DrawLine(lapis, obj.X2, obj.Y2, obj.X, obj.Y);
                }
                // "BF" fills and any other style outlines. 0 and 16777215 have no alpha byte set,
                // so they are mapped to the stock opaque black and white brushes instead of a
                // transparent colour.
                if (obj.Tipo == TipoDesenho.circulo)
                {
                    if (obj.Estilo == "BF")
                    {
                        Brush b = new SolidBrush(Color.FromArgb(obj.Cor));
                        if (obj.Cor == 0) b = Brushes.Black;
                        else if (obj.Cor == 16777215) b = Brushes.White;
                        g.FillEllipse(b, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    }
                    else
                        g.DrawEllipse(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                }
                // Same fill rule as circles.
                if (obj.Tipo == TipoDesenho.quadro)
                {
                    if (obj.Estilo == "BF")
                    {
                        Brush b = new SolidBrush(Color.FromArgb(obj.Cor));
                        if (obj.Cor == 0) b = Brushes.Black;
                        else if (obj.Cor == 16777215) b = Brushes.White;
                        g.FillRectangle(b, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    }
                    else
                    {
                        g.DrawRectangle(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    }
                }
                // The font size is scaled by dpiImagemAtual over the device DPI, so size 12 with
                // an image at 192 dpi on a 96-dpi screen becomes 24. The alignment letters in
                // Estilo are checked C, then L, then R, so L beats C and R beats both.
                if (obj.Tipo == TipoDesenho.texto || obj.Tipo == TipoDesenho.referencia)
                {
                    FontStyle fs1 = FontStyle.Regular;
                    if (obj.Negrito) fs1 |= FontStyle.Bold;
                    if (obj.Sublinhado) fs1 |= FontStyle.Underline;
                    if (obj.Italico) fs1 |= FontStyle.Italic;
                    Font f = new Font(obj.Fonte, obj.TamanhoFonte * (float)dpiImagemAtual / g.DpiX, fs1);
                    SolidBrush sb = new SolidBrush(Color.FromArgb(obj.Cor));
                    if (obj.Texto == null || obj.Texto.Length == 0) g.DrawRectangle(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    string texto = TraduzTagDicionario((obj.Texto ?? ""));

                    StringFormat sf = new StringFormat();
                    if (obj.Estilo == null) obj.Estilo = "L";
                    if (obj.Estilo.Contains("C")) sf.Alignment = StringAlignment.Center;
                    if (obj.Estilo.Contains("L")) sf.Alignment = StringAlignment.Near;
                    if (obj.Estilo.Contains("R")) sf.Alignment = StringAlignment.Far;
                    // A stamp with a matching PNG in the stamp folder is drawn as that image
                    // stretched to the box; otherwise it is drawn as text.
                    if (obj.Tipo == TipoDesenho.referencia && File.Exists(CaminhoCarimbo + "/" + obj.Tag + ".png"))
                    {
                        // Loaded once per tag and colour, with the file opened for shared read and
                        // write.
                        if (!imagensCarimbo.ContainsKey(obj.Tag.ToLower() + obj.Cor.ToString()))
                        {
                            using (FileStream fs = File.Open(CaminhoCarimbo + "/" + obj.Tag + ".png", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {

                                using (var im_ = Image.FromStream(fs))
                                {
                                    // Opacity is the alpha of Cor times 0.0039, about alpha / 256.
                                    // The clone is what gets stored, because the loaded image and
                                    // its stream are disposed at the end of the using blocks.
                                    imagensCarimbo.Add(obj.Tag.ToLower() + obj.Cor.ToString(), Funcoes.ChangeOpacity((Image)im_.Clone(), 0.0039F * Color.FromArgb(obj.Cor).A));
                                    im_.Dispose();
                                }
                            }
                        }
                        g.DrawImage(imagensCarimbo[obj.Tag.ToLower() + obj.Cor.ToString()], obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    }
                    else
                    {

                        // Plain left or centred text is drawn from its top-left point without
                        // wrapping. Cropped or right-aligned text is laid out inside the box.
                        if (!obj.Cortar && (sf.Alignment != StringAlignment.Far))
                            g.DrawString(texto, f, sb, new Point(obj.X, obj.Y));
                        else
                            g.DrawString(texto, f, sb, new Rectangle(obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y), sf);
                    }
                }
                // Caries also get a 10-pixel dot at the start point, on top of the line drawn
                // above.
                if (obj.Tipo == TipoDesenho.carie)
                {
                    SolidBrush sb = new SolidBrush(Color.FromArgb(obj.Cor));
                    g.FillEllipse(sb, obj.X - 5, obj.Y - 5, 10, 10);

                }
                // Measure label. With two Pontos it sits at Pontos[0]; otherwise it is placed 14
                // pixels, times zoom and the DPI factor, from the start point.
                if (obj.Tipo == TipoDesenho.medida)
                {
                    System.Drawing.FontStyle fs1 = System.Drawing.FontStyle.Regular;
                    if (obj.Negrito) fs1 |= System.Drawing.FontStyle.Bold;
                    if (obj.Sublinhado) fs1 |= System.Drawing.FontStyle.Underline;
                    if (obj.Italico) fs1 |= System.Drawing.FontStyle.Italic;
                    System.Drawing.Font f = new System.Drawing.Font(obj.Fonte, obj.TamanhoFonte * (float)dpiImagemAtual / g.DpiX, fs1);

                    if (obj.Pontos != null && obj.Pontos.Count == 2)
                    {
                        g.DrawString(obj.Texto, f, Brushes.Black, obj.Pontos[0].X + 1, obj.Pontos[0].Y + 1);
                        g.DrawString(obj.Texto, f, new SolidBrush(Color.FromArgb(obj.Cor)), obj.Pontos[0].X, obj.Pontos[0].Y);
                    }
                    else
                    {
                        SizeF siz = g.MeasureString(obj.Texto, f);
                        double txtRaio = 14 * (zoom / 100) * (float)dpiImagemAtual / g.DpiX;
                        double txtAngulo = 3.14;
                        // The label angle is the line's angle from angRadiano2 plus 3.14, about
                        // half a turn. iPosinv -1 flips the offset through the start point, which
                        // happens when the end lies left of the start or straight above or below
                        // it.
                        double rAV = Calculos.angRadiano2(obj.X, obj.Y, obj.X2, obj.Y2);
                        double txtAnguloFim, txtAnguloVer;
                        int iPosinv = 1;

                        if ((obj.X2 > obj.X)) { iPosinv = 1; } else { iPosinv = -1; }
                        if (obj.X2 == obj.X && obj.Y2 < obj.Y) { iPosinv = -1; }
                        if (obj.X2 == obj.X && obj.Y2 > obj.Y) { iPosinv = -1; }

                        txtAnguloFim = txtAngulo + rAV;
                        // posicao pre definida em relacao a x1 e y1 calcula a posicao do novo ponto no circulo ao redor de X1,Y1
                        txtAnguloVer = iPosinv;
                        double txtX = (obj.X + Math.Cos(txtAnguloFim) * txtRaio * txtAnguloVer);

                        double txtY = (obj.Y + Math.Sin(txtAnguloFim) * txtRaio * txtAnguloVer);

                        // The label is centred on that point by half its height, and by its width
                        // over 2, or over 2.3 for leftward lines.
                        double divisorLargura = 2.0;
                        if (obj.X2 < obj.X) divisorLargura = 2.3;
                        Point txtPos = new Point((int)(txtX - (siz.Width / (divisorLargura))), (int)(txtY - (siz.Height / 2.0)));
                        //posição texto
                        g.DrawString(obj.Texto, f, Brushes.Black, txtPos.X + 1, txtPos.Y + 1);
                        g.DrawString(obj.Texto, f, new SolidBrush(Color.FromArgb(obj.Cor)), txtPos.X, txtPos.Y);
                    }
                }
                // Image items: no file name draws the outline, a name with "*" lays out every
                // matching file, and anything else goes to DesenhaImagem.
                if (obj.Tipo == TipoDesenho.imagem && pintarImagens)
                {
                    if (obj.Texto == null || obj.Texto.Length == 0) g.DrawRectangle(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    else if (obj.Texto.Contains("*"))
                    {
                        // Wildcard layout: each match is drawn in a 100 by 150 box to the right of
                        // the previous one, advancing by the width the last fitted drawing used.
                        // Past X2 it wraps to a new row, lower by the last height. ultimaLarg and
                        // ultimaAlt change only in the fit branch of DesenhaImagem.
                        string caminho = TraduzTagsImagens(obj.Texto);

                        string nomeArquivo = Path.GetFileName(caminho);
                        caminho = Path.GetDirectoryName(caminho);

                        DirectoryInfo dir = new DirectoryInfo(caminho);
                        // Uses the wildcard matching of DirectoryInfo.GetFiles. A folder that does
                        // not exist throws, and the catch at the end swallows it.
                        FileInfo[] files = dir.GetFiles(nomeArquivo);
                        double iLargTot = 0;
                        int iLinhaTot = 0;
                        foreach (FileInfo fi in files)
                        {
                            Desenho novo = new Desenho();
                            Funcoes.Mapear(novo, obj);
                            novo.Texto = caminho + "/" + fi.Name;
                            novo.X = Convert.ToInt32(iLargTot) + obj.X;
                            novo.X2 = novo.X + 100;
                            novo.Y = obj.Y + iLinhaTot;

                            novo.Y2 = novo.Y + 150;
                            novo.EstiloImagem = obj.EstiloImagem;
                            DesenhaImagem(novo, g);
                            iLargTot += ultimaLarg;
                            if (iLargTot + obj.X > obj.X2)
                            {
                                iLargTot = 0;
                                iLinhaTot += Convert.ToInt32(ultimaAlt);
                            }
                        }
                    }
                    else
                    {
                        DesenhaImagem(obj, g);
                    }
                }
                if (obj.Tipo == TipoDesenho.xis)
                {
                    g.DrawLine(p, obj.X, obj.Y, obj.X2, obj.Y2);
                    g.DrawLine(p, obj.X2, obj.Y, obj.X, obj.Y2);
                }

                // DrawBeziers expects 1 + 3n points, the same layout selecionar samples.
                if (obj.Tipo == TipoDesenho.bezier && obj.Pontos != null)
                {
                    g.DrawBeziers(p, obj.Pontos.ToArray());
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Expands a text item's tags. A "$." path is answered from the JSON file alone. Otherwise
        /// the steps run in order: age, date, time and page tags; every non-empty "=Key" in the
        /// text from the dictionary; a "[tab]" table; the phrase translations. Last, for a text
        /// that is still a single tag, the dictionary, DICOM elements, the DataSet and the object's
        /// properties are tried. Errors are logged, and the text reached so far is returned.
        /// </summary>
        public string TraduzTagDicionario(string texto)
        {
            string textoSaida = texto;
            try
            {
                if (textoSaida.StartsWith("$.") && jsonObject != null)
                {
                    // SelectToken on the loaded JSON; a path with no match gives "".
                    var token = jsonObject.SelectToken(textoSaida);
                    return token?.ToString() ?? "";
                }
                if (dicionario != null)
                {

                    // "Idade" is computed once and stored in the dictionary. The keys Idade,
                    // DataAtendimento and DataNasc must all exist; otherwise the lookup throws and
                    // the text comes back as it was.
                    if ((dicionario["Idade"] ?? "") == "")
                    {
                        dicionario["Idade"] = Funcoes.calculaIdade(dicionario["DataAtendimento"], dicionario["DataNasc"]);
                    }
                    // Detected ignoring case, but only the spellings "=Age" and "=age" are
                    // replaced, with the age text's "a" turned into "y".
                    if (Funcoes.Contains(textoSaida, "=Age", StringComparison.InvariantCultureIgnoreCase))
                    {
                        textoSaida = textoSaida.Replace("=Age", Funcoes.calculaIdade(dicionario["DataAtendimento"], dicionario["DataNasc"]).Replace("a", "y"));
                        textoSaida = textoSaida.Replace("=age", Funcoes.calculaIdade(dicionario["DataAtendimento"], dicionario["DataNasc"]).Replace("a", "y"));
                    }
                    if (textoSaida.Contains("=data")) // dd/MM/yyyy
                    {
                        // The date follows the configured culture: "en-us" gives month first,
                        // anything else day first.
                        if (Configuracoes.ativo.Cultura.ToLower() == "en-us") textoSaida = textoSaida.Replace("=data", DateTime.Now.Date.ToString("MM/dd/yyyy"));
                        else textoSaida = textoSaida.Replace("=data", DateTime.Now.Date.ToString("dd/MM/yyyy"));
                    }
                    if (textoSaida.Contains("=hora")) textoSaida = textoSaida.Replace("=hora", DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss"));
                    // The page counters are set by criaPDF; on screen both are 0.
                    if (textoSaida.Contains("=nPg")) textoSaida = textoSaida.Replace("=nPg", nPg.ToString());
                    if (textoSaida.Contains("=pgAtual")) textoSaida = textoSaida.Replace("=pgAtual", pgAtual.ToString());
                    foreach (string chave in dicionario.Keys)
                    {
                        // Embedded replacement: every "=Key" anywhere in the text, for each key
                        // with a non-empty value. Keys with empty values leave their tags for the
                        // whole-text steps below.
                        if (textoSaida != null && (dicionario[chave] ?? "") != "") textoSaida = textoSaida.Replace("=" + chave, dicionario[chave]);
                    }
                    // A text holding "[tab]" is itself used as a dictionary key, whose value has
                    // lines of the form "label;value"; each becomes "label    =    value". Blank
                    // lines are skipped, and a line without ';' throws and ends the expansion.
                    if (textoSaida.Contains("[tab]"))
                    {
                        string rSaida = "";
                        foreach (string linha in dicionario[textoSaida].Split('\n').Where(l => l.Trim() != ""))
                        {
                            var sp = linha.Split(';');
                            rSaida += sp[0] + "    =    " + sp[1] + "\n";
                        }
                        textoSaida = rSaida;
                    }
                }
                if (traducaoFrases != null && traducaoFrases.Count > 0)
                {
                    // Exact match on the whole expanded text only.
                    if (traducaoFrases.ContainsKey(textoSaida)) textoSaida = traducaoFrases[textoSaida];
                }
                // Whole-text tag: the lookup uses the original text minus "=", so "=Nome" finds
                // the key "Nome". When the key is absent the original is kept, so the DICOM,
                // DataSet and object steps can still try it.
                if (textoSaida.StartsWith("="))
                {
                    textoSaida = texto.Substring(1);
                    if (dicionario != null && dicionario.ContainsKey(textoSaida)) textoSaida = dicionario[textoSaida];
                    else textoSaida = texto;
                }
                if (textoSaida.StartsWith("=") && dicomInfo != null)
                {
                    // DICOM element names must match exactly, case included.
                    GalteVan.dmp.Element el = dicomInfo.Elements.Where(e => textoSaida == "=" + e.Name).FirstOrDefault();
                    if (el != null) textoSaida = el.Value;
                }
                // "=Table.Column" reads the first row of that table, and "=Column" the first row
                // of the first table. An absent table, row or column throws and is logged.
                if (textoSaida.StartsWith("=") && dataset != null)
                {
                    if (textoSaida.Contains("."))
                    {
                        textoSaida = texto.Substring(1);
                        string[] partes = textoSaida.Split('.');
                        textoSaida = dataset.Tables[partes[0]].Rows[0][partes[1]]?.ToString() ?? "";
                    }
                    else
                    {
                        textoSaida = texto.Substring(1);
                        textoSaida = dataset.Tables[0].Rows[0][textoSaida]?.ToString() ?? "";
                    }
                }
                // Object properties accept "=" or "#". "[f_data]" formats a DateTime property as
                // dd/MM/yyyy and "[f_hora]" as HH:mm; a null date makes the cast throw. Example:
                // "#Paciente.Nome" reads Paciente, then its Nome.
                if ((textoSaida.StartsWith("=") || textoSaida.StartsWith("#")) && qualquerCoisa != null)
                {
                    textoSaida = texto.Substring(1);
                    if (textoSaida.EndsWith("[f_data]"))
                    {
                        DateTime dt = (DateTime)(getValorProp(textoSaida.Replace("[f_data]", ""), qualquerCoisa) as DateTime?);
                        textoSaida = dt.ToString("dd/MM/yyyy");
                    }
                    else if (textoSaida.EndsWith("[f_hora]"))
                    {
                        DateTime dt = (DateTime)(getValorProp(textoSaida.Replace("[f_hora]", ""), qualquerCoisa) as DateTime?);
                        textoSaida = dt.ToString("HH:mm");
                    }
                    else textoSaida = getValorProp(textoSaida, qualquerCoisa)?.ToString() ?? "";
                }
            }
            catch (Exception ex)
            {
                ArqLog.GeraLog(ex);
            }
            // In the editor an empty result shows the tag itself, so unfilled fields stay visible.
            if (textoSaida == "" && modoEditor) return texto;
            return textoSaida;
        }

        /// <summary>
        /// Resolves a dotted path one property at a time: "Paciente.Endereco.Cidade" reads
        /// Paciente, then Endereco on it, then Cidade. A name is matched exactly first, then
        /// ignoring case, and "paciente1" falls back to "Paciente". A name with no match makes
        /// First throw, and a null on the way throws in GetType.
        /// </summary>
        public static object getValorProp(string nomeProp, object origem)
        {
            if (nomeProp.Contains("."))
            {
                string nomePropEsq = nomeProp.Substring(0, nomeProp.IndexOf('.'));
                object valPropEsq = getValorProp(nomePropEsq, origem);
                return getValorProp(nomeProp.Substring(nomeProp.IndexOf('.') + 1), valPropEsq);
            }
            PropertyInfo[] props = GetProperties(origem);
            var props2 = props.Where(p => p.Name == nomeProp);
            if (props2.Count() == 0) props2 = props.Where(p => p.Name.ToLower() == nomeProp.ToLower());
            if (nomeProp.ToLower() == "paciente1" && props2.Count() == 0) props2 = props.Where(p => p.Name == "Paciente");

            return props2.First().GetValue(origem, null);
        }

        private static PropertyInfo[] GetProperties(object obj)
        {
            return obj.GetType().GetProperties();
        }

        /// <summary>
        /// Counters for the "=pgAtual" and "=nPg" tags, kept by criaPDF.
        /// </summary>
        int pgAtual = 0;
        int nPg = 0;

        /// <summary>
        /// Created on first use by getPontoXY.
        /// </summary>
        private PontosCalculadosBLL pontosCalculadosBLL;

        /// <summary>
        /// Set by setPastaAvulsa from dicom.xml and read by the DICOM step of TraduzTagDicionario.
        /// </summary>
        public dmp.DicomInfo dicomInfo;

        /// <summary>
        /// Expands path tags. The whole path is lowercased first, so tags match only in lowercase,
        /// and the result is lowercase except for the inserted values, which keep their case.
        /// </summary>
        public string TraduzTagsImagens(string arquivo)
        {
            if ((arquivo ?? "") == "") return "";
            string rt = arquivo.ToLower();

            rt = rt.Replace("[paciente]", prefixoImagemAtendimento);
            rt = rt.Replace("[torteza]", prefixoTORTEZA);
            rt = rt.Replace("[rels]", prefixoTORTEZA + "/impressao");
            rt = rt.Replace("[rel]", nomeRel);
            // Redirects absolute paths under the base images folder, or under the data folder's
            // "base" subfolder, to the current patient prefix.
            rt = rt.Replace(Funcoes.pastaTORTEZA + "imagens/base/", prefixoImagemAtendimento);
            if ((Configuracoes.ativo.CaminhoDados ?? "") != "")
            {
                rt = rt.Replace(Configuracoes.ativo.CaminhoDados + "\\base\\", prefixoImagemAtendimento);
                rt = rt.Replace(Configuracoes.ativo.CaminhoDados + "/base/", prefixoImagemAtendimento);
            }
            rt = rt.Replace("[tema]", caminhoTema);
            rt = rt.Replace("[avulsas]", pastaImagensAvulsas);
            rt = rt.Replace("[pag]", sufixoPagina);
            if (dicionario != null)
            {
                // The photo tags are filled only when both keys are present.
                if (dicionario.ContainsKey("FotoPaciente") && dicionario.ContainsKey("FotoDentista"))
                {
                    rt = rt.Replace("[fotopaciente]", dicionario["FotoPaciente"]);
                    rt = rt.Replace("[fotodentista]", dicionario["FotoDentista"]);
                }
            }
            rt = rt.Replace("[imagens]", Configuracoes.ativo.CaminhoImagens);
            try
            {
                if (dicionario != null && dicionario.ContainsKey("Paciente1"))
                {
                    // The last six characters of the patient prefix are swapped for another
                    // patient's value: with prefix "d:/img/p00042" and Paciente2 "p00077",
                    // "[paciente2]" becomes "d:/img/p00077". An absent key throws after the
                    // earlier ones were replaced, and the rest are skipped.
                    rt = rt.Replace("[paciente1]", prefixoImagemAtendimento.Substring(0, prefixoImagemAtendimento.Length - 6) + dicionario["Paciente1"]);
                    rt = rt.Replace("[paciente2]", prefixoImagemAtendimento.Substring(0, prefixoImagemAtendimento.Length - 6) + dicionario["Paciente2"]);
                    rt = rt.Replace("[paciente3]", prefixoImagemAtendimento.Substring(0, prefixoImagemAtendimento.Length - 6) + dicionario["Paciente3"]);
                    rt = rt.Replace("[paciente4]", prefixoImagemAtendimento.Substring(0, prefixoImagemAtendimento.Length - 6) + dicionario["Paciente4"]);
                    rt = rt.Replace("[paciente5]", prefixoImagemAtendimento.Substring(0, prefixoImagemAtendimento.Length - 6) + dicionario["Paciente5"]);
                    rt = rt.Replace("[paciente6]", prefixoImagemAtendimento.Substring(0, prefixoImagemAtendimento.Length - 6) + dicionario["Paciente6"]);
                }
            }
            catch
            {

            }
            try
            {
                // A null dictionary or no "Cliente" key leaves "[cliente]" in the path.
                rt = rt.Replace("[cliente]", dicionario["Cliente"]);
            }
            catch (Exception) { }
            return rt;
        }
        /// <summary>
        /// Draws one image item in control pixels. It loads the image through the cache and applies
        /// mirroring. It then sizes the image by EstiloImagem: "N" natural size, "R" or "E"
        /// physical size with enlargement and reduction, "P" stretched, anything else fitted. Last
        /// it draws a subreport with the same base name over it, and any "DX=" vectors from its
        /// tag. Failures are logged with the item text.
        /// </summary>
        public void DesenhaImagem(Desenho obj, Graphics g)
        {
            try
            {
                float wShow = 0;
                float hShow = 0;
                float hI = 0;
                float wI = 0;
                int iX1 = obj.X;
                int iY1 = obj.Y;
                carregarImagem(obj);
                hI = (obj.Y2 - obj.Y);
                wI = (obj.X2 - obj.X);
                // Editor placeholder: a red frame with the file name (minus "[paciente]") centred
                // in it, drawn before and under the image.
                if (obj.Estilo == "." && modoEditor)
                {
                    g.DrawRectangle(Pens.Red, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    String fraseV = Path.GetFileName(obj.Texto).ToLower().Replace("[paciente]", "");
                    Font fnt = new Font(obj.Fonte, 14 * zoom / 100, System.Drawing.FontStyle.Regular);
                    SizeF fnts = g.MeasureString(fraseV, fnt);
                    g.DrawString(fraseV, fnt, Brushes.Red, (obj.X2 + obj.X) / 2f - fnts.Width / 2, (obj.Y2 + obj.Y) / 2f - fnts.Height / 2);
                }

                string sRetr = (obj.Texto ?? "");
                sRetr = sRetr.Replace("[pag]", sufixoPagina);
                // Same key carregarImagem used. A failed load leaves no entry, so the indexer
                // throws and the outer catch logs it.
                Image img = imagens[sRetr.ToLower()];
                // The horizontal mirror is FlipX; Rotate180FlipX below amounts to a vertical flip.
                if (obj.EspelharHorizontal && !EspelhadasHorizontal.Contains(obj.Id))
                {
                    img.RotateFlip(RotateFlipType.RotateNoneFlipX); EspelhadasHorizontal.Add(obj.Id);
                }
                else
                    if (!obj.EspelharHorizontal && EspelhadasHorizontal.Contains(obj.Id))
                {
                    img.RotateFlip(RotateFlipType.RotateNoneFlipX); EspelhadasHorizontal.Remove(obj.Id);
                }
                if (obj.EspelharVertical && !EspelhadasVertical.Contains(obj.Id))
                {
                    img.RotateFlip(RotateFlipType.Rotate180FlipX); EspelhadasVertical.Add(obj.Id);
                }
                else
                    if (!obj.EspelharVertical && EspelhadasVertical.Contains(obj.Id))
                {
                    img.RotateFlip(RotateFlipType.Rotate180FlipX); EspelhadasVertical.Remove(obj.Id);
                }
                // Fit: the smaller ratio scales both sides, so the image fits the box with its
                // shape kept. Example: a 300x200 box and a 600x600 image give 0.5 and 0.333, so
                // the image is drawn 200x200, centred 50 pixels in from X.
                float wIP = wI / img.Width;
                float hIP = hI / img.Height;
                float escalarPg = 1;
                if (wIP < hIP)
                {
                    wShow = img.Width * wIP;
                    hShow = img.Height * wIP;
                }
                else
                {
                    wShow = img.Width * hIP;
                    hShow = img.Height * hIP;
                }
                iX1 = obj.X + Convert.ToInt32((wI - wShow) / 2);
                iY1 = obj.Y + Convert.ToInt32((hI - hShow) / 2);
                ultimoDX = iX1;
                ultimoDY = iY1;
                // Natural size. On a 96-dpi device the image is sized by its own DPI and zoomed:
                // 1200 pixels at 300 dpi become 384, or 576 at zoom 150. On other devices it is
                // drawn unscaled. The "both negative" case is a box inverted on both axes.
                if ((wShow < 0 && hShow < 0) || obj.EstiloImagem == "N")
                {
                    if (g.DpiX == 96)
                    {

                        int iwShow = Convert.ToInt32((img.Width / img.HorizontalResolution) * g.DpiX);
                        int ihShow = Convert.ToInt32((img.Height / img.HorizontalResolution) * g.DpiY);
                        if (obj.Cortar)
                        {
                            // The crop source is the crop's offset from the box origin, read as
                            // image pixels.
                            Rectangle novoD = new Rectangle(obj.CorteX - obj.X, obj.CorteY - obj.Y, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY);
                            g.DrawImage(img, new RectangleF(obj.CorteX, obj.CorteY, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY), novoD, GraphicsUnit.Pixel);
                        }
                        else
                            g.DrawImage(img, iX1, iY1, Convert.ToInt32(iwShow * zoom / 100), Convert.ToInt32(ihShow * zoom / 100));
                    }
                    else
                    {
                        if (obj.Cortar)
                        {
                            Rectangle novoD = new Rectangle(obj.CorteX - obj.X, obj.CorteY - obj.Y, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY);
                            g.DrawImage(img, new RectangleF(obj.CorteX, obj.CorteY, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY), novoD, GraphicsUnit.Pixel);
                        }
                        else
                            g.DrawImage(img, iX1, iY1);
                    }
                }
                else if (obj.EstiloImagem == "R" || obj.EstiloImagem == "E")
                {
                    // Both factors multiply both axes: Ampliacao 10 and Reducao 5 give 1.10 * 0.95
                    // = 1.045. A handler of RequestAmplicaoReducao may change them per file.
                    double escalaX = 1 + obj.Ampliacao / 100.0;
                    double escalaY = 1 - obj.Reducao / 100.0;
                    if (RequestAmplicaoReducao != null)
                    {
                        RequestAmplicaoReducao(obj.Texto, ref escalaX, ref escalaY);
                    }
                    // Physical size: inches (pixels over the image's horizontal DPI) times the
                    // device DPI and the factor.
                    int iwShow = Convert.ToInt32((img.Width / img.HorizontalResolution) * g.DpiX * escalaX * escalaY);
                    int ihShow = Convert.ToInt32((img.Height / img.HorizontalResolution) * g.DpiY * escalaX * escalaY);
                    // escalarPg is device pixels per image pixel; it later scales an overlaid
                    // subreport.
                    escalarPg = img.Width / img.HorizontalResolution * g.DpiX / img.Width;
                    // View mode fixes 96 dpi, whatever the device.
                    if (modoVisualizar)
                    {
                        iwShow = Convert.ToInt32((img.Width / img.HorizontalResolution) * 96 * escalaX * escalaY);
                        ihShow = Convert.ToInt32((img.Height / img.HorizontalResolution) * 96 * escalaX * escalaY);
                        escalarPg = img.Width / img.HorizontalResolution * 96 / img.Width;
                    }
                    // Style "E" halves images stored at 96 dpi.
                    if (obj.EstiloImagem == "E" && img.HorizontalResolution == 96)
                    {
                        iwShow = iwShow / 2;
                        ihShow = ihShow / 2;
                    }
                    if (g.DpiX == 96 || modoVisualizar)
                    {
                        // At 96 dpi, or in view mode, the size is also zoomed and recentred in the
                        // box.
                        iX1 = obj.X + Convert.ToInt32((wI - Convert.ToInt32(iwShow * zoom / 100)) / 2);
                        iY1 = obj.Y + Convert.ToInt32((hI - Convert.ToInt32(ihShow * zoom / 100)) / 2);
                        if (obj.Cortar)
                        {
                            // Crop source in image pixels: the offset in control pixels, times
                            // image DPI over 96, divided by zoom / 100. Example: an offset of 50
                            // at zoom 200 on a 300-dpi image reads from 50 * 3.125 * 0.5 = 78.1.
                            float proporcao = img.HorizontalResolution / 96;
                            RectangleF novoD = new RectangleF(((obj.CorteX - obj.X) * proporcao) * 100 / zoom,
                                                                ((obj.CorteY - obj.Y) * proporcao) * 100 / zoom,
                                                                ((obj.CorteX2 - obj.CorteX) * proporcao) * 100 / zoom,
                                                                ((obj.CorteY2 - obj.CorteY) * proporcao) * 100 / zoom);
                            g.DrawImage(img, new RectangleF(obj.CorteX, obj.CorteY, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY), novoD, GraphicsUnit.Pixel);
                        }
                        else
                            g.DrawImage(img, iX1, iY1, Convert.ToInt32(iwShow * zoom / 100), Convert.ToInt32(ihShow * zoom / 100));
                    }
                    else
                    {
                        iX1 = obj.X + Convert.ToInt32((wI - iwShow) / 2);
                        iY1 = obj.Y + Convert.ToInt32((hI - ihShow) / 2);
                        if (obj.Cortar)
                        {
                            float proporcao = img.HorizontalResolution / 96;
                            RectangleF novoD = new RectangleF(((obj.CorteX - obj.X) * proporcao) * 100 / zoom,
                                                                ((obj.CorteY - obj.Y) * proporcao) * 100 / zoom,
                                                                ((obj.CorteX2 - obj.CorteX) * proporcao) * 100 / zoom,
                                                                ((obj.CorteY2 - obj.CorteY) * proporcao) * 100 / zoom);
                            g.DrawImage(img, new RectangleF(obj.CorteX, obj.CorteY, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY), novoD, GraphicsUnit.Pixel);
                        }
                        else
                            g.DrawImage(img, iX1, iY1, iwShow, ihShow);
                    }
                    // At zoom 100, style "E" writes the drawn bounds back to the list item, so its
                    // box matches the natural size. Placeholder items (Estilo ".") are left alone.
                    if (obj.EstiloImagem == "E" && obj.Estilo != "." && zoom == 100)
                    {
                        Desenho desn = lista.Where(d => d.Id == obj.Id).FirstOrDefault();
                        desn.X = iX1;
                        desn.Y = iY1;
                        desn.X2 = iX1 + iwShow;
                        desn.Y2 = iY1 + ihShow;
                    }
                }
                else if (obj.EstiloImagem == "P")
                {
                    // Stretched: the crop offset is divided by each axis' own scale to land in
                    // image pixels.
                    if (obj.Cortar)
                    {
                        RectangleF novoD = new RectangleF(((obj.CorteX - obj.X) / wIP),
                                                            ((obj.CorteY - obj.Y) / hIP),
                                                            ((obj.CorteX2 - obj.CorteX) / wIP),
                                                            ((obj.CorteY2 - obj.CorteY) / hIP));
                        g.DrawImage(img, new RectangleF(obj.CorteX, obj.CorteY, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY), novoD, GraphicsUnit.Pixel);
                    }
                    else
                        g.DrawImage(img, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                }
                else
                {
                    // The fitted size is recorded for the wildcard layout in DesenhaObj.
                    ultimaAlt = hShow;
                    ultimaLarg = wShow;
                    if (obj.Cortar)
                    {
                        // The crop is measured from the centred image origin and divided by the
                        // uniform scale.
                        RectangleF novoD = new RectangleF(((obj.CorteX - iX1) / Math.Min(wIP, hIP)),
                                                            ((obj.CorteY - iY1) / Math.Min(wIP, hIP)),
                                                            ((obj.CorteX2 - obj.CorteX) / Math.Min(wIP, hIP)),
                                                            ((obj.CorteY2 - obj.CorteY) / Math.Min(wIP, hIP)));
                        g.DrawImage(img, new RectangleF(obj.CorteX, obj.CorteY, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY), novoD, GraphicsUnit.Pixel);
                    }
                    else
                        g.DrawImage(img, iX1, iY1, wShow, hShow);
                }
                // Overlay: a subreport item whose file has this image's base name with ".pla" or
                // ".pt" is drawn at the image's origin, so "foto.jpg" pairs with "foto.pla". Its
                // scale is escalarPg, which is 1 unless the "R" or "E" branch set it, and it
                // replaces the view zoom.
                string nomePla = (obj.Texto ?? "").ToLower();
                if (nomePla.Contains("."))
                {
                    nomePla = nomePla.Substring(0, nomePla.LastIndexOf('.'));
                    Desenho item = lista.Where(p => p.Texto != null && (p.Texto.ToLower() == nomePla + ".pla" || p.Texto.ToLower() == nomePla + ".pt"))
                                                .FirstOrDefault();
                    if (item != null && item.Tipo == TipoDesenho.subrelatorio && (item.Texto.ToLower().EndsWith(".pla") || item.Texto.ToLower().EndsWith(".pt")))
                    {
                        desenharSubrelatorio(g, iX1 - MargemX, iY1 - MargemY, item, zoom, item, escalarPg);
                    }
                }
                // Each tag line of the form "DX=type,x,y,x2,y2,...,text" adds one item: the type
                // number, four coordinates, and field 8 as its text. Fields 5 to 7 are not read.
                if (obj.Tag != null && obj.Tag.Contains("DX="))
                {
                    List<Desenho> L1 = new List<Desenho>();
                    // The numbers have their dot turned into a comma, read the same on any machine.
                    System.Globalization.CultureInfo virgula = new System.Globalization.CultureInfo("pt-BR");
                    string[] linhas = obj.Tag.Split('\n');
                    foreach (string l in linhas)
                    {
                        try
                        {
                            if (l.Contains("DX="))
                            {
                                string[] numeros = l.Split(',');
                                Desenho nova = new Desenho();
                                nova.Tipo = (TipoDesenho)Convert.ToInt32(numeros[0].Replace("DX=", ""));
                                nova.X = (int)(Convert.ToDouble((numeros[1]).Replace(".", ","), virgula) * zoom / 100);
                                nova.Y = (int)(Convert.ToDouble((numeros[2]).Replace(".", ","), virgula) * zoom / 100);
                                nova.X2 = (int)(Convert.ToDouble((numeros[3]).Replace(".", ","), virgula) * zoom / 100);
                                nova.Y2 = (int)(Convert.ToDouble((numeros[4]).Replace(".", ","), virgula) * zoom / 100);
                                nova.Cor = Color.Red.ToArgb();
                                nova.Texto = numeros[8] ?? "";
                                L1.Add(nova);
                                Desenho sbs = nova.clone(false);
                                // The copy for gravarVetores is built from the image origin in
                                // millimetres (pixels / 96 * 25.4) times 1.13, plus half of each
                                // raw coordinate, all zoomed.
                                int mmX = (int)((iX1 / 96.0) * 25.40);
                                int mmY = (int)((iY1 / 96.0) * 25.40);
                                sbs.X = (int)(mmX * 1.13 * zoom / 100 + (Convert.ToDouble((numeros[1]).Replace(".", ","), virgula) / 2) * zoom / 100);
                                sbs.Y = (int)(mmY * 1.13 * zoom / 100 + (Convert.ToDouble((numeros[2]).Replace(".", ","), virgula) / 2) * zoom / 100);
                                sbs.X2 = (int)(mmX * 1.13 * zoom / 100 + (Convert.ToDouble((numeros[3]).Replace(".", ","), virgula) / 2) * zoom / 100);
                                sbs.Y2 = (int)(mmY * 1.13 * zoom / 100 + (Convert.ToDouble((numeros[4]).Replace(".", ","), virgula) / 2) * zoom / 100);
                                paraGravar.Add(sbs);
                                // The red items are drawn at the image's origin. L1 keeps growing,
                                // so each new line redraws the earlier ones too.
                                Desenhar(g, iX1, iY1, L1, escalarPg);
                            }
                        }
                        catch (Exception ex)
                        {
                            ArqLog.GeraLog(ex);
                        }
                    }
                }
            }
            catch (Exception ex2) { ArqLog.GeraLog(ex2); ArqLog.GeraLog(obj.Texto ?? ""); }
        }

        /// <summary>
        /// The PDF that criaPDF is building; each call replaces it with a new one.
        /// </summary>
        private PdfDocument documento;

        /// <summary>
        /// Exports lista to a file path, as one page or as one page per numbered file.
        /// </summary>
        public void criaPDF(string nomeArqPDF, int largura, int altura)
        {
            criaPDF(nomeArqPDF, null, largura, altura, new List<GalteVan.dmp.RelatorioTORTEZA>());
        }

        /// <summary>
        /// Same export, written to a stream.
        /// </summary>
        public void criaPDF(Stream stm, int largura, int altura)
        {
            criaPDF("", stm, largura, altura, new List<GalteVan.dmp.RelatorioTORTEZA>());
        }

        /// <summary>
        /// Writes each page of paginas into a new PDF; with no pages given, the current list
        /// becomes the template. Item coordinates, in pixels at the page resolution, are offset by
        /// the page margins and turned into points. The tag counters "=nPg" and "=pgAtual" follow
        /// the pages.
        /// </summary>
        public void criaPDF(string nomeArqPDF, Stream stm, int largura, int altura, List<GalteVan.dmp.RelatorioTORTEZA> paginas)
        {
            // getPaginas returns one more than the count of numbered files found. With pg1 to pg3
            // present and pg4 absent it returns 4, so nPg is 3 and three pages come out. No
            // "[pag]" item gives -1 and one page.
            int nPg = getPaginas() - 1;
            if (paginas.Count == 0)
            {
                GalteVan.dmp.RelatorioTORTEZA tp = new GalteVan.dmp.RelatorioTORTEZA();
                tp.Largura = largura;
                tp.Altura = altura;
                tp.Desenhos = lista;
                tp.Resolucao = 96;
                if (nPg <= 0) paginas.Add(tp);
                else
                {
                    for (int i = 0; i < nPg; i++)
                    {
                        // The same template object is added for every page. Only sufixoPagina,
                        // which changes per page, makes each page draw different files.
                        paginas.Add(tp);
                    }
                }
            }

            // The field, not the local nPg, is what the "=nPg" tag reads.
            this.nPg = paginas.Count;
            pgAtual = 1;
            string caminhoBC = caminhoBaseComplemento;
            // Blanked for the export, which turns off the complement-folder fallback; it is
            // restored after saving.
            caminhoBaseComplemento = "";
            // The core build of PDFsharp has no GDI fonts: the resolver must be in place before the first XFont.
            ResolvedorFontesPDF.Registrar();
            documento = new PdfDocument();
            documento.Info.Title = "Relatório de Protocolo";
            documento.Info.Author = "TORTEZA Software";
            documento.Info.Subject = "Protocolo gerado pelo " + Configuracoes.ativo.PrefixoAPP;
            documento.Info.Keywords = "TORTEZA, Tomografia, Fenlenia 3D, Digital S, CydaRia";

            int nSp = 1;
            foreach (GalteVan.dmp.RelatorioTORTEZA page in paginas)
            {
                // When there are numbered page files, "[pag]" becomes "Pg1", "Pg2" and so on, one per
                // page in order.
                if (nPg > 0) sufixoPagina = string.Format("Pg{0}", nSp++); else sufixoPagina = "";
                // Zero values default to 96 dpi and an A4 page of 210 by 297 mm.
                if (page.Resolucao == 0) page.Resolucao = 96;
                if (page.Largura == 0) page.Largura = 210;
                if (page.Altura == 0) page.Altura = 297;
                // Same colour rule as DesenhaObj: 0 and 16777215 become opaque black and white.
                XBrush fundo = new XSolidBrush(XColor.FromArgb(Cor));
                if (Cor == 0) fundo = XBrushes.Black;
                else if (Cor == 16777215) fundo = XBrushes.White;
                PdfPage pag_ = documento.AddPage();
                // Landscape when the page is wider than tall; the size is then set explicitly in
                // millimetres.
                if (page.Largura > page.Altura)
                    pag_.Orientation = PdfSharp.PageOrientation.Landscape;

                pag_.Width = XUnit.FromMillimeter(page.Largura);
                pag_.Height = XUnit.FromMillimeter(page.Altura);
                XGraphics gfx = XGraphics.FromPdfPage(pag_);
                // The background is painted first, so every item lies over it.
                gfx.DrawRectangle(fundo, 0, 0, pag_.Width.Point, pag_.Height.Point);

                // Pixels to points. At 96 dpi the factor is 72 / 96 = 0.75, so X 96 with a
                // 10-pixel left margin lands at (96 + 10) * 0.75 = 79.5, rounded to 80.
                double conv = 72.0 / page.Resolucao;
                foreach (Desenho d in page.Desenhos)
                {
                    Desenho tt = d.clone(true);
                    tt.X = Convert.ToInt32((d.X + page.MargemEsq) * conv);
                    tt.X2 = Convert.ToInt32((d.X2 + page.MargemEsq) * conv);
                    tt.Y = Convert.ToInt32((d.Y + page.MargemSup) * conv);
                    tt.Y2 = Convert.ToInt32((d.Y2 + page.MargemSup) * conv);
                    // Bezier and three-point arrow points are rebuilt from the source item with
                    // the same conversion.
                    if (tt.Tipo == TipoDesenho.bezier || (tt.Tipo == TipoDesenho.seta3pontos && tt.Pontos != null))
                    {
                        tt.Pontos.Clear();
                        foreach (Point ponto in d.Pontos)
                        {
                            Point p2 = new Point((int)((ponto.X + page.MargemEsq) * conv), (int)((ponto.Y + page.MargemSup) * conv));
                            tt.Pontos.Add(p2);
                        }
                    }
                    // Subreport children are placed from the converted origin, with their own
                    // coordinates scaled by conv. Only one level is expanded; a child that is
                    // itself a subreport draws nothing in DesenhaObjPDF.
                    if (d.Tipo == TipoDesenho.subrelatorio)
                    {
                        foreach (Desenho sbs in d.getSubs())
                        {
                            Desenho sbs2 = sbs.clone(false);
                            sbs2.X = Convert.ToInt32((tt.X) + sbs2.X * conv);
                            sbs2.Y = Convert.ToInt32((tt.Y) + sbs2.Y * conv);
                            sbs2.X2 = Convert.ToInt32((tt.X) + sbs2.X2 * conv);
                            sbs2.Y2 = Convert.ToInt32((tt.Y) + sbs2.Y2 * conv);
                            DesenhaObjPDF(gfx, sbs2);
                        }
                    }
                    else
                        DesenhaObjPDF(gfx, tt);
                }
                // Advances "=pgAtual" for the next page.
                pgAtual++;
                gfx.Dispose();
            }
            // Saves to the stream if one was given, otherwise to the file path.
            if (stm != null)
                documento.Save(stm, false);
            else
                documento.Save(nomeArqPDF);
            caminhoBaseComplemento = caminhoBC;
        }


        /// <summary>
        /// PDF counterpart of DesenhaObj, with coordinates already in points. Rotation (Giro) and
        /// shadows are not applied here. An exception is written to the console, and only this item
        /// is skipped.
        /// </summary>
        private void DesenhaObjPDF(XGraphics gfx, Desenho obj)
        {
            try
            {
                XPen p = new XPen(XColor.FromArgb(obj.Cor));
                p.Width = obj.Espessura;
                if (obj.Tipo == TipoDesenho.bezier && obj.Espessura == 0)
                {
                    p.Width = obj.TamanhoFonte;
                }
                // Here the dot's top-left corner is at X,Y, while DesenhaObj centres it there.
                if (obj.Tipo == TipoDesenho.pincel)
                {
                    XSolidBrush sb = new XSolidBrush(XColor.FromArgb(obj.Cor));
                    gfx.DrawEllipse(sb, obj.X, obj.Y, 2 * obj.Espessura, 2 * obj.Espessura);
                }
                // Measures and caries are drawn as a plain line; the dotted measure and the caries
                // dot are added below.
                if (obj.Tipo == TipoDesenho.linha || obj.Tipo == TipoDesenho.medida || obj.Tipo == TipoDesenho.carie)
                {
                    gfx.DrawLine(p, obj.X, obj.Y, obj.X2, obj.Y2);
                }
                if (obj.Tipo == TipoDesenho.seta || obj.Tipo == TipoDesenho.seta3pontos)
                {
                    XPen lapis = new XPen(XColor.FromArgb(obj.Cor), obj.Espessura);
                    // PDFsharp has no custom line caps: the GDI caps (5x5 arrow at the start, only outlined for
                    // "ST"; the fork of "ST" or the ring of "SC" at the end) are drawn by desenhaCapasSetaPDF.
                    if (obj.Tipo == TipoDesenho.seta3pontos && obj.Pontos.Count > 0)
                    {
                        List<XPoint> pp = new List<XPoint>();
                        pp.Add(new XPoint(obj.X2, obj.Y2));
                        pp.Add(new XPoint(obj.Pontos[0].X, obj.Pontos[0].Y));
                        pp.Add(new XPoint(obj.X, obj.Y));
                        gfx.DrawLines(lapis, pp.ToArray());
                        // The head goes at the first point and the end cap at the last point, each
                        // pointing away from the middle point.
                        desenhaCapasSetaPDF(gfx, lapis, obj.Estilo, pp[0], pp[1], pp[1], pp[2]);
                    }
                    else
                    {
                        gfx.DrawLine(lapis, obj.X2, obj.Y2, obj.X, obj.Y);
                        desenhaCapasSetaPDF(gfx, lapis, obj.Estilo, new XPoint(obj.X2, obj.Y2), new XPoint(obj.X, obj.Y), new XPoint(obj.X2, obj.Y2), new XPoint(obj.X, obj.Y));
                    }
                }
                // Circles are only outlined; "BF" is not filled here.
                if (obj.Tipo == TipoDesenho.circulo)
                {
                    gfx.DrawEllipse(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                }
                if (obj.Tipo == TipoDesenho.quadro)
                {
                    if (obj.Estilo == "BF")
                    {
                        XBrush b = new XSolidBrush(XColor.FromArgb(obj.Cor));
                        if (obj.Cor == 0) b = XBrushes.Black;
                        else if (obj.Cor == 16777215) b = XBrushes.White;
                        gfx.DrawRectangle(b, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    }
                    else
                    {
                        gfx.DrawRectangle(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    }
                }
                // The font size is used as-is, in points. Left-aligned text is wrapped by
                // XTextFormatter in a rectangle 20 points wider than the box. Centred or
                // right-aligned text is placed by DrawString in the box itself, without wrapping.
                if (obj.Tipo == TipoDesenho.texto || obj.Tipo == TipoDesenho.referencia)
                {
                    XFontStyleEx fs1 = XFontStyleEx.Regular;
                    if (obj.Negrito) fs1 |= XFontStyleEx.Bold;
                    if (obj.Sublinhado) fs1 |= XFontStyleEx.Underline;
                    if (obj.Italico) fs1 |= XFontStyleEx.Italic;
                    XFont f = new XFont(obj.Fonte, obj.TamanhoFonte, fs1);
                    XSolidBrush sb = new XSolidBrush(XColor.FromArgb(obj.Cor));
                    if (obj.Texto == null || obj.Texto.Length == 0) gfx.DrawRectangle(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    string texto = "";
                    try
                    {
                        // Falls back to the raw text if the expansion throws.
                        texto = TraduzTagDicionario(obj.Texto ?? "");
                    }
                    catch (Exception)
                    {
                        texto = obj.Texto;
                    }

                    XStringFormat sf = new XStringFormat();
                    if (obj.Estilo == null) obj.Estilo = "L";
                    if (obj.Estilo.Contains("C")) sf.Alignment = XStringAlignment.Center;
                    if (obj.Estilo.Contains("L")) sf.Alignment = XStringAlignment.Near;
                    if (obj.Estilo.Contains("R")) sf.Alignment = XStringAlignment.Far;
                    PdfSharp.Drawing.Layout.XTextFormatter tf = new PdfSharp.Drawing.Layout.XTextFormatter(gfx);
                    XRect rect1 = new XRect(obj.X, obj.Y, obj.X2 - obj.X + 20, obj.Y2 - obj.Y);

                    if (sf.Alignment != XStringAlignment.Center && !obj.Estilo.Contains("R"))
                        tf.DrawString(texto ?? "", f, sb, rect1, sf);
                    else
                        gfx.DrawString(texto ?? "", f, sb, new XRect(obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y), sf);
                }
                if (obj.Tipo == TipoDesenho.carie)
                {
                    XSolidBrush sb = new XSolidBrush(XColor.FromArgb(obj.Cor));
                    gfx.DrawEllipse(sb, obj.X - 5, obj.Y - 5, 10, 10);

                }
                // The measure is drawn as 3-point dots every 10 units along the line, 5 units
                // above it. iPosinv sets the direction; here it is 1 when the end is straight
                // below the start.
                if (obj.Tipo == TipoDesenho.medida)
                {
                    double ang = Calculos.angRadiano(obj.X, obj.Y, obj.X2, obj.Y2);
                    double dst = Calculos.CalcMedida(obj.X, obj.Y, obj.X2, obj.Y2);
                    for (int i = 0; i < dst; i += 10)
                    {
                        double posX, posY;
                        int iPosinv = 1;
                        if ((obj.X2 > obj.X)) { iPosinv = 1; } else { iPosinv = -1; }
                        if (obj.X2 == obj.X && obj.Y2 < obj.Y) { iPosinv = -1; }
                        if (obj.X2 == obj.X && obj.Y2 > obj.Y) { iPosinv = 1; }
                        posX = obj.X + Math.Cos(ang) * i * iPosinv;
                        posY = obj.Y + Math.Sin(ang) * i * iPosinv;
                        XSolidBrush sb = new XSolidBrush(XColor.FromArgb(obj.Cor));
                        gfx.DrawEllipse(sb, (int)posX, (int)posY - 5, 3, 3);

                    }
                }
                // The file name is resolved first. "[codigobarra]" generates a Code 39 barcode of
                // "Codigo" sized to the box, and "[qrapp]" a QR image of "Paciente.ID", instead of
                // reading a file.
                if (obj.Tipo == TipoDesenho.imagem)
                {
                    gfx.SmoothingMode = XSmoothingMode.HighQuality;
                    if (obj.Texto == null || obj.Texto.Length == 0) gfx.DrawRectangle(p, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                    else
                    {
                        double wShow = 0;
                        double hShow = 0;
                        double hI = (obj.Y2 - obj.Y);
                        double wI = (obj.X2 - obj.X);
                        int iX1 = obj.X;
                        int iY1 = obj.Y;
                        // The PDFsharp core build has no Graphics to ask for the screen's DPI, so 96 is used.
                        float dpiTela = 96;

                        string arquivo = TraduzTagsImagens(obj.Texto);
                        Image image_ = null;
                        try
                        {
                            if (arquivo.ToLower() == "[codigobarra]")
                            {
                                BarcodeLib.Barcode bb = new BarcodeLib.Barcode()
                                {
                                    IncludeLabel = false,
                                    Alignment = AlignmentPositions.CENTER,
                                    Width = Math.Abs(obj.X2 - obj.X),
                                    Height = Math.Abs(obj.Y2 - obj.Y),
                                    RotateFlipType = RotateFlipType.RotateNoneFlipNone,
                                    BackColor = System.Drawing.Color.White,
                                    ForeColor = System.Drawing.Color.Black
                                };
                                image_ = bb.Encode(TYPE.CODE39, dicionario["Codigo"]);
                            }
                            else if (arquivo.ToLower() == "[qrapp]")
                            {
                                string codigo = dicionario["Paciente.ID"];
                                image_ = FuncoesGraficas.geraQrAppSO(codigo);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.Write(ex);
                        }
                        // A using statement accepts null, so with a generated image no file is
                        // opened.
                        using (FileStream fs = image_ == null ? File.Open(arquivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) : null)
                        {
                            using (var im_ = image_ == null ? Image.FromStream(fs) : null)
                            {
                                using (XImage img = image_ == null ? imagemParaXImage(im_, arquivo) : imagemParaXImage(image_, null))
                                {
                                    if (img == null)
                                    {
                                        if (!File.Exists(arquivo) && arquivo.Contains("ftcad") && arquivo.Contains("pac.jpg"))
                                        {
                                            arquivo = TraduzTagsImagens("[paciente]ffr.jpg");
                                        }
                                        if (!File.Exists(arquivo) && (caminhoBaseComplemento ?? "") != "")
                                        {
                                            arquivo = arquivo.Replace(prefixoImagemAtendimento, caminhoBaseComplemento);
                                            arquivo = arquivo.Replace("[paciente]", caminhoBaseComplemento);
                                        }
                                    }
                                    // Fit as in DesenhaImagem, but on the XImage's pixel size. A
                                    // 400x300 box and a 1000x500 image give 0.4 and 0.6, so the
                                    // image is drawn 400x200, centred 50 units down.
                                    double wIP = wI / img.PixelWidth;
                                    double hIP = hI / img.PixelHeight;
                                    if (wIP < hIP)
                                    {
                                        wShow = img.PixelWidth * wIP;
                                        hShow = img.PixelHeight * wIP;
                                    }
                                    else
                                    {
                                        wShow = img.PixelWidth * hIP;
                                        hShow = img.PixelHeight * hIP;
                                    }
                                    iX1 = obj.X + Convert.ToInt32((wI - wShow) / 2);
                                    iY1 = obj.Y + Convert.ToInt32((hI - hShow) / 2);
                                    // Natural size at 96 pixels per inch, zoomed. Images other
                                    // than PNG get a white rectangle behind them.
                                    if ((wShow < 0 && hShow < 0) || obj.EstiloImagem == "N")
                                    {
                                        if (dpiTela == 96)
                                        {

                                            int iwShow = Convert.ToInt32((img.PixelWidth / img.HorizontalResolution) * dpiTela);
                                            int ihShow = Convert.ToInt32((img.PixelHeight / img.HorizontalResolution) * dpiTela);
                                            if (!obj.Texto.ToLower().Contains(".png"))
                                                gfx.DrawRectangle(XBrushes.White, iX1, iY1, wShow, hShow);
                                            gfx.DrawImage(img, iX1, iY1, Convert.ToInt32((iwShow * zoom) / 100), Convert.ToInt32((ihShow * zoom) / 100));
                                        }
                                        else
                                        {
                                            gfx.DrawImage(img, iX1, iY1);
                                        }
                                    }
                                    else if (obj.EstiloImagem == "R" || obj.EstiloImagem == "E")
                                    {
                                        double escalaX = 1 + obj.Ampliacao / 100.0;
                                        double escalaY = 1 - obj.Reducao / 100.0;
                                        if (RequestAmplicaoReducao != null)
                                        {
                                            RequestAmplicaoReducao(obj.Texto, ref escalaX, ref escalaY);
                                        }
                                        // Same physical sizing as DesenhaImagem, with the device
                                        // DPI fixed at 96; view mode uses 72.
                                        int iwShow = Convert.ToInt32((img.PixelWidth / img.HorizontalResolution) * dpiTela * escalaX * escalaY);
                                        int ihShow = Convert.ToInt32((img.PixelHeight / img.HorizontalResolution) * dpiTela * escalaX * escalaY);
                                        if (modoVisualizar)
                                        {
                                            iwShow = Convert.ToInt32((img.PixelWidth / img.HorizontalResolution) * 72 * escalaX * escalaY);
                                            ihShow = Convert.ToInt32((img.PixelHeight / img.HorizontalResolution) * 72 * escalaX * escalaY);
                                        }
                                        if (obj.EstiloImagem == "E" && img.HorizontalResolution == 96)
                                        {
                                            iwShow = iwShow / 2;
                                            ihShow = ihShow / 2;
                                        }
                                        if (dpiTela == 96 || modoVisualizar)
                                        {
                                            iX1 = obj.X + Convert.ToInt32((wI - Convert.ToInt32(iwShow * zoom / 100)) / 2);
                                            iY1 = obj.Y + Convert.ToInt32((hI - Convert.ToInt32(ihShow * zoom / 100)) / 2);
                                            if (!obj.Texto.ToLower().Contains(".png"))
                                                gfx.DrawRectangle(XBrushes.White, iX1, iY1, Convert.ToInt32(iwShow * zoom / 100), Convert.ToInt32(ihShow * zoom / 100));
                                            gfx.DrawImage(img, iX1, iY1, Convert.ToInt32(iwShow * zoom / 100), Convert.ToInt32(ihShow * zoom / 100));
                                        }
                                        else
                                        {
                                            iX1 = obj.X + Convert.ToInt32((wI - iwShow) / 2);
                                            iY1 = obj.Y + Convert.ToInt32((hI - ihShow) / 2);
                                            if (!obj.Texto.ToLower().Contains(".png"))
                                                gfx.DrawRectangle(XBrushes.White, iX1, iY1, iwShow, ihShow);
                                            gfx.DrawImage(img, iX1, iY1, iwShow, ihShow);
                                        }
                                    }
                                    else if (obj.EstiloImagem == "P")
                                    {
                                        if (!obj.Texto.ToLower().Contains(".png"))
                                            gfx.DrawRectangle(XBrushes.White, iX1, iY1, wShow, hShow);
                                        // Stretched to the box.
                                        gfx.DrawImage(img, obj.X, obj.Y, obj.X2 - obj.X, obj.Y2 - obj.Y);
                                    }
                                    else
                                    {
                                        ultimaAlt = hShow;
                                        ultimaLarg = wShow;
                                        gfx.DrawString(" ", new XFont("Arial", 8.25), XBrushes.White, new XPoint(0, 0));
                                        // The crop source is computed as in the "R" branch of
                                        // DesenhaImagem: offset times image DPI over 96, unzoomed.
                                        if (obj.Cortar)
                                        {
                                            float proporcao = (float)(img.HorizontalResolution / 96);
                                            XRect novoD = new XRect(((obj.CorteX - obj.X) * proporcao) * 100 / zoom,
                                                                                ((obj.CorteY - obj.Y) * proporcao) * 100 / zoom,
                                                                                ((obj.CorteX2 - obj.CorteX) * proporcao) * 100 / zoom,
                                                                                ((obj.CorteY2 - obj.CorteY) * proporcao) * 100 / zoom);
                                            gfx.DrawImage(img, new XRect(obj.CorteX, obj.CorteY, obj.CorteX2 - obj.CorteX, obj.CorteY2 - obj.CorteY), novoD, XGraphicsUnit.Point);
                                        }
                                        else
                                        {
                                            if (!obj.Texto.ToLower().Contains(".png"))
                                                gfx.DrawRectangle(XBrushes.White, iX1, iY1, wShow, hShow);
                                            // A horizontal mirror draws a flipped copy of the
                                            // file's bitmap; the cached flips of the screen path
                                            // play no part here.
                                            if (obj.EspelharHorizontal)
                                            {
                                                System.Drawing.Image im2 = new Bitmap(im_);
                                                im2.RotateFlip(RotateFlipType.RotateNoneFlipX);
                                                gfx.DrawImage(imagemParaXImage(im2, null), iX1, iY1, (int)wShow, (int)hShow);
                                            }
                                            else
                                            {

                                                gfx.DrawImage(img, iX1, iY1, (int)wShow, (int)hShow);
                                            }
                                        }
                                    }
                                    fs.Dispose();
                                    im_.Dispose();
                                    img.Dispose();
                                }
                            }
                        }
                    }
                }
                if (obj.Tipo == TipoDesenho.xis)
                {
                    gfx.DrawLine(p, obj.X, obj.Y, obj.X2, obj.Y2);
                    gfx.DrawLine(p, obj.X2, obj.Y, obj.X, obj.Y2);
                }

                if (obj.Tipo == TipoDesenho.bezier && obj.Pontos != null)
                {
                    // Points are converted to XPoint one to one.
                    gfx.DrawBeziers(p, obj.Pontos.Select(pt => new XPoint(pt.X, pt.Y)).ToArray());
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
            }
        }
        /// <summary>
        /// Draws the caps of the GDI arrow pen that DesenhaObj uses, in cap units of one pen width: at inicio (pointing away
        /// from aposInicio) the 5 wide by 5 long arrow head, filled or, for "ST", only outlined; at fim
        /// (pointing away from antesFim) the open fork of "ST" or the ring of "SC".
        /// </summary>
        private void desenhaCapasSetaPDF(XGraphics gfx, XPen lapis, string estilo, XPoint inicio, XPoint aposInicio, XPoint antesFim, XPoint fim)
        {
            // Cap sizes are in pen widths, with a floor of 1; at width 2 the head is 10 across and
            // 10 long.
            double w = Math.Max(1, lapis.Width);
            XPoint[] cabeca = pontosCapaPDF(inicio, aposInicio, w, new double[] { -2.5, -5, 0, 0, 2.5, -5 });
            if (cabeca != null)
            {
                // "ST" outlines the head; any other style fills it.
                if (estilo == "ST") gfx.DrawPolygon(lapis, cabeca);
                else gfx.DrawPolygon(new XSolidBrush(lapis.Color), cabeca, XFillMode.Winding);
            }
            if (estilo == "ST")
            {
                XPoint[] forquilha = pontosCapaPDF(fim, antesFim, w, new double[] { -3, 3, 0, 0, 3, 3 });
                if (forquilha != null) gfx.DrawLines(lapis, forquilha);
            }
            // The "SC" ring is 3 widths across, centred on the end point.
            if (estilo == "SC")
                gfx.DrawEllipse(lapis, fim.X - 1.5 * w, fim.Y - 1.5 * w, 3 * w, 3 * w);
        }

        /// <summary>
        /// Turns GDI cap coordinates (x across the line, y outwards past the end point, in pen widths) into
        /// page points at the end point ponta of the segment that comes from de. Null for a zero-length segment.
        /// </summary>
        private static XPoint[] pontosCapaPDF(XPoint ponta, XPoint de, double w, double[] xy)
        {
            // Example: ponta (10,0) from de (0,0) gives the unit vector (1,0). Cap point (2.5,-5)
            // at width 1 then maps to (10 - 5, 0 + 2.5) = (5, 2.5): 5 back along the line and 2.5
            // to one side.
            double dx = ponta.X - de.X, dy = ponta.Y - de.Y;
            double comp = Math.Sqrt(dx * dx + dy * dy);
            if (comp == 0) return null;
            dx /= comp; dy /= comp;
            XPoint[] pts = new XPoint[xy.Length / 2];
            for (int i = 0; i < pts.Length; i++)
                pts[i] = new XPoint(ponta.X + (-dy * xy[2 * i] + dx * xy[2 * i + 1]) * w, ponta.Y + (dx * xy[2 * i] + dy * xy[2 * i + 1]) * w);
            return pts;
        }

        /// <summary>
        /// The core build of PDFsharp reads images only from JPEG, PNG or BMP data, not from GDI+ images. A JPEG
        /// (photo) or PNG file goes in as its own bytes, so it keeps its quality and its DPI; anything else, and
        /// a file PDFsharp refuses, is saved again as PNG.
        /// </summary>
        private static XImage imagemParaXImage(Image im, string arquivo)
        {
            // The file bytes are used only for a JPEG or PNG with a known path. A failed read or
            // parse falls through to PNG re-encoding.
            if (arquivo != null && (im.RawFormat.Equals(ImageFormat.Jpeg) || im.RawFormat.Equals(ImageFormat.Png)))
            {
                try
                {
                    return XImage.FromStream(new MemoryStream(File.ReadAllBytes(arquivo)));
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }
            // Re-encoding as PNG is lossless and keeps transparency.
            MemoryStream ms = new MemoryStream();
            im.Save(ms, ImageFormat.Png);
            ms.Position = 0;
            return XImage.FromStream(ms);
        }

        public void BeginBox(XGraphics gfx, int number, string title)
        {
        }
        public void EndBox(XGraphics gfx)
        {
            gfx.Restore(state);
        }

        private XGraphicsState state;



        /// <summary>
        /// Besides the folder for "[avulsas]", loads FatoresCalc.json for "$." tags and dicom.xml
        /// for DICOM tags. If there is no JSON file, the previously loaded JSON stays; a DICOM
        /// error is shown in a message box.
        /// </summary>
        public void setPastaAvulsa(string avulsas)
        {
            pastaImagensAvulsas = avulsas;
            SetJsonObject(System.IO.Path.Combine(avulsas, "FatoresCalc.json"));
            try
            {
                if (File.Exists(avulsas + "/dicom.xml")) dicomInfo = Funcoes.CarregarXml<GalteVan.dmp.DicomInfo>(avulsas + "/dicom.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao popular dicomxml: " + ex.Message);
            }
        }

        public string getPastaAvulsa()
        {
            return pastaImagensAvulsas;
        }
        /// <summary>
        /// Keeps the caller's dictionary and adds every public property of licenca as "lic" plus
        /// its name, such as "licCidade", overwriting existing keys; null values become "". licenca
        /// must be a dmp.Licenca, or the "Cliente" step fails on a null reference.
        /// </summary>
        public void setDicionario(Dictionary<string, string> dic, object licenca)
        {
            dicionario = dic;
            if (licenca != null)
            {
                System.Type type = licenca.GetType();
                foreach (var prop in type.GetProperties())
                {
                    string nomePropriedade = prop.Name; //propriedade da licença
                    object valor = prop.GetValue(licenca, null) ?? "";  // valor da propriedade
                    
                    if (!dic.ContainsKey("lic" + nomePropriedade)) dic.Add("lic" + nomePropriedade, valor.ToString());
                    else
                    {
                        dic["lic" + nomePropriedade] = valor.ToString();
                    }
                }
                // "Cliente" holds the license Id, which TraduzTagsImagens uses for "[cliente]".
                if (!dic.ContainsKey("Cliente")) dic.Add("Cliente", (licenca as dmp.Licenca).Id.ToString() ?? "");
                else
                {
                    dic["Cliente"] = (licenca as dmp.Licenca).Id.ToString() ?? "";
                }
            }
        }

        /// <summary>
        /// One "original;translation" pair per line. Lines without ';' and repeated originals are
        /// skipped. If the file does not exist the table stays empty, which turns translation off.
        /// </summary>
        public void setTraducaoFrases(string nomeArq)
        {
            traducaoFrases = new Dictionary<string, string>();
            try
            {
                string[] todas = File.ReadAllLines(nomeArq);
                foreach (var item in todas)
                {
                    try
                    {
                        string[] spl = item.Split(';');
                        traducaoFrases.Add(spl[0], spl[1]);
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Source for the "=Table.Column" and "=Column" tags.
        /// </summary>
        public void setDataSet(System.Data.DataSet ds)
        {
            dataset = ds;
        }

        DataSet dataset = null;
        object qualquerCoisa = null;

        /// <summary>
        /// Object read by reflection for the "=" and "#" tags.
        /// </summary>
        public void setObjeto(object obj)
        {
            qualquerCoisa = obj;
        }

        public object getObjeto()
        {
            return qualquerCoisa;
        }
        /// <summary>
        /// Needs setDicionario first, and an existing key makes Add throw.
        /// </summary>
        public void AddDicionario(string chave, string valor)
        {
            dicionario.Add(chave, valor);
        }

        public void RemoveDicionario(string chave)
        {
            dicionario.Remove(chave);
        }

        /// <summary>
        /// The file must hold a JSON object. An array or invalid JSON is logged, and the previous
        /// object is kept.
        /// </summary>
        public void SetJsonObject(string file)
        {
            try
            {
                if (!File.Exists(file)) return;
                using (StreamReader r = File.OpenText(file))
                {
                    jsonObject = (JObject)JToken.ReadFrom(new JsonTextReader(r));
                }
            }
            catch (Exception ex)
            {
                ArqLog.GeraLog(ex);
            }
        }

        /// <summary>
        /// Each page from paginaIni to paginaFim becomes a Largura x Altura JPEG, the page scaled to
        /// fit; a "%d" in arquivoImagem becomes the page number, one file per page.
        /// </summary>
        public static void ExportaPDFImagem(string arquivoPDF, string arquivoImagem, int paginaIni, int paginaFim, int Altura, int Largura)
        {
            // Renders at 72 dpi through GhostscriptSharp. Example: "pag%d.jpg" with pages 1 to 3
            // writes pag1.jpg, pag2.jpg and pag3.jpg.
            for (int pagina = paginaIni; pagina <= paginaFim; pagina++)
                GhostscriptSharp.GhostscriptWrapper.GeneratePageThumb(arquivoPDF, arquivoImagem.Replace("%d", pagina.ToString()), pagina, 72, 72, Largura, Altura);
        }

        /// <summary>
        /// Convert.ToInt32 accepts numeric strings and rounds fractional numbers, with ties going
        /// to the even integer.
        /// </summary>
        public Point getPontoXY(object ponto)
        {
            return getPontoXY(Convert.ToInt32(ponto));
        }
        /// <summary>
        /// Codes from 200 up are computed by PontosCalculadosBLL from pc.xml in the data folder,
        /// created once and bound to this instance. Lower codes come from the first item whose Tag
        /// starts with the code in two digits, so 7 becomes "07". A code with no match gives (0,0).
        /// </summary>
        public Point getPontoXY(int ponto)
        {
            if (ponto >= 200)
            {
                if (pontosCalculadosBLL == null)
                {
                    pontosCalculadosBLL = new PontosCalculadosBLL(Configuracoes.ativo.CaminhoDados + "/pc.xml");
                    pontosCalculadosBLL.setGraficos(this);
                }
                return pontosCalculadosBLL.CalculaPonto(ponto);
            }

            Desenho pto = getPonto(ponto.ToString("00"));
            if (pto == null) return new Point(0, 0);
            return new Point(pto.X, pto.Y);
        }

        /// <summary>
        /// Prefix match in list order, so "07" also matches a tag "070".
        /// </summary>
        public Desenho getPonto(string key)
        {
            return Item.Where(p => (p.Tag ?? "").StartsWith(key)).FirstOrDefault();
        }

        /// <summary>
        /// 1 means no calibration (millimetres through the image DPI). Any other value is the
        /// number of page pixels per displayed unit.
        /// </summary>
        public void setCalibragem(double calibragem)
        {
            dCalibragem = calibragem;
        }

        /// <summary>
        /// Clears the cache and loads every image item in lista; images inside subreports load on
        /// their first paint instead.
        /// </summary>
        public void carregarTodasAsImagem()
        {
            imagens.Clear();
            foreach (Desenho des in lista)
            {
                if (des.Tipo == TipoDesenho.imagem)
                {
                    carregarImagem(des);
                }
            }

        }
        /// <summary>
        /// Loads one item's image into the cache unless its key is already there. The path is
        /// resolved through the tags and the "[selNNN]" values. A path with "ftcad" and "pac.jpg"
        /// whose file does not exist falls back to ffr.jpg, and then to the complement folder. Each
        /// source ends as a clone stored under the key, while the local image is disposed in
        /// finally.
        /// </summary>
        public void carregarImagem(Desenho obj)
        {
            Image im2 = null;
            try
            {
                string strRetr = (obj.Texto ?? "");
                strRetr = strRetr.Replace("[pag]", sufixoPagina);
                string arquivo = TraduzTagsImagens(obj.Texto);
                float hI = (obj.Y2 - obj.Y);
                float wI = (obj.X2 - obj.X);
                // A barcode is keyed by the literal tag and sized by the first box that asks for
                // it; that image is reused afterwards.
                if (strRetr.ToLower() == "[codigobarra]")
                {
                    BarcodeLib.Barcode bb = new BarcodeLib.Barcode()
                    {
                        IncludeLabel = false,
                        Alignment = AlignmentPositions.CENTER,
                        Width = Math.Abs(obj.X2 - obj.X),
                        Height = Math.Abs(obj.Y2 - obj.Y),
                        RotateFlipType = RotateFlipType.RotateNoneFlipNone,
                        BackColor = System.Drawing.Color.White,
                        ForeColor = System.Drawing.Color.Black
                    };
                    im2 = bb.Encode(TYPE.CODE39, dicionario["Codigo"]);
                    if (!imagens.ContainsKey(strRetr.ToLower()) && im2 != null)
                    {
                        imagens.Add(strRetr.ToLower(), Dpi96((Image)im2.Clone()));
                    }
                }
                else
                if ((obj.Texto ?? "") != "" && !imagens.ContainsKey(strRetr.ToLower()))
                {
                    for (int i = 0; i < selecao.Count; i++)
                    {
                        // "[sel000]" gets selecao[0], "[sel001]" gets selecao[1], and so on.
                        arquivo = arquivo.Replace("[sel" + i.ToString("000") + "]", selecao[i]);
                    }
                    if (!File.Exists(arquivo) && arquivo.Contains("ftcad") && arquivo.Contains("pac.jpg"))
                    {
                        arquivo = TraduzTagsImagens("[paciente]ffr.jpg");
                    }
                    // The complement folder replaces either the patient prefix or a leftover
                    // "[paciente]".
                    if (!File.Exists(arquivo) && (caminhoBaseComplemento ?? "") != "")
                    {
                        arquivo = arquivo.Replace(prefixoImagemAtendimento, caminhoBaseComplemento);
                        arquivo = arquivo.Replace("[paciente]", caminhoBaseComplemento);
                    }
                    if (File.Exists(arquivo))
                    {
                        try
                        {
                            // Videos cache a blank bitmap the size of the box.
                            if (arquivo.ToLower().Trim().EndsWith(".avi") || arquivo.ToLower().Trim().EndsWith(".wmv"))
                                im2 = new System.Drawing.Bitmap(obj.X2 - obj.X, obj.Y2 - obj.Y);
                            else
                            {
                                if (!imagens.ContainsKey(strRetr.ToLower()))
                                {
                                    if (arquivo.EndsWith(".pdf"))
                                    {
                                        im2 = Funcoes.GetPdfThumbnail(arquivo);
                                    }
                                    else if (arquivo.EndsWith(".jpg") || arquivo.EndsWith(".png") || arquivo.EndsWith(".bmp") || arquivo.EndsWith(".gif"))
                                    {
                                        // Reading the bytes first leaves the file free. Sharpening
                                        // round-trips the bytes through base64 for
                                        // FuncoesGraficas.AplicarSharpen.
                                        byte[] bytes = File.ReadAllBytes(arquivo);
                                        if (AplicarSharpen || (ModoDry && obj.SharpenImpressao))
                                        {
                                            string base64 = Convert.ToBase64String(bytes);
                                            string base64Fixed = FuncoesGraficas.AplicarSharpen(base64, "", obj.RaioSharpen, obj.QtdSharpen);
                                            bytes = Convert.FromBase64String(base64Fixed);
                                        }
                                        using (var ms = new MemoryStream(bytes))
                                        {
                                            using (Image originalImage = Image.FromStream(ms))
                                            {
                                                // Style "E" with Estilo "X" resizes the list item
                                                // once to half the image's pixel size, so 800x600
                                                // gives a 400x300 box. It then clears Estilo so the
                                                // item is not resized again.
                                                if (obj.EstiloImagem == "E" && obj.Estilo == "X")
                                                {
                                                    Desenho desnv = lista.Where(p => p.Id == obj.Id).FirstOrDefault();
                                                    if (desnv != null)
                                                    {
                                                        desnv.X2 = desnv.X + originalImage.Width / 2;
                                                        desnv.Y2 = desnv.Y + originalImage.Height / 2;
                                                        desnv.Estilo = "";
                                                        hI = (desnv.Y2 - desnv.Y);
                                                        wI = (desnv.X2 - desnv.X);
                                                    }
                                                }
                                                if (miniaturaPainel) im2 = Funcoes.redimencionarImagem((Image)originalImage.Clone(), new Size(150, 150));
                                                else im2 = (Image)originalImage.Clone();
                                                // Print-only brightness, contrast and gamma, applied
                                                // when ModoDry is on.
                                                if (ModoDry && obj.BrilhoContrasteImpressao) im2 = FuncoesGraficas.BrilhoContraste(im2, obj.GetBrilho(), obj.GetContraste(), obj.GetGama());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Other extensions get a box-sized bitmap marked
                                        // "Inserido" in red.
                                        im2 = new System.Drawing.Bitmap(obj.X2 - obj.X, obj.Y2 - obj.Y);
                                        Graphics g_ = Graphics.FromImage(im2);
                                        g_.DrawString("Inserido", new Font(obj.Fonte, 10), Brushes.Red, new PointF(0, 0));
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ArqLog.GeraLog(ex);
                        }
                    }
                    else if (arquivo.ToLower().Contains("[qr]") && (Configuracoes.ativo.PastaFW ?? "") != "")
                    {
                        // With no file, "[qr]" makes a QR image from the numeric "Codigo" and the
                        // configured PastaFW folder, and "[qrapp]" one from "Paciente.ID".
                        int codigo = Convert.ToInt32(dicionario["Codigo"]);
                        im2 = FuncoesGraficas.geraQrMelvaVo(codigo, codigo, arquivo.ToLower().Replace("[qr]", ""), Configuracoes.ativo.PastaFW ?? "");
                    }
                    else if (arquivo.ToLower().Contains("[qrapp]"))
                    {
                        string codigo = dicionario["Paciente.ID"];
                        im2 = FuncoesGraficas.geraQrAppSO(codigo);
                    }
                    else
                    {
                        // Anything else caches a blank 50x50 bitmap and marks the item with Estilo
                        // ".", so the editor shows the placeholder frame.
                        im2 = new System.Drawing.Bitmap(50, 50);
                        Desenho pivo_ = lista.Where(p => p.Id == obj.Id).FirstOrDefault();
                        if (pivo_ != null)
                        {
                            pivo_.Estilo = ".";
                            obj.Estilo = ".";
                        }
                    }
                    // Stored through Dpi96, so sizing by HorizontalResolution never divides by
                    // zero.
                    if (!imagens.ContainsKey(strRetr.ToLower()) && im2 != null)
                    {
                        imagens.Add(strRetr.ToLower(), Dpi96((Image)im2.Clone()));
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                if (im2 != null) im2.Dispose();
            }
        }

        /// <summary>
        /// An image with no density reads 0 dpi under Mono's libgdiplus; it is taken as 96 dpi,
        /// the value dpiImagemAtual starts with.
        /// </summary>
        internal static Image Dpi96(Image img)
        {
            if (img is Bitmap bmp && (bmp.HorizontalResolution == 0 || bmp.VerticalResolution == 0)) bmp.SetResolution(96, 96);
            return img;
        }

        /// <summary>
        /// Rotates the cached image in place by 90 degrees clockwise. The key is the lowercased
        /// text without "[pag]" replacement, and the rotation lasts until the entry is reloaded.
        /// </summary>
        public Image giroHorario(Desenho obj)
        {
            Image img = imagens[obj.Texto.ToLower()];
            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
            return img;
        }
        /// <summary>
        /// Same as giroHorario with 270 degrees, a quarter turn anticlockwise.
        /// </summary>
        public Image giroAntiHorario(Desenho obj)
        {
            Image img = imagens[obj.Texto.ToLower()];
            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
            return img;
        }

        /// <summary>
        /// Re-reads the original file each time, so repeated adjustments do not compound, and
        /// replaces the cache entry.
        /// </summary>
        public void BrilhoContraste(Desenho obj)
        {
            string arquivoRet = TraduzTagsImagens(obj.Texto);
            if (!File.Exists(arquivoRet)) return;
            byte[] bytes = File.ReadAllBytes(arquivoRet);
            using (var ms = new MemoryStream(bytes))
            {
                using (Image originalImage = Image.FromStream(ms))
                {
                    imagens[obj.Texto.ToLower()] = Dpi96(FuncoesGraficas.BrilhoContraste(originalImage, obj.GetBrilho(), obj.GetContraste(), obj.GetGama()));
                }
            }
        }

        /// <summary>
        /// Builds a page from a text form definition read as UTF-7. Paper size, name and margins
        /// come from the setup lines. Each object block of a label, database text, shape, line or
        /// image becomes one Desenho, read up to its "end" line. Once a detail band has been seen,
        /// the header band's height is added to every item's Y; a subreport's left and top offsets
        /// are added while inside it.
        /// </summary>
        public static dmp.RelatorioTORTEZA importarFichas(string arquivoRTM, string arquivoRel)
        {
            string[] linhas = File.ReadAllLines(arquivoRTM, System.Text.Encoding.UTF7);
            GalteVan.dmp.RelatorioTORTEZA rt = new dmp.RelatorioTORTEZA();
            rt.CorFundo = Color.White.ToArgb();
            bool temSRT = false;
            int iXS = 0, iYS = 0, iATH = 0;
            bool temCmp = false;
            int idesenho = 1;
            for (int i = 0; i < linhas.Length; i++)
            {
                string linha = linhas[i].Trim();
                // Paper sizes are divided by 1000 and margins by 100, as integers.
                if (linha.StartsWith("PrinterSetup.mmPaperWidth = ")) rt.Largura = (int.Parse(linha.Split('=')[1]) / 1000);
                else if (linha.StartsWith("PrinterSetup.mmPaperHeight = ")) rt.Altura = (int.Parse(linha.Split('=')[1]) / 1000);
                else if (linha.StartsWith("Template.DatabaseSettings.Name = ")) rt.Nome = ColocaAcentos(linha.Split('=')[1].Trim());
                else if (linha.StartsWith("PrinterSetup.mmMarginBottom = ")) rt.MargemInf = int.Parse(linha.Split('=')[1].Trim()) / 100;
                else if (linha.StartsWith("PrinterSetup.mmMarginLeft = ")) rt.MargemEsq = int.Parse(linha.Split('=')[1].Trim()) / 100;
                else if (linha.StartsWith("PrinterSetup.mmMarginRight = ")) rt.MargemDir = int.Parse(linha.Split('=')[1].Trim()) / 100;
                else if (linha.StartsWith("PrinterSetup.mmMarginTop = ")) rt.MargemSup = int.Parse(linha.Split('=')[1].Trim()) / 100;
                else if (linha.EndsWith("TppHeaderBand"))
                {
                    // The header height is on the second line after the band line.
                    iATH = ConvertMmToPixel(linhas[i + 2].Split('=')[1].Trim());
                    i += 2;
                }
                else if (linha.EndsWith("TppDetailBand"))
                {
                    temCmp = true;
                }
                else if (linha.EndsWith("TppSubReport"))
                {
                    temSRT = true;
                    int pulo = 1;
                    // Scans the subreport's properties up to its child report, keeping only mmLeft
                    // and mmTop.
                    while (!linhas[i + pulo].Trim().EndsWith("TppChildReport"))
                    {
                        string ctemp = ColocaAcentos(linhas[i + pulo].Trim());
                        if (ctemp.StartsWith("mmLeft")) iXS = ConvertMmToPixel(ctemp.Split('=')[1].Trim());
                        else if (ctemp.StartsWith("mmTop")) iYS = ConvertMmToPixel(ctemp.Split('=')[1].Trim());
                        pulo++;
                    }
                    i += pulo;
                }
                else if (linha.EndsWith("TppDBText") || linha.EndsWith("TppLabel")
                    || linha.EndsWith("TppShape") || linha.EndsWith("TppLine")
                    || linha.EndsWith("TppImage"))
                {
                    // Ids and groups count up from 1 in file order, and every item starts black.
                    Desenho t1 = new Desenho();
                    t1.Grupo = idesenho.ToString();
                    t1.Id = idesenho;
                    idesenho++;
                    t1.Cor = Color.Black.ToArgb();
                    if (linha.EndsWith("TppDBText") || linha.EndsWith("TppLabel")) t1.Tipo = TipoDesenho.texto;
                    if (linha.EndsWith("TppShape"))
                    {
                        t1.Tipo = TipoDesenho.quadro;
                        t1.Espessura = 1;
                    }
                    if (linha.EndsWith("TppLine")) t1.Tipo = TipoDesenho.linha;
                    if (linha.EndsWith("TppImage"))
                    {
                        t1.Tipo = TipoDesenho.imagem;
                        t1.Texto = "[TORTEZA]LogoTORTEZA.png";
                    }
                    int pulo = 1;
                    while (linhas[i + pulo].Trim() != "end")
                    {
                        // Every property line passes through ColocaAcentos, so captions and names
                        // keep their accented letters.
                        string ctemp = ColocaAcentos(linhas[i + pulo].Trim());
                        if (ctemp.StartsWith("Caption"))
                        {
                            t1.Texto = ctemp.Substring(ctemp.IndexOf('=') + 1).Trim().Replace("'", "");
                            if (t1.Texto == "")
                            {
                                // An empty caption continues on the next two lines, which are
                                // joined with the quotes and " +" removed.
                                t1.Texto = ColocaAcentos((linhas[i + pulo + 1].Trim() + linhas[i + pulo + 2].Trim()).Replace("'", "").Replace(" +", ""));
                                pulo += 2;
                            }
                        }
                        else if (ctemp.StartsWith("DataField"))
                        {
                            // Database field names are mapped onto the dictionary tags used by
                            // TraduzTagDicionario; an unknown field becomes "=" plus its own name.
                            // A date field whose format line, two lines below, holds "h:nn" is
                            // treated as a time.
                            string campo = ctemp.Split('=')[1].Trim().Replace("'", "");
                            if (campo == "NOME") t1.Texto = "=Nome";
                            else if (campo == "NOMEINDIC" || campo == "TratamentoIndicacao") t1.Texto = "=Indicacao";
                            else if (campo == "HORAATEND") t1.Texto = "=HoraAtend";
                            else if (campo == "DATAATEND")
                            {
                                if (linhas[i + pulo + 2].Contains("h:nn")) t1.Texto = "=HoraAtend";
                                else t1.Texto = "=DataAtendimento";
                            }
                            else if (campo == "DATANASC") t1.Texto = "=DataNasc";
                            else if (campo == "SEQATEND") t1.Texto = "=Codigo";
                            else if (campo == "SEXO") t1.Texto = "=Sexo";
                            else if (campo.ToLower() == "idade") t1.Texto = "=Idade";
                            else if (campo == "ENDERECO") t1.Texto = "=licEndereco";
                            else if (campo == "BAIRRO") t1.Texto = "=licBairro";
                            else if (campo == "CEP") t1.Texto = "=licCep";
                            else if (campo == "CIDADE") t1.Texto = "=licCidade";
                            else if (campo == "UF") t1.Texto = "=licEstado";
                            else if (campo == "FONE") t1.Texto = "=licTelefone";
                            else if (campo == "NOMECONV") t1.Texto = "=convenio";
                            else if (campo == "QTDSERVICOS") t1.Texto = "=qtd";
                            else if (campo == "NOMESERV") t1.Texto = "=servico";
                            else if (campo == "INICIAISNOME") t1.Texto = "=Iniciais";
                            else if (campo == "PREVISAOENTREGA") t1.Texto = "=PrevEntrega";
                            else t1.Texto = "=" + campo;
                        }
                        else if (ctemp.StartsWith("Font.Name")) t1.Fonte = ctemp.Split('=')[1].Trim().Replace("'", "");
                        else if (ctemp.StartsWith("Font.Size")) t1.TamanhoFonte = float.Parse(ctemp.Split('=')[1].Trim());
                        else if (ctemp.StartsWith("Font.Style"))
                        {
                            // Lines longer than 15 characters, that is longer than "Font.Style =
                            // []", list fsBold, fsItalic and fsUnderlined between the brackets.
                            if (ctemp.Length > 15)
                            {
                                string[] quais = ctemp.Split('=')[1].Trim().Replace("[", "").Replace("]", "").Split(',');
                                foreach (string item in quais)
                                {
                                    if (item == "fsBold") t1.Negrito = true;
                                    else if (item == "fsItalic") t1.Italico = true;
                                    else if (item == "fsUnderlined") t1.Sublinhado = true;
                                }
                            }
                        }
                        else if (ctemp.StartsWith("Weight")) t1.Espessura = Convert.ToInt32(double.Parse(ctemp.Split('=')[1].Replace(".", ",").Trim()));
                        else if (ctemp.StartsWith("mmLeft")) t1.X = ConvertMmToPixel(ctemp.Split('=')[1].Trim());
                        else if (ctemp.StartsWith("mmTop")) t1.Y = ConvertMmToPixel(ctemp.Split('=')[1].Trim());
                        else if (ctemp.StartsWith("mmWidth")) t1.X2 = ConvertMmToPixel(ctemp.Split('=')[1].Trim());
                        else if (ctemp.StartsWith("mmHeight")) t1.Y2 = ConvertMmToPixel(ctemp.Split('=')[1].Trim());
                        else if (ctemp.StartsWith("UserName"))
                        {
                            if (t1.Tipo == TipoDesenho.imagem)
                            {
                                // An image whose user name has no "logo" points to a patient JPEG
                                // named after it, with "001", "002" and the quotes removed.
                                if (!ctemp.ToLower().Contains("logo")) t1.Texto = "[Paciente]" + ctemp.Split('=')[1].Trim().Replace("001", "").Replace("002", "").Replace("'", "") + ".jpg";
                            }
                        }
                        pulo++;
                    }
                    // The subreport offsets apply until the line after an item's "end" is another
                    // "end", which closes the subreport.
                    if (temSRT)
                    {
                        t1.X += iXS;
                        t1.Y += iYS;
                    }
                    if (temCmp) t1.Y += iATH;
                    if (linhas[i + pulo + 1].Trim() == "end") temSRT = false;
                    // Width and height become absolute right and bottom edges, and a line is
                    // forced horizontal.
                    t1.X2 += t1.X;
                    t1.Y2 += t1.Y;
                    if (linha.EndsWith("TppLine")) t1.Y2 = t1.Y;
                    rt.Desenhos.Add(t1);
                    i += pulo;
                }
            }
            rt._NomeArquivo = arquivoRel;
            return rt;
        }

        /// <summary>
        /// Replaces each "#nnn" code listed in the table with its character, then strips a pair of
        /// "´" marks around the whole text.
        /// </summary>
        public static string ColocaAcentos(string entrada)
        {
            Dictionary<string, string> dic1 = new Dictionary<string, string>();
            dic1.Add("#231", "ç");
            dic1.Add("#227", "ã");
            dic1.Add("#234", "ê");
            dic1.Add("#233", "é");
            dic1.Add("#225", "á");
            dic1.Add("#186", "º");
            dic1.Add("#13", "\r");
            dic1.Add("#10", "\n");
            dic1.Add("#193", "Á");
            dic1.Add("#201", "É");
            dic1.Add("#205", "Í");
            dic1.Add("#211", "Ó");
            dic1.Add("#218", "Ú");
            dic1.Add("#195", "Ã");
            dic1.Add("#213", "Õ");
            dic1.Add("#194", "Â");
            dic1.Add("#202", "Ê");
            dic1.Add("#206", "Î");
            dic1.Add("#212", "Ô");
            dic1.Add("#219", "Û");
            dic1.Add("#192", "À");
            dic1.Add("#200", "È");
            dic1.Add("#204", "Ì");
            dic1.Add("#210", "Ò");
            dic1.Add("#217", "Ù");
            dic1.Add("#199", "Ç");
            foreach (string ac in dic1.Keys)
            {
                entrada = entrada.Replace(ac, dic1[ac]);
            }
            if (entrada.StartsWith("´") && entrada.EndsWith("´"))
            {
                entrada = entrada.Substring(1, entrada.Length - 2);
            }
            return entrada;
        }

        public static int ConvertMmToPixel(string entrada)
        {
            // The input is in thousandths of a millimetre, at 96 pixels per inch: "25400" is 25.4
            // mm, giving 96000 / 1000 = 96 pixels. Rounding happens before the integer division,
            // so the final result is truncated.
            return (Convert.ToInt32((double.Parse(entrada) * 96 / 25.40)) / 1000);
        }

        /// <summary>
        /// Counts numbered files for the first item whose text holds "[pag]", trying pg1 to pg19
        /// with only "[avulsas]" and "[pag]" expanded. It returns the count plus one at the first
        /// file that does not exist, and 0 when no item uses "[pag]". Items with no text throw and
        /// are skipped.
        /// </summary>
        public int getPaginas()
        {
            int iQtd = 0;
            foreach (Desenho des in Item)
            {
                try
                {
                    if (des.Texto.ToLower().Contains("[pag]"))
                    {
                        for (int i = 1; i < 20; i++)
                        {
                            string arquivo_ = des.Texto.ToLower();
                            arquivo_ = arquivo_.Replace("[avulsas]", getPastaAvulsa());
                            arquivo_ = arquivo_.Replace("[pag]", "pg" + i);
                            if (!File.Exists(arquivo_))
                            {
                                return iQtd + 1;
                            }

                            iQtd++;
                        }
                    }
                }
                catch (Exception) { }
            }
            return 0;
        }

        /// <summary>
        /// Saves the vectors collected from "DX=" tags as a report at resolution 320 through
        /// RelatorioCDTPST; nothing is written when none were collected.
        /// </summary>
        public void gravarVetores(string nomeArq)
        {
            if (paraGravar.Count > 0)
            {
                PST.RelatorioCDTPST rtPST = new PST.RelatorioCDTPST();
                dmp.RelatorioTORTEZA relatorio = new dmp.RelatorioTORTEZA();
                relatorio.Resolucao = 320;
                relatorio.Desenhos = paraGravar;
                relatorio._NomeArquivo = nomeArq;
                rtPST.Salvar(relatorio);
            }
        }

        /// <summary>
        /// Filled by DesenhaImagem and emptied by limparGravar.
        /// </summary>
        List<Desenho> paraGravar = new List<Desenho>();

        /// <summary>
        /// Loaded by SetJsonObject; it answers the "$." tags.
        /// </summary>
        JObject jsonObject = null;
        /// <summary>
        /// Lets a handler override a file's enlargement and reduction factors before "R" and "E"
        /// images are sized, on screen and in the PDF.
        /// </summary>
        public event RequestAmplicaoReducaoHandler RequestAmplicaoReducao;

        public delegate void RequestAmplicaoReducaoHandler(string arquivo, ref double ampliacao, ref double reducao);
    }
}
