using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// First available z height of the first 14 shelves plus its thickness.
    /// </summary>
    internal class ZM_PLUS_SL_FIRST : IDoubleFormula
    {
        /// <summary>
        /// First available z height of the first 14 shelves plus its thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated first available z height of the first 14 shelves plus its thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Find first of shelf 1 to 14.
            for(int i = 1; i < 15; i++)
            {
                if(arguments.Contains(string.Format("ZM{0}", i)))
                {
                    value = (double) arguments[string.Format("ZM{0}", i)];

                    // Only the SL with the same index as the chosen ZM is added, so with ZM2 and
                    // SL3 present the result is ZM2 alone.
                    if(arguments.Contains(string.Format("SL{0}", i)))
                        value += (double) arguments[string.Format("SL{0}", i)];

                    break;
                }
            }

            return value;
        }
    }
}
