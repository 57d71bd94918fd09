/*
 * Returns L2A; when it is missing or exactly 0, uses 0.35 times D, or 20 when D is also absent.
 * For example L2A 0 with D 100 gives 35.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class L2A : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double add = 0;
            if (arguments.Contains("L2A"))
                add = (double)arguments["L2A"];

            if (add.Equals(0))
            {
                if (arguments.Contains("D"))
                    add = (double)arguments["D"] * 0.35;
                else
                    add = 20;
            }

            return add;
        }

        #endregion
    }
}
