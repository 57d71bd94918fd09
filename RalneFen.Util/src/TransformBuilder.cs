/*
 * Builds Revit Transform objects and converts them to and from Obsatia Matrix values and 4x4
 * double arrays. A builder instance holds an origin, a primary direction and a width direction,
 * and ToTransform turns them into a frame. The static helpers need no instance state: they build
 * transforms from a displacement and a normal, express the difference between two transforms as
 * rotations plus a translation, and lay out the basis as columns with the origin in the last
 * column. Origins pass through Util.F2m on the way out of a Transform and through m2F, or
 * unchanged, on the way back.
 */
using Autodesk.Revit.DB;
using Obsatia.Technics.Geometry;

namespace RalneFen.Util
{
    public class TransformBuilder
    {
        /// <summary>
        /// With these defaults, ToTransform yields an identity transform.
        /// </summary>
        private XYZ m_origin = XYZ.Zero;
        private XYZ m_direction = XYZ.BasisX;
        private XYZ m_widthDirection = XYZ.BasisY;

        public TransformBuilder() { }

        public TransformBuilder(XYZ origin, XYZ direction, XYZ widthDirection)
        {
            m_origin = origin;
            m_direction = direction;
            m_widthDirection = widthDirection;
        }

        /// <summary>
        /// Transform origin
        /// </summary>
        public XYZ Origin
        {
            get { return m_origin; }
            set { m_origin = value; }
        }

        /// <summary>
        /// Direction in which the transform axis extends
        /// </summary>
        public XYZ Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }
        /// <summary>
        /// Direction in which the transform axis extends in width
        /// </summary>
        public XYZ WidthDirection
        {
            get { return m_widthDirection; }
            set { m_widthDirection = value; }
        }

        /// <summary>
        /// Only a LocationPoint updates the origin; any other Location, or null, leaves the
        /// previous origin in place.
        /// </summary>
        public void SetLocation(Location location)
        {
            if (!(location is LocationPoint point))
            {
                return;
            }

            m_origin = point.Point;
        }

        /// <summary>
        /// Provide a Revit API transform to be used elsewhere
        /// </summary>
        /// <returns></returns>
        public Transform ToTransform()
        {
            Transform output = Transform.Identity;

            // Normalising writes back through the properties, so each ToTransform call also
            // changes the builder's stored directions.
            Direction = Direction.Normalize();
            WidthDirection = WidthDirection.Normalize();

            // The third axis completes a right-handed frame: Direction (1,0,0) and WidthDirection
            // (0,1,0) give (0,0,1). WidthDirection is not adjusted, so the basis is orthonormal
            // only when the two inputs are perpendicular.
            var normal = Direction.CrossProduct(WidthDirection).Normalize();

            // Set global origin of the transform
            output.Origin = Origin;

            // This transform keeps a zero origin, so multiplying by it leaves Origin as the
            // result's origin and sets Direction, WidthDirection and normal as its basis.
            Transform rotationMatrix = new Transform(Transform.Identity);
            rotationMatrix.BasisX = Direction;
            rotationMatrix.BasisY = WidthDirection;
            rotationMatrix.BasisZ = normal;

            // Rotate the transform based on direction and width
            output = output.Multiply(rotationMatrix);

            return output;
        }
        /// <summary>
        /// The width axis is normal × direction, so ToTransform's cross product returns normal as
        /// the third axis: direction (1,0,0) and normal (0,0,1) give width (0,1,0), and (1,0,0) ×
        /// (0,1,0) = (0,0,1). This holds when direction is perpendicular to normal.
        /// </summary>
        public static Transform GetTransForm(XYZ displacement, XYZ direction, XYZ normal)
        {
            XYZ widthDirection = normal.CrossProduct(direction);
            var transformBuilder = new TransformBuilder(displacement, direction, widthDirection);
            return transformBuilder.ToTransform();
        }

        public static Transform GetTransForm(XYZ displacement, XYZ normal)
        {
            // Rotate2 receives the world origin, a point 1000 units along global Z and a point
            // 1000 units along normal; the translation is composed on the left, so it acts after
            // the converted matrix.
            var displacementMatrix = Transform.CreateTranslation(displacement);
            Matrix transform = new Matrix();
            transform.Rotate2(
                0, 0, 0,
                1000 * XYZ.BasisZ.X, 1000 * XYZ.BasisZ.Y, 1000 * XYZ.BasisZ.Z,
                1000 * normal.X, 1000 * normal.Y, 1000 * normal.Z);
            return displacementMatrix.Multiply(Convert(transform));
        }

        public static Transform GetTransformDifference(Transform currentTransform, Transform endTransform)
        {
            // The three values from Util.TransformToEuclids are subtracted pairwise and used as
            // rotation angles about global X, Y and Z.
            double[] currentAngles = Util.TransformToEuclids(currentTransform);
            double[] endAngles = Util.TransformToEuclids(endTransform);

            // Calculate the angle difference from current to end:
            double[] angles =
                {
                    endAngles[0] - currentAngles[0],
                    endAngles[1] - currentAngles[1],
                    endAngles[2] - currentAngles[2]
                };

            Transform displacementTransform = Transform.CreateTranslation(endTransform.Origin - currentTransform.Origin);
            Transform rotationTransformX = Transform.CreateRotationAtPoint(XYZ.BasisX, angles[0], XYZ.Zero);
            Transform rotationTransformY = Transform.CreateRotationAtPoint(XYZ.BasisY, angles[1], XYZ.Zero);
            Transform rotationTransformZ = Transform.CreateRotationAtPoint(XYZ.BasisZ, angles[2], XYZ.Zero);

            // Applied to a point, the X rotation acts first, then Z, then Y, then the translation;
            // all rotations turn about the world origin.
            return displacementTransform.Multiply(rotationTransformY.Multiply(rotationTransformZ.Multiply(rotationTransformX)));
        }
        public static Transform GetRotationTransform(XYZ startNormal, XYZ endNormal)
        {
            // Both transforms have zero displacement, so the result holds only the rotation part.
            Transform startTransform = TransformBuilder.GetTransForm(XYZ.Zero, startNormal);
            Transform endTransform = TransformBuilder.GetTransForm(XYZ.Zero, endNormal);
            return GetTransformDifference(startTransform, endTransform);
        }

        /// <summary>
        /// Basis vectors fill columns 0 to 2 and the origin, passed through Util.F2m, fills column
        /// 3; the bottom row is 0, 0, 0, 1.
        /// </summary>
        public static Matrix Convert(Transform transform)
        {
            return new Matrix()
            {
                [0, 0] = transform.BasisX.X,
                [0, 1] = transform.BasisY.X,
                [0, 2] = transform.BasisZ.X,
                [0, 3] = Util.F2m(transform.Origin.X),
                [1, 0] = transform.BasisX.Y,
                [1, 1] = transform.BasisY.Y,
                [1, 2] = transform.BasisZ.Y,
                [1, 3] = Util.F2m(transform.Origin.Y),
                [2, 0] = transform.BasisX.Z,
                [2, 1] = transform.BasisY.Z,
                [2, 2] = transform.BasisZ.Z,
                [2, 3] = Util.F2m(transform.Origin.Z),
                [3, 0] = 0,
                [3, 1] = 0,
                [3, 2] = 0,
                [3, 3] = 1,
            };
        }
        public static double[,] ConvertToDouble(Transform transform)
        {
            double[,] returnArray = new double[4, 4];
            // Same layout as Convert(Transform), each entry rounded to 9 decimals, e.g.
            // 0.70710678118 becomes 0.707106781.
            returnArray[0, 0] = System.Math.Round(transform.BasisX.X, 9);
            returnArray[0, 1] = System.Math.Round(transform.BasisY.X, 9);
            returnArray[0, 2] = System.Math.Round(transform.BasisZ.X, 9);
            returnArray[0, 3] = System.Math.Round(Util.F2m(transform.Origin.X), 9);

            returnArray[1, 0] = System.Math.Round(transform.BasisX.Y, 9);
            returnArray[1, 1] = System.Math.Round(transform.BasisY.Y, 9);
            returnArray[1, 2] = System.Math.Round(transform.BasisZ.Y, 9);
            returnArray[1, 3] = System.Math.Round(Util.F2m(transform.Origin.Y), 9);

            returnArray[2, 0] = System.Math.Round(transform.BasisX.Z, 9);
            returnArray[2, 1] = System.Math.Round(transform.BasisY.Z, 9);
            returnArray[2, 2] = System.Math.Round(transform.BasisZ.Z, 9);
            returnArray[2, 3] = System.Math.Round(Util.F2m(transform.Origin.Z), 9);

            returnArray[3, 0] = 0;
            returnArray[3, 1] = 0;
            returnArray[3, 2] = 0;
            returnArray[3, 3] = 1;

            return returnArray;
        }
        public static Transform ConvertFromDouble(double[,] arrayList)
        {
            Transform outPut = Transform.Identity;
            // The origin is read from column 3 and passed through mXYZ.ToXYZ, which applies m2F;
            // row 3 of the array is never read.
            mXYZ xyz = new mXYZ(arrayList[0, 3], arrayList[1, 3], arrayList[2, 3]);
            outPut.Origin = xyz.ToXYZ();
            Matrix matrix = new Matrix();
            // Each column of the upper-left 3x3 block becomes one basis vector, matching the
            // layout ConvertToDouble writes.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    matrix[i, j] = arrayList[i, j];
                }
            }
            matrix.Normalise();
            outPut.set_Basis(0, new XYZ(matrix[0, 0], matrix[1, 0], matrix[2, 0]));
            outPut.set_Basis(1, new XYZ(matrix[0, 1], matrix[1, 1], matrix[2, 1]));
            outPut.set_Basis(2, new XYZ(matrix[0, 2], matrix[1, 2], matrix[2, 2]));
            // The scale is matrix[3,3] after Normalise; that entry is not copied from arrayList.
            return outPut.ScaleBasis(matrix[3, 3]);
        }
        public static Transform ConvertFromMM(Matrix matrix)
        {
            Transform outPut = Transform.Identity;
            // The origin goes through m2F here, unlike Convert(Matrix), which copies it unchanged.
            outPut.Origin = new mXYZ(matrix.Origin.X, matrix.Origin.Y, matrix.Origin.Z).ToXYZ();
            outPut.set_Basis(0, new XYZ(matrix.XAxis.X, matrix.XAxis.Y, matrix.XAxis.Z));
            outPut.set_Basis(1, new XYZ(matrix.YAxis.X, matrix.YAxis.Y, matrix.YAxis.Z));
            outPut.set_Basis(2, new XYZ(matrix.ZAxis.X, matrix.ZAxis.Y, matrix.ZAxis.Z));
            return outPut.ScaleBasis(matrix[3, 3]);
        }
        public static Transform Convert(Matrix matrix)
        {
            Transform outPut = Transform.Identity;
            outPut.Origin = new XYZ(matrix.Origin.X, matrix.Origin.Y, matrix.Origin.Z);
            outPut.set_Basis(0, new XYZ(matrix.XAxis.X, matrix.XAxis.Y, matrix.XAxis.Z));
            outPut.set_Basis(1, new XYZ(matrix.YAxis.X, matrix.YAxis.Y, matrix.YAxis.Z));
            outPut.set_Basis(2, new XYZ(matrix.ZAxis.X, matrix.ZAxis.Y, matrix.ZAxis.Z));
            return outPut.ScaleBasis(matrix[3, 3]);
        }
        /// <summary>
        /// The origin sits at the segment midpoint and BasisX points from start to end: start
        /// (0,0,0) and end (4,0,0) give origin (2,0,0) and BasisX (1,0,0).
        /// </summary>
        public static Transform GetPipeTransform(XYZ startPoint, XYZ endPoint, XYZ widthDirection)
        {
            // Create transfrom translation matrix
            Transform localTransform = Transform.CreateTranslation(startPoint + (endPoint - startPoint) * .50);

            // Modify default basis vectors to face correct axis
            localTransform.BasisX = (endPoint - startPoint).Normalize();
            localTransform.BasisY = widthDirection.Normalize();
            // BasisZ is not normalised again, so it has unit length only when widthDirection is
            // perpendicular to the segment.
            localTransform.BasisZ = localTransform.BasisX.CrossProduct(localTransform.BasisY);

            return localTransform;
        }
    }
}
