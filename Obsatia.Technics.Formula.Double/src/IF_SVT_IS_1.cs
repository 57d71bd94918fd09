namespace Obsatia.Technics.Formula.Double
{
    internal class IF_SVT_IS_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("SVT")) holds = (double)arguments["SVT"];
            // Returns 1 when SVT is absent or exactly 0.
            if (holds.Equals(0)) result = 1;
            
            return result;
        }

    }
}
