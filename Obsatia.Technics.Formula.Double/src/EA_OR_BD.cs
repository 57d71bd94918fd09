/*
 * Acts as a flag: returns 1.0 when EAL is positive or when BD_ALL, evaluated on the same
 * arguments, yields a positive value, and 0.0 otherwise.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth
    /// </summary>
    public class EA_OR_BD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Parameter
            double eal = 0.0;
            if (arguments.Contains("EAL"))
                eal = (double)arguments["EAL"];
            
            double bd_all = 0.0;
            // BD_ALL is always evaluated, even when EAL alone already decides the result.
            BD_ALL bd = new BD_ALL();
            bd_all = bd.Evaluate(arguments);

            if (eal > 0.0 || bd_all > 0.0)
                return 1.0;
            else
                return 0.0;
        }
    }
}
