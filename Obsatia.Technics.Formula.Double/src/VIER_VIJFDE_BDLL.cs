/*
 * Returns four fifths of a DoubleParameter built from the name BDLL and 25; BDLL = 50 gives 40.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class VIER_VIJFDE_BDLL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var bdllParam = new DoubleParameter("BDLL", 25, arguments);
            return (double)bdllParam * 4 / 5;
        }
    }
}
