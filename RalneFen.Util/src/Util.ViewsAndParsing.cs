/*
 * Looks up views by name, and formats and parses numbers with a fixed en-US format so that '.' is
 * the decimal point whatever the machine culture.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;

namespace RalneFen.Util;

public static partial class Util
{
    private static NumberFormatInfo decimalPointProvider = CultureInfo.GetCultureInfo("en-US").NumberFormat;

    /// <summary>
    /// Returns the first View whose Name matches exactly, including case, or null. The class filter
    /// is applied twice with the same effect.
    /// </summary>
    public static View GetView(Document document, string name)
    {
        var filter = new FilteredElementCollector(document);
        filter.OfClass(typeof(View));
        ElementClassFilter elementClassFilter = new ElementClassFilter(typeof(View));
        filter.WherePasses(elementClassFilter);
        var allViews = filter.Where(el => el.Name == name).Cast<View>().ToList();
        foreach (var view in allViews)
        {
            if (view.Name == name)
            {
                return view;
            }
        }

        return null;
    }

    public static string DecimalToString(double value, string format)
    {
        return value.ToString(format, decimalPointProvider);
    }

    public static bool IsGUID(string expression)
    {
        if (expression != null)
        {
            // Accepts hex groups of 8-4-4-4-12 characters, with each brace optional on its own, so
            // a lone opening brace still matches.
            Regex guidRegEx = new Regex("^(\\{{0,1}([0-9a-fA-F]){8}-([0-9a-fA-F]){4}-([0-9a-fA-F]){4}-([0-9a-fA-F]){4}-([0-9a-fA-F]){12}\\}{0,1})$");
            return guidRegEx.IsMatch(expression);
        }

        return false;
    }
    public static bool TryParse(string s, out double result)
    {

        // Only a leading sign and a decimal point are allowed, so "1,5", "1e3" and surrounding
        // spaces all fail.
        return double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, decimalPointProvider, out result);
    }
}
