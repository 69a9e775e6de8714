using System.Globalization;
using Melmedex.UI.Toolkit;

namespace Melmedex.Meshing.GUI
{
    /// <summary>
    /// A text box for a number: text that does not read as a number (in the user's culture) is
    /// reset to "0" when the box loses the focus.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            LostFocus += NumericTextBox_LostFocus;
        }

        private void NumericTextBox_LostFocus(object sender, Melmedex.UI.Toolkit.EventArgs e)
        {
            double value;
            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                Text = "0";
        }
    }
}
