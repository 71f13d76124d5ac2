/*
 * Checks that Graficos.ExportaPDFImagem writes one JPEG per page for pages 1 to 2, with %d
 * replaced by the page number, that the 60 and 80 arguments give an 80-wide, 60-high image, and
 * that each page keeps its own colour.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Graficos.ExportaPDFImagem, páginas do PDF em JPEG do tamanho pedido.</summary>
    public class PdfImagemTests
    {
        public PdfImagemTests() { Ambiente.Iniciar(); }

        [Fact]
        public void ExportaPDFImagem_UmArquivoPorPaginaNoTamanho()
        {
            string pasta = Ambiente.Pasta("exportapdf");
            string pdf = GaleriaTests.Pdf(pasta, "duas.pdf");
            Graficos.ExportaPDFImagem(pdf, Path.Combine(pasta, "pagina%d.jpg"), 1, 2, 60, 80);
            foreach (var pagina in new[] { (1, Color.Red), (2, Color.Blue) })
                using (var img = new Bitmap(Path.Combine(pasta, "pagina" + pagina.Item1 + ".jpg")))
                {
                    Assert.Equal(new Size(80, 60), img.Size);
                    Ambiente.Cor(pagina.Item2, img, 40, 30);
                    // If a square page is scaled to the 60-pixel height, it spans x 10 to 70, so x
                    // 3 is margin and x 40 is page.
                    Ambiente.Cor(Color.White, img, 3, 30); // página quadrada centrada
                }
        }
    }
}
