using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Half of BDLH plus half of BDHWA
    /// </summary>
    public class HALF_BDLH_PLUS_HALF_BDHWA : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Parameter
            DoubleParameter bdlh = new DoubleParameter("BDLH", 80, arguments);
            DoubleParameter bdhwa = new DoubleParameter("BDHWA", 43.5, arguments);

            // Calculate half of BDLH plus half of BDHWA
            return (double)bdlh / 2.0 + (double)bdhwa / 2.0;
        }
    }
}
