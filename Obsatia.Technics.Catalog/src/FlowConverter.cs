using System;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// 
    /// <remarks>
    /// Voor de toepassing van het conversie is gerekend met het gegeven 
    /// dat de stroming 0.203 l/m2 x s bedraagt
    /// 
    /// Om het afvoervermogen eenvoudig te kunnen bepalen volgens de TGB methode kunnen de
    /// eenheden fixtures, drinking water equivalent en sewer equivalent met eenvoudige formules
    /// worden omgerekend in liters per seconde
    /// - Fixtures		Qww = 0.083 sqrt(Nfu) 
    /// - DWE			Qww = 0.417 sqrt4(DWE)
    /// - SE			Qww = 0.811 sqrt(SE)
    /// 
    /// </remarks>
    /// </summary>
    public class FlowConverter
    {
        #region Private Members
        /// <summary>
        /// Static, so setting DisplayUnits on any instance changes the units for every
        /// FlowConverter.
        /// </summary>
        private static FlowUnits m_displayUnits = FlowUnits.ls;
        #endregion
        public FlowConverter()
        {
        }
        #region Public Properties
        /// <summary>
        /// convert data that is read by the user back to SI base units;
        /// </summary>
        /// <param name="value"></param>
        /// <param name="currentUnits"></param>
        /// <returns></returns>
        private static double ToBase(double value, FlowUnits currentUnits)
        {
            // Units not listed, including ls, pass through unchanged as litres per second.
            double returnValue = value;
            switch (currentUnits)
            {
                case FlowUnits.m3h:
                    // 1 m3/h is 1000 l over 3600 s, about 0.278 l/s; for example 10 m3/h becomes
                    // 2.78 l/s.
                    returnValue = value * 0.278;
                    break;
                case FlowUnits.TE:
                    {
                        // Flow grows with the square root of the unit count: 100 TE gives 0.083 *
                        // 10 = 0.83 l/s. Negative input gives NaN.
                        returnValue = 0.083 * Math.Sqrt(value);
                    }
                    break;
                case FlowUnits.SE:
                    {
                        // Square root: 16 SE gives 0.811 * 4 = 3.244 l/s, as the header lists
                        // for SE.
                        returnValue = 0.811 * Math.Sqrt(value);
                    }
                    break;
            }

            return returnValue;
        }
        /// <summary>
        /// get the displaywaarde volgens display eenheden
        /// </summary>
        /// <returns></returns>
        private static double ToDisplay(double value)
        {
            return ToDisplay(value, m_displayUnits);
        }

        private static double ToDisplay(double value, FlowUnits displayUnits)
        {
            double returnValue = value;
            switch (displayUnits)
            {
                case FlowUnits.m3h:
                    // 3.6 is 3600 s / 1000 l, the inverse of the m3h factor in ToBase; 0.278 is
                    // rounded, so a round trip drifts by about 0.1 percent.
                    returnValue = value * 3.6;
                    break;
                case FlowUnits.TE:
                    {
                        // Inverse of the TE formula in ToBase: 0.83 l/s gives (0.83 / 0.083)^2 =
                        // 100.
                        returnValue = Math.Pow(value / 0.083, 2);
                    }
                    break;
                case FlowUnits.SE:
                    {
                        // Inverse of the SE formula in ToBase: 3.244 l/s gives (3.244 / 0.811)^2 =
                        // 16.
                        returnValue = Math.Pow(value / 0.811, 2);
                    }
                    break;
            }
            return returnValue;
        }
        public FlowUnits DisplayUnits
        {
            get { return m_displayUnits; }
            set { m_displayUnits = value; }
        }
        #endregion
    }
}
