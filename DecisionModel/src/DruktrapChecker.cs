/*
 * Decides whether a part's pressure increment is compatible with the header's. It maps each
 * increment, connection method and dimension triple to a compatibility code and compares the two
 * codes. With Testing set, the increment codes are compared directly instead.
 */
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;

namespace DecisionModel
{
    public class DruktrapChecker
    {
        public PressureIncrement DTAPP;  
        public ConnectionMethod AANSL_APP;
        public ShapeDimension DIA_APP;
        public PressureIncrement DTHS;
        public ConnectionMethod AANSL_HS;
        public ShapeDimension DIA_HS;

        public PressureCompatibilityCollection m_pressureCompatibilities = null;

        public bool Testing;

        public bool IsCompatibel()
        {
            if (Testing)
            {
                return DTAPP.Code == DTHS.Code;
            }

            // The table is loaded on the first real check and reused after that; a table assigned
            // from outside is kept.
            if (m_pressureCompatibilities == null)
            {
                PressureCompatibilityController pressureCompatibitityController = new PressureCompatibilityController();
                m_pressureCompatibilities = pressureCompatibitityController.GetCompatibilityCodes();
            }

            // compatibiliteits-code hulpstuk ophalen dat aanwe/af is
            var dtAPPCode = m_pressureCompatibilities.GetCompatibilityCode(DTAPP, AANSL_APP, DIA_APP);
            var dtHSCode  = m_pressureCompatibilities.GetCompatibilityCode(DTHS, AANSL_HS, DIA_HS);

            return dtAPPCode == dtHSCode;
        }
    }
}
