/*
 * Holds one combo box entry: display text, an arbitrary value that starts as 1, fore and back
 * colours, and the flag ColorComboBox reads to choose black over red text. ToString returns the
 * text, so a standard ComboBox displays it too.
 */
using System.Drawing;

namespace RENRIREN_NAV_Simulator
{
    public class ComboBoxItem
    {
        string text = "";
        object val = 1;
        bool bIsDefault = false;
        
        Color foreColor = Color.Black;
        Color backColor = Color.White;

        public ComboBoxItem()
        {
             
        }

        public ComboBoxItem(string pText)
        {
            this.text = pText;
            this.bIsDefault = false;
            
        }
        public ComboBoxItem(string pText, bool bDefault)
        {
            this.text = pText;
            this.bIsDefault = bDefault;
        }

        /// <summary>
        /// Leaves the flag false, so ColorComboBox draws this entry in red whatever pColor is.
        /// </summary>
        public ComboBoxItem(string pText, Color pColor)
        {
            this.text = pText;
            this.foreColor = pColor;
        }

        public string Text
        {
            get{
                return text;}
            set{
                text = value;}
        }

        public object Value
        {
            get{
                return val;}
            set{
                val = value;}
        }

        public Color ForeColor
        {
            get{
                return foreColor;}
            set{
                foreColor = value;}
        }

        public Color BackColor
        {
            get{
                return backColor;}
            set{
                backColor = value;}
        }

        /// <summary>
        /// True means ColorComboBox draws the entry black, false means red.
        /// </summary>
        public bool DefaultValue
        {
            get{
                return bIsDefault;}
            set{
                bIsDefault = value;}
        }

        public override string ToString()
        {
            return this.text;
        }
    }
}
