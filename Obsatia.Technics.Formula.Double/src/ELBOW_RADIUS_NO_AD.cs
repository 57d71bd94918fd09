/*
 * Returns the R argument when it is nonzero. Otherwise it derives a value from the two leg lengths
 * ZM minus WD and the angle HK, and as a last resort from the D1 or B1 size plus half of AD. The
 * result is always rounded to two decimals.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    public class ELBOW_RADIUS_NO_AD : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 0;

            if (arguments.Contains("R")) retval = (double)arguments["R"];
            if (retval.Equals(0))
            {
                double WD1 = arguments.Contains("WD1") ? (double)arguments["WD1"] : 0;
                double t1 = arguments.Contains("ZM1") ? (double)arguments["ZM1"] - WD1 : 0;

                double WD2 = arguments.Contains("WD2") ? (double)arguments["WD2"] : 0;
                double t2 = arguments.Contains("ZM2") ? (double)arguments["ZM2"] - WD2 : 0;

                // D1 takes priority over B1, and HK defaults to 90 when it is missing.
                double B1 = arguments.Contains("D1") ? (double)arguments["D1"] : (arguments.Contains("B1") ? (double)arguments["B1"] : 0);
                double HK = arguments.Contains("HK") ? (double)arguments["HK"] : 90;

                double wallThickness1 = arguments.Contains("AD") ? (double)arguments["AD"] * 0.5 : 0;
                // The shorter leg is used. For example, ZM1 50, WD1 10, ZM2 60 and WD2 10 give t1
                // 40, t2 50 and a leg length of 40.
                double legLength = Math.Min(t1, t2);
                //Just in case they are equal or zero
                if (legLength.Equals(0)) legLength = Math.Max(t1, t2);
                double tangentCenter = 0;
                
                //We also need a legLength to complete the calculator
                if (HK < 90)
                {
                    var angelHKRad = HK * Math.PI / (180);
                    tangentCenter = (legLength / Math.Tan(angelHKRad * 0.5));
                }
                else tangentCenter = legLength;
                //If we dont have anything we only look on the size of the component.
                if(tangentCenter.Equals(0) && B1>0) tangentCenter = B1 + wallThickness1;

                retval = tangentCenter;
            }
            return Math.Round(retval,2);
        }

        #endregion
    }
}
