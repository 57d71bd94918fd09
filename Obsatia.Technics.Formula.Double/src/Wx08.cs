/*
 * Returns 0.8 times B, or 0.8 times W when B is missing or exactly 0, and 0 when neither supplies
 * a value; B 0 with W 200 gives 160.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    class Wx08 : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double calculatedAdd = 0;
            if (arguments.Contains("B"))
                calculatedAdd = (double)arguments["B"];

            if (calculatedAdd == 0)
            {
                if (arguments.Contains("W"))
                    calculatedAdd = (double)arguments["W"];
            }

            return calculatedAdd * 0.8;
        }

        #endregion
    }
}
