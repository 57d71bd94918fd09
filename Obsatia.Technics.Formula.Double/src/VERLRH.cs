/*
 * Computes lengths from heights, widths and an angle limit THK. VERLRH returns half of L when
 * TOPHK is 0 and L is nonzero; otherwise it calls ZaagMaat. ZaagMaat grows a height span and a
 * width span from 150 in steps of 50 until each difference, divided by its span and turned into
 * degrees, is no larger than THK. It then returns half the larger span, floored. VERLRORH follows
 * the same pattern against D2, and the numbered subclasses add T1 or T2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// VERLRH
    /// Verl / HAlf
    /// VERLRH1
    /// VERLRH2
    /// VERLRORH
    /// VERLRORH1
    /// VERLRORH2
    /// </summary>
    internal class VERLRH : IDoubleFormula
    {
        private const double INCREMENT = 50.0;

        public virtual double Evaluate(ArgumentCollection arguments)
        {
            double TOPHK = 0;
            if (arguments.Contains("TOPHK"))
                TOPHK = (double)arguments["TOPHK"];

            // L only short-circuits when TOPHK is 0 or missing, and a negative L also returns its
            // half.
            if (TOPHK == 0)
            {
                if (arguments.Contains("L") )
                {
                    double L = (double) arguments["L"];
                    if (L != 0)
                    {
                        return 0.5*L;
                    }
                }
            }

            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            double H2 = 0;
            if (arguments.Contains("H2"))
                H2 = (double)arguments["H2"];
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double B2 = 0;
            if (arguments.Contains("B2"))
                B2 = (double) arguments["B2"];
            
            // THK takes TOPHK when that is positive, else 30. An explicit THK overrides both, but
            // an explicit 0 resets to 30, not to TOPHK.
            double THK = TOPHK > 0 ? TOPHK : 30;
            if (arguments.Contains("THK"))
            {
                THK = (double) arguments["THK"];
                if (THK == 0)
                    THK = 30;
            }

            return ZaagMaat(H1, H2, B1, B2, THK);
        }

        public static double ZaagMaat(double H1, double H2, double B1, double B2, double THK)
        {
            double B2h = 150;
            double B2v = 150;
            if (H1 != H2)
            {
                // A difference of 100 with THK 30 tests 100/150·57.3 ≈ 38.2 > 30. B2h then becomes
                // 200, where 28.6 ends the loop.
                while ((Math.Abs(H1 - H2)/B2h)*180/Math.PI > THK)
                {
                    B2h += INCREMENT;
                }
            }
            else
            {
                // Equal heights zero the span, so only the widths decide the result.
                B2h = 0;
            }
            if(B1 != B2)
            {
            while ((Math.Abs(B1 - B2)/B2v)*180/Math.PI > THK)
            {
                B2v += INCREMENT;
            }
            }
            else
            {
                B2v = 0;
            }
            double B2d;
            // The example's span of 200 gives 100. When both differences are zero, the result is
            // 0.
            if (B2h >= B2v)
            {
                B2d = Math.Floor(B2h/2);
            }
            else
            {
                B2d = Math.Floor(B2v/2);
            }
            return B2d;
        }
    }
    internal class VERLRH1 : VERLRH
    {
        public override double Evaluate(ArgumentCollection arguments)
        {
            double T1 = 50;
            if (arguments.Contains("T1"))
            {
                T1 = (double) arguments["T1"];
            }

            // T1, default 50, is left out only when L is positive and TOPHK is missing or not
            // positive. In every other case, including a negative L, T1 is added to the base
            // result.
            if ( arguments.Contains("L") && (double) arguments["L"] > 0.0
                 && !(arguments.Contains("TOPHK") && (double)arguments["TOPHK"] > 0))
            {
                return base.Evaluate(arguments);
            }
            return base.Evaluate(arguments) + T1;
        }
    }

    internal class VERLRH2 : VERLRH
    {
        public override double Evaluate(ArgumentCollection arguments)
        {
            double T2 = 50;
            if (arguments.Contains("T2"))
            {
                T2 = (double) arguments["T2"];
            }

            // The same rule as VERLRH1, with T2 (default 50) added instead of T1.
            if (arguments.Contains("L") && (double)arguments["L"] > 0.0
                 && !(arguments.Contains("TOPHK") && (double)arguments["TOPHK"] > 0))
            {
                return base.Evaluate(arguments);
            }
            return base.Evaluate(arguments) + T2;
        }
    }

    internal class VERLRORH : IDoubleFormula
    {
        private const double INCREMENT = 50.0;

        /// <summary>
        /// Unlike VERLRH, any nonzero L returns its half regardless of TOPHK, and THK defaults to a
        /// fixed 30.
        /// </summary>
        public virtual double Evaluate(ArgumentCollection arguments)
        {
            if (arguments.Contains("L"))
            {
                double L = (double) arguments["L"];
                if (L != 0)
                {
                    return 0.5*L;
                }
            }

            double B2h = 150;
            double B2v = 150;
            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double) arguments["H1"];
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double) arguments["B1"];
            double D2 = 0;
            if (arguments.Contains("D2"))
                D2 = (double) arguments["D2"];

            double THK = 30;
            if (arguments.Contains("THK"))
            {
                THK = (double)arguments["THK"];
                if (THK == 0)
                    THK = 30;
            }
            // Equal values leave a span at 150 instead of 0, so without L the result is at least
            // 75.
            if (H1 != D2)
            {
                while ((Math.Abs(H1 - D2)/B2h)*180/Math.PI > THK)
                {
                    B2h += INCREMENT;
                }
            }
            if (B1 != D2)
            {
                // The width span grows only when B1 differs from both D2 and H1. If H1 equals B1,
                // it stays at 150.
                if (H1 != B1)
                {
                    while ((Math.Abs(B1 - D2)/B2v)*180/Math.PI > THK)
                    {
                        B2v += INCREMENT;
                    }
                }
            }
            double B2d;
            if (B2h >= B2v)
            {
                B2d = Math.Floor(B2h/2);
            }
            else
            {
                B2d = Math.Floor(B2v/2);
            }
            return B2d;
        }
    }

    internal class VERLRORH1 : VERLRORH
    {
        public override double Evaluate(ArgumentCollection arguments)
        {
            double T1 = 50;
            if (arguments.Contains("T1"))
            {
                T1 = (double) arguments["T1"];
            }

            // T1, default 50, is added unless L is positive. A negative L gets half of L plus T1.
            if (arguments.Contains("L") && (double) arguments["L"] > 0.0)
            {
                return base.Evaluate(arguments);
            }
            return base.Evaluate(arguments) + T1;
        }
    }

    internal class VERLRORH2 : VERLRORH
    {
        public override double Evaluate(ArgumentCollection arguments)
        {
            double T2 = 50;
            if (arguments.Contains("T2"))
            {
                T2 = (double) arguments["T2"];
            }

            // T2, default 50, is added unless L is positive, as in VERLRORH1.
            if (arguments.Contains("L") && (double) arguments["L"] > 0.0)
            {
                return base.Evaluate(arguments);
            }
            return base.Evaluate(arguments) + T2;
        }
    }
}
