/*
 * Returns half of B1 minus B2, multiplied by the sign of KGVZ (1, 0 or -1); any missing argument
 * counts as 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class KGVZxHALFB1MINB2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0.0;
            double B2 = 0.0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            if (arguments.Contains("B2"))
                B2 = (double)arguments["B2"];

            int KGVZ = 0;
            if (arguments.Contains("KGVZ") )
                KGVZ = (int)(double)(double)arguments["KGVZ"];
            if (KGVZ > 0)
                KGVZ = 1;
            else if (KGVZ < 0)
                KGVZ = -1;
            
            return KGVZ*0.5*(B1-B2);
        }
    }
}
