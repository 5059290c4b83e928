/*
 * Handles the options dialog's buttons: OK copies the two check boxes and the path text into
 * public fields and the user settings, saves them and closes the dialog. The browse button lets
 * the user pick the protocol file through a file dialog seeded from the current path.
 */
using System;
using System.Windows.Forms;

namespace RENRIREN_NAV_Simulator
{
    // klasse OptionenForm für Optionenfenster(ist modal)

    public partial class OptionenForm : Form  
    {
        /// <summary>
        /// EtxStx, bProtokoll and ProtokollDatei are set only by OK; after Cancel they keep their
        /// earlier values.
        /// </summary>
        public bool EtxStx;
        public bool bProtokoll;
        public string ProtokollDatei;

        /// <summary>
        /// The constructor does not load this box from the settings, so the caller sets it before
        /// showing the dialog.
        /// </summary>
        public void SetProtCheck(bool bSet)
        {
            bProtokollChk.Checked = bSet;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            EtxStx = Properties.Settings.Default.EtxStx = EtxStxChk.Checked;
            bProtokoll = Properties.Settings.Default.bProtokoll = bProtokollChk.Checked;
            ProtokollDatei = Properties.Settings.Default.ProtokollPath = ProtokollDateiPath.Text;
            Properties.Settings.Default.Save();

            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK ;
        }

        private void PathBtn_Click(object sender, EventArgs e)
        {
            try
            {
                int l = ProtokollDateiPath.Text.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                string d =  ProtokollDateiPath.Text;
                // Only text containing a dot is treated as a file path; without one, as in
                // "d:\logs", the whole text becomes the initial directory.
                if (d.LastIndexOf('.') >= 0)
                {
                    // Cuts the path at the last separator, so "c:\TruckProt.txt" becomes "c:" on
                    // Windows. A plain file name leaves no directory, so the dialog starts in its
                    // default one.
                    d = d.Substring(0, Math.Max(l, 0));
                }
                PathFileDialog.InitialDirectory = d;

                // Example: "c:\TruckProt.txt" has l = 2, so jj = 3 and len = 16 - 2 - 1 = 13,
                // giving "TruckProt.txt"; a path that does not exist gets the full default name
                // instead.
                if (System.IO.File.Exists(ProtokollDateiPath.Text) && (l >= 0))
                {
                    int jj = l + 1;
                    int len = ProtokollDateiPath.Text.Length - l - 1;
                    string s = ProtokollDateiPath.Text.Substring(jj, len);
                    PathFileDialog.FileName = s;
                }
                else
                {
                    PathFileDialog.FileName = @"c:\TruckProt.txt";
                }

                DialogResult dr = PathFileDialog.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    ProtokollDateiPath.Text = PathFileDialog.FileName;
                    // The chosen path is saved at once, so it persists even if the dialog is then
                    // cancelled.
                    Properties.Settings.Default.ProtokollPath = PathFileDialog.FileName;
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                // Any exception is only shown; the dialog stays open.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
