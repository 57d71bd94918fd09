/*
 * Returns two fifths of a DoubleParameter built from the name BDHH and 25; BDHH = 50 gives 20.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class TWEE_VIJFDE_BDHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var bdhhParam = new DoubleParameter("BDHH", 25, arguments);
            return (double)bdhhParam * 2 / 5;
        }
    }
}
