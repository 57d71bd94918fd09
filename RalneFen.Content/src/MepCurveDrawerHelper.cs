using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using RalneFen.Definitions;

namespace RalneFen.Content
{
    /// <summary>Draws fittings on MEP curves.</summary>
    internal static class MepCurveDrawerHelper
    {
        /// <summary>
        /// Places the tap (a fitting family of the container) on the MEP curve, hosted by it, at the point of the
        /// curve nearest to the picked point. Null when the curve has no location curve.
        /// </summary>
        public static FamilyInstance GenerateTapOnMepCurve(MEPCurve mepCurve, FamilySymbol familySymbol, XYZ pickedPoint, FamilyContainer familyContainer)
        {
            Curve curve = (mepCurve?.Location as LocationCurve)?.Curve;
            if (curve == null || familySymbol == null)
            {
                return null;
            }

            if (!familySymbol.IsActive)
            {
                familySymbol.Activate();
            }
            XYZ pointOnCurve = curve.Project(pickedPoint).XYZPoint;
            return mepCurve.Document.Create.NewFamilyInstance(pointOnCurve, familySymbol, mepCurve, StructuralType.NonStructural);
        }
    }
}
