/*
 * Holds catalogue table names as constants whose values equal their identifiers. Queries use these
 * constants rather than literal text.
 */
namespace Obsatia.Technics.Plix
{
    /// <summary>
    /// Names of the catalogue tables that queries refer to by constant.
    /// </summary>
    public static class TableNameList
    {
        /// <summary>
        /// The string is the table name that queries use, so changing a value changes the table
        /// every user of the constant refers to.
        /// </summary>
        public const string C003_TYPE = "C003_TYPE";
        public const string C012_FABRIKANTEN_LEVERANCIERS = "C012_FABRIKANTEN_LEVERANCIERS";
        public const string C022_SUBTYPE = "C022_SUBTYPE";
        public const string C024_NLSFBCODES = "C024_NLSFBCODES";
        public const string C105_DISCIPLINES = "C105_DISCIPLINES";
        public const string C106_VAKGEBIEDEN = "C106_VAKGEBIEDEN";
        public const string R140_FAMILIES = "R140_FAMILIES";
        public const string R144_CATEGORIES = "R144_CATEGORIES";
        public const string R157_HOSTTYPE = "R157_HOSTTYPE";
    }
}
