/*
 * Returns half of L5, with L5 defaulting to 50 when absent. When L5 is zero, the value is derived
 * from LE6 and LE7 instead.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_L5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 50;

            if (arguments.Contains("L5")) result = (double)arguments["L5"];

            if (result == 0)
            {
                double LE6 = 0;
                double LE7 = 0;

                if (arguments.Contains("LE6")) LE6 = (double)arguments["LE6"];
                if (arguments.Contains("LE7")) LE7 = (double)arguments["LE7"];

                // A zero or absent LE7 doubles LE6, so LE6 30 yields 60 and a result of 30.
                // Otherwise LE6 + LE7 is halved.
                if (LE7 == 0)
                {
                    result = 2 * LE6;
                }
                else
                {
                    result = LE6 + LE7;
                }
            }

            return result / 2;
        }
    }
}
