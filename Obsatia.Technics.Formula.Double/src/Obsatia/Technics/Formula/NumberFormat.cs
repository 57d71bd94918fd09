/*
 * Parses text as a double using an en-US period decimal point, whatever the machine's culture.
 * Only a leading sign and a decimal point are allowed, so "-2.5" parses, while "1,000", "1e3" and
 * padded text fail.
 */
using System.Globalization;

namespace Obsatia.Technics.Formula
{
    class NumberFormat
    {
        private static NumberFormatInfo decimalPointProvider = CultureInfo.GetCultureInfo("en-US").NumberFormat;

        public static bool TryParse(string s, out double result)
        {
            return double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, decimalPointProvider, out result);
        }
    }
}
