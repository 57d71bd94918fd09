/*
 * Declares an enum of parameter kinds with fixed numbers, where several alias names share the
 * integer, double, string and boolean values.
 */
namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Values are explicit and not in declaration order; boolValue is 10, not 4.
    /// </summary>
    public enum RvtParameterType
    {
        boolValue = 10,
        doubleValue = 1,
        elementId = 3,
        intValue = 0,
        stringValue = 2,
        integerValue = intValue,
        INTEGER = intValue,
        DOUBLE = doubleValue,
        Number = doubleValue,
        STRING = stringValue,
        String = stringValue,
        Text = stringValue,
        BOOL = boolValue,
        Logical = boolValue,
        YesNo = boolValue,
        /// <summary>
        /// Length through Url fill 4 to 9, and Label takes 11, so every number from 0 to 11 is used
        /// exactly once.
        /// </summary>
        Length = 4,
        Legacy = 5,
        FORMULA = 6,
        Material = 7,
        MultilineText = 8,
        Url = 9,
        Label = 11
    }
}
