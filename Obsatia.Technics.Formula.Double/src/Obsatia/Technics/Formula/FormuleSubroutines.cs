/*
 * Provides static piecewise and linear helpers that take plain doubles with zero defaults and read
 * no arguments. Calr3 builds on Calr4, and the others stand alone.
 */
using Obsatia.Technics.Formula.Double;
using Obsatia.Technics.Formula.String;


using Microsoft.Win32;

namespace Obsatia.Technics.Formula
{
     class FormuleSubroutines
    {
        /// <summary>
        /// Values that fall between the listed ranges, such as 14.5 or 50.5, and values below 5 or
        /// above 599 all give 10. For example, 60 gives 8 and 300 gives 18.
        /// </summary>
        public static double Calr2 (double d1 = 0.0)
        {
            double result = 0.0;

            if (d1 >= 5.0 && d1 <= 14.0)
            {
                result = 3.0;
            }
            else if (d1 >= 15.0 && d1 <= 50.0)
            {
                result = 4.0;
            }
            else if (d1 >= 51.0 && d1 <= 100.0)
            {
                result = 8.0;
            }
            else if (d1 >= 101.0 && d1 <= 249.0)
            {
                result = 12.0;
            }
            else if (d1 >= 250.0 && d1 <= 599.0)
            {
                result = 18.0;
            }
            else result = 10.0;
            return result;
        }

        /// <summary>
        /// Halves bu1, then multiplies by 6 below 15 and by 3.5 from 15 up. For example, bu1 = 20
        /// gives 60 and bu1 = 40 gives 70.
        /// </summary>
        public static double Calh1(double bu1 = 0.0)
        {
            double result = 0.0;
            double half = 0.0;
            half = bu1 / 2.0;
            if (half < 15.0)
            {
                result = half * 6.0;
            }
            else result = half * 3.5;
            return result;

        }

        public static double CalLe3(double hmbh = 0.0, double hbh = 0.0)
        {
            return (hmbh - hbh / 2.0) * 0.7;
        }

        public static double Calr4(double th = 0.0)
        {
            return th / 2.0 - 6.0;
        }

        /// <summary>
        /// With th = 20, r4 is 4. With bk = 50 the threshold is 47, so bu1 = 60 gives d/2 + 2 and
        /// bu1 = 40 gives 25 - 4 = 21.
        /// </summary>
        public static double Calr3(double bu1 = 0.0,double bk = 0.0, double d = 0.0, double th = 0.0)
        {
            double result = 0.0;

            double r4 = 0.0;
            double threshold = 0.0;

            r4 = Calr4(th);
            threshold = bk - r4 + 1.0;
            if (bu1 > threshold)
            {
                result = d / 2.0 + 2.0;
            }
            else
            {
                result = bk / 2.0 - r4;
            }
       
            return result;
        }
    }
}
