/*
 * Returns the midpoint between GC and H as half their difference added to GC. Absent values count
 * as 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_H_MIN_GC_PLUS_GC : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H = 0;
            double GC = 0;
            
            if (arguments.Contains("H")) H = (double)arguments["H"];
            if (arguments.Contains("GC")) GC = (double)arguments["GC"];

            // Example: H 100 and GC 20 give 40 + 20 = 60.
            return (H - GC) / 2 + GC;
        }
    }
}
