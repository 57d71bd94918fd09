using System;
using System.Globalization;

namespace RalneFen.General
{
    public static class UtilsHelper
    {
        private static readonly string[] _operators = { ">=", "<=", "<>", "!=", ">", "<", "=" };

        /// <summary>
        /// Whether the value meets the condition: an operator (&gt;=, &lt;=, &lt;&gt;, !=, &gt;, &lt;, =;
        /// none means =) followed by the operand. Numbers (invariant, or with a decimal comma) are
        /// compared as numbers, anything else as text ignoring case.
        /// </summary>
        public static bool CheckCondition(string value, string condition)
        {
            string op = "=";
            string operand = (condition ?? string.Empty).Trim();
            foreach (string candidate in _operators)
            {
                if (operand.StartsWith(candidate, StringComparison.Ordinal))
                {
                    op = candidate;
                    operand = operand.Substring(candidate.Length).Trim();
                    break;
                }
            }

            double left, right;
            int compare = TryParse(value, out left) && TryParse(operand, out right)
                ? left.CompareTo(right)
                : string.Compare((value ?? string.Empty).Trim(), operand, StringComparison.InvariantCultureIgnoreCase);

            switch (op)
            {
                case ">=": return compare >= 0;
                case "<=": return compare <= 0;
                case "<>":
                case "!=": return compare != 0;
                case ">": return compare > 0;
                case "<": return compare < 0;
                default: return compare == 0;
            }
        }

        private static bool TryParse(string text, out double number)
        {
            return double.TryParse((text ?? string.Empty).Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }
}
