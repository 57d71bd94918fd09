using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// An evaluation with a floating point result
    /// </summary>
    interface IDoubleFormula
    {
        /// <summary>
        /// Evaluate, with the arguments, a double value
        /// </summary>
        /// <param name="arguments">Arguments used in the calculation</param>
        double Evaluate (ArgumentCollection arguments);
    }
}
