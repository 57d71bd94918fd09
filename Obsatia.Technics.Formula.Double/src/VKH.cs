/*
 * Sums VKHOHV, DU6 and DU7, each counted only when present, then raises the sum to BXH + 10 if BXH
 * is present and that is larger; an exact 0 result becomes 2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class VKH : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;
            if (arguments.Contains("VKHOHV"))
            {
                result = arguments["VKHOHV"].DoubleItem;
            }

            if (arguments.Contains("DU6"))
            {
                result += arguments["DU6"].DoubleItem;
            }
            if (arguments.Contains("DU7"))
            {
                result += arguments["DU7"].DoubleItem;
            }
            if (arguments.Contains("BXH"))
            {
                // VKHOHV 50, DU6 10 and BXH 70: the sum 60 is raised to 80; BXH 40 would leave 60.
                result = Math.Max(result, arguments["BXH"].DoubleItem + 10);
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
