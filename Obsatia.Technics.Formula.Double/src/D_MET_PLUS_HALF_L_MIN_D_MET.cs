using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class D_MET_PLUS_HALF_L_MIN_D_MET : IDoubleFormula
    {
        /// <summary>
        /// D_MET + (L - D_MET) / 2
        /// </summary>
        public double Evaluate(ArgumentCollection arguments)
        {
            double D_MET=0;
            double L=0;
            double retval =0;
            if (arguments.Contains("D_MET")) D_MET = (double)arguments["D_MET"];
            if (arguments.Contains("L")) L = (double)arguments["L"];
            // The midpoint of D_MET and L, e.g. 20 and 100 give 60.
            retval = D_MET + (L - D_MET) / 2;
            return retval;
        }
    }
}
