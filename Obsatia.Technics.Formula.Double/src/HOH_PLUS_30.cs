/*
 * Returns HOH plus 30, so an absent HOH gives 30.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HOH_PLUS_30 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HOH = 0;

            if (arguments.Contains("HOH")) HOH = (double)arguments["HOH"];

            return HOH + 30;
        }
    }
}
