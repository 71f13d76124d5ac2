/*
 * Exercises Graficos.criaPDF and the Funcoes PDF-to-image helpers by checking their output with
 * command-line tools: pdfinfo counts pages, pdftotext reads the text back and pdftoppm rasterises
 * a page, while Ghostscript builds a two-page input. Texto builds the text drawing that both
 * report tests use. Each test gets its own folder from Ambiente.Pasta after the constructor has
 * called Ambiente.Iniciar.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Relatório em PDF (lido de volta com poppler); páginas de PDF em imagem (Ghostscript).</summary>
    public class PdfTests
    {
        public PdfTests() { Ambiente.Iniciar(); }

        /// <summary>
        /// The text box runs from x 50 to 500 and is 60 units tall from y down. The text may hold
        /// =Name placeholders, which criaPDF fills from the dictionary given to setDicionario.
        /// </summary>
        static Desenho Texto(string texto, int y) => new Desenho { Tipo = TipoDesenho.texto, Texto = texto, Fonte = "Arial",
            TamanhoFonte = 12, Cor = Color.Black.ToArgb(), X = 50, Y = y, X2 = 500, Y2 = y + 60 };

        [Fact]
        public void criaPDF_TextoCamposEDesenhos()
        {
            string pasta = Ambiente.Pasta("pdf");
            var g = new Graficos { Cor = Color.White.ToArgb() };
            // The =Nome in the text added below takes its value from this dictionary, as the
            // pdftotext check confirms.
            g.setDicionario(new Dictionary<string, string> { { "Nome", "Maria Souza" }, { "Idade", "30a 1m" } }, null);
            g.Add(Texto("Paciente: =Nome", 50));
            g.Add(new Desenho { Tipo = TipoDesenho.quadro, Estilo = "BF", Cor = Color.Red.ToArgb(), X = 50, Y = 200, X2 = 250, Y2 = 400 });
            // uma imagem "[pag]" com um só arquivo numerado (fotopg1.png)
            Ambiente.Salvar(Path.Combine(pasta, "fotopg1.png"), Color.Lime).Dispose();
            // On page 1, [pag] becomes pg1, so the path resolves to the fotopg1.png written above,
            // drawn in the box from x 400 to 600.
            g.Add(new Desenho { Tipo = TipoDesenho.imagem, EstiloImagem = "P", Texto = Path.Combine(pasta, "foto[pag].png"), X = 400, Y = 200, X2 = 600, Y2 = 400 });
            string pdf = Path.Combine(pasta, "relatorio.pdf");
            g.criaPDF(pdf, 210, 297);

            Assert.Matches(@"Pages:\s+1\n", Ambiente.Rodar("pdfinfo", pdf));
            Assert.Contains("Paciente: Maria Souza", Ambiente.Rodar("pdftotext", pdf + " -"));
            // a página em 96 dpi tem as coordenadas dos desenhos
            Ambiente.Rodar("pdftoppm", "-png -r 96 -singlefile " + pdf + " " + Path.Combine(pasta, "pagina"));
            using (var bmp = new Bitmap(Path.Combine(pasta, "pagina.png")))
            {
                // 210 mm at 96 dpi is 210 / 25.4 × 96 ≈ 793.7, which rounds to 794 pixels; 297 mm
                // gives ≈ 1122.5, which rounds to 1123.
                Assert.Equal(new Size(794, 1123), bmp.Size);
                // Drawing coordinates map one-to-one to these pixels. (150, 300) lies inside the
                // red box 50..250 × 200..400, (500, 300) lies inside the image box 400..600, and
                // (600, 900) lies outside every drawing, so it shows the white background.
                Ambiente.Cor(Color.Red, bmp, 150, 300);
                Ambiente.Cor(Color.Lime, bmp, 500, 300);
                Ambiente.Cor(Color.White, bmp, 600, 900);
            }
        }

        [Fact]
        public void criaPDF_UmaPaginaPorRelatorio_NumeraPaginas()
        {
            var g = new Graficos { Cor = Color.White.ToArgb() };
            g.setDicionario(new Dictionary<string, string> { { "Idade", "1a" } }, null);
            var paginas = new List<RelatorioTORTEZA>();
            foreach (string titulo in new[] { "Laudo", "Imagens" })
            {
                var p = new RelatorioTORTEZA { Largura = 210, Altura = 297, Resolucao = 96 };
                // =pgAtual and =nPg are filled per page with the page number and the page count,
                // so the second report reads pagina 2 de 2.
                p.Desenhos.Add(Texto(titulo + " pagina =pgAtual de =nPg", 50));
                paginas.Add(p);
            }
            string pdf = Path.Combine(Ambiente.Pasta("pdf"), "paginas.pdf");
            // Each RelatorioTORTEZA in the list becomes one page, so two reports give two pages.
            g.criaPDF(pdf, null, 210, 297, paginas);
            Assert.Matches(@"Pages:\s+2\n", Ambiente.Rodar("pdfinfo", pdf));
            // -f 2 -l 2 limits pdftotext to page 2.
            Assert.Contains("Imagens pagina 2 de 2", Ambiente.Rodar("pdftotext", "-f 2 -l 2 " + pdf + " -"));
        }

        [Fact]
        public void PdfEmImagem_MiniaturaEPaginaEscolhida()
        {
            string pasta = Ambiente.Pasta("pdfimagem");
            string ps = Path.Combine(pasta, "duas.ps"), pdf = Path.Combine(pasta, "duas.pdf");
            // Each PostScript page is 144 points square; the first is filled red and the second
            // blue.
            File.WriteAllText(ps, "%!PS\n<< /PageSize [144 144] >> setpagedevice\n"
                + "1 0 0 setrgbcolor 0 0 144 144 rectfill showpage\n0 0 1 setrgbcolor 0 0 144 144 rectfill showpage\n");
            // Ghostscript's pdfwrite device turns the PostScript into the two-page PDF read below.
            Ambiente.Rodar("gs", "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=pdfwrite -sOutputFile=" + pdf + " " + ps);

            using (var miniatura = Funcoes.GetPdfThumbnail(pdf))
            {
                // The square page gives a 256 by 256 thumbnail, and its red centre shows that the
                // thumbnail comes from the first page.
                Assert.Equal(new Size(256, 256), miniatura.Size);
                Ambiente.Cor(Color.Red, miniatura, 128, 128);
            }
            string png = Path.Combine(pasta, "pagina2.png");
            // The last argument picks the page, so the blue second page is written.
            Funcoes.PdfToImage(pdf, png, 2);
            using (var pagina = new Bitmap(png))
                Ambiente.Cor(Color.Blue, pagina, pagina.Width / 2, pagina.Height / 2);

            // A missing file gives null instead of an exception.
            Assert.Null(Funcoes.GetPdfThumbnail(Path.Combine(pasta, "falta.pdf")));
        }
    }
}
