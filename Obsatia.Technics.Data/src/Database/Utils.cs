/*
 * Maps the library's FieldType values onto System.Data DbType values for typed command parameters.
 * Numeric maps to Int32, so fractional numbers need Float, which maps to Double.
 */
using System;
using System.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Data.Database
{
    public class Utils
    { 
        public static DbType ConvertFieldType(FieldType type)
        {
            switch (type)
            {
                case FieldType.Datetime: 
                    return System.Data.DbType.DateTime;
                case FieldType.Logic: 
                    return System.Data.DbType.Boolean;
                case FieldType.Numeric: 
                    return DbType.Int32;
                case FieldType.Float: 
                    return DbType.Double;
                case FieldType.Ole: 
                    return DbType.Object;
                case FieldType.Text: 
                    return DbType.String;
                case FieldType.Time: 
                    return DbType.Time;
            }
            // Unknown, and any type not listed above, falls back to String, just as Text does.
            return DbType.String;
        }
    }
}
