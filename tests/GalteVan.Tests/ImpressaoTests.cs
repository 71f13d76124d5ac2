/*
 * Prints a two-field report through ImpressaoHelper to the default printer, a CUPS PDF printer,
 * and reads the produced PDF back as text. It also captures the print preview into a bitmap and
 * checks the sharpen filter on a grey step. Impresso brackets one print call: it lists existing
 * PDFs, waits for the queue to empty, and takes the single new file. Dialog handlers go through
 * Externos.Responder and are registered before the call that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>
    /// Impressão na impressora PDF do CUPS (cups-pdf, padrão desta máquina; .ci/run) e pré-visualização;
    /// sharpen da impressão pela evolshared em stand-in (stubs/evolshared).
    /// </summary>
    [Collection("Formularios")]
    public class ImpressaoTests
    {
        const string SaidaPdf = "/var/spool/cups-pdf"; // Out do cups-pdf: /var/spool/cups-pdf/<usuário>

        public ImpressaoTests() { Ambiente.Iniciar(); }

        /// <summary>
        /// Only "=Atendimento.Medico" needs the object argument, so prints without one check the
        /// name alone.
        /// </summary>
        static RelatorioTORTEZA Relatorio() => new RelatorioTORTEZA { Largura = 100, Altura = 50, CorFundo = Color.White.ToArgb(),
            Desenhos = { Texto("=Nome", 10), Texto("=Atendimento.Medico", 80) } };

        static Desenho Texto(string texto, int y) => new Desenho { Tipo = TipoDesenho.texto, Texto = texto, Fonte = "DejaVu Sans",
            TamanhoFonte = 12, Cor = Color.Black.ToArgb(), X = 20, Y = y, X2 = 350, Y2 = y + 40 };

        static readonly Dictionary<string, string> paciente = new Dictionary<string, string> { { "Nome", "Maria Souza" }, { "Idade", "30a" } };

        /// <summary>Texto do PDF que o cups-pdf gerou para a impressão.</summary>
        static string Impresso(Action imprimir)
        {
            // PDFs already in the spool are listed first, so only the file from this print is
            // picked up.
            var antes = Directory.GetFiles(SaidaPdf, "*.pdf", SearchOption.AllDirectories);
            imprimir();
            // Polls lpstat -o every 100 ms, up to 300 times (about 30 s), until no job is listed.
            for (int i = 0; i < 300 && Ambiente.Rodar("lpstat", "-o") != ""; i++) Thread.Sleep(100);
            // Single fails if no new PDF appeared or if more than one did.
            string pdf = Directory.GetFiles(SaidaPdf, "*.pdf", SearchOption.AllDirectories).Except(antes).Single();
            Assert.Matches(@"Pages:\s+1\n", Ambiente.Rodar("pdfinfo", pdf));
            // The "-" argument makes pdftotext write to standard output.
            return Ambiente.Rodar("pdftotext", pdf + " -");
        }

        [Fact]
        public void Imprimir_ImprimirAuto_Visualizar()
        {
            var obj = new { Atendimento = new { Medico = "Dr. Joao" } };
            string comDialogo = Impresso(() =>
            {
                Externos.Responder(); // PrintDialog: OK na impressora padrão
                new ImpressaoHelper().Imprimir(Relatorio(), paciente, 7, obj);
            });
            Assert.Contains("Maria Souza", comDialogo);
            Assert.Contains("Dr. Joao", comDialogo);

            // ImprimirAuto gets the default printer's name and shows no dialog.
            string auto = Impresso(() => new ImpressaoHelper().ImprimirAuto(Relatorio(), paciente, 7, new PrinterSettings().PrinterName));
            Assert.Contains("Maria Souza", auto);

            // a pré-visualização mostra a página com o texto
            PrintPreviewDialog previa = null;
            var tela = new Bitmap(400, 300);
            // The handler copies the preview control into tela before closing the form.
            Externos.Responder(f =>
            {
                previa = (PrintPreviewDialog)f;
                previa.PrintPreviewControl.DrawToBitmap(tela, new Rectangle(0, 0, 400, 300));
                f.Close();
            });
            new ImpressaoHelper().Visualizar(Relatorio(), paciente, 7);
            // More than 100 dark pixels (brightness below 0.3) show that text was drawn on the
            // previewed page.
            Assert.True(Enumerable.Range(0, 400 * 300).Count(i => tela.GetPixel(i % 400, i / 400).GetBrightness() < 0.3) > 100);
            var pagina = previa.Document.DefaultPageSettings;
            // The 100 x 50 report is wider than tall, so the page is landscape on a 50 x 100 mm
            // paper. 50 / 25.4 * 100 ≈ 197 and 100 / 25.4 * 100 ≈ 394.
            Assert.True(pagina.Landscape);
            Assert.Equal(new[] { 197, 394 }, new[] { pagina.PaperSize.Width, pagina.PaperSize.Height }); // 50 x 100 mm em centésimos de polegada
        }

        [Fact]
        public void AplicarSharpen_RealcaABorda()
        {
            // degrau de cinza 80 | 170: o unsharp mask escurece o lado escuro e clareia o claro junto da borda
            var ms = new MemoryStream();
            using (var bmp = new Bitmap(40, 10))
            {
                for (int x = 0; x < 40; x++)
                    for (int y = 0; y < 10; y++) bmp.SetPixel(x, y, x < 20 ? Color.FromArgb(80, 80, 80) : Color.FromArgb(170, 170, 170));
                bmp.Save(ms, ImageFormat.Png);
            }
            // The PNG travels as base64 both ways, and the result must decode to a bitmap of the
            // same size.
            string saida = FuncoesGraficas.AplicarSharpen(Convert.ToBase64String(ms.ToArray()), "", 2, 1.5);
            using (var bmp = new Bitmap(new MemoryStream(Convert.FromBase64String(saida))))
            {
                Assert.Equal(new Size(40, 10), bmp.Size);
                // The pixels on each side of the edge must overshoot their original values, below
                // 70 and above 180. The message shows both colours on failure.
                Assert.True(bmp.GetPixel(19, 5).R < 70 && bmp.GetPixel(20, 5).R > 180, bmp.GetPixel(19, 5) + " " + bmp.GetPixel(20, 5));
                // Pixels far from the edge must keep 80 and 170, so the change stays near the
                // border.
                Assert.Equal(80, bmp.GetPixel(1, 5).R);
                Assert.Equal(170, bmp.GetPixel(38, 5).R);
            }
        }
    }
}
