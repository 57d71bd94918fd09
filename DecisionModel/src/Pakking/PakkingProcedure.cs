/*
 * Chooses a gasket part for connector RESCONN and stores it in PAKDEF. Run clears PAKDEF and stops
 * if RESCONN needs no gasket. Otherwise it passes RESCONN's dimension and connection method and
 * the subtype SUBTPAK to PakkingController and takes the parts it returns. It then keeps only
 * parts with two ports and, if DT1 is set, only those with that pressure increment. The first part
 * left becomes PAKDEF.
 */
using Obsatia.Technics.Catalog;
using DecisionModel.Selectie;

namespace DecisionModel.Pakking
{
    public class PakkingProcedure
    {
        #region Fields...

        #region Input...

        /// <summary>
        /// De connector waar de pakking op aangesloten moet worden.
        /// </summary>
        public Connector RESCONN;

        /// <summary>
        /// Pressure increment to filter on; null skips that filter.
        /// </summary>
        public PressureIncrement DT1;

        public SubType SUBTPAK;
        
        #endregion

        #region Output...

        /// <summary>
        /// The gekozen pakkingstuk.
        /// </summary>
        public Part PAKDEF = null;

        #endregion

        #region Internal...

        /// <summary>
        /// Public so callers can set its other inputs, such as TestPart, before Run; GetParts
        /// overwrites only Subtype, ConnectionMethod and Dimension.
        /// </summary>
        public PakkingController PakkingController = new PakkingController();

        private PartCollection Parts;

        private PartSelector PartSelector = new PartSelector();

        #endregion

        #endregion

        #region Methods...

        public void Run()
        {
            // Clearing first means PAKDEF is null after any early return.
            Reset();

            if ( !GasketNeeded() )
                return;

            GetParts();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            SetGasket();
        }

        private void Reset()
        {
            PAKDEF = null;
        }

        private bool GasketNeeded()
        {
            return RESCONN.Gasket;
        }

        private void GetParts()
        {
            PakkingController.Subtype = SUBTPAK;
            PakkingController.ConnectionMethod = RESCONN.ConnectionMethod;
            PakkingController.Dimension = RESCONN.Dimension;

            Parts = PakkingController.GetParts();
        }

        private void FilterNumberOfConnectors()
        {
            PartSelector.Specification = new NumberOfPortsSpecification(2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void FilterPressureIncrement()
        {
            if (DT1 == null)
                return;

            PartSelector.Specification = new PressureIncrementSpecification(DT1);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void SetGasket()
        {
            // With no part left PAKDEF stays null; with several, collection order decides.
            if ( Parts.Count != 0 )
                PAKDEF = Parts[0];
        }

        #endregion
    }
}
