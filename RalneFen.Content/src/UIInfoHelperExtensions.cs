using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using RalneFen.UI;

namespace RalneFen.Content
{
    internal static class UIInfoHelperExtensions
    {
        /// <summary>
        /// The type name the family's type syntax gives for the symbol: each %Parameter% replaced by that
        /// parameter's value on the symbol (its display value, else its text; empty when it has none).
        /// </summary>
        public static string GetFamilyTypeName(this UIInfoHelper helper, FamilySymbol symbol, string typeSyntax)
        {
            return Regex.Replace(typeSyntax, "%([^%]+)%", match =>
            {
                Parameter parameter = symbol.LookupParameter(match.Groups[1].Value);
                return parameter == null ? string.Empty : parameter.AsValueString() ?? parameter.AsString() ?? string.Empty;
            });
        }
    }
}
