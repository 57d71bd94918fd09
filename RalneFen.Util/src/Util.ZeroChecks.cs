/*
 * Small tolerance tests plus a helper that turns wildcard patterns into regular expressions.
 */
using System;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Obsatia.Technics.Geometry;
using RalneFen.Logging;

namespace RalneFen.Util;

public static partial class Util
{
    public static string WildCardToRegular(string value)
    {
        // Escapes the text, then turns ? into any one character and * into any run: "a*.txt"
        // becomes ^a.*\.txt$.
        return "^" + Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
    }
    public static bool IsVertical(XYZ vector, double tolerance)
    {

        // Only X and Y are checked, so a zero vector also counts as vertical.
        return IsZero(vector.X, tolerance) && IsZero(vector.Y, tolerance);
    }

    public static bool IsZero(double value, double tolerance)
    {
        return tolerance > Math.Abs(value);
    }

    public static bool IsZero(double value)
    {
        // The bounds are strict, so exactly ±0.0001 is not zero.
        return (value < 0.0001) && (value > -0.0001);
    }

    public static bool IsZero(int value)
    {
        return (value < 1) && (value > -1);
    }
}
