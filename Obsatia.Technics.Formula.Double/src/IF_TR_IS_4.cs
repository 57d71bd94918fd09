/*
 * Returns 1 when TR equals exactly 4, and 0 for other values or when TR is absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_TR_IS_4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("TR")) holds = (double)arguments["TR"];
            if (holds.Equals(4)) result = 1;

            return result;
        }

    }
}
