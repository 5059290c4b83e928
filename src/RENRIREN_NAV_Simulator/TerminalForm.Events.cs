/******************
 * TerminalForm.Events.cs
 ******************/              


using System;
using System.IO;
using System.Windows.Forms;
using SdoFunction;


namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : Form
    {
        #region Menü Datei
        /// <summary>
        /// Chooses and loads a warehouse data file. A null sender marks a call from code: the
        /// dialog then starts in the "whc" folder next to the executable with default.nav.vlf
        /// preselected. A menu click starts from the path saved in the LagerPath setting instead.
        /// </summary>
        private void lagerdatenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string sLagerPath;
                if (sender == null)
                {
                    sLagerPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\whc";
                    LagerFileDialog.FileName = sLagerPath + "\\default.nav.vlf";
                }
                else
                {
                    sLagerPath = Properties.Settings.Default.LagerPath;
                    LagerFileDialog.FileName = Properties.Settings.Default.LagerPath;
                }
                // Any dot in the path makes it count as a file path, so it is cut back to its last
                // directory separator before becoming the dialog's start folder. For example,
                // "C:\data\lager.vlf" becomes "C:\data".
                if (sLagerPath.LastIndexOf('.') >= 0)
                {
                    sLagerPath = sLagerPath.Substring(0, sLagerPath.LastIndexOf(Path.DirectorySeparatorChar));
                }
                LagerFileDialog.InitialDirectory = sLagerPath;

                if (LagerFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The error flag is cleared before loading so that the check after LoadDefData
                    // reflects this load rather than an earlier failed one. This only happens when
                    // a warehouse object already exists.
                    if (Whc != null) Whc.LagerError = false;
                    LoadDefData(LagerFileDialog.FileName);

                    // Returning here skips saving the setting, so a file that failed to load never
                    // replaces the remembered LagerPath.
                    if (Whc == null) return;

                    if (Whc.LagerError) return;

                    // The area box is refilled only when the loaded data has symbols. The row
                    // handler is then called directly so that the column, place and level boxes
                    // follow the new first selection.
                    if (Whc.SymbolList.Count > 0)
                    {
                        UpdateBereichBox();
                        ZeileBox_SelectedIndexChanged(this, new System.EventArgs());
                    }
                    // The path is saved once the load succeeds, even when the symbol list is
                    // empty. The next menu click therefore starts from this file's folder.
                    Properties.Settings.Default.LagerPath = LagerFileDialog.FileName;
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception xcp)
            {
                // Any exception is only shown to the user, and the setting stays unchanged.
                MessageBox.Show(xcp.Message);
            }
        }
        /// <summary>
        /// Takes itself off ProtDataReceive when called, so it runs once per subscription and
        /// ignores the status it receives.
        /// </summary>
        void SdoClientDataReceived(SDOStatus status)
        {
            SdoClient.ProtDataReceive -= new ClientDataReceiveEventHandler(SdoClientDataReceived);
        }
        #endregion

        #region Bedienelemente unten
        /// <summary>
        /// Sends the position telegram over the serial port or over CAN. The serial branch is
        /// checked first and returns, so the CAN branch runs only when ComConnected is false. When
        /// neither flag is set, nothing happens.
        /// </summary>
        private void PositionOKBtn_Click(object sender, EventArgs e)
        {
            if (ComConnected)
            {
                // Both status images are hidden first, so only the outcome of this attempt is
                // shown.
                goodBox.Visible = false;
                badBox.Visible = false;

                // Without a valid set-point, both send buttons are disabled and the error image is
                // shown; no telegram is built.
                if (bSollwertOK == false)
                {
                    PositionOKBtn.Enabled = false;
                    ActionOKBtn.Enabled = false;
                    badBox.Visible = true;
                    return;
                }
                try
                {
                    // A null result means no telegram could be built. If the null came with
                    // bVlfMisMatch set, message 190/227 is shown before the error image.
                    String CmdData = CreatePositionOK();
                    if (CmdData == null)
                    {
                        if (bVlfMisMatch)
                        {
                            ShowFehlermeldung(190, 227, 0, 0, MessageBoxIcon.Warning);
                        }
                        goodBox.Visible = false;
                        badBox.Visible = true;
                        return;
                    }
                    // The length field is the payload length plus 4, written with at least two
                    // digits. A 10-character payload gives 14 and the field "14". Payloads of 96
                    // characters or more produce three digits.
                    int iMax = CmdData.Length + 4;
                    String sMax = System.String.Format("{0:D2}", iMax);
                    // Single-byte buffers, so the framing bytes are written raw and not as text.
                    Byte[] StxByte = { 0x02 };
                    Byte[] EtxByte = { 0x03 };
                    // Framing depends on EtxStx. When false, the frame uses the ASCII characters
                    // '<' and '>'. When true, it uses the control bytes 0x02 and 0x03. The order
                    // is always start, length field, payload, end.
                    if (EtxStx == false)
                    {
                        ComPort.Write("<");
                    }
                    else
                    {
                        ComPort.Write(StxByte, 0, 1);
                    }
                    ComPort.Write(sMax);
                    ComPort.Write(CmdData);

                    if (EtxStx == false)
                    {
                        ComPort.Write(">");
                    }
                    else
                    {
                        ComPort.Write(EtxByte, 0, 1);
                    }
                    // The log line shows the frame as sent. In STX mode the control bytes appear
                    // as the readable markers "<STX>" and "<ETX>".
                    if (EtxStx == false)
                    {
                        SetText('<' + sMax + CmdData + '>', true);
                    }
                    else
                    {
                        SetText("<STX>" + sMax + CmdData + "<ETX>", true);
                    }
                    // The success image is shown only after every write returned without an
                    // exception.
                    goodBox.Visible = true;
                    badBox.Visible = false;
                }
                catch (Exception exc)
                {
                    // On a write failure the error image is shown. ConnectBtn_Click is then
                    // invoked with null arguments while a connection flag is still set. After the
                    // exception text, message 202/231 is shown and bProtokollAktiv is cleared.
                    goodBox.Visible = false;
                    badBox.Visible = true;
                    if (ComConnected || CanConnected)
                    {
                        ConnectBtn_Click(null, null);
                    }
                    MessageBox.Show(exc.Message);
                    ShowFehlermeldung(202, 231, 0, 0, MessageBoxIcon.Warning);
                    bProtokollAktiv = false;
                    return;
                }
                return;
            }
            // The CAN branch repeats the set-point and null checks of the serial branch but sends
            // no framing characters.
            if (CanConnected)
            {
                goodBox.Visible = false;
                badBox.Visible = false;

                if (bSollwertOK == false)
                {
                    PositionOKBtn.Enabled = false;
                    ActionOKBtn.Enabled = false;
                    badBox.Visible = true;
                    return;
                }
                try
                {
                    String CmdData = CreatePositionOK();
                    if (CmdData == null)
                    {
                        if (bVlfMisMatch)
                        {
                            ShowFehlermeldung(190, 227, 0, 0, MessageBoxIcon.Warning);
                        }
                        badBox.Visible = true;
                        return;
                    }
                    if (CmdData == null)
                    {
                        badBox.Visible = true;
                        return;
                    }
                    // The length rule is the same as on the serial port: payload length plus 4, at
                    // least two digits. Here it is prefixed without start and end markers.
                    int iMax = CmdData.Length + 4;
                    String sMax = System.String.Format("{0:D2}",iMax);
                    String CmdDataEx = sMax + CmdData;
                    char[] data = CmdDataEx.ToCharArray();
                    // The length field and payload go out as one char array through WriteSegment
                    // at SdoIndex, with 0 as the second argument. The log shows exactly that
                    // string.
                    SdoClient.WriteSegment(SdoIndex, 0, data);
                    SetText(CmdDataEx, true);
                    goodBox.Visible = true;
                }
                catch
                {
                    // The exception detail is dropped here. Only message 202/236 is shown, after
                    // ConnectBtn_Click has run if a connection flag is set.
                    goodBox.Visible = false;
                    badBox.Visible = true;
                    if (ComConnected || CanConnected)
                    {
                        ConnectBtn_Click(null, null);
                    }
                    ShowFehlermeldung(202, 236, 0, 0, MessageBoxIcon.Warning);
                    return;
                }
                return;
            }
        }


        /// <summary>
        /// Empties both the receive and send log boxes.
        /// </summary>
        void DeleteViewBtn_Click(object sender, EventArgs e)
        {
            InBox.Text = "";
            OutBox.Text = "";
        }
        #endregion

        #region Events
        /// <summary>
        /// Stores the selected area as a 1-based number (list index 0 gives area 1) and passes it
        /// to an open graphic window. It then refills the dependent boxes from top to bottom.
        /// </summary>
        private void BereichBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                SollBereich = BereichBox.SelectedIndex + 1;
                if (GrafikForm != null)
                {
                    GrafikForm.SetBereich(SollBereich);
                }

                // Each dependent box's handler is detached while the box is refilled and
                // reattached afterwards. Without this, refilling would raise its change event and
                // start a second, nested cascade of updates.
                this.ZeileBox.SelectedIndexChanged -= new System.EventHandler(this.ZeileBox_SelectedIndexChanged);
                UpdateZeilenBox();
                this.ZeileBox.SelectedIndexChanged += new System.EventHandler(this.ZeileBox_SelectedIndexChanged);
                // The column box is filled normally unless place numbering and XXL mode are both
                // active. In that case places are chosen directly, so the column box holds a
                // single disabled "*" entry.
                if ((bPlatznummerierung == false) || (XxlFormatChk.Checked == false))
                {
                    this.SaeuleBox.SelectedIndexChanged -= new System.EventHandler(this.SaeuleBox_SelectedIndexChanged);
                    UpdateSaeuleBox();
                    this.SaeuleBox.SelectedIndexChanged += new System.EventHandler(this.SaeuleBox_SelectedIndexChanged);
                }
                else
                {
                    SaeuleBox.Items.Clear();
                    SaeuleBox.Items.Add("*");
                    SaeuleBox.SelectedIndex = 0;
                    SaeuleBox.Enabled = false;
                }
                this.PlatzBox.SelectedIndexChanged -= new System.EventHandler(this.PlatzBox_SelectedIndexChanged);
                UpdatePlatzBox();
                this.PlatzBox.SelectedIndexChanged += new System.EventHandler(this.PlatzBox_SelectedIndexChanged);

                this.EbeneBox.SelectedIndexChanged -= new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
                UpdateEbeneBox();
                this.EbeneBox.SelectedIndexChanged += new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs only in XXL mode. It stores the row as a 1-based number and then needs a warehouse
        /// loaded without error before updating anything else. It is also called directly after a
        /// warehouse file is loaded.
        /// </summary>
        private void ZeileBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (XxlFormatChk.Checked == false)
                    return;

                SollZeile = ZeileBox.SelectedIndex + 1;
                if (Whc == null) return;

                if (Whc.LagerError) return;

                if (GrafikForm != null)
                {
                    GrafikForm.SetZeile(SollZeile);
                }
                // Place numbering is looked up again for each area and row, because it decides
                // whether the column box is used at all.
                bPlatznummerierung = Whc.Platznummerierung(SollBereich, SollZeile);
                if (bPlatznummerierung == false)
                {
                    this.SaeuleBox.SelectedIndexChanged -= new System.EventHandler(this.SaeuleBox_SelectedIndexChanged);
                    UpdateSaeuleBox();
                    // When the row has transfer places, list entry 0 of the column box is the
                    // transfer place, so the list index equals the column number. Otherwise index
                    // 0 is column 1. For example, index 2 gives column 2 or column 3.
                    if (bUebergabeplatz)
                    {    // Übergabeplatz
                        SollSaeule = SaeuleBox.SelectedIndex;
                    }
                    else
                    {
                        SollSaeule = SaeuleBox.SelectedIndex + 1;
                    }
                    this.SaeuleBox.SelectedIndexChanged += new System.EventHandler(this.SaeuleBox_SelectedIndexChanged);
                }
                else
                {
                    SaeuleBox.Items.Clear();
                    SaeuleBox.Items.Add("*");
                    SaeuleBox.SelectedIndex = 0;
                    SaeuleBox.Enabled = false;
                }
                this.PlatzBox.SelectedIndexChanged -= new System.EventHandler(this.PlatzBox_SelectedIndexChanged);
                UpdatePlatzBox();
                this.PlatzBox.SelectedIndexChanged += new System.EventHandler(this.PlatzBox_SelectedIndexChanged);

                this.EbeneBox.SelectedIndexChanged -= new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
                UpdateEbeneBox();
                this.EbeneBox.SelectedIndexChanged += new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Records whether the transfer entry (index 0) is chosen, and converts the list index into
        /// SollSaeule. The value is set before the warehouse checks, so it changes even when no
        /// data is loaded.
        /// </summary>
        private void SaeuleBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (bUebergabeplatz == true && SaeuleBox.SelectedIndex == 0)
                {    // Übergabeplatz
                    bUebergabeSelected = true;
                }
                else
                {
                    bUebergabeSelected = false;
                }

                // Index 3 gives column 3 with a transfer place and no place numbering, and column
                // 4 otherwise. Outside XXL mode the next line overrides this with index minus one,
                // which gives 2.
                if (bUebergabeplatz == true && bPlatznummerierung == false)
                {    // Übergabeplatz
                    SollSaeule = SaeuleBox.SelectedIndex;
                }
                else
                {
                    SollSaeule = SaeuleBox.SelectedIndex + 1;
                }
                if (XxlFormatChk.Checked==false)
                    SollSaeule = SaeuleBox.SelectedIndex-1;
                if (Whc == null) return;

                if (Whc.LagerError) return;
                // Changing the column invalidates the place and level lists, so both are refilled
                // with their handlers detached.
                this.PlatzBox.SelectedIndexChanged -= new System.EventHandler(this.PlatzBox_SelectedIndexChanged);
                UpdatePlatzBox();
                this.PlatzBox.SelectedIndexChanged += new System.EventHandler(this.PlatzBox_SelectedIndexChanged);
                this.EbeneBox.SelectedIndexChanged -= new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
                UpdateEbeneBox();
                this.EbeneBox.SelectedIndexChanged += new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
            }
            catch
            {
            }
        }


        /// <summary>
        /// The first nAnzUebergabeplaetze entries of the place box are transfer places and the rest
        /// are regular places. With 2 transfer places: index 0 gives SelTemp -1 and SollFach 1;
        /// index 1 gives SollFach 2; index 2 gives SelTemp 1, which is regular place 1. With no
        /// transfer places, index i gives place i+1.
        /// </summary>
        private void PlatzBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                int SelTemp = PlatzBox.SelectedIndex + 1 - nAnzUebergabeplaetze;
                if (SelTemp > 0)
                {
                    // The transfer flag is taken from the place box only in place-numbering mode.
                    // Otherwise the column box's handler keeps control of it.
                    if (bPlatznummerierung)
                    {
                        bUebergabeSelected = false;
                    }
                    SollFach = SelTemp;
                }
                else
                {
                    if (bPlatznummerierung)
                    {
                        bUebergabeSelected = true;
                    }
                    SollFach = SelTemp + nAnzUebergabeplaetze;
                }

                if (Whc == null) return;

                if (Whc.LagerError) return;
             
                // A new place can have a different set of levels, so the level box is refilled
                // without raising its own event.
                this.EbeneBox.SelectedIndexChanged -= new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
                UpdateEbeneBox();
                this.EbeneBox.SelectedIndexChanged += new System.EventHandler(this.EbeneBox_SelectedIndexChanged);

            }
            catch
            {
            }

        }

        private void EbeneBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Levels are 1-based: list index 0 is level 1. The control texts are refreshed after
            // every level change.
            SollEbene = EbeneBox.SelectedIndex + 1;
            UpdateControlText();
        }
        #endregion

        #region Menü Ansicht
        private void infoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new info window is created at the form's current position on every click, and the
            // field then refers to the newest one.
            this.Info = new InfoBox(this.Location);
            Info.Show();
        }
        private void deutschToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The language numbers used by the menu are 0 German, 1 English, 2 Spanish and 3
            // French. Each choice is saved in the Sprache setting and the control texts are
            // refreshed.
            SprachTexte.SetLanguage(0);
            Properties.Settings.Default.Sprache = 0;
            Properties.Settings.Default.Save();
            UpdateControlText();
        }
        private void englischToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SprachTexte.SetLanguage(1);
            Properties.Settings.Default.Sprache = 1;
            Properties.Settings.Default.Save();
            UpdateControlText();
        }
        private void spanischToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SprachTexte.SetLanguage(2);
            Properties.Settings.Default.Sprache = 2;
            Properties.Settings.Default.Save();
            UpdateControlText();
        }
        private void franzoesischToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SprachTexte.SetLanguage(3);
            Properties.Settings.Default.Sprache = 3;
            Properties.Settings.Default.Save();
            UpdateControlText();
        }
        #endregion
        /// <summary>
        /// Shows a popup with the number of rows in the selected area, only in XXL mode. The German
        /// text is built first and fully replaced for languages 1 to 3. When the language texts are
        /// not ready or language 0 is active, the German text stays. The popup appears at offset
        /// 60,120 for 6 seconds.
        /// </summary>
        private void BereichLab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (XxlFormatChk.Checked == false)
                    return;

                string sInfo = System.Environment.NewLine + " Der Bereich " + BereichBox.Items[BereichBox.SelectedIndex];
                // MaxZeilen is indexed by the 1-based SollBereich. A missing selection or missing
                // warehouse throws an exception, which is shown in the message box below.
                sInfo = sInfo + String.Format(" hat {0} Zeilen ", Whc.MaxZeilen[SollBereich]) + System.Environment.NewLine + " ";
                if (SprachTexte.Ready == true)
                {
                    if (SprachTexte.GetLanguage() == 1)
                    {
                        sInfo = System.Environment.NewLine + " Area " + BereichBox.Items[BereichBox.SelectedIndex];
                        sInfo = sInfo + String.Format(" has {0} rows ", Whc.MaxZeilen[SollBereich]) + System.Environment.NewLine + " ";
                    }
                    else if (SprachTexte.GetLanguage() == 2)
                    {
                        sInfo = System.Environment.NewLine + " La área " + BereichBox.Items[BereichBox.SelectedIndex];
                        sInfo = sInfo + String.Format(" tiene {0} filas ", Whc.MaxZeilen[SollBereich]) + System.Environment.NewLine + " ";
                    }
                    else if (SprachTexte.GetLanguage() == 3)
                    {
                        sInfo = System.Environment.NewLine + " Le aire " + BereichBox.Items[BereichBox.SelectedIndex];
                        sInfo = sInfo + String.Format(" comporte {0} rangées ", Whc.MaxZeilen[SollBereich]) + System.Environment.NewLine + " ";
                    }
                }
                InfoTip.Show(sInfo, this, 60, 120, 6000);
            }
            catch (Exception xcp)
            {
                MessageBox.Show(xcp.Message);
            }
        }

        /// <summary>
        /// Leaving the label rebuilds the tooltips through SetMyToolTips.
        /// </summary>
        private void BereichLab_MouseLeave(object sender, EventArgs e)
        {
            SetMyToolTips();
        }

        /// <summary>
        /// Shows the number of bays in the selected row, plus a transfer-place note when the row
        /// has a front zone. In German the note is appended to the main text. For languages 1 to 3
        /// the main text is rebuilt first, then the translated note is appended. The popup appears
        /// at offset 60,150.
        /// </summary>
        private void ZeileLab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (XxlFormatChk.Checked == false)
                    return;

                string sInfo = System.Environment.NewLine + " Die Zeile " + ZeileBox.Items[ZeileBox.SelectedIndex];
                sInfo = sInfo + String.Format(" hat {0} Felder ", Whc.GetMaxFelder(SollBereich, SollZeile)) + System.Environment.NewLine + " ";
                if (Whc.MitRegalvorzone(SollBereich, SollZeile))
                {
                    sInfo = sInfo + "und Übergabeplätze" + System.Environment.NewLine + " ";
                }

                if (SprachTexte.Ready == true)
                {
                    if (SprachTexte.GetLanguage() == 1)
                    {
                        sInfo = System.Environment.NewLine + " Row " + ZeileBox.Items[ZeileBox.SelectedIndex];
                        sInfo = sInfo + String.Format(" has {0} bays ", Whc.GetMaxFelder(SollBereich, SollZeile)) + System.Environment.NewLine + " ";
                    }
                    else if (SprachTexte.GetLanguage() == 2)
                    {
                        sInfo = System.Environment.NewLine + " La fila " + ZeileBox.Items[ZeileBox.SelectedIndex];
                        sInfo = sInfo + String.Format(" tiene {0} columnas", Whc.GetMaxFelder(SollBereich, SollZeile)) + System.Environment.NewLine + " ";
                    }
                    else if (SprachTexte.GetLanguage() == 3)
                    {
                        sInfo = System.Environment.NewLine + " Le rangée " + ZeileBox.Items[ZeileBox.SelectedIndex];
                        sInfo = sInfo + String.Format(" comporte {0} compartiments", Whc.GetMaxFelder(SollBereich, SollZeile)) + System.Environment.NewLine + " ";
                    }
                    if (Whc.MitRegalvorzone(SollBereich, SollZeile))
                    {
                        if (SprachTexte.GetLanguage() == 1)
                        {
                            sInfo = sInfo + " and also a p and d station" + System.Environment.NewLine + " ";
                        }
                        else if (SprachTexte.GetLanguage() == 2)
                        {
                            sInfo = sInfo + "y estaciones de recogida y depósito" + System.Environment.NewLine + " ";
                        }
                        else if (SprachTexte.GetLanguage() == 3)
                        {
                            sInfo = sInfo + "et les stations de retrait et de dépose" + System.Environment.NewLine + " ";
                        }
                    }
                }
                InfoTip.Show(sInfo, this, 60, 150, 6000);
            }
            catch (Exception xcp)
            {
                MessageBox.Show(xcp.Message);
            }
        }

        private void ZeileLab_MouseLeave(object sender, EventArgs e)
        {
            SetMyToolTips();
        }

        /// <summary>
        /// Shows the places, place width, place offsets and level heights of the selected column.
        /// It needs XXL mode, an enabled column box (the box is disabled in place-numbering mode)
        /// and at least one entry.
        /// </summary>
        private void SaeuleLab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (XxlFormatChk.Checked == false)
                    return;

                if (SaeuleBox.Enabled == false)
                    return;

                if (SaeuleBox.Items.Count == 0)
                    return;
                // All values are read for the current SollSaeule, which can differ from the list
                // index by one depending on the transfer-place layout.
                int iAnzFaecher = Whc.GetAnzFaecher(SollBereich, SollZeile, SollSaeule);
                int iAnzEbenen = Whc.GetAnzEbenen(SollBereich, SollZeile, SollSaeule);
                int iFeldbreite = Whc.GetFeldbreite(SollBereich, SollZeile, SollSaeule);
                string sInfo = System.Environment.NewLine + " Das Feld " + SaeuleBox.Items[SaeuleBox.SelectedIndex];
                // The singular wording is used for any count of 1 or less, including 0.
                if (iAnzFaecher > 1)
                    sInfo += String.Format(" hat {0} Plätze", iAnzFaecher);
                else
                    sInfo += String.Format(" hat einen Platz");

                sInfo = sInfo + System.Environment.NewLine + String.Format(" Breite des Platzes:  {0} mm", iFeldbreite);
                if (SprachTexte.Ready == true)
                {
                    if (SprachTexte.GetLanguage() == 1)
                    {
                        sInfo = System.Environment.NewLine + " Bay " + SaeuleBox.Items[SaeuleBox.SelectedIndex];
                        if (iAnzFaecher > 1)
                            sInfo += String.Format(" has {0} locations", iAnzFaecher);
                        else
                            sInfo += String.Format(" has {0} location", iAnzFaecher);

                        sInfo = sInfo + System.Environment.NewLine + String.Format(" Width of position:  {0} mm", iFeldbreite);

                    }
                    else if (SprachTexte.GetLanguage() == 2)
                    {
                        sInfo = System.Environment.NewLine + " La columna " + SaeuleBox.Items[SaeuleBox.SelectedIndex];
                        if (iAnzFaecher > 1)
                            sInfo += String.Format(" tiene {0} posiciónes", iAnzFaecher);
                        else
                            sInfo += String.Format(" tiene un posición");

                        sInfo = sInfo + System.Environment.NewLine + String.Format(" Ancho de la un posición:  {0} mm", iFeldbreite);
                    }
                    else if (SprachTexte.GetLanguage() == 3)
                    {
                        sInfo = System.Environment.NewLine + " Le compartiment " + SaeuleBox.Items[SaeuleBox.SelectedIndex];
                        if (iAnzFaecher > 1)
                            sInfo += String.Format(" comporte {0} positions", iAnzFaecher);
                        else
                            sInfo += String.Format(" comporte un position");

                        sInfo = sInfo + System.Environment.NewLine + String.Format(" Largeur du position:  {0} mm", iFeldbreite);
                    }
                }
                // One offset line is added per place, numbered from 1, and one height line per
                // level. The labels "Offset" and "Level" are the same in every language. For
                // example, 2 places and 3 levels give 2 offset lines and 3 level lines. The popup
                // stays 9 seconds.
                for (int iFeld = 1; iFeld <= iAnzFaecher; iFeld++)
                {
                    int iOffset = Whc.GetOffset(SollBereich, SollZeile, SollSaeule, iFeld);
                    sInfo = sInfo + System.Environment.NewLine + String.Format(" Offset {0}:  {1} mm", iFeld, iOffset);
                }

                sInfo += System.Environment.NewLine;
                for (int iHoehe = 1; iHoehe <= iAnzEbenen; iHoehe++)
                {
                    int iFeldhoehe = Whc.GetFeldHoehe(SollBereich, SollZeile, SollSaeule, iHoehe);
                    sInfo = sInfo + System.Environment.NewLine + String.Format(" Level {0}:  {1} mm", iHoehe, iFeldhoehe);
                }
                sInfo = sInfo + System.Environment.NewLine + " ";
                InfoTip.Show(sInfo, this, 60, 180, 9000);
            }
            catch (Exception xcp)
            {
                MessageBox.Show(xcp.Message);
            }
        }

        private void SaeuleLab_MouseLeave(object sender, EventArgs e)
        {
            SetMyToolTips();
        }

        /// <summary>
        /// Saves the XXL choice. Turning it off takes the framing from optSTX, loads the default
        /// data and disables the graphic and warehouse menus. Turning it on forces the '&lt;'
        /// '&gt;' framing. With a warehouse present, it refills the area box and enables both
        /// menus. Without one, it enables only the warehouse menu, so a file can be loaded first.
        /// </summary>
        private void XxlFormatChk_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings.Default.bXXL=this.XxlFormatChk.Checked;
                Properties.Settings.Default.Save();
                if (XxlFormatChk.Checked == false)
                {
                    this.EtxStx = this.optSTX;
                    LoadDefaultData();
                    this.graphikToolStripMenuItem.Enabled = false;
                    this.lagerdatenToolStripMenuItem.Enabled = false;
                   
                }
                else
                {
                    if (Whc != null)
                    {
                        this.EtxStx = false;
                        UpdateBereichBox();
                        this.graphikToolStripMenuItem.Enabled = true;
                        this.lagerdatenToolStripMenuItem.Enabled = true;
                      
                    }
                    else
                    {
                        this.graphikToolStripMenuItem.Enabled = false;
                        this.lagerdatenToolStripMenuItem.Enabled = true;     
                    }
                }
            }
            catch (Exception xcp)
            {
                MessageBox.Show(xcp.Message);
            }
        }
        /// <summary>
        /// Callback given to the graphic window at construction. A null sender is a send request:
        /// the window is closed and forgotten, then the event message "P" sends the position
        /// telegram and "A" sends the action telegram. Any other arguments type fails the cast and
        /// lands in the catch.
        /// </summary>
        private void EventSendTele(object sender, EventArgs e)
        {
            try
            {
                Teledata TeleData = (Teledata)sender;
                if (TeleData == null)
                {
                    if (GrafikForm != null)
                        GrafikForm.Close();

                    GrafikForm = null;
                    CustomEventArgs CusEvent = (CustomEventArgs)e;
                    if (CusEvent.Message == "P")
                        PositionOKBtn_Click(null, null);
                    else if (CusEvent.Message == "A")
                        ActionOKBtn_Click(null, null);

                    return;
                }
                // A non-null sender carries the column, place and level picked in the graphic.
                // These become the set values and are mirrored into the selection boxes.
                SollSaeule = TeleData.saeule;
                SollFach = TeleData.fach;
                SollEbene = TeleData.ebene;
                bool bliUebergabe = Whc.MitRegalvorzone(SollBereich, SollZeile);
                bool bliPlatznummerierung = Whc.Platznummerierung(SollBereich, SollZeile);

                bUebergabeSelected = false;
                // The column and place boxes are updated only when all three values are 0 or
                // greater. The level box below is always handled.
                if ((SollSaeule > -1) && (SollFach > -1) && (SollEbene > -1))
                {
                    // Setting SelectedIndex here raises the attached column and place handlers
                    // whenever the index changes. Those handlers recompute the Soll values and can
                    // refill boxes as a side effect.
                    if (bliPlatznummerierung)
                    {
                        SaeuleBox.Enabled = false;
                        if (bliUebergabe)
                        {
                            // Column 0 means a transfer place. It is stored as column 1 with the
                            // transfer flag set.
                            if (SollSaeule == 0)
                            {    // Übergabeplatz
                                bUebergabeSelected = true;
                                SollSaeule = 1;
                            }
                            else
                            {
                                SollSaeule = TeleData.saeule;
                            }
                        }
                        else
                        {
                            SollSaeule = TeleData.saeule;
                        }
                        if (SaeuleBox.Items.Count > 0)
                            SaeuleBox.SelectedIndex = 0;
                        // In place-numbering mode the column-local place is turned into the
                        // row-wide number that the place box lists. Regular places are shifted
                        // past the transfer entries: with 2 transfer places, place 3 lands at list
                        // index 4.
                        SollFach = Whc.GetFach(SollBereich, SollZeile, TeleData.saeule, TeleData.fach);

                        if ((SollFach > 0) && (SollFach <= PlatzBox.Items.Count))
                        {
                            if (bUebergabeSelected)
                            {
                                PlatzBox.SelectedIndex = SollFach - 1;
                            }
                            else
                            {
                                PlatzBox.SelectedIndex = SollFach + nAnzUebergabeplaetze - 1;
                            }
                        }
                    }
                    else
                    {
                        // Without place numbering, the column box index equals the column number
                        // when a transfer entry leads the list, and the column number minus one
                        // otherwise.
                        SaeuleBox.Enabled = true;
                        if (bliUebergabe)
                        {
                            if (SollSaeule == 0)
                            {    // Übergabeplatz
                                bUebergabeSelected = true;
                                SollSaeule = 1;
                                if (SaeuleBox.Items.Count > 0)
                                    SaeuleBox.SelectedIndex = 0;
                            }
                            else
                            {
                                SollSaeule = TeleData.saeule;
                                if (SaeuleBox.Items.Count >= TeleData.saeule)
                                    SaeuleBox.SelectedIndex = TeleData.saeule;
                            }
                        }
                        else
                        {
                            SollSaeule = TeleData.saeule;
                            if (SaeuleBox.Items.Count >= TeleData.saeule-1)
                                SaeuleBox.SelectedIndex = TeleData.saeule-1;
                        }
                        // The place box is refilled for the new column with its handler detached.
                        // SollFach keeps the telegram's place number, which is 1-based in the
                        // list.
                        this.PlatzBox.SelectedIndexChanged -= new System.EventHandler(this.PlatzBox_SelectedIndexChanged);
                        UpdatePlatzBox();
                        SollFach = TeleData.fach;
                        if ((SollFach > 0) && (SollFach <= PlatzBox.Items.Count))
                        {
                            PlatzBox.SelectedIndex = SollFach - 1;
                        }
                        this.PlatzBox.SelectedIndexChanged += new System.EventHandler(this.PlatzBox_SelectedIndexChanged);
                    }
                }
                int iSel = -1;
                // The level box is refilled detached, and the telegram's 1-based level is selected
                // only if it exists in the list.
                this.EbeneBox.SelectedIndexChanged -= new System.EventHandler(this.EbeneBox_SelectedIndexChanged);
                UpdateEbeneBox();
                SollEbene = TeleData.ebene;
                iSel = SollEbene - 1;
                if ((iSel > -1) && (iSel < EbeneBox.Items.Count))
                {
                    EbeneBox.SelectedIndex = iSel;
                }
                this.EbeneBox.SelectedIndexChanged += new System.EventHandler(this.EbeneBox_SelectedIndexChanged);

                // A status request follows only when CAN is connected or the F send button is
                // enabled. Otherwise warning 202/232 is shown.
                if (this.CanConnected || SendFBtn.Enabled)
                    SatusBtn_Click(null, null);
                else
                    ShowFehlermeldung(202, 232, 0, 0, MessageBoxIcon.Warning);
            }
            catch (Exception xcp)
            {
                MessageBox.Show(xcp.Message);
            }
        }

        /// <summary>
        /// Opens the warehouse graphic for the selected area and row. Any open window is closed
        /// first, and nothing opens without an error-free warehouse.
        /// </summary>
        private void graphikToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (GrafikForm != null)
                {
                    GrafikForm.Close();
                }
                if (Whc == null) return;

                if (Whc.LagerError) return;
               
                bool bliSollAdrOK = false;
                // The set-point address is passed to the graphic only when it is valid and its
                // displayed area and row match the boxes. In other words, the target must lie in
                // the row being drawn.
                if ((bSollwertOK == true) && (textSollBereich.Text==BereichBox.Text) && (textSollZeile.Text==ZeileBox.Text))
                    bliSollAdrOK = true;

                int iSollSaeule = -1;
                int iSollFach = -1;
                int iSollEbene = -1;


                // The current box indexes are saved first. The set-point lookup below moves the
                // selections, and they are restored before the window is built. The level is kept
                // 1-based.
                int iSelSaeule = SaeuleBox.SelectedIndex;
                int iSetSaeule = iSelSaeule;
                int iSelFach = PlatzBox.SelectedIndex;
                int iSetFach = iSelFach;
                int iSelEbene = EbeneBox.SelectedIndex + 1;
                int iSetEbene = iSelEbene;

                if (bliSollAdrOK == true)
                {
                    if (bPlatznummerierung)
                    {
                        // In place-numbering mode the set-point place is looked up by its text. A
                        // regular place becomes a 1-based row number, GetSaeule finds its column,
                        // and the places of earlier columns are subtracted. For example, with 1
                        // transfer place, index 5 is row place 5; if column 1 has 3 places and the
                        // result is column 2, the place is 2.
                        iSollFach = PlatzBox.FindStringExact(textSollPlatz.Text);
                        if (iSollFach != -1)
                        {
                            PlatzBox.SelectedIndex = iSollFach;

                            if (iSollFach >= nAnzUebergabeplaetze)
                            {
                                iSollFach = iSollFach - nAnzUebergabeplaetze+1;
                                iSollSaeule = Whc.GetSaeule(SollBereich, SollZeile, iSollFach);     // Berechnung nur innerhalb Zeilen
                                int iSum = 0;
                                for (int iSau = 1; iSau < iSollSaeule; iSau++)
                                {
                                    iSum = iSum + Whc.GetAnzFaecher(SollBereich, SollZeile, iSau);
                                }
                                iSollFach = iSollFach - iSum;
                            }

                            else if (bUebergabeplatz)
                            {
                                // Transfer places count backwards from the list position. With 2
                                // transfer places, index 0 gives 2, index 1 gives 1, and the
                                // column is 0.
                                iSollFach = nAnzUebergabeplaetze - iSollFach;
                                iSollSaeule = 0;
                            }
                            iSollEbene = EbeneBox.FindStringExact(textSollEbene.Text);
                            if (iSollEbene != -1)
                                iSollEbene = iSollEbene + 1;
                        }
                    }
                    else
                    {
                        // Without place numbering, the column comes from its own box. Index 0 with
                        // a transfer layout is the transfer column. Otherwise the index is made
                        // 1-based. A transfer place uses the same backward count as above; any
                        // other place is index plus one.
                        iSollSaeule = SaeuleBox.FindStringExact(textSollSaule.Text);
                        if (iSollSaeule > -1)
                        {
                            SaeuleBox.SelectedIndex = iSollSaeule;

                            bool bliUebergabeSelected = false;
                            if (!bUebergabeplatz)   // Kein Übergabeplatz
                            {
                                iSollSaeule = iSollSaeule + 1;
                            }
                            else if (iSollSaeule == 0)
                            {
                                bliUebergabeSelected = true;
                            }
                            iSollFach = PlatzBox.FindStringExact(textSollPlatz.Text);
                            if (iSollFach != -1)
                            {
                                PlatzBox.SelectedIndex = iSollFach;

                                if (bliUebergabeSelected)
                                    iSollFach = nAnzUebergabeplaetze - iSollFach;
                                else
                                    iSollFach = iSollFach + 1;


                                iSollEbene = EbeneBox.FindStringExact(textSollEbene.Text);
                                if (iSollEbene != -1)
                                    iSollEbene = iSollEbene + 1;
                            }
                        }

                    }
                }
 
                // The current selection goes through the same conversions to get the column, place
                // and level the graphic highlights.
                if (bPlatznummerierung)
                {
                    if (bUebergabeplatz)    // Übergabeplatz
                    {
                        iSelSaeule = 0;		// Übergabeplatz
                        if (iSelFach < nAnzUebergabeplaetze)
                        {
                            iSelFach = nAnzUebergabeplaetze - iSelFach;	// Ueergabeplatz
                        }
                        else
                        {
                            iSelFach = iSelFach - nAnzUebergabeplaetze + 1;
                            iSelSaeule = Whc.GetSaeule(SollBereich, SollZeile, iSelFach);     // Berechnung nur innerhalb Zeilen
                            int iSum = 0;
                            for (int iSau = 1; iSau < iSelSaeule; iSau++)
                            {
                                iSum = iSum + Whc.GetAnzFaecher(SollBereich, SollZeile, iSau);
                            }
                            iSelFach = iSelFach - iSum;
                        }

                    }
                    else
                    {    // Kein Übergabeplatz
                        // Without transfer places, the list index becomes a 1-based row place, is
                        // split into column and local place, and the column is then lowered by
                        // one. In the transfer branch above, the column stays as GetSaeule returns
                        // it.
                        iSelFach++;
                        iSelSaeule = Whc.GetSaeule(SollBereich, SollZeile, iSelFach);     // Berechnung nur innerhalb Zeilen
                        int iSum = 0;
                        for (int iSau = 1; iSau < iSelSaeule; iSau++)
                        {
                            iSum = iSum + Whc.GetAnzFaecher(SollBereich, SollZeile, iSau);
                        }
                        iSelFach = iSelFach - iSum;

                        if (iSelSaeule > 0)
                            iSelSaeule--;
                    }
                }
                else
                {
                    // Without place numbering, column index 0 uses the transfer-place mapping for
                    // the place. Every other column takes the list index plus one.
                    if (iSelSaeule == 0)
                    {	// Ueergabeplatz
                        if (iSelFach < nAnzUebergabeplaetze)
                        {
                            iSelFach = nAnzUebergabeplaetze - iSelFach;
                        }
                        else
                        {
                            iSelFach = iSelFach - nAnzUebergabeplaetze + 1;
                        }
                    }
                    else
                    {
                        iSelFach++;
                    }
                }
                 if (bliSollAdrOK == true)
                 {
                     // Restoring the saved indexes raises the attached box handlers, which
                     // recompute the Soll values from the restored selection.
                     SaeuleBox.SelectedIndex = iSetSaeule;
                     PlatzBox.SelectedIndex = iSetFach;
                     EbeneBox.SelectedIndex = iSetEbene-1;
                     // The longer constructor also receives the set-point column, place and level.
                     // The shorter one receives only the current selection.
                     GrafikForm = new LagerGrafik(new System.EventHandler(this.EventSendTele), SollBereich, SollZeile, bPlatznummerierung, SollAuftrag, SprachTexte, iSelSaeule, iSelFach, iSelEbene, iSollSaeule, iSollFach, iSollEbene, PalettenImg.Image);   // Fenster anzeigen
                 }
                 else
                 {
                     GrafikForm = new LagerGrafik(new System.EventHandler(this.EventSendTele), SollBereich, SollZeile, bPlatznummerierung, SollAuftrag, SprachTexte, iSelSaeule, iSelFach, iSelEbene);   // Fenster anzeigen
                 }
                 // The window first covers the first screen. If the row is wider than the screen
                 // in proportion, the width shrinks by 10 and the height follows the row's ratio
                 // plus 60. On a 1920x1080 screen with a row ratio of 5.0, that gives 1910x444.
                 GrafikForm.Size = new System.Drawing.Size(Screen.AllScreens[0].Bounds.Width, Screen.AllScreens[0].Bounds.Height);
                 double dVerhZeil = (double)Whc.GetZeilenbreite(SollBereich, SollZeile) / (double)Whc.GetZeilenHoehe(SollBereich, SollZeile);
                 double dVerhScreen = (double)GrafikForm.Size.Width / (double)GrafikForm.Size.Height;
                 if (dVerhZeil > dVerhScreen)
                     GrafikForm.Size = new System.Drawing.Size(GrafikForm.Size.Width - 10, (int)(GrafikForm.Size.Width / dVerhZeil) + 60);
                 // The warehouse is handed over after sizing and before the window is shown.
                 GrafikForm.SetLager(Whc);
                 GrafikForm.Show();
            }
            catch (Exception xcp)
            {
                MessageBox.Show(xcp.Message);
            }
        }

  
        private void BereichBox_TextUpdate(object sender, EventArgs e)
        {
        }

        private void BaudComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshes the connect text whenever the baud selection changes.
            UpdateConnectText();
        }

        bool SetMyToolTips()
        {
            // All tooltips are removed first. Labels therefore show none until the language texts
            // are ready, and the method then returns false.
            this.InfoTip.RemoveAll();

            if (this.SprachTexte.Ready == true)
            {
                // Sets label1's tooltip to text ID201 followed by " 9600" and reports success.
                string sInfo = SprachTexte.GetTextFrom("ID201");
                sInfo += " 9600";
                this.InfoTip.SetToolTip(this.label1, sInfo);
                sInfo = SprachTexte.GetTextFrom("ID201");
                sInfo += " 8";
             return true;
            }
            return false;
        }

        private void TerminalForm_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the form itself rebuilds the tooltips as well.
            SetMyToolTips();
        }



    }
}
