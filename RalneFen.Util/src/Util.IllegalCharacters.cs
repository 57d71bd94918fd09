/*
 * Checks text for characters from a default or caller-given set, and replaces them. Replacement
 * runs one character at a time with String.Replace and uses an underscore by default.
 */
using System;

namespace RalneFen.Util;

public static partial class Util
{
    public static bool IllegalCharsPresent(string text)
    {
        var illegalChars = "\\<>/?':;*|,=\"";
        return IllegalCharsPresent(text, illegalChars);
    }

    public static bool IllegalCharsPresent(string text, string illegalChars)
    {
        bool result = false;
        if (text.IndexOfAny(illegalChars.ToCharArray()) >= 0)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// This default set has one more character at its end than the set IllegalCharsPresent uses, so
    /// text that passes that check can still change here.
    /// </summary>
    public static string ReplaceIllegalChars(string text)
    {
        string illegalChars = "\\<>/?':;*|,=\"�";
        return ReplaceIllegalChars(text, illegalChars);
    }

    public static string ReplaceIllegalChars(string text, string illegalChars)
    {
        return ReplaceIllegalChars(text, illegalChars, "_");
    }

    public static string ReplaceIllegalChars(string text, string illegalChars, string replaceBy)
    {
        // A null or empty set returns text unchanged; replaceBy may be any string.
        if (string.IsNullOrEmpty(illegalChars))
        {
            return text;
        }

        string result = text;
        for (int i = 0; i < illegalChars.Length; i++)
        {
            result = result.Replace(illegalChars.Substring(i, 1), replaceBy);
        }

        return result;
    }
}
