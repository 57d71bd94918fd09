using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Obsatia.Technics.Geometry;
using RalneFen.Drawing;
using RalneFen.Util;

namespace RalneFen.CADConversion
{
    /// <summary>
    /// Places the working object's catalogue part in the world: its transform (feet) and the metric matrix
    /// (translation in mm) the export writes.
    /// </summary>
    internal class PartDisplacer
    {
        private readonly UIApplication m_uiApplication;

        public PartDisplacer(UIApplication uiApplication)
        {
            m_uiApplication = uiApplication;
        }

        public DrawingObject WorkingObject { get; set; }

        /// <summary>
        /// The part's frame: a segment starts at its first end with X along it; a family instance has its
        /// transform without pre-rotations.
        /// </summary>
        public Transform Transform
        {
            get
            {
                if (WorkingObject == null)
                {
                    return Transform.Identity;
                }

                LocationCurve location = WorkingObject.Element?.Location as LocationCurve;
                if (WorkingObject.IsMepCurve() && location != null)
                {
                    XYZ start = location.Curve.GetEndPoint(0);
                    XYZ xAxis = (location.Curve.GetEndPoint(1) - start).Normalize();
                    XYZ zAxis = xAxis.IsAlmostEqualTo(XYZ.BasisZ) || xAxis.IsAlmostEqualTo(XYZ.BasisZ.Negate()) ? XYZ.BasisX : XYZ.BasisZ;
                    XYZ yAxis = zAxis.CrossProduct(xAxis).Normalize();
                    Transform t = Transform.Identity;
                    t.Origin = start;
                    t.BasisX = xAxis;
                    t.BasisY = yAxis;
                    t.BasisZ = xAxis.CrossProduct(yAxis);
                    return t;
                }

                bool usedPreRotation = false;
                return WorkingObject.GetTransform(ref usedPreRotation);
            }
        }

        public Matrix GetMetricMatrix()
        {
            return GetMetricMatrix(Transform);
        }

        public Matrix GetMetricMatrix(Transform transform)
        {
            return TransformBuilder.Convert(transform);
        }
    }
}
