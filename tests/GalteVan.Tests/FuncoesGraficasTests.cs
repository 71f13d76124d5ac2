/*
 * Runs each graphics helper on a small input built in memory (a report, a flat grey bitmap, point
 * arrays, text) and checks the sizes, pixel colours or values that come back. Colour sampling and
 * barcode reading go through the shared Ambiente helpers. xUnit creates a new instance for every
 * test, so the constructor's Ambiente.Iniciar call runs before each one.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GalteVan.dmp;
using Xunit;
using ZXing;

namespace GalteVan.Tests
{
    /// <summary>Relatório em JPEG, compressão e brilho/contraste de imagens, redução de pontos, QR.</summary>
    public class FuncoesGraficasTests
    {
        public FuncoesGraficasTests() { Ambiente.Iniciar(); }

        static Point P(int x, int y) => new Point(x, y);

        [Fact]
        public void GerarJPG_RelatorioNaResolucaoDele()
        {
            // The expected 189 x 113 image is consistent with 50 x 30 read as millimetres at 96
            // dpi: 50 / 25.4 * 96 ≈ 189 and 30 / 25.4 * 96 ≈ 113.
            var rel = new RelatorioTORTEZA { Largura = 50, Altura = 30, Resolucao = 96, CorFundo = Color.White.ToArgb() };
            rel.Desenhos.Add(new Desenho { Tipo = TipoDesenho.quadro, Estilo = "BF", Cor = Color.Red.ToArgb(), X = 10, Y = 10, X2 = 60, Y2 = 60 });
            string jpg = Path.Combine(Ambiente.Pasta("jpg"), "nova", "relatorio.jpg");
            FuncoesGraficas.GerarJPG(rel, new Dictionary<string, string> { { "Nome", "Ana" } }, 1234, jpg);
            using (var img = new Bitmap(jpg))
            {
                // The filled red square spans 10..60, which covers pixel (35,35) but not (150,90).
                // That second pixel must keep the white background colour.
                Assert.Equal(new Size(189, 113), img.Size);
                Ambiente.Cor(Color.Red, img, 35, 35);
                Ambiente.Cor(Color.White, img, 150, 90);
            }
        }

        [Fact]
        public void CompactImage_EBrilhoContraste()
        {
            string arq = Path.Combine(Ambiente.Pasta("imagens-ajuste"), "cinza.jpg");
            using (var cinza = new Bitmap(40, 30))
            {
                using (var g = Graphics.FromImage(cinza)) g.Clear(Color.FromArgb(100, 100, 100));
                cinza.SetResolution(300, 300); // como uma imagem de câmera ou scanner
                byte[] jpeg = FuncoesGraficas.CompactImage(cinza, 80, arq);
                // 0xFF 0xD8 is the JPEG start-of-image marker, so the returned bytes are a JPEG
                // stream as well as being written to arq.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));
                using (var lido = new Bitmap(arq))
                {
                    Assert.Equal(cinza.Size, lido.Size);
                    Assert.NotNull(FuncoesGraficas.CompactImage(lido)); // o JPEG do libgdiplus volta sem densidade (0 dpi)
                }
                // Only the factor that differs from 1 changes between the two calls, so each
                // expected grey isolates brightness or contrast alone.
                using (var clara = (Bitmap)FuncoesGraficas.BrilhoContraste(cinza, 1.2f, 1, 1))
                    Ambiente.Cor(Color.FromArgb(151, 151, 151), clara, 20, 15, 3);
                // A contrast factor of 2 on the flat grey 100 is expected to give 200.
                using (var contraste = (Bitmap)FuncoesGraficas.BrilhoContraste(cinza, 1, 2, 1))
                    Ambiente.Cor(Color.FromArgb(200, 200, 200), contraste, 20, 15, 3);
            }
            // A null image yields null instead of an exception.
            Assert.Null(FuncoesGraficas.CompactImage(null));
        }

        [Fact]
        public void ReduzirPontos_TiraOsQueFicamNaReta()
        {
            var pontos = new[] { P(0, 0), P(1, 0), P(2, 0), P(3, 0), P(3, 3), P(3, 5) };
            // (1,0) and (2,0) lie on the horizontal run and (3,3) on the vertical run, so they are
            // dropped. The corner (3,0) and both ends are kept.
            Assert.Equal(new[] { P(0, 0), P(3, 0), P(3, 5) }, FuncoesGraficas.ReduzirPontos(pontos));
            // no contorno fechado fica o último vértice antes da volta ao primeiro
            var quadrado = new[] { P(0, 0), P(10, 0), P(10, 10), P(0, 10), P(0, 0) };
            // Every point of the square is a corner, so nothing is removed even though the last
            // point repeats the first.
            Assert.Equal(quadrado, FuncoesGraficas.ReduzirPontos(quadrado));
            var dois = new[] { P(0, 0), P(1, 1) };
            // With only two points the very same array instance comes back, not a copy.
            Assert.Same(dois, FuncoesGraficas.ReduzirPontos(dois));
        }

        [Fact]
        public void QR_GeradoSeLeDeVolta()
        {
            using (var qr = (Bitmap)FuncoesGraficas.CreateQrCode("GalteVan 123"))
            {
                Assert.Equal(new Size(200, 200), qr.Size);
                // The top-left pixel must be white, so the code has a light margin around it.
                Ambiente.Cor(Color.White, qr, 1, 1, 0);
                Assert.Equal("GalteVan 123", Ambiente.Ler(qr, new Rectangle(0, 0, 200, 200), BarcodeFormat.QR_CODE));
            }
            // a tela de geraQR cresce com o texto: 5,4 px por caractere
            string longo = string.Concat(Enumerable.Range(0, 100).Select(i => (char)('a' + i % 26)));
            using (var qr = (Bitmap)FuncoesGraficas.geraQR(longo))
            {
                // 100 characters at 5.4 px each gives a 540 px square.
                Assert.Equal(new Size(540, 540), qr.Size);
                Assert.Equal(longo, Ambiente.Ler(qr, new Rectangle(0, 0, 540, 540), BarcodeFormat.QR_CODE));
            }
        }
    }
}
