/*
 * Collects reducer parts that connect Dimension on one side to DIA2 on the other. The port field
 * is shared state read by GetRawParts, SetDimensions and CheckDimensions. GetParts therefore runs
 * a first pass with port 1 as the Dimension side, then a second pass with port 2. Each raw part
 * first has its empty dimensions filled if it is general, and is then kept only if it passes the
 * check. PartIds accepted in the first pass are skipped in the second, so a part found in both
 * orientations appears once.
 */
using Obsatia.Technics.Catalog;
using Preferences = Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Verloop
{
    public class VerloopController
    {
        // Parameters

        public ShapeDimension Dimension;
        public ShapeDimension DIA2;
        public ConnectionMethod ConnectionMethod;
        public Preferences::PipeSystem PipeSystem;
        public Preferences::PartFamily PartFamily;
        public Manufacturer Manufacturer;
        public SubType Subtype;
        public PressureIncrement Pressure;
        PartType type = PartType.Reducer;
        int port = 1;
        double angle = 0.0;
        bool generic = false;
        NodeImplementationCollection nodeImplementations = null;

        // Internal input

        PartCollection parts;
        PartIdCollection partIds;
        PartCollection rawParts;

        // Test

        public Part TestPart, TestPart2;

        // Methods

        public PartCollection GetParts()
        {
            parts = new PartCollection();
            partIds = new PartIdCollection();
            // Port 1 must carry Dimension in this pass, and every other connector must carry DIA2.
            port = 1;
            rawParts = GetRawParts();
            foreach (Part part in rawParts)
            {
                Add(part);
            }
            // The second pass flips orientation so that reducers stored the other way round are
            // found too.
            port = 2;
            rawParts = GetRawParts();
            foreach (Part part in rawParts)
            {
                // Only this pass checks for ids already accepted; duplicates within the first pass
                // are not filtered.
                if (!partIds.Contains(part.PartId))
                {
                    Add(part);
                }
            }
            return parts;
        }

        PartCollection GetRawParts()
        {
            PartCollection returnValue;
            if (TestPart == null)
            {
                PartController partController = new PartController();
                returnValue = partController.GetParts(port, Dimension, ConnectionMethod, angle,
                    type, PipeSystem, PartFamily, generic, Manufacturer, nodeImplementations, Subtype, Pressure);
            }
            else
            {
                returnValue = GetTestParts();
            }
            return returnValue;
        }

        PartCollection GetTestParts()
        {
            PartCollection parts = new PartCollection();
            // With a connection method given, the test part is returned only when its connector on
            // the current port exists and has the same connection method code. TestPart2 is added
            // without that check.
            if (ConnectionMethod != null)
            {
                Connector testConnector = TestPart.GetConnector(port);
                if (testConnector == null)
                {
                    return parts;
                }
                if (testConnector.ConnectionMethod == null ||
                    testConnector.ConnectionMethod.Code != ConnectionMethod.Code)
                {
                    return parts;
                }
            }
            if (TestPart.PartId == null)
            {
                // Placeholder ids let the PartId check in the second pass skip a test part that
                // the first pass already accepted.
                TestPart.PartId = "TestPart";
            }
            parts.Add(TestPart);
            if (TestPart2 != null)
            {
                if (TestPart2.PartId == null)
                {
                    TestPart2.PartId = "TestPart2";
                }
                parts.Add(TestPart2);
            }
            return parts;
        }

        void Add(Part part)
        {
            SetDimensions(part);
            if (CheckDimensions(part))
            {
                parts.Add(part);
                partIds.Add(part.PartId);
            }
        }

        /// <summary>
        /// Empty connectors of general parts get a value by side. The connector on port receives
        /// Dimension and the others receive DIA2, each only when the shape value matches.
        /// </summary>
        void SetDimensions(Part part)
        {
            if (part.NodeImplementation != null && part.NodeImplementation.General == true)
            {
                foreach (Connector connector in part.GetConnectors())
                {
                    if (connector.Dimension.IsNull())
                    {
                        if (connector.Port == port)
                        {
                            if (connector.Dimension.ShapeValue == Dimension.ShapeValue)
                            {
                                connector.Dimension = Dimension;
                            }
                        }
                        else
                        {
                            if (connector.Dimension.ShapeValue == DIA2.ShapeValue)
                            {
                                connector.Dimension = DIA2;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// For example, with Dimension 110, DIA2 50 and port 2, a part with port 1 = 50 and port 2
        /// = 110 passes. The same part fails in the port-1 pass. A part without connectors, or
        /// without a connector on both sides, returns false.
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
                    connection2 = (connector.Dimension == DIA2);
                    if (!connection2)
                    {
                        return false;
                    }
                }
            }
            return (connection1 & connection2);
        }
    }
}
