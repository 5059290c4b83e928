namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : System.Windows.Forms.Form
    {
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalForm));
            ComboBoxItem comboBoxItem1 = new ComboBoxItem();
            ComboBoxItem comboBoxItem2 = new ComboBoxItem();
            ComboBoxItem comboBoxItem3 = new ComboBoxItem();
            ComboBoxItem comboBoxItem4 = new ComboBoxItem();
            ComboBoxItem comboBoxItem5 = new ComboBoxItem();
            ComboBoxItem baudComboBoxItem1 = new ComboBoxItem();
            ComboBoxItem baudComboBoxItem2 = new ComboBoxItem();
            ComboBoxItem baudComboBoxItem3 = new ComboBoxItem();
            ComboBoxItem baudComboBoxItem4 = new ComboBoxItem();
            ComboBoxItem baudComboBoxItem5 = new ComboBoxItem();
            this.myMainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.lagerdatenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spracheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deutschToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englischToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spanischToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.franzoesischToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graphikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InBox = new System.Windows.Forms.RichTextBox();
            this.ReadTimer = new System.Windows.Forms.Timer(this.components);
            this.SendTimer = new System.Windows.Forms.Timer(this.components);
            this.SendTimer300 = new System.Windows.Forms.Timer(this.components);
            this.OutBox = new System.Windows.Forms.RichTextBox();
            this.BereichBox = new System.Windows.Forms.ComboBox();
            this.BereichLab = new System.Windows.Forms.Label();
            this.ZeileBox = new System.Windows.Forms.ComboBox();
            this.ZeileLab = new System.Windows.Forms.Label();
            this.SaeuleBox = new System.Windows.Forms.ComboBox();
            this.SaeuleLab = new System.Windows.Forms.Label();
            this.PlatzBox = new System.Windows.Forms.ComboBox();
            this.FachLabel = new System.Windows.Forms.Label();
            this.EbeneBox = new System.Windows.Forms.ComboBox();
            this.EbeneLab = new System.Windows.Forms.Label();
            this.LagerFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SendText = new System.Windows.Forms.TextBox();
            this.SendFBtn = new System.Windows.Forms.Button();
            this.PositionOKBtn = new System.Windows.Forms.Button();
            this.SatusBtn = new System.Windows.Forms.Button();
            this.ActionOKBtn = new System.Windows.Forms.Button();
            this.DeleteViewBtn = new System.Windows.Forms.Button();
            this.InfoTip = new System.Windows.Forms.ToolTip(this.components);
            this.XxlFormatChk = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BetriebsdatenBtn = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.goodBox = new System.Windows.Forms.PictureBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.badBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.CoFormatChk = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textSollEbene = new System.Windows.Forms.TextBox();
            this.textSollPlatz = new System.Windows.Forms.TextBox();
            this.textSollSaule = new System.Windows.Forms.TextBox();
            this.textSollZeile = new System.Windows.Forms.TextBox();
            this.textSollBereich = new System.Windows.Forms.TextBox();
            this.labelSEbene = new System.Windows.Forms.Label();
            this.labelSPlatz = new System.Windows.Forms.Label();
            this.labelSSaule = new System.Windows.Forms.Label();
            this.labelSZeile = new System.Windows.Forms.Label();
            this.labelSBereich = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.AuftragText = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.FehlerComboBox = new RENRIREN_NAV_Simulator.ColorComboBox();
            this.IconBox = new System.Windows.Forms.PictureBox();
            this.PalettenImg = new System.Windows.Forms.PictureBox();
            this.PortComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ConnectBtn = new System.Windows.Forms.Button();
            this.ConnectTab = new System.Windows.Forms.TabControl();
            this.ComPage = new System.Windows.Forms.TabPage();
            this.BaudComboBox = new RENRIREN_NAV_Simulator.ColorComboBox();
            this.CanPage = new System.Windows.Forms.TabPage();
            this.NetBox = new System.Windows.Forms.ComboBox();
            this.InfoTelegrammBtn = new System.Windows.Forms.Button();
            myMainMenuStrip.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(goodBox)).BeginInit();
            groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.badBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            groupBox8.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox10.SuspendLayout();
            groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PalettenImg)).BeginInit();
            ConnectTab.SuspendLayout();
            this.ComPage.SuspendLayout();
            this.CanPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainMenuStrip
            // 
            this.myMainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lagerdatenToolStripMenuItem,
            this.optionenToolStripMenuItem,
            this.spracheToolStripMenuItem,
            this.graphikToolStripMenuItem,
            this.infoToolStripMenuItem,
            this.beendenToolStripMenuItem});
            this.myMainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.myMainMenuStrip.Name = "myMainMenuStrip";
            this.myMainMenuStrip.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.myMainMenuStrip.Size = new System.Drawing.Size(1129, 28);
            this.myMainMenuStrip.TabIndex = 0;
            this.myMainMenuStrip.Text = "MainMenu";
            // 
            // lagerdatenToolStripMenuItem
            // 
            this.lagerdatenToolStripMenuItem.Name = "lagerdatenToolStripMenuItem";
            this.lagerdatenToolStripMenuItem.Size = new System.Drawing.Size(147, 24);
            this.lagerdatenToolStripMenuItem.Tag = "ID1";
            this.lagerdatenToolStripMenuItem.Text = "Lagerkonfiguration";
            this.lagerdatenToolStripMenuItem.Click += new System.EventHandler(this.lagerdatenToolStripMenuItem_Click);
            // 
            // optionenToolStripMenuItem
            // 
            this.optionenToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
            this.optionenToolStripMenuItem.Name = "optionenToolStripMenuItem";
            this.optionenToolStripMenuItem.Size = new System.Drawing.Size(83, 24);
            this.optionenToolStripMenuItem.Tag = "ID7";
            this.optionenToolStripMenuItem.Text = "Optionen";
            this.optionenToolStripMenuItem.Click += new System.EventHandler(this.optionenToolStripMenuItem_Click);
            // 
            // spracheToolStripMenuItem
            // 
            this.spracheToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deutschToolStripMenuItem,
            this.englischToolStripMenuItem,
            this.spanischToolStripMenuItem,
            this.franzoesischToolStripMenuItem});
            this.spracheToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("spracheToolStripMenuItem.Image")));
            this.spracheToolStripMenuItem.Name = "spracheToolStripMenuItem";
            this.spracheToolStripMenuItem.Size = new System.Drawing.Size(90, 24);
            this.spracheToolStripMenuItem.Tag = "ID3";
            this.spracheToolStripMenuItem.Text = "Sprache";
            // 
            // deutschToolStripMenuItem
            // 
            this.deutschToolStripMenuItem.Image = global::RENRIREN_NAV_Simulator.Properties.Resources.German;
            this.deutschToolStripMenuItem.Name = "deutschToolStripMenuItem";
            this.deutschToolStripMenuItem.Size = new System.Drawing.Size(153, 24);
            this.deutschToolStripMenuItem.Tag = "ID4";
            this.deutschToolStripMenuItem.Text = "Deutsch";
            this.deutschToolStripMenuItem.Click += new System.EventHandler(this.deutschToolStripMenuItem_Click);
            // 
            // englischToolStripMenuItem
            // 
            this.englischToolStripMenuItem.Image = global::RENRIREN_NAV_Simulator.Properties.Resources.English;
            this.englischToolStripMenuItem.Name = "englischToolStripMenuItem";
            this.englischToolStripMenuItem.Size = new System.Drawing.Size(153, 24);
            this.englischToolStripMenuItem.Tag = "ID5";
            this.englischToolStripMenuItem.Text = "Englisch";
            this.englischToolStripMenuItem.Click += new System.EventHandler(this.englischToolStripMenuItem_Click);
            // 
            // spanischToolStripMenuItem
            // 
            this.spanischToolStripMenuItem.Image = global::RENRIREN_NAV_Simulator.Properties.Resources.Spain;
            this.spanischToolStripMenuItem.Name = "spanischToolStripMenuItem";
            this.spanischToolStripMenuItem.Size = new System.Drawing.Size(153, 24);
            this.spanischToolStripMenuItem.Tag = "ID6";
            this.spanischToolStripMenuItem.Text = "Spanisch";
            this.spanischToolStripMenuItem.Click += new System.EventHandler(this.spanischToolStripMenuItem_Click);
            // 
            // franzoesischToolStripMenuItem
            // 
            this.franzoesischToolStripMenuItem.Image = global::RENRIREN_NAV_Simulator.Properties.Resources.French;
            this.franzoesischToolStripMenuItem.Name = "franzoesischToolStripMenuItem";
            this.franzoesischToolStripMenuItem.Size = new System.Drawing.Size(153, 24);
            this.franzoesischToolStripMenuItem.Tag = "ID11";
            this.franzoesischToolStripMenuItem.Text = "Französisch";
            this.franzoesischToolStripMenuItem.Click += new System.EventHandler(this.franzoesischToolStripMenuItem_Click);
            // 
            // graphikToolStripMenuItem
            // 
            this.graphikToolStripMenuItem.Name = "graphikToolStripMenuItem";
            this.graphikToolStripMenuItem.Size = new System.Drawing.Size(112, 24);
            this.graphikToolStripMenuItem.Tag = "ID10";
            this.graphikToolStripMenuItem.Text = "Visualisierung";
            this.graphikToolStripMenuItem.Click += new System.EventHandler(this.graphikToolStripMenuItem_Click);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new System.Drawing.Size(47, 24);
            this.infoToolStripMenuItem.Text = "Info";
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
            // 
            // beendenToolStripMenuItem
            // 
            this.beendenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("beendenToolStripMenuItem.Image")));
            this.beendenToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            this.beendenToolStripMenuItem.Size = new System.Drawing.Size(95, 24);
            this.beendenToolStripMenuItem.Tag = "ID2";
            this.beendenToolStripMenuItem.Text = "Beenden";
            this.beendenToolStripMenuItem.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // InBox
            // 
            this.InBox.BackColor = System.Drawing.Color.LemonChiffon;
            this.InBox.ForeColor = System.Drawing.Color.Black;
            this.InBox.Location = new System.Drawing.Point(25, 31);
            this.InBox.Margin = new System.Windows.Forms.Padding(4);
            this.InBox.Name = "InBox";
            this.InBox.ReadOnly = true;
            this.InBox.Size = new System.Drawing.Size(479, 214);
            this.InBox.TabIndex = 0;
            this.InBox.Text = "";
            // 
            // ReadTimer
            // 
            this.ReadTimer.Enabled = true;
            this.ReadTimer.Interval = 20;
            this.ReadTimer.Tick += new System.EventHandler(this.ReadTimer_Tick);
            // 
            // SendTimer
            // 
            this.SendTimer.Interval = 30000;
            this.SendTimer.Tick += new System.EventHandler(this.SendTimer_Tick);
            // 
            // SendTimer300
            // 
            this.SendTimer300.Interval = 300000;
            this.SendTimer300.Tick += new System.EventHandler(this.SendTimer_Tick300);
            // 
            // OutBox
            // 
            this.OutBox.BackColor = System.Drawing.Color.Honeydew;
            this.OutBox.ForeColor = System.Drawing.Color.Black;
            this.OutBox.Location = new System.Drawing.Point(25, 31);
            this.OutBox.Margin = new System.Windows.Forms.Padding(4);
            this.OutBox.Name = "OutBox";
            this.OutBox.ReadOnly = true;
            this.OutBox.Size = new System.Drawing.Size(479, 214);
            this.OutBox.TabIndex = 0;
            this.OutBox.Text = "";
            // 
            // BereichBox
            // 
            this.BereichBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BereichBox.FormattingEnabled = true;
            this.BereichBox.Location = new System.Drawing.Point(125, 28);
            this.BereichBox.Margin = new System.Windows.Forms.Padding(4);
            this.BereichBox.MaxLength = 6;
            this.BereichBox.Name = "BereichBox";
            this.BereichBox.Size = new System.Drawing.Size(105, 25);
            this.BereichBox.TabIndex = 3;
            this.BereichBox.SelectedIndexChanged += new System.EventHandler(this.BereichBox_SelectedIndexChanged);
            this.BereichBox.TextUpdate += new System.EventHandler(this.BereichBox_TextUpdate);
            // 
            // BereichLab
            // 
            this.BereichLab.AutoSize = true;
            this.BereichLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BereichLab.Location = new System.Drawing.Point(24, 30);
            this.BereichLab.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.BereichLab.Name = "BereichLab";
            this.BereichLab.Size = new System.Drawing.Size(56, 17);
            this.BereichLab.TabIndex = 2;
            this.BereichLab.Tag = "ID20";
            this.BereichLab.Text = "Bereich";
            this.BereichLab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BereichLab_MouseClick);
            this.BereichLab.MouseLeave += new System.EventHandler(this.BereichLab_MouseLeave);
            // 
            // ZeileBox
            // 
            this.ZeileBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ZeileBox.FormattingEnabled = true;
            this.ZeileBox.Location = new System.Drawing.Point(125, 65);
            this.ZeileBox.Margin = new System.Windows.Forms.Padding(4);
            this.ZeileBox.MaxLength = 6;
            this.ZeileBox.Name = "ZeileBox";
            this.ZeileBox.Size = new System.Drawing.Size(105, 25);
            this.ZeileBox.TabIndex = 5;
            this.ZeileBox.SelectedIndexChanged += new System.EventHandler(this.ZeileBox_SelectedIndexChanged);
            this.ZeileBox.TextUpdate += new System.EventHandler(this.BereichBox_TextUpdate);
            // 
            // ZeileLab
            // 
            this.ZeileLab.AutoSize = true;
            this.ZeileLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ZeileLab.Location = new System.Drawing.Point(24, 66);
            this.ZeileLab.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ZeileLab.Name = "ZeileLab";
            this.ZeileLab.Size = new System.Drawing.Size(39, 17);
            this.ZeileLab.TabIndex = 4;
            this.ZeileLab.Tag = "ID21";
            this.ZeileLab.Text = "Zeile";
            this.ZeileLab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ZeileLab_MouseClick);
            this.ZeileLab.MouseLeave += new System.EventHandler(this.ZeileLab_MouseLeave);
            // 
            // SaeuleBox
            // 
            this.SaeuleBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SaeuleBox.FormattingEnabled = true;
            this.SaeuleBox.Location = new System.Drawing.Point(125, 102);
            this.SaeuleBox.Margin = new System.Windows.Forms.Padding(4);
            this.SaeuleBox.MaxLength = 6;
            this.SaeuleBox.Name = "SaeuleBox";
            this.SaeuleBox.Size = new System.Drawing.Size(105, 25);
            this.SaeuleBox.TabIndex = 7;
            this.SaeuleBox.SelectedIndexChanged += new System.EventHandler(this.SaeuleBox_SelectedIndexChanged);
            this.SaeuleBox.TextUpdate += new System.EventHandler(this.BereichBox_TextUpdate);
            // 
            // SaeuleLab
            // 
            this.SaeuleLab.AutoSize = true;
            this.SaeuleLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SaeuleLab.Location = new System.Drawing.Point(24, 102);
            this.SaeuleLab.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SaeuleLab.Name = "SaeuleLab";
            this.SaeuleLab.Size = new System.Drawing.Size(35, 17);
            this.SaeuleLab.TabIndex = 6;
            this.SaeuleLab.Tag = "ID22";
            this.SaeuleLab.Text = "Feld";
            this.SaeuleLab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SaeuleLab_MouseClick);
            this.SaeuleLab.MouseLeave += new System.EventHandler(this.SaeuleLab_MouseLeave);
            // 
            // PlatzBox
            // 
            this.PlatzBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PlatzBox.FormattingEnabled = true;
            this.PlatzBox.Location = new System.Drawing.Point(125, 139);
            this.PlatzBox.Margin = new System.Windows.Forms.Padding(4);
            this.PlatzBox.MaxLength = 6;
            this.PlatzBox.Name = "PlatzBox";
            this.PlatzBox.Size = new System.Drawing.Size(105, 25);
            this.PlatzBox.TabIndex = 9;
            this.PlatzBox.SelectedIndexChanged += new System.EventHandler(this.PlatzBox_SelectedIndexChanged);
            this.PlatzBox.TextUpdate += new System.EventHandler(this.BereichBox_TextUpdate);
            // 
            // FachLabel
            // 
            this.FachLabel.AutoSize = true;
            this.FachLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FachLabel.Location = new System.Drawing.Point(24, 140);
            this.FachLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FachLabel.Name = "FachLabel";
            this.FachLabel.Size = new System.Drawing.Size(39, 17);
            this.FachLabel.TabIndex = 8;
            this.FachLabel.Tag = "ID23";
            this.FachLabel.Text = "Platz";
            // 
            // EbeneBox
            // 
            this.EbeneBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EbeneBox.FormattingEnabled = true;
            this.EbeneBox.Location = new System.Drawing.Point(125, 176);
            this.EbeneBox.Margin = new System.Windows.Forms.Padding(4);
            this.EbeneBox.MaxLength = 6;
            this.EbeneBox.Name = "EbeneBox";
            this.EbeneBox.Size = new System.Drawing.Size(105, 25);
            this.EbeneBox.TabIndex = 11;
            this.EbeneBox.SelectedIndexChanged += new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
            this.EbeneBox.TextUpdate += new System.EventHandler(this.BereichBox_TextUpdate);
            // 
            // EbeneLab
            // 
            this.EbeneLab.AutoSize = true;
            this.EbeneLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EbeneLab.Location = new System.Drawing.Point(24, 177);
            this.EbeneLab.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.EbeneLab.Name = "EbeneLab";
            this.EbeneLab.Size = new System.Drawing.Size(49, 17);
            this.EbeneLab.TabIndex = 10;
            this.EbeneLab.Tag = "ID24";
            this.EbeneLab.Text = "Ebene";
            // 
            // LagerFileDialog
            // 
            this.LagerFileDialog.Filter = "Lagerkonfiguration|*.nav*.vlf";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SendText);
            this.groupBox2.Controls.Add(this.SendFBtn);
            this.groupBox2.Location = new System.Drawing.Point(533, SdoClientId);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(575, 62);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Tag = "ID37";
            this.groupBox2.Text = "Beliebige Zeichenkette senden";
            // 
            // SendText
            // 
            this.SendText.AcceptsReturn = true;
            this.SendText.AllowDrop = true;
            this.SendText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SendText.Cursor = System.Windows.Forms.Cursors.Default;
            this.SendText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SendText.Location = new System.Drawing.Point(12, 20);
            this.SendText.Margin = new System.Windows.Forms.Padding(4);
            this.SendText.Name = "SendText";
            this.SendText.Size = new System.Drawing.Size(451, 23);
            this.SendText.TabIndex = 1;
            this.SendText.Text = "<>";
            // 
            // SendFBtn
            // 
            this.SendFBtn.Enabled = false;
            this.SendFBtn.Location = new System.Drawing.Point(472, 20);
            this.SendFBtn.Margin = new System.Windows.Forms.Padding(4);
            this.SendFBtn.Name = "SendFBtn";
            this.SendFBtn.Size = new System.Drawing.Size(85, 31);
            this.SendFBtn.TabIndex = 29;
            this.SendFBtn.Tag = "ID41";
            this.SendFBtn.Text = "Senden";
            this.SendFBtn.UseVisualStyleBackColor = true;
            this.SendFBtn.Click += new System.EventHandler(this.SendFBtn_Click);
            // 
            // PositionOKBtn
            // 
            this.PositionOKBtn.Enabled = false;
            this.PositionOKBtn.Location = new System.Drawing.Point(533, 193);
            this.PositionOKBtn.Margin = new System.Windows.Forms.Padding(4);
            this.PositionOKBtn.Name = "PositionOKBtn";
            this.PositionOKBtn.Size = new System.Drawing.Size(267, 39);
            this.PositionOKBtn.TabIndex = 5;
            this.PositionOKBtn.TabStop = false;
            this.PositionOKBtn.Tag = "ID62";
            this.PositionOKBtn.Text = "Positions-Quittierung senden";
            this.PositionOKBtn.UseVisualStyleBackColor = true;
            this.PositionOKBtn.Click += new System.EventHandler(this.PositionOKBtn_Click);
            // 
            // SatusBtn
            // 
            this.SatusBtn.BackColor = System.Drawing.SystemColors.Control;
            this.SatusBtn.Enabled = false;
            this.SatusBtn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.SatusBtn.Location = new System.Drawing.Point(816, 194);
            this.SatusBtn.Margin = new System.Windows.Forms.Padding(4);
            this.SatusBtn.Name = "SatusBtn";
            this.SatusBtn.Size = new System.Drawing.Size(267, 39);
            this.SatusBtn.TabIndex = 7;
            this.SatusBtn.Tag = "ID63";
            this.SatusBtn.Text = "Status-Telegramm senden";
            this.SatusBtn.UseVisualStyleBackColor = true;
            this.SatusBtn.Click += new System.EventHandler(this.SatusBtn_Click);
            // 
            // ActionOKBtn
            // 
            this.ActionOKBtn.Enabled = false;
            this.ActionOKBtn.Location = new System.Drawing.Point(533, 249);
            this.ActionOKBtn.Margin = new System.Windows.Forms.Padding(4);
            this.ActionOKBtn.Name = "ActionOKBtn";
            this.ActionOKBtn.Size = new System.Drawing.Size(267, 39);
            this.ActionOKBtn.TabIndex = 6;
            this.ActionOKBtn.Tag = "ID64";
            this.ActionOKBtn.Text = "Auftrags-Quittierung senden";
            this.ActionOKBtn.UseVisualStyleBackColor = true;
            this.ActionOKBtn.Click += new System.EventHandler(this.ActionOKBtn_Click);
            // 
            // DeleteViewBtn
            // 
            this.DeleteViewBtn.Location = new System.Drawing.Point(413, 411);
            this.DeleteViewBtn.Margin = new System.Windows.Forms.Padding(4);
            this.DeleteViewBtn.Name = "DeleteViewBtn";
            this.DeleteViewBtn.Size = new System.Drawing.Size(267, 39);
            this.DeleteViewBtn.TabIndex = 12;
            this.DeleteViewBtn.Tag = "ID40";
            this.DeleteViewBtn.Text = "Übertragene Zeichen löschen";
            this.DeleteViewBtn.UseVisualStyleBackColor = true;
            this.DeleteViewBtn.Click += new System.EventHandler(this.DeleteViewBtn_Click);
            // 
            // InfoTip
            // 
            this.InfoTip.BackColor = System.Drawing.Color.White;
            this.InfoTip.ShowAlways = true;
            // 
            // XxlFormatChk
            // 
            this.XxlFormatChk.AutoSize = true;
            this.XxlFormatChk.Checked = true;
            this.XxlFormatChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.XxlFormatChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.XxlFormatChk.Location = new System.Drawing.Point(19, 25);
            this.XxlFormatChk.Margin = new System.Windows.Forms.Padding(4);
            this.XxlFormatChk.Name = "XxlFormatChk";
            this.XxlFormatChk.Size = new System.Drawing.Size(155, 24);
            this.XxlFormatChk.TabIndex = 25;
            this.XxlFormatChk.Tag = "ID55";
            this.XxlFormatChk.Text = "Telegramm 2.0";
            this.XxlFormatChk.UseVisualStyleBackColor = true;
            this.XxlFormatChk.CheckedChanged += new System.EventHandler(this.XxlFormatChk_CheckedChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // BetriebsdatenBtn
            // 
            this.BetriebsdatenBtn.BackColor = System.Drawing.SystemColors.Control;
            this.BetriebsdatenBtn.Enabled = false;
            this.BetriebsdatenBtn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.BetriebsdatenBtn.Location = new System.Drawing.Point(816, 249);
            this.BetriebsdatenBtn.Margin = new System.Windows.Forms.Padding(4);
            this.BetriebsdatenBtn.Name = "BetriebsdatenBtn";
            this.BetriebsdatenBtn.Size = new System.Drawing.Size(267, 39);
            this.BetriebsdatenBtn.TabIndex = 9;
            this.BetriebsdatenBtn.Tag = "ID68";
            this.BetriebsdatenBtn.Text = "Betriebsdaten-Telegramm senden";
            this.BetriebsdatenBtn.UseVisualStyleBackColor = true;
            this.BetriebsdatenBtn.Click += new System.EventHandler(this.BetriebsdatenBtn_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.OutBox);
            this.groupBox5.Location = new System.Drawing.Point(12, 458);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox5.Size = new System.Drawing.Size(533, 258);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Tag = "ID47";
            this.groupBox5.Text = "Übertragene Zeichen (an das Terminal gesendet)";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.InBox);
            this.groupBox6.Location = new System.Drawing.Point(579, 458);
            this.groupBox6.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox6.Size = new System.Drawing.Size(529, 258);
            this.groupBox6.TabIndex = 15;
            this.groupBox6.TabStop = false;
            this.groupBox6.Tag = "ID48";
            this.groupBox6.Text = "Übertragene Zeichen (vom Terminal empfangen)";
            // 
            // goodBox
            // 
            this.goodBox.Image = ((System.Drawing.Image)(resources.GetObject("goodBox.Image")));
            this.goodBox.Location = new System.Drawing.Point(32, 33);
            this.goodBox.Margin = new System.Windows.Forms.Padding(4);
            this.goodBox.Name = "goodBox";
            this.goodBox.Size = new System.Drawing.Size(43, 39);
            this.goodBox.TabIndex = 37;
            this.goodBox.TabStop = false;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.badBox);
            this.groupBox7.Controls.Add(this.goodBox);
            this.groupBox7.Location = new System.Drawing.Point(816, 363);
            this.groupBox7.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox7.Size = new System.Drawing.Size(267, 87);
            this.groupBox7.TabIndex = 13;
            this.groupBox7.TabStop = false;
            this.groupBox7.Tag = "ID52";
            this.groupBox7.Text = "Status (letzter Befehl)";
            // 
            // badBox
            // 
            this.badBox.Image = ((System.Drawing.Image)(resources.GetObject("badBox.Image")));
            this.badBox.Location = new System.Drawing.Point(109, 33);
            this.badBox.Margin = new System.Windows.Forms.Padding(4);
            this.badBox.Name = "badBox";
            this.badBox.Size = new System.Drawing.Size(43, 39);
            this.badBox.TabIndex = 38;
            this.badBox.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox1.Image = global::RENRIREN_NAV_Simulator.Properties.Resources.welnevik;
            this.pictureBox1.InitialImage = global::RENRIREN_NAV_Simulator.Properties.Resources.welnevik;
            this.pictureBox1.Location = new System.Drawing.Point(932, 29);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(173, 84);
            this.pictureBox1.TabIndex = 39;
            this.pictureBox1.TabStop = false;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.CoFormatChk);
            this.groupBox8.Controls.Add(this.XxlFormatChk);
            this.groupBox8.Location = new System.Drawing.Point(12, 345);
            this.groupBox8.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox8.Size = new System.Drawing.Size(292, 100);
            this.groupBox8.TabIndex = 10;
            this.groupBox8.TabStop = false;
            this.groupBox8.Tag = "ID54";
            this.groupBox8.Text = "Erweiterte Telegramme";
            // 
            // CoFormatChk
            // 
            this.CoFormatChk.AutoSize = true;
            this.CoFormatChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CoFormatChk.Location = new System.Drawing.Point(19, 55);
            this.CoFormatChk.Margin = new System.Windows.Forms.Padding(4);
            this.CoFormatChk.Name = "CoFormatChk";
            this.CoFormatChk.Size = new System.Drawing.Size(157, 24);
            this.CoFormatChk.TabIndex = 27;
            this.CoFormatChk.Tag = "ID56";
            this.CoFormatChk.Text = "Telegramm CO";
            this.CoFormatChk.UseVisualStyleBackColor = true;
            this.CoFormatChk.CheckedChanged += new System.EventHandler(this.CoFormatChk_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.EbeneBox);
            this.groupBox3.Controls.Add(this.EbeneLab);
            this.groupBox3.Controls.Add(this.PlatzBox);
            this.groupBox3.Controls.Add(this.FachLabel);
            this.groupBox3.Controls.Add(this.SaeuleBox);
            this.groupBox3.Controls.Add(this.SaeuleLab);
            this.groupBox3.Controls.Add(this.ZeileBox);
            this.groupBox3.Controls.Add(this.ZeileLab);
            this.groupBox3.Controls.Add(this.BereichBox);
            this.groupBox3.Controls.Add(this.BereichLab);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(12, 114);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox3.Size = new System.Drawing.Size(247, 222);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Tag = "ID60";
            this.groupBox3.Text = "Position Istwert";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textSollEbene);
            this.groupBox4.Controls.Add(this.textSollPlatz);
            this.groupBox4.Controls.Add(this.textSollSaule);
            this.groupBox4.Controls.Add(this.textSollZeile);
            this.groupBox4.Controls.Add(this.textSollBereich);
            this.groupBox4.Controls.Add(this.labelSEbene);
            this.groupBox4.Controls.Add(this.labelSPlatz);
            this.groupBox4.Controls.Add(this.labelSSaule);
            this.groupBox4.Controls.Add(this.labelSZeile);
            this.groupBox4.Controls.Add(this.labelSBereich);
            this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(264, 114);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox4.Size = new System.Drawing.Size(253, 222);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Tag = "ID61";
            this.groupBox4.Text = "Position Sollwert";
            // 
            // textSollEbene
            // 
            this.textSollEbene.Enabled = false;
            this.textSollEbene.Location = new System.Drawing.Point(136, 177);
            this.textSollEbene.Margin = new System.Windows.Forms.Padding(4);
            this.textSollEbene.Name = "textSollEbene";
            this.textSollEbene.Size = new System.Drawing.Size(105, 23);
            this.textSollEbene.TabIndex = 15;
            this.textSollEbene.Text = " - - - - -";
            // 
            // textSollPlatz
            // 
            this.textSollPlatz.Enabled = false;
            this.textSollPlatz.Location = new System.Drawing.Point(136, 140);
            this.textSollPlatz.Margin = new System.Windows.Forms.Padding(4);
            this.textSollPlatz.Name = "textSollPlatz";
            this.textSollPlatz.Size = new System.Drawing.Size(105, 23);
            this.textSollPlatz.TabIndex = 14;
            this.textSollPlatz.Text = " - - - - -";
            // 
            // textSollSaule
            // 
            this.textSollSaule.Enabled = false;
            this.textSollSaule.Location = new System.Drawing.Point(136, 103);
            this.textSollSaule.Margin = new System.Windows.Forms.Padding(4);
            this.textSollSaule.Name = "textSollSaule";
            this.textSollSaule.Size = new System.Drawing.Size(105, 23);
            this.textSollSaule.TabIndex = 13;
            this.textSollSaule.Text = " - - - - -";
            // 
            // textSollZeile
            // 
            this.textSollZeile.Enabled = false;
            this.textSollZeile.Location = new System.Drawing.Point(136, 66);
            this.textSollZeile.Margin = new System.Windows.Forms.Padding(4);
            this.textSollZeile.Name = "textSollZeile";
            this.textSollZeile.Size = new System.Drawing.Size(105, 23);
            this.textSollZeile.TabIndex = 12;
            this.textSollZeile.Text = " - - - - -";
            // 
            // textSollBereich
            // 
            this.textSollBereich.Enabled = false;
            this.textSollBereich.Location = new System.Drawing.Point(136, 30);
            this.textSollBereich.Margin = new System.Windows.Forms.Padding(4);
            this.textSollBereich.Name = "textSollBereich";
            this.textSollBereich.Size = new System.Drawing.Size(105, 23);
            this.textSollBereich.TabIndex = 11;
            this.textSollBereich.Text = " - - - - -";
            // 
            // labelSEbene
            // 
            this.labelSEbene.AutoSize = true;
            this.labelSEbene.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSEbene.Location = new System.Drawing.Point(21, 177);
            this.labelSEbene.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSEbene.Name = "labelSEbene";
            this.labelSEbene.Size = new System.Drawing.Size(49, 17);
            this.labelSEbene.TabIndex = 10;
            this.labelSEbene.Tag = "ID24";
            this.labelSEbene.Text = "Ebene";
            // 
            // labelSPlatz
            // 
            this.labelSPlatz.AutoSize = true;
            this.labelSPlatz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSPlatz.Location = new System.Drawing.Point(21, 140);
            this.labelSPlatz.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSPlatz.Name = "labelSPlatz";
            this.labelSPlatz.Size = new System.Drawing.Size(39, 17);
            this.labelSPlatz.TabIndex = 8;
            this.labelSPlatz.Tag = "ID23";
            this.labelSPlatz.Text = "Platz";
            // 
            // labelSSaule
            // 
            this.labelSSaule.AutoSize = true;
            this.labelSSaule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSSaule.Location = new System.Drawing.Point(21, 102);
            this.labelSSaule.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSSaule.Name = "labelSSaule";
            this.labelSSaule.Size = new System.Drawing.Size(35, 17);
            this.labelSSaule.TabIndex = 6;
            this.labelSSaule.Tag = "ID22";
            this.labelSSaule.Text = "Feld";
            // 
            // labelSZeile
            // 
            this.labelSZeile.AutoSize = true;
            this.labelSZeile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSZeile.Location = new System.Drawing.Point(21, 66);
            this.labelSZeile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSZeile.Name = "labelSZeile";
            this.labelSZeile.Size = new System.Drawing.Size(39, 17);
            this.labelSZeile.TabIndex = 4;
            this.labelSZeile.Tag = "ID21";
            this.labelSZeile.Text = "Zeile";
            // 
            // labelSBereich
            // 
            this.labelSBereich.AutoSize = true;
            this.labelSBereich.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSBereich.Location = new System.Drawing.Point(21, 30);
            this.labelSBereich.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSBereich.Name = "labelSBereich";
            this.labelSBereich.Size = new System.Drawing.Size(56, 17);
            this.labelSBereich.TabIndex = 2;
            this.labelSBereich.Tag = "ID20";
            this.labelSBereich.Text = "Bereich";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.AuftragText);
            this.groupBox10.Location = new System.Drawing.Point(321, 345);
            this.groupBox10.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox10.Size = new System.Drawing.Size(196, 53);
            this.groupBox10.TabIndex = 11;
            this.groupBox10.TabStop = false;
            this.groupBox10.Tag = "ID31";
            this.groupBox10.Text = "Auftrag";
            // 
            // AuftragText
            // 
            this.AuftragText.AutoSize = true;
            this.AuftragText.Location = new System.Drawing.Point(35, 25);
            this.AuftragText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AuftragText.Name = "AuftragText";
            this.AuftragText.Size = new System.Drawing.Size(49, 17);
            this.AuftragText.TabIndex = 0;
            this.AuftragText.Text = "- - - - -";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.FehlerComboBox);
            this.groupBox11.Location = new System.Drawing.Point(540, 345);
            this.groupBox11.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox11.Size = new System.Drawing.Size(259, 53);
            this.groupBox11.TabIndex = 40;
            this.groupBox11.TabStop = false;
            this.groupBox11.Tag = "ID191";
            this.groupBox11.Text = "Fehlernummer senden";
            // 
            // FehlerComboBox
            // 
            this.FehlerComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.FehlerComboBox.DefaultIndex = 0;
            this.FehlerComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.FehlerComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FehlerComboBox.FormattingEnabled = true;
            comboBoxItem1.BackColor = System.Drawing.Color.White;
            comboBoxItem1.DefaultValue = true;
            comboBoxItem1.ForeColor = System.Drawing.Color.Black;
            comboBoxItem1.Text = "000";
            comboBoxItem1.Value = null;
            comboBoxItem2.BackColor = System.Drawing.Color.White;
            comboBoxItem2.DefaultValue = false;
            comboBoxItem2.ForeColor = System.Drawing.Color.Red;
            comboBoxItem2.Text = "700";
            comboBoxItem2.Value = null;
            comboBoxItem3.BackColor = System.Drawing.Color.White;
            comboBoxItem3.DefaultValue = false;
            comboBoxItem3.ForeColor = System.Drawing.Color.Red;
            comboBoxItem3.Text = "701";
            comboBoxItem3.Value = null;
            comboBoxItem4.BackColor = System.Drawing.Color.White;
            comboBoxItem4.DefaultValue = false;
            comboBoxItem4.ForeColor = System.Drawing.Color.Red;
            comboBoxItem4.Text = "702";
            comboBoxItem4.Value = null;
            comboBoxItem5.BackColor = System.Drawing.Color.White;
            comboBoxItem5.DefaultValue = false;
            comboBoxItem5.ForeColor = System.Drawing.Color.Red;
            comboBoxItem5.Text = "703";
            comboBoxItem5.Value = null;
            this.FehlerComboBox.Items.AddRange(new object[] {
            comboBoxItem1,
            comboBoxItem2,
            comboBoxItem3,
            comboBoxItem4,
            comboBoxItem5});
            this.FehlerComboBox.Location = new System.Drawing.Point(64, 18);
            this.FehlerComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.FehlerComboBox.Name = "FehlerComboBox";
            this.FehlerComboBox.Size = new System.Drawing.Size(108, 24);
            this.FehlerComboBox.TabIndex = 8;
            this.FehlerComboBox.SelectedIndexChanged += new System.EventHandler(this.FehlerComboBox_SelectedIndexChanged);
            // 
            // IconBox
            // 
            this.IconBox.Image = global::RENRIREN_NAV_Simulator.Properties.Resources.RENRIREN_Truck;
            this.IconBox.Location = new System.Drawing.Point(703, 36);
            this.IconBox.Margin = new System.Windows.Forms.Padding(4);
            this.IconBox.Name = "IconBox";
            this.IconBox.Size = new System.Drawing.Size(75, 57);
            this.IconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.IconBox.TabIndex = 41;
            this.IconBox.TabStop = false;
            // 
            // PalettenImg
            // 
            this.PalettenImg.Image = global::RENRIREN_NAV_Simulator.Properties.Resources.Palette;
            this.PalettenImg.InitialImage = null;
            this.PalettenImg.Location = new System.Drawing.Point(722, 411);
            this.PalettenImg.Name = "PalettenImg";
            this.PalettenImg.Size = new System.Drawing.Size(56, 34);
            this.PalettenImg.TabIndex = 42;
            this.PalettenImg.TabStop = false;
            this.PalettenImg.Visible = false;
            // 
            // PortComboBox
            // 
            this.PortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PortComboBox.FormattingEnabled = true;
            this.PortComboBox.Location = new System.Drawing.Point(21, 14);
            this.PortComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.PortComboBox.Name = "PortComboBox";
            this.PortComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PortComboBox.Size = new System.Drawing.Size(119, 25);
            this.PortComboBox.Sorted = true;
            this.PortComboBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(159, 18);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 17);
            this.label1.TabIndex = 2;
            this.label1.Tag = "ID15";
            this.label1.Text = "Baudrate";
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.BackColor = System.Drawing.Color.Red;
            this.ConnectBtn.ForeColor = System.Drawing.Color.White;
            this.ConnectBtn.Image = ((System.Drawing.Image)(resources.GetObject("ConnectBtn.Image")));
            this.ConnectBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ConnectBtn.Location = new System.Drawing.Point(422, 61);
            this.ConnectBtn.Margin = new System.Windows.Forms.Padding(4);
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ConnectBtn.Size = new System.Drawing.Size(163, 39);
            this.ConnectBtn.TabIndex = 10;
            this.ConnectBtn.Tag = "ID16";
            this.ConnectBtn.Text = "Einschalten";
            this.ConnectBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ConnectBtn.UseVisualStyleBackColor = false;
            this.ConnectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // ConnectTab
            // 
            this.ConnectTab.Controls.Add(this.ComPage);
            this.ConnectTab.Controls.Add(this.CanPage);
            this.ConnectTab.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.ConnectTab.Location = new System.Drawing.Point(16, 30);
            this.ConnectTab.Name = "ConnectTab";
            this.ConnectTab.SelectedIndex = 0;
            this.ConnectTab.Size = new System.Drawing.Size(375, 78);
            this.ConnectTab.TabIndex = 47;
            this.ConnectTab.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ConnectTab_DrawItem);
            this.ConnectTab.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.ConnectTab_Selecting);
            // 
            // ComPage
            // 
            this.ComPage.Controls.Add(this.PortComboBox);
            this.ComPage.Controls.Add(this.label1);
            this.ComPage.Controls.Add(this.BaudComboBox);
            this.ComPage.Location = new System.Drawing.Point(4, 25);
            this.ComPage.Name = "ComPage";
            this.ComPage.Padding = new System.Windows.Forms.Padding(3);
            this.ComPage.Size = new System.Drawing.Size(367, 49);
            this.ComPage.TabIndex = 0;
            this.ComPage.Text = "    COM    ";
            this.ComPage.UseVisualStyleBackColor = true;
            // 
            // BaudComboBox
            // 
            this.BaudComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.BaudComboBox.DefaultIndex = 2;
            this.BaudComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.BaudComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BaudComboBox.FormattingEnabled = true;
            baudComboBoxItem1.BackColor = System.Drawing.Color.White;
            baudComboBoxItem1.DefaultValue = false;
            baudComboBoxItem1.ForeColor = System.Drawing.Color.Red;
            baudComboBoxItem1.Text = "2400";
            baudComboBoxItem1.Value = null;
            baudComboBoxItem2.BackColor = System.Drawing.Color.White;
            baudComboBoxItem2.DefaultValue = false;
            baudComboBoxItem2.ForeColor = System.Drawing.Color.Red;
            baudComboBoxItem2.Text = "4800";
            baudComboBoxItem2.Value = null;
            baudComboBoxItem3.BackColor = System.Drawing.Color.White;
            baudComboBoxItem3.DefaultValue = true;
            baudComboBoxItem3.ForeColor = System.Drawing.Color.DarkGreen;
            baudComboBoxItem3.Text = "9600";
            baudComboBoxItem3.Value = null;
            baudComboBoxItem4.BackColor = System.Drawing.Color.White;
            baudComboBoxItem4.DefaultValue = false;
            baudComboBoxItem4.ForeColor = System.Drawing.Color.Red;
            baudComboBoxItem4.Text = "19200";
            baudComboBoxItem4.Value = null;
            baudComboBoxItem5.BackColor = System.Drawing.Color.White;
            baudComboBoxItem5.DefaultValue = false;
            baudComboBoxItem5.ForeColor = System.Drawing.Color.Red;
            baudComboBoxItem5.Text = "38400";
            baudComboBoxItem5.Value = null;
            this.BaudComboBox.Items.AddRange(new object[] {
            baudComboBoxItem1,
            baudComboBoxItem2,
            baudComboBoxItem3,
            baudComboBoxItem4,
            baudComboBoxItem5});
            this.BaudComboBox.Location = new System.Drawing.Point(233, 14);
            this.BaudComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.BaudComboBox.Name = "BaudComboBox";
            this.BaudComboBox.Size = new System.Drawing.Size(92, 24);
            this.BaudComboBox.TabIndex = 3;
            this.BaudComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ColorComboBox_DrawItem);
            this.BaudComboBox.SelectedIndexChanged += new System.EventHandler(this.BaudComboBox_SelectedIndexChanged);
            // 
            // CanPage
            // 
            this.CanPage.Controls.Add(this.NetBox);
            this.CanPage.Location = new System.Drawing.Point(4, 25);
            this.CanPage.Name = "CanPage";
            this.CanPage.Padding = new System.Windows.Forms.Padding(3);
            this.CanPage.Size = new System.Drawing.Size(367, 49);
            this.CanPage.TabIndex = 1;
            this.CanPage.Text = "    CAN    ";
            this.CanPage.UseVisualStyleBackColor = true;
            // 
            // NetBox
            // 
            this.NetBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NetBox.FormattingEnabled = true;
            this.NetBox.Location = new System.Drawing.Point(51, 15);
            this.NetBox.Margin = new System.Windows.Forms.Padding(2);
            this.NetBox.Name = "NetBox";
            this.NetBox.Size = new System.Drawing.Size(163, 24);
            this.NetBox.TabIndex = 43;
            // 
            // InfoTelegrammBtn
            // 
            this.InfoTelegrammBtn.Location = new System.Drawing.Point(816, 307);
            this.InfoTelegrammBtn.Name = "InfoTelegrammBtn";
            this.InfoTelegrammBtn.Size = new System.Drawing.Size(267, 39);
            this.InfoTelegrammBtn.TabIndex = 48;
            this.InfoTelegrammBtn.Tag = "ID136";
            this.InfoTelegrammBtn.Text = "Allgemeine Fahrzeuginformationen";
            this.InfoTelegrammBtn.UseVisualStyleBackColor = true;
            this.InfoTelegrammBtn.Click += new System.EventHandler(this.InfoTelegrammBtn_Click);
            // 
            // TerminalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1129, 722);
            this.Controls.Add(this.InfoTelegrammBtn);
            this.Controls.Add(this.ConnectTab);
            this.Controls.Add(this.ConnectBtn);
            this.Controls.Add(this.PalettenImg);
            this.Controls.Add(this.groupBox11);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.IconBox);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.DeleteViewBtn);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.ActionOKBtn);
            this.Controls.Add(this.BetriebsdatenBtn);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.PositionOKBtn);
            this.Controls.Add(this.myMainMenuStrip);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.SatusBtn);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "TerminalForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Tag = "";
            this.Text = "RENRIREN Navigation Truck Simulator 2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TerminalForm_FormClosed);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TerminalForm_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TerminalForm_MouseDoubleClick);
            myMainMenuStrip.ResumeLayout(false);
            myMainMenuStrip.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(goodBox)).EndInit();
            groupBox7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.badBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            groupBox8.ResumeLayout(false);
            groupBox8.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox10.ResumeLayout(false);
            groupBox10.PerformLayout();
            groupBox11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PalettenImg)).EndInit();
            ConnectTab.ResumeLayout(false);
            this.ComPage.ResumeLayout(false);
            this.ComPage.PerformLayout();
            this.CanPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
