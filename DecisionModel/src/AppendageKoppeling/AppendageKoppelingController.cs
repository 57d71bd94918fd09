/*
 * Finds candidate coupling parts and fills in missing connector dimensions on them. GetParts
 * either queries PartController with criteria copied into a reused CouplingApplication, or wraps
 * TestPart alone. Each returned part then passes through SetDimensions, which takes the first of
 * ports 1 and 2 whose connection method fits ToConnectionMethod. Null connector dimensions with a
 * matching shape value then get DefaultDimension on that port and DefaultDIA2 on the other ports.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.AppendageKoppeling
{
    public class AppendageKoppelingController
    {
        public PartType ToType;
        public ConnectionMethod ToConnectionMethod;
        public int ToPort;
        public bool VOORKEURDIRECTEKOP;
        public ShapeDimension DefaultDIA2;
        public ShapeDimension DefaultDimension;
        /// <summary>
        /// When set, GetParts skips the catalogue query and returns only this part, after
        /// dimensioning it.
        /// </summary>
        public Part TestPart;
        public PartCollection GetParts()
        {
            PartIdCollection partIdCollection = new PartIdCollection();
            PartCollection parts;

            if (TestPart == null)
            {
                // The one couplingApplication instance is reassigned on every call, so the query
                // always uses the current field values.
                couplingApplication.ToType = ToType;
                couplingApplication.ToConnectionMethod = ToConnectionMethod;
                couplingApplication.ToPort = ToPort;
                couplingApplication.VOORKEURDIRECTEKOP = VOORKEURDIRECTEKOP;

                PartController con = new PartController();
                parts = con.GetCouplingParts(couplingApplication);

                foreach (Part part in parts)
                {
                    SetDimensions(part);
                }
            }
            else
            {
                SetDimensions(TestPart);
                parts = new PartCollection();
                parts.Add(TestPart);
            }

            return parts;
        }

        private void SetDimensions(Part part)
        {
            // Only parts with a general node implementation are dimensioned; any other part is
            // returned unchanged.
            if (part.NodeImplementation != null
                && part.NodeImplementation.General == true)
            {
                // Only ports 1 and 2 are tried, and the break makes port 1 win when both fit.
                for (int port = 1; port < 3; port++)
                {
                    Connector conn = part.GetConnector(port);

                    if (conn != null && conn.ConnectionMethod != null
                        && conn.ConnectionMethod.Fits(ToConnectionMethod))
                    {
                        SetDimensions(port, part);
                        break;
                    }
                }
            }

            return;
        }


        private void SetDimensions(int port, Part part)
        {
            foreach (Connector conn in part.GetConnectors())
            {

                // Connectors that already carry a dimension are never changed; a null one is
                // filled only when its shape value equals the default's, e.g. with port 1 matched,
                // port 1 may take DefaultDimension and port 2 DefaultDIA2.
                if (conn.Dimension.IsNull())
                {
                    if (conn.Port == port)
                    {
                        if (conn.Dimension.ShapeValue == DefaultDimension.ShapeValue)
                        {
                            conn.Dimension = DefaultDimension;
                        }
                    }
                    else
                    {
                        if (conn.Dimension.ShapeValue == DefaultDIA2.ShapeValue)
                        {
                            conn.Dimension = DefaultDIA2;
                        }
                    }
                }
            }
            return;
        }


        private CouplingApplication couplingApplication = new CouplingApplication();

    }
}
