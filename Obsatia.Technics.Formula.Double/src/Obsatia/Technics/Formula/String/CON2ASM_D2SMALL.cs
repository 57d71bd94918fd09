/*
 * Chooses a connection placeholder by comparing diameters D1 and D2, picking connection 1 only
 * when D1 is strictly smaller.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class CON2ASM_D2SMALL : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            // A missing argument or a text-only argument reads as 0.
            double D1 = arguments.Contains("D1") ? arguments["D1"] : 0.0;
            double D2 = arguments.Contains("D2") ? arguments["D2"] : 0.0;

            // Equal diameters, including both missing, pick connection 2.
            if (D1 < D2) return "%CONNECTION%%1%"; else return "%CONNECTION%%2%";
        }
    }
}
