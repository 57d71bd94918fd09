using Autodesk.Revit.DB;
using Obsatia.Technics.Catalog;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// The catalogue dimension (mm) of a pipe, duct or cable tray of the active document: its diameter,
    /// or its width and height with the rectangular shape code 1.
    /// </summary>
    public class ElementInfo
    {
        public ShapeDimension GetDimensionOfElement(ElementId elementId)
        {
            MEPCurve mepCurve = RevitLayerGlobal.RevObj.Document.GetElement(elementId) as MEPCurve;
            if (mepCurve == null)
            {
                return ShapeDimension.Null;
            }

            Parameter diameter = mepCurve.get_Parameter(mepCurve is Autodesk.Revit.DB.Plumbing.Pipe || mepCurve is Autodesk.Revit.DB.Plumbing.FlexPipe ? BuiltInParameter.RBS_PIPE_DIAMETER_PARAM : BuiltInParameter.RBS_CURVE_DIAMETER_PARAM);
            if (diameter != null && diameter.HasValue && diameter.AsDouble() > 0)
            {
                return new ShapeDimension(RalneFen.Util.Util.F2m(diameter.AsDouble()), 0, 0, 0);
            }

            Parameter width = mepCurve.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM);
            Parameter height = mepCurve.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM);
            return new ShapeDimension(0, RalneFen.Util.Util.F2m(height?.AsDouble() ?? 0), RalneFen.Util.Util.F2m(width?.AsDouble() ?? 0), 1);
        }
    }
}
