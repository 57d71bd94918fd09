/*
 * Returns RAD_W plus 50, using 90 when RAD_W is absent, so the result without arguments is 140.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula("RAD_W_PLUS_50")]
    internal class RAD_W_PLUS_50 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 90;

            if (arguments.Contains("RAD_W"))
                result = (double)arguments["RAD_W"];

            return result + 50;
        }
    }
}
