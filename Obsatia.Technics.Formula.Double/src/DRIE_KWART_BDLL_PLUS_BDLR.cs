/*
 * Returns three quarters of the sum of the BDLL and BDLR parameters, each built with 25; BDLL = 40
 * and BDLR = 60 give 75.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    public class DRIE_KWART_BDLL_PLUS_BDLR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            var bdhhParam = new DoubleParameter("BDLL", 25, arguments);
            var bdlrParam = new DoubleParameter("BDLR", 25, arguments);
            return ((double)bdhhParam + (double)bdlrParam) * 3 / 4;
        }
    }
}
