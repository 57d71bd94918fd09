/*
 * Places one instance of a family type into the document of the UI document passed to the
 * constructor, picking the creation call from the family's placement type. DrawSymbol reads only
 * the transform's origin. The curve-based, structural and hosted cases build a 3-foot line along
 * the X axis from that origin, and the hosted case first creates a wall on that line to act as
 * host. The result is then checked, and when a level is given its id is written into several level
 * parameters. Because these calls create elements, they need an open transaction on that document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.Logging;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Helper class for placing elements.
    /// </summary>
    public class PlacementHelper
    {
        /// <summary>
        /// Set once by the constructor. Every call works on this UI document's Document and, for
        /// view-based cases, on its active view.
        /// </summary>
        private UIDocument _uiDocument;

        public PlacementHelper(UIDocument uiDocument)
        {
            _uiDocument = uiDocument;
        }

        public FamilyInstance DrawSymbol(FamilySymbol familySymbol, Transform transform, Level level)
        {
            FamilyInstance familyInstance = null;
            // Only the translation of the transform is used; its rotation and scale never affect
            // placement.
            XYZ xyz = transform.Origin;

            familySymbol.ActivateFamilySymbol();
            Document document = _uiDocument.Document;

            switch (familySymbol.Family.FamilyPlacementType)
            {
                case FamilyPlacementType.CurveBasedDetail:
                    // Line-based detail families belong to a view, so the same 3-foot line is placed in the active view.
                    familyInstance = document.Create.NewFamilyInstance(Line.CreateBound(xyz, xyz.Add(XYZ.BasisX.Multiply(3.0))), familySymbol, document.ActiveView);
                    break;
                case FamilyPlacementType.CurveBased:
                    Curve curve = new Creation(document).CreateLineBound(xyz, xyz.Add(XYZ.BasisX.Multiply(3.0)));
                    familyInstance = document.Create.NewFamilyInstance(curve, familySymbol, level, StructuralType.NonStructural);
                    break;
                case FamilyPlacementType.CurveDrivenStructural:
                    // The category id is cast to the built-in category enum to choose the
                    // structural type: a column category gives Column, a foundation category gives
                    // Footing, and any other category stays Beam.
                    BuiltInCategory builtInCategory = (BuiltInCategory)familySymbol.Family.GetFamilyCategory().Id.IntegerValue;
                    StructuralType structuralType = StructuralType.Beam;
                    if (builtInCategory == BuiltInCategory.OST_StructuralColumns)
                    {
                        structuralType = StructuralType.Column;
                    }
                    else
                    {
                        if (builtInCategory == BuiltInCategory.OST_StructuralFoundation)
                        {
                            structuralType = StructuralType.Footing;
                        }
                    }
                    Curve curve2 = new Creation(document).CreateLineBound(xyz, xyz.Add(XYZ.BasisX.Multiply(3.0)));
                    familyInstance = document.Create.NewFamilyInstance(curve2, familySymbol, level, structuralType);
                    break;
                case FamilyPlacementType.OneLevelBasedHosted:
                    {
                        Curve curve3 = new Creation(document).CreateLineBound(xyz, xyz.Add(XYZ.BasisX.Multiply(3.0)));
                        // A new wall is created along the 3-foot line on the given level so the
                        // hosted instance has a host; the false argument makes the wall
                        // non-structural.
                        Wall wall = Wall.Create(document, curve3, level.Id, false);
                        // The instance is placed at the origin, which is the start point of the
                        // new wall's location line.
                        familyInstance = document.Create.NewFamilyInstance(xyz, familySymbol, wall, level, StructuralType.NonStructural);
                    }
                    break;
                case FamilyPlacementType.ViewBased:
                    familyInstance = document.Create.NewFamilyInstance(xyz, familySymbol, document.ActiveView);
                    break;
                default:
                    // With a level, the point is made relative to the level's elevation: an origin
                    // Z of 10 on a level at elevation 4 gives a placement Z of 6. Without a level,
                    // the origin is used as it is.
                    XYZ placementPoint = (!(level != null)) ? xyz : xyz.Subtract(new XYZ(0.0, 0.0, level.Elevation));
                    familyInstance = document.Create.NewFamilyInstance(placementPoint, familySymbol, level, StructuralType.NonStructural);
                    break;
            }

            // If the check fails, the method returns null instead of the created instance, so
            // callers must handle null.
            if (!familyInstance.isValid())
            {
                return null;
            }

            // The same level id is written to five built-in level parameters. This step is skipped
            // when no level is passed.
            if (level != null)
            {
                familyInstance.SetParamValue(RevitBuiltInParameter.FAMILY_LEVEL_PARAM, level.Id);
                familyInstance.SetParamValue(RevitBuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM, level.Id);
                familyInstance.SetParamValue(RevitBuiltInParameter.RBS_START_LEVEL_PARAM, level.Id);
                familyInstance.SetParamValue(RevitBuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, level.Id);
                familyInstance.SetParamValue(RevitBuiltInParameter.SCHEDULE_LEVEL_PARAM, level.Id);
            }

            return familyInstance;
        }

    }
}
