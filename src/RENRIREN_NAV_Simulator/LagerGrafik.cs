/*
 * Shows one storage row of a warehouse configuration, scaled to fit the window, and lets the user
 * pick a place in it. SetLager reads the row's geometry from the WhcKonfig, and it must run before
 * the first paint, because Paint reads Whc and dZeilenbreite without checks. Paint draws the
 * uprights, level lines and places and rebuilds FachList, which holds the rectangle of each drawn
 * place. Mouse moves hit-test FachList to change the selected Saeule/Fach/Ebene and rewrite the
 * label. A left click and the context-menu entries both report through one shared
 * SendTeleDataHandler delegate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RENRIREN_NAV_Simulator
{
	/// <summary>
	/// Stored rectangles keep Y at the bottom edge of a place, with the height reaching upward on
	/// screen. Paint, the marker code and UpdateFachdaten all rely on this.
	/// </summary>
	public class LagerGrafik : System.Windows.Forms.Form
	{
		/// <summary>
		/// Called once, in the first constructor, to check whether a touch digitizer reports ready.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(int nIndex);

		/// <summary>
		/// Index passed to GetSystemMetrics. The result is a bit mask that is tested against
		/// NID_READY.
		/// </summary>
		private const int SM_DIGITIZER 			= 94;
		private const int SM_MAXIMUMTOUCHES		= 95;

		/// <summary>
		/// Bit in the digitizer mask that sets bIsTouchScreen.
		/// </summary>
		private const int NID_READY = 0x80;                // System ready to receive touch
		private const int NID_MULTI_INPUT = 0x40;      // Multi input method

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the Form release
		/// its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung --
		/// der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RENRIREN_NAV_Simulator.LagerGrafik));
			this.FachDatenLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// FachDatenLabel
			// 
			this.FachDatenLabel.AutoSize = true;
			this.FachDatenLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FachDatenLabel.ForeColor = System.Drawing.Color.Red;
			this.FachDatenLabel.Location = new System.Drawing.Point(11, 7);
			this.FachDatenLabel.Name = "FachDatenLabel";
			this.FachDatenLabel.Size = new System.Drawing.Size(66, 24);
			this.FachDatenLabel.TabIndex = 0;
			this.FachDatenLabel.Text = "label1";
			// 
			// LagerGrafik
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1437, 283);
			this.Controls.Add(this.FachDatenLabel);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LagerGrafik";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "ID100";
			this.Text = "Lager Layout";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.LagerGrafik_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LagerGrafik_MouseClick);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LagerGrafik_MouseMove);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
		#endregion
		public event EventHandler SendTeleData  // to sent from LagerGrafik the current fach data
		{
			// Subscribers are stored in SendTeleDataHandler, the same delegate the constructors set
			// from ev. Both receive clicks and menu commands.
			add { SendTeleDataHandler += value; }
			remove { SendTeleDataHandler -= value; }
		}

		private System.Windows.Forms.Label FachDatenLabel;
		/// <summary>
		/// Cleared and refilled on every paint, so hit-testing always uses the geometry of the last
		/// paint. It is empty until the first paint.
		/// </summary>
		private System.Collections.ArrayList FachList = new System.Collections.ArrayList();

		/// <summary>
		/// Invoked in two ways. A click passes a Teledata as sender with empty EventArgs. A menu
		/// entry passes a null sender with CustomEventArgs "P" or "A". Subscribers can tell the two
		/// apart by the sender.
		/// </summary>
		private EventHandler SendTeleDataHandler;

		private int Bereich;	// aktueller Bereich
		private int Zeile;	// aktuelle Zeile

		/// <summary>
		/// Saeule, Fach and Ebene are the currently selected place. They start at 0 and only
		/// UpdateFachdaten changes them.
		/// </summary>
		private int Saeule;
		private int Fach;
		private int Ebene;
		private int Aktion;		// 0 Auslagerung 1 Einlagerung sonst keine Auftrag
		/// <summary>
		/// When true, the label leaves out the bay field and names the place from the combined
		/// number that GetFach returns.
		/// </summary>
		private bool OhneSaeule;
		/// <summary>
		/// Set by SetLager. When true, field 0 is drawn as a separate handover column at the left,
		/// and it is left out of the upright count.
		/// </summary>
		private bool bMitUebergabeplatz;
		private bool bPlatznummerierung;
		private WhcKonfig Whc;
		private SpracheXml SprachTexte;

		private Teledata tData;		//  for ueserdefined EventArg's

		/// <summary>
		/// SetLager fills these arrays for indices 0 up to GetMaxFelder inclusive, so a row may
		/// have at most 99 fields.
		/// </summary>
		private	int[] nFeldtype = new int[100];
		private	int[] nHoehentype = new int[100];

		// ist- und Sollzustand im Anzeigemodus
		private int SSaeule;		// aktueller SollFachindex für Anzeige 
		/// <summary>
		/// With -1 (the first constructor), no target marker can match, because the loops only test
		/// 0 and positive indices.
		/// </summary>
		private int SPlatz;		// aktueller SollFachindex für Anzeige 
		private int SEbene;		// aktuelle SollFachindex für Anzeige
		private int ISaeule;		// aktueller IstFachindex für Anzeige
		private int IPlatz;		// aktueller IstFachindex für Anzeige
		private int IEbene;		// aktueller IstFachindex für Anzeige

		private bool bMitZiel;	// sollen alternativ zustaz zum istwert der Sollwert angezeigt werden
		/// <summary>
		/// Counts skipped mouse moves, see LagerGrafik_MouseMove. A click sets it to 4 so that the
		/// next move is processed at once.
		/// </summary>
		private int nFirst;		// damit nicht gleich beim Aufruf die Daten upgedated werden

		/// <summary>
		/// X == -10 marks the actual marker as not yet placed. Paint places it from
		/// ISaeule/IPlatz/IEbene only while this holds. After that, only UpdateFachdaten moves it.
		/// </summary>
		private Rectangle rIst;
		/// <summary>
		/// Drawn in blue at the end of every paint. It takes the value of rIst on a click, or when
		/// Paint first places the actual marker.
		/// </summary>
		private Rectangle rSended;


        // Ctor zum Anklicken eines Faches.
		public LagerGrafik(EventHandler ev,		//  event handler for CommandeMask
							int b,	
							int z,
							bool o,
							int a,		// Modus Ski(1)/Ein(1)/Aus(0)
							SpracheXml sp,
							int isa, int ipl, int ie)
		{
			// Must come first, so that FachDatenLabel and the form's Tag exist before
			// SetControlColText reads them.
			InitializeComponent();

            // Masks the digitizer bits. Only the ready bit decides, so a value of 0x80 or 0xC0
            // both give true.
            bIsTouchScreen = (NID_READY == (GetSystemMetrics(SM_DIGITIZER) & NID_READY));

            // Replaces any handler added earlier through SendTeleData.
            SendTeleDataHandler = ev;
			Bereich = b;
			Zeile = z;
			OhneSaeule = o;
			SprachTexte = sp;
			Aktion = a;
			bMitZiel = false;
			nFirst = 0;
            SSaeule = -1;
            SPlatz = -1;
            SEbene = -1;
            ISaeule = isa;
            IPlatz = ipl;
            IEbene = ie;
            // A 5x5 rectangle outside the client area, which doubles as the "not placed" sentinel
            // tested in Paint.
            rIst = new Rectangle(-10, -10, 5, 5);
            rSended = rIst;
            // Form and control texts are only translated when the language texts are loaded.
            if (SprachTexte.Ready == true)
            {
                SetControlColText(this.Controls);
            }

            cm = null;

        }

        ContextMenu cm;


        // Ctor für die Anzeige im Terminal, die Ein- und Auslagerung anzeigt ( nicht user interactive )
		public LagerGrafik(EventHandler ev,			//  event handler for CommandeMask
							int b,	
							int z,
							bool o,
							int a,		// Modus Ski(1)/Ein(1)/Aus(0)
							SpracheXml sp,
							int isa, int ipl, int ie,
							int ss, int spl, int se, Image img)
		{
			// This constructor does not set bIsTouchScreen, so it stays false here. Mouse moves
			// are therefore throttled and a click does not hit-test.
			InitializeComponent();

			// Drawn as the target marker whenever the target rectangle is at least 16 pixels wide.
			_loadImg = img;

			SendTeleDataHandler = ev;
			Bereich = b;
			Zeile = z;
			OhneSaeule = o;
			SprachTexte = sp;
			Aktion = a;

			SSaeule = ss;
			SPlatz = spl;
			SEbene = se;
			ISaeule = isa;
			IPlatz = ipl;
			IEbene = ie;
			// Enables the target marker drawing in Paint.
			bMitZiel = true;
			nFirst = 0;
            rIst = new Rectangle(-10, -10, 5, 5);
            rSended = rIst;

            // ID62 maps to Positions_Click and ID64 to Aktions_Click. The menu is attached only
            // when texts are loaded, otherwise cm ends up null.
            cm = new ContextMenu();
            if (SprachTexte.Ready == true)
            {
                SetControlColText(this.Controls);
                string s = SprachTexte.GetTextFrom("ID62");
                cm.MenuItems.Add(s, new EventHandler(Positions_Click));
                s = SprachTexte.GetTextFrom("ID64");
                cm.MenuItems.Add(s, new EventHandler(Aktions_Click));
                this.ContextMenu = cm;
            }
            else
            {
                cm = null;
            }

        }


		/// <summary>
		/// The label and the row's geometry are reloaded through SetLager, then drawn again.
		/// </summary>
		public void SetBereich( int b )
		{
				Bereich = b;
				SetLager( Whc );
				Refresh();
		}

		/// <summary>
		/// Same as SetBereich, but for the row. It needs an earlier SetLager, because it passes the
		/// stored Whc back in.
		/// </summary>
		public void SetZeile( int z )
			{
				Zeile = z;
				SetLager( Whc );
				Refresh();
			}
		

		public void SetLager( Object whc )
		{
			// The argument must be a WhcKonfig, otherwise the cast throws.
			Whc = (WhcKonfig)whc;
			string	[]s;
			string zeilenString = (string)Whc.SymbolList[Whc.BereichsNrKr - 1];
			s = zeilenString.Split(',');

			UpdateFachDatenLabel();

			bMitUebergabeplatz = Whc.MitRegalvorzone( Bereich, Zeile );
			bPlatznummerierung = Whc.Platznummerierung( Bereich, Zeile );

			// Width and height of the row, in the config's units. Paint divides by them to get the
			// scale.
			dZeilenbreite = Whc.GetZeilenbreite( Bereich, Zeile );
			dZeilenhoehe = Whc.GetZeilenHoehe( Bereich, Zeile );
			// herausfinden, ob es eine grössere Sonderebene gibt.
			int nEnde = Whc.GetMaxFelder( Bereich, Zeile );
			// Start index into the ZEILEN table for this area and row. Each entry from there gives
			// the field type of one field.
			int nStartNummer = Whc.GetArrayValue(Whc.BEREICH[Bereich], Zeile);

			nMaxSonderebene = 0;
			// Looks up the height type of each field and keeps the highest special level among
			// them.
			for (int i = 0; i <= nEnde; i++) 
			{
				nFeldtype[i] = Whc.GetArrayValue(Whc.ZEILEN[nStartNummer], i);
				nHoehentype[i] = Whc.HoehenTyp[nFeldtype[i]];
				if( nMaxSonderebene < Whc.nHoeheSonderebene[nHoehentype[i]] )
				{
					nMaxSonderebene = Whc.nHoeheSonderebene[nHoehentype[i]];
				}
			}
			// Makes sure the drawn height leaves 50 units above the highest special level. For
			// example, a row height of 2000 with a special level at 2100 becomes 2150.
			if( dZeilenhoehe < (nMaxSonderebene + 50) )
			{
				dZeilenhoehe = nMaxSonderebene + 50;
			}
		}

		/// <summary>
		/// Builds the status line from the selected place. Each name comes from a comma-separated
		/// entry of SymbolList, picked by a 1-based number, hence the -1, and then indexed by the
		/// place number.
		/// </summary>
		private void UpdateFachDatenLabel()
		{
			if(Whc == null)
				return;
			string	[]s;
			string zeilenString = (string)Whc.SymbolList[Whc.BereichsNrKr - 1];
			s = zeilenString.Split(',');
			string sBereich = s[Bereich];
			string zeilenZtString = (string)Whc.SymbolList[Whc.ZB[Bereich] - 1];
			string [] zt;
			zt = zeilenZtString.Split(',');
			string sZeile = zt[Zeile];
			string SaeDesc = "???";
			string FachDesc = "???";
			string EbeDesc = "???";
			string AktDesc = "???";
			int nUeberGabeplatz = 0;		
			int nSaeulenNummernKreis;
			int nFachNummernKreis;
			int nFeldHoehe;

			nSaeulenNummernKreis = Whc.GetNummernKreis( Whc.ZZ[Bereich], Zeile );
			nFachNummernKreis = Whc.GetNummernKreis( Whc.ZF[nSaeulenNummernKreis], Saeule );
			// Floor height of the selected level, shown in the label with "mm".
			nFeldHoehe = Whc.GetFeldHoehe( Bereich, Zeile, Saeule, Ebene );

			// Aktion values 0, 1 and 2 choose a text. Any other value keeps "???".
			if( SprachTexte.Ready == true )
			{
				if( Aktion == 0 )
				{
					AktDesc = SprachTexte.GetTextFrom("ID32");
				}
				if( Aktion == 1 )
				{
					AktDesc = SprachTexte.GetTextFrom("ID33");
				}
				if( Aktion == 2 )
				{
					AktDesc = SprachTexte.GetTextFrom("ID34");
				}
			} 

			if( OhneSaeule )
			{
				// Any exception here, such as an index beyond a name list, is swallowed.
				// Descriptions not yet set keep "???".
				try
				{
					int nFachNr = Whc.GetFach( Bereich, Zeile,Saeule, Fach );
					// Field 0 is named from the place list of its number range. All other fields
					// use the row's ZT list.
					if( Saeule > 0 )
					{
						string zeilenSaText = (string)Whc.SymbolList[Whc.GetNummernKreis( Whc.ZT[Bereich], Zeile ) - 1];
						string [] sa;
						sa = zeilenSaText.Split(',');

						// With the handover at the back, numbers above GetAnzGesamtFaecher belong
						// to the handover level. They are named from the place list of the last
						// field, offset by the count. For example, with 20 places, number 22 gives
						// fa[2].
						if( Whc.UebergabeHinten( Bereich, Zeile ) == true )
						{
							int nUpEbenen = Whc.GetAnzGesamtFaecher( Bereich, Zeile );
							if( nFachNr > nUpEbenen )
							{
								//die Fächer in der Steher sind die Fächer der Über Ebene
								nUeberGabeplatz = Whc.GetMaxFelder( Bereich, Zeile );

								if( bMitUebergabeplatz == true )
								{
									nUeberGabeplatz -= 1;
								}
		
								nSaeulenNummernKreis = Whc.GetNummernKreis( Whc.ZZ[Bereich], Zeile );
								nFachNummernKreis = Whc.GetNummernKreis( Whc.ZF[nSaeulenNummernKreis], nUeberGabeplatz );
								string faechString = (string)Whc.SymbolList[Whc.GetNummernKreis( Whc.FT[nFachNummernKreis], 0 ) - 1];
								string [] fa;
								fa = faechString.Split(',');
								FachDesc = fa[nFachNr - nUpEbenen];
							}else
							{
								FachDesc = sa[nFachNr];
							}
						}else
						{
							// Out-of-range numbers keep "???" here instead of throwing.
							if( nFachNr < sa.Length )
							{
								FachDesc = sa[nFachNr];
							}
						}
					}else
					{
						string zeilenFaechString = (string)Whc.SymbolList[Whc.GetNummernKreis( Whc.FT[nFachNummernKreis], 0 ) - 1];
						string [] f;
						f = zeilenFaechString.Split(',');
						FachDesc = f[nFachNr];
					}
					// Index 1 of the same number range holds the level names, and index 0 holds
					// the place names.
					string zeilenEbString = (string)Whc.SymbolList[Whc.GetNummernKreis( Whc.FT[nFachNummernKreis], 1 ) - 1];
					string [] e;
					e = zeilenEbString.Split(',');
					EbeDesc = e[Ebene];
				}
				catch{}

				// Only languages 0 to 3 have a format. Any other value leaves the previous label
				// text.
				if(  SprachTexte.Ready == true )
				{
					if( SprachTexte.GetLanguage() == 0 ) // deutsch
					{
						FachDatenLabel.Text = String.Format( "Bereich {0}   Zeile {1}   Platz {2}   Ebene {3} ({4} mm)   Auftrag: {5}", 
						sBereich, sZeile, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}

					if( SprachTexte.GetLanguage() == 1 ) // englisch
					{
						FachDatenLabel.Text = String.Format( "Area {0}   Row {1}   Location {2}   Level {3} ({4} mm)   Order: {5}", 
						sBereich, sZeile, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}

					if( SprachTexte.GetLanguage() == 2 ) // spanisch
					{
						FachDatenLabel.Text = String.Format( "Área {0}   Linea {1}   Posición {2}   Levelo {3} ({4} mm)   Orden: {5}", 
						sBereich, sZeile, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}

					if( SprachTexte.GetLanguage() == 3 ) // franszösisch
					{
						FachDatenLabel.Text = String.Format( "Aire {0}   Rangée {1}   Position {2}   Niveau {3} ({4} mm)   Ordre: {5}", 
						sBereich, sZeile, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}
				}else
				{
					FachDatenLabel.Text = String.Format( "Bereich {0}   Zeile {1}   Platz {2}   Ebene {3}   Auftrag: {4}", 
					sBereich, sZeile, FachDesc, EbeDesc, AktDesc );
				}
			}else
			{
				try
				{
					// Here the bay name indexes the ZT list directly by Saeule, and the place and
					// level names index their lists by Fach and Ebene.
					string zeilenSaText = (string)Whc.SymbolList[Whc.GetNummernKreis( Whc.ZT[Bereich], Zeile ) - 1];
					string [] sa;
					sa = zeilenSaText.Split(',');
					SaeDesc = sa[Saeule];
					string zeilenFaechString = (string)Whc.SymbolList[Whc.GetNummernKreis( Whc.FT[nFachNummernKreis], 0 ) - 1];
					string [] f;
					f = zeilenFaechString.Split(',');
					FachDesc = f[Fach];
					string zeilenEbString = (string)Whc.SymbolList[Whc.GetNummernKreis( Whc.FT[nFachNummernKreis], 1 ) - 1];
					string [] e;
					e = zeilenEbString.Split(',');
					EbeDesc = e[Ebene];
				}
				catch{}

				if(  SprachTexte.Ready == true )
				{
					if( SprachTexte.GetLanguage() == 0 ) // deutsch
					{
						FachDatenLabel.Text = String.Format( "Bereich {0}   Zeile {1}   Feld {2}   Platz {3}   Ebene {4} ({5} mm)   Auftrag: {6}", 
						sBereich, sZeile, SaeDesc, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}

					if( SprachTexte.GetLanguage() == 1 ) // englisch
					{
						FachDatenLabel.Text = String.Format( "Area {0}   Row {1}   Bay {2}   Location {3}   Level {4} ({5} mm)   Order: {6}", 
						sBereich, sZeile, SaeDesc, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}

					if( SprachTexte.GetLanguage() == 2 ) // spanisch
					{
						FachDatenLabel.Text = String.Format( "Area {0}   Linea {1}   Columna {2}   Posición {3}   Levelo {4} ({5} mm)   Orden: {6}", 
						sBereich, sZeile, SaeDesc, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}

					if( SprachTexte.GetLanguage() == 3 ) // französisch
					{
						FachDatenLabel.Text = String.Format( "Aire {0}   Rangée {1}   Compartiment {2}   Position {3}   Niveau {4} ({5} mm)   Ordre: {6}", 
						sBereich, sZeile, SaeDesc, FachDesc, EbeDesc, nFeldHoehe, AktDesc );
					}
				}else
				{
					FachDatenLabel.Text = String.Format( "Bereich {0}   Zeile {1}   Feld {2}   Platz {3}   Ebene {4}    Auftrag: {5}", 
					sBereich, sZeile, SaeDesc, FachDesc, EbeDesc, AktDesc );
				}
			}
		}

		// EVENT HANDLER
		private void LagerGrafik_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            // On a touch screen, the selection is taken from the click position itself before it
            // is sent.
            if (bIsTouchScreen && (UpdateFachdaten(e.X, e.Y) == true))
            {
                UpdateFachDatenLabel();
            }

            // Values of 3 or more let the next mouse move update at once.
            nFirst = 4;
			// The right button only opens the context menu, and nothing is sent.
			if (e.Button == MouseButtons.Right)
			{
				// do nothing
				return; 
			}
			
			if (SendTeleDataHandler != null) 
			{
				//// move rect of last position to sended		
				rSended = rIst;
				// Create an instance of the CustomEventArgs class.
				tData = new Teledata( Saeule, Fach, Ebene  );
				// Call the event handler. Note the "this" parameter and 
				// the event arguments.
				// raise the event SendTeleData ( teledata ) in CommandMask
				SendTeleDataHandler(tData, new EventArgs());
				Invalidate();
			} // end if (SendTeleDataHandler != null);
		}

		private void LagerGrafik_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// All five pens are disposed at the end of the method.
			Pen p = new Pen(System.Drawing.Brushes.Black,1);
			Pen pSolid = new Pen(System.Drawing.Brushes.Black,2);
			Pen pRed = new Pen(System.Drawing.Brushes.Red, 3);
			Pen pBlue = new Pen(System.Drawing.Brushes.Blue, 3); 
			Pen pBlue1 = new Pen(System.Drawing.Brushes.Blue,1);

			int	 xLpos = 0;
			double xFak,yFak,nF;
			int nA;

			FachTyp MyFach;

			FachList.Clear();

            // Uses one factor for both axes, the smaller of the two, so the whole row fits. For
            // example, 1443 / 28860 = 0.05 and 282 / 2150 ≈ 0.13, which gives nF = 0.05. The
            // offsets of 10 and 40 leave room for the border and the label.
            xFak = (Size.Width - 10) / dZeilenbreite;
			yFak = (Size.Height - 40) / dZeilenhoehe;
			
			if( xFak < yFak )
			{
				nF = xFak;
			}else
			{
				nF = yFak;
			}

			// The handover column is drawn at x = 0. Its width becomes the start position for the
			// first upright.
			if( bMitUebergabeplatz )
			{
                Rectangle	CurrentFachsize;
				int nStart;
				int nEnde;
				int dzeilenhoehe;

				xLpos = Whc.GetFeldbreite( Bereich, Zeile, 0);
				nStart = 1;
				// Each level reaches from its own floor to the next level's floor. The last one
				// reaches to the row height. For example, floors 0, 800 and 1600 with a row height
				// of 2150 give heights of 800, 800 and 550. A floor of -1 counts as 0.
				nEnde = Whc.GetAnzEbenen( Bereich, Zeile, 0);
				for( int i = nStart; i<= nEnde; i++ )
				{
					short urHoehe;
					urHoehe = (short)Whc.GetFeldHoehe( Bereich, Zeile, 0, i );
					if( urHoehe == -1 )
					{
						urHoehe = 0;
					}
					dzeilenhoehe = urHoehe;
					if( i < nEnde )
					{
						dzeilenhoehe = Whc.GetFeldHoehe( Bereich, Zeile, 0, i+1) - urHoehe;
					}else    // letzte Ebene
					{
						dzeilenhoehe = (int)dZeilenhoehe - urHoehe ;
					}

					// Levels with zero or negative height are not drawn and add no places to
					// FachList.
					if( dzeilenhoehe >0 )
					{
						int nbreite;
						nbreite = Whc.GetFeldbreite( Bereich, Zeile, 0 );
						// Y is the level's floor line, measured up from the baseline at
						// Size.Height - 32.
						CurrentFachsize = new Rectangle( 0, Size.Height - 32 - (int)(urHoehe * nF),
												 (int)(nbreite * nF),
												 (int)(dzeilenhoehe * nF) );
						g.DrawLine( p, 0, Size.Height - 32 - (int)(urHoehe * nF), (int)(nbreite * nF),Size.Height - 32 - (int)(urHoehe * nF));

						// The special level is drawn as a blue line that runs 5 units past the
						// column.
						if( Whc.bSonderebene[nHoehentype[0]] == true )
						{
							g.DrawLine( pBlue1, 0, Size.Height - 32 - (int)(Whc.nHoeheSonderebene[nHoehentype[0]] * nF),
										(int)((nbreite + 5) * nF),Size.Height - 32 - (int)(Whc.nHoeheSonderebene[nHoehentype[0]] * nF));
						}

						int nAnz = Whc.GetAnzFaecher( Bereich, Zeile, 0 );
						if( nAnz > 0)
						{
							// Integer division, so leftover pixels are dropped. For example, 120
							// px for 7 places gives 17 px each.
							CurrentFachsize.Width = CurrentFachsize.Width / nAnz;
							for( int ii = 1; ii<= nAnz; ii++ )
							{
								// Ist- und Sollfarben einblenden
								if( bMitZiel )
								{
									if( SSaeule == 0 )
									{
										if( SEbene == i )
										{
											if( SPlatz == ii )
											{
												Rectangle Sollrect;
												// The target frame is inset from the place. A place
												// more than twice as tall as it is wide gets a
												// square frame at its bottom. Narrow frames, under
												// 16 px, are drawn in red, and wider ones show the
												// image.
												Sollrect = new Rectangle( CurrentFachsize.X + 2,CurrentFachsize.Y - (int)( dzeilenhoehe * nF ) + 4, 
													CurrentFachsize.Width - 5, ((int)( dzeilenhoehe * nF ) - 6));
												if( ( 2 * CurrentFachsize.Width) < ((int)( dzeilenhoehe * nF ) ) )
												{
													Sollrect = new Rectangle( CurrentFachsize.X + 2,CurrentFachsize.Y - CurrentFachsize.Width + 4, 
														CurrentFachsize.Width - 5, (CurrentFachsize.Width - 6));
												}
												if( Sollrect.Width < 16 )
												{
													g.DrawRectangle(pRed, Sollrect );
												}else
												{
													g.DrawImage( _loadImg, GetPaintPalettePos( Sollrect ));
												}
											}
										}
									}
								}

								// The actual marker is set here only once, while rIst is still the
								// sentinel.
								if( rIst.X == -10)
								{
									if( ISaeule == 0)
									{
										if( IEbene == i )
										{
											if( IPlatz == ii )
											{
												rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - (int)( dzeilenhoehe * nF ) + 2, 
													CurrentFachsize.Width - 1, ((int)( dzeilenhoehe * nF ) - 2));
												if(( 3* CurrentFachsize.Width / 2) < ((int)( dzeilenhoehe * nF ) ) )
												{
													rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - CurrentFachsize.Width + 2, 
														CurrentFachsize.Width - 1, (CurrentFachsize.Width - 2));
												}
												rSended = rIst;
											}
										}
									}
								}
								// Places in the handover column are numbered from left to right,
								// as their target and actual markers are drawn.
								MyFach = new FachTyp( 0, ii, i, CurrentFachsize);
								FachList.Add( MyFach );
								CurrentFachsize.X += CurrentFachsize.Width;
				
							}
						}
					}
				}
			}
			// nZle carries the top height of the previous field, so each upright is at least as
			// tall as the one before. nEnde2 leaves out the handover column.
			int nZle = 0;
			int nEnde2 = Whc.GetMaxFelder( Bereich, Zeile )- (( bMitUebergabeplatz == true) ? 1:0);
			for( int ia = 1; ia <= nEnde2; ia++ )
			{
				int nsteherbreite;
				nsteherbreite = Whc.GetSteherbreite( Bereich, Zeile, ia);
				int nEbenen;
			
				nEbenen = Whc.GetAnzEbenen( Bereich, Zeile, ia );

				int nEbeHoehe;
				Rectangle SteherRect;

				// The upright reaches the top floor of the field, raised to the special level and
				// to the previous field's top.
				nEbeHoehe = Whc.GetFeldHoehe( Bereich, Zeile, ia, nEbenen );
				if( nEbeHoehe < Whc.nHoeheSonderebene[nHoehentype[ia]] )
				{
					nEbeHoehe = Whc.nHoeheSonderebene[nHoehentype[ia]];
				}
				if( nZle > nEbeHoehe )
				{
					nEbeHoehe = nZle;
				}

				// The rectangle starts 10 px lower than the floors, so that its bottom lands on
				// the baseline at Size.Height - 32.
				SteherRect = new Rectangle((int)(xLpos * nF), Size.Height - 42 - (int)( nEbeHoehe * nF ), 
					(int)(nsteherbreite * nF),(int)(nEbeHoehe * nF) + 10);
				g.DrawRectangle(pSolid, SteherRect);
				// When the handover is not at the back, a closing upright is drawn to the right of
				// the last field. xLpos is moved only for this and then restored.
				if( ia == nEnde2 )  // letzte Zeile
				{
					if( Whc.UebergabeHinten( Bereich, Zeile ) == false )
					{
						nEbeHoehe = Whc.GetFeldHoehe( Bereich, Zeile, ia, nEbenen );
						if( nEbeHoehe < Whc.nHoeheSonderebene[nHoehentype[ia]] )
						{
							nEbeHoehe = Whc.nHoeheSonderebene[nHoehentype[ia]];
						}
						xLpos += nsteherbreite + Whc.GetFeldbreite( Bereich, Zeile, ia );
						SteherRect = new Rectangle((int)(xLpos * nF), Size.Height - 42 - (int)( nEbeHoehe * nF ), 
							(int)(nsteherbreite * nF),(int)(nEbeHoehe * nF) + 10);
						g.DrawRectangle(pSolid, SteherRect);
						xLpos -= nsteherbreite + Whc.GetFeldbreite( Bereich, Zeile, ia );
					}
				}
				nZle = Whc.GetFeldHoehe( Bereich, Zeile, ia, nEbenen );
				if( nZle < Whc.nHoeheSonderebene[nHoehentype[ia]] )
				{
					nZle = Whc.nHoeheSonderebene[nHoehentype[ia]];
				}
				xLpos += nsteherbreite;
				Rectangle CurrentFachsize;
				int ebene_last;
				ebene_last = 0;
				for( int i = 1; i<= nEbenen; i++ )			// Ebene
				{
					// For the top level, nEbeHoehe is not recomputed. It keeps the previous
					// level's height, or the upright height when there is only one level.
					ebene_last = (short)Whc.GetFeldHoehe( Bereich, Zeile, ia, i );
					if( ebene_last == -1 )
					{
						ebene_last = 0;
					}
					if( i < nEbenen )
					{
						nEbeHoehe = Whc.GetFeldHoehe( Bereich, Zeile, ia, i+1) - ebene_last;
					}
					if( nEbeHoehe >0 )
					{

						int nBre;
						nBre = Whc.GetFeldbreite( Bereich, Zeile, ia );
						g.DrawLine( p, (int)(xLpos * nF), Size.Height - 32 - (int)(ebene_last * nF),
								(int)((xLpos + nBre) * nF) ,Size.Height - 32 - (int)(ebene_last * nF));
						if( Whc.bSonderebene[nHoehentype[ia]] == true )
						{
							g.DrawLine( pBlue1, (int)(xLpos * nF), Size.Height - 32 - (int)(Whc.nHoeheSonderebene[nHoehentype[ia]] * nF),
								(int)((xLpos + nBre) * nF) ,Size.Height - 32 - (int)(Whc.nHoeheSonderebene[nHoehentype[ia]] * nF));
						}
						CurrentFachsize = new Rectangle((int)(xLpos * nF), Size.Height - 32 - (int)(ebene_last * nF), 
								(int)(nBre * nF),(int)(nEbeHoehe * nF));
						nA = Whc.GetAnzFaecher( Bereich, Zeile, ia );
						if( nA > 0)
						{
							CurrentFachsize.Width = CurrentFachsize.Width / nA;
							for( int ii = 1; ii<= nA; ii++ )
							{
								// Ist- und Sollfarben einblenden
								if( bMitZiel )
								{
									if( SSaeule == ia )
									{
										if( SEbene == i )
										{
											if( SPlatz == ii )
											{
												Rectangle Sollrect;
												Sollrect = new Rectangle( CurrentFachsize.X + 2,CurrentFachsize.Y - (int)(nEbeHoehe * nF) + 4, 
													CurrentFachsize.Width - 5, ((int)(nEbeHoehe * nF) - 6));
												if( ( 2 * CurrentFachsize.Width) < ((int)(nEbeHoehe * nF) ) )
												{
													Sollrect = new Rectangle( CurrentFachsize.X + 2,CurrentFachsize.Y - CurrentFachsize.Width + 4, 
														CurrentFachsize.Width - 5, (CurrentFachsize.Width - 6));
												}
												if( Sollrect.Width < 16 )
												{
													g.DrawRectangle(pRed, Sollrect );
												}else
												{
													g.DrawImage( _loadImg, GetPaintPalettePos( Sollrect ));
												}
											}
										}
									}
								}

								// Fields are matched as ia when a handover column exists, and as
								// ia - 1 otherwise. The branches differ only in this offset and in
								// the tall-place threshold, which is 2 or 1.5 times the width.
								if( rIst.X == -10)
								{
									if( bPlatznummerierung == false )
									{
										if( bMitUebergabeplatz)
										{
											if( ISaeule == ia)
											{
												if( IEbene == i )
												{
													if( IPlatz == ii )
													{
														rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - (int)(nEbeHoehe * nF) + 2, 
															CurrentFachsize.Width - 1, ((int)(nEbeHoehe * nF) - 2));
														if( ( 2 * CurrentFachsize.Width) < ((int)(nEbeHoehe * nF) ) )
														{
															rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - CurrentFachsize.Width + 2, 
																CurrentFachsize.Width - 1, (CurrentFachsize.Width - 2));
														}
														rSended = rIst;
													}
												}
											}
										}else
										{
											if( ISaeule == ia - 1)
											{
												if( IEbene == i )
												{
													if( IPlatz == ii )
													{
														rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - (int)(nEbeHoehe * nF) + 2, 
															CurrentFachsize.Width - 1, ((int)(nEbeHoehe * nF) - 2));
														if( ( 3* CurrentFachsize.Width / 2) < ((int)(nEbeHoehe * nF) ) )
														{
															rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - CurrentFachsize.Width + 2, 
																CurrentFachsize.Width - 1, (CurrentFachsize.Width - 2));
														}
														rSended = rIst;
													}
												}
											}
										}
									}else
									{
										if( bMitUebergabeplatz)
										{
											if( ISaeule == ia)
											{
												if( IEbene == i )
												{
													if( IPlatz == ii )
													{
														rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - (int)(nEbeHoehe * nF) + 2, 
															CurrentFachsize.Width - 1, ((int)(nEbeHoehe * nF) - 2));
														if( ( 3* CurrentFachsize.Width / 2) < ((int)(nEbeHoehe * nF) ) )
														{
															rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - CurrentFachsize.Width + 2, 
																CurrentFachsize.Width - 1, (CurrentFachsize.Width - 2));
														}
														rSended = rIst;
													}
												}
											}
										}else
										{
											if( ISaeule == ia- 1)
											{
												if( IEbene == i )
												{
													if( IPlatz == ii )
													{
														rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - (int)(nEbeHoehe * nF) + 2, 
															CurrentFachsize.Width - 1, ((int)(nEbeHoehe * nF) - 2));
														if( ( 3* CurrentFachsize.Width / 2) < ((int)(nEbeHoehe * nF) ) )
														{
															rIst = new Rectangle( CurrentFachsize.X + 1,CurrentFachsize.Y - CurrentFachsize.Width + 2, 
																CurrentFachsize.Width - 1, (CurrentFachsize.Width - 2));
														}
														rSended = rIst;
													}
												}
											}
										}
									}
								}
								// Every drawn place is recorded with its rectangle, in drawing
								// order, for UpdateFachdaten.
								MyFach = new FachTyp( ia, ii, i, CurrentFachsize );
								FachList.Add( MyFach );
								CurrentFachsize.X += CurrentFachsize.Width;
				
							}
						}
					}
				}
				// Moves past the field's width. The next iteration first adds its upright width.
				xLpos += Whc.GetFeldbreite( Bereich, Zeile, ia );
			}
			g.DrawRectangle(pBlue, rSended ); // das letzte Ziel
			p.Dispose(); pSolid.Dispose(); pRed.Dispose(); pBlue.Dispose(); pBlue1.Dispose();
		}

		/// <summary>
		/// Fits the image into the target frame. The width is the frame width minus 2, capped at 35
		/// px, and it is centred. The height is 4/5 of the width, aligned to the frame's bottom.
		/// For example, a 50 px frame gives a 35x28 image at X + 7.
		/// </summary>
		Rectangle GetPaintPalettePos(Rectangle r)
		{
			int x = r.Width - 2;

			if(x > 35)
				x = 35;

			int pix = r.X + (r.Width - x)/2;

			int y = (4 * x) / 5;

			Rectangle rt = new Rectangle(pix, r.Y + r.Height - y, x, y);

			return rt;
		}

		private void LagerGrafik_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            // With a mouse, three moves are skipped and the fourth is processed (0 → 1 → 2 → 3,
            // then process and reset). So only every fourth move updates the selection.
            if (!bIsTouchScreen && (nFirst < 3))
            {
                nFirst++;
                return;
            }
            // Only the label is rewritten here. The moved rIst frame shows on the next paint.
            if (UpdateFachdaten(e.X, e.Y) == true)
            {
                UpdateFachDatenLabel();
            }
            nFirst = 0;
		}

		/// <summary>
		/// The first rectangle in FachList that contains the point wins. The comparisons are
		/// strict, so points on a border match nothing. Returns true only when the place under the
		/// point differs from the current selection.
		/// </summary>
		private bool UpdateFachdaten( int x, int y)
		{
			for( int i = 0; i < FachList.Count; i++ )
			{
				FachTyp MyFach = (FachTyp)FachList[i];
				if( MyFach.rect.X < x)
				{
					if( (MyFach.rect.X + MyFach.rect.Width) > x )
					{
						if( MyFach.rect.Y > y )			// !!! y von unten nach oben !!!
						{
							if( (MyFach.rect.Y - MyFach.rect.Height) < y )
							{
								if( MyFach.FachData.ebene != Ebene
									|| MyFach.FachData.saeule != Saeule
									|| MyFach.FachData.fach != Fach )
								{
									// nur, wenn Facheintrag geändert werden soll.
									Ebene = MyFach.FachData.ebene;
									Saeule = MyFach.FachData.saeule;
									Fach = MyFach.FachData.fach;
									rIst = MyFach.rect;   // symbol, wenn ausgewähltes Fach
									// Converts the stored bottom-based rectangle to a normal one.
									// A place taller than 1.5 times its width gets a square marker
									// at its bottom, otherwise the whole place minus 1 px.
									if( MyFach.rect.Height > (3 * MyFach.rect.Width/2 ) )
									{
										rIst.Y -= MyFach.rect.Width - 1;
										rIst.Height = MyFach.rect.Width - 2; 
									}else
									{
										rIst.Y -= MyFach.rect.Height - 1;
										rIst.Height -= 1;
									}
									
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		private double dZeilenbreite;
		private double dZeilenhoehe;
		private int nMaxSonderebene;

		private bool bIsTouchScreen;

		private Image _loadImg;

		/// <summary>
		/// Every Tag containing "ID" is treated as a text key, starting with the form's own Tag
		/// "ID100" for the title. It then recurses into child controls. Each Tag must be a string,
		/// or the cast throws.
		/// </summary>
		private void SetControlColText( System.Windows.Forms.Control.ControlCollection cntrl )
		{	

			if( this.Tag != null)
			{
				string val = (string)this.Tag;
				if( val.Contains("ID") )
				{
					this.Text = SprachTexte.GetTextFrom( val );
				}		
			}
			int nAnz = cntrl.Count;
			for (int i = 0; i < nAnz; i++)					// loop trough all controls
			{
				if (cntrl[i].Tag != null)
				{
					string val = (string)cntrl[i].Tag;
					if( val.Contains("ID") )
					{
            		    cntrl[i].Text = SprachTexte.GetTextFrom( val );
					}
				}
				if (cntrl[i].Controls.Count > 0) 
				{
					// get the controls contained directly 
					// within the current control.
					SetControlColText( cntrl[i].Controls );		// recursiv loop
				} 
			}
		}

		/// <summary>
		/// Menu command "P". The null sender tells subscribers that this is not a place click.
		/// </summary>
		private void Positions_Click(object sender, EventArgs e)
		{
			if (SendTeleDataHandler != null) 
			{
				// Create an instance of the CustomEventArgs class.
				CustomEventArgs be = new CustomEventArgs("P");
				// Raise the event. Note the "null" parameter because this 
				// event is not raised from any specific control.
				SendTeleDataHandler(null, be);  // must be transferred to PopUpMenue
			}
		}

		/// <summary>
		/// Menu command "A", raised the same way as "P".
		/// </summary>
		private void Aktions_Click(object sender, EventArgs e)
		{
			if (SendTeleDataHandler != null) 
			{
				// Create an instance of the CustomEventArgs class.
				CustomEventArgs be = new CustomEventArgs("A");
				// Raise the event. Note the "null" parameter because this 
				// event is not raised from any specific control.
				SendTeleDataHandler(null, be);  // must be transferred to PopUpMenue
			}
		}

	}
}
