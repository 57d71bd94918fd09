/*
 * Each class implements IDoubleFormula with a single Evaluate method that reads named numbers from
 * an ArgumentCollection and returns one double. Every read is guarded by Contains, so a missing
 * name gets a per-formula default (often 0, sometimes a fixed value such as 2, 13, 25, 50, 100 or
 * 500) instead of reaching the indexer. None of the classes holds fields, so each result depends
 * only on the collection passed in. Several formulas use a precedence chain: an explicit value
 * wins, and when it is missing, and in some formulas also when it is zero, a value is derived from
 * other names. Angles are read in degrees and converted to radians before Math.Tan or Math.Sin is
 * applied.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Returns half of D3, or 0 when D3 is missing. For example, D3 = 40 gives 20.
    /// </summary>
    internal class HALF_D3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("D3"))
            {
                returnvalue = (double)arguments["D3"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of D3 plus WD3. When WD3 is missing, a fixed 2 is added in its place, so an
    /// empty collection yields 2 and D3 = 40 without WD3 yields 22.
    /// </summary>
    internal class HALF_D3_PLUS_WD3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("D3"))
            {
                returnvalue = (double)arguments["D3"] * 0.5;
            }
            // The two terms are independent. A missing D3 contributes 0, but the WD3 term or its
            // default of 2 is still added.
            if (arguments.Contains("WD3"))
                returnvalue += (double)arguments["WD3"];
            else
                returnvalue += 2;

            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of D4, or 0 when D4 is missing.
    /// </summary>
    internal class HALF_D4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("D4"))
            {
                returnvalue = (double)arguments["D4"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Works like HALF_D3_PLUS_WD3 for D4 and WD4. For example, D4 = 30 with WD4 = 5 gives 15 + 5 =
    /// 20.
    /// </summary>
    internal class HALF_D4_PLUS_WD4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("D4"))
            {
                returnvalue = (double)arguments["D4"] * 0.5;
            }
            // The 2 stands in for a missing WD4 only. An explicit WD4 of 0 adds nothing.
            if (arguments.Contains("WD4"))
                returnvalue += (double)arguments["WD4"];
            else
                returnvalue += 2;
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of D5 plus WD5, or plus 2 when WD5 is missing. With both missing the result is
    /// 2, not 0.
    /// </summary>
    internal class HALF_D5_PLUS_WD5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("D5"))
            {
                returnvalue = (double)arguments["D5"] * 0.5;
            }
            if (arguments.Contains("WD5"))
                returnvalue += (double)arguments["WD5"];
            else
                returnvalue += 2;
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of D6 plus WD6, or plus 2 when WD6 is missing. For example, D6 = 12 and WD6 = 1
    /// give 7.
    /// </summary>
    internal class HALF_D6_PLUS_WD6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("D6"))
            {
                returnvalue = (double)arguments["D6"] * 0.5;
            }
            if (arguments.Contains("WD6"))
                returnvalue += (double)arguments["WD6"];
            else
                returnvalue += 2;
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of DI1, or 0 when DI1 is missing.
    /// </summary>
    internal class HALF_DI1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("DI1"))
            {
                returnvalue = (double)arguments["DI1"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of DI2, or 0 when DI2 is missing.
    /// </summary>
    internal class HALF_DI2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("DI2"))
            {
                returnvalue = (double)arguments["DI2"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of DI3, or 0 when DI3 is missing.
    /// </summary>
    internal class HALF_DI3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("DI3"))
            {
                returnvalue = (double)arguments["DI3"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of DI4, or 0 when DI4 is missing.
    /// </summary>
    internal class HALF_DI4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("DI4"))
            {
                returnvalue = (double)arguments["DI4"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of DI5, or 0 when DI5 is missing.
    /// </summary>
    internal class HALF_DI5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("DI5"))
            {
                returnvalue = (double)arguments["DI5"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of DI6, or 0 when DI6 is missing.
    /// </summary>
    internal class HALF_DI6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("DI6"))
            {
                returnvalue = (double)arguments["DI6"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// DU1 takes precedence over D1. D1 is read only when DU1 is missing, and it is then scaled by
    /// 0.6 rather than 0.5. For example, no DU1, D1 = 20 and no WD1 give 12 + 2 = 14. With DU1 = 20
    /// present, the result is 10 + 2 = 12 even if D1 is also present.
    /// </summary>
    public class HALF_DU1_PLUS_WD1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("DU1"))
            {
                returnvalue = (double)arguments["DU1"] * 0.5;
            }
            else if (arguments.Contains("D1"))
            {
                returnvalue = (double)arguments["D1"] * 0.6;
            }
            
            // The WD1 term is added whichever diameter branch ran, including when neither DU1 nor
            // D1 is present. In that case the result is WD1 alone, or 2.
            if (arguments.Contains("WD1"))
                returnvalue += (double)arguments["WD1"];
            else
                returnvalue += 2;
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of HBH, with HBH defaulting to 50. An empty collection therefore yields 25.
    /// </summary>
    internal class HALF_HBH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 50;
            if (arguments.Contains("HBH"))
            {
                tmpvalue = (double)arguments["HBH"];
            }
            return tmpvalue / 2;
        }
    }

    /// <summary>
    /// Returns half of HOHAR, with a default of 50, giving 25 when HOHAR is missing. MIN_HALF_HOHAR
    /// returns exactly the negative of this value.
    /// </summary>
    internal class HALF_HOHAR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 50;
            if (arguments.Contains("HOHAR"))
            {
                tmpvalue = (double)arguments["HOHAR"];
            }
            return 0.5 * tmpvalue;
        }
    }

    /// <summary>
    /// Returns half of L. Unlike HBH and HOHAR, L defaults to 0, so a missing L yields 0.
    /// </summary>
    internal class HALF_L : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("L"))
            {
                tmpvalue = (double)arguments["L"];
            }
            return 0.5 * tmpvalue;
        }
    }

    /// <summary>
    /// Returns half of RAD_L, with RAD_L defaulting to 500, so a missing RAD_L yields 250.
    /// MIN_HALF_RAD_L returns the negation.
    /// </summary>
    internal class HALF_RAD_L : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            return 0.5 * tmpvalue;
        }
    }

    /// <summary>
    /// Computes half of RAD_L minus half of DU4, with defaults 500 and 26. An empty collection
    /// gives 250 - 13 = 237.
    /// </summary>
    public class HALF_RAD_L_MIN_IM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            double DU4value = 26;
            if (arguments.Contains("DU4"))
                DU4value = (double)arguments["DU4"];
            // For any inputs, MIN_HALF_RAD_L_PLUS_IM returns exactly the negative of this value,
            // because both use the same names and defaults with the signs flipped.
            return 0.5 * tmpvalue - 0.5 * DU4value;
        }
    }

    /// <summary>
    /// Computes half of RAD_L minus the full ZTR, with defaults 500 and 50. An empty collection
    /// gives 200. MIN_HALF_RAD_L_PLUS_ZTR returns the negation.
    /// </summary>
    public class HALF_RAD_L_MIN_ZTR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            double ZTRvalue = 50;
            if (arguments.Contains("ZTR"))
                ZTRvalue = (double)arguments["ZTR"];
            // ZTR is not halved, unlike DU4 in HALF_RAD_L_MIN_IM. For example, RAD_L = 300 and ZTR
            // = 40 give 150 - 40 = 110.
            return 0.5 * tmpvalue - ZTRvalue;
        }
    }

    /// <summary>
    /// Subtracts both ZTR and HOHAR from half of RAD_L. With all defaults (500, 50, 50) the result
    /// is 250 - 50 - 50 = 150. MIN_HALF_RAD_L_PLUS_ZTR_PLUS_HOHAR returns exactly the negation.
    /// </summary>
    public class HALF_RAD_L_MIN_ZTR_MIN_HOHAR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            double ZTRvalue = 50;
            if (arguments.Contains("ZTR"))
                ZTRvalue = (double)arguments["ZTR"];
            double HOHARvalue = 50;
            if (arguments.Contains("HOHAR"))
                HOHARvalue = (double)arguments["HOHAR"];
            return 0.5 * tmpvalue - ZTRvalue - HOHARvalue;
        }
    }

    /// <summary>
    /// Returns half of RD1, or 0 when RD1 is missing.
    /// </summary>
    internal class HALF_RD1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("RD1"))
            {
                returnvalue = (double)arguments["RD1"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of RD2, or 0 when RD2 is missing.
    /// </summary>
    internal class HALF_RD2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("RD2"))
            {
                returnvalue = (double)arguments["RD2"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of RD3, or 0 when RD3 is missing.
    /// </summary>
    internal class HALF_RD3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("RD3"))
            {
                returnvalue = (double)arguments["RD3"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of RD4, or 0 when RD4 is missing.
    /// </summary>
    internal class HALF_RD4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("RD4"))
            {
                returnvalue = (double)arguments["RD4"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of RD5, or 0 when RD5 is missing.
    /// </summary>
    internal class HALF_RD5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("RD5"))
            {
                returnvalue = (double)arguments["RD5"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of RD6, or 0 when RD6 is missing.
    /// </summary>
    internal class HALF_RD6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("RD6"))
            {
                returnvalue = (double)arguments["RD6"] * 0.5;
            }
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns half of VD, with VD defaulting to 10, so a missing VD yields 5.
    /// </summary>
    public class HALF_VD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double VDvalue = 10;
            if (arguments.Contains("VD"))
            {
                VDvalue = (double)arguments["VD"];
            }
            return 0.5 * VDvalue;
        }
    }

    /// <summary>
    /// When LE2 and EF010757 are both present, the result is their difference, and any explicit
    /// HBLM is ignored. HBLM is read only when one of the pair is missing, and the result is 0 if
    /// HBLM is missing too. For example, LE2 = 120 and EF010757 = 45 give 75.
    /// </summary>
    internal class HBLM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            double tmpvalue1 = 0;
            double tmpvalue2 = 0;
            // Both names are required together. LE2 alone, or EF010757 alone, falls through to the
            // HBLM lookup.
            if (arguments.Contains("LE2") && arguments.Contains("EF010757"))
            {
                tmpvalue1 = (double)arguments["LE2"];
                tmpvalue2 = (double)arguments["EF010757"];
                tmpvalue = tmpvalue1 - tmpvalue2;
            }
            else if (arguments.Contains("HBLM"))
                tmpvalue = (double)arguments["HBLM"];
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns HMBH minus L3, with defaults 100 and 25, so an empty collection gives 75. The L3
    /// default matches the one used by the L3 formula.
    /// </summary>
    public class HMBH_MIN_L3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double L3value = 25;
            if (arguments.Contains("L3"))
                L3value = (double)arguments["L3"];
            double HMBHvalue = 100;
            if (arguments.Contains("HMBH"))
                HMBHvalue = (double)arguments["HMBH"];
            return HMBHvalue - L3value;
        }
    }

    /// <summary>
    /// Returns H as given, or 100 when H is missing.
    /// </summary>
    public class H_DEF100 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 100;
            if (arguments.Contains("H"))
            {
                tmpvalue = (double)arguments["H"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Adds XBO to the height H, reduced by half of DU1, divided by the tangent of HK taken in
    /// degrees. For example, H = 40, DU1 = 20, HK = 45 and XBO = 5 give help = 30, tan ≈ 1, and a
    /// result of about 35.
    /// </summary>
    public class H_DIV_TAN_HK_PLUS_XBO : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double hvalue = 0;
            if (arguments.Contains("H"))
            {
                hvalue = (double)arguments["H"];
            }
            double DU1value = 0;
            if (arguments.Contains("DU1"))
            {
                DU1value = (double)arguments["DU1"];
            }
            // The default angle is 90 degrees in radians. In double arithmetic, Math.Tan of this
            // value is a very large finite number rather than zero, so the added term comes out
            // close to 0 and the result is about XBO.
            double HKvalue = 90 * Math.PI / 180;
            if (arguments.Contains("HK"))
            {
                double HK = (double)arguments["HK"];
                // HK is converted from degrees to radians here. A missing HK keeps the 90-degree
                // default set above.
                HKvalue = Math.PI * (HK / 180);
            }
            double XBO = 0;
            if (arguments.Contains("XBO"))
            {
                XBO = (double)arguments["XBO"];
            }
            // Math.Max clamps the reduced height at 0. For example, H = 10 and DU1 = 30 give help
            // = 0 and a result equal to XBO. The sign of the added term then follows only the sign
            // of the tangent.
            double help = Math.Max(hvalue - 0.5 * DU1value, 0);
            double returnvalue = XBO;
            // An exact zero tangent, as with HK = 0, skips the division and returns XBO alone.
            if(Math.Tan(HKvalue) != 0)
                returnvalue += help / Math.Tan(HKvalue);
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns H plus SL1, each defaulting to 0. SL1 here uses the same default as the SL1 formula.
    /// </summary>
    public class H_PLUS_SL1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double hvalue = 0;
            if (arguments.Contains("H"))
            {
                hvalue = (double)arguments["H"];
            }
            double SL1value = 0;
            if (arguments.Contains("SL1"))
            {
                SL1value = (double)arguments["SL1"];
            }
            return hvalue + SL1value;
        }
    }

    /// <summary>
    /// Returns IM1 when it is present and nonzero. A missing IM1, or an IM1 of zero, falls back to
    /// KLSRH1, and the result is 0 if that is missing too. For example, IM1 = 0 and KLSRH1 = 8 give
    /// 8.
    /// </summary>
    internal class IM1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM1"))
            {
                tmpvalue = (double)arguments["IM1"];
            }
            // An explicit IM1 of 0 is treated the same as a missing one. A zero can be returned
            // only when KLSRH1 is also missing or zero.
            if (tmpvalue == 0)
            {
                if (arguments.Contains("KLSRH1"))
                {
                    tmpvalue = (double)arguments["KLSRH1"];
                }
    	    }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Starts from IM1 (0 if missing) and switches to IM2 only when IM2 is present, D2 is present,
    /// and D2 is strictly greater than D1. For example, D1 = 10, D2 = 12, IM1 = 3 and IM2 = 4 give
    /// 4. Equal diameters keep IM1.
    /// </summary>
    internal class IM1_D1BIG : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM1"))
                tmpvalue = (double)arguments["IM1"];
            if (arguments.Contains("IM2"))
            {
                double tmpvalueD1 = 0;
                // D1 defaults to 0, so with D1 missing any positive D2 selects IM2. With D2
                // missing the comparison never runs and IM1 is kept.
                if (arguments.Contains("D1"))
                {
                    tmpvalueD1 = (double)arguments["D1"];
                }
                double tmpvalueD2 = 0;
                if (arguments.Contains("D2"))
                {
                    tmpvalueD2 = (double)arguments["D2"];
                    if (tmpvalueD2 > tmpvalueD1)
                        tmpvalue = (double)arguments["IM2"];
                }
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Works like IM1 for the second index: it returns a nonzero IM2, otherwise KLSRH2, otherwise
    /// 0.
    /// </summary>
    internal class IM2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM2"))
            {
                tmpvalue = (double)arguments["IM2"];
            }
            if (tmpvalue == 0)
            {
                if (arguments.Contains("KLSRH2"))
                {
                    tmpvalue = (double)arguments["KLSRH2"];
                }
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Mirrors IM1_D1BIG with the roles of IM1 and IM2 swapped. It starts from IM2 and switches to
    /// IM1 when D2 &gt; D1. When IM1, IM2 and D2 are all present, the two formulas return the pair
    /// IM1 and IM2 in order, or swapped when D2 is larger. For example, D1 = 10, D2 = 12, IM1 = 3
    /// and IM2 = 4 give 3 here.
    /// </summary>
    internal class IM2_D2SMALL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM2"))
                tmpvalue = (double)arguments["IM2"];
            if (arguments.Contains("IM1"))
            {
                double tmpvalueD1 = 0;
                if (arguments.Contains("D1"))
                {
                    tmpvalueD1 = (double)arguments["D1"];
                }
                double tmpvalueD2 = 0;
                if (arguments.Contains("D2"))
                {
                    tmpvalueD2 = (double)arguments["D2"];
                    // The comparison is strict, so D2 equal to D1 keeps IM2. The same holds for a
                    // missing D2.
                    if (tmpvalueD2 > tmpvalueD1)
                        tmpvalue = (double)arguments["IM1"];
                }
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns a nonzero IM3, otherwise KLSRH3, otherwise 0.
    /// </summary>
    internal class IM3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM3"))
            {
                tmpvalue = (double)arguments["IM3"];
            }
            if (tmpvalue == 0)
            {
                if (arguments.Contains("KLSRH3"))
                {
                    tmpvalue = (double)arguments["KLSRH3"];
                }
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns a nonzero IM4, otherwise KLSRH4, otherwise 0.
    /// </summary>
    internal class IM4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM4"))
            {
                tmpvalue = (double)arguments["IM4"];
            }
            if (tmpvalue == 0)
            {
                if (arguments.Contains("KLSRH4"))
                {
                    tmpvalue = (double)arguments["KLSRH4"];
                }
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns a nonzero IM5, otherwise KLSRH5, otherwise 0.
    /// </summary>
    internal class IM5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM5"))
            {
                tmpvalue = (double)arguments["IM5"];
            }
            if (tmpvalue == 0)
            {
                if (arguments.Contains("KLSRH5"))
                {
                    tmpvalue = (double)arguments["KLSRH5"];
                }
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns a nonzero IM6, otherwise KLSRH6, otherwise 0.
    /// </summary>
    internal class IM6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("IM6"))
            {
                tmpvalue = (double)arguments["IM6"];
            }
            if (tmpvalue == 0)
            {
                if (arguments.Contains("KLSRH6"))
                {
                    tmpvalue = (double)arguments["KLSRH6"];
                }
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns L3, or 25 when L3 is missing.
    /// </summary>
    public class L3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double L3value = 25;
            if (arguments.Contains("L3"))
                L3value = (double)arguments["L3"];
            return L3value;
        }
    }

    /// <summary>
    /// An explicit L4 wins, even when it is 0. Without L4, the result is 0.48 times HD, and without
    /// either it is 35. For example, HD = 50 gives 24.
    /// </summary>
    public class L4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double L4value = 35;
            if (arguments.Contains("L4"))
                L4value = (double)arguments["L4"];
            else if (arguments.Contains("HD"))
                L4value = 0.48 * (double)arguments["HD"];
            return L4value;
        }
    }

    /// <summary>
    /// A missing L5 yields the default 50 and is not derived. Only an explicit L5 of 0 triggers the
    /// derivation from LE6 and LE7.
    /// </summary>
    public class L5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double L5value = 50;
            if (arguments.Contains("L5"))
                L5value = (double)arguments["L5"];
            if (L5value == 0)
            {
                double LE6 = 0;
                double LE7 = 0;
                if (arguments.Contains("LE6"))
                    LE6 = (double) arguments["LE6"];
                if (arguments.Contains("LE7"))
                    LE7 = (double)arguments["LE7"];
                // A zero or missing LE7 doubles LE6: LE6 = 20 gives 40. Otherwise the two are
                // summed: LE6 = 20 and LE7 = 30 give 50. With both missing the result is 0.
                if (LE7 == 0)
                {
                    L5value = 2 * LE6;
                }
                else
                {
                    L5value = LE6 + LE7;
                }
            }
            return L5value;
        }
    }

    /// <summary>
    /// Precedence runs EF010756 first, then an explicit LP1, then L together with HBLM, and 0 when
    /// none apply. AFSCH (default 5) is subtracted in the two derived branches but not from an
    /// explicit LP1. For example, EF010756 = 60 with no AFSCH gives 30 - 5 = 25, and L = 100 with
    /// HBLM = 40 gives 60 / 3 - 5 = 15.
    /// </summary>
    internal class LP1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            // AFSCH is read before the branches, so it affects every derived result here.
            double AFSCHvalue = 5;
            if (arguments.Contains("AFSCH"))
                AFSCHvalue = (double)arguments["AFSCH"];
            if (arguments.Contains("EF010756"))
            {
                double tmpvalue1 = 0;
                tmpvalue1 = (double)arguments["EF010756"];
                tmpvalue = tmpvalue1 / 2 - AFSCHvalue;
            }

            else if (arguments.Contains("LP1"))
                tmpvalue = (double)arguments["LP1"];
            else if (arguments.Contains("L") && arguments.Contains("HBLM"))
            {
                double tmpvalue1 = 0;
                double tmpvalue2 = 0;
                tmpvalue1 = (double)arguments["L"];
                tmpvalue2 = (double)arguments["HBLM"];
                tmpvalue = (tmpvalue1 - tmpvalue2) / 3 - AFSCHvalue;
            }
            return tmpvalue;
            
        }
    }

    /// <summary>
    /// Uses the same precedence as LP1 but subtracts no AFSCH. In both derived branches LP1
    /// therefore equals this result minus AFSCH. For example, EF010756 = 60 gives 30, and L = 100
    /// with HBLM = 40 gives 20.
    /// </summary>
    internal class LP2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("EF010756"))
            {
                double tmpvalue1 = 0;
                tmpvalue1 = (double)arguments["EF010756"];
                tmpvalue = tmpvalue1 / 2;
            }

            else if (arguments.Contains("LP2"))
                tmpvalue = (double)arguments["LP2"];
            else if (arguments.Contains("L") && arguments.Contains("HBLM"))
            {
                double tmpvalue1 = 0;
                double tmpvalue2 = 0;
                tmpvalue1 = (double)arguments["L"];
                tmpvalue2 = (double)arguments["HBLM"];
                tmpvalue = (tmpvalue1 - tmpvalue2) / 3;
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Unlike LP1 and LP2, an explicit LP3 of 0 does not stop the chain. Each later derivation runs
    /// only while the result is still exactly 0, so a derivation that itself yields 0 lets the next
    /// one overwrite it. The result is 0 when no source applies.
    /// </summary>
    internal class LP3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("LP3"))
            {
                tmpvalue = (double)arguments["LP3"];
            }
            // The first derivation needs both EF010756 and EF010757. For example, EF010757 = 50,
            // EF010756 = 40 and no AFSCH give 50 - 20 - 5 = 25.
            if (tmpvalue.Equals(0.0) && arguments.Contains("EF010757") && arguments.Contains("EF010756"))
            {
                // AFSCH defaults to 5 here and in the last branch, which read it separately.
                double AFSCHvalue = 5;
                double tmpvalue1 = 0;
                double tmpvalue2 = 0;
                tmpvalue2 = (double)arguments["EF010756"];
                tmpvalue1 = (double)arguments["EF010757"];
                if (arguments.Contains("AFSCH"))
                    AFSCHvalue = (double)arguments["AFSCH"];
                tmpvalue = tmpvalue1 - tmpvalue2 / 2 - AFSCHvalue;
            }
            // The second derivation runs only if the first was skipped or produced exactly 0, and
            // it needs both LE1 and LE4.
            if (tmpvalue.Equals(0.0) && arguments.Contains("LE1") && arguments.Contains("LE4"))
            {
                double tmpvalue1 = 0;
                double tmpvalue2 = 0;
                double d = 0;
                tmpvalue1 = (double)arguments["LE1"];
                tmpvalue2 = (double)arguments["LE4"];
                // The margin d is a fifth of the gap when the gap is under 50, and a flat 10
                // otherwise. Example: LE4 = 30 and LE1 = 40 give a gap of 10, so d = 2 and the
                // result is 8.
                if (tmpvalue2 - tmpvalue1 / 2 < 50)
                {
                    d = (tmpvalue2 - tmpvalue1 / 2) / 5;
                }
                else
                {
                    d = 10;
                }
                // For a larger gap, LE4 = 100 and LE1 = 60 give a gap of 70, so d = 10 and the
                // result is 60.
                tmpvalue = tmpvalue2 - tmpvalue1 / 2 - d;
            }
            // The last fallback matches LP1's third branch. For example, L = 100, HBLM = 40 and no
            // AFSCH give 15.
            if (tmpvalue.Equals(0.0) && arguments.Contains("L") && arguments.Contains("HBLM"))
            {
                double tmpvalue1 = 0;
                double tmpvalue2 = 0;
                double AFSCHvalue = 5;
                if (arguments.Contains("AFSCH"))
                    AFSCHvalue = (double)arguments["AFSCH"];
                tmpvalue1 = (double)arguments["L"];
                tmpvalue2 = (double)arguments["HBLM"];
                tmpvalue = (tmpvalue1 - tmpvalue2) / 3 - AFSCHvalue;
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns an explicit nonzero LP4, otherwise the midpoint of LE4 and LE2, otherwise EF010745
    /// plus half of EF010729. Each step runs only while the result is still exactly 0, and the
    /// result is 0 when nothing applies.
    /// </summary>
    internal class LP4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("LP4"))
            {
                tmpvalue = (double)arguments["LP4"];
            }
            if (tmpvalue.Equals(0.0) && arguments.Contains("LE2") && arguments.Contains("LE4"))
            {
                double tmpvalue1 = 0;
                double tmpvalue2 = 0;
                tmpvalue1 = (double)arguments["LE2"];
                tmpvalue2 = (double)arguments["LE4"];
                // LE4 plus half the difference is the average of LE2 and LE4. For example, LE2 =
                // 80 and LE4 = 40 give 60.
                tmpvalue = tmpvalue2 + (tmpvalue1 - tmpvalue2) / 2;
            }
            if (tmpvalue.Equals(0.0) && arguments.Contains("EF010745") && arguments.Contains("EF010729"))
            {
                double tmpvalue1 = 0;
                double tmpvalue2 = 0;
                tmpvalue1 = (double)arguments["EF010745"];
                tmpvalue2 = (double)arguments["EF010729"];
                // For example, EF010745 = 10 and EF010729 = 30 give 25. Only EF010729 is halved.
                tmpvalue = tmpvalue1 + tmpvalue2 / 2;
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns LS1, or 13 when LS1 is missing.
    /// </summary>
    internal class LS1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 13;
            if (arguments.Contains("LS1"))
            {
                tmpvalue = (double)arguments["LS1"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns LS2, or 13 when LS2 is missing.
    /// </summary>
    internal class LS2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 13;
            if (arguments.Contains("LS2"))
            {
                tmpvalue = (double)arguments["LS2"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns LS3, or 13 when LS3 is missing.
    /// </summary>
    internal class LS3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 13;
            if (arguments.Contains("LS3"))
            {
                tmpvalue = (double)arguments["LS3"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns LS4, or 13 when LS4 is missing.
    /// </summary>
    internal class LS4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 13;
            if (arguments.Contains("LS4"))
            {
                tmpvalue = (double)arguments["LS4"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns LS5, or 13 when LS5 is missing.
    /// </summary>
    internal class LS5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 13;
            if (arguments.Contains("LS5"))
            {
                tmpvalue = (double)arguments["LS5"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns LS6, or 13 when LS6 is missing.
    /// </summary>
    internal class LS6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 13;
            if (arguments.Contains("LS6"))
            {
                tmpvalue = (double)arguments["LS6"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns the negative of half of HOHAR, with HOHAR defaulting to 50, giving -25.
    /// </summary>
    internal class MIN_HALF_HOHAR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double hoharvalue = 50;
            if (arguments.Contains("HOHAR"))
            {
                hoharvalue = (double)arguments["HOHAR"];
            }
            return -0.5 * hoharvalue;
        }
    }

    /// <summary>
    /// Returns the negative of half of RAD_L, with RAD_L defaulting to 500, giving -250.
    /// </summary>
    public class MIN_HALF_RAD_L : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            return -0.5 * tmpvalue;
        }
    }

    /// <summary>
    /// Computes the negative of half of RAD_L plus half of DU4, with defaults 500 and 26. An empty
    /// collection gives -250 + 13 = -237.
    /// </summary>
    public class MIN_HALF_RAD_L_PLUS_IM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            double DU4value = 26;
            if (arguments.Contains("DU4"))
                DU4value = (double)arguments["DU4"];
            return -0.5 * tmpvalue + 0.5 * DU4value;
        }
    }

    /// <summary>
    /// Computes the negative of half of RAD_L plus ZTR, with defaults 500 and 50. An empty
    /// collection gives -200.
    /// </summary>
    public class MIN_HALF_RAD_L_PLUS_ZTR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            double ZTRvalue = 50;
            if (arguments.Contains("ZTR"))
                ZTRvalue = (double)arguments["ZTR"];
            return -0.5 * tmpvalue + ZTRvalue;
        }
    }

    /// <summary>
    /// Computes the negative of half of RAD_L plus ZTR and HOHAR, with defaults 500, 50 and 50. An
    /// empty collection gives -250 + 50 + 50 = -150.
    /// </summary>
    public class MIN_HALF_RAD_L_PLUS_ZTR_PLUS_HOHAR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            double ZTRvalue = 50;
            if (arguments.Contains("ZTR"))
                ZTRvalue = (double)arguments["ZTR"];
            double HOHARvalue = 50;
            if (arguments.Contains("HOHAR"))
                HOHARvalue = (double)arguments["HOHAR"];
            return -0.5 * tmpvalue + ZTRvalue + HOHARvalue;
        }
    }

    /// <summary>
    /// Returns OSZ, or 0 when OSZ is missing.
    /// </summary>
    internal class OSZ : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0;
            if (arguments.Contains("OSZ"))
                returnvalue = (double)arguments["OSZ"];
            return returnvalue;
        }
    }

    /// <summary>
    /// Returns RAD_H minus a fixed 50, with RAD_H defaulting to 500, so a missing RAD_H yields 450.
    /// </summary>
    public class RAD_H_MIN_50 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_H"))
                tmpvalue = (double)arguments["RAD_H"];
            return tmpvalue - 50;
        }
    }

    /// <summary>
    /// Returns RAD_L, or 500 when RAD_L is missing. This is the same default used by every
    /// RAD_L-based formula here.
    /// </summary>
    public class RAD_L : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 500;
            if (arguments.Contains("RAD_L"))
                tmpvalue = (double)arguments["RAD_L"];
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns SL1, or 0 when SL1 is missing.
    /// </summary>
    internal class SL1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("SL1"))
            {
                tmpvalue = (double)arguments["SL1"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns SL2, or 0 when SL2 is missing.
    /// </summary>
    internal class SL2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("SL2"))
            {
                tmpvalue = (double)arguments["SL2"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns SL3, or 0 when SL3 is missing.
    /// </summary>
    internal class SL3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("SL3"))
            {
                tmpvalue = (double)arguments["SL3"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns SL4, or 0 when SL4 is missing.
    /// </summary>
    internal class SL4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("SL4"))
            {
                tmpvalue = (double)arguments["SL4"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns SL5, or 0 when SL5 is missing.
    /// </summary>
    internal class SL5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("SL5"))
            {
                tmpvalue = (double)arguments["SL5"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Returns SL6, or 0 when SL6 is missing.
    /// </summary>
    internal class SL6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double tmpvalue = 0;
            if (arguments.Contains("SL6"))
            {
                tmpvalue = (double)arguments["SL6"];
            }
            return tmpvalue;
        }
    }

    /// <summary>
    /// Subtracts the value named IL2 from T2, with defaults 70 and 90. An empty collection gives 90
    /// - 70 = 20.
    /// </summary>
    internal class T2_MIN_IL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double T2value = 90;
            double ILvalue = 70;
            if (arguments.Contains("T2"))
            {
                T2value = (double)arguments["T2"];
            }
            if (arguments.Contains("IL2"))
            {
                ILvalue = (double)arguments["IL2"];
            }
            return T2value - ILvalue;

        }
    }


    /// <summary>
    /// Adding the absolute value of half of VKHOHH and then subtracting the signed half means the
    /// result is VKAA when VKHOHH ≥ 0, and VKAA plus |VKHOHH| when VKHOHH is negative. For example,
    /// VKAA = 10 gives 10 for VKHOHH = 6 and 16 for VKHOHH = -6.
    /// </summary>
    internal class CVKAA_MIN_HALF_VKHOHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {

            double VKAA = 0;
            double VKHOHH = 0;
            if (arguments.Contains("VKAA"))
            {
                VKAA = (double)arguments["VKAA"];
            }
            if (arguments.Contains("VKHOHH"))
            {
                VKHOHH = (double)arguments["VKHOHH"];
            }
            // The absolute value keeps the base at or above VKAA whatever the sign of VKHOHH.
            double help = VKAA + Math.Abs(0.5 * VKHOHH);
            return help - 0.5 * VKHOHH;

        }
    }

    /// <summary>
    /// Returns VKAA plus VKHOHH when VKHOHH ≥ 0, and VKAA alone when VKHOHH is negative. For
    /// example, VKAA = 10 gives 16 for VKHOHH = 6 and 10 for VKHOHH = -6. This result minus the
    /// CVKAA_MIN_HALF_VKHOHH result is always exactly VKHOHH.
    /// </summary>
    internal class CVKAA_PLUS_HALF_VKHOHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {

            double VKAA = 0;
            double VKHOHH = 0;
            if (arguments.Contains("VKAA"))
            {
                VKAA = (double)arguments["VKAA"];
            }
            if (arguments.Contains("VKHOHH"))
            {
                VKHOHH = (double)arguments["VKHOHH"];
            }
            double help = VKAA + Math.Abs(0.5 * VKHOHH);
            return help + 0.5 * VKHOHH;

        }
    }

    /// <summary>
    /// Returns B1, or 0 when B1 is missing.
    /// </summary>
    internal class B1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1value = 0;
            if (arguments.Contains("B1"))
            {
                B1value = (double)arguments["B1"];
            }
            return B1value;

        }
    }

    /// <summary>
    /// Returns B1 minus B2, each defaulting to 0, so a missing B2 yields B1 unchanged.
    /// </summary>
    internal class B1_MIN_B2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1value = 0;
            if (arguments.Contains("B1"))
            {
                B1value = (double)arguments["B1"];
            }
            double B2value = 0;
            if (arguments.Contains("B2"))
            {
                B2value = (double)arguments["B2"];
            }
            return B1value - B2value;

        }
    }

    /// <summary>
    /// Returns B2, or 0 when B2 is missing.
    /// </summary>
    internal class B2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B2value = 0;
            if (arguments.Contains("B2"))
            {
                B2value = (double)arguments["B2"];
            }
            return B2value;

        }
    }

    /// <summary>
    /// Returns B2 plus LAF, each defaulting to 0.
    /// </summary>
    internal class B2PLUSLAF : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B2value = 0;
            if (arguments.Contains("B2"))
            {
                B2value = (double)arguments["B2"];
            }
            double LAFvalue = 0;
            if (arguments.Contains("LAF"))
            {
                LAFvalue = (double)arguments["LAF"];
            }
            return B2value + LAFvalue;

        }
    }

    /// <summary>
    /// Adds LAF divided by the square root of 3 to B2. For example, B2 = 10 and LAF = 3 give about
    /// 10 + 1.732 = 11.732.
    /// </summary>
    internal class B2PLUSLAFDIVSQRT3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B2value = 0;
            if (arguments.Contains("B2"))
            {
                B2value = (double)arguments["B2"];
            }
            double LAFvalue = 0;
            if (arguments.Contains("LAF"))
            {
                LAFvalue = (double)arguments["LAF"];
            }
            return B2value + LAFvalue / System.Math.Sqrt(3);

        }
    }

    /// <summary>
    /// Divides B2 by the sine of HK taken in degrees. For example, HK = 30 doubles B2 and HK = 90
    /// leaves it unchanged.
    /// </summary>
    internal class B2_DIV_SIN_HK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {

            double B2 = 0;
            double HK = 0;

            if (arguments.Contains("B2"))
            {
                B2 = (double)arguments["B2"];
            }
            if (arguments.Contains("HK"))
            {
                HK = (double)arguments["HK"];
            }
            // HK is converted from degrees to radians here. A missing HK stays 0, whose sine is
            // exactly 0.
            double help = Math.Sin(HK * Math.PI / 180);
            double returnvalue = B2;
            // A zero sine, as with HK = 0 or missing, skips the division and returns B2 as is.
            if (help != 0)
                returnvalue /= help;
            
            return returnvalue;

        }
    }

    /// <summary>
    /// Returns B3, or 0 when B3 is missing.
    /// </summary>
    internal class B3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B3value = 0;
            if (arguments.Contains("B3"))
            {
                B3value = (double)arguments["B3"];
            }
            return B3value;
        }
    }

    /// <summary>
    /// Precedence is an explicit BDH, then H as given, then half of H1, then 0. An explicit BDH of
    /// 0 is returned without falling back. For example, no BDH or H with H1 = 40 gives 20.
    /// </summary>
    internal class BDH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDHvalue = 0;
            if (arguments.Contains("BDH"))
            {
                BDHvalue = (double)arguments["BDH"];
            }
            else
            {
                if (arguments.Contains("H"))
                {
                    BDHvalue = (double)arguments["H"];
                }
                else if (arguments.Contains("H1"))
                {
                    BDHvalue = (double)arguments["H1"] * 0.5;
                }
            }

            return BDHvalue;

        }
    }

    /// <summary>
    /// An explicit nonzero BDX is returned. A zero or missing BDX is derived as ZM1 minus the
    /// magnitude of half of D1 divided by the tangent of the HKX angle, which defaults to 60
    /// degrees.
    /// </summary>
    internal class BDX : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDXvalue = 0;
            if (arguments.Contains("BDX"))
            {
                BDXvalue = (double)arguments["BDX"];
            }
            if (BDXvalue.Equals(0.0))
            {
                double ZM1 = 0;
                if (arguments.Contains("ZM1"))
                    ZM1 = (double)arguments["ZM1"];
                double D1 = 0;
                if (arguments.Contains("D1"))
                    D1 = (double) arguments["D1"];
                // HKX is negated and converted to radians. Because only the absolute value of the
                // quotient is used, the sign flip does not change the result. For example, ZM1 =
                // 30, D1 = 20 and the default angle give 10 / tan(-60°) ≈ -5.77, so the result is
                // about 30 - 5.77 = 24.23.
                double HKX = -60 * Math.PI / 180;
                if (arguments.Contains("HKX"))
                    HKX = -1 * (double) arguments["HKX"] *  Math.PI / 180;
                double help = Math.Tan(HKX);
                double BDHX = 0;
                // HKX = 0 makes the tangent exactly 0, so BDHX stays 0 and the result is ZM1.
                if (help != 0)
                    BDHX = 0.5 * D1 / help;
                BDXvalue = ZM1 - Math.Abs(BDHX);
            }
            return BDXvalue;
        }
    }
}
