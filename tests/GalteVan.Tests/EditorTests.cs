/*
 * Drives the report editor through its forms and catalogs. Each test builds a new data folder and
 * points the shared active configuration at it. Groups and models are saved, then shown in
 * uGuiaRelatorios ordered by group and name, where clicking a model raises Selecionado. Models
 * keep a brush drawing and a self-referencing subreport through save and load, and a null drawing
 * saved under AppID "40" is removed on the next read. The editor opened by ImpressaoHelper.editar
 * shows the model at screen scale and saves a changed group and a new drawing. The "Formularios"
 * collection keeps these form tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalteVan.dmp;
using GalteVan.PST;
using Xunit;

namespace GalteVan.Tests
{
    [Collection("Formularios")]
    public class EditorTests
    {
        // PSTE.Salvar baixa a caixa do caminho inteiro (Windows): pastas em minúsculas, salvo "Grupo", que vai por "[dados]"
        static string Dados()
        {
            // A new folder per test keeps models from one test out of the listings of another.
            string dados = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("n"));
            Directory.CreateDirectory(dados + "/Grupo");
            Directory.CreateDirectory(dados + "/modelos");
            // The editor and the catalogs read the data and image folders from this shared
            // configuration.
            Configuracoes.ativo = new Configuracoes { CaminhoDados = dados, CaminhoImagens = dados + "/imagens" };
            return dados;
        }

        static RelatorioTORTEZA Modelo(string nome, int grupo)
        {
            // Each model gets a single frame drawing, so later checks can tell added drawings
            // apart by type.
            return new RelatorioTORTEZA { Nome = nome, IdGrupo = grupo, Largura = 100, Altura = 50, Desenhos = { new Desenho { Tipo = TipoDesenho.quadro, X = 10, Y = 10, X2 = 90, Y2 = 40 } } };
        }

        [Fact]
        public void guia_lista_os_modelos_por_grupo_e_avisa_o_clicado()
        {
            string dados = Dados();
            // o nome padrão do GrupoPST, "[dados]\Nome.gpo", tem barra invertida
            var gp = new GrupoPST(dados + "/Grupo");
            gp.Salvar(new Grupo { Id = 1, Nome = "Rx", _NomeArquivo = "[dados]/rx.gpo" });
            gp.Salvar(new Grupo { Id = 2, Nome = "Tomo", _NomeArquivo = "[dados]/tomo.gpo" });
            Assert.Equal(new[] { "Rx", "Tomo" }, gp.listar().Select(g => g.Nome));
            var rp = new RelatorioCDTPST(dados + "/modelos");
            foreach (var m in new[] { Modelo("tomo b", 2), Modelo("rx a", 1), Modelo("tomo c", 2) })
                rp.Salvar(m);
            // Saving writes both the binary model and an ".xml" copy beside it.
            Assert.True(File.Exists(dados + "/modelos/rx a.rel") && File.Exists(dados + "/modelos/rx a.rel.xml"));

            var guia = new uGuiaRelatorios { CaminhoImpressao = dados + "/modelos" };
            var f = new Form();
            f.Controls.Add(guia);
            f.Show();
            RelatorioTORTEZA escolhido = null;
            guia.Selecionado += r => escolhido = r;
            guia.Carregar();
            // Sorting by top and then by left gives the reading order on screen: a group header,
            // then its models sorted by name.
            var itens = guia.lblTitRelatorios.Parent.Controls.Cast<Control>().Where(c => c is CheckBox || c.Text.StartsWith("Grupo"))
                .OrderBy(c => c.Top).ThenBy(c => c.Left).ToList();
            Assert.Equal("Grupo : Rx|rx a|Grupo : Tomo|tomo b|tomo c", string.Join("|", itens.Select(c => c.Tag is RelatorioTORTEZA r ? r.Nome : c.Text)));
            // Index 4 is the "tomo c" checkbox, after Rx, rx a, Tomo and tomo b.
            AnotacaoTests.Evento(itens[4], "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal("tomo c", escolhido.Nome);
            // The click also sets RelatorioAtual to the same object that the event passed.
            Assert.Same(escolhido, guia.RelatorioAtual);
            f.Close();
        }

        [Fact]
        public void modelo_salvo_e_lido_guarda_o_pincel_e_o_subrelatorio_circular_fica_vazio()
        {
            string dados = Dados();
            var rp = new RelatorioCDTPST(dados + "/modelos");
            var m = Modelo("laudo", 1);
            m.Desenhos.Add(new Desenho { Tipo = TipoDesenho.pincel, Pontos = new List<System.Drawing.Point> { new System.Drawing.Point(1, 1), new System.Drawing.Point(5, 5) } });
            // Texto names the model itself, so this subreport points back at its own model.
            m.Desenhos.Add(new Desenho { Tipo = TipoDesenho.subrelatorio, Texto = "laudo", X2 = 50, Y2 = 20 }); // o próprio modelo
            rp.Salvar(m);
            // Saving keeps every drawing in memory, the brush drawing included.
            Assert.Equal("quadro pincel subrelatorio", string.Join(" ", m.Desenhos.Select(d => d.Tipo)));
            var xml = new RelatorioTORTEZA();
            rp.CarregarXML(dados + "/modelos/laudo.rel.xml", 1, xml);
            // The XML copy has no brush drawing, so only the frame and the subreport remain in it.
            Assert.Equal("laudo quadro subrelatorio", xml.Nome + " " + string.Join(" ", xml.Desenhos.Select(d => d.Tipo)));

            // um arquivo com desenho nulo (o AppID 40 grava sem a cópia XML) é limpo e gravado de novo ao ler
            Configuracoes.ativo.AppID = "40";
            // A null drawing can only be saved here because AppID "40" skips the XML copy.
            m.Desenhos.Add(null);
            rp.Salvar(m);
            // The shared AppID is reset so that the reads below take the usual path.
            Configuracoes.ativo.AppID = "";
            var lido = new RelatorioCDTPST().Carregar(dados + "/modelos/laudo.rel");
            // The null drawing is removed when the file is read.
            Assert.Equal("quadro pincel subrelatorio", string.Join(" ", lido.Desenhos.Select(d => d.Tipo)));
            // The self-reference gives an empty list of subreports instead of endless nesting.
            Assert.Empty(lido.Desenhos[2].getSubs());
            // Listing again still shows three drawings, because the cleaned model was saved back
            // when it was read.
            Assert.Equal(3, new RelatorioCDTPST(dados + "/modelos").listar().Single().Desenhos.Count);
        }

        [Fact]
        public void editar_abre_o_modelo_no_editor_e_salva()
        {
            string dados = Dados();
            new RelatorioCDTPST(dados + "/modelos").Salvar(Modelo("laudo", 2));
            var rel = new RelatorioCDTPST(dados + "/modelos").listar().Single();
            // After this call the editor is in Application.OpenForms, so editar shows the form
            // without blocking.
            new ImpressaoHelper().editar(rel, new Dictionary<string, string>(), 7, new List<Grupo> { new Grupo { Id = 1, Nome = "Rx" }, new Grupo { Id = 2, Nome = "Tomo" } });
            var f = Application.OpenForms.OfType<frmEditorRelatorio>().Single();
            var a = f.Controls.OfType<TORTEZAImageAnnotation>().Single();
            // 100 mm is 100 / 25.4 × 96 ≈ 377.95 pixels, which rounds to 378.
            Assert.Equal(378, a.getImagem().Width); // 100 mm a 96 dpi
            Assert.Equal(TipoDesenho.quadro, a.getDesenhos().Single().Tipo);

            a.AddDesenho(new Desenho { Tipo = TipoDesenho.texto, X = 5, Y = 5, X2 = 60, Y2 = 20, Texto = "=Nome" });
            var barra = f.Controls.OfType<ToolStrip>().Single();
            // Index 0 is the first group in the list passed to editar, Rx with Id 1, in place of
            // the model's group 2.
            barra.Items.OfType<ToolStripComboBox>().Single(c => c.ToolTipText == "Grupo").SelectedIndex = 0;
            barra.Items.Cast<ToolStripItem>().Single(i => i.Text == "Salvar").PerformClick();
            f.Close();

            var salvo = new RelatorioCDTPST().Carregar(dados + "/modelos/laudo.rel");
            Assert.Equal(1, salvo.IdGrupo);
            // The saved model has the original frame plus the added text drawing, and the group is
            // now 1.
            Assert.Equal("quadro texto:=Nome", string.Join(" ", salvo.Desenhos.Select(d => d.Tipo + (d.Texto == null ? "" : ":" + d.Texto))));
        }
    }
}
