/*
 * Computes 2 × (HD / 2 − 10), taking HD as 50 when absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    class HALF_HD_MIN_10_X_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // With no HD this evaluates to 2 × (25 - 10) = 30.
            double result = 50;

            if (arguments.Contains("HD")) result = (double)arguments["HD"];            
 
            // Algebraically this is HD − 20, so HD 70 gives 50.
            return 2 * (result / 2 - 10);
        }
    }
}
