/*
 * Static geometry helpers built on Revit's XYZ, Transform, Plane, Line and Curve types, with
 * matching overloads for mXYZ and for the Obsatia Point and InfiniteLine types. Projections go
 * through SignedDistanceTo and ClosestPointTo. The line helpers reduce to ClosestPointToLine,
 * which projects a line's start onto a plane through the query point. Line-line intersections try
 * InfiniteLine.IntersectWith first and fall back to GetIntersection2's slope-based XY solution,
 * and GetConnectorIntersection adds a fixed-fraction rule for parallel connectors. Tolerance tests
 * rely on IsZero, IsEqual and EqualPointF from the other parts of this class.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Point = Obsatia.Technics.Geometry.Point;
using InfiniteLine = Obsatia.Technics.Geometry.InfiniteLine;

namespace RalneFen.Util;

public static partial class Util
{
    /// <summary>
    /// Both rotations pivot at the transform's origin and use its own BasisX and BasisY. Because
    /// the right-hand operand of Multiply applies first, the input transform acts first, then the
    /// quarter turn about BasisX, then the negative quarter turn about BasisY.
    /// </summary>
    public static Transform ConnectorTransform2RealWorld(Transform transform)
    {
        Transform firstRotation = Transform.CreateRotationAtPoint(transform.BasisX, Math.PI / 2, transform.Origin);
        Transform secondRotation = Transform.CreateRotationAtPoint(transform.BasisY, -Math.PI / 2, transform.Origin);

        return secondRotation.Multiply(firstRotation.Multiply(transform));

    }


    /// <summary>
    /// Uses the same two rotations as ConnectorTransform2RealWorld, but composed with
    /// secondRotation applied before firstRotation, and returns the result as three angles from
    /// TransformToEuclids.
    /// </summary>
    public static double[] ConnectorTransformToEuclids(Transform transform)
    {
        Transform firstRotation = Transform.CreateRotationAtPoint(transform.BasisX, Math.PI / 2, transform.Origin);
        Transform secondRotation = Transform.CreateRotationAtPoint(transform.BasisY, -Math.PI / 2, transform.Origin);

        return TransformToEuclids(firstRotation.Multiply(secondRotation.Multiply(transform)));
    }


    /// <summary>
    /// Reads three angles in radians straight from the basis vectors: index 0 from BasisY's Y and
    /// Z, index 1 from BasisX and BasisZ, and index 2 from BasisY.X. For example, BasisX (-1,0,0),
    /// BasisY (0,-1,0) and BasisZ (0,0,1) hit the second pole case and return (0, 0, π).
    /// </summary>
    public static double[] TransformToEuclids(Transform transform)
    {
        double[] eulers = new double[3];


        // A negative determinant means a mirrored basis. Negating BasisZ makes the determinant
        // positive, and the basis is then combined with a half turn about BasisY before any angle
        // is read. The negation is written onto the object passed in.
        if (transform.Determinant < 0)
        {
            transform.BasisZ = transform.BasisZ.Negate();
            Transform flipBasisX = Transform.CreateRotationAtPoint(transform.BasisY, Math.PI, transform.Origin);
            transform = transform.Multiply(flipBasisX);
        }
        // Check for singularities first first
        if (transform.BasisZ.Z > 0.9999995)  //singularity at north pole
        {
            // This is reached only when BasisZ.Z exceeds 0.9999995. A basis close to identity
            // returns all zeros, and one with both X and Y flipped returns π in index 2. Any other
            // basis here falls through to the cases below.
            if (transform.BasisX.X > 0.9999995 && transform.BasisY.Y > 0.9999995)
            {
                eulers[0] = 0.0;
                eulers[1] = 0.0;
                eulers[2] = 0.0;
                return eulers;
            }
            else if (transform.BasisX.X < -0.9999995 && transform.BasisY.Y < -0.9999995)
            {
                eulers[0] = 0.0;
                eulers[1] = 0.0;
                eulers[2] = Math.PI;
                return eulers;
            }

        }

        // When BasisY.X is beyond ±0.9999995, index 2 is pinned at ∓π/2, index 0 is fixed at 0,
        // and index 1 takes the turn from BasisX.Z and BasisZ.Z.
        if (transform.BasisY.X > 0.9999995)
        {
            eulers[0] = 0.0;
            eulers[1] = -Math.Atan2(transform.BasisX.Z, transform.BasisZ.Z);
            eulers[2] = -Math.PI / 2;
        }
        else if (transform.BasisY.X < -0.9999995)
        {
            eulers[0] = 0.0;
            eulers[1] = -Math.Atan2(transform.BasisX.Z, transform.BasisZ.Z);
            eulers[2] = Math.PI / 2;
        }
        else
        {
            // In the general case each Atan2 or Asin result is negated, so indices 0 and 1 lie
            // within [-π, π] and index 2 within [-π/2, π/2]. Asin's argument is already inside
            // ±0.9999995 here, so it cannot yield NaN.
            eulers[0] = -Math.Atan2(-transform.BasisY.Z, transform.BasisY.Y);
            eulers[1] = -Math.Atan2(-transform.BasisZ.X, transform.BasisX.X);
            eulers[2] = -Math.Asin(transform.BasisY.X);
        }


        return eulers;

    }

    /// <summary>
    /// Returns n·p − n·o, the offset of point along planeNormal. It is a true length only when
    /// planeNormal has unit length and scales with that length otherwise. A positive value means
    /// point lies on the side planeNormal points to.
    /// </summary>
    public static double SignedDistanceTo(XYZ point, XYZ planeOrigin, XYZ planeNormal)
    {
        return planeNormal.DotProduct(point) - planeNormal.DotProduct(planeOrigin);
    }

    private static double SignedDistanceTo(mXYZ point, mXYZ planeOrigin, mXYZ planeNormal)
    {
        return planeNormal.DotProduct(point) - planeNormal.DotProduct(planeOrigin);
    }

    /// <summary>
    /// Moves point back along plane.Normal by its signed distance. plane.Normal is used as given,
    /// whereas the overloads below normalize first.
    /// </summary>
    public static XYZ ClosestPointTo(Plane plane, XYZ point)
    {
        double distance = SignedDistanceTo(point, plane.Origin, plane.Normal);
        return point - plane.Normal.Multiply(distance);
    }

    /// <summary>
    /// Normalizing means any normal length works. For point (0,0,5), origin (0,0,0) and normal
    /// (0,0,2), the distance is 5 and the result is (0,0,0).
    /// </summary>
    public static XYZ ClosestPointTo(XYZ point, XYZ planeOrigin, XYZ planeNormal)
    {
        double distance = SignedDistanceTo(point, planeOrigin, planeNormal.Normalize());
        return point - planeNormal.Normalize().Multiply(distance);
    }

    public static mXYZ ClosestPointTo(mXYZ point, mXYZ planeOrigin, mXYZ planeNormal)
    {
        double distance = SignedDistanceTo(point, planeOrigin, planeNormal.Normalize());
        return point - planeNormal.Normalize().Multiply(distance);
    }

    /// <summary>
    /// Each component is rounded to three decimals before the sign test, so -0.0004 counts as zero
    /// while -0.002 makes the vector negative. One negative component is enough.
    /// </summary>
    public static bool IsVectorNegative(XYZ vector)
    {
        return Math.Round(vector.X, 3) < 0 || Math.Round(vector.Y, 3) < 0 || Math.Round(vector.Z, 3) < 0;
    }

    /// <summary>
    /// Projects both start and start+direction onto the plane and returns their difference, a
    /// direction lying in the plane. A direction along the normal gives a zero vector, and any null
    /// argument gives null.
    /// </summary>
    public static XYZ ProjectLineToPlane(Plane plane, XYZ start, XYZ direction)
    {
        XYZ vector = null;
        if (plane == null || start == null || direction == null)
        {
            return vector;
        }

        XYZ pointOnPlane = ClosestPointTo(plane, start);
        vector = ClosestPointTo(plane, start.Add(direction)) - pointOnPlane;
        return vector;
    }

    public static XYZ ProjectLineToPlane(XYZ planeOrigin, XYZ planeNormal, XYZ start, XYZ direction)
    {
        XYZ vector = null;
        if (planeOrigin == null || planeNormal == null || start == null || direction == null)
        {
            return vector;
        }

        XYZ pointOnPlane = ClosestPointTo(start, planeOrigin, planeNormal);
        vector = ClosestPointTo(start.Add(direction), planeOrigin, planeNormal) - pointOnPlane;
        return vector;
    }
    /// <summary>
    /// Ties return checkPoint2, and GetFurthestPointToPoint below breaks ties the same way.
    /// </summary>
    public static XYZ GetClosestPointToPoint(XYZ basePoint, XYZ checkPoint1, XYZ checkPoint2)
    {
        if (basePoint.DistanceTo(checkPoint1) < basePoint.DistanceTo(checkPoint2))
            return checkPoint1;
        else
            return checkPoint2;
    }

    public static XYZ GetFurthestPointToPoint(XYZ basePoint, XYZ checkPoint1, XYZ checkPoint2)
    {
        if (basePoint.DistanceTo(checkPoint1) > basePoint.DistanceTo(checkPoint2))
            return checkPoint1;
        else
            return checkPoint2;
    }

    /// <summary>
    /// Tests against the infinite line through lineStart and lineEnd rather than the segment, using
    /// the default tolerance of XYZ.IsAlmostEqualTo.
    /// </summary>
    public static bool IsPointOnLine(XYZ point, XYZ lineStart, XYZ lineEnd)
    {
        return ClosestPointToLine(point, lineStart, lineEnd).IsAlmostEqualTo(point);
    }


    /// <summary>
    /// A vector almost equal to a positive basis axis is replaced by that exact axis. Negative axes
    /// and every other vector come back as the same object.
    /// </summary>
    public static XYZ GetCorrectedVector(XYZ vector)
    {
        XYZ correctVector = vector;
        //correct first vector
        if (correctVector.IsAlmostEqualTo(XYZ.BasisX))
        {
            correctVector = XYZ.BasisX;
        }
        else if (correctVector.IsAlmostEqualTo(XYZ.BasisY))
        {
            correctVector = XYZ.BasisY;
        }
        else if (correctVector.IsAlmostEqualTo(XYZ.BasisZ))
        {
            correctVector = XYZ.BasisZ;
        }

        return correctVector;
    }

    /// <summary>
    /// Same snapping, but with the caller's tolerance passed to IsAlmostEqualTo. The axes are tried
    /// in X, Y, Z order and the first match wins.
    /// </summary>
    public static XYZ GetCorrectedVector(XYZ vector, double tolerance)
    {
        XYZ correctVector = vector;
        //correct first vector
        if (correctVector.IsAlmostEqualTo(XYZ.BasisX, tolerance))
        {
            correctVector = XYZ.BasisX;
        }
        else if (correctVector.IsAlmostEqualTo(XYZ.BasisY, tolerance))
        {
            correctVector = XYZ.BasisY;
        }
        else if (correctVector.IsAlmostEqualTo(XYZ.BasisZ, tolerance))
        {
            correctVector = XYZ.BasisZ;
        }

        return correctVector;
    }

    /// <summary>
    /// Every face is inclusive, so a point exactly on Min or Max counts as inside. Min and Max are
    /// compared as stored, without the box's Transform.
    /// </summary>
    public static bool PointInBoundingBox(BoundingBoxXYZ boundingBox, XYZ point)
    {
        bool inBoundingBox = false;
        if (point.X >= boundingBox.Min.X && point.X <= boundingBox.Max.X &&
            point.Y >= boundingBox.Min.Y && point.Y <= boundingBox.Max.Y &&
            point.Z >= boundingBox.Min.Z && point.Z <= boundingBox.Max.Z)
        {
            inBoundingBox = true;
        }

        return inBoundingBox;
    }

    /// <summary>
    /// The plane passes through point and has the line's direction as its normal, so projecting
    /// start onto it lands at the foot of the perpendicular from point to the infinite line. For
    /// example, start (0,0,0), end (10,0,0) and point (3,4,0) give the plane x = 3 and the result
    /// (3,0,0).
    /// </summary>
    public static XYZ ClosestPointToLine(XYZ point, XYZ start, XYZ end)
    {
        return ClosestPointTo(Plane.CreateByNormalAndOrigin(end - start, point), start);
    }

    /// <summary>
    /// Does the same work by converting to XYZ and wrapping Revit's result in a new mXYZ.
    /// </summary>
    public static mXYZ ClosestPointToLine(mXYZ point, mXYZ start, mXYZ end)
    {
        return new mXYZ(ClosestPointTo(Plane.CreateByNormalAndOrigin(end.ToXYZ() - start.ToXYZ(), point.ToXYZ()), start.ToXYZ()));
    }

    /// <summary>
    /// Measures in XYZ space and passes the distance through F2m, so the result is 304.8 times the
    /// XYZ distance.
    /// </summary>
    public static double DistanceToLine(mXYZ point, mXYZ startPoint, mXYZ endPoint)
    {
        return F2m(DistanceToLine(point.ToXYZ(), startPoint.ToXYZ(), endPoint.ToXYZ()));
    }


    /// <summary>
    /// This is the distance to the infinite line: the point (3,4,0) against the line from (0,0,0)
    /// to (10,0,0) gives 4, and so does (13,4,0).
    /// </summary>
    public static double DistanceToLine(XYZ point, XYZ startPoint, XYZ endPoint)
    {
        var closestPoint = ClosestPointToLine(point, startPoint, endPoint);
        return point.DistanceTo(closestPoint);
    }

    /// <summary>
    /// Only a SetComparisonResult of Overlap produces a list. Any other result returns null rather
    /// than an empty list, so callers must check for null.
    /// </summary>
    public static List<mXYZ> GetInterSections(Curve curve1, Curve curve2)
    {
        List<mXYZ> points = null;
        IntersectionResultArray resultArray = null;
        SetComparisonResult result = curve1.Intersect(curve2, out resultArray);
        if (result == SetComparisonResult.Overlap)
        {
            points = new List<mXYZ>();
            foreach (IntersectionResult intersection in resultArray)
            {
                points.Add(new mXYZ(intersection.XYZPoint));
            }

        }

        return points;
    }
    /// <summary>
    /// Same as GetInterSections but keeps Revit's points instead of wrapping them.
    /// </summary>
    public static List<XYZ> GetInterSectionsXYZ(Curve curve1, Curve curve2)
    {
        List<XYZ> points = null;
        IntersectionResultArray resultArray = null;
        SetComparisonResult result = curve1.Intersect(curve2, out resultArray);
        if (result == SetComparisonResult.Overlap)
        {
            points = new List<XYZ>();
            foreach (IntersectionResult intersection in resultArray)
            {
                points.Add(intersection.XYZPoint);
            }

        }

        return points;
    }

    /// <summary>
    /// Solves n·(linePoint + t·u) = n·planePoint for t, with u the unit direction, so t is a
    /// distance along the line. For example, a plane through (0,0,5) with normal (0,0,1) and a line
    /// from the origin along (0,0,2) give t = 5 and the point (0,0,5).
    /// </summary>
    public static XYZ GetPlaneLineIntersection(XYZ planePoint, XYZ planeNormal, XYZ linePoint, XYZ lineDirection)
    {
        var unitDirection = lineDirection.Normalize();

        // Check if the line is parallel to the plane
        var dot = planeNormal.DotProduct(unitDirection);
        // An |n·u| below 0.00001 counts as parallel and returns null, even for a line lying in the
        // plane. planeNormal is not normalized, so this cutoff scales with its length.
        if (Math.Abs(dot) < 0.00001)
        {
            return null; // No intersection

        }
        // Calculate the value of t
        var numerator = (planeNormal.DotProduct(planePoint) - planeNormal.DotProduct(linePoint));
        var denominator = planeNormal.DotProduct(unitDirection);
        var t = numerator / denominator;

        // Calculate the intersection point
        return linePoint.Add(unitDirection.Multiply(t));
    }

    /// <summary>
    /// Only line.Origin and line.Direction are used, so the line is treated as unbounded and the
    /// result may lie outside a bound line's ends.
    /// </summary>
    public static XYZ GetInterSection(Plane plane, Line line)
    {
        return GetPlaneLineIntersection(plane.Origin, plane.Normal, line.Origin, line.Direction);
    }

    /// <summary>
    /// Returns the first point Revit reports for an Overlap result and null for any other result.
    /// </summary>
    public static XYZ GetInterSection(Line line1, Line line2)
    {
        XYZ result = null;
        IntersectionResultArray resultArray = null;
        SetComparisonResult setComparisonResult = line1.Intersect(line2, out resultArray);
        if (setComparisonResult == SetComparisonResult.Overlap)
        {
            foreach (IntersectionResult res in resultArray)
            {
                result = res.XYZPoint;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// The InfiniteLine intersection is tried first. GetIntersection2 runs only when that returns
    /// null or an empty array.
    /// </summary>
    public static mXYZ GetIntersection(mXYZ start1, mXYZ end1, mXYZ start2, mXYZ end2)
    {
        mXYZ result = null;
        InfiniteLine line1 = new InfiniteLine(new Point(start1.ToArray()), new Point(end1.ToArray()));
        InfiniteLine line2 = new InfiniteLine(new Point(start2.ToArray()), new Point(end2.ToArray()));

        Point[] goalPoint = line1.IntersectWith(line2);
        if ((goalPoint != null) && (goalPoint.Length > 0))
        {
            result = new mXYZ(goalPoint[0].ToArray());
        }
        else
        {
            result = GetIntersection2(start1, end1, start2, end2);
        }

        return result;
    }

    /// <summary>
    /// Coordinates go through XYZ2MDouble, which multiplies by 304.8, before the InfiniteLine test,
    /// and the hit is turned back through mXYZ.ToXYZ. The fallback yields null whenever
    /// GetIntersection2 does.
    /// </summary>
    public static XYZ GetIntersection(XYZ start1, XYZ end1, XYZ start2, XYZ end2)
    {
        XYZ result = null;
        InfiniteLine line1 = new InfiniteLine(new Point(XYZ2MDouble(start1)), new Point(XYZ2MDouble(end1)));
        InfiniteLine line2 = new InfiniteLine(new Point(XYZ2MDouble(start2)), new Point(XYZ2MDouble(end2)));

        Point[] goalPoint = line1.IntersectWith(line2);
        if ((goalPoint != null) && (goalPoint.Length > 0))
        {
            result = new mXYZ(goalPoint[0].ToArray()).ToXYZ();
        }
        else
        {
            result = GetIntersection2(new mXYZ(start1), new mXYZ(end1), new mXYZ(start2), new mXYZ(end2))?.ToXYZ();
        }

        return result;
    }

    /// <summary>
    /// Each connector contributes a line from its origin along its BasisZ, and the two lines are
    /// intersected as in GetIntersection. Parallel axes skip that step and return the point
    /// endPointParameter of the way from connector1's origin to connector2's origin. For example,
    /// origins (0,0,0) and (10,0,0) with the default 0.5 give (5,0,0).
    /// </summary>
    public static XYZ GetConnectorIntersection(Connector connector1, Connector connector2, double endPointParameter = 0.5)
    {
        XYZ result = null;
        XYZ start1 = connector1.Origin;
        XYZ end1 = connector1.Origin.Add(connector1.CoordinateSystem.BasisZ);
        XYZ start2 = connector2.Origin;
        XYZ end2 = connector2.Origin.Add(connector2.CoordinateSystem.BasisZ);

        if (!IsParallelTo(connector1.CoordinateSystem.BasisZ, connector2.CoordinateSystem.BasisZ))
        {
            InfiniteLine line1 = new InfiniteLine(new Point(XYZ2MDouble(start1)), new Point(XYZ2MDouble(end1)));
            InfiniteLine line2 = new InfiniteLine(new Point(XYZ2MDouble(start2)), new Point(XYZ2MDouble(end2)));

            Point[] goalPoint = line1.IntersectWith(line2);
            if (goalPoint != null && (goalPoint.Length > 0))
            {
                result = new mXYZ(goalPoint[0].ToArray()).ToXYZ();
            }
            else
            {
                result = GetIntersection2(new mXYZ(start1), new mXYZ(end1), new mXYZ(start2), new mXYZ(end2))?.ToXYZ();
            }

            return result;
        }
        else
        {
            result = start1.Add((start2 - start1).Multiply(endPointParameter));
        }

        return result;
    }

    /// <summary>
    /// When neither line changes height, the lines are intersected in XY through their slopes k =
    /// dy/dx, with 10000 marking a zero dx. For example, (0,0)-(2,2) gives k1 = 1 and b1 = 0, and
    /// (0,2)-(2,0) gives k2 = -1 and b2 = 2, so x = 2/2 = 1, y = 1, and z is taken from start1.
    /// </summary>
    public static mXYZ GetIntersection2(mXYZ start1, mXYZ end1, mXYZ start2, mXYZ end2)
    {
        mXYZ intersection = null;
        bool mustStop = false;
        double deltaX1 = end1.X - start1.X;
        double deltaX2 = end2.X - start2.X;
        double deltaZ1 = end1.Z - start1.Z;
        double deltaZ2 = end2.Z - start2.Z;
        double[] temp = new double[3];
        double k1 = 0.0;
        double k2 = 0.0;
        // Height changes are rounded to five decimals for this test, while the branches below use
        // IsZero's 0.0001 band.
        if (Math.Round(deltaZ1, 5) == 0 && Math.Round(deltaZ2, 5) == 0)
        {
            if (!IsZero(deltaX1))
            {
                k1 = (end1.Y - start1.Y) / deltaX1;
            }
            else
            {
                k1 = 10000;
            }

            if (!IsZero(deltaX2))
            {
                k2 = (end2.Y - start2.Y) / deltaX2;
            }
            else
            {
                k2 = 10000;
            }

            if (k1.Equals(10000)) //surface 1 parallel to z axis
            {
                temp[0] = start1.X;
                if (k2.Equals(0))
                {
                    temp[1] = start2.Y;
                }
                else
                {
                    temp[1] = start2.Y + k2 * (temp[0] - start2.X);
                }

                if (k2.Equals(10000))
                { mustStop = true; }


            }
            else if (k2.Equals(10000)) //surface 2 parallel to z axis
            {
                temp[0] = start2.X;
                if (k1.Equals(0))
                {
                    temp[1] = start1.Y;
                }
                else
                {
                    temp[1] = start1.Y + k1 * (temp[0] - start1.X);
                }

                if (k1.Equals(10000))
                { mustStop = true; }

            }
            else
            {
                // b1 and b2 are the y-intercepts. Slopes equal under IsEqual mean parallel XY
                // lines, which return null at once.
                double b1 = start1.Y - start1.X * k1;
                double b2 = start2.Y - start2.X * k2;
                if (IsEqual(k1, k2))//surface 2 parallel to surface 1
                {
                    mustStop = true;
                    return intersection;
                }

                temp[0] = (b2 - b1) / (k1 - k2);
                temp[1] = k1 * temp[0] + b1;
            }

            temp[2] = start1.Z;
        }
        else if (IsZero(deltaZ1)) //surface 1 parallel to x,y plane
        {
            temp[0] = start2.X;
            temp[1] = start2.Y;
            temp[2] = end1.Z;
        }
        else if (IsZero(deltaZ2)) //surface 2 parallel to x,y plane
        {
            temp[0] = end1.X;
            temp[1] = end1.Y;
            temp[2] = start2.Z;
        }
        else
        {
            temp[0] = end1.X;
            temp[1] = end1.Y;
            temp[2] = start2.Z;
        }


        // If mustStop was set in the vertical-line branches, intersection stays null.
        if (!mustStop)
        {
            intersection = Double2mXYZ(temp);
        }

        return intersection;
    }


    /// <summary>
    /// True when AngleTo is within 0.0001 radians, so opposite vectors are not codirectional.
    /// </summary>
    public static bool IsCodirectionalTo(XYZ baseVector, XYZ compareVector)
    {
        return IsZero(baseVector.AngleTo(compareVector));
    }

    public static bool IsCodirectionalTo(mXYZ baseVector, mXYZ compareVector)
    {
        return IsZero(baseVector.AngleTo(compareVector));
    }

    /// <summary>
    /// Compares |cos| of the angle with 1 within 0.0001, which accepts angles up to about 0.014
    /// radians and their opposites.
    /// </summary>
    public static bool IsParallelTo(XYZ baseVector, XYZ compareVector)
    {
        return IsZero(Math.Abs(compareVector.Normalize().DotProduct(baseVector.Normalize())) - 1);
    }

    public static bool IsParallelTo(mXYZ baseVector, mXYZ compareVector)
    {
        return IsZero(Math.Abs(compareVector.Normalize().DotProduct(baseVector.Normalize())) - 1);
    }

    /// <summary>
    /// True when the angle is within 0.0001 radians of π/2.
    /// </summary>
    public static bool IsPerpendicularTo(XYZ baseVector, XYZ compareVector)
    {
        return IsZero(baseVector.AngleTo(compareVector) - Math.PI / 2);
    }

    public static bool IsPerpendicularTo(mXYZ baseVector, mXYZ compareVector)
    {
        return IsZero(baseVector.AngleTo(compareVector) - Math.PI / 2);
    }

    /// <summary>
    /// Kiểm tra 2 đường thẳng có song song hay không và nằm trên cùng 1 đường thẳng hay ko? 
    /// Hàm này dành cho bài toán xác định, 2 đoạn dây của connector có nằm chung 1 đương thẳng hay ko
    /// </summary>
    /// <param name="position1">Vị trí của đoạn thẳng 1</param>
    /// <param name="direction1">Phương Vector của đoạn thẳng 1</param>
    /// <param name="position2">Vị trí của đoạn thẳng 2</param>
    /// <param name="direction2">Phương Vector của đoạn thẳng 2</param>
    /// <param name="connectorsFacing">Xem xem 2 đầu dây của connector có cùng chiều với nhau hay k (check xem connector nào bị ngược hay k) - nên là cùng chiều để check với trong tương tác với System.</param>
    /// <returns>Trả về true/false</returns>
    public static bool AreConnectorsInLine(double[] position1, double[] direction1, double[] position2, double[] direction2, bool connectorsFacing = true)
    {
        // Arrays are converted with Double2mXYZ, so a null or short array becomes a zero value.
        return AreConnectorsInLine(Double2mXYZ(position1), Double2mXYZ(direction1), Double2mXYZ(position2), Double2mXYZ(direction2), connectorsFacing);
    }

    /// <summary>
    /// Kiểm tra 2 đường thẳng có song song hay không và nằm trên cùng 1 đường thẳng hay ko? 
    /// Hàm này dành cho bài toán xác định, 2 đoạn dây của connector có nằm chung 1 đương thẳng hay ko
    /// </summary>
    /// <param name="position1">Vị trí của đoạn thẳng 1</param>
    /// <param name="direction1">Phương Vector của đoạn thẳng 1</param>
    /// <param name="position2">Vị trí của đoạn thẳng 2</param>
    /// <param name="direction2">Phương Vector của đoạn thẳng 2</param>
    /// <param name="connectorsFacing">Xem xem 2 đầu dây của connector có cùng chiều với nhau hay k (check xem connector nào bị ngược hay k) - nên là cùng chiều để check với trong tương tác với System.</param>
    /// <returns>TRả về true/false</returns>
    public static bool AreConnectorsInLine(mXYZ position1, mXYZ direction1, mXYZ position2, mXYZ direction2, bool connectorsFacing = true)
    {
        // Directions must be parallel. With connectorsFacing true, directions pointing the same
        // way (positive dot product) are rejected, so only opposing connectors pass. The line is
        // built through position1 and a second point 100 direction lengths away, and position2
        // must lie within EqualPointF of it. DistanceToLine here returns F2m of the XYZ distance.
        bool result = false;
        if (!direction1.IsParallelTo(direction2))
        {
            return result;
        }

        if (connectorsFacing && direction1.DotProduct(direction2) > 0)
            return result;

        mXYZ end1 = position1.Add(direction1.Multiply(100));

        if (DistanceToLine(position2, position1, end1) < EqualPointF)
        {
            result = true;
        }

        return result;
    }

    public static bool AreConnectorsInLine(XYZ position1, XYZ direction1, XYZ position2, XYZ direction2, bool connectorsFacing = true)
    {
        // Same test on XYZ, except that DistanceToLine returns the plain XYZ distance before the
        // EqualPointF comparison.
        bool result = false;
        if (!IsParallelTo(direction1, direction2))
        {
            return result;
        }

        if (connectorsFacing && direction1.DotProduct(direction2) > 0)
            return result;

        XYZ end1 = position1.Add(direction1.Multiply(100));

        if (DistanceToLine(position2, position1, end1) < EqualPointF)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Offsets the chord midpoint by half the chord length times bulge, along (chord.Y, −chord.X,
    /// 0), which is the chord turned a quarter turn in XY. Null ends give null. For example,
    /// (0,0,0) to (2,0,0) with bulge 1 gives (1,−1,0), and bulge 0 gives the midpoint.
    /// </summary>
    public static mXYZ CalculatePointOnArc(mXYZ arcStart, mXYZ arcEnd, double bulge)
    {
        mXYZ result = null;
        if (arcStart == null || arcEnd == null)
        {
            return result;
        }

        double radius = arcStart.DistanceTo(arcEnd) / 2 * bulge;
        mXYZ chord = arcEnd - arcStart;
        result = arcStart.Add(chord.Multiply(0.5)).Add(new mXYZ(chord.Y, -chord.X, 0).Normalize().Multiply(radius));
        return result;
    }

    /// <summary>
    /// U and V are measured from plane.Origin along the normalized XVec and YVec.
    /// </summary>
    public static XYZ Evaluate2DPointOnPlane(Plane plane, UV _2dPoint)
    {
        return plane.Origin + plane.XVec.Normalize().Multiply(_2dPoint.U) + plane.YVec.Normalize().Multiply(_2dPoint.V);
    }

    /// <summary>
    /// Returns start plus half the difference; the double[] overload goes through mXYZ.
    /// </summary>
    public static XYZ MidPoint(XYZ startPoint, XYZ endPoint)
    {
        return startPoint.Add((endPoint - startPoint).Multiply(0.5));
    }

    public static mXYZ MidPoint(mXYZ startPoint, mXYZ endPoint)
    {
        return startPoint.Add((endPoint - startPoint).Multiply(0.5));
    }

    public static mXYZ MidPoint(double[] startPoint, double[] endPoint)
    {
        return new mXYZ(startPoint).Add((new mXYZ(endPoint) - new mXYZ(startPoint)).Multiply(0.5));
    }
}
