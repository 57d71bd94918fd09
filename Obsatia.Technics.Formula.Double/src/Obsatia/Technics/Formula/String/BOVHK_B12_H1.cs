/*
 * Builds "BO{HK}_{B1}x{H1}_{B2}x{H2}" from five required numbers. A missing one makes the indexer
 * throw, and the evaluator then wraps that error. The numbers are formatted with the current
 * culture.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class BOVHK_B12_H1 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double HK;
            double B1;
            double B2;
            double H1;
            double H2;


            HK = arguments["HK"];
            B1 = arguments["B1"];
            B2 = arguments["B2"];
            H1 = arguments["H1"];
            H2 = arguments["H2"];

            return "BO" + HK.ToString() + "_" + B1.ToString() + "x" + H1.ToString() + "_" + B2.ToString() + "x" + H2.ToString();
        }
    }
}
