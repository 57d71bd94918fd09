using System;
using System.Windows.Forms;
using System.Globalization;

namespace RalneFen.UI
{
    public class NumericTextBox : TextBox
    {
        public NumericTextBox(): base()
        {
            this.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// override OnKeyPress to restrict entry to numeric characters.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // Digits pass first, before any culture lookup.
            if (char.IsDigit(e.KeyChar)) return;

            NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string keyInput = e.KeyChar.ToString();

            //GROUPS NUMERAL - COMMA OR PERIOD FOR DECIMAL - DEPENDANT ON CURRENT CULTURE INFO
            if (keyInput.Equals(numberFormatInfo.NumberDecimalSeparator) || keyInput.Equals(numberFormatInfo.NumberGroupSeparator))
            {
                // Decimal separator is OK
                return;
            }
            if (keyInput.Equals(numberFormatInfo.NegativeSign))
            {
                // Minus sign is OK
                return;
            }
            if (e.KeyChar == '\b')
            {
                // Backspace key is OK
                return;
            }
            // Control and Alt combinations pass through, which keeps Ctrl+C and Ctrl+V working;
            // pasted text is not filtered.
            if ((ModifierKeys & (Keys.Control | Keys.Alt)) != 0)
            {
                // Let the edit control handle control and alt key combinations
                return;
            }

            // Marking the key handled stops it from reaching the text box.
            e.Handled = true; // ignore all non numeric keys
        }

    }
}
