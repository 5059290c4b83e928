/*
 * Combo box that paints its own entries: each item, a ComboBoxItem, is drawn as its text in red
 * when DefaultValue is false and in black when true, over the standard background with a
 * control-coloured frame. DefaultIndex only stores a number for callers.
 */
using System.Windows.Forms;
using System.Drawing;

namespace RENRIREN_NAV_Simulator
{
    public class ColorComboBox : ComboBox
    {
        private int nDefaultIndex;

        public ColorComboBox() : base ()
        {
            InitializeComponent();

            // OwnerDrawFixed makes the control call OnDrawItem for every entry at one fixed
            // height.
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        public int DefaultIndex
        {
            get
            {
                return nDefaultIndex;
            }
            set
            {
                nDefaultIndex = value;
            }
        }

        /// <summary>
        /// Setzt die gewünschte Farbe
        /// </summary>
        /// <param name="e">Informationen, die beim OnDraw-Event ausgewertet werden</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            e.DrawBackground();

            // With no items, only the background is painted.
            if (Items.Count == 0)
                return;

            // Any entry that is not a ComboBoxItem makes this cast throw.
            ComboBoxItem item = (ComboBoxItem)Items[e.Index];
            
            // Draw the background of the item.
            using (Pen p = new Pen(SystemColors.Control))
                e.Graphics.DrawRectangle(p, e.Bounds);
            Brush myBrush;
            
            if (item.DefaultValue == false)
                myBrush = System.Drawing.Brushes.Red;
            else
                myBrush = System.Drawing.Brushes.Black;
            
            e.Graphics.DrawString(item.Text, this.Font, myBrush, e.Bounds);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.Color.White;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
        }
        #endregion



    }
}
