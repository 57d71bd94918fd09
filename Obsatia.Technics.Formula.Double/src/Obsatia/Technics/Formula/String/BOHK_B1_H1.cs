/*
 * Builds "BO{HK}_{B1}x{H1}" from three required numbers. A missing one makes the indexer throw.
 * The numbers are formatted with the current culture, so 2.5 may print as "2,5".
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class BOHK_B1_H1 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double HK;
            double B1;
            double H1;


            HK = arguments["HK"];            
            B1 = arguments["B1"];
            H1 = arguments["H1"];

            return "BO" + HK.ToString() + "_" + B1.ToString() + "x" + H1.ToString();
        }
    }
}
