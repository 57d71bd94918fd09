/*
 * Adds half of argument D1 to argument BDH, each read from the collection and taken as 0 when
 * absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Returns BDH plus half of D1.
    /// </summary>
    class BDH_PLUS_HALF_D1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 0;
            double D1 = 0;
            if (arguments.Contains("BDH"))
            {
                retval = (double)arguments["BDH"];
            }
            if (arguments.Contains("D1")) D1 = (double)arguments["D1"];
            // For example, BDH 40 and D1 10 give 45.
            return retval + D1 / 2;
        }
    }
}
