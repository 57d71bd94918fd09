/*
 * String helpers that detect listed characters, replace them with "_" or prefix them with an
 * escape character, with a default list used for file and folder names built by the store helper.
 */
using System;

using RalneFen.Definitions;

namespace RalneFen.MEPHelper
{
    public static class Util
    {
        public static bool IllegalCharsPresent(string text)
        {
            // The default list includes the apostrophe; the two-argument overloads take their own
            // list.
            string illegalChars = "\\<>/?':;*|,=\"";

            return IllegalCharsPresent(text, illegalChars);
        }

        public static bool IllegalCharsPresent(string text, string illegalChars)
        {
            bool contained = false;
            // True when any listed character appears: "a:b" gives true, "ab" false.
            if (text.IndexOfAny(illegalChars.ToCharArray()) >= 0)
            {
                contained = true;
            }

            return contained;
        }

        public static string ReplaceIllegalChars(string text)
        {
            string illegalChars = "\\<>/?':;*|,=\"";

            return ReplaceIllegalChars(text, illegalChars);
        }

        public static string ReplaceIllegalChars(string text, string illegalChars)
        {
            // Null or empty text gives an empty string; an empty list returns the text unchanged.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(illegalChars))
            {
                return text;
            }

            string newtext = text;
            for (int i = 0; i < illegalChars.Length; i++)
            {
                // Each listed character is replaced everywhere with "_": "a/b:c" becomes "a_b_c".
                newtext = newtext.Replace(illegalChars.Substring(i, 1), "_");
            }

            return newtext;
        }

        /// <summary>
        /// Prefixes every listed character with escapeChar: "a*b" with list "*" gives "a\*b". Empty
        /// text returns empty; an empty list or escape character returns the text unchanged.
        /// </summary>
        public static string EscapeChars(string text, string illegalChars, string escapeChar = "\\")
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(illegalChars))
            {
                return text;
            }

            if (string.IsNullOrEmpty(escapeChar))
            {
                return text;
            }

            string newtext = text;
            for (int i = 0; i < illegalChars.Length; i++)
            {
                newtext = newtext.Replace(illegalChars.Substring(i, 1), escapeChar + illegalChars.Substring(i, 1));
            }

            return newtext;
        }
    }
}
