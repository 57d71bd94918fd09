/*
 * Returns TEA minus half of HDM, each 0 when missing. It reads TEA raw, without the HD fallback
 * that the TEA formula applies.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class TEA_MIN_HALFHDM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double TEA = 0;
            double HDM = 0;
            if(arguments.Contains("TEA"))
                TEA = (double)arguments["TEA"];
            if (arguments.Contains("HDM"))
                HDM = (double)arguments["HDM"];
            return TEA - HDM*0.5;
        }
    }
}
