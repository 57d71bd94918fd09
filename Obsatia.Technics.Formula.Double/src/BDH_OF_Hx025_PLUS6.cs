/*
 * Returns BDH when it is present and non-zero. Otherwise it returns a quarter of H, where H
 * defaults to 50, so a missing H gives 12.5 and H = 80 gives 20. BDH is 0 on that path, so adding
 * it changes nothing.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BDH_OF_Hx025_PLUS6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDH = 0.0;

            if (arguments.Contains("BDH"))
            {
                BDH = arguments["BDH"];
            }
            if (BDH.Equals(0))
            {
                double H = 50;
                if (arguments.Contains("H")) H = arguments["H"];
                BDH = BDH + 0.25 * H;
            }

            return BDH;
        }

    }    



}
