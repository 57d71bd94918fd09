/*
 * Returns IL raised to at least 1, or 1 when IL is absent; IL 0.5 gives 1.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class IL : IDoubleFormula
    {

        # region IFormula Members

        /// <summary>
        /// Implemented explicitly, so it is callable only through an IDoubleFormula reference.
        /// </summary>
        double IDoubleFormula.Evaluate(ArgumentCollection arguments)
        {
            double result = 1;

            if (arguments.Contains("IL"))
                result = (double)arguments["IL"];
            if (result < 1)
                result = 1;

            return result;
        }
        #endregion
    }
}
