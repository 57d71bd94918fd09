/*
 * Returns 0 unless both VKAA and VKHOHH are present; then their DoubleItem values are added, so
 * VKAA 100 and VKHOHH 25 give 125. A single present key still yields 0.
 */
using Obsatia.Technics.Formula.Double;
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// VKAA + VKHOHH
    /// </summary>
    public class VKAA_PLUS_HOHH : IDoubleFormula
    {
        # region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double add = 0;

            if (arguments.Contains("VKAA") && arguments.Contains("VKHOHH"))
            {
                add = arguments["VKAA"].DoubleItem + arguments["VKHOHH"].DoubleItem;
            }

            return add;
        }

        #endregion
    }
}
