/*
 * Returns half of RAD_W. An absent RAD_W defaults to 90 and so gives 45.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_RAD_W : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 90;

            if (arguments.Contains("RAD_W")) result = (double)arguments["RAD_W"];

            return result / 2;
        }
    }
}
