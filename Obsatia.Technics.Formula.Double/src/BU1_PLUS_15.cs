/*
 * Adds 15 to argument BU1, read from the collection; a missing BU1 counts as 0, giving 15.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Returns BU1 plus 15.
    /// </summary>
    class BU1_PLUS_15 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BU1 = 0;
            double retval = 0;

            if (arguments.Contains("BU1")) BU1 = (double)arguments["BU1"];

            // For example, BU1 5 gives 20.
            retval = BU1 + 15;

            return retval;
        }
    }
}
