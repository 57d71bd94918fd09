using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Half of DVH
    /// </summary>
    public class HALF_DVH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Parameter
            DoubleParameter pDVH = new DoubleParameter("DVH", 15, arguments);

            // Calculate half of DVH
            return (double)pDVH / 2.0;
        }
    }
}
