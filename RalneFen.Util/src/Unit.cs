/*
 * Converts numbers between Revit's internal API units and display units, with each overload
 * forwarding to Revit20xx.baseLess. A unit is given either directly as a RevitDisplayUnitType or
 * through a Parameter or FamilyParameter that carries it.
 */
using System.Linq;
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.Logging;

namespace RalneFen.Util
{
    public static class Unit
    {
        /// <summary>
        /// Argument order differs by direction: FromAPI takes the target unit first, while ToAPI
        /// takes the value first.
        /// </summary>
        public static double ConvertFromAPI(RevitDisplayUnitType to, double value)
        {
            return Revit20xx.baseLess.ConvertFromApi(to, value);
        }
        public static double ConvertFromAPI(Parameter toParameter, double value)
        {
            return Revit20xx.baseLess.ConvertFromApi(toParameter, value);
        }
        public static double ConvertFromAPI(FamilyParameter toParameter, double value)
        {
            return Revit20xx.baseLess.ConvertFromApi(toParameter, value);
        }
        /// <summary>
        /// The inverse of ConvertFromAPI, which turns a display-unit value back into API units.
        /// </summary>
        public static double ConvertToAPI(double value, RevitDisplayUnitType from)
        {
            return Revit20xx.baseLess.ConvertToApi(value, from);
        }
        public static double ConvertToAPI(double value, Parameter fromParameter)
        {
            return Revit20xx.baseLess.ConvertToApi(value, fromParameter);
        }
        public static double ConvertToAPI(double value, FamilyParameter fromParameter)
        {
            return Revit20xx.baseLess.ConvertToApi(value, fromParameter);
        }
    }
}
