/*
 * Prints, previews or opens for editing report layouts of type RelatorioTORTEZA, using one shared
 * PrintDocument. Each public entry point stores the pages, the dictionary, the attendance code and
 * sometimes the extra object in fields. It then calls parametrosPagina to size the paper from the
 * first page, before Print or the preview dialog starts. The PrintPage handler reads those same
 * fields and draws one page per event. BeginPrint resets the page index, so every print or preview
 * starts at page zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using GalteVan.dmp;

namespace GalteVan
{
    public class ImpressaoHelper
    {
        /// <summary>
        /// Index into PageRel of the page the next PrintPage event draws; BeginPrint sets it back
        /// to 0.
        /// </summary>
        private int iPagina = 0;
        private PrintDocument printDocument1;
        private RelatorioTORTEZA rel;
        private Dictionary<string, string> dicionario;
        private int CodigoAtendimento;
        /// <summary>
        /// Pages drawn in order, one per PrintPage event; the single-report entry points wrap their
        /// report in a one-item list.
        /// </summary>
        private List<RelatorioTORTEZA> PageRel;
        private string pastaAvulsa = "";
        /// <summary>
        /// Only Imprimir sets this, so ImprimirAuto and Visualizar draw with the value left by the
        /// last Imprimir call, or null on a new instance.
        /// </summary>
        private object obj;

        public ImpressaoHelper()
        {
            // The handlers are attached once here, and every print and preview on this instance
            // runs through them.
            printDocument1 = new PrintDocument();
            printDocument1.BeginPrint += printDocument1_BeginPrint;
            printDocument1.PrintPage += printDocument1_PrintPage;
        }

        public string PastaAvulsa
        {
            get { return pastaAvulsa; }
            set { pastaAvulsa = value; }
        }

        void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            // Preview and print each raise BeginPrint, so resetting here lets the same document
            // print again from page zero after a preview.
            iPagina = 0;
        }

        void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                RelatorioTORTEZA impRel = PageRel[iPagina];
                // A CorFundo of 0 gives the shared stock black brush; any other value is read as
                // an ARGB colour, and only that brush, made here, is disposed afterwards.
                Brush myBrush = impRel.CorFundo == 0 ? Brushes.Black : new SolidBrush(Color.FromArgb(impRel.CorFundo));
                e.Graphics.FillRectangle(myBrush, 0, 0, e.PageBounds.Right, e.PageBounds.Bottom);
                if (impRel.CorFundo != 0) myBrush.Dispose();

                Graficos desenho = new Graficos();
                desenho.setModoVisualizar(true);
                desenho.setDpiImagem(e.Graphics.DpiX);
                desenho.PrefixoTORTEZA = Configuracoes.ativo.CaminhoDados + "/";
                desenho.CaminhoTema = Configuracoes.ativo.PastaTema;
                // Falls back to a fixed theme folder when the configured path is null or empty.
                if ((desenho.CaminhoTema ?? "") == "")
                    desenho.CaminhoTema = "c:\\torteza\\pastacomum\\tema";
                
                if (pastaAvulsa != "")
                    desenho.setPastaAvulsa(pastaAvulsa);

                desenho.PrefixoImagemAtendimento = Configuracoes.ativo.ImagensAtendimento(CodigoAtendimento, false);

                desenho.setDicionario(dicionario, Configuracoes.ativo.LicencaAtiva);
                desenho.setObjeto(obj);
                desenho.Zoom = 104.16F;     //Reduz 96%
                desenho.Item = impRel.Desenhos;
                desenho.Desenhar(e.Graphics);

                // While more pages remain, HasMorePages asks for another event: with 3 pages
                // iPagina goes 0, 1, 2 and the third call ends the job.
                if (iPagina < PageRel.Count - 1)
                {
                    e.HasMorePages = true;
                    iPagina++;
                }
                else
                    e.HasMorePages = false;
            }
            catch(Exception ex)
            {
               // Any failure, including an index error on an empty PageRel, is logged and
               // HasMorePages keeps its default false, so the job ends.
               ArqLog.GeraLog(ex);
            }
        }

        /// <summary>
        /// Passes an empty printer name, so the dialog keeps its default printer.
        /// </summary>
        public void Imprimir(GalteVan.dmp.RelatorioTORTEZA rel, Dictionary<string, string> dicionario, int CodigoAtendimento, object obj = null)
        {
            Imprimir(rel, dicionario, CodigoAtendimento, "", obj);
        }

        public void Imprimir(GalteVan.dmp.RelatorioTORTEZA rel, Dictionary<string, string> dicionario, int CodigoAtendimento, string caminhoImpressora, object obj = null)
        {
            this.rel = rel;
            PageRel = new List<RelatorioTORTEZA>();
            PageRel.Add(this.rel);
            this.dicionario = dicionario;
            this.CodigoAtendimento = CodigoAtendimento;
            this.obj = obj;

            PrintDialog pd = new PrintDialog();
            pd.Document = printDocument1;

            if (caminhoImpressora != "")
                pd.PrinterSettings.PrinterName = caminhoImpressora;

            // Page settings are applied only after the user confirms, so the report's orientation
            // and paper size replace any chosen in the dialog; cancelling prints nothing.
            if (pd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                parametrosPagina();
                printDocument1.Print();
            }
            pd.Dispose();
        }

        /// <summary>
        /// Prints straight to the named printer with no dialog; obj and pastaAvulsa keep their
        /// earlier values.
        /// </summary>
        public void ImprimirAuto(GalteVan.dmp.RelatorioTORTEZA rel, Dictionary<string, string> dicionario, int CodigoAtendimento, string caminhoImpressora)
        {
            this.rel = rel;
            PageRel = new List<RelatorioTORTEZA>();
            PageRel.Add(this.rel);
            this.dicionario = dicionario;
            this.CodigoAtendimento = CodigoAtendimento;
            printDocument1.PrinterSettings.PrinterName = caminhoImpressora;
                parametrosPagina();
                printDocument1.Print();
        }

        public void Visualizar(GalteVan.dmp.RelatorioTORTEZA rel, Dictionary<string, string> dicionario, int CodigoAtendimento)
        {
            List<RelatorioTORTEZA> v = new List<RelatorioTORTEZA>();
            v.Add(rel);
            Visualizar(v, dicionario, CodigoAtendimento);

        }
        /// <summary>
        /// Stores the caller's list itself; each item becomes one preview page.
        /// </summary>
        public void Visualizar(List<RelatorioTORTEZA> rels, Dictionary<string, string> dicionario, int CodigoAtendimento)
        {
            PageRel = rels;
            this.dicionario = dicionario;
            this.CodigoAtendimento = CodigoAtendimento;
            try
            {
                PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
                printPreviewDialog1.Document = printDocument1;
                parametrosPagina();
                printPreviewDialog1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                printPreviewDialog1.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                printPreviewDialog1.PrintPreviewControl.Zoom = 1;

                printPreviewDialog1.ShowDialog();
                printPreviewDialog1.Dispose();
            }
            catch(Exception ex)
            {
                // Errors from opening the preview are shown to the user; errors while drawing a
                // page are logged by the PrintPage handler instead.
                MessageBox.Show(" Erro : " + ex.Message.ToString());
            }   
        }

        /// <summary>
        /// Page setup comes from the first report only, so every page in a list shares its
        /// orientation, size and margins.
        /// </summary>
        private void parametrosPagina()
        {
            // A failure, such as an empty PageRel, is swallowed and leaves whatever settings were
            // applied before it.
            try
            {
                // Orientacao 0 picks landscape only when width exceeds height; any other value
                // picks landscape only for 2.
                if (PageRel[0].Orientacao == 0)
                {


                    if (PageRel[0].Largura > PageRel[0].Altura)
                        printDocument1.DefaultPageSettings.Landscape = true;
                    else
                        printDocument1.DefaultPageSettings.Landscape = false;
                }
                else
                    printDocument1.DefaultPageSettings.Landscape = PageRel[0].Orientacao == 2;

                PaperSize pz;
                // Sizes are converted from millimetres to hundredths of an inch: 210 x 297 gives
                // 827 x 1169. A 297 x 210 report with Orientacao 0 turns landscape and is also
                // declared 827 x 1169, because the landscape flag turns the paper sideways.
                if (!printDocument1.DefaultPageSettings.Landscape)
                    pz = new PaperSize("Custom Paper Size", Convert.ToInt32(PageRel[0].Largura / 25.4 * 100), Convert.ToInt32(PageRel[0].Altura / 25.4 * 100));
                else
                    pz = new PaperSize("Custom Paper Size", Convert.ToInt32(PageRel[0].Altura / 25.4 * 100), Convert.ToInt32(PageRel[0].Largura / 25.4 * 100));

                printDocument1.DefaultPageSettings.PaperSize = pz;
                // The same size is set on the printer settings so both page-settings objects
                // agree.
                printDocument1.PrinterSettings.DefaultPageSettings.PaperSize = pz;



                // Dividing by 2.54 turns tenths of a millimetre into hundredths of an inch: 254
                // becomes 100, one inch.
                printDocument1.DefaultPageSettings.Margins.Left = Convert.ToInt32(PageRel[0].MargemEsq / 2.54);
                printDocument1.DefaultPageSettings.Margins.Top = Convert.ToInt32(PageRel[0].MargemSup / 2.54);
                printDocument1.DefaultPageSettings.Margins.Right = Convert.ToInt32(PageRel[0].MargemDir / 2.54);
                printDocument1.DefaultPageSettings.Margins.Bottom = Convert.ToInt32(PageRel[0].MargemInf / 2.54);

                // The drawing origin moves to the top-left margin corner.
                printDocument1.OriginAtMargins = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the report in a non-modal editor and returns at once; with reabrir the editor
        /// loads the report again from its file name instead of from the object passed in.
        /// </summary>
        public  void editar(RelatorioTORTEZA rel, Dictionary<string, string> dicionario, int CodigoAtendimento, List<Grupo> grupos, bool reabrir = false, object obj = null)
        {
            this.rel = rel;
            frmEditorRelatorio f = new frmEditorRelatorio();
            f.setGrupos(grupos);
            f.setaAtendimento(CodigoAtendimento);
            f.setCaminhoBaseComplementos(Configuracoes.ativo.CaminhoDados + "/base/");
            f.setDicionario(dicionario, Configuracoes.ativo.LicencaAtiva);
            f.setObjeto(obj);
            
            if (reabrir)
                f.Abrir(rel._NomeArquivo);
            else
                f.Abrir(rel);
            f.Show();
        }
    }
}
