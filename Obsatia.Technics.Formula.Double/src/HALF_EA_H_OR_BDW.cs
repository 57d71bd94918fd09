/*
 * Returns half of a width chosen from EAL, H1 or BDW. It falls back to 50, so the result is 25
 * when nothing usable is given.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_EA_H_OR_BDW : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 50;
            double EAL = 0;
            double BDW = 0;
            double H1 = 0;

            if (arguments.Contains("EAL")) EAL = (double)arguments["EAL"];
            if (arguments.Contains("BDW")) BDW = (double)arguments["BDW"];

            if (EAL > 0)
            {
                if (arguments.Contains("H1")) H1 = (double)arguments["H1"];
                // With EAL 40 and H1 60 the value is min(50, 60) = 50, and the result is 25. A
                // missing or zero H1 keeps the 50 default.
                if (H1 > 0) result = System.Math.Min((EAL * 1.25), H1);
            }
            else
            {
                // BDW is used only when EAL is zero, negative or absent.
                if (BDW > 0) result = BDW;
            }

            return result / 2;
        }
    }
}
