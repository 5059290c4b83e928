using System;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
// für USB-CANI
using CanApi2Function;
using SdoFunction;
namespace RENRIREN_NAV_Simulator
{
    public partial class TerminalForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Validates a target position (b=area, z=row, s=column, p=place, e=level) against the
        /// loaded layout and builds csSollPosition as ";b;z;s;p;e;". Each field is looked up by its
        /// symbol string in a comma-separated SymbolList entry, and the index found there is used
        /// as the id for the next lookup.
        /// </summary>
        private bool CreateSollString(bool bMitSaule, string b, string z, string s, string p, string e)
        {
            int nBereich;
            string[] csBereich;
            int nBereichIndex;
            int nTyp;
            int nSaeIndex;
            int nSaeAnz;
            int saeule;
            int nKreis = 0;
            int nZfID;
            int nZzID;
            try
            {
                nBereich = 0;
                if (Whc == null)
                {
                    return false;
                }
                if (Whc.LagerError)
                {
                    return false;
                }
                // A number range above 50 has no SymbolList entry. UpdateComboDefault builds the
                // lists for those ranges itself, so a typed area cannot be checked against them
                // here.
                if (Whc.BereichsNrKr > 50)
                {
                    csSollPosition = ";?;?;?;?;?;";
                    return false;
                }
                // SymbolList is 1-based through BereichsNrKr, so an index of Count or more would
                // throw below.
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
                // The area's index in its symbol list becomes the area index for all later
                // ZB/ZT/ZZ tables. A symbol listed twice always resolves to its first occurrence.
                csBereich = ((string)Whc.SymbolList[Whc.BereichsNrKr - 1]).Split(',');
                nBereich = Array.IndexOf(csBereich, b);
                // The comparison is "<", so an index equal to MaxBereiche still counts as valid.
                if (nBereich < 0 || Whc.MaxBereiche < nBereich)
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
                // nBereich is reused as the scratch index for every later lookup, so the area
                // index is kept here before it gets overwritten.
                nBereichIndex = nBereich;
                nTyp = Whc.ZB[nBereichIndex];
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
                nBereich = Array.IndexOf(csZeile, z);
                if (nBereich < 0 || Whc.MaxZeilen[nBereichIndex] < nBereich)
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
                // The row's index is used as the row argument for every later GetNummernKreis and
                // GetMaxFelder call.
                nSaeIndex = nBereich;
                // With no column given, nSaeAnz stays 1 and is used as the column for the level
                // lookup.
                nSaeAnz = 1;
                if (bMitSaule)
                {
                    nKreis = Whc.GetNummernKreis(Whc.ZT[nBereichIndex], nSaeIndex);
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
                    nBereich = Array.IndexOf(csSaeule, s);
                    if (nBereich < 0 || Whc.GetMaxFelder(nBereichIndex, nSaeIndex) < nBereich)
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
                    csSollPosition = ";" + b + ";" + z + ";" + s + ";";
                    // The column's symbol index is taken as the column number for ZF lookups.
                    nSaeAnz = nBereich;
                }
                else
                {
                    csSollPosition = ";" + b + ";" + z + ";*;";
                }
                // The place is tried in three sources in turn: the rack front zone (column 0), the
                // regular column, and the rear transfer place. The first match sets bRegVort.
                int nZielpos = -1;
                int nCount = 0;
                bool bRegVort = false;
                // The front-zone place is looked up in column 0 of the row. If it matches, nCount
                // becomes the front-zone place index.
                if (Whc.MitRegalvorzone(nBereichIndex, nSaeIndex))
                {
                    nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nSaeIndex);
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], 0);
                    nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 0);
                    // This has no range check on nKreis. A value of 0 or one above Count throws
                    // and ends in the catch, which marks every field red.
                    string[] csEbene = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nBereich =  Array.IndexOf(csEbene, p);
                    if (nBereich > -1)
                    {
                        csSollPosition += p;
                        nCount = nBereich;
                        bRegVort = true;
                    }

                }
                // bRegVort here only means "place already found". It no longer refers to the front
                // zone.
                if (!bRegVort)
                {
                    if (bMitSaule)
                    {
                        nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nSaeIndex);
                        nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nSaeAnz);
                        nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 0);
                    }
                    else
                    {
                        nKreis = Whc.GetNummernKreis(Whc.ZT[nBereichIndex], nSaeIndex);
                    }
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
                    nBereich = Array.IndexOf(csEbene, p);
                    if (nBereich > -1)
                    {
                        csSollPosition += p;
                        nCount = nBereich;
                        bRegVort = true;
                    }
                }
                // This only applies without an explicit column: a place that is not found normally
                // may be the rear transfer place in the last column.
                if (!bRegVort && !bMitSaule && Whc.UebergabeHinten(nBereichIndex, nSaeIndex))
                {
                    // Example: GetMaxFelder = 12 with a front zone gives nZielpos = 11, because
                    // column 0 is taken by the front zone.
                    nZielpos = Whc.GetMaxFelder(nBereichIndex, nSaeIndex);
                    if (Whc.MitRegalvorzone(nBereichIndex, nSaeIndex))
                    {
                        nZielpos--;
                    }
                    nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nSaeIndex);
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nZielpos);
                    // The rear column is only searched when it uses a different number range from
                    // the one already tried, so the same list is not checked twice.
                    if (nKreis != Whc.GetNummernKreis(Whc.FT[nZfID], 0))
                    {
                        string[] csEbene = ((string)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[nZfID], 0) - 1]).Split(',');
                        nBereich = Array.IndexOf(csEbene, p);
                        if (nBereich > -1)
                        {
                            csSollPosition += p;
                            nSaeAnz = nZielpos;
                            // nCount is placed just past the last regular compartment. Example: 40
                            // compartments plus a front zone gives 41.
                            nCount = Whc.GetAnzGesamtFaecher(nBereichIndex, nSaeIndex);
                            if (Whc.MitRegalvorzone(nBereichIndex, nSaeIndex))
                            {
                                nCount++;
                            }
                            bRegVort = true;
                        }
                    }
                }
                if (!bRegVort)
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
                // The level is resolved first through nCount, which is the place index in the
                // place-numbered case. If that fails, it is resolved again through the real
                // column.
                nZzID = Whc.GetNummernKreis(Whc.ZZ[nBereichIndex], nSaeIndex);
                nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nCount);
                // Argument 1 selects the level number range of the compartment type, while 0 is
                // used for places.
                nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                if (nKreis > 0 && nKreis <= Whc.SymbolList.Count)
                {
                    string[] csEbene = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nBereich = Array.IndexOf(csEbene, e);
                    if (nBereich > -1)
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
                // Second attempt: with a column, use nSaeAnz. Without one, map the place index to
                // its column through GetSaeule.
                if (bMitSaule)
                {
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], nSaeAnz);
                    nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                }
                else
                {
                    saeule = Whc.GetSaeule(nBereichIndex, nSaeIndex, nCount);
                    nZfID = Whc.GetNummernKreis(Whc.ZF[nZzID], saeule);
                    nKreis = Whc.GetNummernKreis(Whc.FT[nZfID], 1);
                }
                if (nKreis > 0 && nKreis <= Whc.SymbolList.Count)
                {
                    string[] csEbene = ((string)Whc.SymbolList[nKreis - 1]).Split(',');
                    nBereich = Array.IndexOf(csEbene, e);
                    if (nBereich > -1)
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
                // Every field but the level is valid, so FehlerComboBox shows entry 4 and not 2.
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
        /// Adds to strEbene the level symbols of the compartment type at area b, row z, column s.
        /// Symbols already present are skipped, so the list is a union over all calls.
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
            int zzId = Whc.GetNummernKreis(Whc.ZZ[b], z);
            int zfId = Whc.GetNummernKreis(Whc.ZF[zzId], s);
            fachTyp = Whc.GetNummernKreis(Whc.FT[zfId], 1);
            // A compartment with no level range counts as success and adds nothing.
            if (fachTyp < 1)
                return true;
            if (fachTyp <= Whc.SymbolList.Count)
            {
                string[] ebenen = ((string)Whc.SymbolList[fachTyp - 1]).Split(',');
                // Starts at 1. Entry 0 is the special level, which UpdateEbeneBox only adds when
                // bSonderebene is set.
                for (int e = 1; e < ebenen.Length; e++)
                {
                    if (strEbene.IndexOf(ebenen[e]) == -1)
                    {
                        strEbene.Add(ebenen[e]);
                    }
                }
                return true;
            }
            // A range beyond SymbolList, including the predefined ranges above 50, gives false.
            return false;
        }
        /// <summary>
        /// Refills EbeneBox for the current target. Without XXL format it uses the fixed list 0–20.
        /// Any exception is swallowed, which leaves the box partly filled.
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
                if (Whc == null)
                {
                    return;
                }
                if (Whc.LagerError)
                {
                    return;
                }
                // SollBereich and SollZeile are 1-based here. bVirtuelleZeile uses them minus 1,
                // while ZZ and Platznummerierung take them unchanged.
                if ((SollBereich > 0) && (SollZeile > 0))
                {
                    EbeneBox.Items.Clear();
                    // A virtual row has no levels. The placeholder item keeps SollEbene at 1, and
                    // UpdateControlText is not called.
                    if (Whc.bVirtuelleZeile[SollBereich - 1, SollZeile - 1])
                    {
                        EbeneBox.Items.Add("- - - - -");
                        SollEbene = 1;
                        EbeneBox.SelectedIndex = 0;
                        return;
                    }
                    bPlatznummerierung = Whc.Platznummerierung(SollBereich, SollZeile);
                    int nSaeIndex = 0;
                    int nSaeAnz;
                    int nKreis = Whc.GetNummernKreis(Whc.ZZ[SollBereich], SollZeile);
                    int nKr;
                    // The transfer place always resolves through column 0, and GetAnzEbenen is
                    // asked with column 0.
                    if (bUebergabeSelected)
                    {
                        nSaeAnz = 0;
                        nSaeIndex = Whc.GetNummernKreis(Whc.ZF[nKreis], 0);
                        nKr = Whc.GetNummernKreis(Whc.FT[nSaeIndex], 1);
                    }
                    else
                    {

                        if (!bPlatznummerierung)
                        {
                            nSaeIndex = Whc.GetNummernKreis(Whc.ZF[nKreis], SollSaeule);
                            nSaeAnz = SollSaeule;
                            nKr = Whc.GetNummernKreis(Whc.FT[nSaeIndex], 1);
                        }
                        else
                        {
                            // With place numbering the column comes from the place number
                            // SollFach.
                            nSaeAnz = Whc.GetSaeule(SollBereich, SollZeile, SollFach);
                            nSaeIndex = Whc.GetNummernKreis(Whc.ZF[nKreis], nSaeAnz);
                            nKr = Whc.GetNummernKreis(Whc.FT[nSaeIndex], 1); // Ebene
                        }
                    }
                    if (nKr > 0)
                    {
                        int anzEbenen = Whc.GetAnzEbenen(SollBereich, SollZeile, nSaeAnz);
                        // Ranges above 50 are predefined lists built by UpdateComboDefault, and
                        // there the anzEbenen limit does not apply.
                        if (nKr > 50)
                        {
                            UpdateComboDefault(EbeneBox, nKr);
                        }
                        else if (nKr <= Whc.SymbolList.Count)
                        {
                            string[] csEbene = ((string)Whc.SymbolList[nKr - 1]).Split(',');
                            // j <= anzEbenen caps the list at the configured level count for that
                            // column, even when the range defines more symbols.
                            for (int j = 1; j < csEbene.Length && j <= anzEbenen; j++)
                            {
                                if (EbeneBox.FindStringExact(csEbene[j]) == -1)
                                {
                                    EbeneBox.Items.Add(csEbene[j]);
                                }
                            }
                            // nSaeIndex holds the compartment id at this point, not a column
                            // index, so HoehenTyp is indexed by compartment.
                            int nEbIndex = Whc.HoehenTyp[nSaeIndex];
                            if (Whc.bSonderebene[nEbIndex])
                            {
                                if (EbeneBox.FindStringExact(csEbene[0]) == -1)
                                {
                                    EbeneBox.Items.Add(csEbene[0]);
                                }
                            }
                        }
                        // The first entry is always preselected, and SollEbene is set to 1 to
                        // match.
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
            char buchst;
            try
            {
                box.Items.Clear();
                // nr is a number range id above 50, plus 63 for the plain 0–20 level list. Any
                // other value leaves the box empty.
                switch (nr)
                {
                    case 51:
                        //2cm   1 - 99 K           
                        int nSaeule;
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
                        // Odd numbers only: 1, 3, … 97 gives 49 entries.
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
                            // The counter is raised both here and in the loop header, so the items
                            // are the even numbers 2, 4, … 98.
                            nSaeuleSilo = nSaeuleSilo + 1;
                            box.Items.Add(string.Format("{0}", nSaeuleSilo));
                        }
                        break;
                    case 55:
                        //2cm  99 - 1 A Silo 75cm A1
                        int nSaeuleSilo75;
                        // Odd numbers counting down: 99, 97, … 1.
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
                            // The decrement here plus the one in the header gives the even numbers
                            // 98, 96, … 0, and 0 is included.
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
                            buchst++;
                        }
                        break;
                    case 58:
                        //rev. Würfel 1cm   Z - A
                        buchst = 'Z';
                        for (int i = 0; i < 26; i++)
                        {
                            box.Items.Add(string.Format("{0}", buchst));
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
                        for (nZahl = 0; nZahl < 100; nZahl++)
                        {
                            box.Items.Add(string.Format("{0}", nZahl));
                        }
                        break;
                    case 63: //0 - 20 Ebenen
                        int ebene;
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

        /// <summary>
        /// The settings are saved before Close so that the chosen connection type and port are
        /// kept.
        /// </summary>
        private void ExitBtn_Click(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.Save();
            Close();
        }

        private void ConnectBtn_Click(object sender, System.EventArgs e)
        {
            if (ConnectTab.SelectedTab == ComPage)
            {
                // Remembers that the serial connection was the last one used. Clicking again while
                // connected disconnects.
                Properties.Settings.Default.nConnection = 0;
                if (ComConnected)
                {
                    // The timers are stopped before the port is closed, so no timer tick writes to
                    // a closed port.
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
                    // XXL (telegram 2.0x) mode needs a loaded layout. The layout dialog is opened
                    // instead of connecting.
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
                    bool bDefaultWerte = false;
                    // Throws if nothing is selected in PortComboBox (index -1). The catch shows
                    // the message, and the form stays disconnected.
                    ComPort = new SerialPort((string)PortComboBox.Items[PortComboBox.SelectedIndex]);
                    if (BaudComboBox.SelectedIndex != -1)
                    {
                        ComPort.BaudRate = int.Parse(BaudComboBox.Items[BaudComboBox.SelectedIndex].ToString());
                    }
                    else
                    {
                        // Without a baud selection it falls back to 9600 and selects entry 2,
                        // which is assumed to show that rate.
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
                    // Short 100 ms timeouts keep the timer-driven reads and writes on the UI
                    // thread from blocking for long.
                    ComPort.ReadTimeout = 100;
                    ComPort.WriteTimeout = 100;
                    ComPort.Open();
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
                    // Reset state and the first status telegram go out before the periodic
                    // SendTimer starts.
                    SetResetState();
                    SendStatustelegramm(true);
                    SendTimer.Enabled = true;
                    // Blocks the UI thread for 3 s between the status telegram and the
                    // operating-data request. SendTimer ticks cannot run during this wait.
                    Thread.Sleep(3000);
                    BetriebsdatenBtn_Click(null, null);
                    // The 300 ms timer is only started after the operating-data request, so its
                    // sends come after it.
                    SendTimer300.Enabled = true;
                    UpdateControlText();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ConnectBtn_Click :  " + ex.Message);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                Properties.Settings.Default.nConnection = 1;
                ConnectCanBtn_Click(sender, e);
            }
        }

        private void ConnectCanBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                // CAN always uses the net named "TestNet" on the PEAK adapter. Without it no
                // connect is attempted.
                if (NetBox.Items.Contains("TestNet"))
                {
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
                // The same button toggles: connected means disconnect.
                if (!gCanFkt.Connected)
                {
                    // CAN carries only telegram 2.0x, and that requires XXL format.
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
                        // CAN frames carry no STX/ETX framing, so it is switched off here.
                        EtxStx = false;
                        NetBox.Enabled = false;
                        // The SDO server (118) receives telegrams through RecvSdoData, and the
                        // client (117) sends them. Both share gCanFkt.
                        SdoServer = new SdoFunction.SdoServer(118u, gCanFkt, new SdoFunction.ServerDataReceiveEventHandler(RecvSdoData));
                        SdoClient = new SdoFunction.SdoClient(117u, gCanFkt);
                        SendFBtn.Enabled = false;
                        SatusBtn.Enabled = true;
                        BetriebsdatenBtn.Enabled = true;
                        XxlFormatChk.Enabled = false;
                        // The CO format is forced off over CAN, because only one message format is
                        // used there.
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
                        SendStatustelegramm(true);
                        SendTimer.Enabled = true;
                        Thread.Sleep(3000);
                        BetriebsdatenBtn_Click(null, null);
                        SendTimer300.Enabled = true;
                        UpdateControlText();
                        // The tabs are locked last, after the full startup sequence has run.
                        ComPage.Enabled = false;
                        CanPage.Enabled = false;
                    }
                    else
                    {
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
        /// Called from the SDO server. A read request is rejected with message 236. A segmented
        /// write carries an ASCII telegram, which is shown and passed to the CAN receive buffer.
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
                    string empfangen = Encoding.ASCII.GetString(sdo.buffer);
                    SetText(empfangen + "\n", false);
                    // The buffer is resumed before the data is added, so the new telegram is
                    // processed.
                    RecieveBufferCAN.Resume();
                    RecieveBufferCAN.AddRecievedData(empfangen);
                    break;
            }
        }

        private void beendenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ExitBtn_Click(sender, e);
        }

        private void optionenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                OptionenForm optionen = new OptionenForm(SprachTexte);
                optionen.bProtokoll = Protokoll;
                optionen.SetProtCheck(Protokoll);
                optionen.StartPosition = FormStartPosition.CenterParent;
                // While the options dialog is open, bProtokollAktiv is true. It is reset
                // afterwards even when the dialog is cancelled.
                bProtokollAktiv = true;
                if (optionen.ShowDialog() == DialogResult.OK)
                {
                    optSTX = optionen.EtxStx;
                    // The STX/ETX choice also changes the active EtxStx, so it takes effect on an
                    // existing connection.
                    EtxStx = optSTX;
                    Protokoll = optionen.bProtokoll;
                    ProtokollDatei = optionen.ProtokollDatei;
                }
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
