/*
 * Returns the SB argument unchanged, or 0 when the collection holds no SB entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class SB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double SB = 0.0;
            if (arguments.Contains("SB"))
            {
                SB = (double) arguments["SB"];
            }
            
            return SB;
        }
    }
}
