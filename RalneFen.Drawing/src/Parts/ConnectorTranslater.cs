/*
 * Maps a Revit connector to a numeric port on a solution element node. It pairs the node with a
 * drawing object built from the connector's owner and asks that pair for the port.
 */
using System;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Exceptions;

using RalneFen.SolutionBuilder.Definitions.Solution;

namespace RalneFen.Drawing.Parts
{
    class ConnectorTranslater
    {
        public static int GetElementConnectorPort(Connector revitConnector, ElementNode elementNode)
        {
            try
            {
                NodeObject nodeObject = new NodeObject();
                nodeObject.Node = elementNode;
                nodeObject.Object = new DrawingObject(revitConnector.Owner);
                return nodeObject.GetPort(revitConnector);
            }
            catch(Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                return 0;
            }
        }
    }
}
