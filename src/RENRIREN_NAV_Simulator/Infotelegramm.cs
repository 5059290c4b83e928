/*
 * Dialog for general vehicle data. On construction it replaces the title and the text of every
 * control whose Tag contains "ID" with strings from SpracheXml. Three spinners that count tenths
 * of an hour are echoed as hours in disabled text boxes. OK is enabled only while the vehicle
 * number has exactly 12 characters.
 */
using System;
using System.Windows.Forms;

namespace RENRIREN_NAV_Simulator
{
    public partial class Infotelegramm : Form
    {
        private SpracheXml SprachTexte;

        public Infotelegramm(SpracheXml sp)
        {
            InitializeComponent();
            SprachTexte = sp;
            // Texts are replaced only when the language data reports Ready; otherwise the designer
            // texts stay.
            if (SprachTexte.Ready == true)
                SetControlColText(Controls);
        }

        /// <summary>
        /// Recurses into child collections so that controls inside containers are translated too;
        /// the form's own Tag is re-read on each call.
        /// </summary>
        private void SetControlColText(Control.ControlCollection cntrl)
        {
            if(Tag != null)
            {
                string ctag = (string)Tag;
                if (ctag.Contains("ID") == true)
                    this.Text = SprachTexte.GetTextFrom(ctag);
            }

            for (int i = 0; i < cntrl.Count; i++)
            {
                if (cntrl[i].Tag != null)
                {
                    string ctag = (string)cntrl[i].Tag;
                    if (ctag.Contains("ID") == true)
                        cntrl[i].Text = SprachTexte.GetTextFrom(ctag);
                }
                    if (cntrl[i].Controls.Count > 0) //Controlle in Controlle suchen
                       SetControlColText(cntrl[i].Controls);
            }
        }


        private void Betriebsstd_ValueChanged(object sender, EventArgs e)
        {
            // Example: 54321 gives "5432.1". The format "0#.0" keeps two integer digits, so 5
            // gives "00.5", using the culture's decimal separator.
            decimal std =  Betriebsstd.Value / 10;
            textBetriebsStd.Text = std.ToString("0#.0");
        }

        private void Wartungsinterval_ValueChanged(object sender, EventArgs e)
        {
            decimal wint = Wartungsinterval.Value / 10;
            textWartungsIntervall.Text = wint.ToString("0#.0");
        }

        private void StdBisWartung_ValueChanged(object sender, EventArgs e)
        {
            decimal sbw = StdBisWartung.Value / 10;
            textServiceStd.Text = sbw.ToString("0#.0");
        }

        private void textFzgNummer_TextChanged(object sender, EventArgs e)
        {
            if (textFzgNummer.Text.Length == 12)
                button1.Enabled = true;
            else
                button1.Enabled = false;
        }

    }
}
