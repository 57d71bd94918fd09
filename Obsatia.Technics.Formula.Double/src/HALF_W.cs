/*
 * Returns half of W, which gives 0 when W is absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_W : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;
            
            if (arguments.Contains("W")) result = (double)arguments["W"];

            return result / 2;
        }
    }
}
