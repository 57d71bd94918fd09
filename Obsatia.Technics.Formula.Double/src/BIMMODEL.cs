/*
 * Maps the arguments to a flag value through three fallbacks checked in order: a BIMMODEL string,
 * then a numeric ETOP, then whether L4 is nonzero.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// BIMMODEL:ark=if(BIMMODEL exists then 
    ///                 if (BIMMODEL=M1) then 
    ///                     1; else 
    ///                     0 
    ///                 else 
    ///                  if(etop exists) then 
    ///                       etop; else 
    ///                       if(l4 = 0) then 0 else 1
    /// </summary>
    public class BIMMODEL : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 1;
            string BIMMODEL = "M1";
            // A present BIMMODEL decides the result alone, and ETOP and L4 are not read even if
            // they are supplied.
            if (arguments.Contains("BIMMODEL"))
            {
                BIMMODEL=(string)arguments["BIMMODEL"];
                // This string comparison is exact and case-sensitive. "M1" gives 1, while "m1" or
                // any other string gives 0.
                if (BIMMODEL == "M1")
                {
                    retval = 1;
                }
                else
                {
                    retval = 0;
                }
            }
            else
            {
                if (arguments.Contains("ETOP"))
                {
                    // ETOP is returned unchanged, so values other than 0 and 1 pass straight
                    // through.
                    retval = (double)arguments["ETOP"];
                }
                else
                {
                    double L4 = 0;
                    if (arguments.Contains("L4")) L4 = (double)arguments["L4"];
                    // A missing L4 counts as 0 and so gives 0. Any nonzero L4, including a
                    // negative one, gives 1.
                    if (L4 == 0)
                    {
                        retval = 0;
                    }
                    else
                    {
                        retval = 1;
                    }
                }
            }

            return retval;
        }

        #endregion
    }
}
