/*
 * Returns HDM minus LE5_EF010730. When HDM is zero or absent, HD divided by 1.3 is used in its
 * place.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HDM_MIN_LE5_EF010730 : IDoubleFormula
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
                    result = (double)arguments["HD"] / 1.3;
                }
            }

            double LE5_EF010730 = 0;
            if (arguments.Contains("LE5_EF010730")) LE5_EF010730 = (double)arguments["LE5_EF010730"];
            // Example: HD 130 and LE5_EF010730 20 give 100 - 20 = 80. An absent LE5_EF010730
            // subtracts nothing.
            return result - LE5_EF010730;
        }
    }
}
