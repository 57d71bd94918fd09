/*
 * Sums what VERLRH1 and VERLRH2 return for the same arguments; Evaluate is reachable only through
 * an IDoubleFormula reference.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class L_VERLRH : IDoubleFormula
    {
        double IDoubleFormula.Evaluate(ArgumentCollection arguments)
        {
            return new VERLRH1().Evaluate(arguments) + new VERLRH2().Evaluate(arguments);
        }
    }
}
