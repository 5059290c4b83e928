using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using SdoFunction;

namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : Form
    {
        private Boolean WorkProtocoll()
        {
            try
            {
                Boolean gutBox = false;
                // Set while a batch of received commands is handled and cleared on both exit
                // paths; other code can check it to see whether protocol handling is in progress.
                bProtokollAktiv = true;
                Kommando Cmd = new Kommando();

                if (RecieveBuffer == null)
                    return false;

                // Drains every queued command in one call. A null entry is skipped without
                // touching the good/bad indicators.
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
                                    // A new travel order makes the open graphic view out of date,
                                    // so it is closed and released before the order is parsed.
                                    if (GrafikForm != null)
                                    {
                                        GrafikForm.Close();
                                        GrafikForm = null;
                                    }

                                    if (ScanFahrauftrag(Cmd.Text))
                                    {
                                        // When the order parses but the setpoint is not accepted,
                                        // the order is still acknowledged as received. After a 500
                                        // ms pause a status telegram reports the problem, so the
                                        // two telegrams do not reach the peer back to back.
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
                                        // A length hint is only shown for the fixed formats: 15
                                        // characters normally, or 19 with the CO format. In XXL
                                        // format no length check is made.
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
                                // "S" is tested before "B", so text that contains both is treated
                                // as a status request.
                                if (Cmd.Text.Contains("S"))
                                {
                                    SatusBtn_Click(null, null);
                                    // After a status answer the operating data are marked to be
                                    // sent as well; the flag is handled elsewhere.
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
                                // The status and operating data handlers set the indicator boxes
                                // themselves, so the result for this telegram is read back from
                                // goodBox rather than from a return value.
                                gutBox = goodBox.Visible;
                                break;

                            case 4: // Quittung
                                // A received acknowledgement only needs to be marked good and is
                                // not answered, so acknowledgements do not bounce back and forth.
                                gutBox = true;
                                break;

                            case 5: // Fehlertelegramm
                                gutBox = SendQuittierung(5, false, "");
                                break;

                            case 7: // Informationstelegramm
                                gutBox = SendInfoTelegramm(Cmd.Text);
                                break;

                            default:

                                break;
                        }
                    }
                    else // Cmd.bFehler
                    {
                        // A telegram with a receive error resets the command state before it is
                        // rejected. Type 6 is the only type whose text goes back in the negative
                        // acknowledgement.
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

                    // The indicator update below overrides any box state set inside the switch, so
                    // gutBox decides what is shown for each command.
                    UpdateControlText();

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
                // On any exception the open serial link is toggled through the connect button
                // handler before the error is shown. A CAN link is not touched here, unlike in
                // UpdateBereichBox.
                if (ComConnected)
                    ConnectBtn_Click(null, null);
                MessageBox.Show("WorkProtocoll :  " + ex.Message);
                ShowFehlermeldung(202, 231, 0, 0,
                                    MessageBoxIcon.Warning);
                bProtokollAktiv = false;
                return false;
            }
        }

        
        private bool SendInfoTelegramm(String csCmd)
        {
            String csInfoCmd = "";
            // Over CAN the info number sits at characters 3 to 5 of the command text, while over
            // the serial line the whole text is the number; Int32.Parse throws on text with no
            // number, and that exception leaves this method.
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
                    csInfo = "i;002;" + String.Format("{0:D6};{1:D5};{2:D5};", nBetriebsStd_I, nWartungsInterval, nStdBisWartung);
                    break;
                case 3: //Temperaturwerte Fahrmotor, Pumpenmotor
                    // The sign is written by hand because D3 only pads digits: -5 formats as
                    // "-005" but +5 formats as "005", so a '+' is put in front of non-negative
                    // values to keep both fields the same shape, for example "+025;-005;".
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

            // The length prefix counts itself (2 digits) plus 2 more, so for "i;001;123;" (10
            // chars) the prefix is "14" and the sent frame is "14i;001;123;".
            int nLength = csInfo.Length + 4;
            String csLength = String.Format("{0:D2}", nLength);
            String csSend = csLength + csInfo;

            if (CanConnected)
            {
                char[] arrChar = csSend.ToCharArray();
                // Over CAN the frame goes out as one SDO segment write with no STX/ETX or
                // angle-bracket framing; framing is only added on the serial path.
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

                // EtxStx picks the serial framing: ASCII '<' and '>' around the frame, or the STX
                // (0x02) and ETX (0x03) control bytes. The opening and closing markers must always
                // match the same mode.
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

            return true;
        }


        private void LoadDefData(String filename)
        {
            try
            {
                BereichBox.Items.Clear();
                ZeileBox.Items.Clear();
                SaeuleBox.Items.Clear();
                PlatzBox.Items.Clear();
                EbeneBox.Items.Clear();

                // All five pickers are emptied first, so a file that fails to load leaves no
                // entries from the previous layout mixed with the defaults.
                Whc = new WhcKonfig(filename);
                String csTemp, csOutText, csTemp2;
                if (Whc == null || Whc.LagerError == true)
                {
                    Whc = null;
                    LoadDefaultData();
                    // On an unusable file the defaults are loaded and XXL format is switched off,
                    // because the XXL pickers need a loaded layout.
                    XxlFormatChk.Checked = false;

                    csOutText = "Die vlf-Datei ist keine gültige Datei mit dem Telegramm 2.0!";
                    csTemp2 = "";
                    csTemp = "FEHLER in der vlf-Datei";
                    if (SprachTexte.Ready)
                    {
                        csTemp = SprachTexte.GetTextFrom("ID222");
                        csOutText = SprachTexte.GetTextFrom("ID224") + filename;
                        csTemp2 = SprachTexte.GetTextFrom("ID225");
                        csOutText += csTemp2;
                        csTemp2 = SprachTexte.GetTextFrom("ID240");
                        csOutText += Environment.NewLine + csTemp2;
                    }
                    MessageBox.Show(csOutText, csTemp, MessageBoxButtons.OK,
                                     MessageBoxIcon.Warning);

                    return;
                }

                //extract filename and modify headline of simulator

                int nLen = filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1;
                // LastIndexOf returns -1 when there is no separator, so nLen is already 0 after
                // the +1 and never negative; this guard never fires.
                if (nLen < 0)
                    nLen = 0;
                int nLen2 = filename.Length - nLen;
                // Long paths are cut in the caption: a file part longer than 75 characters shows
                // only its first 68 plus "...".
                if (nLen2 > 75)
                {
                    nLen2 = 68;
                    this.Text = "RENRIREN Navigation Truck Simulator 2     |      " +
                                filename.Substring(nLen, nLen2) + "...";
                }
                else

                this.Text = "RENRIREN Navigation Truck Simulator 2     |      " +
                            filename.Substring(nLen, nLen2);

                if (GrafikForm != null)
                    GrafikForm.Close();

                GrafikForm = null;
                // The graphic menu is enabled only when the layout loaded without error.
                graphikToolStripMenuItem.Enabled = 
                    !Whc.LagerError;
            }
            catch { }
        }        


        private void LoadDefaultData()
        {
            try
            {
                if (GrafikForm != null)
                    GrafikForm.Close();
                GrafikForm = null;

                //first, fill all fields with the default values
                UpdateComboDefault(BereichBox, 61);
                UpdateComboDefault(ZeileBox, 60);
                UpdateComboDefault(SaeuleBox, 62);
                UpdateComboDefault(PlatzBox, 60);
                UpdateComboDefault(EbeneBox, 63);

                graphikToolStripMenuItem.Enabled = false;
                lagerdatenToolStripMenuItem.Enabled = false;

                //select the first items in the combo boxes
                if (BereichBox.Items.Count > 0)
                    BereichBox.SelectedIndex = 0;
                if (ZeileBox.Items.Count > 0)
                    ZeileBox.SelectedIndex = 0;
                // The column picker defaults to index 3, the rack front zone, and only when at
                // least four entries exist.
                if (SaeuleBox.Items.Count > 3)
                    SaeuleBox.SelectedIndex = 3;    //default soll Regalvorzone sein !
                if (PlatzBox.Items.Count > 0)
                    PlatzBox.SelectedIndex = 0;
                if (EbeneBox.Items.Count > 0)
                    EbeneBox.SelectedIndex = 0; 
            }
            catch
            {

            } 
        }


        private void UpdateBereichBox()
        {
            try
            {
                if (XxlFormatChk.Checked == false)
                {
                    UpdateComboDefault(BereichBox, 61);
                    UpdateControlText();
                    return;
                }
                
                if (Whc == null)
                {
                    UpdateComboDefault(BereichBox, 61);
                    UpdateControlText();
                    XxlFormatChk.Checked = false;
                    return;
                }
                
                if (Whc.LagerError == true)
                {
                    Whc = null;
                    XxlFormatChk.Checked = false;
                    return;
                }
                
                BereichBox.Items.Clear();

                // A number circle above 50 is filled from the default ranges. Values 1..50 index
                // SymbolList one-based, and values larger than the list leave the picker empty.
                if (Whc.BereichsNrKr > 50)
                    UpdateComboDefault(BereichBox, Whc.BereichsNrKr);
                else if (Whc.BereichsNrKr <= Whc.SymbolList.Count)
                {
                    if (Whc.MaxBereiche > 0)
                    {
                        String csSubString = (String)Whc.SymbolList[Whc.BereichsNrKr - 1];
                        String[] sSubStrings = csSubString.Split(',');
                        // Element 0 of a symbol entry is its number and the names start at 1, so
                        // an entry with N elements can hold at most N-1 areas.
                        if (Whc.MaxBereiche < sSubStrings.Length)
                        {//moeglich beide Bereichsnummern im VLF, Normal oder XXL-Format
                            //SymbolListen besteht grundsaetzlich aus 1 oder 2 BereichsNrKr SchaltungsListen
                            //das erste Element in den SchalterStrings sind die Bereichsnummern,
                            //die folgenden Eintraege sind die Schalterzeilen zum aktuellen Bereichsnummer-Wert
                            //die folgenden Eintraege sind die Bezeichnungen der Bereichsnummern
                            int j;
                            //die Bezeichungen koennen auch den gleichen Symbol/Bez. Wert haben wie die Bereichsnummern
                            //die ersten 3 Elemente in der SchaltListe identifizieren die zugehoerigkeit der Nummernkreise
                            //aus den weiteren Elementen koennen nur Bezeichungen stehen, Bereiche, Zeilen, Saeulen, Plaetze, Ebenen
                            for (j = 1; j < sSubStrings.Length && j <= Whc.MaxBereiche; j++)
                            {
                                // Names that are already listed are skipped, so repeated names in
                                // the file give only one picker entry.
                                if (BereichBox.FindStringExact(sSubStrings[j]) == -1)
                                    BereichBox.Items.Add(sSubStrings[j]);
                            }
                            BereichBox.SelectedIndex = 0;
                            // The area setpoint is one-based and always restarts at the first area
                            // after the list is rebuilt.
                            SollBereich = 1;
                            if (GrafikForm != null)
                                GrafikForm.SetBereich(SollBereich);
                        }
                        else
                        {
                            String csOutText = "Es sind mehr Bereiche ({0}) definiert als im Nummernkreis ({1}) angegeben !";
                            String csTemp = "FEHLER in der vlf-Datei";
                            if (SprachTexte.Ready)
                            {
                                csTemp = SprachTexte.GetTextFrom("ID222");
                                csOutText = SprachTexte.GetTextFrom("ID203");
                            }
                            MessageBox.Show( string.Format(csOutText, Whc.MaxBereiche, sSubStrings.Length),
                                             csTemp, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            UpdateControlText();
                            return;
                        }
                    }
                }
                UpdateControlText();
            }
            catch
            {
                goodBox.Visible = false;
                badBox.Visible = true;
                if (ComConnected || CanConnected)
                    ConnectBtn_Click(null, null);
                ShowFehlermeldung(202, 231, 0, 0,
                                   MessageBoxIcon.Warning);
            }
        }


        private void UpdateZeilenBox()
        {
            try
            {
                if (XxlFormatChk.Checked == false)
                {
                    UpdateComboDefault(ZeileBox, 60);
                    UpdateControlText();
                    return;
                }

                if (Whc == null)
                {
                    UpdateComboDefault(ZeileBox, 60);
                    UpdateControlText();
                    return;
                }
                                
                if (Whc.LagerError == true)
                {
                    return;
                }
                
                if (SollBereich > 0)
                {
                    //Nummernkreis-Daten prüfen, ob Daten vorliegen
                    //wenn nicht, Defaultwerte setzen
                    ZeileBox.Items.Clear();

                    // ZB is indexed by the one-based area number, while bVirtuelleZeile takes
                    // zero-based indices; both are offset by one below.
                    Int32 index = Whc.ZB[SollBereich];
                    if (index > 0)
                    {
                        if (index > 50)
                            UpdateComboDefault(ZeileBox, index);
                        else if (index <= Whc.SymbolList.Count)
                        {
                            String csSubString = (String)Whc.SymbolList[index - 1];
                            String[] sSubStrings = csSubString.Split(',');
                            if (Whc.MaxZeilen[SollBereich] < sSubStrings.Length)
                            {//moeglich beide Bereichsnummern im VLF, Normal oder XXL-Format
                                //SymbolListen besteht grundsaetzlich aus 1 oder 2 BereichsNrKr SchaltungsListen
                                //das erste Element in den SchalterStrings sind die Bereichsnummern,
                                //die folgenden Eintraege sind die Schalterzeilen zum aktuellen Bereichsnummer-Wert
                                //die folgenden Eintraege sind die Bezeichnungen der Bereichsnummern
                                int j;
                                for (j = 1; j <= Whc.MaxZeilen[SollBereich]; j++)
                                {//aus den weiteren Elementen koennen nur Bezeichungen stehen, Bereiche, Zeilen, Saeulen, Plaetze, Ebenen
                                    // A virtual row shows as a dash placeholder and takes no name
                                    // from the symbol list. Names for real rows are not checked
                                    // for duplicates, so entry positions stay aligned with row
                                    // numbers.
                                    if (Whc.bVirtuelleZeile[SollBereich - 1, j - 1] == true)
                                    {
                                        ZeileBox.Items.Add("- - - - -");
                                    }
                                    else if (j <= Whc.MaxZeilen[SollBereich])
                                        ZeileBox.Items.Add(sSubStrings[j]);
                                }
                            }
                            else
                            {
                                String csOutText = "Es sind mehr Zeilen ({0}) definiert als im Nummernkreis ({1}) angegeben!";
                                String csTemp = "FEHLER in der vlf-Datei";
                                if (SprachTexte.Ready)
                                {
                                    csTemp = SprachTexte.GetTextFrom("ID222");
                                    csOutText = SprachTexte.GetTextFrom("ID204");
                                }
                                MessageBox.Show( string.Format(csOutText, Whc.MaxZeilen[SollBereich], sSubStrings.Length),
                                                    csTemp, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                UpdateControlText();
                                return;
                            }
                        }
                        if (ZeileBox.Items.Count > 0)
                            ZeileBox.SelectedIndex = 0;
                        SollZeile = 1;
                        if (GrafikForm != null)
                            GrafikForm.SetZeile(SollZeile);

                        // Whether the row has a front zone and continuous place numbering is
                        // cached from the first row here; the column and place pickers read these
                        // flags.
                        bUebergabeplatz = Whc.MitRegalvorzone(SollBereich, SollZeile);
                        bPlatznummerierung = Whc.Platznummerierung(SollBereich, SollZeile);
                    }
                }
                UpdateControlText();
            }
            catch { }
        }


        private void UpdateSaeuleBox()
        {
            try
            {
                if (XxlFormatChk.Checked == false)
                {
                    UpdateComboDefault(SaeuleBox, 62);

                    if (SaeuleBox.Items.Count > 0)
                    {
                        SollSaeule = 1;
                        // In default mode the selected index 3 is not the same as SollSaeule,
                        // which is set to 1.
                        SaeuleBox.SelectedIndex = 3;
                        UpdateControlText();
                    }
                    return;
                }

                if (Whc == null)
                {
                    UpdateComboDefault(SaeuleBox, 62);

                    if (SaeuleBox.Items.Count > 0)
                    {
                        SollSaeule = 1;
                        SaeuleBox.SelectedIndex = 3;
                        UpdateControlText();
                    }
                    return;
                }
                
                if (Whc.LagerError == true)
                {
                    return;
                }

                if (SollBereich > 0 && SollZeile > 0)
                {
                    //Nummernkreis-Daten prüfen, ob Daten vorliegen
                    //wenn nicht, Defaultwerte setzen
                    SaeuleBox.Items.Clear();

                    // A virtual row has one placeholder column and nothing more. This early return
                    // skips UpdateControlText.
                    if (Whc.bVirtuelleZeile[SollBereich - 1, SollZeile - 1] == true)
                    {
                        SaeuleBox.Items.Add("- - - - -");
                        SollSaeule = 1;
                        SaeuleBox.SelectedIndex = 0;
                        return;
                    }

                    Int32 index = Whc.GetNummernKreis(Whc.ZT[SollBereich], SollZeile);
                    if (index > 0)
                    {
                        if (index > 50)
                            UpdateComboDefault(SaeuleBox, index);
                        else if (index <= Whc.SymbolList.Count)
                        {
                            String csSubString = (String)Whc.SymbolList[index - 1];
                            String[] sSubStrings = csSubString.Split(',');
                            //mit oder ohne Regalvorzone, entscheidet über Anzeige der Regalständer 0 oder nicht
                            Int32 nMaxFelder = Whc.GetMaxFelder(SollBereich, SollZeile); //maximale Säulennummer
                            //bei 0: Uebergabe / Regalvorzone, Strasse
                            //durchgehend mit Regalvorzone, wenn 0 definiert
                            bUebergabeplatz = Whc.MitRegalvorzone(SollBereich, SollZeile);
                            // With a front zone and no continuous numbering, element 0 is added as
                            // a column entry and one column is taken off the count for the named
                            // columns.
                            if (bUebergabeplatz && bPlatznummerierung == false)
                            {
                                SaeuleBox.Items.Add(sSubStrings[0]);
                                nMaxFelder--;
                            }
                            if (nMaxFelder < sSubStrings.Length)
                            {//moeglich beide Bereichsnummern im VLF, Normal oder XXL-Format
                                //SymbolListen besteht grundsaetzlich aus 1 oder 2 BereichsNrKr SchaltungsListen
                                //das erste Element in den SchalterStrings sind die Bereichsnummern,
                                //die folgenden Eintraege sind die Schalterzeilen zum aktuellen Bereichsnummer-Wert
                                //die folgenden Eintraege sind die Bezeichnungen der Bereichsnummern
                                int j;
                                for (j = 1; j < sSubStrings.Length && j <= nMaxFelder; j++)
                                {//aus den weiteren Elementen koennen nur Bezeichungen stehen, Bereiche, Zeilen, Saeulen, Plaetze, Ebenen
                                    if (SaeuleBox.FindStringExact(sSubStrings[j]) == -1)
                                        SaeuleBox.Items.Add(sSubStrings[j]);
                                }
                            }
                            else
                            {
                                String csOutText = "Es sind mehr Regalständer definiert als im Nummernkreis angegeben!";
                                String csTemp = "FEHLER in der vlf-Datei";
                                if (SprachTexte.Ready)
                                {
                                    csTemp = SprachTexte.GetTextFrom("ID222");
                                    csOutText = SprachTexte.GetTextFrom("ID205");
                                }
                                MessageBox.Show( string.Format(csOutText, nMaxFelder, sSubStrings.Length),
                                                    csTemp, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        if (SaeuleBox.Items.Count > 0)
                        {
                            SollSaeule = 1;
                            //default-wert Stasse oder Uebergabeplatz setzen
                            if (bUebergabeplatz && bPlatznummerierung == false)
                                SaeuleBox.SelectedIndex = 1;    //Uebergabeplatz
                            else
                                SaeuleBox.SelectedIndex = 0;    //Stasse
                        }
                        else 
                        {
                            // A "*" entry keeps the picker from being empty, so setting
                            // SelectedIndex does not throw.
                            SaeuleBox.Items.Add("*");
                            SaeuleBox.SelectedIndex = 0;
                        }
                    }
                }
                UpdateControlText();
            }
            catch { }
        }


        /// <summary>
        /// The order matters: the front zone places are added first, then the row's own places,
        /// then the places behind the row. Duplicate names are skipped, so the first source to add
        /// a name keeps its position.
        /// </summary>
        private void UpdatePlatzBox()
        {
            /* Reihenfolge ist wichtig */                       
            try
            {
                if (XxlFormatChk.Checked == false)
                {
                    UpdateComboDefault(PlatzBox, 60);
                    UpdateControlText();
                    return;
                }

                if (Whc == null)
                {
                    XxlFormatChk.Checked = false;
                    UpdateComboDefault(PlatzBox, 60);
                    UpdateControlText();
                    return;
                }

                if (Whc.LagerError == true)
                {
                    Whc = null;
                    return;
                }

                if (SollBereich > 0 && SollZeile > 0)
                {
                    //Nummernkreis-Daten prüfen, ob Daten vorliegen
                    //wenn nicht, Defaultwerte setzen

                    //bei virtualisierten Regalzeilen gibt es nur einen Platz 
                    if (Whc.bVirtuelleZeile[SollBereich - 1, SollZeile - 1] == true)
                    {
                        PlatzBox.Items.Clear();
                        PlatzBox.Items.Add("- - - - -");
                        SollFach = 1;
                        PlatzBox.SelectedIndex = 0;
                        return;
                    }

                    Int32 index = 0;

                    // This call's result is ignored here; bUebergabeplatz is set from the same
                    // call further down.
                    Whc.MitRegalvorzone(SollBereich, SollZeile);
                    Boolean bPlatznummerierungLokal = Whc.Platznummerierung(SollBereich, SollZeile);
                    
                    if (bPlatznummerierungLokal == false)
                    {
                        // Without continuous numbering the place list depends on the selected
                        // column: the row's ZF type leads to the column's ZF entry and from there
                        // to its FT number circle.
                        Int32 nZfTyp = Whc.GetNummernKreis(Whc.ZZ[SollBereich], SollZeile);  //ZF-Typ der Zeile
                        Int32 nZf = Whc.GetNummernKreis(Whc.ZF[nZfTyp], SollSaeule);            //ZF der Zeile
                        index = Whc.GetNummernKreis(Whc.FT[nZf], 0);
                    }
                    else
                    {
                        index = Whc.GetNummernKreis(Whc.ZT[SollBereich], SollZeile);
                    }

                    if (index > 0)
                    {
                        PlatzBox.Items.Clear();
                        strPlatz.Clear();
                        strEbene.Clear();
                        // strPlatz, strEbene and the front zone count are rebuilt together with
                        // the picker so they stay in step with each other.
                        nAnzUebergabeplaetze = 0;

                        if (index > 50)
                        {
                            UpdateComboDefault(PlatzBox, index);
                        }
                        else if (index <= Whc.SymbolList.Count)
                        {
                            String[]  sSubStrings = null;
                            int       i, j, nMaxFelder, p;

                            bUebergabeplatz = Whc.MitRegalvorzone(SollBereich, SollZeile);

                            if (bUebergabeplatz == true)
                            {
                                Int32 nZfTyp = Whc.GetNummernKreis(Whc.ZZ[SollBereich], SollZeile);   //ZF-Typ der Zeile
                                Int32 nZf = Whc.GetNummernKreis(Whc.ZF[nZfTyp], 0);                    //ZF der Zeile über der 0 Zeile
                                if (nZf != 0)
                                {
                                    String csSubString = (String)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[nZf], 0) - 1];
                                    sSubStrings = csSubString.Split(',');
                                    nMaxFelder = Whc.GetAnzFaecher(SollBereich, SollZeile, 0);
                                    for (i = 1; i < sSubStrings.Length && i <= nMaxFelder; i++)
                                    {//nur die Feld Bezeichungen im DropDown anzeigen, nicht die Skalierung der Ebenen
                                        if (PlatzBox.FindStringExact(sSubStrings[i]) == -1)
                                        {
                                            nAnzUebergabeplaetze++;
                                            if (bPlatznummerierungLokal == false)
                                            {//nur 1 bzw. 2 Plätze vor die ers(n)e Regalständer einfügen
                                                // Without continuous numbering, front zone places
                                                // appear in the picker only when column 0 is
                                                // selected, but they are always counted and recorded
                                                // in strPlatz.
                                                if (SollSaeule == 0)
                                                    PlatzBox.Items.Add(sSubStrings[i]);
                                            }
                                            else
                                            {
                                                PlatzBox.Items.Add(sSubStrings[i]);
                                            }
                                            
                                            strPlatz.Add(sSubStrings[i]);
                                            AddEbenen(SollBereich, SollZeile, 0);
                                        }
                                    }
                                }
                                else
                                    nAnzUebergabeplaetze = 1;
                            }

                            string csSubString1 = (String)Whc.SymbolList[index - 1];
                            sSubStrings = csSubString1.Split(',');

                            // This uses the member bPlatznummerierung, not
                            // bPlatznummerierungLokal, so its value depends on the last row
                            // processed in UpdateZeilenBox.
                            if (bPlatznummerierung == true)
                                nMaxFelder = Whc.GetAnzGesamtFaecher(SollBereich, SollZeile);
                            else
                                nMaxFelder = Whc.GetAnzFaecher(SollBereich, SollZeile, SollSaeule);

                            for (j = 1; j < sSubStrings.Length && j <= nMaxFelder; j++)
                            {//nur die Feld Bezeichungen im DropDown anzeigen, nicht die Skalierung der Ebenen
                                if (PlatzBox.FindStringExact(sSubStrings[j]) == -1)
                                {
                                    PlatzBox.Items.Add(sSubStrings[j]);
                                    if (strPlatz.IndexOf(sSubStrings[j]) == -1)
                                        strPlatz.Add(sSubStrings[j]);
                                    
                                    AddEbenen(SollBereich, SollZeile, j);
                                   }
                            }

                            //Bedingungen müssen erfüllt sein !
                            //1. muss Regalvorzone definiert sein
                            //2. Platznummerierung 1 (durchgehend) muss im VLF definiert sein
                            //im Anschluss der Regalvorzone muss durchgehend die Nummerierung weitergehen
                            if (bPlatznummerierung == true && Whc.UebergabeHinten(SollBereich, SollZeile) == true)
                            {
                                nMaxFelder = Whc.GetMaxFelder(SollBereich, SollZeile); //maximale Säulennummer
                                if (bUebergabeplatz == true)
                                    nMaxFelder--;

                                Int32 nZfTyp = Whc.GetNummernKreis(Whc.ZZ[SollBereich], SollZeile);   //ZF-Typ der Zeile
                                Int32 nZf = Whc.GetNummernKreis(Whc.ZF[nZfTyp], nMaxFelder);   //ZF der Zeile hinter der letzten Zeile

                                // Places behind the row are added only when their number circle
                                // differs from the row's own, so the same names are not gone
                                // through twice.
                                if (index != Whc.GetNummernKreis(Whc.FT[nZf], 0))
                                {   //nur wenn in der Regalvorzone nicht das gleiche definiert ist, wie danach
                                    String csSubString2 = (String)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[nZf], 0) - 1];
                                    sSubStrings = csSubString2.Split(',');
                                    nMaxFelder = Whc.GetAnzFaecher(SollBereich, SollZeile, nMaxFelder);
                                    for (p = 1; p < sSubStrings.Length && p <= nMaxFelder; p++)
                                    {//nur die Feld Bezeichungen im DropDown anzeigen, nicht die Skalierung der Ebenen
                                        if (PlatzBox.FindStringExact(sSubStrings[p]) == -1)
                                        {
                                            PlatzBox.Items.Add(sSubStrings[p]);
                                            if (strPlatz.IndexOf(sSubStrings[p]) == -1)
                                                strPlatz.Add(sSubStrings[p]);
                                            AddEbenen(SollBereich, SollZeile, p);
                                        }
                                    }
                                }
                            }

                        }
                        if (PlatzBox.Items.Count > 0)
                            PlatzBox.SelectedIndex = 0;
                        
                        // SollFach is reset to 1 when it is outside the range of the new list.
                        if (SollFach < 1 || SollFach > PlatzBox.Items.Count)
                            SollFach = 1;
                    }
                }
                UpdateControlText();
            }
            catch { }
        }
    }
}
