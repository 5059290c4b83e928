/*
 * Drains the received-command buffer, answers each telegram, and shows the outcome with the good
 * and bad indicator boxes. WorkProtocoll takes commands one at a time and dispatches on the
 * command number to order scanning, reset, status, acknowledgement or info handling. A command
 * flagged as faulty always gets a negative acknowledgement. SendInfoTelegramm builds the reply for
 * info requests 1 to 3, prefixes it with a two-digit length, and sends it as an SDO segment over
 * CAN or framed over the serial port. bProtokollAktiv is raised while a batch is handled and is
 * cleared when the loop ends or fails.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SdoFunction;

namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : Form
    {
        /// <summary>
        /// Returns true once the buffer is empty. Returns false if there is no buffer or an
        /// exception was thrown.
        /// </summary>
        private Boolean WorkProtocoll()
        {
            try
            {
                Boolean gutBox = false;
                bProtokollAktiv = true;
                Kommando Cmd = new Kommando();

                if (RecieveBuffer == null)
                    return false;

                while (RecieveBuffer.AnzCmds() > 0)
                {                   
                    gutBox = false;

                    Cmd = RecieveBuffer.GetNextCmd();
                    if (Cmd == null)
                        continue;

                    if (Cmd.bFehler == false)
                    {
                        switch (Cmd.Cmd)
                        {
                            case 1: //Fahraufträge
                                {
                                    if (GrafikForm != null)
                                    {
                                        // Any open graphic window is closed and dropped before the
                                        // new order is scanned.
                                        GrafikForm.Close();
                                        GrafikForm = null;
                                    }

                                    if (ScanFahrauftrag(Cmd.Text))
                                    {
                                        // bSollwertOK is checked only after a successful scan.
                                        // When it is false, the order is still acknowledged
                                        // positively, and a status telegram follows 500 ms after
                                        // the acknowledgement.
                                        if (bSollwertOK)
                                        {
                                            FehlerComboBox.SelectedIndex = 0;
                                            gutBox = SendQuittierung(1, true, "");
                                        }
                                        else
                                        {
                                            gutBox = SendQuittierung(1, true, "");
                                            Thread.Sleep(500);
                                            SendStatustelegramm(false);
                                        }
                                    }
                                    else
                                    {
                                        gutBox = SendQuittierung(1, false, "");
                                        // Only the short formats report a wrong length: 15
                                        // characters are expected, or 19 with the Co format. For
                                        // example, 17 characters without Co shows the warning,
                                        // while a 15-character order that failed for another
                                        // reason gets only the negative acknowledgement.
                                        if (XxlFormatChk.Checked == false)
                                        {
                                            int nLaenge = Cmd.Text.Length;
                                            if (CoFormatChk.Checked == false && nLaenge != 15 ||
                                                CoFormatChk.Checked == true && nLaenge != 19)
                                            {
                                                ShowFehlermeldung(190, 229, 0, 0,
                                                                    MessageBoxIcon.Warning);
                                            }
                                        }
                                    }
                                }
                                break;

                            case 2: //Befehlstelegramme
                                {
                                    // Only when SetResetState returns true is the graphic window
                                    // closed and the command acknowledged positively.
                                    if (SetResetState())
                                    {//reset
                                        if (GrafikForm != null)
                                        {
                                            GrafikForm.Close();
                                            GrafikForm = null;
                                        }
                                        gutBox = SendQuittierung(2, true, "");
                                    }
                                    else
                                    {
                                        gutBox = SendQuittierung(2, false, "");
                                    }
                                }
                                break;

                            case 3: // Statustelegramm
                                // "S" is tested before "B", so a text that holds both is handled
                                // as a status request.
                                if (Cmd.Text.Contains("S"))
                                {
                                    SatusBtn_Click(null, null);
                                    bRequestSendBetrieb = true;                                    
                                }
                                else if (Cmd.Text.Contains("B"))
                                {
                                    BetriebsdatenBtn_Click(null, null);
                                }
                                else
                                {
                                    goodBox.Visible = false;
                                    badBox.Visible = true;
                                    gutBox = SendQuittierung(3, false, "");
                                }
                                // The result is taken from the good box as the called handlers
                                // left it, which overrides any acknowledgement result. In the last
                                // branch the box was just hidden, so the result is false.
                                gutBox = goodBox.Visible;
                                break;

                            case 4: // Quittung
                                gutBox = true;
                                break;

                            case 5: // Fehlertelegramm
                                gutBox = SendQuittierung(5, false, "");
                                break;

                            case 7: // Informationstelegramm
                                gutBox = SendInfoTelegramm(Cmd.Text);
                                break;

                            // Unknown command numbers get no reply. gutBox stays false, so the bad
                            // box is shown.
                            default:

                                break;
                        }
                    }
                    else // Cmd.bFehler
                    {
                        // Only for command 6 is the received text passed along with the refusal.
                        SetResetState();

                        if (Cmd.Cmd != 6)
                        {
                            SendQuittierung(Cmd.Cmd, false, "");
                        }
                        else
                        {
                            SendQuittierung(6, false, Cmd.Text);
                        }
                        goodBox.Visible = false;
                        badBox.Visible = true;
                    }

                    UpdateControlText();

                    // For flagged commands gutBox is still false here, so the bad box set above
                    // stays.
                    if (gutBox)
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

                bProtokollAktiv = false;
                return true;
            }
            catch (Exception ex)
            {
                // The connect button handler is called to drop an open serial link; it disconnects
                // only while the serial tab is selected. The loop is abandoned, so later commands
                // are not handled in this call.
                if (ComConnected)
                    ConnectBtn_Click(null, null);
                MessageBox.Show("WorkProtocoll :  " + ex.Message);
                ShowFehlermeldung(202, 231, 0, 0,
                                    MessageBoxIcon.Warning);
                bProtokollAktiv = false;
                return false;
            }
        }

        
        /// <summary>
        /// Returns false when neither link is connected or the code is unknown. Int32.Parse throws
        /// on a non-numeric code, Substring throws on a CAN text shorter than six characters, and
        /// both exceptions reach WorkProtocoll's catch.
        /// </summary>
        private bool SendInfoTelegramm(String csCmd)
        {
            String csInfoCmd = "";
            // Over CAN, the code is the characters at zero-based positions 3 to 5, so "ABC002"
            // gives 2. Over serial, the whole text must be the code.
            if (CanConnected)
                csInfoCmd = csCmd.Substring(3, 3);
            else if (ComConnected)
                csInfoCmd = csCmd;
            else
                return false;

            String csInfo = "";
            bProtokollAktiv = true;

            switch (Int32.Parse(csInfoCmd))
            {
                case 1: //Fahrzeugnummer
                    csInfo = "i;001;" + csFzgNummer + ";";
                    break;
                case 2: //Betriebsstunden, Wartungsinterval, Stunden bis Wartung
                    // For example, 1234, 500 and 266 give "i;002;001234;00500;00266;".
                    csInfo = "i;002;" + String.Format("{0:D6};{1:D5};{2:D5};", nBetriebsStd_I, nWartungsInterval, nStdBisWartung);
                    break;
                case 3: //Temperaturwerte Fahrmotor, Pumpenmotor
                    // Each temperature gets a sign and at least three digits. D3 writes the minus
                    // for negatives, and an explicit plus is added otherwise. For example, 45 and
                    // -5 give "i;003;+045;-005;", and 0 becomes "+000".
                    if (ntempFahrmotor < 0)
                    {                        
                        if (ntempPumpenmotor < 0)
                        {
                            csInfo = "i;003;" + String.Format("{0:D3};{1:D3};", ntempFahrmotor, ntempPumpenmotor);
                        }
                        else
                        {
                            csInfo = "i;003;" + String.Format("{0:D3};", ntempFahrmotor) + String.Format("+{0:D3};", ntempPumpenmotor);
                        }
                    }
                    else
                    {
                        if (ntempPumpenmotor < 0)
                        {
                            csInfo = "i;003;+" + String.Format("{0:D3};", ntempFahrmotor) + String.Format("{0:D3};", ntempPumpenmotor);
                        }
                        else
                        {
                            csInfo = "i;003;+" + String.Format("{0:D3};+{1:D3};", ntempFahrmotor, ntempPumpenmotor);
                        }
                    }
                    break;
                default:
                    goodBox.Visible = false;
                    badBox.Visible = true;
                    return false;
            }

            // The prefix is the reply length plus 4. For example, "i;001;4711;" has 11 characters,
            // so "15i;001;4711;" is sent.
            int nLength = csInfo.Length + 4;
            String csLength = String.Format("{0:D2}", nLength);
            String csSend = csLength + csInfo;

            if (CanConnected)
            {
                char[] arrChar = csSend.ToCharArray();
                SdoClient.WriteSegment(SdoIndex, 0x00, arrChar);
                SetText(csSend, true);
                goodBox.Visible = true;
                badBox.Visible = false;
                bProtokollAktiv = false;
                return true;
            }
            else if(ComConnected)
            {
                byte[] arrSTXBytes = { 0x02 };
                byte[] arrETXBytes = { 0x03 };

                // Framing follows EtxStx: angle brackets as text, or the single bytes 0x02 and
                // 0x03. The log shows the same frame.
                if (EtxStx == false)
                {
                    ComPort.Write("<");
                }
                else
                {
                    ComPort.Write(arrSTXBytes, 0, 1);
                }
                ComPort.Write(csSend);
                if (EtxStx == false)
                {
                    ComPort.Write(">");
                }
                else
                {
                    ComPort.Write(arrETXBytes, 0, 1);
                }

                if (EtxStx == false)
                    SetText("<" + csSend + ">", true);
                else
                    SetText("<STX>" + csSend + "<ETX>", true);
            }            

            // The serial path leaves the indicator boxes to WorkProtocoll, which sets them from
            // this result.
            return true;
        }
    }
}
