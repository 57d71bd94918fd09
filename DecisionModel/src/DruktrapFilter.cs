/*
 * Narrows Parts in place in up to two passes through one PartSelector. The first pass drops parts
 * that fail the system increment DTSYS. The second drops parts whose increment is not compatible
 * with DTAPP for AANSL and DIA. Each pass runs only when its increment is set and Parts is
 * non-empty, so the second pass sees only what the first left.
 */
using Obsatia.Technics.Catalog;
using DecisionModel.Selectie;

namespace DecisionModel
{
    public class DruktrapFilter
    {
        public PressureIncrement DTSYS;
        public PressureIncrement DTAPP;
        public ConnectionMethod AANSL;
        public ShapeDimension DIA;
        public PartCollection Parts;
        public bool Testing;

        private PartSelector PartSelector = new PartSelector();
        /// <summary>
        /// One checker is reused for every run, so its compatibility table is loaded only once.
        /// </summary>
        DruktrapChecker m_druktrapChecker = new DruktrapChecker();
        
        public void FilterPressureIncrement() 
        {
            if (DTSYS != null)
            {
                if (Parts != null && Parts.Count != 0)
                {
                    PartSelector.Specification = new PressureIncrementSpecification(DTSYS);
                    PartSelector.Parts = Parts;
                    PartSelector.RemoveUnselected();
                }
            }

            if (DTAPP != null)
            {
                if (Parts != null && Parts.Count != 0)
                {
                    var specificatie = new DruktrapCompatibiliteitSpecificatie(
                                                                m_druktrapChecker, 
                                                                DTAPP, AANSL, DIA);
                    specificatie.Testing = Testing;
                    PartSelector.Specification = specificatie;
                    PartSelector.Parts = Parts;
                    PartSelector.RemoveUnselected();
                }
            }
        }        
    }
}
