using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Hald a retention parameter by the 5/9th of the height of the cabinet
    /// </summary>
    public class FIVE_NINTH_H : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Parameter
            DoubleParameter pH = new DoubleParameter("H", 41, arguments);

            // Calculate 5/9th of H
            return (double)pH * 5 / 9;
        }
    }
}
