/*
 * Adds the AA parameter, half the D parameter and 10, with 75 and 60 passed alongside those names;
 * AA = 75 and D = 60 give 115.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class LTVA : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var wParam = new DoubleParameter("AA", 75, arguments);
            var dParam = new DoubleParameter("D", 60, arguments);
            return (double) wParam + (double) dParam/2 + 10;
        }
    }
}
