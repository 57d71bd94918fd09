/*
 * Returns 90 when a D1 argument exists and 0 when it does not; the value of D1 itself is never
 * read.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class RO_CON_ANGLE : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ROANGLE = 90;
            // if no connector do not show this
            if (!arguments.Contains("D1"))
            {
                ROANGLE = 0;
            }

            return ROANGLE;
        }

    }
}
