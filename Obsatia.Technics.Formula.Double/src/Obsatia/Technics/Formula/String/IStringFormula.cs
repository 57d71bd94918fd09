using System;

namespace Obsatia.Technics.Formula.String
{
    /// <summary>
    /// An evaluation with a string result
    /// </summary>
    interface IStringFormula 
    {
        /// <summary>
        /// Evaluate, with the arguments, a string value result
        /// </summary>
        /// <param name="arguments">Arguments used in the calculation</param>
        string Evaluate (ArgumentCollection arguments);
    }
}
