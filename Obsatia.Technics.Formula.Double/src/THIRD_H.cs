/*
 * Returns one third of a DoubleParameter built from the name H and 41; H = 90 gives 30.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class THIRD_H : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var hParam = new DoubleParameter("H", 41, arguments);
            return (double)hParam / 3;
        }
    }
}
