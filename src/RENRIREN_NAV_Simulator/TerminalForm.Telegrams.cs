/*
 * Builds the telegrams that a simulated navigation terminal sends, and sends them over a serial
 * port or, failing that, over a CAN SDO channel. When ComConnected is set, the serial branch runs
 * and the CAN branch is skipped. Button handlers get a body either from a fixed format string or
 * from the builders CreateStatus and CreateAktionOK. Each builder reads the target-position text
 * boxes and the actual-position combo boxes, and each returns null on any failure. On serial, a
 * handler prefixes a two-digit length, frames the telegram with "<"/">" or STX/ETX bytes, and
 * echoes it through SetText. On error it flips goodBox/badBox, calls ConnectBtn_Click, and shows a
 * localized message through ShowFehlermeldung. CheckPositionOK separately walks the Whc symbol
 * tables and reports which target field, if any, is invalid.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace RENRIREN_NAV_Simulator
{
	public partial class TerminalForm : System.Windows.Forms.Form
	{
		#region Button BetriebsdatenBtn
		/// <summary>
		/// Sends "12b" followed by nBetriebsStd as four digits and nLadeZustand as three. For
		/// example, 57 and 80 give "12b0057080". The fixed "12" equals the 8-character body plus
		/// two length digits plus two framing characters. This holds only while both values fit
		/// their widths, because D4 and D3 pad but never truncate.
		/// </summary>
		private void BetriebsdatenBtn_Click(object sender, System.EventArgs e)
		{
			string Status;
			// Serial is tested first, so when both flags are set only the serial path runs.
			if(true == ComConnected)
			{
				try
				{
					Status = string.Format("12b{0:D4}{1:D3}",nBetriebsStd,nLadeZustand);
					byte[] Stx = { 0x02 };
					byte[] Etx = { 0x03 };
					// With EtxStx false the frame is the ASCII characters "<" and ">". Otherwise
					// it is the single bytes 0x02 and 0x03. Opening frame, body and closing frame
					// go out as three separate writes.
					if(false == EtxStx)
					{
						ComPort.Write("<");
					}
					else
					{
						ComPort.Write(Stx,0,1);
					}
					ComPort.Write(Status);
					if(false == EtxStx)
					{
						ComPort.Write(">");
					}
					else
					{
						ComPort.Write(Etx,0,1);
					}
					// The log shows STX/ETX as the text "<STX>"/"<ETX>", because the control bytes
					// are not printable.
					if(false == EtxStx)
					{
						SetText("<" + Status + ">", true);
					}
					else
					{
						SetText("<STX>" + Status + "<ETX>", true);
					}
					goodBox.Visible = true;
					badBox.Visible = false;
				}
				catch
				{
					goodBox.Visible = false;
					badBox.Visible = true;
					// ConnectBtn_Click is invoked with null sender and arguments, and only while
					// ComConnected still reports a connection.
					if(true == ComConnected)
					{
						ConnectBtn_Click(null,null);
					}
					// Title text ID202 with body ID231 is the serial failure message. The CAN
					// branches use body ID236 instead.
					ShowFehlermeldung(202,231,0,0,MessageBoxIcon.Exclamation);
				}
			}
			else if(true == CanConnected)
			{
				try
				{
					string sBDaten = string.Format("12b{0:D4}{1:D3}",nBetriebsStd,nLadeZustand);
					// On CAN the same text goes out unframed, as a character array, through
					// SdoClient.WriteSegment.
					SdoClient.WriteSegment(SdoIndex, 0, sBDaten.ToCharArray());
					SetText(sBDaten, true);
					goodBox.Visible = true;
					badBox.Visible = false;
				}
				catch
				{
					goodBox.Visible = false;
					badBox.Visible = true;
					// This branch tests gCanFkt.Connected, not CanConnected, before calling
					// ConnectBtn_Click.
					if(true == gCanFkt.Connected)
					{
						ConnectBtn_Click(null,null);
					}
					ShowFehlermeldung(202,236,0,0,MessageBoxIcon.Exclamation);
				}
			}
		}
		#endregion Button BetriebsdatenBtn

		#region Button SendFBtn
		/// <summary>
		/// Writes the free text in SendText verbatim, with no length prefix or framing, and only on
		/// serial. When just CAN is connected, the click does nothing.
		/// </summary>
		private void SendFBtn_Click(object sender, System.EventArgs e)
		{
			if(true == ComConnected)
			{
				try
				{
					ComPort.Write(SendText.Text);
					SetText(SendText.Text, true);
					goodBox.Visible = true;
					badBox.Visible = false;
				}
				catch
				{
					goodBox.Visible = false;
					badBox.Visible = true;
					if((true == ComConnected) || (true == CanConnected))
					{
						ConnectBtn_Click(null,null);
					}
					ShowFehlermeldung(202,231,0,0,MessageBoxIcon.Exclamation);
				}
			}
		}
		#endregion Button SendFBtn

		#region Button SatusBtn
		/// <summary>
		/// Sends the status telegram. The length prefix is the body length plus 4 (two length
		/// digits and two framing characters), so a 26-character body gives "30". Bodies of 96
		/// characters or more produce a three-digit prefix, because D2 does not truncate.
		/// </summary>
		private void SatusBtn_Click(object sender, System.EventArgs e)
		{
			if(true == ComConnected)
			{
				try
				{
					// A null from CreateStatus (missing Whc, LagerError, or a parse failure) only
					// shows badBox, with no message box.
					string aktiveStatus = CreateStatus(false);
					if(null == aktiveStatus)
					{
						goodBox.Visible = false;
						badBox.Visible = true;
						return;
					}
					int len = aktiveStatus.Length + 4;
					string strLen = string.Format("{0:D2}", len);
					byte[] Stx = { 0x02 };
					byte[] Etx = { 0x03 };
					if(false == EtxStx)
					{
						ComPort.Write("<");
					}
					else
					{
						ComPort.Write(Stx,0,1);
					}
					ComPort.Write(strLen);
					ComPort.Write(aktiveStatus);
					if(false == EtxStx)
					{
						ComPort.Write(">");
					}
					else
					{
						ComPort.Write(Etx,0,1);
					}
					if(false == EtxStx)
					{
						SetText("<" + strLen + aktiveStatus + ">", true);
					}
					else
					{
						SetText("<STX>" + strLen + aktiveStatus + "<ETX>", true);
					}
					goodBox.Visible = true;
					badBox.Visible = false;
				}
				catch
				{
					goodBox.Visible = false;
					badBox.Visible = true;
					if(true == ComConnected)
					{
						ConnectBtn_Click(null,null);
					}
					ShowFehlermeldung(202,231,0,0,MessageBoxIcon.Exclamation);
				}
			}
			else if(true == CanConnected)
			{
				try
				{
					string aktiveStatus = CreateStatus(false);
					if(null == aktiveStatus)
					{
						goodBox.Visible = false;
						badBox.Visible = true;
						return;
					}
					int len = aktiveStatus.Length + 4;
					string strLen = string.Format("{0:D2}", len);
					// On CAN the length prefix still counts the four extra characters, even though
					// no framing is sent.
					string sText = strLen + aktiveStatus;
					SdoClient.WriteSegment(SdoIndex, 0, sText.ToCharArray());
					SetText(sText, true);
					goodBox.Visible = true;
					badBox.Visible = false;
				}
				catch
				{
					goodBox.Visible = false;
					badBox.Visible = true;
					if(true == gCanFkt.Connected)
					{
						ConnectBtn_Click(null,null);
					}
					ShowFehlermeldung(202,236,0,0,MessageBoxIcon.Exclamation);
				}
			}
		}
		#endregion Button SatusBtn

		#region CreateStatus
		/// <summary>
		/// Returns "s" plus an order letter, the target position, then either "*" and the
		/// FehlerComboBox text or "N000", then the actual position. Returns null on any exception.
		/// </summary>
		private string CreateStatus(bool bNeustart)
		{
			try
			{
				// In XXL format a telegram is built only if Whc exists and reports no LagerError.
				if(true == XxlFormatChk.Checked)
				{
					if(null == Whc)
					{
						return(null);
					}
					if(true == Whc.LagerError)
					{
						return(null);
					}
				}
				// SollAuftrag 0 gives "sB", 2 gives "sK", and 1 or any other value keeps the
				// default "sH".
				string tmpString = "sH";
				if(SollAuftrag == 0)
				{
					tmpString = "sB";
				}
				else if(SollAuftrag == 1)
				{
					tmpString = "sH";
				}
				else if(SollAuftrag == 2)
				{
					tmpString = "sK";
				}
				string lStatus = "";
				string lSollPos = "";
				string lIstBereich, lIstZeile, lIstSaeule, lIstFach, lIstEbene;
				// XXL format copies csSollPosition unchanged as the target. The five actual fields
				// are taken raw from the combo boxes, each followed by ';'.
				if(true == XxlFormatChk.Checked)
				{
					if(null == Whc)
					{
						return(null);
					}
					lSollPos = csSollPosition;
					// A restart request overrides the order letter to "sH" and replaces the error
					// suffix with "N000".
					if(true == bNeustart)
					{
						tmpString = "sH";
						lSollPos = lSollPos + "N000";
					}
					else
					{
						lSollPos = lSollPos + "*" + FehlerComboBox.Text;
					}
					lIstBereich = BereichBox.Text;
					lIstZeile = ZeileBox.Text;
					lIstSaeule = SaeuleBox.Text;
					lIstFach = PlatzBox.Text;
					lIstEbene = EbeneBox.Text;
                    lStatus = lIstBereich + ";" + lIstZeile + ";" + lIstSaeule + ";" + 
                                  lIstFach + ";" + lIstEbene + ";";
				}
				else
				{
					string sSaule;
					// The fixed-width target is area 2, row 2, column 3, place 3 and level 2
					// digits. For example, 1/4/17/5/2 gives "010401700502". A column containing
					// '*' is copied unpadded, which changes the total width.
					if(true == bSollwertOK)
					{
						lSollPos = string.Format("{0:D2}",int.Parse(textSollBereich.Text));
						lSollPos = lSollPos + string.Format("{0:D2}",int.Parse(textSollZeile.Text));
						sSaule = textSollSaule.Text;
						if(true == sSaule.Contains("*"))
						{
							lSollPos = lSollPos + sSaule;
						}
						else
						{
							lSollPos = lSollPos + string.Format("{0:D3}",int.Parse(textSollSaule.Text));
						}
						lSollPos = lSollPos + string.Format("{0:D3}",int.Parse(textSollPlatz.Text));
						lSollPos = lSollPos + string.Format("{0:D2}",int.Parse(textSollEbene.Text));
					}
					else
					{
						// Without a valid target, twelve zeros keep the fixed width of the
						// position field.
						lSollPos = "000000000000";
					}
					if(true == bNeustart)
					{
						tmpString = "sH";
						lSollPos = lSollPos + "N000";
					}
					else
					{
						lSollPos = lSollPos + "*" + FehlerComboBox.Text;
					}
					// The actual position uses the same widths. Non-numeric combo text makes
					// int.Parse throw, and the method then returns null.
					lIstBereich = string.Format("{0:D2}",int.Parse(BereichBox.Text));
					lIstZeile = string.Format("{0:D2}",int.Parse(ZeileBox.Text));
					sSaule = SaeuleBox.Text;
					if(true == sSaule.Contains("*"))
					{
						lIstSaeule = sSaule;
					}
					else
					{
						lIstSaeule = string.Format("{0:D3}",int.Parse(SaeuleBox.Text));
					}
					lIstFach = string.Format("{0:D3}",int.Parse(PlatzBox.Text));
					lIstEbene = string.Format("{0:D2}",int.Parse(EbeneBox.Text));
					lStatus = lIstBereich + lIstZeile + lIstSaeule + lIstFach + lIstEbene;
				}
				tmpString = tmpString + lSollPos + lStatus;
				return(tmpString);
			}
			catch
			{
				return(null);
			}
		}
		#endregion CreateStatus

		#region CreatePositionOK
		/// <summary>
		/// Builds the position-OK telegram: "p" plus order letter plus position, where the letter
		/// is "B" unless SollAuftrag is 1 ("H") or 2 ("K"). Each target value must appear exactly
		/// in the matching combo box. Boxes are set in the order area, row, column, place, level,
		/// and each change handler except the level's runs before the next lookup.
		/// </summary>
		private string CreatePositionOK()
		{
			try
			{
				if(true == XxlFormatChk.Checked)
				{
					if(null == Whc)
					{
						return(null);
					}
					if(true == Whc.LagerError)
					{
						return(null);
					}
				}
				string tmpString, lIstBereich, lIstZeile, lIstSaeule, lIstFach, lIstEbene;
				tmpString = "pB";
				int l;
				if(SollAuftrag == 1)
				{
					tmpString = "pH";
				}
				if(SollAuftrag == 2)
				{
					tmpString = "pK";
				}

				lIstBereich = textSollBereich.Text;
				l = BereichBox.FindStringExact(lIstBereich);
				// A target not found in a box sets bVlfMisMatch, selects error entry 2, and
				// returns null. A level miss selects entry 4 instead.
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 2;
					return(null);
				}
				BereichBox.SelectedIndex = l;
				BereichBox_SelectedIndexChanged(null,null);
				lIstZeile = textSollZeile.Text;
				l = ZeileBox.FindStringExact(lIstZeile);
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 2;
					return(null);
				}
				ZeileBox.SelectedIndex = l;
				ZeileBox_SelectedIndexChanged(null,null);
				lIstSaeule = "***";
				lIstFach = "***";
				if(true == XxlFormatChk.Checked)
				{
					// In XXL format with place numbering, the column is "*". It is selected only
					// if the box contains it, and its absence is not treated as a mismatch.
					if(true == bPlatznummerierung)
					{
						lIstSaeule = "*";
						l = SaeuleBox.FindStringExact(lIstSaeule);
						if(-1 != l)
						{
							SaeuleBox.SelectedIndex = l;
							SaeuleBox_SelectedIndexChanged(null,null);
						}
					}
					else
					{
						lIstSaeule = textSollSaule.Text;
						l = SaeuleBox.FindStringExact(lIstSaeule);
						if(-1 == l)
						{
							bVlfMisMatch = true;
							FehlerComboBox.SelectedIndex = 2;
							return(null);
						}
						SaeuleBox.SelectedIndex = l;
						SaeuleBox_SelectedIndexChanged(null,null);
					}
				}
				else
				{
					lIstSaeule = textSollSaule.Text;
					l = SaeuleBox.FindStringExact(lIstSaeule);
					if(-1 == l)
					{
						bVlfMisMatch = true;
						FehlerComboBox.SelectedIndex = 2;
						return(null);
					}
					SaeuleBox.SelectedIndex = l;
					SaeuleBox_SelectedIndexChanged(null,null);
				}
				lIstFach = textSollPlatz.Text;
				l = PlatzBox.FindStringExact(lIstFach);
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 2;
					return(null);
				}
				PlatzBox.SelectedIndex = l;
				PlatzBox_SelectedIndexChanged(null,null);
				lIstEbene = textSollEbene.Text;
				l = EbeneBox.FindStringExact(lIstEbene);
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 4;
					return(null);
				}
				EbeneBox.SelectedIndex = l;
				string lagerPos;
				// XXL output is "p?;" plus the five target fields, each ending with ';'. With
				// CoFormatChk it adds "S", two digits and two single digits. For example, SollCO
				// 3/1/0 gives "S0310".
				if(true == XxlFormatChk.Checked)
				{
					tmpString = tmpString + ";";
					lagerPos = lIstBereich + ";" + lIstZeile + ";" + lIstSaeule + ";" + 
                                  lIstFach + ";" + lIstEbene + ";";
					tmpString = tmpString + lagerPos;
					if(true == CoFormatChk.Checked)
					{
						tmpString = tmpString + string.Format("S{0:D2}{1:D1}{2:D1}",
                            SollCO_1,SollCO_2,SollCO_3);
					}
				}
				else
				{
					// The fixed format rereads area through level from the combo boxes, which now
					// hold the selected target entries. The column becomes "***" for place
					// numbering and "**-" for a handover place, otherwise it is padded to three
					// digits.
					lIstBereich = string.Format("{0:D2}",int.Parse(BereichBox.Text));
					lIstZeile = string.Format("{0:D2}",int.Parse(ZeileBox.Text));
					if(true == bPlatznummerierung)
					{
						lIstSaeule = "***";
					}
					else if(true == bUebergabeplatz)
					{
						lIstSaeule = "**-";
					}
					else
					{
						string sSaule = textSollSaule.Text;
						if(true == sSaule.Contains("*"))
						{
							lIstSaeule = sSaule;
						}
						else
						{
							lIstSaeule = string.Format("{0:D3}",int.Parse(SaeuleBox.Text));
						}
					}
					lIstFach = string.Format("{0:D3}",int.Parse(PlatzBox.Text));
					lIstEbene = string.Format("{0:D2}",int.Parse(EbeneBox.Text));
					lagerPos = lIstBereich + lIstZeile + lIstSaeule + lIstFach + lIstEbene;
					tmpString = tmpString + lagerPos;
					if(true == CoFormatChk.Checked)
					{
						tmpString = tmpString + string.Format("{0:D2}{1:D1}{2:D1}",
            				SollCO_1,SollCO_2,SollCO_3);
					}
				}
				// On success the error combo is reset to entry 0.
				FehlerComboBox.SelectedIndex = 0;
				return(tmpString);
			}
			catch
			{
				return(null);
			}
		}
		#endregion CreatePositionOK

		#region CheckPositionOK
		/// <summary>
		/// Validates the target text boxes against the Whc tables. It returns 0 when all fields are
		/// valid; 1, 2, 3, 4 or 5 for the first invalid area, row, column, place or level; and -1
		/// on configuration limits or any exception. Each SymbolList entry is a comma-separated
		/// string whose elements from index 1 on are the selectable symbols. chkList is rebuilt at
		/// every stage.
		/// </summary>
		private int CheckPositionOK()
		{
			int Anzfields;
			try
			{
				if(true == XxlFormatChk.Checked)
				{
					if(null == Whc)
					{
						return(-1);
					}
					if(true == Whc.LagerError)
					{
						return(-1);
					}
				}
				int BereichNr;
				int ZeilenKr;
				int Nr;
				chkList = new ArrayList();
				string [] sym;
				// SymbolList is indexed before the bounds check below, and it is read even when
				// XXL is unchecked. An out-of-range index or a null Whc throws, and the catch
				// returns -1.
				sym = ((string)Whc.SymbolList[Whc.BereichsNrKr-1]).Split(',');
				if((Whc.BereichsNrKr <= Whc.SymbolList.Count) && (Whc.MaxBereiche > 0))
				{
					// Collects sym[1] through sym[MaxBereiche]. For example, "x,A,B,C" with
					// MaxBereiche 2 yields [A,B]. MaxBereiche must be smaller than the element
					// count.
					if(Whc.MaxBereiche < sym.Length)
					{
						for(Anzfields=1;Anzfields<sym.Length;Anzfields++)
						{
							chkList.Add(sym[Anzfields]);
							if((Anzfields >= Whc.MaxBereiche))
								break;
						}
					}
					else
					{
						return(-1);
					}
				}
				else
				{
					return(-1);
				}
				string sBereich = textSollBereich.Text;
				int valBereich = chkList.IndexOf(sBereich);
				if(-1 == valBereich)
				{
					return(1);
				}
				// BereichNr is the 1-based area number used to index the Whc tables from here on.
				BereichNr = valBereich + 1;
				chkList.Clear();
				ZeilenKr = Whc.ZB[BereichNr];
				// Every symbol-circle number must lie in 1..50 and within SymbolList before it is
				// used as SymbolList[n-1].
				if((ZeilenKr <= 0) || (ZeilenKr > 50) || (ZeilenKr > Whc.SymbolList.Count))
				{
					return(-1);
				}
				sym = ((string)Whc.SymbolList[ZeilenKr-1]).Split(',');
				if(Whc.MaxZeilen[BereichNr] >= sym.Length)
				{
					return(-1);
				}
				// Row list positions stay aligned with row numbers, so a list index plus 1 is the
				// row number used in later Whc calls.
				for(Anzfields=1;Anzfields<=Whc.MaxZeilen[BereichNr];Anzfields++)
				{
					// A virtual aisle adds a placeholder so list positions stay aligned with aisle
					// numbers. This is why ZeileNr = index + 1 holds.
					if(true == Whc.bVirtuelleZeile[BereichNr-1,Anzfields-1])
					{
						chkList.Add("- - - - -");
					}
					else
					{
						if(Anzfields <= Whc.MaxZeilen[BereichNr])
						{
							chkList.Add(sym[Anzfields]);
						}
					}
				}
				string sZeile = textSollZeile.Text;
				int valZeile = chkList.IndexOf(sZeile);
				if(-1 == valZeile)
				{
					return(2);
				}
				int ZeileNr = valZeile + 1;
				chkList.Clear();
				bool bPlatzNummerieren = Whc.Platznummerierung(BereichNr,ZeileNr);
				bool bMitRegalVorzone = Whc.MitRegalvorzone(BereichNr,ZeileNr);
				bool bUebergabeHinten = false;
				Nr = Whc.GetNummernKreis(Whc.ZT[BereichNr],ZeileNr);
				if((Nr <= 0) || (Nr > 50) || (Nr > Whc.SymbolList.Count))
				{
					return(-1);
				}
				sym = ((string)Whc.SymbolList[Nr-1]).Split(',');
				int MaxFld = Whc.GetMaxFelder(BereichNr,ZeileNr);
				int SaeulenNr;
				// Under place numbering the column is not looked up. Its text must start with '*',
				// and SaeulenNr is fixed at 1.
				if(true == bPlatzNummerieren)
				{
					SaeulenNr = 1;
					if(textSollSaule.Text.IndexOf("*") != 0)
					{
						return(3);
					}
				}
				else
				{
					// With a rack front zone, sym[0] becomes list entry 0 and one field is removed
					// from MaxFld. A target matching that entry yields SaeulenNr 0 and marks the
					// front-zone case. Otherwise an index of 2 gives column 2 with a front zone
					// and column 3 without one.
					if(true == bMitRegalVorzone)
					{
						chkList.Add(sym[0]);
						MaxFld--;
					}
					if(MaxFld >= sym.Length)
					{
						return(-1);
					}
					for(Anzfields=1;Anzfields<sym.Length;Anzfields++)
					{
						if(Anzfields <= MaxFld)
						{
							chkList.Add(sym[Anzfields]);
						}
					}
					string sSaule = textSollSaule.Text;
					int valSaule = chkList.IndexOf(sSaule);
					if(-1 == valSaule)
					{
						return(3);
					}
					if(true == bMitRegalVorzone)
					{
						SaeulenNr = valSaule;
						if(0 == valSaule)
						{
							bUebergabeHinten = true;
						}
					}
					else
					{
						//valSaule kann 0 sein
						SaeulenNr = valSaule + 1;
					}
				}
				int ZfTyp;
				int FachKr;
				int MaxAnzFach;
				int AnzVorzone = 0;
				ZfTyp = 0;
				chkList.Clear();
				FachKr = 0;
				// The place circle is resolved in a chain: ZZ gives the row type, ZF with the
				// column gives the compartment circle, and FT gives the symbol circle Nr.
				if(false == bPlatzNummerieren)
				{
					//es soll zunächst der "echte Fachkreis" ermittelt werden
					ZfTyp = Whc.GetNummernKreis(Whc.ZZ[BereichNr],ZeileNr);
					FachKr =  Whc.GetNummernKreis(Whc.ZF[ZfTyp],SaeulenNr);
					Nr = Whc.GetNummernKreis(Whc.FT[FachKr],0);
				}
				else
				{
					// With place numbering and a front zone, the front-zone places are listed
					// first. AnzVorzone counts them so that later place indices can be shifted.
					if(true == bMitRegalVorzone)
					{
						ZfTyp = Whc.GetNummernKreis(Whc.ZZ[BereichNr],ZeileNr);
						FachKr = Whc.GetNummernKreis(Whc.ZF[ZfTyp],0);
						sym = ((string)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[FachKr],0)-1]).Split(',');
						MaxAnzFach = Whc.GetAnzFaecher(BereichNr,ZeileNr,0);
						for(int a1=1;a1<sym.Length;a1++)
						{
							if(a1 <= MaxAnzFach)
							{
								chkList.Add(sym[a1]);
								AnzVorzone++;
							}
							else
							{
								break;
							}
						}
					}
					Nr = Whc.GetNummernKreis(Whc.ZT[BereichNr],ZeileNr);
				}
				if((Nr <= 0) || (Nr > 50) || (Nr > Whc.SymbolList.Count))
				{
					return(-1);
				}
				string sPlatz = textSollPlatz.Text;
				int valPlatz;
				// When the front zone was chosen as column, only its places are candidates. A
				// compartment circle of 0 means the configuration gives none, and -1 is returned.
				if(true == bUebergabeHinten)
				{
					ZfTyp = Whc.GetNummernKreis(Whc.ZZ[BereichNr],ZeileNr);
					FachKr = Whc.GetNummernKreis(Whc.ZF[ZfTyp],0);
					if(FachKr != 0)
					{
						sym = ((string)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[FachKr],0)-1]).Split(',');
						MaxAnzFach = Whc.GetAnzFaecher(BereichNr,ZeileNr,0);
						for(int a1=1;a1<sym.Length;a1++)
						{
							if(a1 <= MaxAnzFach)
							{
								if(false == bPlatzNummerieren)
								{
									if(SaeulenNr == 0)
									{
										chkList.Add(sym[a1]);
									}
								}
								else
								{
									chkList.Add(sym[a1]);
								}
							}
						}
					}
					else
					{
						return(-1);
					}
					valPlatz = chkList.IndexOf(sPlatz);
					if(-1 == valPlatz)
					{
						return(4);
					}
				}
				else
				{
					// Otherwise the places come from circle Nr. The limit is the row's total place
					// count under place numbering, or the chosen column's count otherwise.
					sym = ((string)Whc.SymbolList[Nr-1]).Split(',');
					if(true == bPlatzNummerieren)
					{
						MaxAnzFach = Whc.GetAnzGesamtFaecher(BereichNr,ZeileNr);
					}
					else
					{
						MaxAnzFach = Whc.GetAnzFaecher(BereichNr,ZeileNr,SaeulenNr);
					}
					for(Anzfields=1;Anzfields<sym.Length;Anzfields++)
					{
						if(Anzfields <= MaxAnzFach)
						{
							chkList.Add(sym[Anzfields]);
						}
						else
						{
							break;
						}
					}
					//Sonderbehandlung für Übergabe am Ende einer Zeile
					if((true == bPlatzNummerieren) && (true == Whc.UebergabeHinten(BereichNr,ZeileNr)))
					{
						int maxSaeule = Whc.GetMaxFelder(BereichNr,ZeileNr);
						if(true == bMitRegalVorzone)
						{
							maxSaeule--;
						}
						ZfTyp = Whc.GetNummernKreis(Whc.ZZ[BereichNr],ZeileNr);
						FachKr = Whc.GetNummernKreis(Whc.ZF[ZfTyp],maxSaeule);
						if(Nr != Whc.GetNummernKreis(Whc.FT[FachKr],0))
						{
							sym = ((string)Whc.SymbolList[Whc.GetNummernKreis(Whc.FT[FachKr],0)-1]).Split(',');
							MaxAnzFach = Whc.GetAnzFaecher(BereichNr,ZeileNr,maxSaeule);
							for(Anzfields=1;Anzfields<sym.Length;Anzfields++)
							{
								if(Anzfields <= MaxAnzFach)
								{
									chkList.Add(sym[Anzfields]);
								}
								else
								{
									break;
								}
							}
						}
					}
					valPlatz = chkList.IndexOf(sPlatz);
					if(-1 == valPlatz)
					{
						return(4);
					}
				}
				int PlatzNr;
				// Converts the list index to a place number. For example, with AnzVorzone 3, index
				// 1 gives place 2 in the front zone, and index 5 gives place 3 outside it.
				if(true == bMitRegalVorzone)
				{
					if(valPlatz < AnzVorzone)
					{
						PlatzNr = valPlatz + 1;
						bUebergabeHinten = true;
					}
					else
					{
						PlatzNr = valPlatz + 1 - AnzVorzone;
						bUebergabeHinten = false;
					}
				}
				else
				{
					PlatzNr = valPlatz + 1;
					bUebergabeHinten = false;
				}
				chkList.Clear();
				// AktSaeule stays 0 for front-zone places. Under place numbering, GetSaeule
				// derives the column from the place number.
				int AktSaeule = 0;
				ZfTyp = Whc.GetNummernKreis(Whc.ZZ[BereichNr],ZeileNr);
				if(true == bUebergabeHinten)
				{
					FachKr = Whc.GetNummernKreis(Whc.ZF[ZfTyp],0);
					Nr = Whc.GetNummernKreis(Whc.FT[FachKr],1);
				}
				else
				{
					if(false == bPlatzNummerieren)
					{
						FachKr = Whc.GetNummernKreis(Whc.ZF[ZfTyp],SaeulenNr);
						Nr = Whc.GetNummernKreis(Whc.FT[FachKr],1);
						AktSaeule = SaeulenNr;
					}
					else
					{
						AktSaeule = Whc.GetSaeule(BereichNr,ZeileNr,PlatzNr);
						FachKr = Whc.GetNummernKreis(Whc.ZF[ZfTyp],AktSaeule);
						Nr = Whc.GetNummernKreis(Whc.FT[FachKr],1);
					}
				}
				if((Nr <= 0) || (Nr > 50) || (Nr > Whc.SymbolList.Count))
				{
					return(-1);
				}
				Anzfields = Whc.GetAnzEbenen(BereichNr,ZeileNr,AktSaeule);
				sym = ((string)Whc.SymbolList[Nr-1]).Split(',');
				// Unlike the other lists, this one starts at sym[0] and keeps indices up to
				// Anzfields inclusive. A level count of 3 therefore admits sym[0] through sym[3].
				for(int a1=0;a1<sym.Length;a1++)
				{
					if(a1 <= Anzfields)
					{
						chkList.Add(sym[a1]);
					}
					else
					{
						break;
					}
				}
				string sEbene = textSollEbene.Text;
				int valEbene = chkList.IndexOf(sEbene);
				if(-1 == valEbene)
				{
					return(5);
				}
				return(0);
			}
			catch
			{
				return(-1);
			}
		}
		#endregion CheckPositionOK

		#region ShowFehlermeldungXml
		/// <summary>
		/// Shows a localized message whose IDs are formatted as "ID" plus three digits, so 231
		/// becomes "ID231". bErrorMsgActive makes calls that arrive while a box is open return
		/// without showing anything.
		/// </summary>
		private void ShowFehlermeldung(int nTitel, int nNr1, int nNr2, int nNr3,MessageBoxIcon icon)
		{
			try
			{
				string strID;
				string strErrTitle;
                string strErrText;
                string strTmp;

				if(true == bErrorMsgActive)
				{
					return;
				}
				bErrorMsgActive = true;
				strID = string.Format("ID{0:D3}",nNr1);	
				strErrTitle = "Error";
				// These defaults remain when SprachTexte is not ready or the primary text is
				// empty: title "Error" and body "Unknown error IDnnn".
				strErrText = "Unknown error " + strID;
				strTmp = "";
				if(true == SprachTexte.Ready)
				{
					strTmp = SprachTexte.GetTextFrom(strID);
					if(0 < strTmp.Length)
					{
						strErrText = strTmp;
						strID = string.Format("ID{0:D3}",nTitel);
						strErrTitle = SprachTexte.GetTextFrom(strID);
						// A value of 0 for nNr2 or nNr3 means no extra line. If an extra text is
						// empty, the whole body is replaced by "Unknown error" with that extra ID.
						if(0 != nNr2)
						{
							strID = string.Format("ID{0:D3}",nNr2);
							strTmp = SprachTexte.GetTextFrom(strID);
							if(0 < strTmp.Length)
							{
								strErrText = strErrText + Environment.NewLine + strTmp;
								if(0 != nNr3)
								{
									strID = string.Format("ID{0:D3}",nNr3);
									strTmp = SprachTexte.GetTextFrom(strID);
									if(0 < strTmp.Length)
									{
										strErrText = strErrText + Environment.NewLine + strTmp;
									}
									else
									{
										strErrText = "Unknown error " + strID;
									}
								}
							}
							else
							{
								strErrText = "Unknown error " + strID;
							}
						}
					}
				}
				MessageBox.Show(strErrText,strErrTitle,MessageBoxButtons.OK,icon);
				bErrorMsgActive = false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion ShowFehlermeldungXml

		#region Button ActionOK
		/// <summary>
		/// Sends the action-OK telegram. Without a valid target (bSollwertOK false), it disables
		/// both the position and action buttons, shows badBox, and sends nothing.
		/// </summary>
		private void ActionOKBtn_Click(object sender, System.EventArgs e)
		{
			if(true == ComConnected)
			{
				if(false == bSollwertOK)
				{
					PositionOKBtn.Enabled = false;
					ActionOKBtn.Enabled = false;
					goodBox.Visible = false;
					badBox.Visible = true;
					return;
				}
				try
				{
					string aktivePosition = CreateAktionOK();
					if(null == aktivePosition)
					{
						// A null body from CreateAktionOK shows message ID227 under title ID190
						// instead of a transport error.
						ShowFehlermeldung(190,227,0,0,MessageBoxIcon.Exclamation);
						goodBox.Visible = false;
						badBox.Visible = true;
						return;
					}
					int len = aktivePosition.Length + 4;
					string strLen = string.Format("{0:D2}", len);
					byte[] Stx = { 0x02 };
					byte[] Etx = { 0x03 };
					if(false == EtxStx)
					{
						ComPort.Write("<");
					}
					else
					{
						ComPort.Write(Stx,0,1);
					}
					ComPort.Write(strLen);
					ComPort.Write(aktivePosition);
					if(false == EtxStx)
					{
						ComPort.Write(">");
					}
					else
					{
						ComPort.Write(Etx,0,1);
					}
					if(false == EtxStx)
					{
						SetText("<" + strLen + aktivePosition + ">", true);
					}
					else
					{
						SetText("<STX>" + strLen + aktivePosition + "<ETX>", true);
					}
					goodBox.Visible = true;
					badBox.Visible = false;
				}
				catch(Exception except)
				{
					goodBox.Visible = false;
					badBox.Visible = true;
					if(true == ComConnected)
					{
						ConnectBtn_Click(null,null);
					}
					// The serial path shows the raw exception text before the localized message.
					MessageBox.Show(except.Message);
					ShowFehlermeldung(202,231,0,0,MessageBoxIcon.Exclamation);
				}
			}
			else if(true == CanConnected)
			{
				if(false == bSollwertOK)
				{
					PositionOKBtn.Enabled = false;
					ActionOKBtn.Enabled = false;
					goodBox.Visible = false;
					badBox.Visible = true;
					return;
				}
				try
				{
					string aktivePosition = CreateAktionOK();
					if(null == aktivePosition)
					{
						ShowFehlermeldung(190,227,0,0,MessageBoxIcon.Exclamation);
						goodBox.Visible = false;
						badBox.Visible = true;
						return;
					}
					int len = aktivePosition.Length + 4;
					string strLen = string.Format("{0:D2}", len);
					string sText = strLen + aktivePosition;
					SdoClient.WriteSegment(SdoIndex, 0, sText.ToCharArray());
					SetText(sText, true);
					goodBox.Visible = true;
					badBox.Visible = false;
				}
				catch
				{
					goodBox.Visible = false;
					badBox.Visible = true;
					if(true == gCanFkt.Connected)
					{
						ConnectBtn_Click(null,null);
					}
					ShowFehlermeldung(202,236,0,0,MessageBoxIcon.Exclamation);
				}
			}
		}
		#endregion Button ActionOK

		#region CreateAktionOK
		/// <summary>
		/// Builds the action-OK telegram "a" plus order letter plus position, using the same
		/// lookups, selections, mismatch codes and output formats as the position-OK builder. The
		/// difference is that the column is skipped under place numbering, or for a handover place
		/// when SollSaeule is 0.
		/// </summary>
		private string CreateAktionOK()
		{
			try
			{
				if(true == XxlFormatChk.Checked)
				{
					if(null == Whc)
					{
						return(null);
					}
					if(true == Whc.LagerError)
					{
						return(null);
					}
				}
				string tmpString, lIstBereich, lIstZeile, lIstSaeule, lIstFach, lIstEbene;
				tmpString = "aB";
				int l;
				if(SollAuftrag == 1)
				{
					tmpString = "aH";
				}
				if(SollAuftrag == 2)
				{
					tmpString = "aK";
				}
				lIstBereich = textSollBereich.Text;
				l = BereichBox.FindStringExact(lIstBereich);
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 2;
					return(null);
				}
				BereichBox.SelectedIndex = l;
				BereichBox_SelectedIndexChanged(null,null);
				lIstZeile = textSollZeile.Text;
				l = ZeileBox.FindStringExact(lIstZeile);
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 2;
					return(null);
				}
				ZeileBox.SelectedIndex = l;
				ZeileBox_SelectedIndexChanged(null,null);
				lIstSaeule = "***";
				lIstFach = "***";
				// A skipped column is "*" in XXL format and "***" in fixed format. In these cases
				// no column lookup or mismatch can occur.
				if((true == bPlatznummerierung) || ((true == bUebergabeplatz) && (SollSaeule == 0)))
				{
					if(true == XxlFormatChk.Checked)
					{
						lIstSaeule = "*";
					}
					else
					{
						lIstSaeule = "***";
					}
				}
				else
				{
					lIstSaeule = textSollSaule.Text;
					l = SaeuleBox.FindStringExact(lIstSaeule);
					if(-1 == l)
					{
						bVlfMisMatch = true;
						FehlerComboBox.SelectedIndex = 2;
						return(null);
					}
					SaeuleBox.SelectedIndex = l;
					SaeuleBox_SelectedIndexChanged(null,null);
				}
				lIstFach = textSollPlatz.Text;
				l = PlatzBox.FindStringExact(lIstFach);
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 2;
					return(null);
				}
				PlatzBox.SelectedIndex = l;
				PlatzBox_SelectedIndexChanged(null,null);
				lIstEbene = textSollEbene.Text;
				l = EbeneBox.FindStringExact(lIstEbene);
				if(-1 == l)
				{
					bVlfMisMatch = true;
					FehlerComboBox.SelectedIndex = 4;
					return(null);
				}
				EbeneBox.SelectedIndex = l;
				string lagerPos;
				if(true == XxlFormatChk.Checked)
				{
					if(null == Whc)
					{
						return(null);
					}
					tmpString = tmpString + ";";
					lagerPos = lIstBereich + ";" + lIstZeile + ";" + lIstSaeule + ";" + 
                                  lIstFach + ";" + lIstEbene + ";";
					tmpString = tmpString + lagerPos;
					if(true == CoFormatChk.Checked)
					{
						tmpString = tmpString + string.Format("S{0:D2}{1:D1}{2:D1}",
							SollCO_1,SollCO_2,SollCO_3);
					}
				}
				else
				{
					lIstBereich = string.Format("{0:D2}",int.Parse(BereichBox.Text));
					lIstZeile = string.Format("{0:D2}",int.Parse(ZeileBox.Text));
					// In fixed format a handover place always writes "**-" for the column, even
					// when the branch above looked up a column because SollSaeule was not 0.
					if(true == bPlatznummerierung)
					{
						lIstSaeule = "***";
					}
					else if(true == bUebergabeplatz)
					{
						lIstSaeule = "**-";
					}
					else
					{
						string sSaule = textSollSaule.Text;
						if(true == sSaule.Contains("*"))
						{
							lIstSaeule = sSaule;
						}
						else
						{
							lIstSaeule = string.Format("{0:D3}",int.Parse(SaeuleBox.Text));
						}
					}
					lIstFach = string.Format("{0:D3}",int.Parse(PlatzBox.Text));
					lIstEbene = string.Format("{0:D2}",int.Parse(EbeneBox.Text));
					lagerPos = lIstBereich + lIstZeile + lIstSaeule + lIstFach + lIstEbene;
					tmpString = tmpString + lagerPos;
					if(true == CoFormatChk.Checked)
					{
						tmpString = tmpString + string.Format("{0:D2}{1:D1}{2:D1}",
                            SollCO_1,SollCO_2,SollCO_3);
					}
				}
				FehlerComboBox.SelectedIndex = 0;
				return(tmpString);
			}
			catch
			{
				return(null);
			}
		}
		#endregion CreateAktionOK
	}
}
