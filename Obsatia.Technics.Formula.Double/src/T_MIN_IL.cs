/*
 * Returns T1 minus IL1, with defaults of 90 and 70. Each default applies on its own, so an empty
 * collection yields 20.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// T = T_MIN_IL
    /// </summary>
    internal class T_MIN_IL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double T1 = 90.0;
            double IL1 = 70.0;

            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            if (arguments.Contains("IL1"))
                IL1 = (double)arguments["IL1"];

            return T1 - IL1;
        }
    }
}
