/*
 * Returns B2/2 + BISTR + T21, with defaults of 0, 150 and 50. The sum sits in the static ZaagMaat
 * so that SPLRHV3 can reuse it, and an empty collection gives 200.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class SPLRH1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B2 = 0.0;
            if (arguments.Contains("B2"))
                B2 = (double)arguments["B2"];
            double T21 = 50;
            if (arguments.Contains("T21"))
                T21 = (double)arguments["T21"];
            double BISTR = 150.0;
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];

            return ZaagMaat(B2, T21, BISTR);
        }
        public static double ZaagMaat(double B2, double T21, double BISTR)
        {
            return 0.5 * B2 + BISTR + T21;
        }
    }
}
