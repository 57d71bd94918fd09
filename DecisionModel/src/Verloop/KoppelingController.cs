/*
 * Finds coupling parts whose connectors all carry one requested shape dimension. GetParts takes
 * its candidates either from the two injectable test parts or from a PartController query for
 * couplings on port 1. It then gives the requested dimension to any empty connector of a general
 * node implementation whose shape value matches. Finally it keeps only the parts that pass
 * CheckDimensions. The port field is shared by the query and the check, so both judge the same
 * side of the part.
 */
using Obsatia.Technics.Catalog;
using Preferences = Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Verloop
{
    public class KoppelingController
    {
        // Parameters

        public ShapeDimension Dimension;
        public ConnectionMethod ConnectionMethod;
        public Preferences::PipeSystem PipeSystem;
        public Preferences::PartFamily PartFamily;
        public Manufacturer Manufacturer;
        public SubType Subtype;
        public PressureIncrement Pressure;
        /// <summary>
        /// Only couplings are queried; the type never changes in this class.
        /// </summary>
        private PartType type = PartType.Coupling;
        private int port = 1;
        /// <summary>
        /// angle, generic and nodeImplementations are never assigned here, so the query always
        /// receives 0, false and null for them.
        /// </summary>
        private double angle;
        private bool generic;
        private NodeImplementationCollection nodeImplementations;

        // Test

        public Part TestPart, TestPart2;

        // Methods

        public PartCollection GetParts()
        {
            PartCollection tempParts;
            // The test branch bypasses the catalog query entirely whenever either test part is
            // set.
            if (Test())
            {
                tempParts = TestParts();
            }
            else
            {
                PartController partController = new PartController();
                port = 1;
                tempParts = partController.GetParts(port, Dimension, ConnectionMethod, angle, type,
                    PipeSystem, PartFamily, generic, Manufacturer, nodeImplementations, Subtype, Pressure);
            }
            // Filling empty dimensions must come before the check, or general parts with blank
            // connectors would all be rejected.
            foreach (Part temPpart in tempParts)
            {
                SetDimension(temPpart);
            }

            PartCollection parts = new PartCollection();
            foreach (Part temPpart in tempParts)
            {
                if (CheckDimensions(temPpart))
                {
                    parts.Add(temPpart);
                }
            }

            return parts;
        }
        void SetDimension(Part part)
        {
            if (part.NodeImplementation != null && part.NodeImplementation.General == true)
            {
                foreach (Connector connector in part.GetConnectors())
                {
                    if (connector.Dimension.IsNull())
                    {
                        if (connector.Dimension.ShapeValue == Dimension.ShapeValue)
                        {
                            connector.Dimension = Dimension;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All connectors must equal Dimension, and there must be at least one connector on port
        /// and one on another port. For example, connectors on ports 1 and 2 that both equal
        /// Dimension give true, while a part with only a port-1 connector gives false because
        /// connection2 stays false.
        /// </summary>
        bool CheckDimensions(Part part)
        {
            bool connection1 = false;
            bool connection2 = false;
            foreach (Connector connector in part.GetConnectors())
            {
                if (connector.Port == port)
                {
                    connection1 = (connector.Dimension == Dimension);
                    if (!connection1)
                    {
                        return false;
                    }
                }
                else
                {
                    connection2 = (connector.Dimension == Dimension);
                    if (!connection2)
                    {
                        return false;
                    }
                }
            }
            return (connection1 & connection2);
        }

        bool Test()
        {
            return (TestPart != null || TestPart2 != null);
        }

        PartCollection TestParts()
        {
            PartCollection parts = new PartCollection();
            if (TestPart != null)
            {
                // Only connector 1 is compared; the other connectors are judged later by
                // CheckDimensions.
                if (TestPart.GetConnector(1).Dimension == Dimension)
                {
                    parts.Add(TestPart);
                }
                else if (TestPart.NodeImplementation != null
                    && TestPart.NodeImplementation.General == true)
                {
                    if (TestPart.GetConnector(1).Dimension.IsNull())
                    {
                        // A clone is added so that SetDimension later fills the copy's connectors
                        // and the caller's test part is not changed.
                        Part clonedPart = TestPart.CloneValues();
                        parts.Add(clonedPart);
                    }
                }
            }
            if (TestPart2 != null)
            {
                if (TestPart2.GetConnector(1).Dimension == Dimension)
                {
                    parts.Add(TestPart2);
                }
                else if (TestPart2.NodeImplementation != null
                    && TestPart2.NodeImplementation.General == true)
                {
                    if (TestPart2.GetConnector(1).Dimension.IsNull())
                    {
                        Part clonedPart = TestPart2.CloneValues();
                        parts.Add(clonedPart);
                    }
                }
            }
            return parts;
        }
    }
}
