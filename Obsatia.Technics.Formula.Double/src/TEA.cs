using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// =IF(TH18=0;Q18*0,6;TH18)
    /// 
    /// Parameters
    /// TEA
    /// HD
    /// 
    /// Results
    /// the assigned value or parameter value or HD * 0.6
    /// </summary>
    internal class TEA : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double TEA = 0.0;
            if (arguments.Contains("TEA"))
            {
                TEA = (double) arguments["TEA"];
            }

            // Both a missing TEA and an explicit 0 fall back to 0.6 * HD. Example: HD 50 gives 30.
            // Without HD the result stays 0.
            if (TEA.Equals(0.0))
            {
                if (arguments.Contains("HD"))
                {
                    TEA = (double) arguments["HD"]*0.6;
                }
            }

            return TEA;
        }
    }
}
