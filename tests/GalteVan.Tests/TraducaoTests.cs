/*
 * Checks TraducaoPST against .lan files written by Lan. Lookup keys are the form name followed by
 * the control name. The loaded file supplies Texto, and en-us.lan supplies English. Traduzir walks
 * a form's title, controls and menu items, and texts without a translation are kept and written
 * back by SalvarLista.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using GalteVan.dmp;
using GalteVan.PST;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Tradução de textos, menus e controles a partir dos arquivos .lan.</summary>
    public class TraducaoTests
    {
        class FrmA : Form { }

        /// <summary>Um .lan é a List&lt;Traducao&gt; gravada com BinaryFormatter: pares Controle, Texto.</summary>
        static string Lan(string pasta, string nome, params string[] pares)
        {
            var lista = new List<Traducao>();
            // pares must have an even count: element i is the key and element i + 1 is its text.
            for (int i = 0; i < pares.Length; i += 2) lista.Add(new Traducao { Controle = pares[i], Texto = pares[i + 1] });
            string arq = Path.Combine(pasta, nome);
            using (var fs = File.Create(arq)) new BinaryFormatter().Serialize(fs, lista);
            return arq;
        }

        [Fact]
        public void Traduzir_TextosMenusEControles()
        {
            string pasta = Ambiente.Pasta("lan");
            // frmAfrmA.Titulo is the key for frmA's own title, which is translated along with its
            // controls.
            string es = Lan(pasta, "es-es.lan", "frmAbtnOk", "Aceptar", "frmAmnuArquivo", "Archivo", "frmAfrmA.Titulo", "Ventana");
            Lan(pasta, "en-us.lan", "frmAbtnOk", "OK");
            string pt = Lan(pasta, "pt-br.lan", "frmAbtnOk", "Confirmar", "frmAlblNome", "Nome:");

            var trad = new TraducaoPST();
            trad.CarregarLista(es);
            // btnOk in form frmA is looked up as frmAbtnOk, which gives the es-es text.
            Assert.Equal("Aceptar", trad.Traduzir("btnOk", "Ok", "", "frmA"));
            // Loading es-es.lan also reaches the other .lan files in the folder: English comes
            // from en-us.lan, and Texto for a key absent from es-es comes from pt-br.lan.
            Assert.Equal("OK", trad.getItem("frmAbtnOk").English);
            Assert.Equal("Nome:", trad.getItem("frmAlblNome").Texto);

            using (var frm = new FrmA { Text = "Janela" })
            {
                var btn = new Button { Name = "btnOk", Text = "Ok" };
                var lbl = new Label { Name = "lblNovo", Text = "Novo" };
                var menu = new MenuStrip { Name = "menuStrip1" };
                menu.Items.Add(new ToolStripMenuItem("Arquivo") { Name = "mnuArquivo" });
                frm.Controls.AddRange(new Control[] { btn, lbl, menu });
                // frmA is prefixed to each control and menu item name. lblNovo has no entry, so it
                // keeps Novo.
                trad.Traduzir(frm.Controls, null, "frmA");
                Assert.Equal(new[] { "Ventana", "Aceptar", "Archivo", "Novo" }, new[] { frm.Text, btn.Text, menu.Items[0].Text, lbl.Text });
            }

            // o texto ainda sem tradução é registrado e gravado no .lan carregado
            trad.SalvarLista();
            var relida = new TraducaoPST();
            relida.CarregarLista(es);
            // The key built from frmA and lblNovo was saved with the untranslated text.
            Assert.Equal("Novo", relida.getItem("frmAlblNovo").Texto);

            // com pt-br.lan carregado vale o texto do próprio programa
            var portugues = new TraducaoPST();
            portugues.CarregarLista(pt);
            Assert.Equal("Ok", portugues.Traduzir("btnOk", "Ok", "", "frmA"));
        }
    }
}
