/*
 * Returns the constant 30, whatever arguments are passed.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class THIRTY : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            return 30.0;
        }
    }
}
