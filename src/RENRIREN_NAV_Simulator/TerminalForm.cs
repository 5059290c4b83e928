/*
 * Simulates a vehicle-side terminal that exchanges framed text telegrams with a host over a serial
 * port or a CAN network, and shows both directions of traffic in two text boxes. The constructor
 * checks the registry for CAN support, fills the port and network lists, loads language texts and
 * warehouse data, and sets defaults from Settings. Timers drive the exchange: ReadTimer_Tick polls
 * the serial port through GetCommData or drains queued CAN commands in WorkCANProtocoll, while
 * SendTimer_Tick and SendTimer_Tick300 send status and operating-data telegrams. The flag
 * bProtokollAktiv is shared by these paths so that a send and a receive cycle do not run at once,
 * and UpdateControlText recolours the target-position labels after each CAN command.
 */
namespace RENRIREN_NAV_Simulator
{
    #region using directives

    using System;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Threading;
    using System.Windows.Forms;

    using RENRIREN_NAV_Simulator.Properties;

    #endregion

    /// <summary>
    /// The main TerminalForm class
    /// </summary>
    public partial class TerminalForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Constants for CAN SDO transfer; SdoIndex is the object index that SendStatustelegramm
        /// writes the status telegram to.
        /// </summary>
        private const int SdoClientId = 0x75;
        private const int SdoServerId = 0x76;
        private const int SdoIndex = 0x5300;

        /// <summary>
        /// Shared serial port; every serial read and write in this form goes through it, and
        /// ComConnected tells whether it is in use.
        /// </summary>
        public static SerialPort ComPort;
        private bool ComConnected;
        private bool CanConnected;
        private byte[] InBuffer = new byte[256];
        /// <summary>
        /// Chooses how frame markers are sent and shown: when true, raw bytes 2 and 3 frame
        /// outgoing telegrams and received markers are displayed as &lt;STX&gt;, &lt;ETX&gt;,
        /// &lt;ACK&gt; and &lt;NAK&gt;; when false, literal &lt; and &gt; are sent. It is copied
        /// from optSTX at the end of the constructor.
        /// </summary>
        private bool EtxStx;
        private bool optSTX;
        /// <summary>
        /// When true, SetText also appends every displayed telegram to the file named by
        /// ProtokollDatei.
        /// </summary>
        private bool Protokoll;
        private string ProtokollDatei;
        private InfoBox Info;
        private SpracheXml SprachTexte;
        private WhcKonfig Whc;
        private LagerGrafik GrafikForm;

        /// <summary>
        /// True once a received drive order has set a valid target position; UpdateControlText then
        /// colours the position labels and enables PositionOKBtn and ActionOKBtn.
        /// </summary>
        private bool bSollwertOK;
        /// <summary>
        /// Numeric parts of the target position set by a received drive order; SollAuftrag picks
        /// the order text shown in UpdateControlText.
        /// </summary>
        private int SollBereich;
        private int SollZeile;
        private int SollSaeule;
        private int SollFach;
        private int SollEbene;
        private int SollAuftrag;
        private int SollCO_1;
        private int SollCO_2;
        private int SollCO_3;

        /// <summary>
        /// Accumulates serial input between timer ticks; RecieveBufferCAN holds the parsed commands
        /// that WorkCANProtocoll reads.
        /// </summary>
        private CommReadData RecieveBuffer;
        private CanReadData RecieveBufferCAN;
        /// <summary>
        /// Busy flag set while a telegram is being sent or a command batch processed; the timer
        /// handlers test it so that only one exchange runs at a time.
        /// </summary>
        private bool bProtokollAktiv;
        /// <summary>
        /// Set by the constructor when the registry service key for the USB CAN adapter exists; the
        /// CAN objects and the CAN tab are only set up when it is true.
        /// </summary>
        private bool bPEAKfound;
        /// <summary>
        /// Last text read by GetCommData, reset to empty at the start of each read.
        /// </summary>
        private string inText;
        private bool bVlfMisMatch;
        /// <summary>
        /// When true, UpdateControlText skips the column comparison and, in XXL format, disables
        /// the column box.
        /// </summary>
        private bool bPlatznummerierung;
        private bool bUebergabeplatz;
        private bool bUebergabeSelected;
        private int nAnzUebergabeplaetze;
        /// <summary>
        /// Set after a status request arrives over CAN so that the next SendTimer_Tick skips its
        /// own status telegram.
        /// </summary>
        private bool bRequestSendBetrieb;

        private System.Collections.ArrayList strPlatz;
        private System.Collections.ArrayList strEbene;
        private System.Collections.ArrayList chkList;
        /// <summary>
        /// Target position text, initialised with a question mark in each of its five fields.
        /// </summary>
        private String csSollPosition;
        private bool bErrorMsgActive;

        /// <summary>
        /// CAN function object, obtained only when the driver is found; SdoClient is used by
        /// SendStatustelegramm to write status telegrams.
        /// </summary>
        private CanApi2Function.CanFkt gCanFkt;
        private SdoFunction.SdoServer SdoServer;
        private SdoFunction.SdoClient SdoClient;

        private int nBetriebsStd;
        private int nBetriebsStd_I;
        private string csBetriebsStd;
        private int nWartungsInterval;
        private int nStdBisWartung;
        private int nLadeZustand;
        private string csFzgNummer;
        private int ntempFahrmotor;
        private int ntempPumpenmotor;

        private System.Collections.ArrayList AutoTeleList = new System.Collections.ArrayList();

        private System.ComponentModel.IContainer components;
        private MenuStrip myMainMenuStrip;
        private ToolStripMenuItem optionenToolStripMenuItem;
        private ToolStripMenuItem beendenToolStripMenuItem;
        private RichTextBox InBox;
        private System.Windows.Forms.Timer ReadTimer;
        private System.Windows.Forms.Timer SendTimer;
        private System.Windows.Forms.Timer SendTimer300;
        private RichTextBox OutBox;
        private ComboBox BereichBox;
        private Label BereichLab;
        private ComboBox ZeileBox;
        private Label ZeileLab;
        private ComboBox SaeuleBox;
        private Label SaeuleLab;
        private ComboBox PlatzBox;
        private Label FachLabel;
        private ComboBox EbeneBox;
        private Label EbeneLab;
        private ToolStripMenuItem lagerdatenToolStripMenuItem;
        private OpenFileDialog LagerFileDialog;
        private GroupBox groupBox2;
        private TextBox SendText;
        private Button SendFBtn;
        private Button PositionOKBtn;
        private Button SatusBtn;
        private Button DeleteViewBtn;
        private ToolStripMenuItem infoToolStripMenuItem;
        private ToolStripMenuItem spracheToolStripMenuItem;
        private ToolStripMenuItem deutschToolStripMenuItem;
        private ToolStripMenuItem englischToolStripMenuItem;
        private ToolStripMenuItem spanischToolStripMenuItem;
        private ToolStripMenuItem franzoesischToolStripMenuItem;
        public ToolTip InfoTip;
        private CheckBox XxlFormatChk;
        private ToolStripMenuItem graphikToolStripMenuItem;
        public Button ActionOKBtn;
        private ContextMenuStrip contextMenuStrip1;
        private Button BetriebsdatenBtn;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        private PictureBox goodBox;
        private GroupBox groupBox7;
        private PictureBox badBox;
        private PictureBox pictureBox1;
        private GroupBox groupBox8;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Label labelSEbene;
        private Label labelSPlatz;
        private Label labelSSaule;
        private Label labelSZeile;
        private Label labelSBereich;
        private TextBox textSollEbene;
        private TextBox textSollPlatz;
        private TextBox textSollSaule;
        private TextBox textSollZeile;
        private TextBox textSollBereich;
        private GroupBox groupBox10;
        private Label AuftragText;
        private CheckBox CoFormatChk;
        private GroupBox groupBox11;
        private ColorComboBox FehlerComboBox;
        private PictureBox IconBox;
        private PictureBox PalettenImg;
        private ComboBox PortComboBox;
        private Label label1;
        private ColorComboBox BaudComboBox;
        private Button ConnectBtn;
        private TabControl ConnectTab;
        private TabPage ComPage;
        private TabPage CanPage;
        private ComboBox NetBox;
        private Button InfoTelegrammBtn;

        /// <summary>
        /// Contructor to build all the MainForms elements
        /// </summary>
        public TerminalForm()
        {
            Microsoft.Win32.RegistryKey localMachine;
            Microsoft.Win32.RegistryKey pcanUsbKey;
            string[] canNets;
            int i;

            InitializeComponent();

            // SessionSwitchEventHandler for locking the machine 
            Microsoft.Win32.SessionSwitchEventHandler sw = delegate(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
            {
                // On logoff the form exits through ExitBtn_Click; on workstation lock an open
                // serial or CAN link is closed by calling ConnectBtn_Click, which is only called
                // here while a link is up.
                switch (e.Reason)
                {
                    case Microsoft.Win32.SessionSwitchReason.SessionLogoff:
                        ExitBtn_Click(null, null);
                        break;
                    case Microsoft.Win32.SessionSwitchReason.SessionLock:
                        if (ComConnected || CanConnected)
                            ConnectBtn_Click(null, null);
                        break;
                    default:
                        break;
                }
            };
            // Subscribing to the static SystemEvents.SessionSwitch event keeps this form
            // referenced by the system event list while the handler is attached.
            Microsoft.Win32.SystemEvents.SessionSwitch += sw;
            ComConnected = false;
            CanConnected = false;

            // The registry view is chosen from the operating system's bitness so that a 32-bit
            // process on a 64-bit system reads the 64-bit view instead of the redirected one.
            if (Environment.Is64BitOperatingSystem)
            {
                localMachine = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            }
            else
            {
                localMachine = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
            }
            // Only the existence of this service key is tested; a missing key means CAN stays
            // unavailable and only the serial tab can be used.
            pcanUsbKey = localMachine.OpenSubKey(@"System\CurrentControlSet\Services\PCAN_USB");
            if (pcanUsbKey == null)
            {
                bPEAKfound = false;
            }
            else
            {
                bPEAKfound = true;
            }
            if (bPEAKfound)
            {
                gCanFkt = CanApi2Function.CanFkt.getInstance(Text);
                canNets = gCanFkt.getCanNets();

                // Entries from index 1 up to one below the array's upper bound are examined and
                // null slots are left out; with an upper bound of 5, indexes 1 to 4 are checked.
                for (i = 1; i < canNets.GetUpperBound(0); i++)
                {
                    if (canNets[i] != null)
                    {
                        NetBox.Items.Add(canNets[i]);
                    }
                }
                if (NetBox.Items.Count > 0)
                {
                    // A network named TestNet is preselected when present, otherwise the first
                    // listed network.
                    if (NetBox.Items.Contains("TestNet"))
                    {
                        NetBox.SelectedIndex = NetBox.Items.IndexOf("TestNet");
                    }
                    else
                        NetBox.SelectedIndex = 0;
                }
                // The CAN command queue exists only when the driver was found; WorkCANProtocoll
                // reads it and runs only while CanConnected is true.
                RecieveBufferCAN = new CanReadData();
            }
            RecieveBuffer = new CommReadData();
            SprachTexte = new SpracheXml(@"language/lang_simul.xml");
            SprachTexte.SetLanguage(Settings.Default.Sprache);
            // Without language texts the language menu is disabled, and UpdateControlText then
            // changes no texts, colours or enabled states because it does nothing unless
            // SprachTexte.Ready is true.
            if (!SprachTexte.Ready)
            {
                spracheToolStripMenuItem.Enabled = false;
            }

            // standard parameters for protocoll
            optSTX = Settings.Default.EtxStx;
            Protokoll = false;
            ProtokollDatei = Settings.Default.ProtokollPath;
            // An empty ProtokollPath setting falls back to a fixed log file on drive C.
            if (ProtokollDatei.Length < 1)
            {
                ProtokollDatei = @"c:\TruckProt.txt";
            }
            bProtokollAktiv = false;

            goodBox.Visible = false;
            badBox.Visible = false;
            inText = "";
            bVlfMisMatch = false;

            bRequestSendBetrieb = false;

            nAnzUebergabeplaetze = 0;

            // test code
            nBetriebsStd = 5432;
            nBetriebsStd_I = 54321;
            csBetriebsStd = "5432,1";
            nWartungsInterval = 10000;
            nStdBisWartung = 9876;
            nLadeZustand = 89;
            csFzgNummer = "615231V01234";
            ntempFahrmotor = 35;
            ntempPumpenmotor = 43;
            nLadeZustand = 89;
            csSollPosition = ";?;?;?;?;?;";
            strPlatz = new System.Collections.ArrayList();
            strEbene = new System.Collections.ArrayList();
            string[] ports = SerialPort.GetPortNames();

            bErrorMsgActive = false;
            //check if there are Com-Ports available
            foreach (string port in ports)
            {
                PortComboBox.Items.Add(port);
            }
            //at least one Com-Ports => Connect-Btn may be used
            if (PortComboBox.Items.Count > 0)
            {
                PortComboBox.SelectedIndex = 0;
            }
            else
            {
                //no Com-Ports => Connect- and Send-Btn will be disabled
                ConnectBtn.Enabled = false;
                SendFBtn.Enabled = false;
            }
            // Index 2 is the default baud rate; ColorComboBox_DrawItem paints the list red and
            // UpdateConnectText colours label1 red whenever another rate is selected.
            BaudComboBox.SelectedIndex = 2;
            BaudComboBox.DefaultIndex = 2;
            // Error selection 0 means no simulated error; UpdateControlText turns groupBox11 red
            // for any other index.
            FehlerComboBox.SelectedIndex = 0;
            FehlerComboBox.DefaultIndex = 0;

            // The CAN tab is only preselected when the saved connection type is 1 and the CAN
            // driver was found; otherwise the serial tab is shown.
            if (Settings.Default.nConnection == 1 && bPEAKfound)
                ConnectTab.SelectedTab = CanPage;
            else
                ConnectTab.SelectedTab = ComPage;

            // Any exception during initial state, warehouse loading or text update is swallowed
            // here, so the form still opens with whatever was set up before the failure.
            try
            {
                // Resets the simulator state first, the same call used when a reset command
                // arrives over CAN.
                SetResetState();
                //the init-filename will be read from the settings
                if (File.Exists(Settings.Default.LagerPath))
                {
                    // Warehouse data from the saved path are kept only if Whc loaded without
                    // LagerError; otherwise Whc is cleared and LoadDefaultData supplies defaults.
                    // The area list is filled only when the symbol list holds entries.
                    LoadDefData(Settings.Default.LagerPath);
                    if ((Whc != null) && (!Whc.LagerError))
                    {
                        if (0 < Whc.SymbolList.Count) UpdateBereichBox();
                    }
                    else
                    {
                        Whc = null;
                        LoadDefaultData();
                    }
                }
                else
                {
                    Whc = null;
                    LoadDefaultData();
                }
                SetMyToolTips();
                // The saved XXL setting is only honoured with valid warehouse data; with Whc null
                // or in error the XXL box is forced off.
                XxlFormatChk.Checked = Settings.Default.bXXL;
                if (Whc != null)
                {
                    if (Whc.LagerError)
                    {
                        XxlFormatChk.Checked = false;
                    }
                }
                else
                {
                    XxlFormatChk.Checked = false;
                }

                // Copying optSTX here makes the framing choice take effect before the first
                // telegram is sent or shown.
                EtxStx = optSTX;
                CoFormatChk.Checked = Settings.Default.bCO;
                UpdateControlText();
            }
            catch
            { }
        }

        /// <summary>
        /// Owner-draw handler for colour combo boxes: every item is drawn red while the selection
        /// differs from DefaultIndex, black otherwise. An e.Index of -1 (no item) makes the Items
        /// lookup throw inside the try, so nothing is drawn for that call.
        /// </summary>
        private void ColorComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // draw the default background
            try
            {
                e.DrawBackground();

                // get the text of the itemd to be drawn
                string itemText = ((ColorComboBox)sender).Items[e.Index].ToString();

                // determine the forecolor based   
                Brush myBrush;
                if (((ColorComboBox)sender).SelectedIndex != ((ColorComboBox)sender).DefaultIndex)
                {
                    myBrush = Brushes.Red;
                }
                else
                {
                    myBrush = Brushes.Black;
                }
                //Set the forecolor of the combobox item     
                e.Graphics.DrawString(itemText, ((ColorComboBox)sender).Font, myBrush, e.Bounds.X, e.Bounds.Y);
            }
            catch 
            { }
        }

        /// <summary>
        /// Walks a control collection recursively and replaces the text of each control whose Tag
        /// string contains "ID" with the matching language text. The main menu strip is handled
        /// specially: its tagged top-level items are renamed together with their direct drop-down
        /// items, one level deep. The form's own title is updated on each call, including the
        /// recursive ones.
        /// </summary>
        private void SetControlColText(Control.ControlCollection cntrl)
        {
            System.Windows.Forms.ToolStripItemCollection ddi;

            if (this.Tag != null)
            {
                string cmp = (string)this.Tag;
                if (cmp.Contains("ID"))
                {
                    this.Text = SprachTexte.GetTextFrom(cmp);
                }
            }
            for (int i = 0; i < cntrl.Count; i++)
            {
                Control thisControl = cntrl[i];
                if (thisControl.Equals(myMainMenuStrip))
                {
                    MenuStrip ms;
                    ms = (MenuStrip)cntrl[i];
                    for (int j = 0; j < ms.Items.Count; j++)
                    {
                        if (ms.Items[j].Tag != null)
                        {
                            string cmp = (string)ms.Items[j].Tag;
                            if (cmp.Contains("ID"))
                            {
                                ms.Items[j].Text = SprachTexte.GetTextFrom(cmp);
                            }
                            System.Windows.Forms.ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)ms.Items[j];
                            if (null != tsmi)
                            {
                                ddi = tsmi.DropDownItems;
                                for (int k = 0; k < ddi.Count; k++)
                                {
                                    if (ddi[k].Tag != null)
                                    {
                                        cmp = (string)ddi[k].Tag;
                                        if (cmp.Contains("ID"))
                                        {
                                            ddi[k].Text = SprachTexte.GetTextFrom(cmp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (cntrl[i].Tag != null)
                {
                    string cmp = (string)cntrl[i].Tag;
                    if (cmp.Contains("ID"))
                    {
                        cntrl[i].Text = SprachTexte.GetTextFrom(cmp);
                    }
                }
                if (0 < cntrl[i].Controls.Count)
                {
                    //find all controls recursiv
                    this.SetControlColText(cntrl[i].Controls);
                }
            }
        }

        /// <summary>
        /// Applies language texts and recomputes all state-dependent colours and enabled states; it
        /// runs after each processed CAN command. The target labels are checked in a cascade from
        /// area to level: a label is red when its target value is not in its combo box, black when
        /// present but not selected, green when selected, and the next level is only checked once
        /// the previous one is green. For example, with target area "A" selected but target row "3"
        /// missing from ZeileBox, area is green, row red, and column, place and level stay black.
        /// </summary>
        private void UpdateControlText()
        {
            int x;
            try
            {
                if (SprachTexte.Ready)
                {
                    String[] cmp = { "ID16", "ID17" };
                    byte iCmp;

                    this.SetControlColText(this.Controls);

                    // Converting the connection state to 0 or 1 picks ID16 while no link is open
                    // and ID17 while one is.
                    iCmp = Convert.ToByte(ComConnected || CanConnected);
                    ConnectBtn.Text = SprachTexte.GetTextFrom(cmp[iCmp]);
                    LagerFileDialog.Filter = SprachTexte.GetTextFrom("ID39");

                    if (ComConnected || CanConnected)
                    {
                        if (bSollwertOK)
                        {
                            // Order types 0, 1 and 2 select texts ID32 to ID34; any other value
                            // shows dashes.
                            if (SollAuftrag == 0)
                            {
                                AuftragText.Text = SprachTexte.GetTextFrom("ID32");
                            }
                            else
                            {
                                if (SollAuftrag == 1)
                                {
                                    AuftragText.Text = SprachTexte.GetTextFrom("ID33");
                                }
                                else
                                {
                                    if (SollAuftrag == 2)
                                    {
                                        AuftragText.Text = SprachTexte.GetTextFrom("ID34");
                                    }
                                    else
                                    {
                                        AuftragText.Text = " - - -";
                                    }
                                }
                            }
                            // Lower labels start black so that levels the cascade never reaches
                            // keep a neutral colour.
                            ZeileLab.ForeColor = Color.Black;
                            SaeuleLab.ForeColor = Color.Black;
                            FachLabel.ForeColor = Color.Black;
                            EbeneLab.ForeColor = Color.Black;

                            x = BereichBox.FindStringExact(textSollBereich.Text);
                            if(-1==x)
                            {
                                BereichLab.ForeColor = Color.Red;
                            }
                            else
                            {
                                BereichLab.ForeColor = Color.Black;
                                if (BereichBox.Text == textSollBereich.Text)
                                {
                                    BereichLab.ForeColor = Color.Green;

                                    x = ZeileBox.FindStringExact(textSollZeile.Text);
                                    if (-1 == x)
                                    {
                                        ZeileLab.ForeColor = Color.Red;
                                    }
                                    else
                                    {
                                        ZeileLab.ForeColor = Color.Black;
                                        if (ZeileBox.Text == textSollZeile.Text)
                                        {
                                            ZeileLab.ForeColor = Color.Green;

                                            x = SaeuleBox.FindStringExact(textSollSaule.Text);
                                            if (-1 == x)
                                            {
                                                SaeuleLab.ForeColor = Color.Red;
                                            }
                                            else
                                            {
                                                SaeuleLab.ForeColor = Color.Black;
                                                // With place numbering the column is not compared,
                                                // so the place and level checks run even if another
                                                // column is selected.
                                                if (bPlatznummerierung || (SaeuleBox.Text == textSollSaule.Text))
                                                {
                                                    SaeuleLab.ForeColor = Color.Green;

                                                    x = PlatzBox.FindStringExact(textSollPlatz.Text);
                                                    if (-1 == x)
                                                    {
                                                        FachLabel.ForeColor = Color.Red;
                                                    }
                                                    else
                                                    {
                                                        // When the place exists but is not selected,
                                                        // FachLabel keeps the black set at the start of the
                                                        // cascade.
                                                        if (PlatzBox.Text == textSollPlatz.Text)
                                                        {
                                                            FachLabel.ForeColor = Color.Green;

                                                            x = EbeneBox.FindStringExact(textSollEbene.Text);
                                                            if (-1 == x)
                                                            {
                                                                EbeneLab.ForeColor = Color.Red;
                                                            }
                                                            else
                                                            {
                                                                EbeneLab.ForeColor = Color.Black;
                                                            }
                                                            // The green test for the level runs after the
                                                            // red/black test, so a selected matching level ends
                                                            // green.
                                                            if (EbeneBox.Text == textSollEbene.Text)
                                                            {
                                                                EbeneLab.ForeColor = Color.Green;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            BereichLab.ForeColor = Color.Black;
                            ZeileLab.ForeColor = Color.Black;
                            SaeuleLab.ForeColor = Color.Black;
                            FachLabel.ForeColor = Color.Black;
                            EbeneLab.ForeColor = Color.Black;
                        }
                    }
                    else
                    {
                        BereichLab.ForeColor = Color.Black;
                        ZeileLab.ForeColor = Color.Black;
                        SaeuleLab.ForeColor = Color.Black;
                        FachLabel.ForeColor = Color.Black;
                        EbeneLab.ForeColor = Color.Black;
                    }


                    if (FehlerComboBox.SelectedIndex == 0)
                    {
                        groupBox11.ForeColor = Color.Black;
                    }
                    else
                    {
                        groupBox11.ForeColor = Color.Red;
                    }

                    // In XXL format with place numbering the column box is disabled, matching the
                    // cascade above, which skips the column check in that mode.
                    if (XxlFormatChk.Checked)
                    {
                        if (bPlatznummerierung)
                        {
                            SaeuleBox.Enabled = false;
                        }
                        else
                        {
                            SaeuleBox.Enabled = true;
                        }
                    }
                    else
                    {
                        SaeuleBox.Enabled = true;
                    }


                    if (bSollwertOK)
                    {
                        PositionOKBtn.Enabled = true;
                        ActionOKBtn.Enabled = true;
                    }
                    else
                    {
                        PositionOKBtn.Enabled = false;
                        ActionOKBtn.Enabled = false;
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("UpdateCotrollTest() :" + ex.Message);
            }
        }

        /// <summary>
        /// Colours label1 red whenever a baud rate other than the default at index 2 is selected.
        /// </summary>
        private void UpdateConnectText()
        {
            if (BaudComboBox.SelectedIndex == 2)
            {
                label1.ForeColor = Color.Black;
            }
            else
            {
                label1.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Delegate used by SetText to re-enter itself on the UI thread.
        /// </summary>
        private delegate void SetTextCallback(string text, bool trans);

        /// <summary>
        /// Method to set Text in the InBox
        /// </summary>
        /// <param name="text"> String which will be written in to the control </param>
        public void SetText(string text, bool trans)
        {
            try
            {
                // Calls from another thread are marshalled to the UI thread with Invoke and
                // handled there; text that is null or starts with a NUL character is ignored.
                if (this.InBox.InvokeRequired)
                {
                    SetTextCallback d = new SetTextCallback(SetText);
                    this.Invoke(d, new object[] { text, trans });
                }
                else if ((text != null) && (text[0] != 0))
                {

                    DateTime dt = DateTime.Now;

                    int p;
                    byte ch;
                    string s1;

                    s1 = text;

                    // Sent telegrams (trans true) go to OutBox on their own line; received text
                    // goes to InBox.
                    if (trans)
                    {
                        OutBox.AppendText(text + Environment.NewLine);
                        OutBox.SelectionStart = OutBox.Text.Length;
                        OutBox.ScrollToCaret();
                    }
                    else
                    {
                        if (EtxStx)
                        {
                            // Each start marker is first widened to "<STX" without its closing
                            // bracket, so the following replacement of ">" by "<ETX>" does not hit
                            // it; the last step closes it as "<STX>". For example "<12AB>" becomes
                            // "<STX12AB>", then "<STX12AB<ETX>", then "<STX>12AB<ETX>".
                            s1 = text.Replace("<", "<STX");
                            s1 = s1.Replace(">", "<ETX>");
                            s1 = s1.Replace("!", "<ACK>");
                            s1 = s1.Replace("?", "<NAK>");
                            s1 = s1.Replace("<STX", "<STX>");
                        }

                        // Text without an end marker is appended to InBox as it is.
                        if (!text.Contains(">"))
                        {
                            InBox.Text += s1;
                        }
                        else
                        {
                            // Input from GetCommData ends with a NUL character, which is cut off
                            // here; a line break is added when that NUL directly follows the last
                            // ">", so each complete telegram ends its own line.
                            p = s1.LastIndexOf('>');
                            if (p < s1.Length)
                            {
                                ch = (byte)s1[p + 1];
                                if (0 == ch)
                                {
                                    InBox.Text += (s1.Substring(0, s1.Length - 1) + Environment.NewLine);
                                }
                                else
                                {
                                    InBox.Text += s1.Substring(0, s1.Length - 1);
                                }
                            }
                            else
                            {
                                InBox.Text += s1.Substring(0, s1.Length - 1);
                            }
                        }

                        // Moving the caret to the end and scrolling keeps the newest text in view.
                        InBox.SelectionStart = InBox.Text.Length;
                        InBox.ScrollToCaret();
                        // The displayed form, with expanded markers, is what gets logged below.
                        text = s1;

                    }
                    if (Protokoll)
                    {
                        int pos;
                        int loi;
                        FileStream sf;
                        StreamWriter sw;

                        // pos is the start of the file name after the last backslash; the log is
                        // written only when that name is longer than four characters. For
                        // "c:\TruckProt.txt", pos is 3 and the name length 13, so logging
                        // proceeds.
                        pos = ProtokollDatei.LastIndexOf('\\') + 1;
                        if (pos < 0)
                        {
                            pos = 0;
                        }
                        loi = ProtokollDatei.Length - pos;
                        if(4 < loi)
                        {

                            // The file is opened for each line and positioned at its end, so
                            // entries are appended; closing the writer releases the file again.
                            sf = System.IO.File.Open(ProtokollDatei, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                            sf.Seek(0, SeekOrigin.End);

                            sw = new System.IO.StreamWriter(sf);
                            if (trans)
                            {
                                // "HH" is the 24-hour clock, so morning and afternoon times differ
                                // in the log.
                                sw.WriteLine(dt.ToString("HH:mm:ss.ff") + ":  Truck:    " + text);
                            }
                            else
                            {
                                sw.WriteLine(dt.ToString("HH:mm:ss.ff") + ":  Terminal:      " + text);
                            }
                            sw.Close();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads up to 255 waiting bytes from ComPort and returns them as text with control bytes
        /// replaced by markers: 2 becomes &lt;, 3 becomes &gt;, 6 becomes ! and 21 becomes ?. A NUL
        /// is written after each byte and kept at the end of the returned string, which SetText
        /// uses to detect a telegram ending in &gt;. Returns an empty string when nothing is
        /// waiting; on a read error it closes an open link, shows messages and returns null.
        /// </summary>
        private string GetCommData()
        {
            inText = "";
            try
            {
                byte[] readBuffer = new byte[256];
                string readValues;
                int byteCount;
                

                readValues = "";
                byteCount = ComPort.BytesToRead;
                // One byte of the 256-byte buffer is reserved for the terminating NUL, so at most
                // 255 bytes are taken per call; the rest wait for the next tick.
                if (byteCount > readBuffer.Length - 1)
                {
                    byteCount = readBuffer.Length - 1;
                }
                if (0 < byteCount)
                {
                    for (int i = 0; i < byteCount; i++)
                    {
                        readBuffer[i] = (byte)ComPort.ReadByte();
                        if (readBuffer[i]==2)
                        {
                            readBuffer[i] = System.Convert.ToByte('<');
                        }
                        else
                        {
                            if (readBuffer[i] == 3)
                            {
                                readBuffer[i] = System.Convert.ToByte('>');
                            }
                            else
                            {
                                if (readBuffer[i] == 6)
                                {
                                    readBuffer[i] = System.Convert.ToByte('!');
                                }
                                else
                                {
                                    if (readBuffer[i] == 21)
                                    {
                                        readBuffer[i] = System.Convert.ToByte('?');
                                    }
                                }
                            }
                        }
                        readBuffer[i+1] = 0;
                    }
                    readValues = System.Text.Encoding.ASCII.GetString(readBuffer);
                    // The substring includes the NUL after the last byte: 4 bytes read give a
                    // 5-character result.
                    inText = readValues.Substring(0, byteCount+1);
                }
                return inText;
            }
            catch (System.Exception ex)
            {
                if (ComConnected)
                {
                    ConnectBtn_Click(null, null);
                }
                MessageBox.Show(ex.Message);
                ShowFehlermeldung(202, 230, 0, 0, MessageBoxIcon.Exclamation);
                return null;
            }
        }
        /// <summary>
        /// Timer-driven receive loop. Over serial, while no exchange is active, newly read data are
        /// queued in RecieveBuffer and echoed; a tick with no new data (empty or null) instead
        /// processes the buffered telegrams through WorkProtocoll, showing the red indicator if
        /// that fails. Over CAN each tick drains the command queue.
        /// </summary>
        private void ReadTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (ComConnected)
                {
                    if (!bProtokollAktiv)
                    {
                        string comData;

                        comData = GetCommData();
                        if (comData != null)
                        {
                            if (0 < comData.Length)
                            {
                                RecieveBuffer.Resume();
                                RecieveBuffer.AddRecievedData(comData);
                                // Data are queued before they are echoed; the queued telegrams are
                                // handled on a later tick that reads nothing new.
                                SetText(comData, false);
                            }
                            else
                            {
                                if (!WorkProtocoll())
                                {
                                    goodBox.Visible = false;
                                    badBox.Visible = true;
                                    bProtokollAktiv = false;
                                }
                            }
                        }
                        else
                        {
                            if (!WorkProtocoll())
                            {
                                goodBox.Visible = false;
                                badBox.Visible = true;
                                bProtokollAktiv = false;
                            }
                        }
                    }
                }
                else
                {
                    if (CanConnected)
                    {
                        WorkCANProtocoll();
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("ReadTimer_Tick :  " + ex.Message);
            }
        }


        /// <summary>
        /// Periodic status telegram. One tick is skipped after a status request handled over CAN,
        /// and while another exchange is active the handler waits one second on the UI thread and
        /// skips the tick if the flag is still set.
        /// </summary>
        private void SendTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (ComConnected || CanConnected)
                {
                    if (bRequestSendBetrieb)
                    {
                        bRequestSendBetrieb = false;
                    }
                    else
                    {
                        if (bProtokollAktiv)
                        {
                            Thread.Sleep(1000);
                        }
                        if (!bProtokollAktiv)
                        {
                            bProtokollAktiv = true;
                            if (SendStatustelegramm(false))
                            {
                                goodBox.Visible = true;
                                badBox.Visible = false;
                            }
                            else
                            {
                                goodBox.Visible = false;
                                badBox.Visible = true;
                            }
                            bProtokollAktiv = false;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("SendTimer_Tick :  " + ex.Message);
            }
        }
        /// <summary>
        /// Periodic operating-data send through BetriebsdatenBtn_Click, guarded by bProtokollAktiv
        /// the same way as SendTimer_Tick.
        /// </summary>
        private void SendTimer_Tick300(object sender, EventArgs e)
        {
            try
            {
                if (ComConnected || CanConnected)
                {
                    if (bProtokollAktiv)
                    {
                        Thread.Sleep(1000);
                    }
                    if (!bProtokollAktiv)
                    {
                        bProtokollAktiv = true;
                        BetriebsdatenBtn_Click(null, null);
                        bProtokollAktiv = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("SendTimer_Tick300 :  " + ex.Message);
            }
        }


        
        /// <summary>
        /// Builds a status telegram with CreateStatus and sends it over CAN or serial, echoing it
        /// to OutBox. bNeustart is passed through to CreateStatus unchanged. Returns false if no
        /// status text could be built, no link is open, or sending throws; in the last case an open
        /// link is closed first.
        /// </summary>
        private bool SendStatustelegramm(bool bNeustart)
        {
            bProtokollAktiv = true;
            try
            {
                string sendText = CreateStatus(bNeustart);
                if (null == sendText)
                {
                    ShowFehlermeldung(190, 228, 0, 0, MessageBoxIcon.Exclamation);
                    bProtokollAktiv = false;
                    return false;
                }
                // The length field is the status text length plus four, as at least two decimal
                // digits: a 20-character status gives "24", and a length of 100 or more gives
                // three digits.
                int sendLength = sendText.Length + 4;

                string sLength = String.Format("{0:D2}", sendLength);

                // Over CAN the length and text are written as one segmented SDO transfer to
                // SdoIndex, without frame markers, and the send is reported as successful.
                if (CanConnected)
                {
                    string data = sLength + sendText;
                    char[] ch = data.ToCharArray();
                    SdoClient.WriteSegment(SdoIndex, 0, ch);
                    SetText(data, true);
                    goodBox.Visible = true;
                    badBox.Visible = false;
                    bProtokollAktiv = false;
                    return true;
                }
                else
                {
                    if (ComConnected == true)
                    {
                        byte[] data_STX = { 2 };
                        byte[] data_ETX = { 3 };

                        // Over serial the frame is start marker, length, text, end marker; EtxStx
                        // selects bytes 2 and 3 or the characters < and >, and the echo uses the
                        // matching display form.
                        if (!EtxStx)
                        {
                            ComPort.Write("<");
                        }
                        else
                        {
                            ComPort.Write(data_STX, 0, 1);
                        }
                        ComPort.Write(sLength);
                        ComPort.Write(sendText);
                        if (!EtxStx)
                        {
                            ComPort.Write(">");
                        }
                        else
                        {
                            ComPort.Write(data_ETX, 0, 1);
                        }

                        if (!EtxStx)
                        {
                            SetText("<" + sLength + sendText + ">", true);
                        }
                        else
                        {
                            SetText("<STX>" + sLength + sendText + "<ETX>", true);
                        }
                        bProtokollAktiv = false;
                        return true;
                    }
                }
                bProtokollAktiv = false;
                return false;
            }
            catch (System.Exception ex)
            {
                if (ComConnected || CanConnected)
                {
                    ConnectBtn_Click(null, null);
                }
                MessageBox.Show("SendStatustelegramm :  " + ex.Message);
                ShowFehlermeldung(202, 231, 0, 0, MessageBoxIcon.Exclamation);
                bProtokollAktiv = false;
                return false;
            }
        }

        /// <summary>
        /// Processes every command queued in RecieveBufferCAN, replying through SendQuittierung and
        /// updating the green and red indicators after each one. Returns true after draining the
        /// queue; on an exception it shows the red indicator, closes an open CAN link and reports
        /// the error, returning false.
        /// </summary>
        private bool WorkCANProtocoll()
        {
            try
            {
                KommandoCAN kmdo = new KommandoCAN();
                bool Signal = false;
                bProtokollAktiv = true;
                while (0 < RecieveBufferCAN.AnzCmds())
                {
                    Signal = false;
                    kmdo = RecieveBufferCAN.GetNextCmd();
                    if (kmdo != null)
                    {
                        // A command flagged as faulty resets the simulator state and is answered
                        // negatively; for command 6 the received text goes back in the reply.
                        if (kmdo.bFehler)
                        {
                            // command caused an Error
                            SetResetState();
                            if (kmdo.Cmd != 6)
                            {
                                this.SendQuittierung(kmdo.Cmd, false, "");
                            }
                            else
                            {
                                this.SendQuittierung(6, false, kmdo.Text);
                            }
                            goodBox.Visible = false;
                            badBox.Visible = true;
                        }
                        else
                        {
                            switch (kmdo.Cmd)
                            {
                                // A new drive order closes an open graphics window and is parsed
                                // from the fourth character on. With a valid target the error
                                // selection returns to none; if parsing succeeds without a valid
                                // target, the positive reply is followed after 500 ms by a status
                                // telegram.
                                case 1: //soll-position
                                    if (GrafikForm != null)
                                    {
                                        GrafikForm.Close();
                                        GrafikForm = null;
                                    }
                                    if (ScanFahrauftrag(kmdo.Text.Substring(3)))
                                    {
                                        if (bSollwertOK)
                                        {
                                            FehlerComboBox.SelectedIndex = 0;
                                            Signal = SendQuittierung(1, true, "");
                                        }
                                        else
                                        {
                                            Signal = SendQuittierung(1, true, "");
                                            Thread.Sleep(500);
                                            SendStatustelegramm(false);
                                        }
                                    }
                                    else
                                    {
                                        Signal = SendQuittierung(1, false, "");
                                    }
                                    break;
                                case 2: //reset
                                    // Reset is answered positively only when SetResetState
                                    // succeeds, and only then is the graphics window closed.
                                    if (SetResetState())
                                    {
                                        if (GrafikForm != null)
                                        {
                                            GrafikForm.Close();
                                            GrafikForm = null;
                                        }
                                        Signal = SendQuittierung(2, true, "");
                                    }
                                    else
                                    {
                                        Signal = SendQuittierung(2, false, "");
                                    }
                                    break;
                                case 3: //SATUS
                                    // "S" is tested before "B", so text containing both triggers a
                                    // status send, after which bRequestSendBetrieb makes
                                    // SendTimer_Tick skip its next telegram. The outcome is then
                                    // taken from goodBox visibility, whatever the handlers set.
                                    if (kmdo.Text.Contains("S"))
                                    {
                                        SatusBtn_Click(null, null);
                                        bRequestSendBetrieb = true;
                                    }
                                    else
                                    {
                                        if (kmdo.Text.Contains("B"))
                                        {
                                            BetriebsdatenBtn_Click(null, null);
                                        }
                                        else
                                        {
                                            goodBox.Visible = false;
                                            badBox.Visible = true;
                                            Signal = SendQuittierung(3, false, "");
                                        }
                                    }
                                    Signal = goodBox.Visible;
                                    break;
                                case 4: //STATUS-Bit7 reset
                                    // Command 4 is accepted without any reply.
                                    Signal = true;
                                    break;
                                case 5: //ACK from CarrierLoaded
                                    // Command 5 is answered through SendQuittierung with the flag
                                    // false.
                                    Signal = SendQuittierung(5, false, "");
                                    break;
                                case 7: //INFO
                                    Signal = this.SendInfoTelegramm(kmdo.Text);
                                    break;
                                // Unknown command numbers, including 6 without the error flag,
                                // mark the command as failed without a reply.
                                default:
                                    Signal = false;
                                    break;
                            }
                        }
                        // Colours are refreshed after each command so the panel tracks the new
                        // target at once.
                        this.UpdateControlText();
                        if (Signal)
                        {
                            goodBox.Visible = true;
                            badBox.Visible = false;
                        }
                        else
                        {
                            goodBox.Visible = false;
                            badBox.Visible = true;
                        }
                    }
                }

                // The busy flag is cleared only after the whole queue is handled, so timer sends
                // wait for the batch.
                bProtokollAktiv = false;
                return true;
            }
            catch
            {
                goodBox.Visible = false;
                badBox.Visible = true;
                if(gCanFkt.Connected)
                {
                    ConnectBtn_Click(null, null);
                }
                ShowFehlermeldung(202, 236, 0, 0, MessageBoxIcon.Exclamation);

                return false;
            }
        }

    }
}
