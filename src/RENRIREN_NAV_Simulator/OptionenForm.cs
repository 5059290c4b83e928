/*
 * Builds the options dialog from the saved ETX/STX flag and protocol path, falling back to
 * c:\TruckProt.txt when the path is empty. If the language texts are ready, it replaces the
 * captions of the form and of every control whose Tag contains "ID" with texts looked up by that
 * tag.
 */
using System.Windows.Forms;

namespace RENRIREN_NAV_Simulator
{
    public partial class OptionenForm : Form 
    {
        private SpracheXml SprachTexte;

        public OptionenForm(SpracheXml sp)
        {
            InitializeComponent();

            EtxStxChk.Checked = Properties.Settings.Default.EtxStx;
            ProtokollDateiPath.Text = Properties.Settings.Default.ProtokollPath;
            // The setting's default is "c:\", three characters, so only an explicitly empty path
            // reaches this fallback.
            if (ProtokollDateiPath.Text.Length < 1)
            {
                ProtokollDateiPath.Text = @"c:\TruckProt.txt";
            }

            SprachTexte = sp;

            if (SprachTexte.Ready)
            {
                SetControlColText(Controls);
            }

        }


        /// <summary>
        /// Hier findet die Initial-Positionierung der Controls statt mit den 
        /// vom Programm übergebenen Texten
        /// </summary>
        /// <param name="cntrl"></param>
        private void SetControlColText(Control.ControlCollection cntrl)
        {

            // hier die Texte der Controls setzen
            if (this.Tag != null)
            {
                // The cast assumes string tags, so a non-string Tag would throw
                // InvalidCastException; the form's own caption is set again on each recursive
                // call.
                string tg = (string)this.Tag;
                if (tg.Contains("ID"))
                {
                    this.Text = SprachTexte.GetTextFrom(tg);
                }
            }

            for (int i = 0; i < cntrl.Count; i++)
            {
                if (cntrl[i].Tag != null)
                {
                    string tg = (string)cntrl[i].Tag;
                    if (tg.Contains("ID"))
                    {
                        // Here CancelBtn (ID110) and both check boxes (ID111, ID112) get
                        // translated; OkBtn and PathBtn have no Tag and keep their designer text.
                        cntrl[i].Text = SprachTexte.GetTextFrom(tg);
                    }
                }

                if (cntrl[i].Controls.Count > 0)
                {
                    SetControlColText(cntrl[i].Controls);     // rekursiv für Controls mit sub-Controls benutzen
                }

            }
        }

    }
}
