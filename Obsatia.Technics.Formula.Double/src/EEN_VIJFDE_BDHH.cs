/*
 * Returns one fifth of a DoubleParameter built from the name BDHH and 25; BDHH = 100 gives 20.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class EEN_VIJFDE_BDHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var bdhhParam = new DoubleParameter("BDHH", 25, arguments);
            return (double)bdhhParam / 5;
        }
    }
}
