/*
 * Accepts a part when every connector that has a connection method uses the given method's code.
 * Connectors without a method are ignored.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class ConnectionMethodSpecification : PartSpecification
    {
        private ConnectionMethod m_connectionMethod;
        public ConnectionMethodSpecification(ConnectionMethod connectionMethod)
        {
            this.m_connectionMethod = connectionMethod;
        }
        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            ConnectorCollection connectors = part.GetConnectors();
            string code = m_connectionMethod.Code;

            // A single differing code rejects the part. A part with no connectors, or with no
            // connector that has a method, passes because nothing contradicts the code.
            foreach (Connector connector in connectors)
            {
                if (connector.ConnectionMethod != null)
                {
                    if (connector.ConnectionMethod.Code != code)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
