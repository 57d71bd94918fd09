/*
 * Returns the argument BDH minus 30, so BDH = 100 gives 70 and a missing BDH gives -30.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BDH_MIN_30 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDH = 0;


            if (arguments.Contains("BDH")) BDH = arguments["BDH"];

            return BDH - 30;
        }
    }


}
