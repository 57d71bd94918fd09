/*
 * Converts between RalneFen XYZInfo and Revit XYZ points in both directions, mapping null to the
 * origin so callers always get a point back.
 */
namespace Galritra.Revit
{
    public static class XYZInfoExtensions
    {
        public static Autodesk.Revit.DB.XYZ GetXYZ(this RalneFen.Definitions.XYZInfo xyzInfo)
        {
            return xyzInfo == null ? Autodesk.Revit.DB.XYZ.Zero : new Autodesk.Revit.DB.XYZ(xyzInfo.X, xyzInfo.Y, xyzInfo.Z);
        }

        public static RalneFen.Definitions.XYZInfo GetXYZInfo(this Autodesk.Revit.DB.XYZ xyz)
        {
            return xyz == null ? new RalneFen.Definitions.XYZInfo(0, 0, 0) : new RalneFen.Definitions.XYZInfo(xyz.X, xyz.Y, xyz.Z);
        }
    }
}
