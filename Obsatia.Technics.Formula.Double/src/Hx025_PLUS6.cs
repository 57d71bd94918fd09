/*
 * Computes a raise value from the height argument H.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula Hx025_PLUS6 is returning 6+H/4, with H defaulting to 50.
    /// </summary>
    public class Hx025_PLUS6: IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        /// <summary>
        /// As an explicit interface implementation, Evaluate can only be called through an
        /// IDoubleFormula reference, not on an Hx025_PLUS6 variable.
        /// </summary>
        double IDoubleFormula.Evaluate(ArgumentCollection arguments)
        {
            double Raise = 6.0;
            double Height = 50.0;
            if (arguments.Contains("H")) Height = (double)arguments["H"];
            // Example: with H absent the result is 6 + 0.25 * 50 = 18.5, and H = 20 gives 11.
            Raise = Raise + 0.25 * Height;
            return Raise;
        }
        #endregion

        #endregion //Methods

    }
}
