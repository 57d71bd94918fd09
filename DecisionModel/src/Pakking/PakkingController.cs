using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Pakking
{
    /// <summary>
    /// Looks up gasket candidates in the catalogue, or returns TestPart alone when one is set.
    /// </summary>
    public class PakkingController
    {
        #region Fields...

        #region Input...

        /// <summary>
        /// De gevraagde diameter.
        /// </summary>
        public ShapeDimension Dimension;

        /// <summary>
        /// De gevraagde aansluitmethode.
        /// </summary>
        public ConnectionMethod ConnectionMethod;

        /// <summary>
        /// The gewenste leidingsysteem van het pakkingstuk.
        /// </summary>
        public PipeSystem PipeSystem;

        /// <summary>
        /// The gewenste partfamily van het pakkingstuk.
        /// </summary>
        public PartFamily PartFamily;

        /// <summary>
        /// De gewenste fabrikant van het pakkingstuk.
        /// </summary>
        public Manufacturer Manufacturer;

        /// <summary>
        /// De gewenste drukincrement van het pakkingstuk.
        /// </summary>
        public PressureIncrement Pressure;

        /// <summary>
        /// De gewenste implementatie van het pakkingstuk
        /// </summary>
        public SubType Subtype = SubType.Gasket;

        // Het gewenste type van het pakkingstuk.
        private PartType type = PartType.Closure;

        /// <summary>
        /// De port die aan de partcontroller wordt doorgegeven.
        /// </summary>
        private int port = 1;

        /// <summary>
        /// De angle die aan de partcontroller wordt doorgegeven.
        /// </summary>
        private double angle = 0.0;

        /// <summary>
        /// Geeft aan dat de generic property van de part return parameter aanwezig moet zijn.
        /// </summary>
        private bool generic = false;

        // De ondersteunde implementaties.
        private NodeImplementationCollection nodeImplementations;

        #endregion

        /// <summary>
        /// De pakkingstuk die onafhankelijk van PartController wordt geretourneerd.
        /// </summary>
        public Part TestPart = null;

        #endregion

        #region Methods...

        /// <summary>
        /// Port 1 is reset before every lookup; the type is always Closure, angle 0 and generic
        /// false.
        /// </summary>
        public PartCollection GetParts()
        {
            PartIdCollection partIds = new PartIdCollection();

            PartCollection parts;
            if (TestPart == null)
            {
                PartController partController = new PartController();

                port = 1;
                parts = partController.GetParts(port, Dimension, ConnectionMethod, angle, type, PipeSystem, PartFamily, generic, Manufacturer, nodeImplementations, Subtype, Pressure);
            }
            else
            {
                // With a test part the catalogue is not consulted at all.
                parts = new PartCollection();
                parts.Add(TestPart);
            }

            return parts;
        }

        #endregion
    }
}
