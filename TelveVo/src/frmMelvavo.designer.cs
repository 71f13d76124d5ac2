namespace TelveVo
{
    partial class frmMelvavo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMelvavo));
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtUsuario = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPastaFW = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtCaminhoDicom = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.txtNomePac = new System.Windows.Forms.TextBox();
            this.chkBaixarDCM = new System.Windows.Forms.CheckBox();
            this.chkBaixarZip = new System.Windows.Forms.CheckBox();
            this.txtErro = new System.Windows.Forms.TextBox();
            this.lblProgresso = new System.Windows.Forms.Label();
            this.chkAsync = new System.Windows.Forms.CheckBox();
            this.chkDividir = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtSenha
            // 
            this.txtSenha.Location = new System.Drawing.Point(139, 38);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(100, 20);
            this.txtSenha.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(77, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Usuário :";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Location = new System.Drawing.Point(139, 12);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new System.Drawing.Size(100, 20);
            this.txtUsuario.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(77, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Senha :";
            // 
            // txtPastaFW
            // 
            this.txtPastaFW.Location = new System.Drawing.Point(406, 15);
            this.txtPastaFW.Name = "txtPastaFW";
            this.txtPastaFW.Size = new System.Drawing.Size(147, 20);
            this.txtPastaFW.TabIndex = 11;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(309, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "Pasta FW:";
            // 
            // txtCaminhoDicom
            // 
            this.txtCaminhoDicom.Location = new System.Drawing.Point(406, 41);
            this.txtCaminhoDicom.Name = "txtCaminhoDicom";
            this.txtCaminhoDicom.Size = new System.Drawing.Size(147, 20);
            this.txtCaminhoDicom.TabIndex = 19;
            this.txtCaminhoDicom.Text = "c:\\torteza\\Dicom\\";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(289, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(87, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "Caminho Dicom :";
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 165);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(660, 289);
            this.txtLog.TabIndex = 24;
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(309, 136);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 23;
            this.btnUpload.Text = "UpLoad";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(194, 136);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 23);
            this.btnDownload.TabIndex = 22;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(127, 101);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(136, 13);
            this.label14.TabIndex = 21;
            this.label14.Text = "Num. Atend Melvavo :";
            // 
            // txtNomePac
            // 
            this.txtNomePac.Location = new System.Drawing.Point(271, 98);
            this.txtNomePac.Name = "txtNomePac";
            this.txtNomePac.Size = new System.Drawing.Size(95, 20);
            this.txtNomePac.TabIndex = 20;
            this.txtNomePac.Text = "7285";
            // 
            // chkBaixarDCM
            // 
            this.chkBaixarDCM.AutoSize = true;
            this.chkBaixarDCM.Location = new System.Drawing.Point(387, 101);
            this.chkBaixarDCM.Name = "chkBaixarDCM";
            this.chkBaixarDCM.Size = new System.Drawing.Size(87, 17);
            this.chkBaixarDCM.TabIndex = 26;
            this.chkBaixarDCM.Text = "Incluir Dicom";
            this.chkBaixarDCM.UseVisualStyleBackColor = true;
            // 
            // chkBaixarZip
            // 
            this.chkBaixarZip.AutoSize = true;
            this.chkBaixarZip.Location = new System.Drawing.Point(498, 101);
            this.chkBaixarZip.Name = "chkBaixarZip";
            this.chkBaixarZip.Size = new System.Drawing.Size(94, 17);
            this.chkBaixarZip.TabIndex = 27;
            this.chkBaixarZip.Text = "Incluir Zip/Rar";
            this.chkBaixarZip.UseVisualStyleBackColor = true;
            // 
            // txtErro
            // 
            this.txtErro.Location = new System.Drawing.Point(12, 460);
            this.txtErro.Multiline = true;
            this.txtErro.Name = "txtErro";
            this.txtErro.Size = new System.Drawing.Size(660, 175);
            this.txtErro.TabIndex = 28;
            // 
            // lblProgresso
            // 
            this.lblProgresso.AutoSize = true;
            this.lblProgresso.Location = new System.Drawing.Point(417, 141);
            this.lblProgresso.Name = "lblProgresso";
            this.lblProgresso.Size = new System.Drawing.Size(54, 13);
            this.lblProgresso.TabIndex = 29;
            this.lblProgresso.Text = "Progresso";
            this.lblProgresso.Visible = false;
            // 
            // chkAsync
            // 
            this.chkAsync.AutoSize = true;
            this.chkAsync.Location = new System.Drawing.Point(578, 44);
            this.chkAsync.Name = "chkAsync";
            this.chkAsync.Size = new System.Drawing.Size(78, 17);
            this.chkAsync.TabIndex = 30;
            this.chkAsync.Text = "Assincrono";
            this.chkAsync.UseVisualStyleBackColor = true;
            // 
            // chkDividir
            // 
            this.chkDividir.AutoSize = true;
            this.chkDividir.Location = new System.Drawing.Point(578, 74);
            this.chkDividir.Name = "chkDividir";
            this.chkDividir.Size = new System.Drawing.Size(55, 17);
            this.chkDividir.TabIndex = 33;
            this.chkDividir.Text = "Dividir";
            this.chkDividir.UseVisualStyleBackColor = true;
            // 
            // frmMelvavo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 640);
            this.Controls.Add(this.chkDividir);
            this.Controls.Add(this.chkAsync);
            this.Controls.Add(this.lblProgresso);
            this.Controls.Add(this.txtErro);
            this.Controls.Add(this.chkBaixarZip);
            this.Controls.Add(this.chkBaixarDCM);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtNomePac);
            this.Controls.Add(this.txtCaminhoDicom);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtSenha);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtUsuario);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPastaFW);
            this.Controls.Add(this.label10);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMelvavo";
            this.Text = "MelvaVo Sync";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtSenha;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtUsuario;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPastaFW;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtCaminhoDicom;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtNomePac;
        private System.Windows.Forms.CheckBox chkBaixarDCM;
        private System.Windows.Forms.CheckBox chkBaixarZip;
        private System.Windows.Forms.TextBox txtErro;
        private System.Windows.Forms.Label lblProgresso;
        private System.Windows.Forms.CheckBox chkAsync;
        private System.Windows.Forms.CheckBox chkDividir;
    }
}
