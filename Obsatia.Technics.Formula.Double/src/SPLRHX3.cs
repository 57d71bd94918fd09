/*
 * Returns half of (B3 − B2), minus T21, plus T31. T21 and T31 both default to 50 and cancel when
 * absent, so B3 = 200 and B2 = 100 give 50.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class SPLRHX3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B2 = 0;
            if (arguments.Contains("B2"))
                B2 = (double)arguments["B2"];
            double B3 = 0;
            if (arguments.Contains("B3"))
                B3 = (double)arguments["B3"];
            
            double T21 = 50;
            if (arguments.Contains("T21"))
                T21 = (double)arguments["T21"];           
            double T31 = 50;
            if (arguments.Contains("T31"))
                T31 = (double)arguments["T31"];
 
            return 0.5*(B3 - B2) - T21 + T31;
        }
    }
}
