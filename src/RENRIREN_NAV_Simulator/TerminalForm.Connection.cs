/*
 * Opens and closes the terminal's link over a serial port or a CAN net, and handles exit and the
 * options dialog. The connect button toggles the link of the selected tab and stores the kind used
 * in the settings, which exit saves. Both connect paths lock the setup controls, reset the
 * protocol state, send a status telegram, pause three seconds, and request operating data before
 * the two send timers run. When the XXL format is on, both paths also require Whc. Over CAN,
 * received SDO segments reach RecvSdoData and are queued in RecieveBufferCAN.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : System.Windows.Forms.Form
    {
        private void ExitBtn_Click(object sender, System.EventArgs e)
        {
            // Saving first keeps nConnection, as written by the connect button, for the next
            // start.
            Properties.Settings.Default.Save();
            Close();
        }

        private void ConnectBtn_Click(object sender, System.EventArgs e)
        {
            // The selected tab decides which path runs, not the current link. The CAN tab always
            // hands over to ConnectCanBtn_Click, which toggles that link.
            if (ConnectTab.SelectedTab == ComPage)
            {
                Properties.Settings.Default.nConnection = 0;
                // A click on an open serial link disconnects: timers stop, the port closes, and
                // the order state and flags are cleared so the next connect starts from scratch.
                if (ComConnected)
                {
                    ComConnected = false;
                    SendTimer.Enabled = false;
                    SendTimer300.Enabled = false;
                    ComPort.Close();
                    ConnectBtn.BackColor = Color.Red;
                    SendFBtn.Enabled = false;
                    SatusBtn.Enabled = false;
                    BetriebsdatenBtn.Enabled = false;
                    PositionOKBtn.Enabled = false;
                    ActionOKBtn.Enabled = false;
                    XxlFormatChk.Enabled = true;
                    CoFormatChk.Enabled = true;
                    PortComboBox.Enabled = true;
                    BaudComboBox.Enabled = true;
                    ComPage.Enabled = true;
                    CanPage.Enabled = true;
                    bProtokollAktiv = false;
                    goodBox.Visible = false;
                    badBox.Visible = false;
                    inText = "";
                    SollAuftrag = 0;
                    bSollwertOK = false;
                    bVlfMisMatch = false;
                    bPlatznummerierung = false;
                    bUebergabeplatz = false;
                    UpdateControlText();
                    return;
                }
                try
                {
                    // Without Whc, the XXL format cannot be tested: the user is told so, and
                    // lagerdatenToolStripMenuItem_Click runs instead of a connect.
                    if (Whc == null && XxlFormatChk.Checked)
                    {
                        string text = "Die Kommunikation (mit Telegramm 2.0x) kann nur getestet werden, wenn eine Lagerkonfiguration (vlf-Datei) in dieses Programm geladen wurde!";
                        string caption = "FEHLER - Bedienung des Programms";
                        // The German texts are used unless the language file loaded. GetTextFrom
                        // gives "" for an id missing from a loaded file.
                        if (SprachTexte.Ready)
                        {
                            caption = SprachTexte.GetTextFrom("ID234");
                            text = SprachTexte.GetTextFrom("ID233");
                        }
                        MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        lagerdatenToolStripMenuItem_Click(null, null);
                        return;
                    }
                    bool bDefaultWerte = false;
                    // With no port selected, SelectedIndex is -1 and the indexer throws. The catch
                    // below shows the message, and the link stays closed.
                    ComPort = new SerialPort((string)PortComboBox.Items[PortComboBox.SelectedIndex]);
                    // With no baud rate chosen, 9600 is used and the box is set to its third
                    // entry. A warning then says defaults were restored.
                    if (BaudComboBox.SelectedIndex != -1)
                    {
                        ComPort.BaudRate = int.Parse(BaudComboBox.Items[BaudComboBox.SelectedIndex].ToString());
                    }
                    else
                    {
                        ComPort.BaudRate = 9600;
                        BaudComboBox.SelectedIndex = 2;
                        bDefaultWerte = true;
                    }
                    if (bDefaultWerte)
                    {
                        string text = "Die Einstellung der Verbindungsdaten war falsch und wurde auf die Standardwerte zurückgesetzt!";
                        string caption = "FEHLER - Kommunikation";
                        if (SprachTexte.Ready)
                        {
                            caption = SprachTexte.GetTextFrom("ID202");
                            text = SprachTexte.GetTextFrom("ID206");
                        }
                        MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    // SerialPort waits indefinitely by default, so these 100 ms limits make
                    // blocked reads and writes fail with a TimeoutException.
                    ComPort.ReadTimeout = 100;
                    ComPort.WriteTimeout = 100;
                    ComPort.Open();
                    // ComConnected is set only after Open succeeds. A failing Open leaves it false
                    // and jumps to the catch.
                    ComConnected = true;
                    ConnectBtn.BackColor = Color.Green;
                    SendFBtn.Enabled = true;
                    SatusBtn.Enabled = true;
                    BetriebsdatenBtn.Enabled = true;
                    PositionOKBtn.Enabled = false;
                    ActionOKBtn.Enabled = false;
                    XxlFormatChk.Enabled = false;
                    CoFormatChk.Enabled = false;
                    PortComboBox.Enabled = false;
                    BaudComboBox.Enabled = false;
                    ComPage.Enabled = false;
                    CanPage.Enabled = false;
                    goodBox.Visible = false;
                    badBox.Visible = false;
                    inText = "";
                    bVlfMisMatch = false;
                    // Start-up order: state reset, first status telegram, first timer, a 3 s pause
                    // that blocks the calling thread, operating data request, then the second
                    // timer.
                    SetResetState();
                    SendStatustelegramm(true);
                    SendTimer.Enabled = true;
                    Thread.Sleep(3000);
                    BetriebsdatenBtn_Click(null, null);
                    SendTimer300.Enabled = true;
                    UpdateControlText();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ConnectBtn_Click :  " + ex.Message);
                }
                finally
                {
                    // Runs on every path, including the early return and failures.
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                // nConnection 1 records CAN as the last kind used.
                Properties.Settings.Default.nConnection = 1;
                ConnectCanBtn_Click(sender, e);
            }
        }

        /// <summary>
        /// Toggles the CAN link: it connects when gCanFkt is not connected and disconnects
        /// otherwise. Either way, a net named TestNet must exist in NetBox.
        /// </summary>
        private void ConnectCanBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (NetBox.Items.Contains("TestNet"))
                {
                    // Selecting TestNet makes it the net name passed to connect below.
                    NetBox.SelectedIndex = NetBox.Items.IndexOf("TestNet");
                }
                else
                {
                    string text = "Für den PEAK CAN-Dongle wurde noch kein -TestNet- eingerichtet!";
                    string hinweis = "Verbinden Sie den PEAK CAN-Dongle mit dem Computer, installieren Sie alle Komponenten und starten Sie das Programm neu.";
                    string caption = "FEHLER PEAK CAN-Dongle";
                    if (SprachTexte.Ready)
                    {
                        caption = SprachTexte.GetTextFrom("ID70");
                        text = SprachTexte.GetTextFrom("ID71");
                        hinweis = SprachTexte.GetTextFrom("ID72");
                    }
                    text = text + Environment.NewLine + hinweis;
                    MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                bProtokollAktiv = false;
                if (!gCanFkt.Connected)
                {
                    // CAN needs both the XXL format and Whc. Each missing condition shows its
                    // message and aborts before any connect attempt.
                    if (!XxlFormatChk.Checked)
                    {
                        string text = "Die CAN-Kommunikation kann nur mit dem Telegramm 2.0x verwendet werden.";
                        string caption = "FEHLER Protokoll";
                        if (SprachTexte.Ready)
                        {
                            caption = SprachTexte.GetTextFrom("ID74");
                            text = SprachTexte.GetTextFrom("ID73");
                        }
                        MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    if (Whc == null && XxlFormatChk.Checked)
                    {
                        string text = "Die Kommunikation (mit Telegramm 2.0x) kann nur getestet werden, wenn eine Lagerkonfiguration (vlf-Datei) in dieses Programm geladen wurde!";
                        string caption = "FEHLER - Bedienung des Programms";
                        if (SprachTexte.Ready)
                        {
                            caption = SprachTexte.GetTextFrom("ID234");
                            text = SprachTexte.GetTextFrom("ID233");
                        }
                        MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        lagerdatenToolStripMenuItem_Click(null, null);
                        return;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    gCanFkt.connect(NetBox.Text);
                    if (gCanFkt.Connected)
                    {
                        CanConnected = true;
                        // EtxStx stays cleared until the options dialog sets it again.
                        EtxStx = false;
                        NetBox.Enabled = false;
                        // The SDO server (SdoServerId) receives telegrams through RecvSdoData, and
                        // the client (SdoClientId) sends them. Both share gCanFkt.
                        SdoServer = new SdoFunction.SdoServer(SdoServerId, gCanFkt, new SdoFunction.ServerDataReceiveEventHandler(RecvSdoData));
                        SdoClient = new SdoFunction.SdoClient(SdoClientId, gCanFkt);
                        // Unlike the serial link, SendFBtn stays disabled, and CoFormatChk is
                        // unchecked and locked.
                        SendFBtn.Enabled = false;
                        SatusBtn.Enabled = true;
                        BetriebsdatenBtn.Enabled = true;
                        XxlFormatChk.Enabled = false;
                        CoFormatChk.Checked = false;
                        CoFormatChk.Enabled = false;
                        PortComboBox.Enabled = false;
                        BaudComboBox.Enabled = false;
                        bProtokollAktiv = false;
                        ConnectBtn.BackColor = Color.Green;
                        PositionOKBtn.Enabled = false;
                        ActionOKBtn.Enabled = false;
                        goodBox.Visible = false;
                        badBox.Visible = false;
                        inText = "";
                        bVlfMisMatch = false;
                        SetResetState();
                        // Same start-up sequence as the serial link, including the blocking 3 s
                        // pause. The tab pages are locked only afterwards.
                        SendStatustelegramm(true);
                        SendTimer.Enabled = true;
                        Thread.Sleep(3000);
                        BetriebsdatenBtn_Click(null, null);
                        SendTimer300.Enabled = true;
                        UpdateControlText();
                        ComPage.Enabled = false;
                        CanPage.Enabled = false;
                    }
                    else
                    {
                        // A failed connect creates no SDO objects and re-enables the controls for
                        // another attempt.
                        CanConnected = false;
                        ConnectBtn.BackColor = Color.Red;
                        SendFBtn.Enabled = false;
                        SatusBtn.Enabled = false;
                        BetriebsdatenBtn.Enabled = false;
                        XxlFormatChk.Enabled = true;
                        CoFormatChk.Enabled = true;
                        PortComboBox.Enabled = true;
                        BaudComboBox.Enabled = true;
                        bProtokollAktiv = false;
                        PositionOKBtn.Enabled = false;
                        ActionOKBtn.Enabled = false;
                        goodBox.Visible = false;
                        badBox.Visible = false;
                        ComPage.Enabled = true;
                        CanPage.Enabled = true;
                        NetBox.Enabled = true;
                    }
                }
                else
                {
                    // The send timers stop before the CAN net is released.
                    SendTimer.Enabled = false;
                    SendTimer300.Enabled = false;
                    CanConnected = false;
                    gCanFkt.disconnect();
                    // The SDO server and client of this connection stop listening, so the next
                    // connect's new pair is the only one that answers.
                    gCanFkt.CanDataRx = null;
                    ConnectBtn.BackColor = Color.Red;
                    SendFBtn.Enabled = false;
                    SatusBtn.Enabled = false;
                    BetriebsdatenBtn.Enabled = false;
                    XxlFormatChk.Enabled = true;
                    CoFormatChk.Enabled = true;
                    PortComboBox.Enabled = true;
                    BaudComboBox.Enabled = true;
                    bProtokollAktiv = false;
                    PositionOKBtn.Enabled = false;
                    ActionOKBtn.Enabled = false;
                    goodBox.Visible = false;
                    badBox.Visible = false;
                    ComPage.Enabled = true;
                    CanPage.Enabled = true;
                    NetBox.Enabled = true;
                }
                // Runs after connect, failed connect and disconnect. The early returns above skip
                // it.
                UpdateControlText();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// SDO server callback. A segmented write carries a telegram, which is decoded, logged as
        /// received, and added to RecieveBufferCAN after the buffer is resumed. A read request
        /// shows an error message, and other statuses are ignored.
        /// </summary>
        private void RecvSdoData(SdoFunction.SDOStatus status, object obj)
        {
            SdoFunction.SdoType sdo = (SdoFunction.SdoType)obj;
            switch (status)
            {
                case SdoFunction.SDOStatus.SDO_READ:
                    ShowFehlermeldung(202, 236, 0, 0, MessageBoxIcon.Exclamation);
                    break;
                case SdoFunction.SDOStatus.SDO_WRITE_SEG:
                    // Encoding.ASCII turns each byte above 127 into '?'.
                    string empfangen = Encoding.ASCII.GetString(sdo.buffer);
                    SetText(empfangen + "\n", false);
                    RecieveBufferCAN.Resume();
                    RecieveBufferCAN.AddRecievedData(empfangen);
                    break;
            }
        }

        private void beendenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The menu item shares the exit button's save-then-close path.
            ExitBtn_Click(sender, e);
        }

        private void optionenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The dialog gets the language texts and the current protocol flag.
                // bProtokollAktiv stays raised while the dialog is open.
                OptionenForm optionen = new OptionenForm(SprachTexte);
                optionen.bProtokoll = Protokoll;
                optionen.SetProtCheck(Protokoll);
                optionen.StartPosition = FormStartPosition.CenterParent;
                bProtokollAktiv = true;
                // Only OK copies the framing choice, the protocol flag and the protocol file.
                // Cancel keeps the current values.
                if (optionen.ShowDialog() == DialogResult.OK)
                {
                    optSTX = optionen.EtxStx;
                    EtxStx = optSTX;
                    Protokoll = optionen.bProtokoll;
                    ProtokollDatei = optionen.ProtokollDatei;
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                optionen.Dispose();
                bProtokollAktiv = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
