namespace RENRIREN_NAV_Simulator
{
    partial class OptionenForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionenForm));
            this.OkBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.EtxStxChk = new System.Windows.Forms.CheckBox();
            this.bProtokollChk = new System.Windows.Forms.CheckBox();
            this.ProtokollDateiPath = new System.Windows.Forms.TextBox();
            this.PathBtn = new System.Windows.Forms.Button();
            this.PathFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(97, 132);
            this.OkBtn.Margin = new System.Windows.Forms.Padding(4);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(131, 38);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "Ok";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(268, 132);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(4);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(131, 38);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Tag = "ID110";
            this.CancelBtn.Text = "Abbrechen";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // EtxStxChk
            // 
            this.EtxStxChk.AutoSize = true;
            this.EtxStxChk.Location = new System.Drawing.Point(36, 15);
            this.EtxStxChk.Margin = new System.Windows.Forms.Padding(4);
            this.EtxStxChk.Name = "EtxStxChk";
            this.EtxStxChk.Size = new System.Drawing.Size(242, 21);
            this.EtxStxChk.TabIndex = 2;
            this.EtxStxChk.Tag = "ID111";
            this.EtxStxChk.Text = "Protokoll mit STX/ETX verwenden";
            this.EtxStxChk.UseVisualStyleBackColor = true;
            // 
            // bProtokollChk
            // 
            this.bProtokollChk.AutoSize = true;
            this.bProtokollChk.Location = new System.Drawing.Point(36, 60);
            this.bProtokollChk.Margin = new System.Windows.Forms.Padding(4);
            this.bProtokollChk.Name = "bProtokollChk";
            this.bProtokollChk.Size = new System.Drawing.Size(200, 21);
            this.bProtokollChk.TabIndex = 3;
            this.bProtokollChk.Tag = "ID112";
            this.bProtokollChk.Text = "Protokollieren in eine Datei";
            this.bProtokollChk.UseVisualStyleBackColor = true;
            // 
            // ProtokollDateiPath
            // 
            this.ProtokollDateiPath.Location = new System.Drawing.Point(36, 89);
            this.ProtokollDateiPath.Margin = new System.Windows.Forms.Padding(4);
            this.ProtokollDateiPath.Name = "ProtokollDateiPath";
            this.ProtokollDateiPath.Size = new System.Drawing.Size(387, 22);
            this.ProtokollDateiPath.TabIndex = 4;
            // 
            // PathBtn
            // 
            this.PathBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.PathBtn.Location = new System.Drawing.Point(433, 82);
            this.PathBtn.Margin = new System.Windows.Forms.Padding(4);
            this.PathBtn.Name = "PathBtn";
            this.PathBtn.Size = new System.Drawing.Size(60, 37);
            this.PathBtn.TabIndex = 5;
            this.PathBtn.Text = "...";
            this.PathBtn.UseVisualStyleBackColor = true;
            this.PathBtn.Click += new System.EventHandler(this.PathBtn_Click);
            // 
            // PathFileDialog
            // 
            this.PathFileDialog.CheckFileExists = false;
            this.PathFileDialog.FileName = "PathFileDialog.txt";
            this.PathFileDialog.Filter = "Protokoll File|*.txt";
            // 
            // OptionenForm
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(513, 180);
            this.Controls.Add(this.PathBtn);
            this.Controls.Add(this.ProtokollDateiPath);
            this.Controls.Add(this.bProtokollChk);
            this.Controls.Add(this.EtxStxChk);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionenForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ID7";
            this.Text = "Optionen";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.CheckBox EtxStxChk;
        private System.Windows.Forms.CheckBox bProtokollChk;
        private System.Windows.Forms.TextBox ProtokollDateiPath;
        private System.Windows.Forms.Button PathBtn;
        private System.Windows.Forms.OpenFileDialog PathFileDialog;
    }
}
