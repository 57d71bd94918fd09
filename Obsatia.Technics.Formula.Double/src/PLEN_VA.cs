using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// PLEN_VA
    /// =IF(AndH&gt;0;ADH+PBH+INDP;INDP)
    /// 
    /// Criteria:
    /// ADH 
    ///    Breedte Definitieven Genormaliseerd
    /// INDP 
    ///    Hoogte One Piece Shape
    /// PBH
    ///    Basis Profiel Hoogte
    /// PBTYP
    ///    Basis profiel type
    ///</summary>
    internal class PLEN_VA : IDoubleFormula
    {
        /// <summary>
        /// When ADH is missing or zero, the result is INDP, or 0 when INDP is missing.
        /// </summary>
        public double Evaluate(ArgumentCollection arguments)
        {
            double ADH = 0.0;
            double INDP = 0.0;
            double PBH = 0.0;
            double PBTYP = 0.0;
            
            if (arguments.Contains("ADH"))
                ADH = (double) arguments["ADH"];
            if (ADH > 0.0)
            {
                if (arguments.Contains("INDP"))
                    INDP = (double) arguments["INDP"];
            }
            else
            {
                if (arguments.Contains("INDP"))
                    INDP = (double) arguments["INDP"];
                return INDP;
            }

            if (arguments.Contains("PBH"))
                PBH = (double) arguments["PBH"];
            if (arguments.Contains("PBTYP"))
                PBTYP = (double) arguments["PBTYP"];

            // PBH is only added when PBTYP is nonzero; a missing PBTYP counts as zero.
            if (!PBTYP.Equals(0.0))
                return ADH + PBH + INDP;

            return ADH + INDP;
        }
    }
}
