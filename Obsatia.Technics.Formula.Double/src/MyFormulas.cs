/*
 * Computes named double values from an ArgumentCollection for callers that use them through
 * IDoubleFormula, one small stateless class per formula. Each Evaluate checks Contains before
 * reading a key by the indexer, so a missing key never reaches the cast and falls back to a
 * per-class default, mostly 0 but sometimes a fixed number such as 90, 100, 50, 65 or 13. The
 * classes keep no fields, so results depend only on the arguments of that call and calls may come
 * in any order. Most formulas are pass-throughs, halves, negations, sums or differences. Others
 * turn an angle in degrees into radians for trigonometry, choose between values by a threshold or
 * a zero check, or build on another formula's result, as COS_HK_T does with B2_HK_TBIMIN.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Returns BHV minus IL1 minus half of H1, and each missing input counts as 0. For example, BHV
    /// 200, IL1 30 and H1 40 give 200 − 30 − 20 = 150.
    /// </summary>
    internal class BHV_MIN_IL_HALF_H : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double BHV  = 0,
                   IL1  = 0,
                   H1 = 0;
            if (arguments.Contains("BHV"))
                BHV = (double)arguments["BHV"];
            if (arguments.Contains("IL1"))
                IL1 = (double)arguments["IL1"];
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            return BHV - IL1 - 0.5 * H1;
        }
    }
    internal class COS_DHK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // HK defaults to 180 degrees. Then Dhk is 0 and the result is 1, so a missing HK gives
            // +1 here while MINCOS_HK gives −1.
            double hk = 180;
            if (arguments.Contains("HK"))
                hk = (double)arguments["HK"];
            // The expression reduces to π minus the angle in radians, so the result equals
            // −cos(HK). For HK 60, Dhk is 120° and the result is −0.5, the same value MINCOS_HK
            // gives.
            double Dhk = (Math.PI / 2) -
                         ((hk * Math.PI / 180) - (Math.PI / 2));
            return Math.Cos(Dhk);
        }
    }
    internal class COS_HK_T : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // A new B2_HK_TBIMIN is created on every call and gets the same arguments, so its
            // result follows the same argument defaults that it applies.
            B2_HK_TBIMIN b2_HK_TBIMIN = new B2_HK_TBIMIN();
            double zm2 = b2_HK_TBIMIN.Evaluate(arguments);
            // A missing HK stays 0 degrees, so the cosine is 1 and zm2 is returned unchanged.
            double hk = 0;
            if (arguments.Contains("HK"))
                hk = (double)arguments["HK"];
            return Evaluate(zm2, hk);
        }
        /// <summary>
        /// Scales ZM2 by the cosine of HK, which is converted from degrees to radians first. For
        /// ZM2 100 and HK 60 the result is 100 × 0.5 = 50.
        /// </summary>
        private double Evaluate(double ZM2, double HK) {
            double hk = HK * Math.PI / 180;
            return Math.Cos(hk) * ZM2;
        }
    }
    internal class CTAZS_ZM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // With every input missing the defaults give 90 − 70 + 100 + 1 = 121.
            double T2 = 90,
                   WD = 1,
                   IL2 = 70,
                   BISTR = 100;
            if (arguments.Contains("T2"))
                T2 = (double)arguments["T2"];
            if (arguments.Contains("WD"))
                WD = (double)arguments["WD"];
            if (arguments.Contains("IL2"))
                IL2 = (double)arguments["IL2"];
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];
            // WD is always added here, while CTZS_ZM adds it only when IL1 is positive.
            return T2 - IL2 + BISTR + WD;
        }
    }
    internal class CTLJ_ZM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // B1 defaults to 0, so only the half-B1 term and the tangent's x vanish when it is
            // missing.
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            // HK defaults to 90, which selects the straight formula when HK is missing.
            double T1 = 90,
                   WD = 1,
                   IL1 = 0,
                   BISTR = 100,
                   HK = 90;
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            if (arguments.Contains("WD"))
                WD = (double)arguments["WD"];
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];
            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            if (arguments.Contains("IL1"))
                IL1 = (double)arguments["IL1"];
            // The WD allowance counts only when IL1 is above 0. With all defaults B1 and IL1 are
            // 0, so the result is 90 − 0 + 100 + 0 + 0 = 190.
            double formulaValue = T1 - IL1 + BISTR + 0.5 * B1 + (IL1 > 0 ? WD : 0);
            // The double is compared for exact equality with 90 and 270, so an angle such as
            // 90.0000001 takes the tangent branch. At exactly 90 the tangent branch would give the
            // same value, because tan(45°) is 1.
            if (HK != 90 && HK != 270)
            {
                // Half the angle in radians. For HK 120 this is 60°, and its tangent is about
                // 1.732.
                double hk = 0.5 * (HK * Math.PI / 180);
                double x = 0.5 * B1 + (IL1 > 0 ? WD : 0);
                // The tangent replaces the plain sum BISTR + x. For example, T1 90, IL1 10, B1
                // 200, WD 1, BISTR 100 and HK 120 give x = 101 and a result of 80 + 1.732 × 201 ≈
                // 428.1.
                formulaValue = T1 - IL1 + (Math.Tan(hk) * (x + BISTR));
            }
            return formulaValue;
        }
    }
    internal class CTSTS_ZM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            // The defaults differ per input: T1 90, IL1 70 and BISTR 100, so with H1 missing the
            // result is 90 − 70 + 100 = 120.
            double T1 = 90,
                   WD = 1,
                   IL1 = 70,
                   BISTR = 100;
            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            if (arguments.Contains("WD"))
                WD = (double)arguments["WD"];
            if (arguments.Contains("IL1"))
                IL1 = (double)arguments["IL1"];
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];
            // Half of H1 is added with no WD term. Compare CTZS_ZM, which adds WD when IL1 is
            // positive.
            return T1 - IL1 + BISTR + (0.5 * H1);
        }
    }
    internal class D : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Returns D as given, or 0 when the key is absent.
            double D = 0;

            if (arguments.Contains("D")) {
                D = (double)arguments["D"];
            }
            return D;
        }
    }
    internal class D2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of D2, with 0 when the key is absent.
            double D2 = 0;

            if (arguments.Contains("D2")) {
                D2 = (double)arguments["D2"];
            }
            return D2;
        }
    }
    internal class D2_SMALL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Yields the smaller of D2 and D1, and D1 is considered only when present. D2 50 and
            // D1 30 give 30.
            double D2 = 0;

            if (arguments.Contains("D2"))
            {
                D2 = (double)arguments["D2"];
            }
            // A missing D2 stays 0, so a positive D1 cannot replace it. D1 30 alone gives 0.
            if (arguments.Contains("D1"))
            {
                double D1 = (double)arguments["D1"];
                if (D1 < D2) D2 = D1;
            }
            return D2;
        }
    }
    internal class D3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of D3 with 0 as the default.
            double D3 = 0;

            if (arguments.Contains("D3")) {
                D3 = (double)arguments["D3"];
            }
            return D3;
        }
    }
    internal class D4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of D4 with 0 as the default.
            double D4 = 0;

            if (arguments.Contains("D4"))
                D4 = (double)arguments["D4"];
            return D4;
        }
    }
    internal class DOUBLE_HD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // HD defaults to 15, so a missing HD yields 30.
            double HD = 15;
            if (arguments.Contains("HD"))
                HD = (double)arguments["HD"];
            return HD * 2d;
        }
    }
    internal class DU1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // DU1 is taken from the DU1 key if present, even when it is 0. Otherwise it is 1.2
            // times D1, and otherwise it is 0.
            double DU1 = 0d;
            if (arguments.Contains("DU1"))
                DU1 = (double)arguments["DU1"];
            else if (arguments.Contains("D1"))
            {
                DU1 = (double)arguments["D1"] * 1.2;
            }
            double DOVR = 0d;
            if (arguments.Contains("DOVR"))
                DOVR = (double)arguments["DOVR"];
            // A positive DOVR overrides everything else. A zero or negative DOVR falls through to
            // the computed value.
            if (DOVR > 0d)
                return DOVR;
            else
            {
                double AD = 0d;
                if (arguments.Contains("AD"))
                    AD = (double)arguments["AD"];
                // Adds AD on both sides. For example, D1 50 without DU1 and AD 5 gives 60 + 10 =
                // 70.
                return DU1 + AD * 2d;
            }
        }
    }
    /// <summary>
    /// Same rules as DU1, with the result scaled by 0.7 in both branches.
    /// </summary>
    internal class DU1x07 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double DU1 = 0d;
            if (arguments.Contains("DU1"))
            {
                DU1 = (double)arguments["DU1"];
            }
            else if (arguments.Contains("D1"))
            {
                DU1 = (double)arguments["D1"] * 1.2;
            }
            double DOVR = 0d;
            if (arguments.Contains("DOVR"))
                DOVR = (double)arguments["DOVR"];
            // The override is scaled too, so DOVR 100 gives 70.
            if (DOVR > 0d)
                return DOVR * 0.7;
            else
            {
                double AD = 0d;
                if (arguments.Contains("AD"))
                    AD = (double)arguments["AD"];
                // D1 50 and AD 5 give (60 + 10) × 0.7 = 49.
                return (DU1 + 2d * AD) * 0.7;
            }
        }
    }
    internal class HALF_BXW : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Without BXW the result stays 0. Otherwise it is half of BXW, so 300 gives 150.
            double result = 0;
            if (arguments.Contains("BXW"))
            {
                double BXW = 0;
                BXW = (double)arguments["BXW"];
                result = 0.5 * BXW;
            }
            return result;
        }
    }
    internal class HALF_CHOH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Half of CHOH, or 0 when CHOH is absent.
            double result = 0;
            if (arguments.Contains("CHOH"))
            {
                double CHOH = 0;
                CHOH = (double)arguments["CHOH"];
                result = 0.5 * CHOH;

            }
            return result;
        }
    }
    internal class HALF_D : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {

            double D = 0;

            if (arguments.Contains("D"))
                D = (double)arguments["D"];
            // A missing D and an explicit 0 are both replaced by 10, so either yields 5.
            // MIN_HALF_D has no such fallback.
            if (D == 0)
            {
                D = 10;
            }
            return D / 2;
        }
    }
    internal class HALF_HD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // HD defaults to 50, so a missing HD gives 25. An explicit 0 is kept and yields 0,
            // unlike HALF_D.
            double HD = 50;
            if (arguments.Contains("HD"))
            {
                HD = (double)arguments["HD"];
            }

                return HD / 2;
        }
    }
    internal class HALF_VKHOHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Half of VKHOHH, or 0 when the key is absent.
            double VKHOHH = 0;
            if (arguments.Contains("VKHOHH"))
                VKHOHH = (double)arguments["VKHOHH"];
            return 0.5 * VKHOHH;
        }
    }
    internal class HALF_VKHOHV : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Half of VKHOHV, or 0 when the key is absent.
            double VKHOHV = 0;
            if (arguments.Contains("VKHOHV"))
                VKHOHV = (double)arguments["VKHOHV"];
            return 0.5 * VKHOHV;
        }
    }
    internal class HALF_S2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Half of S2, or 0 when absent.
            double S2 = 0;

            if (arguments.Contains("S2"))
            {
                S2 = (double)arguments["S2"];

            }
            return 0.5 * S2;
        }
    }

    /// <summary>
    /// Declared public, unlike most formulas here, and returns H or 0.
    /// </summary>
    public class H : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double H = 0;

            if (arguments.Contains("H")) {
                H = (double)arguments["H"];
            }
            return H;
        }
    }
    internal class HALFB1MINHALFH2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H2 = 0;
            double B1 = 0;
            if (arguments.Contains("H2"))
                H2 = (double)arguments["H2"];
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            // The result can be negative. B1 100 and H2 140 give 0.5 × (100 − 140) = −20.
            return 0.5 * (B1-H2);
        }
    }
    internal class CTVWT_ZM13 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double L = 0 , 
                   IL1 = 0 , 
                   T1 = 0 , 
                   B2 = 0 , 
                   WD = 0; 
            if (arguments.Contains("L"))
                L = (double)arguments["L"];
            if (arguments.Contains("IL1"))
                IL1 = (double)arguments["IL1"];
            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            if (arguments.Contains("B2"))
                B2 = (double)arguments["B2"];
            if (arguments.Contains("WD"))
                WD = (double)arguments["WD"];
            // x is a 0/1 switch, so the two WD widths are added only when IL1 is positive.
            int x = 0;
            if (IL1 > 0)
                x = 1;
            // aX is B2 plus two WD and two T1. Its half competes with bX.
            double aX = B2 + (2 * WD * x) + (2 * T1);
            double bX = 0.5 * L - IL1;
            // Takes the larger of the two half-widths. For example, L 1000, IL1 50, T1 10, B2 300
            // and WD 2 give aX 324 and bX 450, so the result is max(450, 162) = 450.
            return Math.Max(bX, aX * 0.5);
        }
    }
    internal class CTZS_ZM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            // Same defaults as CTSTS_ZM: T1 90, WD 1, IL1 70, BISTR 100.
            double T1 = 90,
                   WD = 1,
                   IL1 = 70,
                   BISTR = 100;
            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            if (arguments.Contains("WD"))
                WD = (double)arguments["WD"];
            if (arguments.Contains("IL1"))
                IL1 = (double)arguments["IL1"];
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];
            // WD is counted only when IL1 is positive. With all defaults the result is 90 − 70 +
            // 100 + 0 + 1 = 121, and an explicit IL1 of 0 gives 90 + 100 = 190.
            double WDX = IL1 > 0 ? WD : 0;
            return T1 - IL1 + BISTR + 0.5 * H1 + WDX;
        }
    }
    internal class D1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of D1, or 0 when absent.
            double D1 = 0;

            if (arguments.Contains("D1")) {
                D1 = (double)arguments["D1"];
            }
            return D1;
        }
    }
    internal class D1_BIG : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double D1 = 0;

            if (arguments.Contains("D1")) {
                D1 = (double)arguments["D1"];
            }
            // D2 replaces D1 only when D2 is present and larger. D1 40 and D2 60 give 60, and a
            // missing D1 counts as 0.
            double D2 = 0;
            if (arguments.Contains("D2")) {
                D2 = (double)arguments["D2"];
                if (D2 > D1) D1 = D2;
            }
            return D1;
        }
    }
    internal class DFL2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of DFL2 with 0 as the default.
            double DFL2 = 0;
            if (arguments.Contains("DFL2"))
                DFL2 = (double)arguments["DFL2"];
            return DFL2;
        }
    }
    internal class G : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of G with 0 as the default.
            double G = 0;

            if (arguments.Contains("G")) {
                G = (double)arguments["G"];
            }
            return G;
        }
    }
    internal class H2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of H2 with 0 as the default.
            double H2 = 0;
            if (arguments.Contains("H2"))
                H2 = (double)arguments["H2"];
            return H2;
        }
    }
    internal class HALF_HOH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Half of HOH, and 0 when absent.
            double HOH = 0;
            if (arguments.Contains("HOH")) {
                HOH = (double)arguments["HOH"];
            }
            return 0.5 * HOH;
        }
    }
    internal class HALF_PBB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Half of PBB, and 0 when absent.
            double PBB = 0;
            if (arguments.Contains("PBB")) {
                PBB = (double)arguments["PBB"];
            }
            return 0.5 * PBB;
        }
    }
    internal class HAX : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // HAX, HAY and HAZ each return their own key, or 0.
            double HAX = 0;

            if (arguments.Contains("HAX")) {
                HAX = (double)arguments["HAX"];
            }
            return HAX;
        }
    }
    internal class HAY : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double HAY = 0;

            if (arguments.Contains("HAY")) {
                HAY = (double)arguments["HAY"];
            }
            return HAY;
        }
    }
    internal class HAZ : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double HAZ = 0;

            if (arguments.Contains("HAZ")) {
                HAZ = (double)arguments["HAZ"];
            }
            return HAZ;
        }
    }
    internal class HBH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // HBH is read first. If it is missing or exactly 0, D1 is used instead, and with
            // neither key present the result is 0.
            double HBH = 0;
            if (arguments.Contains("HBH"))
                HBH = (double)arguments["HBH"];
            if (HBH.Equals(0))
            {
                if (arguments.Contains("D1"))
                    HBH = (double)arguments["D1"];
            }
            return HBH;
        }
    }
    internal class HD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of HD, or 0 when absent. The formulas that fall back on HD read it
            // directly.
            double HD = 0;

            if (arguments.Contains("HD")) {
                HD = (double)arguments["HD"];
            }
            return HD;
        }
    }
    internal class HDM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // A missing or zero HDM falls back to HD divided by 1.3, so HD 65 gives 50.
            double HDM = 0;
            if (arguments.Contains("HDM"))
            {
                HDM = (double)arguments["HDM"];
            }
            if (HDM.Equals(0))
            {
                if (arguments.Contains("HD"))
                {
                    HDM = ((double)arguments["HD"] / 1.3);
                }
            }
            return HDM;
        }
    }
    internal class HH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // HH, HHAP, HK and HKX are plain pass-throughs with 0 as the default.
            double HH = 0;

            if (arguments.Contains("HH")) {
                HH = (double)arguments["HH"];
            }
            return HH;
        }
    }
    internal class HHAP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double HHAP = 0;

            if (arguments.Contains("HHAP")) {
                HHAP = (double)arguments["HHAP"];
            }
            return HHAP;
        }
    }
    internal class HK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double result = 0;
            if (arguments.Contains("HK"))
                result = (double)arguments["HK"];
            return result;
        }
    }
    internal class HKX : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double HKX = 0;

            if (arguments.Contains("HKX")) {
                HKX = (double)arguments["HKX"];
            }
            return HKX;
        }
    }
    internal class HMBH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // When both keys are present, LE2 wins over HMBH. A zero LE2 goes to the HD fallback
            // rather than to the HMBH key.
            double HMBH = 0;

            if (arguments.Contains("LE2")) // Naming error in active formula; LE2 should be HMBH
            {
                HMBH = (double)arguments["LE2"]; 
            }
            else if (arguments.Contains("HMBH"))
            {
                HMBH = (double)arguments["HMBH"];
            }
            // A zero value is replaced by 1.25 times HD, so HD 40 gives 50. Without HD it stays 0.
            if (HMBH.Equals(0))
            {
                if (arguments.Contains("HD"))
                {
                    HMBH = (double)arguments["HD"]*1.25;
                }
            }
            return HMBH;
        }
    }
    internal class HOH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of HOH, or 0.
            double HOH = 0;

            if (arguments.Contains("HOH")) {
                HOH = (double)arguments["HOH"];
            }
            return HOH;
        }
    }
    internal class HOHAR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // HOHAR defaults to 50 when absent, but an explicit 0 is returned as 0.
            double HOHAR = 50;
            if (arguments.Contains("HOHAR"))
                HOHAR = (double)arguments["HOHAR"];
            return HOHAR;
        }
    }
    internal class HV : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double HV = 0;

            if (arguments.Contains("HV")) {
                HV = (double)arguments["HV"];
            }
            return HV;
        }
    }
    internal class HWD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {

            // A missing HWD stays 65 and D1 is not consulted. Only an explicit 0 triggers the
            // D1-based value.
            double HWD = 65;
            if (arguments.Contains("HWD"))
            {
                HWD = (double)arguments["HWD"];
            }
            if (HWD.Equals(0))
            {
                double D1 = 0;
                if (arguments.Contains("D1"))
                {
                    D1 = (double)arguments["D1"];
                }
                // The result is at least 65, or twice D1 if larger: D1 20 gives 65, D1 40 gives
                // 80, and a zero or missing D1 gives 65.
                HWD = D1.Equals(0) ? 65 : Math.Max(65, 2 * D1);
            }

            return HWD;
        }
    }
    internal class IL1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of IL1, or 0.
            double result = 0;
            if (arguments.Contains("IL1"))
                result = (double)arguments["IL1"];
            return result;
        }
    }
    internal class IL_OVER350_70 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double result = 0;
            // B1 below 400, including a missing B1, returns IL or 0. B1 of 400 or more returns the
            // fixed value 70 regardless of IL.
            if (B1 < 400)
            {
                if (arguments.Contains("IL"))
                    result = (double)arguments["IL"];
            }
            else
                result = 70;
            return result;
        }
    }
    internal class B1UNDER400_100_200 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            // Returns 100 for B1 under 400, including a missing B1, and 200 from 400 up.
            if (B1 < 400)
                return 100;
            else
                return 200;
        }
    }
    internal class BOCHTRH_B1_HK_BISTR_T1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double B1 = 0,
                   HK = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            // BISTR defaults to half of B1 rather than to a constant, so it is computed after B1
            // has been read.
            double BISTR = B1 / 2 ;
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];
            double T1 = 0;
            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];

            return Evaluate(B1, HK, BISTR, T1);
        }
        /// <summary>
        /// Computes (BISTR + B1/2) × tan(HK/2) + T1, with the tangent formed as a sine over a
        /// cosine of the half-angle in radians.
        /// </summary>
        private double Evaluate(double B1, double HK,
                                      double BISTR, double T1) {
            double A = B1 / 2,
                   HKsin, HKcos;
            HKsin = (HK * Math.PI / 180);
            HKcos = (HK * Math.PI / 180) / 2;

            // For example, B1 200, HK 90, BISTR missing (so 100) and T1 10 give 200 × tan(45°) +
            // 10 = 210. HK 0 returns T1.
            return (BISTR + A) * Math.Sin(HKcos) / Math.Cos(HKcos) + T1;
        }
    }
    internal class H1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of H1, or 0.
            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            return H1;
        }
    }
    internal class COS_HK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // A missing HK is 0 degrees, so the result is 1. HK 60 gives 0.5.
            double result = 0;
            if (arguments.Contains("HK"))
                result = (double)arguments["HK"];
            double hk = result * Math.PI / 180;
            return Math.Cos(hk);
        }
    }
    internal class H1_MIN_H2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            double H2 = 0;
            if (arguments.Contains("H2"))
                H2 = (double)arguments["H2"];
            // H1 minus H2, and either may be missing as 0. The result may be negative.
            return H1 - H2;
        }
    }
    internal class HALF_DIFF_B1_B3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double B3 = 0;
            if (arguments.Contains("B3"))
                B3 = (double)arguments["B3"];
            double result = 0;
            // Only a positive excess of B1 over B3 counts. B1 300 and B3 200 give 50, and B1 ≤ B3
            // gives 0.
            if (B1 > B3)
                result = (B1 - B3) / 2;
            return result;
        }
    }
    internal class HALF_DIFF_B3_B1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double B3 = 0;
            if (arguments.Contains("B3"))
                B3 = (double)arguments["B3"];
            double result = 0;
            // The mirror of HALF_DIFF_B1_B3: B3 300 and B1 200 give 50, and B3 ≤ B1 gives 0.
            if (B3 > B1)
                result = (B3 - B1) / 2;
            return result;
        }
    }
    internal class HALF_H1 : IDoubleFormula
    { 
        public double Evaluate(ArgumentCollection arguments) {
            // HALF_H1, HALF_H2 and HALF_H3 halve their key, with 0 when absent.
            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            return H1 / 2;
        }
    }
    internal class HALF_H2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double H2 = 0;
            if (arguments.Contains("H2"))
                H2 = (double)arguments["H2"];
            return H2 / 2;
        }
    }
    internal class HALF_H3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double H3 = 0;
            if (arguments.Contains("H3"))
                H3 = (double)arguments["H3"];
            return H3 / 2;
        }
    }
    internal class HALF_SB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Half of SB, or 0.
            double SB = 0;
            if (arguments.Contains("SB"))
                SB = (double)arguments["SB"];
            return 0.5 * SB;
        }
    }
    internal class HALF_SH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Half of SH, or 0.
            double SH = 0;
            if (arguments.Contains("SH"))
                SH = (double)arguments["SH"];
            return 0.5 * SH;
        }
    }
    internal class LAF_2DFL2_T2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double T2 = 0 , 
                   LAF = 0 , 
                   DFL2 = 0;
            if (arguments.Contains("T2"))
                T2 = (double)arguments["T2"];
            if (arguments.Contains("LAF"))
                LAF = (double)arguments["LAF"];
            if (arguments.Contains("DFL2"))
                DFL2 = (double)arguments["DFL2"];
            // The float literal 2.0F is exactly 2 once widened to double. For example, T2 10, LAF
            // 100 and DFL2 5 give 120.
            return T2 + LAF + 2.0F * DFL2;
        }
    }
    internal class LINST : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // Pass-through of LINST, or 0.
            double LINST = 0;

            if (arguments.Contains("LINST")) {
                LINST = (double)arguments["LINST"];
            }
            return LINST;
        }
    }
    internal class BXL_MIN_CA : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double BXL = 0;

            if (arguments.Contains("BXL")) {
                BXL = (double)arguments["BXL"];
            }
            double CA = 0;
            if (arguments.Contains("CA")) {
                CA = (double)arguments["CA"];

            }
            // BXL minus CA, each 0 when absent, so the result is negative if only CA is given.
            return BXL - CA;
        }
    }
    internal class LS : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            // LS defaults to 13 when the key is absent.
            double result = 13;
            if (arguments.Contains("LS"))
                result = (double)arguments["LS"];
            return result;
        }
    }
    internal class MINCOS_HK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double result = 0;
            if (arguments.Contains("HK"))
                result = (double)arguments["HK"];
            // A missing HK is 0 degrees, giving −1, while COS_DHK gives +1 for a missing HK. For
            // the same given HK both return −cos(HK).
            double hk = result * Math.PI / 180;
            return Math.Cos(hk) * -1;
        }
    }
    internal class MINHAZ : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double HAZ = 0;

            if (arguments.Contains("HAZ")) {
                HAZ = (double)arguments["HAZ"];
            }
            // Negates HAZ. A missing HAZ yields negative zero, which compares equal to 0.
            return -HAZ;
        }
    }
    public class MIN_EXC : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double EXC = 0;

            // Negation happens only inside the branch, so a missing EXC gives a plain 0.
            if (arguments.Contains("EXC")) {
                EXC = (double)arguments["EXC"];

                EXC = -EXC;
            }
            return EXC;
        }
    }
    internal class MIN_HALF_BXW : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
           double result = 0;
            if(arguments.Contains("BXW"))
            {
                double BXW = 0;
                BXW = (double)arguments["BXW"];
                result = 0.5 * BXW;
            }
            // Negated half of BXW, so 300 gives −150.
            return -result;
        }
    }
    internal class MIN_HALF_CHOH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double result = 0;
            if (arguments.Contains("CHOH"))
            {
                double CHOH = 0;
                CHOH = (double)arguments["CHOH"];
                // Negated half of CHOH, or 0 when the key is absent.
                result = -0.5 * CHOH;
            }
            return result;
        }
    }
    internal class MIN_HALF_D : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double D = 0;

            if (arguments.Contains("D"))
                D = (double)arguments["D"];
            // Unlike HALF_D, a missing or zero D is not replaced by 10, so the result is 0
            // (negative zero).
            return -D / 2;
        }
    }
    internal class MIN_HALF_DI : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double DI = 0;

            if (arguments.Contains("DI"))
                DI = (double)arguments["DI"];
            // Negated half of DI, so DI 40 gives −20.
            return -DI / 2;
        }
    }
    internal class MIN_HALF_HOH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double HOH = 0;

            if (arguments.Contains("HOH")) {
                HOH = (double)arguments["HOH"];
            }
            // −0.5 × HOH, and HOH 80 gives −40.
            return -0.5 * HOH;
        }
    }
    internal class MIN_HALF_VKHOHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double VKHOHH = 0;

            if (arguments.Contains("VKHOHH"))
                VKHOHH = (double)arguments["VKHOHH"];
            // Negated half of VKHOHH, or 0.
            return -0.5 * VKHOHH;
        }
    }
    internal class MIN_HALF_VKHOHV : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double VKHOHV = 0;
            if (arguments.Contains("VKHOHV"))
                VKHOHV = (double)arguments["VKHOHV"];
            // Negated half of VKHOHV, or 0.
            return -0.5 * VKHOHV;
        }
    }
    internal class MIN_HALF_S2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double S2 = 0;

            if (arguments.Contains("S2"))
            {
                S2 = (double)arguments["S2"];

            }
            // Negated half of S2, or 0.
            return -0.5 * S2;
        }
    }
    internal class MIN_HOH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HOH = 0;

            if (arguments.Contains("HOH"))
            {
                // −1.0F widens exactly to −1, so this is plain negation of HOH.
                HOH = -1.0F * (double)arguments["HOH"];
            }
            return HOH;
        }
    }
    internal class MIN_ZDT : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZDT1 = 0;

            if (arguments.Contains("ZDT"))
            {
                // Reads the key ZDT and negates it. A missing key gives 0.
                ZDT1 = -1.0F * (double)arguments["ZDT"];
            }
            return ZDT1;
        }
    }
    internal class MIN_ZM3_SL3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double SL3 = 0;
            if (arguments.Contains("SL3"))
                SL3 = (double)arguments["SL3"];
            double ZM3 = 0;
            if (arguments.Contains("ZM3"))
                ZM3 = (double)arguments["ZM3"];
            // Negated sum, so ZM3 100 and SL3 20 give −120. MIN_ZM4_SL4, MIN_ZM6_SL6 and
            // MIN_ZM7_SL7 follow the same pattern.
            return -(ZM3 + SL3);
        }
    }
    internal class MIN_ZM4_SL4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double SL4 = 0;
            if (arguments.Contains("SL4"))
                SL4 = (double)arguments["SL4"];
            double ZM4 = 0;
            if (arguments.Contains("ZM4"))
                ZM4 = (double)arguments["ZM4"];
            // Negated sum of ZM4 and SL4.
            return -(ZM4 + SL4);
        }
    }
    internal class MIN_ZM5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double ZM5 = 0;
            if (arguments.Contains("ZM5"))
                ZM5 = (double)arguments["ZM5"];
            // Negates ZM5. MIN_ZM6 and MIN_ZM7 do the same for their keys.
            return -ZM5;
        }
    }
    internal class MIN_ZM6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double ZM6 = 0;
            if (arguments.Contains("ZM6"))
                ZM6 = (double)arguments["ZM6"];
            return -ZM6;
        }
    }
    internal class MIN_ZM6_SL6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double SL6 = 0;
            if (arguments.Contains("SL6"))
                SL6 = (double)arguments["SL6"];
            double ZM6 = 0;
            if (arguments.Contains("ZM6"))
                ZM6 = (double)arguments["ZM6"];
            // Negated sum of ZM6 and SL6.
            return -(ZM6 + SL6);
        }
    }
    internal class MIN_ZM7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double ZM7 = 0;

            if (arguments.Contains("ZM7"))
                ZM7 = (double)arguments["ZM7"];
            return -ZM7;
        }
    }
    internal class MIN_ZM7_SL7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double SL7 = 0;
            if (arguments.Contains("SL7"))
                SL7 = (double)arguments["SL7"];
            double ZM7 = 0;
            if (arguments.Contains("ZM7"))
                ZM7 = (double)arguments["ZM7"];
            // Negated sum of ZM7 and SL7.
            return -(ZM7 + SL7);
        }
    }
    internal class NEGLAFDIV2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double LAF = 0;
            if (arguments.Contains("LAF"))
                LAF = (double)arguments["LAF"];
            // −0.5F is exact when widened, so LAF 100 gives −50.
            return -0.5F * LAF;
        }
    }
    internal class NEGLAFDIV2DIVSQRT3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments) {
            double LAF = 0;
            if (arguments.Contains("LAF"))
                LAF = (double)arguments["LAF"];
            // Further divides by √3 ≈ 1.732, so LAF 100 gives −50 / 1.732 ≈ −28.87.
            return -0.5F * LAF / (Math.Sqrt(3));
        }
    }
}
