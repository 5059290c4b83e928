namespace RENRIREN_NAV_Simulator
{
    partial class Infotelegramm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Infotelegramm));
            this.label2 = new System.Windows.Forms.Label();
            this.textFzgNummer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textServiceStd = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textWartungsIntervall = new System.Windows.Forms.TextBox();
            this.textBetriebsStd = new System.Windows.Forms.TextBox();
            this.Betriebsstd = new System.Windows.Forms.NumericUpDown();
            this.Ladezustand = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.tempFahrmotor = new System.Windows.Forms.NumericUpDown();
            this.tempPumpenmotor = new System.Windows.Forms.NumericUpDown();
            this.Wartungsinterval = new System.Windows.Forms.NumericUpDown();
            this.StdBisWartung = new System.Windows.Forms.NumericUpDown();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Betriebsstd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ladezustand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempFahrmotor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempPumpenmotor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Wartungsinterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StdBisWartung)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 17);
            this.label2.TabIndex = 2;
            this.label2.Tag = "ID134";
            this.label2.Text = "Temperatur Fahrmotor in °C";
            // 
            // textFzgNummer
            // 
            this.textFzgNummer.Location = new System.Drawing.Point(290, 20);
            this.textFzgNummer.Name = "textFzgNummer";
            this.textFzgNummer.Size = new System.Drawing.Size(160, 22);
            this.textFzgNummer.TabIndex = 1;
            this.textFzgNummer.Text = "615231V01234";
            this.textFzgNummer.TextChanged += new System.EventHandler(this.textFzgNummer_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 17);
            this.label1.TabIndex = 0;
            this.label1.Tag = "ID130";
            this.label1.Text = "Fahrzeugnummer";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 17);
            this.label3.TabIndex = 6;
            this.label3.Tag = "ID131";
            this.label3.Text = "Betriebsstunden";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 160);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 17);
            this.label4.TabIndex = 9;
            this.label4.Tag = "ID132";
            this.label4.Text = "Wartungsintervall";
            // 
            // textServiceStd
            // 
            this.textServiceStd.Enabled = false;
            this.textServiceStd.Location = new System.Drawing.Point(480, 195);
            this.textServiceStd.Name = "textServiceStd";
            this.textServiceStd.Size = new System.Drawing.Size(106, 22);
            this.textServiceStd.TabIndex = 14;
            this.textServiceStd.Text = "987,6";
            this.textServiceStd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(208, 17);
            this.label5.TabIndex = 4;
            this.label5.Tag = "ID135";
            this.label5.Text = "Temperatur Pumpenmotor in °C";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 195);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(165, 17);
            this.label6.TabIndex = 12;
            this.label6.Tag = "ID133";
            this.label6.Text = "Stunden bis zur Wartung";
            // 
            // textWartungsIntervall
            // 
            this.textWartungsIntervall.Enabled = false;
            this.textWartungsIntervall.Location = new System.Drawing.Point(480, 160);
            this.textWartungsIntervall.Name = "textWartungsIntervall";
            this.textWartungsIntervall.Size = new System.Drawing.Size(106, 22);
            this.textWartungsIntervall.TabIndex = 11;
            this.textWartungsIntervall.Text = "1000,0";
            this.textWartungsIntervall.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBetriebsStd
            // 
            this.textBetriebsStd.Enabled = false;
            this.textBetriebsStd.Location = new System.Drawing.Point(480, 125);
            this.textBetriebsStd.Name = "textBetriebsStd";
            this.textBetriebsStd.Size = new System.Drawing.Size(106, 22);
            this.textBetriebsStd.TabIndex = 8;
            this.textBetriebsStd.Text = "5432.1";
            this.textBetriebsStd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Betriebsstd
            // 
            this.Betriebsstd.Location = new System.Drawing.Point(290, 125);
            this.Betriebsstd.Margin = new System.Windows.Forms.Padding(4);
            this.Betriebsstd.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.Betriebsstd.Name = "Betriebsstd";
            this.Betriebsstd.Size = new System.Drawing.Size(100, 22);
            this.Betriebsstd.TabIndex = 7;
            this.Betriebsstd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Betriebsstd.Value = new decimal(new int[] {
            54321,
            0,
            0,
            0});
            this.Betriebsstd.ValueChanged += new System.EventHandler(this.Betriebsstd_ValueChanged);
            // 
            // Ladezustand
            // 
            this.Ladezustand.Location = new System.Drawing.Point(290, 230);
            this.Ladezustand.Margin = new System.Windows.Forms.Padding(4);
            this.Ladezustand.Name = "Ladezustand";
            this.Ladezustand.Size = new System.Drawing.Size(100, 22);
            this.Ladezustand.TabIndex = 16;
            this.Ladezustand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Ladezustand.Value = new decimal(new int[] {
            89,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(15, 230);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(114, 17);
            this.label12.TabIndex = 15;
            this.label12.Tag = "ID67";
            this.label12.Text = "Ladezustand [%]";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(182, 285);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(135, 38);
            this.button1.TabIndex = 17;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // tempFahrmotor
            // 
            this.tempFahrmotor.Location = new System.Drawing.Point(290, 55);
            this.tempFahrmotor.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.tempFahrmotor.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
            this.tempFahrmotor.Name = "tempFahrmotor";
            this.tempFahrmotor.Size = new System.Drawing.Size(100, 22);
            this.tempFahrmotor.TabIndex = 3;
            this.tempFahrmotor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tempFahrmotor.Value = new decimal(new int[] {
            35,
            0,
            0,
            0});
            // 
            // tempPumpenmotor
            // 
            this.tempPumpenmotor.Location = new System.Drawing.Point(290, 90);
            this.tempPumpenmotor.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.tempPumpenmotor.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
            this.tempPumpenmotor.Name = "tempPumpenmotor";
            this.tempPumpenmotor.Size = new System.Drawing.Size(100, 22);
            this.tempPumpenmotor.TabIndex = 5;
            this.tempPumpenmotor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tempPumpenmotor.Value = new decimal(new int[] {
            43,
            0,
            0,
            0});
            // 
            // Wartungsinterval
            // 
            this.Wartungsinterval.Location = new System.Drawing.Point(290, 160);
            this.Wartungsinterval.Margin = new System.Windows.Forms.Padding(4);
            this.Wartungsinterval.Maximum = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            this.Wartungsinterval.Name = "Wartungsinterval";
            this.Wartungsinterval.Size = new System.Drawing.Size(100, 22);
            this.Wartungsinterval.TabIndex = 10;
            this.Wartungsinterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Wartungsinterval.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.Wartungsinterval.ValueChanged += new System.EventHandler(this.Wartungsinterval_ValueChanged);
            // 
            // StdBisWartung
            // 
            this.StdBisWartung.Location = new System.Drawing.Point(290, 195);
            this.StdBisWartung.Margin = new System.Windows.Forms.Padding(4);
            this.StdBisWartung.Maximum = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            this.StdBisWartung.Name = "StdBisWartung";
            this.StdBisWartung.Size = new System.Drawing.Size(100, 22);
            this.StdBisWartung.TabIndex = 13;
            this.StdBisWartung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.StdBisWartung.Value = new decimal(new int[] {
            9876,
            0,
            0,
            0});
            this.StdBisWartung.ValueChanged += new System.EventHandler(this.StdBisWartung_ValueChanged);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(382, 285);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(4);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(135, 38);
            this.CancelBtn.TabIndex = 18;
            this.CancelBtn.Tag = "ID110";
            this.CancelBtn.Text = "Abbrechen";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(401, 127);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 17);
            this.label7.TabIndex = 19;
            this.label7.Text = "0,1 h";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(401, 162);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 17);
            this.label8.TabIndex = 20;
            this.label8.Text = "0,1 h";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(401, 197);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 17);
            this.label9.TabIndex = 21;
            this.label9.Text = "0,1 h";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(601, 128);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 17);
            this.label10.TabIndex = 22;
            this.label10.Text = "h";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(601, 166);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(16, 17);
            this.label11.TabIndex = 23;
            this.label11.Text = "h";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(601, 198);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(16, 17);
            this.label13.TabIndex = 24;
            this.label13.Text = "h";
            // 
            // Infotelegramm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 352);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.StdBisWartung);
            this.Controls.Add(this.Wartungsinterval);
            this.Controls.Add(this.tempPumpenmotor);
            this.Controls.Add(this.tempFahrmotor);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Ladezustand);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.Betriebsstd);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textWartungsIntervall);
            this.Controls.Add(this.textServiceStd);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textFzgNummer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBetriebsStd);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Infotelegramm";
            this.Tag = "ID136";
            this.Text = "Allgemeine Fahrzeuginformationen";
            ((System.ComponentModel.ISupportInitialize)(this.Betriebsstd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ladezustand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempFahrmotor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempPumpenmotor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Wartungsinterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StdBisWartung)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.TextBox textFzgNummer;
        public System.Windows.Forms.TextBox textServiceStd;
        public System.Windows.Forms.TextBox textWartungsIntervall;
        public System.Windows.Forms.TextBox textBetriebsStd;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.NumericUpDown Betriebsstd;
        public System.Windows.Forms.NumericUpDown Ladezustand;
        public System.Windows.Forms.NumericUpDown tempFahrmotor;
        public System.Windows.Forms.NumericUpDown tempPumpenmotor;
        public System.Windows.Forms.NumericUpDown Wartungsinterval;
        public System.Windows.Forms.NumericUpDown StdBisWartung;
        private System.Windows.Forms.Button CancelBtn;
    }
}
