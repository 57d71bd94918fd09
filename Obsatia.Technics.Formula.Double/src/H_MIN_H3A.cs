/*
 * Returns H minus H3A, where H3A defaults to 35 when absent. So H 100 alone gives 65.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class H_MIN_H3A : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H = 0;
            double H3A = 35;

            if (arguments.Contains("H")) H = (double)arguments["H"];
            if (arguments.Contains("H3A")) H3A = (double)arguments["H3A"];

            return H - H3A;
        }
    }
}
