/*
 * Returns three eighths of a DoubleParameter built from the name HD and 0; HD = 80 gives 30.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class DRIE_ACHTSTE_HD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var hdParam = new DoubleParameter("HD", 0, arguments);
            return 3 * (double)hdParam / 8;
        }
    }
}
