/*
 * Returns half of GC, or 0 when GC is absent, so GC 80 gives 40.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_GC : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;
            
            if (arguments.Contains("GC")) result = (double)arguments["GC"];

            return result / 2;
        }
    }
}
