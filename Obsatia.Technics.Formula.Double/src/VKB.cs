/*
 * Starts from 2 × ZM6 − 1 when ZM6 is present, else 0, then raises it to 2 × ZM7 − 1 and to BXW +
 * 1 where those keys exist; an exact 0 becomes 2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class VKB : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;
            if (arguments.Contains("ZM6"))
            {
                result = 2 * arguments["ZM6"].DoubleItem - 1;
            }
            if (arguments.Contains("ZM7"))
            {
                result = Math.Max(result, 2 * arguments["ZM7"].DoubleItem - 1);
            }
            if (arguments.Contains("BXW"))
            {
                // ZM6 10 and BXW 25 give 19, then max(19, 26) = 26.
                result = Math.Max(result, arguments["BXW"].DoubleItem + 1);
            }

            if (result == 0)
            {
                result = 2;
            }

            return result;
        }

        #endregion
    }
}
