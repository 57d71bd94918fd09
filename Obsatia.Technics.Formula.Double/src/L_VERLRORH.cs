/*
 * Sums VERLRORH1 and VERLRORH2 on the same arguments; Evaluate is callable only through
 * IDoubleFormula.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class L_VERLRORH : IDoubleFormula
    {
        double IDoubleFormula.Evaluate(ArgumentCollection arguments)
        {
            return (new VERLRORH1().Evaluate(arguments) + new VERLRORH2().Evaluate(arguments));
        }
    }
}
