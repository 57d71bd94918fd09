/*
 * Returns 1.1 times HDM. A zero or absent HDM is estimated as HD divided by 1.3.
 */
namespace Obsatia.Technics.Formula.Double
{
    class HDM11 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("HDM"))
            {
                result = (double)arguments["HDM"];
            }

            if (result.Equals(0))
            {
                if (arguments.Contains("HD"))
                {
                    // Example: HD 130 gives an estimate of 100 and a result of 110.
                    result = (double)arguments["HD"] / 1.3;
                }
            }

            return result * 1.1;
        }
    }
}
