/*
 * Returns half of the DSP argument, so DSP 25 gives 12.5. A missing DSP gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class HALF_DSP:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DSP=0;
            if (arguments.Contains("DSP")) DSP = (double)arguments["DSP"];

            return DSP / 2;
        }

        #endregion
    }
}
