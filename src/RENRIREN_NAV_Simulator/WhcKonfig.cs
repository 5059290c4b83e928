/*
 * Loads a layout from a text file whose records are ADDRESS, NUMBYTES and VALUE lines, and keeps
 * them as VlfData entries in VlfList. It then decodes blocks of that address space into numbered
 * tables of Dim2Array pairs. GetVlfData finds a record by address and GetArrayValue finds a pair
 * by its jdx, both by linear search. The public getters chain lookups: BEREICH[b] maps a row z to
 * a zdx, ZEILEN[zdx] maps a column to a type, and the type arrays pick the FACH, HOEHEN and width
 * entries. The parameterless constructor builds fixed defaults instead, and LagerError reports any
 * failure while loading.
 */
using System;
using System.Collections;
using System.IO;

namespace RENRIREN_NAV_Simulator
{
	// Klasse zur ablage der Automatikkonfiguration

	internal class WhcKonfig
	{
		/// <summary>
		/// Set from the record at StartAdressVnap when loading a file; the default constructor sets
		/// it to 1.
		/// </summary>
		public int BereichsNrKr;
		/// <summary>
		/// Counts the zdx groups in InitBEREICH that hold at least one entry with a non-zero jd
		/// field.
		/// </summary>
		public int MaxBereiche;
		/// <summary>
		/// Stays true from the start of the file constructor until every Init step has run, and is
		/// set again by any exception in the constructors or in CheckSonderebenen.
		/// </summary>
		public bool LagerError;
		/// <summary>
		/// These four bases are picked in the file constructor, and every Init method addresses
		/// records relative to them.
		/// </summary>
		public int StartAdressWhc;
		public int StartAdressVnap;
		public int StartAdressMassband;
		public int StartAdressHoehen;
		/// <summary>
		/// GetVlfData returns the first record for an address, so a later duplicate address is
		/// never seen.
		/// </summary>
		public ArrayList VlfList = new ArrayList();
		public ArrayList SymbolList = new ArrayList();

		/// <summary>
		/// The Init loops fill these arrays from index 1 and leave slot 0 untouched.
		/// </summary>
		public int[] ZB = new int[11];
		public ArrayList[] ZT = new ArrayList[11];
		public ArrayList[] ZZ = new ArrayList[11];
		public ArrayList[] ZF = new ArrayList[11];
		/// <summary>
		/// The file constructor fills slots 1 to 20; the default constructor fills slots 0 to 19.
		/// </summary>
		public ArrayList[] FT = new ArrayList[21];
		/// <summary>
		/// Indexed by the row type read from ZEILEN; InitOffsetTyp, InitHoehenTyp, InitBreitenTyp
		/// and InitSteherTyp fill slots 1 to 20.
		/// </summary>
		public int[] OffsetTyp = new int[21];
		public int[] HoehenTyp = new int[21];
		public int[] BreitenTyp = new int[21];
		public int[] SteherTyp = new int[21];

		/// <summary>
		/// Holds the last jdx with a non-zero jd in each zdx group, or 0 if the group has none.
		/// </summary>
		public int[] MaxZeilen = new int[11];
		/// <summary>
		/// Each slot holds pairs with jdx 0 to 20. Entry 0 is read as the count per column and the
		/// others as offsets.
		/// </summary>
		public ArrayList[] FACH = new ArrayList[10];
		public ArrayList[] ZEILEN = new ArrayList[11];
		public ArrayList[] ZeilenTyp = new ArrayList[11];
		public ArrayList[] BEREICH = new ArrayList[11];
		/// <summary>
		/// Each slot holds pairs with jdx 0 to 42. Entry 42 is read as the level count, and
		/// CheckSonderebenen may replace it.
		/// </summary>
		public ArrayList[] HOEHEN = new ArrayList[10];
		public ArrayList[] MaxFelder = new ArrayList[11];

		public int[] AUSSCHUB = new int[10];
		public int[] FELDBREITE = new int[10];
		public int[] STEHERBREITE = new int[10];
		/// <summary>
		/// Indexed [zdx - 1, jdx - 1] and set to true by InitBEREICH for an entry whose value is
		/// zero.
		/// </summary>
		public bool[,] bVirtuelleZeile = new bool[11, 100];

		/// <summary>
		/// Indexed by height type and filled only by CheckSonderebenen.
		/// </summary>
		public bool[] bSonderebene = new bool[9];
		public int[] nHoeheSonderebene = new int[9];
		public int[] nAnzEbeneSonderebene = new int[9];

		public WhcKonfig(string filename)
		{
			StreamReader sr = null;
			try
			{
				// Set before anything else, so any early return or exception leaves the object
				// marked as failed.
				LagerError = true;
				VlfList.Clear();
				sr = File.OpenText(filename);
				string data = sr.ReadLine();
				// The first line must be exactly "[CONFIG]". An empty file gives null here, which
				// throws and lands in the catch.
				if (data.CompareTo("[CONFIG]") != 0)
				{
					sr.Close();
					return;
				}
				// The line after the header is read and discarded.
				sr.ReadLine();

				// Each line starting with "[" must be followed by ADDRESS=, NUMBYTES= and VALUE=
				// lines. For example "ADDRESS=4288", "NUMBYTES=2", "VALUE=5" yields VlfData(4288,
				// 2, 5). A mismatched key drops the lines already read, and a bad number throws.
				while (data != null)
				{
					if (data.StartsWith("["))
					{
						string data1 = sr.ReadLine();
						string[] value1 = data1.Split(new char[] { '=' });
						if (value1[0].CompareTo("ADDRESS") == 0)
						{
							int adr = int.Parse(value1[1]);
							string data2 = sr.ReadLine();
							string[] value2 = data2.Split(new char[] { '=' });
							if (value2[0].CompareTo("NUMBYTES") == 0)
							{
								int size = int.Parse(value2[1]);
								string data3 = sr.ReadLine();
								string[] value3 = data3.Split(new char[] { '=' });
								if (value3[0].CompareTo("VALUE") == 0)
								{
									int val = int.Parse(value3[1]);
									VlfData dat = new VlfData(adr, size, val);
									VlfList.Add(dat);
									// Together with the read at the bottom of the loop, this
									// consumes the line after VALUE without testing it for "[", so
									// each record needs one spacer line after it.
									data = sr.ReadLine();
								}
							}
						}
					}
					data = sr.ReadLine();
				}
				sr.Close();

				SymbolList.Clear();
				for (int z = 0; z < ZT.Length; z++)
				{
					ZT[z] = new ArrayList();
				}
				for (int z = 0; z < ZZ.Length; z++)
				{
					ZZ[z] = new ArrayList();
				}
				for (int z = 0; z < ZF.Length; z++)
				{
					ZF[z] = new ArrayList();
				}
				for (int z = 0; z < FT.Length; z++)
				{
					FT[z] = new ArrayList();
				}
				for (int z = 0; z < BEREICH.Length; z++)
				{
					BEREICH[z] = new ArrayList();
				}
				for (int z = 0; z < MaxFelder.Length; z++)
				{
					MaxFelder[z] = new ArrayList();
				}
				for (int z = 0; z < ZeilenTyp.Length; z++)
				{
					ZeilenTyp[z] = new ArrayList();
				}
				for (int z = 0; z < ZEILEN.Length; z++)
				{
					ZEILEN[z] = new ArrayList();
				}
				for (int z = 0; z < FACH.Length; z++)
				{
					FACH[z] = new ArrayList();
				}
				for (int z = 0; z < HOEHEN.Length; z++)
				{
					HOEHEN[z] = new ArrayList();
				}

				// Picks the address layout: the higher bases apply when no record exists at 4288,
				// and the lower ones apply otherwise.
				if (this.GetVlfData(4288) == null) // Kennung auf neue Adresse (V291)
				{
					this.StartAdressWhc = 0x10010; //65552
					this.StartAdressVnap = 0x12010; //73744
					this.StartAdressMassband = 0x19010; //102416
					this.StartAdressHoehen = 0x10DE4; //69092
					
				}
				else
				{
					this.StartAdressWhc = 0x10C0; //4288
					this.StartAdressVnap = 0x3B48; //15176
					this.StartAdressMassband = 0x0D48; //3400;
					this.StartAdressHoehen = 0x0400; //1024;
					
				}

				// Throws when no record exists at StartAdressVnap, which leaves LagerError true.
				this.BereichsNrKr = GetVlfData(StartAdressVnap).value;
				// InitBEREICH must run before CheckSonderebenen because it fills MaxZeilen and
				// MaxFelder. InitHOEHEN must also run first because CheckSonderebenen patches
				// entry 42 of HOEHEN.
				this.InitSymbolList();
				this.InitZB();
				this.InitZT();
				this.InitZZ();
				this.InitZF();
				this.InitFT();
				this.InitBEREICH();
				this.InitZEILEN();
				this.InitFACH();
				this.InitOffsetTyp();
				this.InitHoehenTyp();
				this.InitBreitenTyp();
				this.InitSteherTyp();
				this.InitHOEHEN();
				this.InitFELDBREITE();
				this.InitSTEHERBREITE();
				this.InitAUSSCHUB();

				for (int z = 0; z < bSonderebene.Length; z++)
				{
					bSonderebene[z] = false;
					nHoeheSonderebene[z] = 0;
					nAnzEbeneSonderebene[z] = 0;
				}
				// Cleared before CheckSonderebenen, which sets it back to true if it throws.
				LagerError = false;
				CheckSonderebenen();
			}
			catch
			{
				if (sr != null) sr.Close();
				LagerError = true;
			}
		}

		/// <summary>
		/// Builds a placeholder layout without a file: each row list gets jdx 1 to 99 with value 1,
		/// and the widths get 2000, 100 and 800.
		/// </summary>
		public WhcKonfig()
		{
			try
			{
				VlfList.Clear();
				SymbolList.Clear();
				for (int z = 0; z < ZT.Length; z++)
				{
					ZT[z] = new ArrayList();
				}
				for (int z = 0; z < ZZ.Length; z++)
				{
					ZZ[z] = new ArrayList();
				}
				for (int z = 0; z < ZF.Length; z++)
				{
					ZF[z] = new ArrayList();
				}
				for (int z = 0; z < FT.Length; z++)
				{
					FT[z] = new ArrayList();
				}
				for (int z = 0; z < BEREICH.Length; z++)
				{
					BEREICH[z] = new ArrayList();
				}
				for (int z = 0; z < MaxFelder.Length; z++)
				{
					MaxFelder[z] = new ArrayList();
				}
				for (int z = 0; z < ZeilenTyp.Length; z++)
				{
					ZeilenTyp[z] = new ArrayList();
				}
				for (int z = 0; z < ZEILEN.Length; z++)
				{
					ZEILEN[z] = new ArrayList();
				}
				for (int z = 0; z < FACH.Length; z++)
				{
					FACH[z] = new ArrayList();
				}
				for (int z = 0; z < HOEHEN.Length; z++)
				{
					HOEHEN[z] = new ArrayList();
				}
				BereichsNrKr = 1;
				for (int jdx = 0; jdx < 20; jdx++)
				{
					this.SymbolList.Add(BereichsNrKr.ToString());
					OffsetTyp[jdx + 1] = 0;
					HoehenTyp[jdx + 1] = 0;
					BreitenTyp[jdx + 1] = 0;
					SteherTyp[jdx + 1] = 0;
				}
				for (int zdx = 1; zdx <= 10; zdx++)
				{
					ZB[zdx] = 1;
				}
				for (int zdx = 1; zdx <= 10; zdx++)
				{
					this.MaxZeilen[zdx] = 0;
					for (int jdx = 1; jdx <= 99; jdx++)
					{
						// One Dim2Array instance is added to all seven lists, so a change to its
						// fields through one list shows in the others.
						Dim2Array Dim2 = new Dim2Array(jdx, 1);
						ZT[zdx].Add(Dim2);
						ZZ[zdx].Add(Dim2);
						ZF[zdx].Add(Dim2);
						BEREICH[zdx].Add(Dim2);
						MaxFelder[zdx].Add(Dim2);
						ZeilenTyp[zdx].Add(Dim2);
						ZEILEN[zdx].Add(Dim2);
					}
				}
				for (int fdx = 0; fdx < 20; fdx++)
				{
					Dim2Array Dim2 = new Dim2Array(0, 1);
					FT[fdx].Add(Dim2);
					Dim2 = new Dim2Array(1, 1);
					FT[fdx].Add(Dim2);
				}
				for (int zdx = 1; zdx <= 9; zdx++)
				{
					for (int jdx = 0; jdx <= 20; jdx++)
					{
						Dim2Array Dim2 = new Dim2Array(jdx, 1);
						FACH[zdx].Add(Dim2);
					}
				}
				// Slots 0 to 8 are set here and slot 9 after the loop, so every width slot gets a
				// value. HOEHEN[9] stays empty.
				for (int zdx = 0; zdx <= 8; zdx++)
				{
					this.FELDBREITE[zdx] = 2000;
					this.STEHERBREITE[zdx] = 100;
					this.AUSSCHUB[zdx] = 800;
					for (int jdx = 0; jdx <= 42; jdx++)
					{
						Dim2Array Dim2 = new Dim2Array(jdx, 1);
						HOEHEN[zdx].Add(Dim2);
					}
				}

				FELDBREITE[9] = 2000;
				STEHERBREITE[9] = 100;
				AUSSCHUB[9] = 800;
			}
			catch
			{
				LagerError = true;
			}
		}

		/// <summary>
		/// First concatenates consecutive records from +0x0C28 into one string, one character per
		/// value, stepping by each record's size until an address is missing. It then cuts up to 20
		/// pieces using start values from +0x0BD8 and lengths from +0x0C00.
		/// </summary>
		private void InitSymbolList()
		{
			// Sonstige
			int adr = StartAdressVnap + 0x0C28;
			VlfData data = GetVlfData(adr);
			string son = "";
			while (data != null)
			{
				char cc = Convert.ToChar(data.value);
				son += cc;
				adr += data.size;
				data = GetVlfData(adr);
			}
			// Andere Symbole 
			int adrStart = StartAdressVnap + 0x0BD8;
			int adrSize = StartAdressVnap + 0x0C00;
			for (int i = 0; i < 20; i++)
			{
				data = GetVlfData(adrStart);
				if (data == null) return;
				int start = data.value;
				adrStart += data.size;
				data = GetVlfData(adrSize);
				if (data == null) return;
				int count = data.value;
				adrSize += data.size;
				// Stops at a missing record or at a start/length pair of zero. A start or length
				// beyond the string makes Substring throw, which the constructor catches.
				if (count == 00 && start == 0)
					return;
				char[] del1 = { ',', ';', '\n' };
				// For example, with son "AB;CD;", start 3 and count 3 give "CD;", which is trimmed
				// to "CD".
				string str = son.Substring(start, count).TrimEnd(del1);
				SymbolList.Add(str);
			}
		}

		private void InitZB()
		{
			VlfData data;
			int adr = StartAdressVnap + 2;

			// Reads ten consecutive values and stops at the first missing address, leaving the
			// later entries at 0.
			for (int zdx = 1; zdx <= 10; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				ZB[zdx] = data.value;
				adr += data.size;
			}
		}

		private void InitZT()
		{
			VlfData data;
			// Reads ten groups of up to 99 records. At a gap, adr jumps to base + zdx * 99, the
			// start of the next group, but a complete group simply continues from the current
			// address. If the first record of a group is missing, the method ends.
			int adr = StartAdressVnap + 0x0c;

			for (int zdx = 1; zdx <= 10; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				for (int jdx = 1; jdx <= 99; jdx++)
				{
					if (data == null)
					{
						adr = StartAdressVnap + 0x0c + (zdx * 99);
						break;
					}
					Dim2Array Dim2 = new Dim2Array(jdx, data.value);
					this.ZT[zdx].Add(Dim2);
					adr += data.size;
					data = GetVlfData(adr);
				}
			}
		}

		private void InitZZ()
		{
			VlfData data;
			// Same walk as InitZT, starting at +0x03EA.
			int adr = StartAdressVnap + 0x03EA;
			for (int zdx = 1; zdx <= 10; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				for (int jdx = 1; jdx <= 99; jdx++)
				{
					if (data == null)
					{
						adr = StartAdressVnap + 0x03EA + (zdx * 99);
						break;
					}
					Dim2Array Dim2 = new Dim2Array(jdx, data.value);
					this.ZZ[zdx].Add(Dim2);
					adr += data.size;
					data = GetVlfData(adr);
				}
			}
		}

		private void InitZF()
		{
			VlfData data;
			// Groups here have 100 records (jdx 0 to 99), so the jump on a gap uses zdx * 100.
			int adr = StartAdressVnap + 0x07C8;
			for (int zdx = 1; zdx <= 10; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				for (int jdx = 0; jdx <= 99; jdx++)
				{
					if (data == null)
					{
						adr = StartAdressVnap + 0x07C8 + (zdx * 100);
						break;
					}
					Dim2Array Dim2 = new Dim2Array(jdx, data.value);
					this.ZF[zdx].Add(Dim2);
					adr += data.size;
					data = GetVlfData(adr);
				}
			}
		}

		private void InitFT()
		{
			VlfData data;
			// Starts right after the ten 100-record ZF groups and reads 20 groups of two records,
			// index 0 and 1.
			int adr = StartAdressVnap + 0x07C8 + (10 * 100);
			for (int fdx = 1; fdx <= 20; fdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				for (int index = 0; index <= 1; index++)
				{
					if (data == null)
					{
						adr = StartAdressVnap + 0x07C8 + (10 * 100) + (fdx * 2);
						break;
					}
					Dim2Array Dim2 = new Dim2Array(index, data.value);
					this.FT[fdx].Add(Dim2);
					adr += data.size;
					data = GetVlfData(adr);
				}
			}
		}

		private void InitBEREICH()
		{
			VlfData data;
			int adr = StartAdressWhc + 0x0618;
			// The stride is the size of the first record, so a missing first record throws here.
			int bereichsize = GetVlfData(adr).size;
			int lastjdx = 0;
			bool init = false;
			this.MaxBereiche = 0;
			for (int zdx = 1; zdx <= 10; zdx++)
			{
				lastjdx = 0;
				init = false;
				this.MaxZeilen[zdx] = 0;
				data = GetVlfData(adr);
				if (data == null) return;
				for (int jdx = 1; jdx <= 99; jdx++)
				{
					if (data == null)
					{
						adr = StartAdressWhc + 0x0618 + (zdx * 99 * bereichsize);
						break;
					}
					// Each value packs three fields: bits 0–6 go to bn, bits 7–11 to jd, and bits
					// 12–15 to zt. For example, 0x1283 gives bn 3, jd 5 and zt 1.
					int bn = data.value & 0x7F;
					int jd = ((data.value >> 7) & 0x1F);
					int zt = ((data.value >> 12) & 0x0f);
					if (data.value == 0)
					{ // virtuelle Zeile
						bn = 1;
						jd = 0;
						zt = 0;
						this.bVirtuelleZeile[(zdx - 1), (jdx - 1)] = true;
					}
					// Entries whose jd is 0 are not stored, so GetArrayValue later returns 0 for
					// that jdx.
					if (jd != 0)
					{
						this.bVirtuelleZeile[(zdx - 1), (jdx - 1)] = false;
						lastjdx = jdx;
						init = true;
						Dim2Array Dim2 = new Dim2Array(jdx, jd);
						this.BEREICH[zdx].Add(Dim2);
						Dim2 = new Dim2Array(jdx, bn);
						this.MaxFelder[zdx].Add(Dim2);
						Dim2 = new Dim2Array(jdx, zt);
						this.ZeilenTyp[zdx].Add(Dim2);
						adr += bereichsize;
						data = GetVlfData(adr);
					}
					else
					{
						adr += bereichsize;
						data = GetVlfData(adr);
					}
				}
				if (init)
				{
					this.MaxZeilen[zdx] = lastjdx;
					this.MaxBereiche++;
				}
				// Unlike the other Init methods, every group restarts at base + zdx * 99 *
				// bereichsize, whether or not it had a gap.
				adr = StartAdressWhc + 0x0618 + (zdx * 99 * bereichsize);
			}
		}

		private void InitZEILEN()
		{
			VlfData data;
			// Reads ten groups of up to 100 entries (jdx 0 to 99). Entry 0 is what MitRegalvorzone
			// tests.
			int adr = StartAdressWhc + 0x0230;
			int size = GetVlfData(adr).size; 
			for (int zdx = 1; zdx <= 10; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				for (int jdx = 0; jdx <= 99; jdx++)
				{
					if (data == null)
					{
						adr = StartAdressWhc + 0x0230 + (zdx * 100 * size);
						break;
					}
					Dim2Array Dim2 = new Dim2Array(jdx, data.value);
					this.ZEILEN[zdx].Add(Dim2);
					adr += size;
					data = GetVlfData(adr);
				}
			}
		}

		private void InitFACH()
		{
			VlfData data;
			// Reads nine groups of 21 entries, with the stride taken from the first record's size.
			int adr = StartAdressWhc + 0x003E;
			int arrSize = this.GetVlfData(adr).size;
			for (int zdx = 1; zdx <= 9; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				for (int jdx = 0; jdx <= 20; jdx++)
				{
					if (data == null)
					{
						adr = StartAdressWhc + 0x003E + (zdx * 21 * arrSize);
						break;
					}
					Dim2Array Dim2 = new Dim2Array(jdx, data.value);
					this.FACH[zdx].Add(Dim2);
					adr += arrSize;
					data = GetVlfData(adr);
				}
			}
		}

		/// <summary>
		/// Liefert die Daten aller Zeilen typen
		/// </summary>
		private void InitOffsetTyp()
		{
			VlfData data;
			// The four type tables interleave with a fixed stride of 6: BreitenTyp at +0x01B8,
			// HoehenTyp at +0x01B9, OffsetTyp at +0x01BA and SteherTyp at +0x01BD.
			int adr = StartAdressWhc + 0x01BA;
			for (int zdx = 1; zdx <= 20; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				OffsetTyp[zdx] = data.value;
				adr += 6;
			}
		}

		/// <summary>
		/// Liefert die Daten aller Zeilenhöhentypen
		/// </summary>
		private void InitHoehenTyp()
		{
			VlfData data;
			int adr = StartAdressWhc + 0x01B9;
			for (int zdx = 1; zdx <= 20; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				HoehenTyp[zdx] = data.value;
				adr += 6;
			}
		}

		/// <summary>
		/// Liefert die Daten aller Zeilebreitentypen
		/// </summary>
		private void InitBreitenTyp()
		{
			VlfData data;
			int adr = StartAdressWhc + 0x01B8;
			for (int zdx = 1; zdx <= 20; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				BreitenTyp[zdx] = data.value;
				adr += 6;
			}
		}

		/// <summary>
		/// Liefert die Daten aller Zeilensteherttypen
		/// </summary>
		private void InitSteherTyp()
		{
			VlfData data;
			int adr = StartAdressWhc + 0x01BD;
			for (int zdx = 1; zdx <= 20; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				SteherTyp[zdx] = data.value;
				adr += 6;
			}
		}

		/// <summary>
		/// Feldbreite je Typ
		/// </summary>
		private void InitFELDBREITE()
		{
			VlfData data;
			// Fills slots 1 to 9 only. With 2-byte records the values sit at +0x1A to +0x2A,
			// ending just before STEHERBREITE at +0x2C.
			int adr = StartAdressWhc + 0x001A;
			int size = GetVlfData(adr).size;
			for (int zdx = 1; zdx <= 9; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				this.FELDBREITE[zdx] = data.value;
				adr += size;
			}
		}

		/// <summary>
		/// Steherbreite je Typ
		/// </summary>
		private void InitSTEHERBREITE()
		{
			VlfData data;
			int adr = StartAdressWhc + 0x002C;

			int size = GetVlfData(adr).size;
			for (int zdx = 1; zdx <= 9; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				this.STEHERBREITE[zdx] = data.value;
				adr += size;
			}
		}

		/// <summary>
		/// Ausschub je Typ
		/// </summary>
		private void InitAUSSCHUB()
		{
			VlfData data;
			int adr = StartAdressWhc + 0x0000;
			int size = GetVlfData(adr).size;
			for (int zdx = 1; zdx <= 9; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				this.AUSSCHUB[zdx] = data.value;
				adr += size;
			}
		}

		/// <summary>
		/// HoehenTypen
		/// </summary>
		private void InitHOEHEN()
		{
			VlfData data;
			// Reads eight groups of 43 entries (jdx 0 to 42), jumping to StartAdressHoehen + zdx *
			// 43 * size at a gap.
			int adr = this.StartAdressHoehen;
			int size = GetVlfData(adr).size;
			for (int zdx = 1; zdx <= 8; zdx++)
			{
				data = GetVlfData(adr);
				if (data == null) return;
				for (int jdx = 0; jdx <= 42; jdx++)
				{
					if (data == null)
					{
						adr = StartAdressHoehen + (zdx * 43 * size);
						break;
					}
					Dim2Array Dim2 = new Dim2Array(jdx, data.value);
					this.HOEHEN[zdx].Add(Dim2);
					adr += size;
					data = GetVlfData(adr);
				}
			}
		}

		/// <summary>
		/// Returns null when no record has this address, and every Init method uses that null to
		/// stop.
		/// </summary>
		private VlfData GetVlfData(int a)
		{
			for (int z = 0; z < VlfList.Count; z++)
			{
				VlfData dat = (VlfData)VlfList[z];
				if (dat.adress == a)
					return dat;
			}
			return null;
		}

		/// <summary>
		/// Matches by jdx rather than by list position and returns 0 when nothing matches, so a
		/// missing entry resolves to type slot 0.
		/// </summary>
		public int GetArrayValue(ArrayList arr, int j)
		{
			for (int z = 0; z < arr.Count; z++)
			{
				Dim2Array dim = (Dim2Array)arr[z];
				if (dim.jdx == j)
				{
					return dim.value;
				}
			}
			return 0;
		}

		// liefert die Nummer der Säule
		// z = Zeilenindex
		// fach = Real existierendes Fach
		public int GetSaeule(int b, int z, int fach)
		{
			// Adds up the per-column counts from column 1 onward and returns the first column
			// where the total reaches fach. For example, counts 4, 4, 4 with fach 6 give column 2;
			// if the total is never reached, it returns 0.
			int fachZaehl = 0;

			int zdx = GetArrayValue(this.BEREICH[b], z);
			for (int jdx = 1; jdx <= 99; jdx++)
			{
				int zt = GetArrayValue(this.ZEILEN[zdx], jdx);
				int OffsetTyp = this.OffsetTyp[zt];
				fachZaehl += GetArrayValue(this.FACH[OffsetTyp], 0);
				if (fachZaehl >= fach)
					return jdx;
			}
			return 0;
		}

		// liefert die Absolute Fachzahl
		public int GetFach(int b, int z, int s, int f)
		{
			// Works as the reverse of GetSaeule: it sums the counts of the columns before s and
			// adds f. For example, counts 4, 4 with s 3 and f 2 give 10.
			int fach = 0;

			int zdx = this.GetArrayValue(this.BEREICH[b], z);
			for (int jdx = 1; jdx < s; jdx++)
			{
				int zt = this.GetArrayValue(this.ZEILEN[zdx], jdx);
				int OffsetTyp = this.OffsetTyp[zt];
				fach += this.GetArrayValue(this.FACH[OffsetTyp], 0);
			}
			fach += f;
			return fach;
		}

		public int GetAnzFaecher(int b, int z, int saeule)
		{
			int fach = 0;

			int zdx = this.GetArrayValue(this.BEREICH[b], z);
			int zt = this.GetArrayValue(this.ZEILEN[zdx], saeule);
			int OffsetTyp = this.OffsetTyp[zt];
			fach = this.GetArrayValue(this.FACH[OffsetTyp], 0);
			return fach;
		}

		public int GetAnzGesamtFaecher(int b, int z)
		{
			int fach = 0;
			// Each set flag removes one column from the sum. For example, MaxFelder 10 with both
			// flags sums columns 1 to 8.
			int faecher = this.GetMaxFelder(b, z);
			if (this.UebergabeHinten(b, z))
			{
				faecher--;
			}
			if (this.MitRegalvorzone(b, z))
			{
				faecher--;
			}
			for (int s = 1; s <= faecher; s++)
			{
				fach += this.GetAnzFaecher(b, z, s);
			}
			return fach;
		}

		public int GetOffset(int b, int z, int saeule, int fach)
		{
			int offset = 0;
			int zdx = this.GetArrayValue(this.BEREICH[b], z);
			int zt = this.GetArrayValue(this.ZEILEN[zdx], saeule);
			int oftyp = this.OffsetTyp[zt];
			// Reads the FACH entry with jdx fach for the column's offset type, while entry 0 holds
			// the count.
			offset = this.GetArrayValue(this.FACH[oftyp], fach);
			return offset;
		}

		public int GetFeldbreite(int b, int z, int saeule)
		{
			int breite = 0;
			int zdx = this.GetArrayValue(this.BEREICH[b], z);
			int zt = this.GetArrayValue(this.ZEILEN[zdx], saeule);
			int bretyp = this.BreitenTyp[zt];
			breite = this.FELDBREITE[bretyp];
			return breite;
		}

		public int GetSteherbreite(int b, int z, int saeule)
		{
			int breite = 0;
			int zdx = this.GetArrayValue(this.BEREICH[b], z);
			int zt = this.GetArrayValue(this.ZEILEN[zdx], saeule);
			int Stertyp = this.SteherTyp[zt];
			breite = this.STEHERBREITE[Stertyp];
			return breite;
		}

		public int GetAnzEbenen(int b, int z, int s)
		{
			int zdx = this.GetArrayValue(this.BEREICH[b], z);
			int zt = this.GetArrayValue(this.ZEILEN[zdx], s);
			int htyp = this.HoehenTyp[zt];
			return this.GetArrayValue(this.HOEHEN[htyp], 42); // Anzahl der Ebenen
		}

		public int GetFeldHoehe(int b, int z, int s, int e)
		{
			int zdx = this.GetArrayValue(this.BEREICH[b], z);
			int zt = this.GetArrayValue(this.ZEILEN[zdx], s);
			int htyp = this.HoehenTyp[zt];
			return this.GetArrayValue(this.HOEHEN[htyp], e);
		}

		public bool CheckSonderebenen()
		{
			try
			{
				// For each column whose top-level height is 0 while more than one level exists, it
				// records that height type with its entry 0 and the level count minus one.
				int hoehe = 0;
				int ebene = 0;
				for (int b = 0; b < this.BEREICH.Length; b++)
				{
					for (int z = 0; z <= this.MaxZeilen[b]; z++)
					{
						for (int s = 0; s <= this.GetMaxFelder(b, z); s++)
						{ // Ausschubfaecher 
							ebene = this.GetAnzEbenen(b, z, s);
							if (ebene > 0)
							{
								hoehe = this.GetFeldHoehe(b, z, s, ebene);
								if (hoehe == 0 && ebene > 1)
								{
									ebene = ebene - 1;
									hoehe = this.GetFeldHoehe(b, z, s, ebene);
									int zdx = GetArrayValue(this.BEREICH[b], z);
									int zt = this.GetArrayValue(this.ZEILEN[zdx], s);
									int htyp = this.HoehenTyp[zt];
									this.bSonderebene[htyp] = true;
									this.nHoeheSonderebene[htyp] = this.GetArrayValue(this.HOEHEN[htyp], 0);
									this.nAnzEbeneSonderebene[htyp] = ebene;
								}
							}
						}
					}
				}
				// Replaces entry 42 by position, so GetAnzEbenen afterwards returns the reduced
				// count. This assumes the list holds 43 entries in jdx order, and a shorter list
				// throws into the catch.
				for (int htyp = 1; htyp < 9; htyp++)
				{
					if (bSonderebene[htyp])
					{
						Dim2Array Dim2 = new Dim2Array(42, this.nAnzEbeneSonderebene[htyp]);
						this.HOEHEN[htyp][42] = Dim2;

					}
				}
				return true;
			}
			catch
			{
				LagerError = true;
				return false;
			}
		}

		public int GetSaeulenHoehe(int b, int z, int s)
		{
			int hoehe = 0;
			// The result is the top-level height plus the gap between the top two levels, or plus
			// the field width when there is one level. For example, levels at 1500 and 2000 give
			// 2500.
			int ebene = this.GetAnzEbenen(b, z, s);
			if (ebene > 0)
			{
				hoehe = this.GetFeldHoehe(b, z, s, ebene);
				if (ebene > 1)
				{
					hoehe += this.GetFeldHoehe(b, z, s, ebene) - this.GetFeldHoehe(b, z, s, ebene - 1);
				}
				else
					hoehe += this.GetFeldbreite(b, z, s);
			}
			return hoehe;
		}

		public int GetZeilenHoehe(int b, int z)
		{
			int maxhoehe = 0;
			// Looks at columns 0 to MaxFelder − 1 and keeps the largest column height.
			for (int s = 0; s < this.GetMaxFelder(b, z); s++)
			{
				if (maxhoehe < this.GetSaeulenHoehe(b, z, s))
				{
					maxhoehe = this.GetSaeulenHoehe(b, z, s);
				}
			}
			return maxhoehe;
		}

		public int GetZeilenbreite(int b, int z)
		{
			int breite = 0;
			int s = 0;
			// Adds field and post widths for columns 0 through MaxFelder, then one more post width
			// for the last column. For example, MaxFelder 2 with widths 2000 and 100 gives 3 ×
			// 2100 + 100 = 6400.
			for (s = 0; s <= this.GetMaxFelder(b, z); s++)
			{
				breite += this.GetFeldbreite(b, z, s);
				breite += this.GetSteherbreite(b, z, s);
			}
			breite += GetSteherbreite(b, z, s - 1);
			return breite;
		}

		public int GetMaxFelder(int b, int z)
		{
			// Indexes MaxFelder by b directly, not through BEREICH[b] as the column getters do.
			return this.GetArrayValue(this.MaxFelder[b], z);
		}

		public bool Platznummerierung(int b, int z)
		{
			// Tests bit 0 of the packed zt field stored in ZeilenTyp, while UebergabeHinten tests
			// bit 2 (value 4).
			int result = this.GetArrayValue(this.ZeilenTyp[b], z) & 0x01;
			return (result > 0);
		}

		public bool UebergabeHinten(int b, int z)
		{
			int result = this.GetArrayValue(this.ZeilenTyp[b], z) & 0x04;
			return (result > 0);
		}

		public bool MitRegalvorzone(int b, int z)
		{
			return (this.GetArrayValue(this.ZEILEN[this.GetArrayValue(this.BEREICH[b], z)], 0) > 0);
		}

		/// <summary>
		/// Performs the same first-match-by-jdx lookup as GetArrayValue.
		/// </summary>
		public int GetNummernKreis(ArrayList arr, int j)
		{
			for (int z = 0; z < arr.Count; z++)
			{
				Dim2Array dim = (Dim2Array)arr[z];
				if (dim.jdx == j)
				{
					return dim.value;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Pairs an index with a value. Lists of these are searched by jdx, and only CheckSonderebenen
	/// accesses one by position.
	/// </summary>
	public class Dim2Array
	{
		public int jdx;
		public int value;
		public Dim2Array(int j, int val)
		{
			this.jdx = j;
			this.value = val;
		}
	}
	
	/// <summary>
	/// One parsed file record, where size is also the step from one record's address to the next in
	/// the Init walks.
	/// </summary>
	public class VlfData
	{
		public int adress;
		public int size;
		public int value;
		public VlfData(int a, int s, int v)
		{
			this.adress = a;
			this.size = s;
			this.value = v;
		}
	}
    
}
