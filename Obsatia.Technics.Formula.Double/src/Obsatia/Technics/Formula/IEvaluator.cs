using System.Runtime.InteropServices;

namespace Obsatia.Technics.Formula
{
    /// <summary>
    /// Exposed to COM so other applications can supply values and evaluate formulas by name.
    /// </summary>
    [ComVisible (true)]
    public interface IEvaluator
    {
        /// <summary>
        /// Add double or string items to the
        /// internally managed calculation collection.
        /// </summary>
        void AddDoubleItem (string name, double item);
        void AddStringItem (string name, string item);

        /// <summary>
        /// Clear internally managed collection of
        /// double and string formula items.
        /// </summary>
        void ClearItems ();

        /// <summary>
        /// Calculate double or string result for the ID of the formula (name).
        /// </summary>
        double EvaluateDouble (string formulaName);
        /// <summary>
        /// Formulas read their inputs by name from the shared item collection, so items must be
        /// added before evaluating.
        /// </summary>
        string EvaluateString (string formulaName);

        /// <summary>
        /// Calculate a double or a string result for the ID of the formula (name)
        /// and return default value if formula couldn't be identified
        /// </summary>
        double EvaluateDouble (string formulaName, double defaultValue);
        /// <summary>
        /// The defaultValue overloads return the given value when the formula name is not
        /// recognised.
        /// </summary>
        string EvaluateString (string formulaName, string defaultValue);

        /// <summary>
        /// Return the collection of arguments that is used and amended in evaluation process
        /// </summary>
        ArgumentCollection Arguments { get; }
    }
}
