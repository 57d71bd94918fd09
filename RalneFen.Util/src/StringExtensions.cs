/*
 * Tests whether a whole string fits a LIKE-style pattern: _ matches one character, % any run, and
 * regex metacharacters stay literal.
 */
using System.Text.RegularExpressions;

namespace RalneFen.Util
{

    public static class StringExtensions
    {
        public static bool Like(this string toSearch, string toFind)
        {
            return new Regex(@"\A" +
                new Regex(@"\.|\$|\^|\{|\[|\(|\||\)|\*|\+|\?|\\")
                .Replace(toFind, ch => @"\" + ch).Replace('_', '.')
                .Replace("%", ".*") + @"\z", RegexOptions.Singleline).IsMatch(toSearch);
        }
    }
}
