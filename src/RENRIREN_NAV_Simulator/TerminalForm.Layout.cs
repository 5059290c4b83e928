/*
 * Fills the five location combo boxes (area, row, column, place, level) either from a vlf
 * configuration held in Whc or from fixed default lists built by UpdateComboDefault. Defaults are
 * used when XxlFormatChk is unchecked or no usable configuration is loaded. LoadDefData builds the
 * configuration from a file and falls back to LoadDefaultData when it reports LagerError. The
 * Update*Box methods must run from area down to level, because each reads the selections
 * SollBereich, SollZeile, SollSaeule and SollFach and the flags bUebergabeplatz and
 * bPlatznummerierung set by the methods before it. Labels come from comma-separated SymbolList
 * entries, and a value above 50 picks a default list instead of an entry. CreateSollString checks
 * five given labels against the same tables, writes csSollPosition and colours the target labels
 * green or red.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : Form
    {
        /// <summary>
        /// Loads the vlf configuration from filename into Whc and puts the bare file name into the
        /// window title. If the file yields a configuration with LagerError, it shows a warning,
        /// switches every combo to its default list and unchecks XxlFormatChk.
        /// </summary>
        private void LoadDefData(String filename)
        {
            // Any exception is swallowed, so the combos and the title stay as far as the steps had
            // got.
            try
            {
                // All five combos are emptied first. On success they stay empty here, and only the
                // failure path refills them through LoadDefaultData.
                BereichBox.Items.Clear();
                ZeileBox.Items.Clear();
                SaeuleBox.Items.Clear();
                PlatzBox.Items.Clear();
                EbeneBox.Items.Clear();

                Whc = new WhcKonfig(filename);
                String csTemp, csOutText, csTemp2;
                // Whc is set to null before the fallback so that the later Whc == null checks send
                // every combo to its defaults.
                if (Whc == null || Whc.LagerError == true)
                {
                    Whc = null;
                    LoadDefaultData();
                    XxlFormatChk.Checked = false;

                    // The German texts are used unless SprachTexte is ready. In that case the
                    // title is ID222 and the message joins ID224, the file name, ID225, a line
                    // break and ID240.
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

                    // Returning here keeps the previous window title and leaves the graphic menu
                    // disabled, as LoadDefaultData sets it.
                    return;
                }

                //extract filename and modify headline of simulator

                int nLen = filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1;
                // LastIndexOf returns -1 when there is no separator, so nLen is already 0 after
                // the +1 and never negative; this guard never fires.
                if (nLen < 0)
                    nLen = 0;
                // nLen2 is the length of the bare file name. For a path like C:\lager\a.vlf the
                // last separator is at 8, so nLen is 9 and nLen2 is 5.
                int nLen2 = filename.Length - nLen;
                // Names longer than 75 characters are cut to their first 68 characters plus "...".
                // An 80-character name shows 68 characters and the dots. The else below has no
                // braces and is followed by a blank line, but the next assignment is still its
                // body.
                if (nLen2 > 75)
                {
                    nLen2 = 68;
                    this.Text = "RENRIREN Navigation Truck Simulator 2     |      " +
                                filename.Substring(nLen, nLen2) + "...";
                }
                else

                this.Text = "RENRIREN Navigation Truck Simulator 2     |      " +
                            filename.Substring(nLen, nLen2);

                // A graphic window built for the previous configuration is closed and dropped so
                // that it is created again for the new file.
                if (GrafikForm != null)
                    GrafikForm.Close();

                GrafikForm = null;
                // LagerError is always false on this path, because the error case returned
                // earlier, so the graphic menu ends up enabled.
                graphikToolStripMenuItem.Enabled = 
                    !Whc.LagerError;
            }
            catch { }
        }        


        /// <summary>
        /// Puts every combo into its default list, disables the graphic and warehouse-data menus,
        /// and selects a starting item in each box.
        /// </summary>
        private void LoadDefaultData()
        {
            try
            {
                // The graphic window belongs to the configuration being replaced, so it is closed
                // before the lists change.
                if (GrafikForm != null)
                    GrafikForm.Close();
                GrafikForm = null;

                //first, fill all fields with the default values
                UpdateComboDefault(BereichBox, 61);
                // Codes 61, 60, 62 and 63 give these lists: areas 1 to 10, rows and places 1 to
                // 99, columns as "***", "**-" and then 0 to 99, and levels 0 to 20.
                UpdateComboDefault(ZeileBox, 60);
                UpdateComboDefault(SaeuleBox, 62);
                UpdateComboDefault(PlatzBox, 60);
                UpdateComboDefault(EbeneBox, 63);

                // With no configuration there is no graphic and no warehouse data to show.
                graphikToolStripMenuItem.Enabled = false;
                lagerdatenToolStripMenuItem.Enabled = false;

                //select the first items in the combo boxes
                if (BereichBox.Items.Count > 0)
                    BereichBox.SelectedIndex = 0;
                if (ZeileBox.Items.Count > 0)
                    ZeileBox.SelectedIndex = 0;
                // In the list built for code 62, index 3 is the item "1", which follows "***",
                // "**-" and "0". The count test only guards a box that stayed empty.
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


        /// <summary>
        /// Fills BereichBox with the area labels of the configuration, or with the defaults, and
        /// sets the target area SollBereich to 1 when labels were read.
        /// </summary>
        private void UpdateBereichBox()
        {
            try
            {
                // With the XXL check box off, the defaults 1 to 10 are used whether or not a
                // configuration is loaded.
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
                    // The check box is cleared so that the form no longer shows the XXL format
                    // without a configuration behind it.
                    XxlFormatChk.Checked = false;
                    return;
                }
                
                // An erroneous configuration is discarded and the box is left as it was. Later
                // calls then take the Whc == null path.
                if (Whc.LagerError == true)
                {
                    Whc = null;
                    XxlFormatChk.Checked = false;
                    return;
                }
                
                BereichBox.Items.Clear();

                // A BereichsNrKr above 50 names a default list for UpdateComboDefault. A value
                // from 1 up to SymbolList.Count is a 1-based index into SymbolList. Any other
                // value leaves the box cleared.
                if (Whc.BereichsNrKr > 50)
                    UpdateComboDefault(BereichBox, Whc.BereichsNrKr);
                else if (Whc.BereichsNrKr <= Whc.SymbolList.Count)
                {
                    // When MaxBereiche is 0 or less, the box stays cleared and only the texts are
                    // refreshed.
                    if (Whc.MaxBereiche > 0)
                    {
                        String csSubString = (String)Whc.SymbolList[Whc.BereichsNrKr - 1];
                        String[] sSubStrings = csSubString.Split(',');
                        // The entry must have more fields than there are areas, because field 0 is
                        // never an area label. For example, MaxBereiche 3 needs at least "x,A,B,C"
                        // with four fields, and A, B and C are then added.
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
                                // A label that appears more than once is added only once, so the
                                // box can hold fewer items than MaxBereiche.
                                if (BereichBox.FindStringExact(sSubStrings[j]) == -1)
                                    BereichBox.Items.Add(sSubStrings[j]);
                            }
                            // The loop always adds at least field 1, so index 0 exists here. The
                            // first area becomes the target, and an open graphic window is told
                            // about it.
                            BereichBox.SelectedIndex = 0;
                            SollBereich = 1;
                            if (GrafikForm != null)
                                GrafikForm.SetBereich(SollBereich);
                        }
                        else
                        {
                            // The formatted message gets MaxBereiche as {0} and the field count of
                            // the entry as {1}.
                            String csOutText = "Es sind mehr Bereiche ({0}) definiert als im Nummernkreis ({1}) angegeben !";
                            String csTemp = "FEHLER in der vlf-Datei";
                            if (SprachTexte.Ready)
                            {
                                csTemp = SprachTexte.GetTextFrom("ID222");
                                csOutText = SprachTexte.GetTextFrom("ID203");
                            }
                            MessageBox.Show( string.Format(csOutText, Whc.MaxBereiche, sSubStrings.Length),
                                             csTemp, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // After this warning the box stays cleared; only the control texts are
                            // refreshed.
                            UpdateControlText();
                            return;
                        }
                    }
                }
                UpdateControlText();
            }
            catch
            {
                // An exception while filling switches the status icon from good to bad. If a COM
                // or CAN connection is open, ConnectBtn_Click is called, and then message 202/231
                // is shown as a warning.
                goodBox.Visible = false;
                badBox.Visible = true;
                if (ComConnected || CanConnected)
                    ConnectBtn_Click(null, null);
                ShowFehlermeldung(202, 231, 0, 0,
                                   MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Fills ZeileBox with the row labels of area SollBereich, with one item per row number so
        /// that list position j-1 stands for row j. It then targets row 1 and works out the row
        /// flags.
        /// </summary>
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

                // Unlike in UpdateBereichBox, the check box stays checked here when there is no
                // configuration.
                if (Whc == null)
                {
                    UpdateComboDefault(ZeileBox, 60);
                    UpdateControlText();
                    return;
                }
                                
                // An erroneous configuration leaves the box and the texts unchanged.
                if (Whc.LagerError == true)
                {
                    return;
                }
                
                // When SollBereich is 0 or less, filling is skipped and only the texts are
                // refreshed.
                if (SollBereich > 0)
                {
                    //Nummernkreis-Daten prüfen, ob Daten vorliegen
                    //wenn nicht, Defaultwerte setzen
                    ZeileBox.Items.Clear();

                    // ZB is read with the 1-based area number. A value above 50 picks a default
                    // list, 1 up to SymbolList.Count picks an entry, and 0 or less leaves the box
                    // cleared with no new target row.
                    Int32 index = Whc.ZB[SollBereich];
                    if (index > 0)
                    {
                        if (index > 50)
                            UpdateComboDefault(ZeileBox, index);
                        else if (index <= Whc.SymbolList.Count)
                        {
                            String csSubString = (String)Whc.SymbolList[index - 1];
                            String[] sSubStrings = csSubString.Split(',');
                            // As with areas, field 0 is skipped, so MaxZeilen rows need at least
                            // MaxZeilen+1 fields.
                            if (Whc.MaxZeilen[SollBereich] < sSubStrings.Length)
                            {//moeglich beide Bereichsnummern im VLF, Normal oder XXL-Format
                                //SymbolListen besteht grundsaetzlich aus 1 oder 2 BereichsNrKr SchaltungsListen
                                //das erste Element in den SchalterStrings sind die Bereichsnummern,
                                //die folgenden Eintraege sind die Schalterzeilen zum aktuellen Bereichsnummer-Wert
                                //die folgenden Eintraege sind die Bezeichnungen der Bereichsnummern
                                int j;
                                // Duplicates are not filtered here, so every row from 1 to
                                // MaxZeilen gets exactly one item and positions stay aligned with
                                // row numbers.
                                for (j = 1; j <= Whc.MaxZeilen[SollBereich]; j++)
                                {//aus den weiteren Elementen koennen nur Bezeichungen stehen, Bereiche, Zeilen, Saeulen, Plaetze, Ebenen
                                    // bVirtuelleZeile is indexed from 0 in both dimensions, hence
                                    // the -1 on area and row. A virtual row shows the placeholder
                                    // in place of its label.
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
                                // The formatted message gets MaxZeilen of the area as {0} and the
                                // field count as {1}. The box then stays cleared.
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
                        // Row 1 becomes the target even when the list came from a default code or
                        // the entry index was past SymbolList.
                        if (ZeileBox.Items.Count > 0)
                            ZeileBox.SelectedIndex = 0;
                        SollZeile = 1;
                        if (GrafikForm != null)
                            GrafikForm.SetZeile(SollZeile);

                        // Both flags are worked out for row 1 and kept in fields. UpdateSaeuleBox
                        // reads bPlatznummerierung and UpdatePlatzBox reads both, so this method
                        // has to run before them.
                        bUebergabeplatz = Whc.MitRegalvorzone(SollBereich, SollZeile);
                        bPlatznummerierung = Whc.Platznummerierung(SollBereich, SollZeile);
                    }
                }
                UpdateControlText();
            }
            catch { }
        }


        /// <summary>
        /// Fills SaeuleBox with the column labels of the targeted row. Field 0 goes in front as
        /// column zero when the row has a front zone and no continuous numbering. The target column
        /// is set to 1.
        /// </summary>
        private void UpdateSaeuleBox()
        {
            try
            {
                // In the code-62 list, index 3 is "1", which matches SollSaeule being set to 1.
                if (XxlFormatChk.Checked == false)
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
                
                // An erroneous configuration leaves the box and the texts unchanged.
                if (Whc.LagerError == true)
                {
                    return;
                }

                // Both an area and a row must be targeted. Otherwise only the texts are refreshed.
                if (SollBereich > 0 && SollZeile > 0)
                {
                    //Nummernkreis-Daten prüfen, ob Daten vorliegen
                    //wenn nicht, Defaultwerte setzen
                    SaeuleBox.Items.Clear();

                    // A virtual row gets a single placeholder column, and the method returns
                    // without refreshing the texts.
                    if (Whc.bVirtuelleZeile[SollBereich - 1, SollZeile - 1] == true)
                    {
                        SaeuleBox.Items.Add("- - - - -");
                        SollSaeule = 1;
                        SaeuleBox.SelectedIndex = 0;
                        return;
                    }

                    // The row's index comes from ZT of the area together with the row number.
                    // Above 50 it picks a default list, and from 1 to Count it picks a SymbolList
                    // entry.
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
                            // bPlatznummerierung is the field last set by UpdateZeilenBox or
                            // UpdateEbeneBox and is not recomputed here. Field 0 goes first and
                            // takes one of the nMaxFelder slots, so GetMaxFelder 11 leaves 10
                            // labels, taken from fields 1 to 10.
                            if (bUebergabeplatz && bPlatznummerierung == false)
                            {
                                SaeuleBox.Items.Add(sSubStrings[0]);
                                nMaxFelder--;
                            }
                            // The entry needs a field for each remaining column beyond field 0.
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
                                // Unlike the area and row methods, this one carries on after the
                                // warning with whatever was already added, and goes on to select
                                // an item.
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

                        // When field 0 was added at position 0, index 1 is the first regular
                        // column. Otherwise index 0 is.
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
                            // An empty result still gets a "*" item so that the box has a
                            // selection. SollSaeule is left unchanged in this case.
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
        /// Fills PlatzBox with the place labels for the targeted row and column. Along the way it
        /// rebuilds strPlatz, the list of place labels, and strEbene, the list of level labels, for
        /// every place it reads. The order of the steps matters because later steps use flags and
        /// indexes found earlier.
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

                // With no configuration the check box is cleared and the defaults 1 to 99 are
                // used.
                if (Whc == null)
                {
                    XxlFormatChk.Checked = false;
                    UpdateComboDefault(PlatzBox, 60);
                    UpdateControlText();
                    return;
                }

                // The erroneous configuration is dropped here, but XxlFormatChk stays checked and
                // the box keeps its items.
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
                        // A virtual row has a single placeholder place, and the method returns
                        // without refreshing the texts.
                        PlatzBox.Items.Clear();
                        PlatzBox.Items.Add("- - - - -");
                        SollFach = 1;
                        PlatzBox.SelectedIndex = 0;
                        return;
                    }

                    Int32 index = 0;

                    // The return value of this call is not used. The flag is read again further
                    // down and assigned to bUebergabeplatz.
                    Whc.MitRegalvorzone(SollBereich, SollZeile);
                    // This local flag chooses the lookup chain and the front-zone rule. The list
                    // size further down reads the field bPlatznummerierung instead.
                    Boolean bPlatznummerierungLokal = Whc.Platznummerierung(SollBereich, SollZeile);
                    
                    if (bPlatznummerierungLokal == false)
                    {
                        // Without continuous numbering, the place list is reached in three
                        // lookups. The row in ZZ gives a type, that type with SollSaeule in ZF
                        // gives an id, and that id in FT at 0 gives the SymbolList index.
                        Int32 nZfTyp = Whc.GetNummernKreis(Whc.ZZ[SollBereich], SollZeile);  //ZF-Typ der Zeile
                        Int32 nZf = Whc.GetNummernKreis(Whc.ZF[nZfTyp], SollSaeule);            //ZF der Zeile
                        index = Whc.GetNummernKreis(Whc.FT[nZf], 0);
                    }
                    else
                    {
                        // With continuous numbering, the row's ZT entry is used. This is the same
                        // index UpdateSaeuleBox lists its columns from.
                        index = Whc.GetNummernKreis(Whc.ZT[SollBereich], SollZeile);
                    }

                    // When the index is 0 or less, the box keeps its old items and strPlatz and
                    // strEbene are not reset.
                    if (index > 0)
                    {
                        PlatzBox.Items.Clear();
                        strPlatz.Clear();
                        strEbene.Clear();
                        // nAnzUebergabeplaetze counts the front-zone places found below. It stays
                        // 0 when the row has no front zone.
                        nAnzUebergabeplaetze = 0;

                        // A default list leaves strPlatz and strEbene empty.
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
                                // The front zone is looked up at column 0. An id of 0 means there
                                // is no front-zone entry, and that case is counted as one transfer
                                // place.
                                Int32 nZf = Whc.GetNummernKreis(Whc.ZF[nZfTyp], 0);                    //ZF der Zeile über der 0 Zeile
                                if (nZf != 0)
                                {
                                    String csSubString = (String)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[nZf], 0) - 1];
                                    sSubStrings = csSubString.Split(',');
                                    nMaxFelder = Whc.GetAnzFaecher(SollBereich, SollZeile, 0);
                                    // Up to GetAnzFaecher at column 0 labels are read, starting at
                                    // field 1.
                                    for (i = 1; i < sSubStrings.Length && i <= nMaxFelder; i++)
                                    {//nur die Feld Bezeichungen im DropDown anzeigen, nicht die Skalierung der Ebenen
                                        if (PlatzBox.FindStringExact(sSubStrings[i]) == -1)
                                        {
                                            nAnzUebergabeplaetze++;
                                            // Without continuous numbering, front-zone places are
                                            // shown only while column 0 is targeted. They are
                                            // always counted, recorded in strPlatz and have their
                                            // levels collected.
                                            if (bPlatznummerierungLokal == false)
                                            {//nur 1 bzw. 2 Plätze vor die ers(n)e Regalständer einfügen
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

                            // The regular places are read from the entry index chosen above.
                            string csSubString1 = (String)Whc.SymbolList[index - 1];
                            sSubStrings = csSubString1.Split(',');

                            // With continuous numbering the whole row's compartment count is used;
                            // otherwise only the count of SollSaeule is. For example,
                            // GetAnzFaecher 4 lists fields 1 to 4.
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
                                    
                                    // AddEbenen receives the place number j as its third argument,
                                    // which it uses as the ZF key.
                                    AddEbenen(SollBereich, SollZeile, j);
                                   }
                            }

                            //Bedingungen müssen erfüllt sein !
                            //1. muss Regalvorzone definiert sein
                            //2. Platznummerierung 1 (durchgehend) muss im VLF definiert sein
                            //im Anschluss der Regalvorzone muss durchgehend die Nummerierung weitergehen
                            if (bPlatznummerierung == true && Whc.UebergabeHinten(SollBereich, SollZeile) == true)
                            {
                                // The rear places sit in the column after the last regular one.
                                // With a front zone, one column is subtracted, so GetMaxFelder 12
                                // gives column 11.
                                nMaxFelder = Whc.GetMaxFelder(SollBereich, SollZeile); //maximale Säulennummer
                                if (bUebergabeplatz == true)
                                    nMaxFelder--;

                                Int32 nZfTyp = Whc.GetNummernKreis(Whc.ZZ[SollBereich], SollZeile);   //ZF-Typ der Zeile
                                Int32 nZf = Whc.GetNummernKreis(Whc.ZF[nZfTyp], nMaxFelder);   //ZF der Zeile hinter der letzten Zeile

                                // If the rear column resolves to the same entry as the row, its
                                // labels would only repeat those already listed. It is read only
                                // when the entry differs.
                                if (index != Whc.GetNummernKreis(Whc.FT[nZf], 0))
                                {   //nur wenn in der Regalvorzone nicht das gleiche definiert ist, wie danach
                                    String csSubString2 = (String)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[nZf], 0) - 1];
                                    sSubStrings = csSubString2.Split(',');
                                    // nMaxFelder now becomes the compartment count of that rear
                                    // column.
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
                        // The first place is selected whenever anything was listed.
                        if (PlatzBox.Items.Count > 0)
                            PlatzBox.SelectedIndex = 0;
                        
                        // SollFach is kept as long as it fits the new list. For example, SollFach
                        // 5 with three places becomes 1.
                        if (SollFach < 1 || SollFach > PlatzBox.Items.Count)
                            SollFach = 1;
                    }
                }
                UpdateControlText();
            }
            catch { }
        }

        /// <summary>
        /// Checks the labels b, z, s, p and e against the configuration and builds csSollPosition
        /// in the form ";b;z;s;p;e;". Every part from the first failing one onward becomes "?". The
        /// five target labels are coloured green for resolved parts and red for the rest, and the
        /// result is true only when all parts resolve.
        /// </summary>
        private bool CreateSollString(bool bMitSaule, string b, string z, string s, string p, string e)
        {
            int nIndex;
            string[] csBereich;
            int nBereichIndex;
            int nTyp;
            int nZeileIndex;
            int nSaeulenNr;
            int saeule;
            int nKreis = 0;
            int nZfID;
            int nZzID;
            try
            {
                nIndex = 0;
                // Without a usable configuration the method returns false and leaves
                // csSollPosition and the label colours unchanged.
                if (Whc == null)
                {
                    return false;
                }
                if (Whc.LagerError)
                {
                    return false;
                }
                // A default area list cannot be resolved, so every part becomes "?" while the
                // label colours stay as they were.
                if (Whc.BereichsNrKr > 50)
                {
                    csSollPosition = ";?;?;?;?;?;";
                    return false;
                }
                // An area entry past SymbolList, or no areas at all, marks every part red and
                // selects error entry 2.
                if (Whc.BereichsNrKr > Whc.SymbolList.Count || Whc.MaxBereiche < 1)
                {
                    labelSBereich.ForeColor = Color.Red;
                    labelSZeile.ForeColor = Color.Red;
                    labelSSaule.ForeColor = Color.Red;
                    labelSPlatz.ForeColor = Color.Red;
                    labelSEbene.ForeColor = Color.Red;
                    csSollPosition = ";?;?;?;?;?;";
                    FehlerComboBox.SelectedIndex = 2;
                    return false;
                }
                // Each part is resolved the same way: the SymbolList entry is split and the
                // label's position is taken. For example, b "B" in "x,A,B,C" gives area 2.
                csBereich = ((string)Whc.SymbolList[Whc.BereichsNrKr - 1]).Split(',');
                nIndex = Array.IndexOf(csBereich, b);
                // A position beyond MaxBereiche is rejected even though the label exists in the
                // entry.
                if (nIndex < 0 || Whc.MaxBereiche < nIndex)
                {
                    labelSBereich.ForeColor = Color.Red;
                    labelSZeile.ForeColor = Color.Red;
                    labelSSaule.ForeColor = Color.Red;
                    labelSPlatz.ForeColor = Color.Red;
                    labelSEbene.ForeColor = Color.Red;
                    FehlerComboBox.SelectedIndex = 2;
                    csSollPosition = ";?;?;?;?;?;";
                    return false;
                }
                // nIndex is reused for every later lookup, so the area index is kept here.
                nBereichIndex = nIndex;
                nTyp = Whc.ZB[nBereichIndex];
                // The area's ZB value must be a valid SymbolList index here, so a default-list
                // code above 50 fails.
                if (nTyp < 1 || nTyp > Whc.SymbolList.Count)
                {
                    labelSBereich.ForeColor = Color.Green;
                    labelSZeile.ForeColor = Color.Red;
                    labelSSaule.ForeColor = Color.Red;
                    labelSPlatz.ForeColor = Color.Red;
                    labelSEbene.ForeColor = Color.Red;
                    csSollPosition = ";" + b + ";?;?;?;?;";
                    FehlerComboBox.SelectedIndex = 2;
                    return false;
                }
                string[] csZeile = ((string)Whc.SymbolList[nTyp - 1]).Split(',');
                nIndex = Array.IndexOf(csZeile, z);
                // A row position beyond MaxZeilen of that area is rejected.
                if (nIndex < 0 || Whc.MaxZeilen[nBereichIndex] < nIndex)
                {
                    labelSBereich.ForeColor = Color.Green;
                    labelSZeile.ForeColor = Color.Red;
                    labelSSaule.ForeColor = Color.Red;
                    labelSPlatz.ForeColor = Color.Red;
                    labelSEbene.ForeColor = Color.Red;
                    csSollPosition = ";" + b + ";?;?;?;?;";
                    FehlerComboBox.SelectedIndex = 2;
                    return false;
                }
                nZeileIndex = nIndex;
                // With no column given, nSaeulenNr stays 1 and is used as the column for the
                // level lookup.
                nSaeulenNr = 1;
                if (bMitSaule)
                {
                    // The column label is searched in the row's ZT entry, and its position must
                    // not exceed GetMaxFelder for the row.
                    nKreis = Whc.GetNummernKreis(Whc.ZT[nBereichIndex], nZeileIndex);
                    if (nKreis < 1 || nKreis > Whc.SymbolList.Count)
                    {
                        labelSBereich.ForeColor = Color.Green;
                        labelSZeile.ForeColor = Color.Green;
                        labelSSaule.ForeColor = Color.Red;
                        labelSPlatz.ForeColor = Color.Red;
                        labelSEbene.ForeColor = Color.Red;
                        csSollPosition = ";" + b + ";" + z + ";?;?;?;";
                        FehlerComboBox.SelectedIndex = 2;
                        return false;
                    }
                    string[] csSaeule = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nIndex = Array.IndexOf(csSaeule, s);
                    if (nIndex < 0 || Whc.GetMaxFelder(nBereichIndex, nZeileIndex) < nIndex)
                    {
                        labelSBereich.ForeColor = Color.Green;
                        labelSZeile.ForeColor = Color.Green;
                        labelSSaule.ForeColor = Color.Red;
                        labelSPlatz.ForeColor = Color.Red;
                        labelSEbene.ForeColor = Color.Red;
                        csSollPosition = ";" + b + ";" + z + ";?;?;?;";
                        FehlerComboBox.SelectedIndex = 2;
                        return false;
                    }
                    // With b "1", z "2" and s "3" the string is now ";1;2;3;". Without a column,
                    // "*" fills the column slot.
                    csSollPosition = ";" + b + ";" + z + ";" + s + ";";
                    nSaeulenNr = nIndex;
                }
                else
                {
                    csSollPosition = ";" + b + ";" + z + ";*;";
                }
                // The place is tried in three sources in turn: the rack front zone (column 0), the
                // regular column, and the rear transfer place. The first match sets
                // bPlatzGefunden.
                int nZielpos = -1;
                int nCount = 0;
                bool bPlatzGefunden = false;
                // The front zone is tried first, even when a column was given. A hit there sets
                // nCount to the place's position in that list.
                if (Whc.MitRegalvorzone(nBereichIndex, nZeileIndex))
                {
                    nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nZeileIndex);
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], 0);
                    nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 0);
                    string[] csEbene = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nIndex =  Array.IndexOf(csEbene, p);
                    if (nIndex > -1)
                    {
                        csSollPosition += p;
                        nCount = nIndex;
                        bPlatzGefunden = true;
                    }

                }
                if (!bPlatzGefunden)
                {
                    // With a column the place list comes through ZZ, ZF at that column and FT.
                    // Without a column it comes from the row's ZT entry.
                    if (bMitSaule)
                    {
                        nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nZeileIndex);
                        nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nSaeulenNr);
                        nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 0);
                    }
                    else
                    {
                        nKreis = Whc.GetNummernKreis(Whc.ZT[nBereichIndex], nZeileIndex);
                    }
                    // If the regular entry is out of range, the column label turns red too, and
                    // the string ends in "?;?;".
                    if (nKreis < 1 || nKreis > Whc.SymbolList.Count)
                    {
                        labelSBereich.ForeColor = Color.Green;
                        labelSZeile.ForeColor = Color.Green;
                        labelSSaule.ForeColor = Color.Red;
                        labelSPlatz.ForeColor = Color.Red;
                        labelSEbene.ForeColor = Color.Red;
                        csSollPosition += "?;?;";
                        FehlerComboBox.SelectedIndex = 2;
                        return false;
                    }
                    string[] csEbene = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nIndex = Array.IndexOf(csEbene, p);
                    if (nIndex > -1)
                    {
                        csSollPosition += p;
                        nCount = nIndex;
                        bPlatzGefunden = true;
                    }
                }
                // The rear column is searched only when no column was given and the row has a rear
                // transfer place. nKreis still holds the regular entry from the step above, so a
                // rear entry identical to it is skipped.
                if (!bPlatzGefunden && !bMitSaule && Whc.UebergabeHinten(nBereichIndex, nZeileIndex))
                {
                    nZielpos = Whc.GetMaxFelder(nBereichIndex, nZeileIndex);
                    if (Whc.MitRegalvorzone(nBereichIndex, nZeileIndex))
                    {
                        nZielpos--;
                    }
                    nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nZeileIndex);
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nZielpos);
                    if (nKreis != Whc.GetNummernKreis(Whc.FT[nZfID], 0))
                    {
                        string[] csEbene = ((string)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[nZfID], 0) - 1]).Split(',');
                        nIndex = Array.IndexOf(csEbene, p);
                        if (nIndex > -1)
                        {
                            csSollPosition += p;
                            nSaeulenNr = nZielpos;
                            // A rear hit counts after every regular compartment. For example, 20
                            // compartments with a front zone give nCount 21.
                            nCount = Whc.GetAnzGesamtFaecher(nBereichIndex, nZeileIndex);
                            if (Whc.MitRegalvorzone(nBereichIndex, nZeileIndex))
                            {
                                nCount++;
                            }
                            bPlatzGefunden = true;
                        }
                    }
                }
                // No source held the place, so place and level are red and error entry 2 is
                // selected.
                if (!bPlatzGefunden)
                {
                    labelSBereich.ForeColor = Color.Green;
                    labelSZeile.ForeColor = Color.Green;
                    labelSSaule.ForeColor = Color.Green;
                    labelSPlatz.ForeColor = Color.Red;
                    labelSEbene.ForeColor = Color.Red;
                    csSollPosition += "?;?;";
                    FehlerComboBox.SelectedIndex = 2;
                    return false;
                }
                // The first level attempt uses nCount, the place position, as the ZF key and reads
                // the level list from FT at 1.
                nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nZeileIndex);
                nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nCount);
                nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                if (nKreis > 0 && nKreis <= Whc.SymbolList.Count)
                {
                    string[] csEbene = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nIndex = Array.IndexOf(csEbene, e);
                    if (nIndex > -1)
                    {
                        labelSBereich.ForeColor = Color.Green;
                        labelSZeile.ForeColor = Color.Green;
                        labelSSaule.ForeColor = Color.Green;
                        labelSPlatz.ForeColor = Color.Green;
                        labelSEbene.ForeColor = Color.Green;
                        // With p "5" and e "2" the string becomes ";1;2;3;5;2;".
                        csSollPosition += ";" + e + ";";
                        return true;
                    }
                }
                // Second attempt: with a column, use nSaeulenNr. Without one, map the place index
                // to its column through GetSaeule.
                if (bMitSaule)
                {
                    // nZzID still holds the value from the first level attempt.
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nSaeulenNr);
                    nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                }
                else
                {
                    // GetSaeule maps the place position to its column, and that column is then
                    // used as the ZF key.
                    saeule = Whc.GetSaeule(nBereichIndex, nZeileIndex, nCount);
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], saeule);
                    nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                }
                if (nKreis > 0 && nKreis <= Whc.SymbolList.Count)
                {
                    string[] csEbene = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nIndex = Array.IndexOf(csEbene, e);
                    if (nIndex > -1)
                    {
                        labelSBereich.ForeColor = Color.Green;
                        labelSZeile.ForeColor = Color.Green;
                        labelSSaule.ForeColor = Color.Green;
                        labelSPlatz.ForeColor = Color.Green;
                        labelSEbene.ForeColor = Color.Green;
                        csSollPosition += ";" + e + ";";
                        return true;
                    }
                }
                // Every part but the level resolved, so only the level is red and error entry 4 is
                // selected.
                labelSBereich.ForeColor = Color.Green;
                labelSZeile.ForeColor = Color.Green;
                labelSSaule.ForeColor = Color.Green;
                labelSPlatz.ForeColor = Color.Green;
                labelSEbene.ForeColor = Color.Red;
                csSollPosition += ";?;";
                FehlerComboBox.SelectedIndex = 4;
                return false;
            }
            catch
            {
                // Any exception marks all five labels red and turns every part into "?".
                // FehlerComboBox is not changed in this case.
                labelSBereich.ForeColor = Color.Red;
                labelSZeile.ForeColor = Color.Red;
                labelSSaule.ForeColor = Color.Red;
                labelSPlatz.ForeColor = Color.Red;
                labelSEbene.ForeColor = Color.Red;
                csSollPosition = ";?;?;?;?;?;";
                return false;
            }
        }
        /// <summary>
        /// Adds the level labels of one compartment to strEbene, skipping field 0 and labels
        /// already present. Returns false with no usable configuration or when the index is past
        /// SymbolList. Otherwise it returns true, including when the index is below 1 and nothing
        /// is added.
        /// </summary>
        private bool AddEbenen(int b, int z, int s)
        {
            int fachTyp;
            if (Whc == null)
            {
                return false;
            }
            if (Whc.LagerError)
            {
                return false;
            }
            // This is the same ZZ, ZF, FT chain used elsewhere, with FT read at 1 for the level
            // list.
            int zzId = Whc.GetNummernKreis(Whc.ZZ[b], z);
            int zfId = Whc.GetNummernKreis(Whc.ZF[zzId], s);
            fachTyp = Whc.GetNummernKreis(Whc.FT[zfId], 1);
            if (fachTyp < 1)
                return true;
            if (fachTyp <= Whc.SymbolList.Count)
            {
                string[] ebenen = ((string)Whc.SymbolList[fachTyp - 1]).Split(',');
                for (int e = 1; e < ebenen.Length; e++)
                {
                    if (strEbene.IndexOf(ebenen[e]) == -1)
                    {
                        strEbene.Add(ebenen[e]);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Fills EbeneBox with the level labels of the targeted compartment and targets level 1.
        /// </summary>
        private void UpdateEbeneBox()
        {
            try
            {
                if (!XxlFormatChk.Checked)
                {
                    UpdateComboDefault(EbeneBox, 63);
                    UpdateControlText();
                    return;
                }
                // Unlike the other boxes, a missing or erroneous configuration leaves this box
                // untouched and does not refresh the texts.
                if (Whc == null)
                {
                    return;
                }
                if (Whc.LagerError)
                {
                    return;
                }
                if ((SollBereich > 0) && (SollZeile > 0))
                {
                    EbeneBox.Items.Clear();
                    // A virtual row gets a single placeholder level, and the method returns
                    // without refreshing the texts.
                    if (Whc.bVirtuelleZeile[SollBereich - 1, SollZeile - 1])
                    {
                        EbeneBox.Items.Add("- - - - -");
                        SollEbene = 1;
                        EbeneBox.SelectedIndex = 0;
                        return;
                    }
                    // The numbering flag is refreshed here for the targeted row, and
                    // UpdateSaeuleBox and UpdatePlatzBox read it later.
                    bPlatznummerierung = Whc.Platznummerierung(SollBereich, SollZeile);
                    int nZfID = 0;
                    int nSaeulenNr;
                    int nZzID = Whc.GetNummernKreis(Whc.ZZ[SollBereich], SollZeile);
                    int nKr;
                    // When the transfer place is selected, column 0 is used whatever SollSaeule
                    // holds.
                    if (bUebergabeSelected)
                    {
                        nSaeulenNr = 0;
                        nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], 0);
                        nKr = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                    }
                    else
                    {

                        if (!bPlatznummerierung)
                        {
                            nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], SollSaeule);
                            nSaeulenNr = SollSaeule;
                            nKr = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                        }
                        else
                        {
                            // With continuous numbering, the column is derived from the place
                            // SollFach through GetSaeule.
                            nSaeulenNr = Whc.GetSaeule(SollBereich, SollZeile, SollFach);
                            nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nSaeulenNr);
                            nKr = Whc.GetNummernKreis(Whc.FT[nZfID], 1); // Ebene
                        }
                    }
                    if (nKr > 0)
                    {
                        // anzEbenen caps how many labels are taken from the entry.
                        int anzEbenen = Whc.GetAnzEbenen(SollBereich, SollZeile, nSaeulenNr);
                        if (nKr > 50)
                        {
                            UpdateComboDefault(EbeneBox, nKr);
                        }
                        else if (nKr <= Whc.SymbolList.Count)
                        {
                            string[] csEbene = ((string)Whc.SymbolList[nKr - 1]).Split(',');
                            // For example, the entry "S,1,2,3" with anzEbenen 2 adds 1 and 2.
                            for (int j = 1; j < csEbene.Length && j <= anzEbenen; j++)
                            {
                                if (EbeneBox.FindStringExact(csEbene[j]) == -1)
                                {
                                    EbeneBox.Items.Add(csEbene[j]);
                                }
                            }
                            // HoehenTyp is indexed by the compartment id nZfID, not by a column.
                            int nEbIndex = Whc.HoehenTyp[nZfID];
                            // When the special level applies, field 0 is appended after the
                            // regular levels, so "S,1,2,3" with anzEbenen 3 gives 1, 2, 3, S.
                            if (Whc.bSonderebene[nEbIndex])
                            {
                                if (EbeneBox.FindStringExact(csEbene[0]) == -1)
                                {
                                    EbeneBox.Items.Add(csEbene[0]);
                                }
                            }
                        }
                        // The first level is selected whenever anything was listed.
                        if (EbeneBox.Items.Count > 0)
                        {
                            EbeneBox.SelectedIndex = 0;
                            SollEbene = 1;
                        }
                    }
                }
                UpdateControlText();
            }
            catch
            {
            }
        }

        // falls keine vlf-Konfiguration geladen wurde Defaultbox aufbauen
        private void UpdateComboDefault(System.Windows.Forms.ComboBox box, int nr)
        {
            // Clears the box and fills it with the fixed list chosen by nr. A code with no case
            // here, such as 59 or any value up to 50, leaves the box empty.
            char buchst;
            try
            {
                box.Items.Clear();
                switch (nr)
                {
                    case 51:
                        //2cm   1 - 99 K           
                        int nSaeule;
                        // This gives 99 items, 1 to 99.
                        for (nSaeule = 1; nSaeule < 100; nSaeule++)
                        {
                            box.Items.Add(string.Format("{0}", nSaeule));
                        }
                        break;
                    case 52:
                        //1cm  99 - 1 A
                        int nSaeule1z1;
                        for (nSaeule1z1 = 99; nSaeule1z1 > 0; nSaeule1z1--)
                        {
                            box.Items.Add(string.Format("{0}", nSaeule1z1));
                        }
                        break;
                    case 53:
                        //2cm z100D:1 - 98 K                         
                        int nSaeule100D;
                        // Only odd numbers are added: 1, 3, …, 97, which is 49 items.
                        for (nSaeule100D = 1; nSaeule100D < 99; nSaeule100D = nSaeule100D + 2)
                        {
                            box.Items.Add(string.Format("{0}", nSaeule100D));
                        }
                        break;
                    case 54:
                        //2cm   1 - 98 Silo 100cm B
                        int nSaeuleSilo;
                        for (nSaeuleSilo = 1; nSaeuleSilo < 99; nSaeuleSilo++)
                        {
                            // The extra increment in the body means the box gets 2, 4, …, 98.
                            nSaeuleSilo = nSaeuleSilo + 1;
                            box.Items.Add(string.Format("{0}", nSaeuleSilo));
                        }
                        break;
                    case 55:
                        //2cm  99 - 1 A Silo 75cm A1
                        int nSaeuleSilo75;
                        // Stepping down by two gives 99, 97, …, 1, which is 50 items.
                        for (nSaeuleSilo75 = 99; nSaeuleSilo75 > 0; nSaeuleSilo75 = nSaeuleSilo75 - 2)
                        {
                            box.Items.Add(string.Format("{0}", nSaeuleSilo75));
                        }
                        break;
                    case 56:
                        //2cm  99 - 1 Silo 50cm               
                        int nSaeuleSilo50;
                        for (nSaeuleSilo50 = 99; nSaeuleSilo50 > 0; nSaeuleSilo50--)
                        {
                            // The extra decrement in the body gives 98, 96, …, 0, which is 50
                            // items.
                            nSaeuleSilo50--;
                            box.Items.Add(string.Format("{0}", nSaeuleSilo50));
                        }
                        break;
                    case 57:
                        //2cm   A - Z
                        buchst = 'A';
                        for (int i = 0; i < 26; i++)
                        {
                            box.Items.Add(string.Format("{0}", buchst));
                            // Incrementing the char steps through the letters, so 26 passes give A
                            // to Z.
                            buchst++;
                        }
                        break;
                    case 58:
                        //rev. Würfel 1cm   Z - A
                        buchst = 'Z';
                        for (int i = 0; i < 26; i++)
                        {
                            box.Items.Add(string.Format("{0}", buchst));
                            // Decrementing from 'Z' gives the letters in reverse, Z to A.
                            buchst--;
                        }
                        break;
                    case 60:
                        //2cm   1-99
                        int nSaeuleNr;
                        for (nSaeuleNr = 1; nSaeuleNr < 100; nSaeuleNr++)
                        {
                            box.Items.Add(string.Format("{0}", nSaeuleNr));
                        }
                        break;
                    case 61:
                        // nc1regal  1-10
                        int nSaeuleRC;
                        // This gives 10 items, 1 to 10.
                        for (nSaeuleRC = 1; nSaeuleRC <= 10; nSaeuleRC++)
                        {
                            box.Items.Add(string.Format("{0}", nSaeuleRC));
                        }
                        break;
                    case 62: //*** * 01 - 99
                        //1. Auswahlzeile: Poollager
                        box.Items.Add("***");
                        //2. Auswahlzeile: Spiralenförderer
                        box.Items.Add("**-");
                        int nZahl;
                        // After the two star entries, the number n sits at index n+2, so "1" is at
                        // index 3.
                        for (nZahl = 0; nZahl < 100; nZahl++)
                        {
                            box.Items.Add(string.Format("{0}", nZahl));
                        }
                        break;
                    case 63: //0 - 20 Ebenen
                        int ebene;
                        // The loop bound is inclusive, so the box gets 21 items, 0 to 20.
                        for (ebene = 0; ebene <= 20; ebene++)
                        {
                            box.Items.Add(string.Format("{0}", ebene));
                        }
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
