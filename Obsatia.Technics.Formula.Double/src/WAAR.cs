/*
 * Always returns 1.0 and ignores every argument.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class WAAR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            return 1.0;
        }
    }
}
