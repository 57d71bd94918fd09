/*
 * Collects the end connectors of an MEP element whose connected state matches a requested flag.
 * GetConnectors stores the element and flag in fields, then dispatches on the element kind. MEP
 * curves read their own connector manager, while family instances go through their MEP model.
 * Other element kinds, and family instances without an MEP model, yield an empty collection.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System.Collections.ObjectModel;

namespace RalneFen.Drawing.Parts
{
    class ElementConnectors
    {
        private Element m_startElement;
        private bool m_connected;
        Collection<Connector> m_connectors;

        public Collection<Connector> GetConnectors(Element startElement, bool connected)
        {
            m_startElement = startElement;
            m_connected = connected;
            // A fresh collection is made per call, so a collection returned by an earlier call is
            // not emptied by the Clear in a later one.
            m_connectors = new Collection<Connector>();
            
            GetConnectors();

            return m_connectors;
        }

        private void GetConnectors()
        {
            m_connectors.Clear();
            Element element = m_startElement;
            if (element is MEPCurve)
            {
                GetMEPCurveEndConnectors();
                return;
            }
            if (element is FamilyInstance)
            {
                GetFamilyEndConnectors();
                return;
            }
        }

        private void GetMEPCurveEndConnectors()
        {
            ConnectorManager connectorManager = ((MEPCurve)m_startElement).ConnectorManager;
            GetEndConnectors(connectorManager);
        }

        private void GetFamilyEndConnectors()
        {
            // A family instance without MEP data has a null MEPModel, and the result then stays
            // empty.
            MEPModel mepModel = ((FamilyInstance)m_startElement).MEPModel;
            if (null == mepModel)
            {
                return;
            }
            ConnectorManager connectorManager = mepModel.ConnectorManager;
            GetEndConnectors(connectorManager);
        }

        private void GetEndConnectors(ConnectorManager connectorManager)
        {
            foreach (Connector connector in connectorManager.Connectors)
            {
                // Only cable tray/conduit, HVAC and piping connectors of type End are kept.
                // Passing connected as true returns ends that are already joined, and false
                // returns the open ones.
                if (connector.Domain == Domain.DomainCableTrayConduit ||
                    connector.Domain == Domain.DomainHvac ||
                    connector.Domain == Domain.DomainPiping)
                {
                    if (connector.ConnectorType == ConnectorType.End)
                    {
                        if (connector.IsConnected == m_connected)
                        {
                            m_connectors.Add(connector);
                        }
                    }
                }
            }
        }
    }
}
