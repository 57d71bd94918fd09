/*
 * Returns three quarters of a DoubleParameter built from the name H and 0; H = 200 gives 150.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class DRIE_KWART_H : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var hParam = new DoubleParameter("H", 0, arguments);
            return 3 * (double)hParam / 4;
        }
    }
}
