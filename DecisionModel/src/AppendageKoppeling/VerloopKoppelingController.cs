/*
 * Gathers catalog parts of reducer-coupling, reducer and coupling type that match a connection
 * method and dimension on port 1 or port 2, or returns a single test part instead. For each type,
 * port-1 matches come first, followed by port-2 matches whose part id was not already found.
 * Generic parts have missing connector dimensions filled from Dimension or DefaultDIA2. The
 * private Parts field carries each type's result from the private GetParts to the public one.
 */
using System;
using System.Linq;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.AppendageKoppeling;

namespace DecisionModel.AppendageKoppeling
{
    public class VerloopKoppelingController
    {
        public ShapeDimension Dimension;

        public ShapeDimension DefaultDIA2;

        public ConnectionMethod ConnectionMethod;

        public PipeSystem PipeSystem;
        public PartFamily PartFamily;
        public Manufacturer Manufacturer;
        public SubType Subtype;
        public PressureIncrement Pressure;

        /// <summary>
        /// Fixed query arguments, passed unchanged to every catalog lookup together with the public
        /// filter fields.
        /// </summary>
        private double angle = 0.0;

        private bool generic = false;

        private NodeImplementationCollection nodeImplementations = null;

        private PartController controller;

        private PartCollection Parts;

        public Part TestPart = null;

        public PartCollection GetParts()
        {
            // The result is built by type, in the order reducer coupling, reducer, coupling.
            PartCollection parts = new PartCollection();

            if (TestPart == null)
            {
                controller = new PartController();
                PartType type = PartType.ReducerCoupling;
                GetParts(type);
                parts.Add(Parts);
                type = PartType.Reducer;
                GetParts(type);
                parts.Add(Parts);
                type = PartType.Coupling;
                GetParts(type);
                parts.Add(Parts);
            }
            else
            {
                // The test path makes no catalog query; it only fills the test part's dimensions.
                SetTestDimensions();
                parts.Add(TestPart);
            }

            return parts;
        }

        private void GetParts(PartType type)
        {
            int port = 1;
            Parts = controller.GetParts(
                port,
                Dimension,
                ConnectionMethod,
                angle,
                type,
                PipeSystem,
                PartFamily,
                generic,
                Manufacturer,
                nodeImplementations,
                Subtype,
                Pressure
            );

            // Part ids from the port-1 query keep a part that matches on both ports from appearing
            // twice, and that part keeps its port-1 dimensions.
            PartIdCollection foundParts = new PartIdCollection();

            foreach (Part part in Parts)
            {
                SetDimensions(port, part);
                foundParts.Add(part.PartId);
            }


            port = 2;
            PartCollection foundPartCollection = controller.GetParts(
                port,
                Dimension,
                ConnectionMethod,
                angle,
                type,
                PipeSystem,
                PartFamily,
                generic,
                Manufacturer,
                nodeImplementations,
                Subtype,
                Pressure
            );

            foreach (Part part in foundPartCollection)
            {
                if (!foundParts.Contains(part.PartId))
                {
                    SetDimensions(port, part);
                    Parts.Add(part);
                }
            }
        }

        /// <summary>
        /// Acts only on parts whose NodeImplementation is General, and only on connectors without a
        /// dimension. The connector on the queried port takes Dimension, and the others take
        /// DefaultDIA2, each only when the shape value matches. For example, on a port-2 match the
        /// second connector gets Dimension and the first gets DefaultDIA2.
        /// </summary>
        private void SetDimensions(int port, Part part)
        {
            if (part.NodeImplementation != null)
            {
                if (part.NodeImplementation.General)
                {
                    foreach (Connector connector in part.GetConnectors())
                    {
                        if (connector.Dimension.IsNull())
                        {
                            if (connector.Port == port)
                                {
                                    if (connector.Dimension.ShapeValue == Dimension.ShapeValue)
                                        connector.Dimension = Dimension;
                                }
                            else
                                {
                                    if (connector.Dimension.ShapeValue == DefaultDIA2.ShapeValue)
                                        connector.Dimension = DefaultDIA2;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks port 1 and then port 2, and fills dimensions using the first port whose
        /// connection method code matches, then stops.
        /// </summary>
        private void SetTestDimensions()
        {
            for (int port = 1; port < 3; port++)
            {
                Connector connector = TestPart.GetConnector(port);
                if (connector != null)
                {
                    if (connector.ConnectionMethod.Code == ConnectionMethod.Code)
                    {
                        SetDimensions(port, TestPart);
                        break;
                    }
                }
            }
        }
    }
}
