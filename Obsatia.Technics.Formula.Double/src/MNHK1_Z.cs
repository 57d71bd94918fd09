/*
 * Returns the Calh1 result for BU1, negated whenever HKMN is present and nonzero.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class MNHK1_Z : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double hkmn = 0.0;
            double up1 = 0.0;

            double valueReturn = 0.0;
            double bu1 = 0.0;

            if (arguments.Contains("HKMN"))
                hkmn = (double)arguments["HKMN"];

            if (arguments.Contains("BU1"))
                bu1 = (double)arguments["BU1"];

            up1 = FormuleSubroutines.Calh1(bu1);

            // A missing HKMN counts as 0, so the sign stays positive; HKMN = 1 with up1 = 6 gives
            // -6.
            if (hkmn == 0.0)
            {
                valueReturn = up1;
            }
            else
            {
                valueReturn = -1.0 * up1;
            }

            return valueReturn;
        }
    }
}
