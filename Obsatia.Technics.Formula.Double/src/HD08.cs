/*
 * Returns 0.8 times HD, or 0 when HD is absent, so HD 50 gives 40.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HD08 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HD = 0;

            if (arguments.Contains("HD")) HD = (double)arguments["HD"];

            return HD * 0.8;
        }
    }
}
