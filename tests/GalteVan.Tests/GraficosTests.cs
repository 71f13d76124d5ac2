/*
 * Draws Desenho lists through Graficos onto bitmaps and checks sampled pixels, decoded barcodes
 * and substituted text. It also imports a report-definition .rtm text file into a
 * RelatorioTORTEZA. A test fills a Graficos through Add or Item, optionally gives it a dictionary
 * and object for field substitution, and renders with Ambiente.Render or Desenhar. Shared helpers
 * are a patient dictionary, a one-text renderer and a pixel-by-pixel comparison.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GalteVan.dmp;
using Xunit;
using ZXing;

namespace GalteVan.Tests
{
    /// <summary>Páginas e anotações desenhadas num Bitmap; importação de fichas .rtm.</summary>
    public class GraficosTests
    {
        public GraficosTests() { Ambiente.Iniciar(); }

        /// <summary>
        /// Idade is left empty: "=Idade" later yields "30a 1m", computed from DataNasc and
        /// DataAtendimento. Codigo is what the barcode encodes, and Paciente.ID appears in the QR
        /// payload.
        /// </summary>
        static Dictionary<string, string> Paciente() => new Dictionary<string, string>
        {
            { "Nome", "Maria Souza" }, { "Idade", "" }, { "DataNasc", "10/05/1990" }, { "DataAtendimento", "10/06/2020" },
            { "Codigo", "001234" }, { "Paciente.ID", "77" }
        };

        /// <summary>
        /// Replaces any drawings already in g with a single 14 pt black text in a 200 x 50 image,
        /// so two calls differ only in the text.
        /// </summary>
        static Bitmap Texto(Graficos g, string texto)
        {
            g.Item = new List<Desenho> { new Desenho { Tipo = TipoDesenho.texto, Texto = texto, Fonte = "Arial", TamanhoFonte = 14,
                Cor = Color.Black.ToArgb(), X = 5, Y = 5, X2 = 195, Y2 = 45 } };
            return Ambiente.Render(g, 200, 50);
        }

        /// <summary>
        /// Loops over a's size only, so b must be at least as large.
        /// </summary>
        static bool MesmosPixels(Bitmap a, Bitmap b)
        {
            for (int y = 0; y < a.Height; y++)
                for (int x = 0; x < a.Width; x++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        [Fact]
        public void Desenhar_LinhaQuadroEImagens()
        {
            string pasta = Ambiente.Pasta("graficos");
            string verde = Path.Combine(pasta, "verde.png");
            Ambiente.Salvar(verde, Color.Lime).Dispose();
            var g = new Graficos();
            // A 4 px red line at y = 20, a filled blue square at 10..60 x 40..90, and the green
            // image fitted into 100..190 x 40..90.
            g.Add(new Desenho { Tipo = TipoDesenho.linha, X = 10, Y = 20, X2 = 190, Y2 = 20, Cor = Color.Red.ToArgb(), Espessura = 4 });
            g.Add(new Desenho { Tipo = TipoDesenho.quadro, Estilo = "BF", X = 10, Y = 40, X2 = 60, Y2 = 90, Cor = Color.Blue.ToArgb() });
            g.Add(new Desenho { Tipo = TipoDesenho.imagem, EstiloImagem = "P", Texto = verde, X = 100, Y = 40, X2 = 190, Y2 = 90 });
            var falta = new Desenho { Tipo = TipoDesenho.imagem, Texto = Path.Combine(pasta, "falta.png"), X = 0, Y = 0, X2 = 5, Y2 = 5 };
            // The drawing points to a file that does not exist, yet rendering must go on.
            g.Add(falta);
            using (var bmp = Ambiente.Render(g, 200, 100))
            {
                Ambiente.Cor(Color.Red, bmp, 100, 20);
                Ambiente.Cor(Color.Blue, bmp, 35, 65);
                Ambiente.Cor(Color.Lime, bmp, 145, 65);
                Ambiente.Cor(Color.White, bmp, 100, 5);
            }
            // a imagem que não existe fica marcada para o editor mostrar o nome
            Assert.Equal(".", falta.Estilo);
            // o ponto marcado é achado entre desenhos sem Tag
            g.Add(new Desenho { Tipo = TipoDesenho.pontoAnatomico, Tag = "03", X = 7, Y = 9 });
            // Graficos.getPontoXY(3) matches the zero-padded Tag "03".
            Assert.Equal(new Point(7, 9), g.getPontoXY(3));
        }

        [Fact]
        public void Corte_SubrelatorioComMargemEVetoresDaImagem()
        {
            // metade de cima vermelha, de baixo azul
            string img = Path.Combine(Ambiente.Pasta("graficos"), "metades.png");
            // A 100 x 100 image with a red top half and a blue bottom half.
            using (var b = new Bitmap(100, 100))
            {
                using (var gr = Graphics.FromImage(b)) { gr.Clear(Color.Red); gr.FillRectangle(Brushes.Blue, 0, 50, 100, 50); }
                b.Save(img);
            }
            // o corte da metade de baixo: no encaixe (caixa mais larga, escala da altura) e esticada (escalas diferentes)
            var g = new Graficos();
            // Crop coordinates are in drawing space. Fitted by height into the 400 x 100 box, the
            // image occupies x 150..250, so 150..250 x 50..100 is its lower half. In the second
            // box, y 150..200 is likewise the lower half.
            g.Add(new Desenho { Tipo = TipoDesenho.imagem, Texto = img, X = 0, Y = 0, X2 = 400, Y2 = 100, Cortar = true, CorteX = 150, CorteY = 50, CorteX2 = 250, CorteY2 = 100 });
            g.Add(new Desenho { Tipo = TipoDesenho.imagem, EstiloImagem = "P", Texto = img, X = 0, Y = 100, X2 = 200, Y2 = 200, Cortar = true, CorteX = 0, CorteY = 150, CorteX2 = 200, CorteY2 = 200 });
            using (var bmp = Ambiente.Render(g, 400, 200))
            {
                Ambiente.Cor(Color.Blue, bmp, 200, 60);
                Ambiente.Cor(Color.Blue, bmp, 50, 160);
            }

            // o sub-relatório fica na margem uma vez só, e na escala pedida
            var sub = new Desenho { Tipo = TipoDesenho.subrelatorio, Texto = "sub", X = 10, Y = 10, X2 = 110, Y2 = 110 };
            // The blue square at 0..40 is expected at 30 + 10 + 0 = 40 up to 80. (45,45) falls
            // inside and (85,85) outside. Adding the margin twice would move it to 70..110 and
            // leave (45,45) white.
            sub.setSubs(new List<Desenho> { new Desenho { Tipo = TipoDesenho.quadro, Estilo = "BF", Cor = Color.Blue.ToArgb(), X = 0, Y = 0, X2 = 40, Y2 = 40 } });
            g = new Graficos { MargemX = 30, MargemY = 30 };
            g.Add(sub);
            using (var bmp = Ambiente.Render(g, 200, 200))
            {
                Ambiente.Cor(Color.Blue, bmp, 45, 45);
                Ambiente.Cor(Color.White, bmp, 85, 85);
            }
            using (var bmp = new Bitmap(200, 200))
            using (var gr = Graphics.FromImage(bmp))
            {
                gr.Clear(Color.White);
                // At scale 0.5 the square shrinks, so (55,55), inside it at full scale, becomes
                // white while (40,40) stays blue.
                g.Desenhar(gr, 0, 0, g.Item, 0.5f);
                Ambiente.Cor(Color.Blue, bmp, 40, 40);
                Ambiente.Cor(Color.White, bmp, 55, 55);
            }

            // os vetores da imagem ("DX=tipo,x,y,x2,y2,...") leem o ponto decimal também numa máquina em inglês
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The culture is switched so that "20.5" would misparse under a comma-decimal rule.
            // The finally block restores it for later tests on this thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                g = new Graficos();
                // na caixa de 200 a imagem encaixada começa em x = 50: a linha vai de 70 a 110, em y = 75, sobre o azul
                g.Add(new Desenho { Tipo = TipoDesenho.imagem, EstiloImagem = "P", Texto = img, X = 0, Y = 0, X2 = 200, Y2 = 100,
                    Tag = "DX=" + (int)TipoDesenho.linha + ",20.5,75.4,60.5,75.4,0,0,0,v" });
                using (var bmp = Ambiente.Render(g, 200, 100))
                    Ambiente.Cor(Color.Red, bmp, 90, 75);
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }
        }

        [Fact]
        public void Campos_TrocamChavePeloValor()
        {
            var g = new Graficos();
            // With a licence, its fields become "lic"-prefixed keys and Cliente takes the licence
            // Id.
            g.setDicionario(Paciente(), new Licenca { Id = 9, Cidade = "Recife" });
            // setObjeto enables dotted paths into an anonymous object.
            g.setObjeto(new { Atendimento = new { Medico = "Dr. João", Data = new DateTime(2001, 2, 3, 14, 5, 0) } });
            Assert.Equal("Paciente: Maria Souza, 30a 1m", g.TraduzTagDicionario("Paciente: =Nome, =Idade"));
            Assert.Equal("Recife", g.TraduzTagDicionario("=licCidade"));
            Assert.Equal("9", g.Dicionario["Cliente"]);
            Assert.Equal("Dr. João", g.TraduzTagDicionario("=Atendimento.Medico"));
            // [f_data] and [f_hora] format one DateTime as dd/MM/yyyy and HH:mm.
            Assert.Equal("03/02/2001 14:05", g.TraduzTagDicionario("=Atendimento.Data[f_data]") + " " + g.TraduzTagDicionario("=Atendimento.Data[f_hora]"));

            // na página o campo "=Nome" sai como o próprio nome escrito
            using (var campo = Texto(g, "=Nome"))
            using (var escrito = Texto(g, "Maria Souza"))
            using (var semDicionario = Texto(new Graficos(), "=Nome"))
            {
                // The field must render pixel-identical to the literal name. Without a dictionary
                // the output must differ.
                Assert.True(MesmosPixels(campo, escrito));
                Assert.False(MesmosPixels(campo, semDicionario));
            }
        }

        [Fact]
        public void CarimboCodigoDeBarrasEQr()
        {
            string pasta = Ambiente.Pasta("carimbos");
            Ambiente.Salvar(Path.Combine(pasta, "ok.png"), Color.Red).Dispose();
            // The global active licence is replaced here. Its Id 5 ends up in the QR payload.
            Configuracoes.ativo.LicencaAtiva = new Licenca { Id = 5 };
            var g = new Graficos { CaminhoCarimbo = pasta };
            g.setDicionario(Paciente(), null);
            // A referencia drawing with Tag "ok" draws ok.png from CaminhoCarimbo, hence red at
            // (20,20).
            g.Add(new Desenho { Tipo = TipoDesenho.referencia, Tag = "ok", Fonte = "Arial", TamanhoFonte = 10, Cor = Color.Black.ToArgb(), X = 0, Y = 0, X2 = 40, Y2 = 40 });
            // "[codigobarra]" and "[qrapp]" are placeholders replaced by a Code 39 barcode of
            // Codigo and a QR code.
            g.Add(new Desenho { Tipo = TipoDesenho.imagem, Texto = "[codigobarra]", EstiloImagem = "P", X = 50, Y = 0, X2 = 350, Y2 = 80 });
            g.Add(new Desenho { Tipo = TipoDesenho.imagem, Texto = "[qrapp]", EstiloImagem = "P", X = 0, Y = 100, X2 = 200, Y2 = 300 });
            using (var bmp = Ambiente.Render(g, 360, 310))
            {
                Ambiente.Cor(Color.Red, bmp, 20, 20);
                Assert.Equal("001234", Ambiente.Ler(bmp, new Rectangle(45, 0, 315, 90), BarcodeFormat.CODE_39));
                // Read regions are a little larger than the drawing boxes so the whole symbol is
                // captured.
                string url = Ambiente.Ler(bmp, new Rectangle(0, 95, 210, 215), BarcodeFormat.QR_CODE);
                Assert.StartsWith("http://portal.example/k/?", url);
                // The query part decrypts to licence Id and Paciente.ID joined by ";".
                Assert.Equal("5;77", Criptografia.DecryptTORTEZA(url.Substring("http://portal.example/k/?".Length)));
            }
        }

        [Fact]
        public void importarFichas_BandasEComponentes()
        {
            string rtm = Path.Combine(Ambiente.Pasta("rtm"), "ficha.rtm");
            // The .rtm text holds nested "object ... end" blocks with "Property = value" lines,
            // and sizes in thousandths of a millimetre. #231#227 are character codes inside the
            // quoted caption, expected to come out as "Situação:".
            File.WriteAllLines(rtm, new[]
            {
                "object ppReport1: TppReport",
                "  PrinterSetup.mmPaperHeight = 297000",
                "  PrinterSetup.mmPaperWidth = 210000",
                "  object ppHeaderBand1: TppHeaderBand",
                "    PrintHeight = phDynamic",
                "    mmHeight = 25400",
                "  end",
                "  object ppDetailBand1: TppDetailBand",
                "    object ppLabel1: TppLabel",
                "      Caption = 'Situa'#231#227'o:'",
                "      Font.Name = 'Arial'",
                "      Font.Size = 10",
                "      Font.Style = [fsBold]",
                "      mmHeight = 6350",
                "      mmLeft = 25400",
                "      mmTop = 12700",
                "      mmWidth = 50800",
                "    end",
                "    object ppDBText1: TppDBText",
                "      DataField = 'NOME'",
                "      mmHeight = 6350",
                "      mmLeft = 76200",
                "      mmTop = 12700",
                "      mmWidth = 50800",
                "    end",
                "    object ppLine1: TppLine",
                "      Weight = 1",
                "      mmHeight = 2000",
                "      mmLeft = 0",
                "      mmTop = 25400",
                "      mmWidth = 190000",
                "    end",
                "  end",
                "end",
            });
            var rel = Graficos.importarFichas(rtm, "ficha.rel");
            // 210000 and 297000 thousandths of a millimetre give 210 x 297.
            Assert.Equal(new[] { 210, 297 }, new[] { rel.Largura, rel.Altura });
            Assert.Equal("ficha.rel", rel._NomeArquivo);
            // Label and DBText both become texto, and the line becomes linha. Band objects yield
            // no drawings.
            Assert.Equal("texto texto linha", string.Join(" ", rel.Desenhos.Select(d => d.Tipo)));

            var rotulo = rel.Desenhos[0];
            Assert.Equal("Situação:", rotulo.Texto);
            Assert.True(rotulo.Negrito);
            Assert.Equal("Arial", rotulo.Fonte);
            Assert.Equal(10, rotulo.TamanhoFonte);
            // milésimos de mm em pixels de 96 dpi, abaixo do cabeçalho de 96 px
            Assert.Equal(new Rectangle(96, 144, 192, 24), rotulo.getRect());
            // The DataField 'NOME' turns into a "=Nome" field reference.
            Assert.Equal("=Nome", rel.Desenhos[1].Texto);
            var linha = rel.Desenhos[2];
            // mmTop 25400 gives 96 px plus the 96 px header, so y = 192. mmWidth 190000 gives 190
            // / 25.4 * 96 ≈ 718. Y2 equals Y, so the line stays horizontal despite its mmHeight.
            Assert.Equal(new[] { 0, 192, 718, 192 }, new[] { linha.X, linha.Y, linha.X2, linha.Y2 });

            Assert.Throws<FileNotFoundException>(() => Graficos.importarFichas(rtm + ".falta", "x.rel"));
        }
    }
}
