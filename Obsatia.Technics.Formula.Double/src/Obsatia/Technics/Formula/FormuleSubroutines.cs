using Obsatia.Technics.Formula.Double;
using Obsatia.Technics.Formula.String;


using Microsoft.Win32;

namespace Obsatia.Technics.Formula
{
     class FormuleSubroutines
    {
        public static double Calr2 (double d1 = 0.0)
        {
            double x = 0.0;

            // The bands leave gaps, such as 14.5 or 50.5. Those values, like anything under 5 or
            // above 599, fall through to 10.
            if (d1 >= 5.0 && d1 <= 14.0)
            {
                x = 3.0;
            }
            else if (d1 >= 15.0 && d1 <= 50.0)
            {
                x = 4.0;
            }
            else if (d1 >= 51.0 && d1 <= 100.0)
            {
                x = 8.0;
            }
            else if (d1 >= 101.0 && d1 <= 249.0)
            {
                x = 12.0;
            }
            else if (d1 >= 250.0 && d1 <= 599.0)
            {
                x = 18.0;
            }
            else x = 10.0;
            return x;
        }

        public static double Calh1(double bu1 = 0.0)
        {
            double x = 0.0;
            double temp = 0.0;
            // Halves first, then scales: 20 gives 10 * 6 = 60, and 40 gives 20 * 3.5 = 70.
            temp = bu1 / 2.0;
            if (temp < 15.0)
            {
                x = temp * 6.0;
            }
            else x = temp * 3.5;
            return x;

        }

        public static double CalLe3(double hmbh = 0.0, double hbh = 0.0)
        {
            double x = 0.0;

            // Example: 100 and 40 give (100 - 20) * 0.7 = 56.
            x = (hmbh - hbh / 2.0) * 0.7;
            return x;
        }

        public static double Calr4(double th = 0.0)
        {
            double x = 0.0;
            // Example: 20 gives 4. Any value under 12 gives a negative result.
            x = th / 2.0 - 6.0;
            return x;
        }

        public static double Calr3(double bu1 = 0.0,double bk = 0.0, double d = 0.0, double th = 0.0)
        {
            double x = 0.0;

            double temp = 0.0;
            double temp1 = 0.0;

            temp = Calr4(th);
            // With bk 50 and th 20 the threshold is 50 - 4 + 1 = 47, so bu1 48 takes the d / 2 + 2
            // branch.
            temp1 = bk - temp + 1.0;
            if (bu1 > temp1)
            {
                x = d / 2.0 + 2.0;
            }
            else
            {
                x = bk / 2.0 - temp;
            }
       
            return x;
        }
    }
}
