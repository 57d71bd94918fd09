namespace Obsatia.Technics.Formula.Double
{
    internal class IF_SVT_IS_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("SVT")) holds = (double)arguments["SVT"];
            // Flag is 1 only for an SVT of exactly 1. Absent gives 0.
            if (holds.Equals(1)) result = 1;
            
            return result;
        }

    }
}
