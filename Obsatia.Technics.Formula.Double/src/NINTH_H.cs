using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// 1/9th of the height of the cabinet
    /// </summary>
    public class NINTH_H : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Parameter
            DoubleParameter pH = new DoubleParameter("H", 41, arguments);

            // Calculate 1/9th of H
            return (double)pH / 9;
        }
    }
}
