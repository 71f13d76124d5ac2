using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalteVan.dmp;
using GalteVan.PST;

namespace GalteVan
{
    /// <summary>
    /// Editor de modelos de relatório: os desenhos do modelo no TORTEZAImageAnnotation; Salvar grava pelo RelatorioCDTPST
    /// </summary>
    public class frmEditorRelatorio : Form
    {
        private TORTEZAImageAnnotation anotacao;
        private ToolStripComboBox cmbFerramenta;
        private ToolStripComboBox cmbGrupo;
        private List<Grupo> grupos = new List<Grupo>();
        private RelatorioTORTEZA rel;

        public frmEditorRelatorio()
        {
            anotacao = new TORTEZAImageAnnotation { Dock = DockStyle.Fill };
            anotacao.desenhos.ModoEditor = true;
            anotacao.EventoSalvar += Salvar;
            cmbFerramenta = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "Ferramenta" };
            cmbFerramenta.Items.AddRange(anotacao.strFerramentas().ToArray());
            // The shown tool name is passed back as text, so the items must be exactly the names
            // strFerramentas returns.
            cmbFerramenta.SelectedIndexChanged += (s, e) => anotacao.Selecionar(cmbFerramenta.Text);
            cmbGrupo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "Grupo" };
            cmbGrupo.SelectedIndexChanged += (s, e) =>
            {
                // grupos is indexed by combo position, so the items must stay in the list's order.
                // An index of -1 leaves IdGrupo untouched.
                if (cmbGrupo.SelectedIndex >= 0) rel.IdGrupo = grupos[cmbGrupo.SelectedIndex].Id;
            };
            ToolStrip barra = new ToolStrip();
            barra.Items.Add("Salvar", null, (s, e) => Salvar());
            barra.Items.AddRange(new ToolStripItem[] { cmbFerramenta, cmbGrupo });
            Controls.Add(anotacao);
            Controls.Add(barra);
            Text = "Editor de Relatório";
            ClientSize = new Size(900, 700);
        }

        public void setGrupos(List<Grupo> grupos)
        {
            this.grupos = grupos;
            foreach (Grupo g in grupos)
                cmbGrupo.Items.Add(g.Nome);
        }

        public void setaAtendimento(int codigoAtendimento)
        {
            anotacao.setprefixoImagemAtendimento(Configuracoes.ativo.ImagensAtendimento(codigoAtendimento, false));
        }

        public void setCaminhoBaseComplementos(string caminho)
        {
            anotacao.setCaminhoBaseComplemento(caminho);
        }

        public void setDicionario(Dictionary<string, string> dicionario, Licenca licenca)
        {
            anotacao.setDicionario(dicionario, licenca);
        }

        public void setObjeto(object obj)
        {
            anotacao.setObjeto(obj);
        }

        public void Abrir(string arquivo)
        {
            Abrir(new RelatorioCDTPST().Carregar(arquivo));
        }

        /// <summary>
        /// Página do tamanho do modelo (mm) e fundo como na impressão: CorFundo 0 é preto
        /// </summary>
        public void Abrir(RelatorioTORTEZA rel)
        {
            this.rel = rel;
            Text = rel.Nome;
            // FromArgb reads the int as packed ARGB, so the alpha must be in the top byte;
            // 0xFFFFFFFF is opaque white.
            anotacao.setProps(rel.Largura, rel.Altura, rel.CorFundo == 0 ? Color.Black : Color.FromArgb(rel.CorFundo));
            anotacao.setDesenhos(rel.Desenhos);
            // setGrupos must run first. An id with no matching group gives -1, which clears the
            // selection.
            cmbGrupo.SelectedIndex = grupos.FindIndex(g => g.Id == rel.IdGrupo);
        }

        private void Salvar()
        {
            // a lista do controle é a que vale
            rel.Desenhos = anotacao.getDesenhos();
            // Abrir must have run first, since rel starts null.
            new RelatorioCDTPST().Salvar(rel);
        }
    }
}
