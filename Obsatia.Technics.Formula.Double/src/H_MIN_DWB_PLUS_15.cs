/*
 * Returns H minus DWB plus 15, with absent values as 0. H 200 and DWB 60 give 155.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class H_MIN_DWB_PLUS_15 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H = 0;
            double DWB = 0;

            if (arguments.Contains("H")) H = (double)arguments["H"];
            if (arguments.Contains("DWB")) DWB = (double)arguments["DWB"];

            return H - DWB + 15;
        }
    }
}
