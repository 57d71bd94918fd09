/*
 * Returns 0.7 times HOH, or 0 when HOH is absent, so HOH 100 gives 70.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HOH07 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HOH = 0;

            if (arguments.Contains("HOH")) HOH = (double)arguments["HOH"];

            return HOH * 0.7;
        }
    }
}
