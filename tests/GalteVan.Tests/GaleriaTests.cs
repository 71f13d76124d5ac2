/*
 * Drives the two folder-browsing controls, TORTEZAGaleria and TORTEZAPainelImagens, inside real
 * forms. Each test loads a fresh folder holding two solid-colour PNGs and a two-page PDF. It then
 * inspects the labels or grid rows the control built and samples thumbnail colours. The PDF
 * thumbnail is expected red because its first page is red. Both tests sit in the "Formularios"
 * collection, so xUnit does not run them in parallel with other classes of that collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>As galerias mostram as imagens e a miniatura do PDF de uma pasta; a pesquisa restringe.</summary>
    [Collection("Formularios")]
    public class GaleriaTests
    {
        public GaleriaTests() { Ambiente.Iniciar(); }

        /// <summary>PDF de duas páginas quadradas (144 pt), vermelha e azul, feito pelo gs.</summary>
        internal static string Pdf(string pasta, string nome)
        {
            // The PostScript fills a 144 x 144 pt page red, then a second page blue. gs runs
            // non-interactively (-dBATCH -dNOPAUSE) with the pdfwrite device, and the .ps is
            // deleted afterwards.
            string ps = Path.Combine(pasta, "duas.ps"), pdf = Path.Combine(pasta, nome);
            File.WriteAllText(ps, "%!PS\n<< /PageSize [144 144] >> setpagedevice\n"
                + "1 0 0 setrgbcolor 0 0 144 144 rectfill showpage\n0 0 1 setrgbcolor 0 0 144 144 rectfill showpage\n");
            Ambiente.Rodar("gs", "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=pdfwrite -sOutputFile=" + pdf + " " + ps);
            File.Delete(ps);
            return pdf;
        }

        // a miniatura do PDF fica em cache ao lado dele (mlaudo.jpg): uma pasta nova para cada galeria
        static string Pasta(string nome)
        {
            string pasta = Ambiente.Pasta(nome);
            // Salvar returns the bitmap it wrote, and it is disposed at once so the file is not
            // held open.
            Ambiente.Salvar(Path.Combine(pasta, "fig1.png"), Color.Lime).Dispose();
            Ambiente.Salvar(Path.Combine(pasta, "fig2.png"), Color.Blue).Dispose();
            Pdf(pasta, "laudo.pdf");
            return pasta;
        }

        /// <summary>
        /// Only file names, sorted and joined by spaces, so comparisons ignore folders and load
        /// order.
        /// </summary>
        static string Nomes(IEnumerable<string> arquivos) => string.Join(" ", arquivos.Select(Path.GetFileName).OrderBy(n => n));

        [Fact]
        public void galeria_mostra_a_pasta_e_a_pesquisa_restringe()
        {
            var f = new Form { ClientSize = new Size(400, 300) };
            var galeria = new TORTEZAGaleria { Dock = DockStyle.Fill };
            f.Controls.Add(galeria);
            f.Show();
            galeria.CarregarPasta(Pasta("galeria"), "*", "");
            // A single Panel is expected to hold one Label per file. Each label keeps the full
            // path in Tag and the thumbnail in Image.
            var rotulos = galeria.Controls.OfType<Panel>().Single().Controls.OfType<Label>().ToList();
            Assert.Equal("fig1.png fig2.png laudo.pdf", Nomes(rotulos.Select(l => l.Tag.ToString())));
            var pdf = rotulos.Single(l => l.Text == "PDF");
            // The PDF label's thumbnail shows the first, red page.
            Ambiente.Cor(Color.Red, (Bitmap)pdf.Image, 35, 35);
            Ambiente.Cor(Color.Blue, (Bitmap)rotulos.Single(l => l.Tag.ToString().EndsWith("fig2.png")).Image, 35, 35);
            galeria.setaPesquisa("FIG2");
            // The upper-case "FIG2" still matches fig2.png, and other labels are hidden through
            // Visible rather than removed.
            Assert.Equal("fig2.png", Nomes(rotulos.Where(l => l.Visible).Select(l => l.Tag.ToString())));
            f.Close();
        }

        [Fact]
        public void painel_mostra_a_pasta_e_a_pesquisa_restringe()
        {
            string pasta = Pasta("painel");
            var f = new Form { ClientSize = new Size(400, 300) };
            var painel = new TORTEZAPainelImagens { Dock = DockStyle.Fill };
            f.Controls.Add(painel);
            f.Show();
            // The grid is looked for among the panel's children and their direct children.
            var grade = painel.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c)).OfType<DataGridView>().Single();
            painel.abrirPasta(pasta, "*", "");
            Assert.Equal(96, grade.Rows[0].Height); // imagem de 80 px + 20%
            var linhas = (List<PainelImagens>)grade.DataSource;
            // Three files in two columns make two rows. The second row's Imagem2 stays null, which
            // is why later lookups guard it with ?? "".
            Assert.Equal(2, linhas.Count); // duas colunas
            Assert.Equal("fig1.png fig2.png laudo.pdf", Nomes(linhas.SelectMany(p => new[] { p.Imagem1, p.Imagem2 }).Where(n => n != null)));
            var comPdf = linhas.Single(p => p.Imagem1.EndsWith(".pdf") || (p.Imagem2 ?? "").EndsWith(".pdf"));
            Ambiente.Cor(Color.Red, comPdf.Imagem1.EndsWith(".pdf") ? comPdf.img1 : comPdf.img2, 40, 40);
            // PainelImagensBLL.filtrar over the same list returns that very row for "LAUDO".
            Assert.Equal(comPdf, new PainelImagensBLL { lista = linhas }.filtrar("LAUDO").Single());

            // The "png" extension plus the "fig2" filter leave one row holding only fig2.png.
            painel.abrirPasta(pasta, "png", "", "fig2");
            Assert.Equal("fig2.png", Path.GetFileName(((List<PainelImagens>)grade.DataSource).Single().Imagem1));
            // "novos" recarrega a pasta com a mesma extensão
            painel.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c)).OfType<CheckBox>().Single().Checked ^= true;
            // After the toggle both PNGs are back but the PDF is not, so the reload keeps the
            // extension and drops the name filter. ^= true flips the box whatever its start state.
            Assert.Equal("fig1.png fig2.png", Nomes(((List<PainelImagens>)grade.DataSource).SelectMany(p => new[] { p.Imagem1, p.Imagem2 }).Where(n => n != null)));

            // a prévia fechada pelo usuário volta no próximo quadro
            painel.ShowPreview = painel.PermiteArrastar = true;
            // Calls the protected OnCellMouseEnter through reflection on row 0, as a mouse
            // entering that cell would.
            Action entrar = () => typeof(DataGridView).GetMethod("OnCellMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grade, new object[] { new DataGridViewCellEventArgs(11, 0) });
            entrar();
            Application.OpenForms.Cast<Form>().Single(p => p.Name == "frmPreview").Close();
            entrar();
            // Single also requires that re-entering reuses one preview form rather than opening a
            // second.
            Assert.True(Application.OpenForms.Cast<Form>().Single(p => p.Name == "frmPreview").Visible);
            f.Close();
        }
    }
}
