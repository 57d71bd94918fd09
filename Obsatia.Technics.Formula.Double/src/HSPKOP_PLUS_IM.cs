/*
 * Returns the sum of HSPKOP and IM, counting an absent argument as 0, so IM alone is returned as
 * is.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HSPKOP_PLUS_IM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HSPKOP = 0;
            double IM = 0;

            if (arguments.Contains("HSPKOP")) HSPKOP = (double)arguments["HSPKOP"];
            if (arguments.Contains("IM")) IM = (double)arguments["IM"];

            return HSPKOP + IM;
        }
    }
}
