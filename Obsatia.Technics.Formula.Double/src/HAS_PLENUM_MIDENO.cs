/*
 * Returns 1 when no plenum is indicated and 0 otherwise, so the result inverts the plenum flag HB.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HAS_PLENUM_MIDENO : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double PBB, PBH, HB, result = 0;

            // An explicit HAS_PLENUM value takes precedence over inferring the flag from PBTYP,
            // PBB and PBH.
            if (arguments.Contains("HAS_PLENUM"))
            {
                HB = (double)arguments["HAS_PLENUM"];
            }
            else
            {
                if (arguments.Contains("PBTYP"))
                {
                    PBB = (arguments.Contains("PBB") ? (double)arguments["PBB"] : 0);
                    PBH = (arguments.Contains("PBH") ? (double)arguments["PBH"] : 0);
                    HB = ((double)arguments["PBTYP"] > 0 ? 1: 0);
                    // A positive PBTYP counts only if both PBB and PBH are non-zero. An absent
                    // PBTYP means no plenum.
                    if (PBB == 0 || PBH == 0) HB = 0;
                }
                else
                {
                    HB = 0;
                }
                
            }

            // Any non-zero HB, including a negative HAS_PLENUM, gives 0.
            if (HB.Equals(0)) result = 1;

            return result;
        }
    }
}
