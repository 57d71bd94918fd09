/*
 * Returns half of HBH plus LP3 plus 25, using D1 when HBH is zero or absent. LP3 is read directly
 * or derived by up to three fallbacks in turn. Each fallback runs only while LP3 is still below
 * 0.01, so a zero or negative LP3 from one rule lets the next rule replace it.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_HBH_PLUS_LP3_PLUS_25 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HBH = 0;
            double LP3 = 0;
            
            if (arguments.Contains("HBH")) HBH = (double)arguments["HBH"];
            if (HBH.Equals(0))
            {
                if (arguments.Contains("D1")) HBH = (double)arguments["D1"];
            }

            if (arguments.Contains("LP3"))
            {
                LP3 = (double)arguments["LP3"];
            }

            if (arguments.Contains("EF010757") && arguments.Contains("EF010756") && LP3 < .01)
            {
                double AFSCH  = 5 ;
                double EF010756 = 0 ;
                double EF010757 = 0 ;

                EF010756 = (double)arguments["EF010756"];
                EF010757 = (double)arguments["EF010757"];
             
                if(arguments.Contains("AFSCH")) AFSCH = (double)arguments["AFSCH"];
              
                // Division binds first, so this is EF010757 minus half of EF010756 minus AFSCH,
                // and AFSCH defaults to 5.
                LP3 = EF010757 - EF010756 / 2 - AFSCH ;
      

            }

            if (arguments.Contains("LE1") && arguments.Contains("LE4")  && LP3 < .01)
            {
                double LE1 = 0 ;
                double LE4 = 0 ;
                double BSLP = 0 ;

                LE1 = (double)arguments["LE1"];
                LE4 = (double)arguments["LE4"];

                // The margin BSLP is a fifth of the gap, capped at 10. Example: LE4 60, LE1 100
                // gives a gap of 10, so BSLP is 2 and LP3 is 8.
                if (LE4 - LE1 / 2 < 50)
                {
                    BSLP = (LE4 - LE1 / 2) / 5 ;
                }
                else
                {
                    BSLP = 10;
                }
                
                // This subtracts the same gap that BSLP was taken from. So LP3 is four fifths of
                // the gap below 50, and the gap less 10 from 50 up.
                LP3 = LE4 - LE1 / 2 - BSLP;



            }

            if (arguments.Contains("L") && arguments.Contains("HBLM") && LP3 < .01)
            {
                double L = 0;
                double HBLM = 0;
                double AFSCH  = 5 ;

                if(arguments.Contains("AFSCH")) AFSCH = (double)arguments["AFSCH"];
              
            
                L= (double)arguments["L"];
                HBLM = (double)arguments["HBLM"];

                
                // Example: L 100, HBLM 40 and the default AFSCH 5 give 60 / 3 - 5 = 15.
                LP3 = (L - HBLM) / 3 - AFSCH ;



            }


            // With HBH 80 and LP3 15 the result is 40 + 15 + 25 = 80.
            return HBH / 2 + LP3 + 25;
        }
    }
}
