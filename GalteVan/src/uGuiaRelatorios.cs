/*
 * A user control that shows report layouts as image buttons, grouped under black header labels
 * inside a scrolling panel, and tracks which one is selected. Carregar builds the groups from the
 * group store, or from subfolders of the print folder when the store has none. It then loads each
 * group's reports and lays the buttons out in rows. Clicking a button marks it, updates the active
 * checkbox and raises Selecionado. Atualizar rebuilds the list only when precisaAtualizar is set,
 * clearing the generated controls first; the show-all button and the active checkbox set that
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalteVan.dmp;
using GalteVan.PST;

namespace GalteVan
{
    public class uGuiaRelatorios : UserControl
    {
        /// <summary>
        /// Set to ask Atualizar for a rebuild; Atualizar clears it afterwards.
        /// </summary>
        public bool precisaAtualizar;
        /// <summary>
        /// Selected report; Carregar fills it with the first shown report while it is still null,
        /// and clicks replace it.
        /// </summary>
        RelatorioTORTEZA relAtual;
        List<Grupo> grupos;

        string caminhoImpressao;

        private Panel pnlRelatorios3;
        private Panel pnlRelatorios2;
        public Label lblTitRelatorios;
        /// <summary>
        /// Hidden panel used as a size template: each generated button takes its 98 x 126 size.
        /// </summary>
        public Panel pnlRelatorios1;
        /// <summary>
        /// Hidden label whose font is copied to the generated labels.
        /// </summary>
        private Label lblCoringa;
        private ToolTip toolTip1;
        private CheckBox ckbRelAtivado;
        private Button btnTodos;
        private Panel rscRelatorios;

        private IContainer components = null;

        public delegate void SelecionarHandler(RelatorioTORTEZA rel);

        public event SelecionarHandler Selecionado;

        public RelatorioTORTEZA RelatorioAtual
        {
            get { return relAtual; }
            set { relAtual = value; }
        }

        public string CaminhoImpressao
        {
            get { return caminhoImpressao; }
            set { caminhoImpressao = value; }
        }

        public uGuiaRelatorios()
        {
            InitializeComponent();
            precisaAtualizar = false;   
        }

        public void Carregar()
        {

            // An empty path falls back to the data folder plus "/Impressao".
            if (caminhoImpressao == "")
                caminhoImpressao = Configuracoes.ativo.CaminhoDados + "/Impressao";

            grupos = new List<Grupo>();
            try
            {
                // If the group store can't be read, the list stays empty and the folder scan below
                // takes over.
                grupos = new GrupoPST(Configuracoes.ativo.CaminhoDados+"/Grupo").listar();
            }
            catch (Exception)
            {
            }

            bool grupoDinamico = false;
            // With no stored groups, each subfolder becomes a group numbered 1, 2, ... in
            // enumeration order, and its reports are read from that folder.
            if (grupos.Count==0 && System.IO.Directory.Exists(caminhoImpressao))
            {
                int i = 1;
                foreach (var item in new System.IO.DirectoryInfo(caminhoImpressao).GetDirectories())
                {
                    Grupo g = new Grupo();
                    g.Id = i;
                    g.Nome = item.Name;
                    
                    grupos.Add(g);
                    i++;
                }
                grupoDinamico = true;
            }
            
            // Ensures at least one unnamed group with Id 1, so the loop always draws a header.
            if (grupos.Count == 0)
            {
                Grupo g = new Grupo();
                g.Id = 1;
                g.Nome = "";
                grupos.Add(g);
            }

            int v = 0;
            int lin = 5;

            RelatorioCDTPST p = new RelatorioCDTPST();
            
            // In stored-group mode, one store rooted at the print path lists reports by group id.
            if (!grupoDinamico)
                p.setaCaminho(CaminhoImpressao);

            lin = 25;
            v = 0;

            bool quebrou = false;

            foreach (Grupo g in grupos)
            {
                // Each group with an Id above 1 starts 146 pixels lower (button height 126 plus a
                // gap of 20), unless the last row already wrapped and advanced lin.
                if (g.Id > 1 && !quebrou)
                {
                    v = 0; lin += 146;
                }
                Label l = new Label();
                l.Height = 15;
                l.AutoSize = true;
                l.Font = lblCoringa.Font;
                l.BackColor = Color.Black;
                l.ForeColor = Color.White;
                // AutoSize is switched off after the font is set, so the width stays fixed at the
                // panel width minus 40.
                l.AutoSize = false;
                l.Width = lblTitRelatorios.Parent.Width - 40;
                l.Top = lin;
                l.Left = 12;
                try
                {
                    l.Text = "Grupo : " + g.Nome;
                }
                catch (Exception)
                {
                    l.Text = "Grupo : " + g.Id;
                }
                    

                lblTitRelatorios.Parent.Controls.Add(l);
                lin += 30;   //aumenta uma linha

                
                List<RelatorioTORTEZA> rr = new List<RelatorioTORTEZA>();
                if (grupoDinamico)
                    rr = new RelatorioCDTPST(caminhoImpressao + "/" + g.Nome).listar();
                else
                    rr = p.listaPorGrupo(g.Id);

                foreach (var item in rr)
                {
                    if (btnTodos.Text == "Mostrar Ativos" || !item.Desativado)      //Mostra só os ativos
                    {
                        if (item.Nome == null)
                            item.Nome = "sem nome";

                        CheckBox chk = new CheckBox();

                        chk.Appearance = Appearance.Button;
                        chk.Width = pnlRelatorios1.Width;
                        chk.Height = pnlRelatorios1.Height;
                        // The column index sets the left edge: with width 98, column 2 starts at 5
                        // + 2 * 102 = 209.
                        chk.Left = 5 + v * (pnlRelatorios1.Width + 4);//vel de largura e 4 e espaço
                        chk.Top = lin;


                        chk.Tag = item;
                        chk.MouseClick += new MouseEventHandler(chkProtocolos_Click);
                        chk.BackColor = Color.FromArgb(255, 233, 240, 249);
                        chk.ForeColor = Color.White; 
                        chk.TextAlign = ContentAlignment.BottomCenter;
                        // If the name can't be read as a path, the tooltip shows the raw name.
                        try
                        {
                            toolTip1.SetToolTip(chk, System.IO.Path.GetFileName(item.Nome));
                        }
                        catch (Exception)
                        {
                            toolTip1.SetToolTip(chk, item.Nome ?? "");
                        }

                        lblTitRelatorios.Parent.Controls.Add(chk);
                        try
                        {
                            // Looks for a thumbnail named like the .rel file with a .jpg
                            // extension. Cloning inside the using blocks lets the file close once
                            // the image is read. Any failure, such as a missing file, uses the
                            // report's icon instead.
                            using (var fsTemp = System.IO.File.Open(item._NomeArquivo.ToLower().Replace(".rel", ".jpg"), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                            {
                                using (var imgTemp = Image.FromStream(fsTemp))
                                {
                                    chk.Image = (Image)imgTemp.Clone();
                                }
                            }
                        }
                        catch
                        {
                            chk.Image = item.Icone;
                        }
                        chk.Tag = item;


                        if (relAtual == null) relAtual = item;


                        v++; //vai para a coluna N
                        // Wraps when one more column would not fit: in a 349-pixel panel, after
                        // the third button 4 * 98 = 392 > 349, so the next row starts 146 lower;
                        // quebrou records that the last button ended a row.
                        if (((v + 1) * pnlRelatorios1.Width) > lblTitRelatorios.Parent.Width)
                        {
                            v = 0; lin += chk.Height + 20;
                            quebrou = true;
                        }
                        else quebrou = false;
                    }
                }
                // Tests the listed count, not the shown count, so the message appears only when
                // the group has no reports at all.
                if (rr.Count == 0)
                {
                    Label l2 = new Label();
                    l2.Height = 15;
                    l2.AutoSize = true;
                    l2.Font = lblCoringa.Font;
                    l2.ForeColor = Color.Black;
                    l2.AutoSize = false;
                    l2.Width = lblTitRelatorios.Parent.Width - 30;
                    l2.Top = lin;
                    l2.Left = 12;
                    l2.Text = "Não há protocolo neste grupo.";

                    lblTitRelatorios.Parent.Controls.Add(l2);
                    lin += 30;   //aumenta uma linha
                    // Cancels the 146 the next header will add, so an empty group takes only its
                    // header line and message line (60 pixels).
                    if (!quebrou)
                    {
                        lin -= 146;
                    }
                }
            }        
        }
     

        public void Atualizar()
        {
            // Requires the panel that holds the generated controls.
            if (precisaAtualizar && lblTitRelatorios.Parent != null)
            {
                RemoveControles();
                Carregar();
                precisaAtualizar = false;
            }
        }

        public void RemoveControles()
        {
            // Walks backwards so removals don't shift indexes still to be visited; every control
            // not named lblTitRelatorios or chkProtocolos is removed and disposed.
            for (int i = lblTitRelatorios.Parent.Controls.Count; i > 0; i--)
            {
                Control c = lblTitRelatorios.Parent.Controls[i - 1];
                if (c.Name != "lblTitRelatorios" && c.Name != "chkProtocolos")
                {
                    lblTitRelatorios.Parent.Controls.Remove(c);
                    c.Dispose();
                }
            }
        }

        private void uGuiaRelatorios_Resize(object sender, EventArgs e)
        {
            // Leaves room for the bottom row that holds btnTodos.
            rscRelatorios.Height = this.Height - btnTodos.Height - 10;
        }

        void chkProtocolos_Click(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            foreach (var c in lblTitRelatorios.Parent.Controls)
            {
                // Finds checkboxes by their ToString text, which starts with the type name, and
                // gives each one the unselected look.
                if ((c ?? "").ToString().StartsWith("System.Windows.Forms.CheckBox"))
                {
                    ((CheckBox) c).BackColor = Color.FromArgb(255, 233, 240, 249);
                    ((CheckBox) c).Checked = false;
                }
            }
            chk.BackColor = Color.Blue;

            chk.Checked = true;
            relAtual = chk.Tag as RelatorioTORTEZA;

            ckbRelAtivado.Checked = !relAtual.Desativado;

            if (Selecionado != null)
            Selecionado(relAtual);

        }

        private void btnEditarRelatorio_Click(object sender, EventArgs e)
        {
            foreach (Control c in lblTitRelatorios.Parent.Controls)
            {
                if (c.GetType().Name == "CheckBox" && (c as CheckBox).Checked)
                {
                    frmEditorRelatorio f = new frmEditorRelatorio();
                    f.Abrir((c.Tag as RelatorioTORTEZA)._NomeArquivo);
                    f.Show(this);
                }
            }
        }

        private void btnTodos_Click(object sender, EventArgs e)
        {
            if (btnTodos.Text == "Mostrar Todos")
                btnTodos.Text = "Mostrar Ativos";
            else
                btnTodos.Text = "Mostrar Todos";

            precisaAtualizar = true; Atualizar(); 
        }

        private void ckbRelAtivado_Click(object sender, EventArgs e)
        {
            if (relAtual != null)
            {
                // The new flag is saved at once; in active-only mode a deactivated report has to
                // disappear, so the list is rebuilt.
                relAtual.Desativado = ! ckbRelAtivado.Checked;
                
                RelatorioCDTPST p = new RelatorioCDTPST();
                p.Salvar(relAtual);
                if (btnTodos.Text=="Mostrar Todos")
                {
                    precisaAtualizar = true; Atualizar();   
                }
                
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the title label and the three hidden template panels inside the scrolling
        /// rscRelatorios, which becomes the parent of every control Carregar generates.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uGuiaRelatorios));
            this.lblTitRelatorios = new System.Windows.Forms.Label();
            this.pnlRelatorios3 = new System.Windows.Forms.Panel();
            this.pnlRelatorios2 = new System.Windows.Forms.Panel();
            this.pnlRelatorios1 = new System.Windows.Forms.Panel();
            this.lblCoringa = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ckbRelAtivado = new System.Windows.Forms.CheckBox();
            this.btnTodos = new System.Windows.Forms.Button();
            this.rscRelatorios = new System.Windows.Forms.Panel();
            this.rscRelatorios.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitRelatorios
            // 
            this.lblTitRelatorios.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitRelatorios.AutoSize = true;
            this.lblTitRelatorios.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblTitRelatorios.Location = new System.Drawing.Point(5, 2);
            this.lblTitRelatorios.Name = "lblTitRelatorios";
            this.lblTitRelatorios.Size = new System.Drawing.Size(314, 19);
            this.lblTitRelatorios.TabIndex = 19;
            this.lblTitRelatorios.Text = "Selecione os relatórios e clique na opção desejada.";
            // 
            // pnlRelatorios3
            // 
            this.pnlRelatorios3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRelatorios3.BackgroundImage")));
            this.pnlRelatorios3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlRelatorios3.Location = new System.Drawing.Point(208, 27);
            this.pnlRelatorios3.Name = "pnlRelatorios3";
            this.pnlRelatorios3.Size = new System.Drawing.Size(98, 126);
            this.pnlRelatorios3.TabIndex = 17;
            this.pnlRelatorios3.Visible = false;
            // 
            // pnlRelatorios2
            // 
            this.pnlRelatorios2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRelatorios2.BackgroundImage")));
            this.pnlRelatorios2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlRelatorios2.Location = new System.Drawing.Point(106, 27);
            this.pnlRelatorios2.Name = "pnlRelatorios2";
            this.pnlRelatorios2.Size = new System.Drawing.Size(98, 126);
            this.pnlRelatorios2.TabIndex = 18;
            this.pnlRelatorios2.Visible = false;
            // 
            // pnlRelatorios1
            // 
            this.pnlRelatorios1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRelatorios1.BackgroundImage")));
            this.pnlRelatorios1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlRelatorios1.Location = new System.Drawing.Point(3, 27);
            this.pnlRelatorios1.Name = "pnlRelatorios1";
            this.pnlRelatorios1.Size = new System.Drawing.Size(98, 126);
            this.pnlRelatorios1.TabIndex = 16;
            this.pnlRelatorios1.Visible = false;
            // 
            // lblCoringa
            // 
            this.lblCoringa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCoringa.AutoSize = true;
            this.lblCoringa.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCoringa.Location = new System.Drawing.Point(374, 69);
            this.lblCoringa.Name = "lblCoringa";
            this.lblCoringa.Size = new System.Drawing.Size(80, 15);
            this.lblCoringa.TabIndex = 30;
            this.lblCoringa.Text = "Fonte padrao";
            this.lblCoringa.Visible = false;
            // 
            // ckbRelAtivado
            // 
            this.ckbRelAtivado.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbRelAtivado.AutoSize = true;
            this.ckbRelAtivado.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckbRelAtivado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckbRelAtivado.Location = new System.Drawing.Point(34, 446);
            this.ckbRelAtivado.Name = "ckbRelAtivado";
            this.ckbRelAtivado.Size = new System.Drawing.Size(117, 17);
            this.ckbRelAtivado.TabIndex = 34;
            this.ckbRelAtivado.Text = "Protocolo Ativo:";
            this.ckbRelAtivado.UseVisualStyleBackColor = true;
            this.ckbRelAtivado.Click += new System.EventHandler(this.ckbRelAtivado_Click);
            // 
            // btnTodos
            // 
            this.btnTodos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTodos.Location = new System.Drawing.Point(215, 440);
            this.btnTodos.Name = "btnTodos";
            this.btnTodos.Size = new System.Drawing.Size(126, 26);
            this.btnTodos.TabIndex = 35;
            this.btnTodos.Text = "Mostrar Todos";
            this.btnTodos.UseVisualStyleBackColor = true;
            this.btnTodos.Click += new System.EventHandler(this.btnTodos_Click);
            // 
            // rscRelatorios
            // 
            this.rscRelatorios.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rscRelatorios.AutoScroll = true;
            this.rscRelatorios.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.rscRelatorios.Controls.Add(this.lblTitRelatorios);
            this.rscRelatorios.Controls.Add(this.pnlRelatorios1);
            this.rscRelatorios.Controls.Add(this.pnlRelatorios3);
            this.rscRelatorios.Controls.Add(this.pnlRelatorios2);
            this.rscRelatorios.Location = new System.Drawing.Point(0, 0);
            this.rscRelatorios.Name = "rscRelatorios";
            this.rscRelatorios.Size = new System.Drawing.Size(349, 431);
            this.rscRelatorios.TabIndex = 36;
            // 
            // uGuiaRelatorios
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rscRelatorios);
            this.Controls.Add(this.btnTodos);
            this.Controls.Add(this.ckbRelAtivado);
            this.Controls.Add(this.lblCoringa);
            this.Name = "uGuiaRelatorios";
            this.Size = new System.Drawing.Size(352, 471);
            this.Resize += new System.EventHandler(this.uGuiaRelatorios_Resize);
            this.rscRelatorios.ResumeLayout(false);
            this.rscRelatorios.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
