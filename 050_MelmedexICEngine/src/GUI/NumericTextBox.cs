using System;

using Melmedex.UI.Toolkit;

namespace Melmedex.ICEngine.GUI
{
   public class NumericTextBox : TextBox
   {
      protected override void  OnKeyPress(KeyPressEventArgs e)
      {
         base.OnKeyPress(e);

         System.Globalization.NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

         string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
         string groupSeperator = numberFormatInfo.NumberGroupSeparator;
         string negativeSign = numberFormatInfo.NegativeSign;

         //groupSeperator is \u00A0 which shows as ? in UTF-8
         //use a plain space as group seperator instead of \u00A0
         if (groupSeperator == '\u00A0'.ToString())
            groupSeperator = " ";

         string text = e.Character.ToString();

         if (Char.IsDigit(e.Character))
         {
            // Digits are OK
         }
         else if (text.Equals(decimalSeparator) || text.Equals(groupSeperator))
         {
            // Decimal separator is OK
         }
         else if (text.Equals(negativeSign))
         {
            // Negative sign is OK
         }
         else if (e.Character == '\b')
         {
            // Backspace key is OK
         }
         else if (e.Character == 'e')
         {
            // Exponent character is OK
         }

         else if (allowSpace && e.Character == ' ')
         {
            // Space key is OK
         }
         else
         {
            // Notify parent control that this char was handled
            e.Handled = true;
         }
      }

      protected override void  OnLostFocus(Melmedex.UI.Toolkit.EventArgs e)
      {
         base.OnLostFocus(e);

         // Text that does not parse as a number is reported and reset to "0" when focus leaves.
         try
         {
            ICUtility.ConvertToDblICE(this.Text);
         }
         catch (FormatException)
         {
            string errormsg= "Specified text was not recognized as valid number.\n" + this.Text;
            MessageBox.Show(errormsg);      
            this.Text = "0";
         }
      }

      /// <summary>
      /// int.Parse uses the current culture and throws on text that is not an integer, such as
      /// "1.5" or "1e3".
      /// </summary>
      public int IntValue
      {
         get
         {
            return int.Parse(this.Text);
         }
      }

      /// <summary>
      /// decimal.Parse also accepts exponent text such as "1e3", since the box allows typing 'e'.
      /// </summary>
      public decimal DecimalValue
      {
         get
         {
            return decimal.Parse(this.Text, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent);
         }
      }

      private bool allowSpace;

      public bool AllowSpace
      {
         set
         {
            this.allowSpace = value;
         }
         get
         {
            return this.allowSpace;
         }
      }
   }
}
