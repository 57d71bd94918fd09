/*
 * Holds the target element id, position and direction of a connection.
 */
using Autodesk.Revit.DB;

namespace RalneFen.Drawing.Parts
{
    class Connection
    {
        public ElementId ToElementId;
        public XYZ ToPosition;
        public XYZ ToDirection;
    }
}
