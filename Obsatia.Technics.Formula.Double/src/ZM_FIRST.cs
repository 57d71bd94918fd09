using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// First available z height of the first 14 shelves.
    /// </summary>
    internal class ZM_FIRST : IDoubleFormula
    {
        /// <summary>
        /// First available z height of the first 14 shelves.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated first available z height of the first 14 shelves.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Find first of shelf 1 to 14.
            for(int i = 1; i < 15; i++)
            {
                // Keys are checked in index order from ZM1 to ZM14, and the lowest present index
                // wins; if none are present the result is 0.
                if(arguments.Contains(string.Format("ZM{0}", i)))
                {
                    value = (double) arguments[string.Format("ZM{0}", i)];
                    // Stops at the first match, so with both ZM3 and ZM5 present only ZM3 is used.
                    break;
                }
            }

            return value;
        }
    }
}
