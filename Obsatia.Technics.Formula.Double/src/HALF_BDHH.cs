/*
 * Returns half of a DoubleParameter built from the name BDHH and 25; BDHH = 60 gives 30.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class HALF_BDHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var bdhhParam = new DoubleParameter("BDHH", 25, arguments);
            return (double)bdhhParam / 2;
        }
    }
}
