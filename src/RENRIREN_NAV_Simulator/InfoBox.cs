/*
 * Builds a fixed-size Info dialog in code: a label with the product name and version above an OK
 * button that closes it, placed at the screen point the caller passes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RENRIREN_NAV_Simulator
{
    /// <summary>
    /// The program's Info window: name and version, shown at the main window's position.
    /// </summary>
    public class InfoBox : Form
    {
        public InfoBox(Point location)
        {
            Label info = new Label();
            Button okBtn = new Button();

            info.Text = Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion;
            info.Location = new Point(12, 12);
            info.Size = new Size(260, 40);
            okBtn.Text = "OK";
            okBtn.Location = new Point(197, 60);
            okBtn.Click += delegate { Close(); };
            // Enter presses the OK button, so it also closes the dialog.
            AcceptButton = okBtn;
            Controls.Add(info);
            Controls.Add(okBtn);
            Text = "Info";
            ClientSize = new Size(284, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // Without the manual start position, Windows Forms would ignore the Location set
            // below.
            StartPosition = FormStartPosition.Manual;
            Location = location;
        }
    }
}
