/*
 * Produces couplings whose connectors all have the requested Dimension and whose connection
 * methods all have the requested contra method. Callers set the public fields first. GetParts then
 * either queries the catalog with those fields or, when TestPart is set, uses only that part. Each
 * candidate gets its blank dimensions filled in before the dimension check and the
 * connection-method check.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.OvergangsKoppeling
{
    public class ContraKoppelingController
    {
        PartType type = PartType.Coupling;
        /// <summary>
        /// This port goes to the catalog query, and CheckDimension treats it apart from the other
        /// ports.
        /// </summary>
        int port = 1;
        public ShapeDimension Dimension;
        public ConnectionMethod ContraMethod;
        public PipeSystem PipeSystem;
        public PartFamily PartFamily;
        double angle;
        public Manufacturer Manufacturer;
        bool generic;
        NodeImplementationCollection nodeImplementations;
        public SubType Subtype;
        public PressureIncrement Pressure;
        public Part TestPart;

        public PartCollection GetParts()
        {
            PartCollection parts;
            PartCollection collection = new PartCollection();

            if (TestPart == null)
            {
                // Without a contra method no query is made and the result is empty. This guard is
                // skipped when TestPart is set.
                if (ContraMethod == null)
                    return collection;

                PartController controller = new PartController();
                parts = controller.GetParts(
                        port,
                        Dimension,
                        null,
                        angle,
                        type,
                        PipeSystem,
                        PartFamily,  // part family
                        generic,
                        Manufacturer,
                        nodeImplementations,
                        Subtype,
                        Pressure);
            }
            else
            {
                parts = new PartCollection();
                parts.Add(TestPart);
            }
            foreach (Part part in parts)
            {
                SetDimension(part);
                if (CheckDimension(part))
                {
                    if (CheckConnectionMethod(part))
                        collection.Add(part);
                }
            }
            return collection;
        }

        void SetDimension(Part part)
        {
            // Only parts with a general node implementation are changed. A connector whose
            // dimension is null but has the same shape value as Dimension takes over Dimension, so
            // the exact comparison in CheckDimension can pass.
            if (part.NodeImplementation != null)
            {
                if (part.NodeImplementation.General)
                {
                    foreach (Connector connector in part.GetConnectors())
                    {
                        if (connector.Dimension.IsNull())
                        {
                            if (connector.Dimension.ShapeValue == Dimension.ShapeValue)
                                connector.Dimension = Dimension;
                        }
                    }
                }
            }
        }

        bool CheckDimension(Part part)
        {
            bool portOk = false;
            bool remaining = false;

            // Every connector must equal Dimension. The flags also require one connector on port 1
            // and one elsewhere. For example, ports 1 and 2 that both match give true, while a
            // single connector on port 1 gives false.
            foreach (Connector connector in part.GetConnectors())
            {
                if (connector.Port == port)
                {
                    portOk = (connector.Dimension == Dimension);
                    if (!portOk)
                        return false;
                }
                else
                {
                    remaining = (connector.Dimension == Dimension);
                    if (!remaining)
                        return false;
                }
            }
            return (portOk && remaining);
        }

        bool CheckConnectionMethod(Part part)
        {
            // A connector with no connection method, or with no contra method, rejects the whole
            // part.
            foreach (Connector connector in part.Connectors)
            {
                if (connector.ConnectionMethod == null)
                    return false;

                if (connector.ConnectionMethod.ContraMethod == null)
                    return false;

                if (connector.ConnectionMethod.ContraMethod.Code != ContraMethod.Code)
                    return false;
            }
            return true;
        }

    }
}
