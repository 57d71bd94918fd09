/*
 * Returns ZM1 minus an offset: EAA when EAA is positive, otherwise half of (ZM1 + ZM2 − BDW) when
 * BDW is positive and that half is positive, otherwise 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    class Z1_MIN_EAA_OR_BD_A : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Z1 = 0;
            if (arguments.Contains("ZM1"))
                Z1 = (double)arguments["ZM1"];

            double calculatedAdd = 0;
            double EAA = 0;
            double BDHH = 0;

            if (arguments.Contains("EAA") )
                EAA = (double)arguments["EAA"];

            // The local named BDHH holds the BDW argument.
            if (arguments.Contains("BDW"))
                BDHH = (double)arguments["BDW"];

            if (EAA > 0)
                calculatedAdd = EAA;
            else if (BDHH > 0)
            {
                double Z2 = 0;
                if (arguments.Contains("ZM2"))
                    Z2 = (double)arguments["ZM2"];
                // ZM1 100, ZM2 60 and BDW 120 give tempA 0.5 × (160 − 120) = 20, so the result is
                // 80.
                double tempA = 0.5 * ((Z1 + Z2) - BDHH);
                if (tempA > 0)
                    calculatedAdd = tempA;
            }

            return Z1 - calculatedAdd;
        }
    }
}
