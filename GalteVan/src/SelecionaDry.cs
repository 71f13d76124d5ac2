/*
 * A dialog that lists Dry records loaded by GalteVan.PST.DryPST from a folder and lets the user
 * pick one, with film size, orientation and copy count. The caller shows it and, after it closes,
 * reads getDry, getFilme, getOrientacao and getCopias. OK fills these from the controls, while
 * Cancel, or OK with an empty list, leaves getDry null.
 */
namespace GalteVan
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using dmp;

    public class SelecionaDry : System.Windows.Forms.Form
    {
        GalteVan.PST.DryPST pst;
        private Label label1;
        private ComboBox cmbPesquisa;
        private Button btnOk;
        private Button btnCancelar;
        private Label label2;
        private Label label3;
        public CheckBox chkPadrao;
        public ComboBox cmbFilme;
        public ComboBox cmbOrienta;
        private Dry impressora = null;
        string orienta;
        string filme;
        private string pastaImpressoras = @"c:\torteza\PastaComum\Impressoras";
        private int copias = 1;
        private Label label4;
        private NumericUpDown nudCopias;
        private System.ComponentModel.IContainer components = null;

        public SelecionaDry(string pastaImpressora)
        {
            InitializeComponent();
            pastaImpressoras = pastaImpressora;
            impressora = null;
            pst = new GalteVan.PST.DryPST();
            // The folder is created when missing, so DryPST has a place to read from. The combo
            // then shows each item's Nome and gives its Id as SelectedValue.
            if (!System.IO.Directory.Exists(pastaImpressoras))
            {
                System.IO.Directory.CreateDirectory(pastaImpressoras);
            }
            pst.setaCaminho(pastaImpressoras);
            this.cmbPesquisa.DisplayMember = "Nome";
            this.cmbPesquisa.ValueMember = "Id";
            this.cmbPesquisa.DataSource = pst.listar();
            // Preselecting the first items gives SelectedItem a value. Only text typed to match no
            // item leaves it null, in which case OK stores an empty string.
            cmbFilme.SelectedIndex = 0;
            cmbOrienta.SelectedIndex = 0;
        }

        public void setDry(string nome)
        {
            // Selection is by display text; a null or empty name leaves the current selection.
            if ((nome??"")!="")
            this.cmbPesquisa.Text = nome;
        }

        public Dry getDry()
        {
            return impressora;
        }


       public void setFilme(string nome)
        {
            if ((nome ?? "") != "")
                this.cmbFilme.Text = nome;
        }

        public string getFilme()
        {
            return filme;
        }

        public string getOrientacao()
        {
            return orienta;
        }

        public int getCopias()
        {
            return copias;
        }
        private void btnCancelar_Click(object sender, System.EventArgs e)
        {
            // Clearing impressora makes getDry return null to the caller.
            impressora = null;
            Close();
        }

        public void btnOk_Click(object sender, System.EventArgs e)
        {
            // With no items nothing can be chosen, so OK acts like Cancel.
            if (cmbPesquisa.Items.Count == 0)
            {
                impressora = null;
                Close();
            }
            else
            {
                // SelectedValue is the Id bound in the constructor, and a null value converts to
                // 0. The chosen orientation and film are also written into the returned Dry, so
                // getDry carries them.
                impressora = pst.getItem(System.Convert.ToInt32(this.cmbPesquisa.SelectedValue));
                orienta = this.cmbOrienta.SelectedItem?.ToString() ?? "" ;
                filme = this.cmbFilme.SelectedItem?.ToString() ?? "";
                // copias stays 1 until OK is pressed, so getCopias gives 1 after Cancel.
                copias = Convert.ToInt32(nudCopias.Value);
                if (impressora != null)
                {
                    impressora.Orientacao = getOrientacao();
                    impressora.AFilmSize = getFilme();
                }
                Close();
            }

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cmbPesquisa = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFilme = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbOrienta = new System.Windows.Forms.ComboBox();
            this.chkPadrao = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nudCopias = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudCopias)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Impressora :";
            // 
            // cmbPesquisa
            // 
            this.cmbPesquisa.FormattingEnabled = true;
            this.cmbPesquisa.Location = new System.Drawing.Point(85, 12);
            this.cmbPesquisa.Name = "cmbPesquisa";
            this.cmbPesquisa.Size = new System.Drawing.Size(198, 21);
            this.cmbPesquisa.TabIndex = 2;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(92, 155);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(184, 155);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 23);
            this.btnCancelar.TabIndex = 4;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Filme :";
            // 
            // cmbFilme
            // 
            this.cmbFilme.FormattingEnabled = true;
            this.cmbFilme.Items.AddRange(new object[] {
            "8INX10IN",
            "8_5INX11IN",
            "10INX12IN",
            "10INX14IN",
            "11INX14IN",
            "11INX17IN",
            "14INX14IN",
            "14INX17IN"});
            this.cmbFilme.Location = new System.Drawing.Point(85, 39);
            this.cmbFilme.Name = "cmbFilme";
            this.cmbFilme.Size = new System.Drawing.Size(198, 21);
            this.cmbFilme.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Orientação :";
            // 
            // cmbOrienta
            // 
            this.cmbOrienta.FormattingEnabled = true;
            this.cmbOrienta.Items.AddRange(new object[] {
            "PORTRAIT",
            "LANDSCAPE"});
            this.cmbOrienta.Location = new System.Drawing.Point(83, 70);
            this.cmbOrienta.Name = "cmbOrienta";
            this.cmbOrienta.Size = new System.Drawing.Size(198, 21);
            this.cmbOrienta.TabIndex = 7;
            // 
            // chkPadrao
            // 
            this.chkPadrao.AutoSize = true;
            this.chkPadrao.Location = new System.Drawing.Point(65, 127);
            this.chkPadrao.Name = "chkPadrao";
            this.chkPadrao.Size = new System.Drawing.Size(174, 17);
            this.chkPadrao.TabIndex = 9;
            this.chkPadrao.Text = "Definir como impressora padrão";
            this.chkPadrao.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(34, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Cópias :";
            // 
            // nudCopias
            // 
            this.nudCopias.Location = new System.Drawing.Point(85, 101);
            this.nudCopias.Name = "nudCopias";
            this.nudCopias.Size = new System.Drawing.Size(49, 20);
            this.nudCopias.TabIndex = 11;
            this.nudCopias.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // SelecionaDry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 186);
            this.Controls.Add(this.nudCopias);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkPadrao);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbOrienta);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbFilme);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbPesquisa);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SelecionaDry";
            this.Text = "Selecionar Impressora";
            ((System.ComponentModel.ISupportInitialize)(this.nudCopias)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
