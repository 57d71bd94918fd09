/*
 * Returns eight fifths of a DoubleParameter built from the name ZM1 and 0; ZM1 = 50 gives 80.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class HVA : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var zm1Param = new DoubleParameter("ZM1", 0, arguments);
            return 8 * (double)zm1Param / 5;
        }
    }
}
