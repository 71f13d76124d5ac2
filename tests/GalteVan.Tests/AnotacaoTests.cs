using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    [Collection("Formularios")]
    public class AnotacaoTests
    {
        /// <summary>Dispara o evento como o Windows Forms: pelo On... protegido do controle (sem outra entrada pública).</summary>
        internal static void Evento(Control c, string nome, EventArgs e)
        {
            typeof(Control).GetMethod("On" + nome, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        static void Arrastar(TORTEZAImageAnnotation a, string ferramenta, Color cor, int x, int y, int x2, int y2)
        {
            a.Selecionar(ferramenta);
            a.CorAtual = cor.ToArgb();
            var pic = a.Controls[0].Controls.OfType<PictureBox>().Single();
            Evento(pic, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Evento(pic, "MouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            Evento(pic, "MouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        static int Escuros(Image img, Rectangle r)
        {
            var b = (Bitmap)img;
            int n = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (b.GetPixel(x, y).A > 0 && b.GetPixel(x, y).GetBrightness() < 0.4) n++;
            return n;
        }

        [Fact]
        public void desenha_desfaz_muda_propriedade_e_salva_a_imagem()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "anotacao-" + Guid.NewGuid().ToString("n"));
            Directory.CreateDirectory(pasta);
            Configuracoes.ativo = new Configuracoes { CaminhoDados = pasta };
            using (var b = new Bitmap(200, 150))
            {
                using (var g = Graphics.FromImage(b)) g.Clear(Color.White);
                b.Save(pasta + "/foto.png", ImageFormat.Png);
            }
            var f = new Form { ClientSize = new Size(400, 300) };
            var a = new TORTEZAImageAnnotation { Dock = DockStyle.Fill, EspessuraAtual = 5 };
            f.Controls.Add(a);
            f.Show();
            a.abrir(pasta + "/foto.png");
            Arrastar(a, "linha", Color.Red, 20, 30, 180, 30);
            Arrastar(a, "medida", Color.Lime, 20, 60, 180, 60);
            Arrastar(a, "linha", Color.Blue, 100, 10, 100, 140);
            a.desfazer();
            a.desfazer();
            Assert.Equal("linha medida", string.Join(" ", a.getDesenhos().Select(d => d.Tipo)));

            // frmPropriedades: duplo clique no elemento DICOM põe "=PatientName" no texto e o controle redesenha
            var texto = new Desenho { Tipo = TipoDesenho.texto, X = 10, Y = 100, X2 = 190, Y2 = 140, Cor = Color.Black.ToArgb(), Fonte = FontFamily.GenericSansSerif.Name, TamanhoFonte = 14 };
            a.AddDesenho(texto);
            a.desenhos.dicomInfo = new DicomInfo { Elements = new List<Element> { new Element { Name = "PatientName", Value = "SILVA" } } };
            a.Repintar();
            var area = new Rectangle(15, 103, 170, 30);
            Assert.Equal(0, Escuros(a.getImagem(), area));
            a.DesenhoSelecionado = texto;
            a.MostraPropriedades();
            var fp = Application.OpenForms.OfType<frmPropriedades>().Single();
            var lista = fp.Controls.OfType<ListBox>().Single();
            lista.SelectedIndex = 0;
            Evento(lista, "DoubleClick", EventArgs.Empty);
            Assert.Equal("=PatientName", texto.Texto);
            Assert.True(Escuros(a.getImagem(), area) > 30);
            fp.Close();

            a.salvaImagem(pasta + "/anotada.jpg", true);
            a.salvaImagem(pasta + "/anotada.png", true);
            Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pasta + "/anotada.png"), 1, 3));
            Assert.ThrowsAny<Exception>(() => a.salvaImagem(pasta + "/falta/anotada.jpg", true));
            f.Close();
            using (var salva = new Bitmap(pasta + "/anotada.jpg"))
            {
                Func<int, int, Color> px = (x, y) => salva.GetPixel(x, y);
                Assert.True(px(60, 30).R > 200 && px(60, 30).G < 80, "linha vermelha: " + px(60, 30));
                Assert.True(px(60, 60).G > 200 && px(60, 60).R < 80, "medida verde: " + px(60, 60));
                Assert.True(px(100, 45).GetBrightness() > 0.9, "linha azul desfeita: " + px(100, 45));
                Assert.True(Escuros(salva, area) > 30, "texto SILVA");
            }
        }

        [Fact]
        public void Quadro_sem_passo_e_selecao_com_zoom_e_margem()
        {
            var f = new Form { ClientSize = new Size(400, 300) };
            var a = new TORTEZAImageAnnotation { Dock = DockStyle.Fill };
            f.Controls.Add(a);
            f.Show();
            a.novo(50, 40, Color.White);
            // uma grade de 0 mm não tem passo: não é desenhada, e o controle não trava
            a.TamanhoQuadro = 0;
            a.ExibirQuadro = true;
            // em 200% com margem de 20 px, o quadro de 50 a 100 começa na tela em 20 + 100; um clique em 125 o acha
            var quadro = new Desenho { Tipo = TipoDesenho.quadro, X = 50, Y = 50, X2 = 100, Y2 = 100 };
            a.AddDesenho(quadro);
            a.Zoom = 200;
            a.SetaMargem(20, 20);
            Assert.Same(quadro, a.desenhos.selecionar(125 * 100 / 200, 125 * 100 / 200));
            // sem desenho escolhido, copiar e atualizar (menu do clique direito no vazio) não fazem nada
            a.DesenhoSelecionado = null;
            a.copiar();
            ((ToolStripMenuItem)typeof(TORTEZAImageAnnotation).GetField("mnuAtualizar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a)).PerformClick();
            f.Close();
        }

        [Fact]
        public void Jpeg_sem_densidade_vale_96_dpi_no_relatorio_e_na_anotacao()
        {
            // o JPEG que o libgdiplus grava sai sem densidade e é lido com 0 dpi
            string jpg = Path.Combine(Ambiente.Pasta("sem-densidade"), "cor0.jpg");
            using (var b = new Bitmap(120, 80))
            {
                using (var g = Graphics.FromImage(b)) g.Clear(Color.Lime);
                b.Save(jpg, ImageFormat.Jpeg);
            }
            using (var lida = Image.FromFile(jpg)) Assert.Equal(0, lida.HorizontalResolution);
            var rel = new Graficos();
            rel.Add(new Desenho { Tipo = TipoDesenho.imagem, EstiloImagem = "N", Texto = jpg, X = 0, Y = 0, X2 = 200, Y2 = 100 });
            using (var pagina = Ambiente.Render(rel, 200, 100)) Ambiente.Cor(Color.Lime, pagina, 100, 50);

            var f = new Form { ClientSize = new Size(400, 300) };
            var a = new TORTEZAImageAnnotation { Dock = DockStyle.Fill };
            f.Controls.Add(a);
            f.Show();
            a.abrir(jpg);
            a.AddDesenho(new Desenho { Tipo = TipoDesenho.texto, Texto = "SILVA", X = 5, Y = 20, X2 = 115, Y2 = 60, Cor = Color.Black.ToArgb(), Fonte = FontFamily.GenericSansSerif.Name, TamanhoFonte = 14 });
            a.Repintar();
            Assert.True(Escuros(a.getImagem(), new Rectangle(5, 20, 110, 40)) > 30, "texto SILVA");
            f.Close();
        }
    }
}
