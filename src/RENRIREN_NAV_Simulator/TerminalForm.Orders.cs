/*
 * Turns a target-position order string into the on-screen target fields and the SollAuftrag and
 * SollCO values, and sends acknowledgement telegrams back over a serial port or a CAN SDO client.
 * ScanFahrauftrag reads either a semicolon-separated seven-field format or a fixed-width format,
 * chosen by XxlFormatChk. Any failure in it ends in SetResetState, which clears the target fields
 * and bSollwertOK. SendQuittierung builds a "07q" telegram and frames it for whichever connection
 * flag is set, while bProtokollAktiv marks protocol or dialog activity. The remaining handlers
 * save the CO-format setting, grey out and block disabled tabs, show power status and edit vehicle
 * info values through a dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : Form
    {
        /// <summary>
        /// Returns false on null input, on a bad format or on any exception, and resets the target
        /// in each of those cases. In the XXL branch it still returns true when the position check
        /// rejects the target, so callers must read bSollwertOK to know whether the target was
        /// accepted.
        /// </summary>
        bool ScanFahrauftrag(string csFahrauftrag)
        {
            try
            {
                if (csFahrauftrag == null)
                {
                    SetResetState();
                    return false;
                }
                
                // Cleared first so that an early return or an exception from a later conversion
                // never leaves a stale accepted target behind.
                bSollwertOK = false;
                string csValue = "";
                int value = 0;

                if (XxlFormatChk.Checked == true)
                {
                    // Exactly seven fields are required: order type, Bereich, Zeile, Säule, Platz,
                    // Ebene and a CO field; a missing or extra separator rejects the whole string.
                    string[] values = csFahrauftrag.Split(';');
                    if (values.Length != 7)
                    {
                        SetResetState();
                        return false;
                    }

                    // The order letter maps B to 0, H to 1 and K to 2; any other letter, including
                    // a lower-case one, rejects the string.
                    if (values[0] == "B")
                    {
                        SollAuftrag = 0;
                    }
                    else if (values[0] == "H")
                    {
                        SollAuftrag = 1;
                    }
                    else if (values[0] == "K")
                    {
                        SollAuftrag = 2;
                    }
                    else
                    {
                        SetResetState();
                        return false;
                    }

                    // The fields are copied as raw text here, unlike the fixed-width branch, which
                    // parses each one to an integer and so turns "03" into "3".
                    this.textSollBereich.Text = values[1];
                    this.textSollZeile.Text = values[2];
                    this.textSollSaule.Text = values[3];
                    this.textSollPlatz.Text = values[4];
                    this.textSollEbene.Text = values[5];
                    if (CoFormatChk.Checked == true)
                    {
                        // The CO field needs at least six characters. The first two are skipped,
                        // so "xx1234" gives SollCO_1 = 12, SollCO_2 = 3 and SollCO_3 = 4.
                        // Non-digit characters make Convert.ToInt32 throw, and the outer catch
                        // then resets.
                        if (values[6].Length < 6)
                        {
                            SetResetState();
                            ShowFehlermeldung(190, 229, 0, 0, MessageBoxIcon.Warning);
                            return false;
                        }
                        csValue = values[6].Substring(2, 2);
                        SollCO_1 = System.Convert.ToInt32(csValue);
                        csValue = values[6].Substring(4, 1);
                        SollCO_2 = System.Convert.ToInt32(csValue);
                        csValue = values[6].Substring(5, 1);
                        SollCO_3 = System.Convert.ToInt32(csValue);
                    }

                    // The first argument is true only when the Säule field contains no '*'
                    // placeholder; the rest of the validation runs only if CreateSollString
                    // accepts the values.
                    bSollwertOK = CreateSollString(!values[3].Contains("*"), values[1], values[2], values[3], values[4], values[5]);
                    if (bSollwertOK == true)
                    {
                        // CheckPositionOK returns 0 when the position is accepted. Codes 1 to 5
                        // colour the Bereich-to-Ebene labels: fields before the failing level turn
                        // green and the rest turn red. For example, 3 leaves Bereich and Zeile
                        // green and Säule, Platz and Ebene red. Code 5 selects error entry 4 and
                        // codes 1 to 4 select entry 2. Code -1 and any other value reject the
                        // target without colouring.
                        int nRes = CheckPositionOK();
                        switch (nRes)
                        {
                            case -1:
                                bSollwertOK = false;
                                break;
                            case 0:
                                bSollwertOK = true;
                                break;
                            case 1:
                                bSollwertOK = false;
                                labelSBereich.ForeColor = Color.Red;
                                labelSZeile.ForeColor = Color.Red;
                                labelSSaule.ForeColor = Color.Red;
                                labelSPlatz.ForeColor = Color.Red;
                                labelSEbene.ForeColor = Color.Red;
                                // Changing SelectedIndex raises
                                // FehlerComboBox_SelectedIndexChanged, which rebuilds the status
                                // and turns groupBox11 red.
                                FehlerComboBox.SelectedIndex = 2;
                                break;
                            case 2:
                                bSollwertOK = false;
                                labelSBereich.ForeColor = Color.Green;
                                labelSZeile.ForeColor = Color.Red;
                                labelSSaule.ForeColor = Color.Red;
                                labelSPlatz.ForeColor = Color.Red;
                                labelSEbene.ForeColor = Color.Red;
                                FehlerComboBox.SelectedIndex = 2;
                                break;
                            case 3:
                                bSollwertOK = false;
                                labelSBereich.ForeColor = Color.Green;
                                labelSZeile.ForeColor = Color.Green;
                                labelSSaule.ForeColor = Color.Red;
                                labelSPlatz.ForeColor = Color.Red;
                                labelSEbene.ForeColor = Color.Red;
                                FehlerComboBox.SelectedIndex = 2;
                                break;
                            case 4:
                                bSollwertOK = false;
                                labelSBereich.ForeColor = Color.Green;
                                labelSZeile.ForeColor = Color.Green;
                                labelSSaule.ForeColor = Color.Green;
                                labelSPlatz.ForeColor = Color.Red;
                                labelSEbene.ForeColor = Color.Red;
                                FehlerComboBox.SelectedIndex = 2;
                                break;
                            case 5:
                                bSollwertOK = false;
                                labelSBereich.ForeColor = Color.Green;
                                labelSZeile.ForeColor = Color.Green;
                                labelSSaule.ForeColor = Color.Green;
                                labelSPlatz.ForeColor = Color.Green;
                                labelSEbene.ForeColor = Color.Red;
                                FehlerComboBox.SelectedIndex = 4;
                                break;
                            default:
                                bSollwertOK = false;
                                break;

                        }
                    }

                    UpdateControlText();
                }
                else
                {
                    // The fixed-width layout is: position 0 type, 1-2 Bereich, 3-4 Zeile, 5-7
                    // Säule, 8-10 Platz and 11-12 Ebene. Position 13 is skipped, then come 14-15
                    // CO_1, 16 CO_2 and 17 CO_3. For example, "B010200300405" gives Bereich 1,
                    // Zeile 2, Säule 3, Platz 4 and Ebene 5. A string that is too short makes
                    // Substring throw, which the catch turns into a reset.
                    csValue = csFahrauftrag.Substring(0, 1);
                    if (csValue == "B")
                    {
                        SollAuftrag = 0;
                    }
                    else if (csValue == "H")
                    {
                        SollAuftrag = 1;
                    }
                    else if (csValue == "K")
                    {
                        SollAuftrag = 2;
                    }
                    else
                    {
                        SetResetState();
                        return false;
                    }
                    
                    csValue = csFahrauftrag.Substring(1, 2);
                    value = System.Convert.ToInt32(csValue);
                    this.textSollBereich.Text = value.ToString();
                    
                    csValue = csFahrauftrag.Substring(3, 2);
                    value = System.Convert.ToInt32(csValue);
                    this.textSollZeile.Text = value.ToString();
                   
                    csValue = csFahrauftrag.Substring(5, 3);
                    // The Säule field may hold "***" or "**-" instead of a number; each sets its
                    // own flag and clears the other, and a numeric column clears both flags.
                    if (csValue == "***")
                    {
                        bPlatznummerierung = true;
                        bUebergabeplatz = false;
                        this.textSollSaule.Text = csValue;
                    }
                    else if (csValue == "**-")
                    {
                        bPlatznummerierung = false;
                        bUebergabeplatz = true;
                        this.textSollSaule.Text = csValue;
                    }     
                    else
                    {
                        bPlatznummerierung = false;
                        bUebergabeplatz = false;
                        value = System.Convert.ToInt32(csValue);
                        this.textSollSaule.Text = value.ToString();
                    }
                    
                    csValue = csFahrauftrag.Substring(8, 3);
                    value = System.Convert.ToInt32(csValue);
                    this.textSollPlatz.Text = value.ToString();
                    
                    csValue = csFahrauftrag.Substring(11, 2);
                    value = System.Convert.ToInt32(csValue);
                    this.textSollEbene.Text = value.ToString();
                    
                    if (CoFormatChk.Checked == true)
                    {
                        csValue = csFahrauftrag.Substring(14, 2);
                        SollCO_1 = System.Convert.ToInt32(csValue);
                        csValue = csFahrauftrag.Substring(16, 1);
                        SollCO_2 = System.Convert.ToInt32(csValue);
                        csValue = csFahrauftrag.Substring(17, 1);
                        SollCO_3 = System.Convert.ToInt32(csValue);
                    }

                    // This branch accepts the target without CreateSollString or CheckPositionOK,
                    // so no label colouring or error selection happens for fixed-width orders.
                    bSollwertOK = true;
                    UpdateControlText();
                }
                return true;
            }
            catch { SetResetState(); return false; }
        }

        /// <summary>
        /// Puts the target back to its empty state: placeholder position string, dashed fields,
        /// black labels and order type 0. SollCO values and the placeholder flags are left
        /// untouched. Both paths return true, so the result carries no failure information.
        /// </summary>
        bool SetResetState()
        {
            try
            {
                bSollwertOK = false;
                csSollPosition = ";?;?;?;?;?;";
                this.textSollBereich.Text = " - - -";
                this.textSollZeile.Text = " - - -";
                this.textSollSaule.Text = " - - -";
                this.textSollPlatz.Text = " - - -";
                this.textSollEbene.Text = " - - -";

                this.labelSBereich.ForeColor = System.Drawing.Color.Black;
                this.labelSZeile.ForeColor = System.Drawing.Color.Black;
                this.labelSSaule.ForeColor = System.Drawing.Color.Black;
                this.labelSPlatz.ForeColor = System.Drawing.Color.Black;
                this.labelSEbene.ForeColor = System.Drawing.Color.Black;

                SollAuftrag = 0;
                UpdateControlText();

                return true;
            }
            catch { return true; }
        }

        /// <summary>
        /// Codes 1 to 5 select a fixed letter (F, R, C, Q, A) after "07q", and code 6 appends
        /// csText instead. bACK decides whether the positive or negative marker follows the
        /// telegram. With neither connection flag set, nothing is sent and the method returns true.
        /// </summary>
        bool SendQuittierung(int nKommando, bool bACK, string csText = "")
        {
            string csTelegramm = "07qF";
            
            if (ComConnected == true || CanConnected == true)
            {
                this.goodBox.Visible = false;
                this.badBox.Visible = false;
                try
                {
                    // Raised while the command is being chosen; it is cleared again before sending
                    // and once more in the finally block, so it never stays set after the call.
                    bProtokollAktiv = true;

                    switch (nKommando)
                    {
                        case 1:
                            csTelegramm = "07qF";
                            break;
                        case 2:
                            csTelegramm = "07qR";
                            break;
                        case 3:
                            csTelegramm = "07qC";
                            break;
                        case 4:
                            csTelegramm = "07qQ";
                            break;
                        case 5:
                            csTelegramm = "07qA";
                            break;
                        case 6:
                            csTelegramm = "07q" + csText;
                            break;
                        // An unknown command sends nothing. It shows the failure box and logs a
                        // message in the selected language: 1 English, 2 Spanish, 3 French,
                        // otherwise German.
                        default:
                            this.goodBox.Visible = false;
                            this.badBox.Visible = true;
                            if (SprachTexte.Ready == true)
                            {
                                if (SprachTexte.GetLanguage() == 1)
                                    SetText("Send confirmation: No answer possible!", true);
                                else if (SprachTexte.GetLanguage() == 2)
                                    SetText("Enviar reconocimiento: No hay respuesta posible.", true);
                                else if (SprachTexte.GetLanguage() == 3)
                                    SetText("Il ne peut être envoyé un confirmation.", true);
                                else
                                    SetText("Es kann keine Telegramm-Quittierung gesendet werden!", true);
                            }
                            else
                            {
                                SetText("Es kann keine Telegramm-Quittierung gesendet werden!", true);
                            }
                            return false;
                    }

                    bProtokollAktiv = false;

                    if (ComConnected == true)
                    {
                        // ASCII control bytes: STX = 2, ETX = 3, ACK = 6, NAK = 21.
                        Byte[] STX = new Byte[1] { 2 };
                        Byte[] ETX = new Byte[1] { 3 };
                        Byte[] ACK = new Byte[1] { 6 };
                        Byte[] NAK = new Byte[1] { 21 };
                        
                        // Without EtxStx the frame is plain text, so command 2 with bACK gives
                        // "<07qR!>". With EtxStx the same frame uses STX, ACK or NAK, and ETX
                        // bytes in place of '<', '!' or '?', and '>'. Each write goes out
                        // separately, so an exception part-way can leave a partial frame on the
                        // line.
                        if (EtxStx == false)
                            ComPort.Write("<");
                        else
                            ComPort.Write(STX, 0, 1);

                        ComPort.Write(csTelegramm);

                        if (bACK == true)
                        {
                            if (EtxStx == false)
                                ComPort.Write("!");
                            else
                                ComPort.Write(ACK, 0, 1);

                            if (EtxStx == false)
                                SetText("<" + csTelegramm + "!>", true);
                            else
                                SetText("<STX>" + csTelegramm + "<ACK><ETX>", true);
                        }
                        else
                        {
                            if (EtxStx == false)
                                ComPort.Write("?");
                            else
                                ComPort.Write(NAK, 0, 1);

                            if (EtxStx == false)
                                SetText("<" + csTelegramm + "?>", true);
                            else
                                SetText("<STX>" + csTelegramm + "<NAK><ETX>", true);
                        }

                        if (EtxStx == false)
                            ComPort.Write(">");
                        else
                            ComPort.Write(ETX, 0, 1);

                    }
                    else if (CanConnected == true)
                    {
                        // CAN has no start or end framing; only '!' or '?' is appended, for
                        // example "07qF?", and the whole string is written as one segmented SDO
                        // transfer to SdoIndex, subindex 0.
                        if (bACK == true)
                        {
                            csTelegramm = csTelegramm + "!";
                        }
                        else
                        {
                            csTelegramm = csTelegramm + "?";
                        }
                        Char[] CanData = csTelegramm.ToCharArray();
                        SdoClient.WriteSegment(SdoIndex, 0, CanData);
                        SetText(csTelegramm, true);
                    }

                    this.goodBox.Visible = true;
                    this.badBox.Visible = false;
                }
                catch (Exception e)
                {
                    // On a send error the connect button handler is invoked while a connection
                    // flag is still set. Both messages are then shown and false is returned.
                    bProtokollAktiv = false;
                    this.goodBox.Visible = false;
                    this.badBox.Visible = true;
                    if (ComConnected == true || CanConnected == true)
                        ConnectBtn_Click(null, null);
                    MessageBox.Show(e.Message);
                    ShowFehlermeldung(202, 231, 0, 0, MessageBoxIcon.Warning);
                    return false;
                }
                finally
                {
                    bProtokollAktiv = false;
                }
            }
            return true;
        }
        //EventHandler
        private void CoFormatChk_CheckedChanged(object sender, EventArgs e)
        {
            // Saved immediately so the CO-format choice is stored in user settings as soon as it
            // changes, not only on exit.
            RENRIREN_NAV_Simulator.Properties.Settings.Default.bCO = CoFormatChk.Checked;
            RENRIREN_NAV_Simulator.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Owner-draw handler for the connection tabs. Disabled pages get GrayText and enabled
        /// pages their own ForeColor, with the text offset 3 pixels from the tab's top-left corner.
        /// </summary>
        private void ConnectTab_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl tc = sender as TabControl;
            TabPage page = tc.TabPages[e.Index];

            if (page.Enabled == false)
            {
                using (SolidBrush backbrush = new SolidBrush(SystemColors.GrayText))
                {
                    e.Graphics.DrawString(page.Text, page.Font, backbrush, new PointF(e.Bounds.X + 3, e.Bounds.Y + 3));
                }
            }
            else
            {
                using (SolidBrush bckbrush = new SolidBrush(page.ForeColor))
                {
                    e.Graphics.DrawString(page.Text, page.Font, bckbrush, new PointF(e.Bounds.X + 3, e.Bounds.Y + 3));
                }
            }
        }

        /// <summary>
        /// Pairs with the greyed drawing: a disabled page is shown but cannot be selected.
        /// </summary>
        private void ConnectTab_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage.Enabled == false) //Prevent the tab from being selected
                e.Cancel = true;
        }

        /// <summary>
        /// Double-clicking the form enables SaeuleBox; nothing here disables it again.
        /// </summary>
        private void TerminalForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.SaeuleBox.Enabled = true;
        }
        /// <summary>
        /// Uses reflection to list every public property of PowerStatus with its current value and
        /// appends one line per property to OutBox.
        /// </summary>
        private void OnSuspend()
        {
            Type type = typeof(System.Windows.Forms.PowerStatus);

            // Iterate over the properties.
            foreach (PropertyInfo pi in type.GetProperties())
            {
                object obj = pi.GetValue(System.Windows.Forms.SystemInformation.PowerStatus, null);
                OutBox.Text = OutBox.Text + "\r\n    PowerStatus." + pi.Name + " is: " + obj;
            }
            
        }

        private void FehlerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status is rebuilt on every selection change; index 0 counts as "no error" and
            // turns the group black, any other index turns it red.
            CreateStatus(false);
            if (FehlerComboBox.SelectedIndex == 0)
                this.groupBox11.ForeColor = System.Drawing.Color.Black;
            else
                this.groupBox11.ForeColor = System.Drawing.Color.Red;
        }

        private void TerminalForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Ends the whole process, including any other threads still running, as soon as
                // the form is closed; exceptions from it are ignored.
                Environment.Exit(0);
            }
            catch { }            
        }


        /// <summary>
        /// The counters are stored in tenths and shown as decimals in the dialog, so nBetriebsStd_I
        /// = 1234 appears as "123.4". Values are copied back only when the dialog returns OK, and
        /// the dialog is disposed either way.
        /// </summary>
        private void InfoTelegrammBtn_Click(object sender, EventArgs e)
        {
            Infotelegramm Dlg = new Infotelegramm(SprachTexte);
            Dlg.StartPosition = FormStartPosition.CenterParent;
            Dlg.textFzgNummer.Text = csFzgNummer;
            Dlg.tempFahrmotor.Value = ntempFahrmotor;
            Dlg.tempPumpenmotor.Value = ntempPumpenmotor;
            Dlg.Betriebsstd.Value = nBetriebsStd_I;
            decimal f = (decimal)nBetriebsStd_I / 10;
            Dlg.textBetriebsStd.Text = f.ToString("0#.0");
            Dlg.Wartungsinterval.Value = nWartungsInterval;
            f = (decimal)nWartungsInterval / 10;
            Dlg.textWartungsIntervall.Text = f.ToString("0#.0");
            Dlg.StdBisWartung.Value = nStdBisWartung;
            f = (decimal)nStdBisWartung / 10;
            Dlg.textServiceStd.Text = f.ToString("0#.0");
            Dlg.Ladezustand.Value = nLadeZustand;

            // Held set for the whole time the modal dialog is open.
            bProtokollAktiv = true;
            if (Dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                csBetriebsStd = Dlg.textBetriebsStd.Text;
                nBetriebsStd_I = (int)Dlg.Betriebsstd.Value;
                // Integer division drops the tenth, so 1234 becomes 123 whole hours while
                // nBetriebsStd_I keeps 1234.
                nBetriebsStd = nBetriebsStd_I / 10;
                nWartungsInterval = (int)Dlg.Wartungsinterval.Value;
                nStdBisWartung = (int)Dlg.StdBisWartung.Value;
                nLadeZustand = (int)Dlg.Ladezustand.Value;
                csFzgNummer = Dlg.textFzgNummer.Text;
                ntempFahrmotor = (int)Dlg.tempFahrmotor.Value;
                ntempPumpenmotor = (int)Dlg.tempPumpenmotor.Value;
            }
            Dlg.Dispose();
            bProtokollAktiv = false;
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components that need disposal, so
            // the check prevents a null dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
