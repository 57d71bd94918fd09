// Stand-in for the Revit API (RevitAPI.dll): points, vectors, transforms, planes and curves,
// written from the calls the parts make. The arithmetic is real; lengths are in feet, angles in radians.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public abstract partial class APIObject : IDisposable
    {
        /// <summary>
        /// This is a fixed false in this stub, so every object reports itself as modifiable; in
        /// Revit the property reflects whether the particular object is read-only.
        /// </summary>
        public virtual bool IsReadOnly => false;
        /// <summary>
        /// Dispose does nothing in this stub, unlike Revit, where disposing an APIObject releases
        /// its native object.
        /// </summary>
        public virtual void Dispose() { }
    }

    public partial class GeometryObject : APIObject
    {
    }

    /// <summary>An immutable 3D point or vector.</summary>
    public partial class XYZ
    {
        private readonly double m_x, m_y, m_z;

        public XYZ() { }
        public XYZ(double x, double y, double z) { m_x = x; m_y = y; m_z = z; }

        public double X => m_x;
        public double Y => m_y;
        public double Z => m_z;
        public double this[int index] => index == 0 ? m_x : index == 1 ? m_y : index == 2 ? m_z : throw new ArgumentOutOfRangeException(nameof(index));

        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public static XYZ operator +(XYZ left, XYZ right) => left.Add(right);
        public static XYZ operator -(XYZ left, XYZ right) => left.Subtract(right);
        public static XYZ operator -(XYZ source) => source.Negate();
        public static XYZ operator *(XYZ left, double value) => left.Multiply(value);
        public static XYZ operator *(double value, XYZ right) => right.Multiply(value);
        public static XYZ operator /(XYZ left, double value) => left.Divide(value);

        public XYZ Add(XYZ source) => new XYZ(m_x + source.X, m_y + source.Y, m_z + source.Z);
        public XYZ Subtract(XYZ source) => new XYZ(m_x - source.X, m_y - source.Y, m_z - source.Z);
        public XYZ Multiply(double value) => new XYZ(m_x * value, m_y * value, m_z * value);
        public XYZ Divide(double value)
        {
            if (Math.Abs(value) < double.Epsilon) throw new ArgumentException("Division by zero.", nameof(value));
            return new XYZ(m_x / value, m_y / value, m_z / value);
        }
        public XYZ Negate() => new XYZ(-m_x, -m_y, -m_z);
        public double DotProduct(XYZ source) => m_x * source.X + m_y * source.Y + m_z * source.Z;
        public XYZ CrossProduct(XYZ source) => new XYZ(m_y * source.Z - m_z * source.Y, m_z * source.X - m_x * source.Z, m_x * source.Y - m_y * source.X);
        public double TripleProduct(XYZ middle, XYZ right) => DotProduct(middle.CrossProduct(right));
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public double DistanceTo(XYZ source) => Subtract(source).GetLength();
        public bool IsZeroLength() => GetLength() < 1e-9;
        public bool IsUnitLength() => Math.Abs(GetLength() - 1) < 1e-9;

        /// <summary>A zero vector normalizes to itself.</summary>
        public XYZ Normalize()
        {
            double length = GetLength();
            return length < 1e-12 ? new XYZ(m_x, m_y, m_z) : Divide(length);
        }

        public double AngleTo(XYZ source)
        {
            double cos = Normalize().DotProduct(source.Normalize());
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
        }

        /// <summary>Angle from this vector to right, counter-clockwise about normal, in [0, 2π).</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = Subtract(n.Multiply(DotProduct(n))).Normalize();
            XYZ b = right.Subtract(n.Multiply(right.DotProduct(n))).Normalize();
            double angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public bool IsAlmostEqualTo(XYZ source) => IsAlmostEqualTo(source, 1e-9);
        public bool IsAlmostEqualTo(XYZ source, double tolerance)
        {
            if (source == null) return false;
            return Math.Abs(m_x - source.X) <= tolerance && Math.Abs(m_y - source.Y) <= tolerance && Math.Abs(m_z - source.Z) <= tolerance;
        }

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.000000000}, {1:0.000000000}, {2:0.000000000})", m_x, m_y, m_z);
    }

    /// <summary>An immutable 2D point or vector.</summary>
    public partial class UV
    {
        private readonly double m_u, m_v;

        public UV() { }
        public UV(double u, double v) { m_u = u; m_v = v; }

        public double U => m_u;
        public double V => m_v;
        public double this[int index] => index == 0 ? m_u : index == 1 ? m_v : throw new ArgumentOutOfRangeException(nameof(index));

        public static UV Zero => new UV(0, 0);
        public static UV BasisU => new UV(1, 0);
        public static UV BasisV => new UV(0, 1);

        public static UV operator +(UV left, UV right) => left.Add(right);
        public static UV operator -(UV left, UV right) => left.Subtract(right);
        public static UV operator -(UV source) => source.Negate();
        public static UV operator *(UV left, double value) => left.Multiply(value);
        public static UV operator *(double value, UV right) => right.Multiply(value);
        public static UV operator /(UV left, double value) => left.Divide(value);

        public UV Add(UV source) => new UV(m_u + source.U, m_v + source.V);
        public UV Subtract(UV source) => new UV(m_u - source.U, m_v - source.V);
        public UV Multiply(double value) => new UV(m_u * value, m_v * value);
        public UV Divide(double value) => new UV(m_u / value, m_v / value);
        public UV Negate() => new UV(-m_u, -m_v);
        public double DotProduct(UV source) => m_u * source.U + m_v * source.V;
        public double CrossProduct(UV source) => m_u * source.V - m_v * source.U;
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public double DistanceTo(UV source) => Subtract(source).GetLength();
        public bool IsZeroLength() => GetLength() < 1e-9;
        public UV Normalize()
        {
            double length = GetLength();
            return length < 1e-12 ? new UV(m_u, m_v) : Divide(length);
        }
        public double AngleTo(UV source)
        {
            double angle = Math.Atan2(CrossProduct(source), DotProduct(source));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
        public bool IsAlmostEqualTo(UV source) => IsAlmostEqualTo(source, 1e-9);
        public bool IsAlmostEqualTo(UV source, double tolerance) => source != null && Math.Abs(m_u - source.U) <= tolerance && Math.Abs(m_v - source.V) <= tolerance;

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.000000000}, {1:0.000000000})", m_u, m_v);
    }

    /// <summary>
    /// An affine transform: three basis vectors (columns) and an origin. A point p maps to
    /// Origin + p.X*BasisX + p.Y*BasisY + p.Z*BasisZ.
    /// </summary>
    public partial class Transform : APIObject
    {
        private XYZ m_origin = XYZ.Zero;
        private readonly XYZ[] m_basis = { XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ };

        public Transform(Transform source)
        {
            m_origin = source.Origin;
            for (int i = 0; i < 3; i++) m_basis[i] = source.get_Basis(i);
        }

        private Transform() { }

        /// <summary>A new identity transform on every call, so callers may change it.</summary>
        public static Transform Identity => new Transform();

        public XYZ Origin { get => m_origin; set => m_origin = value; }
        public XYZ BasisX { get => m_basis[0]; set => m_basis[0] = value; }
        public XYZ BasisY { get => m_basis[1]; set => m_basis[1] = value; }
        public XYZ BasisZ { get => m_basis[2]; set => m_basis[2] = value; }

        public XYZ get_Basis(int index) => m_basis[index];
        public void set_Basis(int index, XYZ basis) => m_basis[index] = basis;

        public double Determinant => BasisX.TripleProduct(BasisY, BasisZ);
        public double Scale => BasisX.GetLength();
        public bool IsIdentity => IsTranslation && m_origin.IsZeroLength();
        public bool IsTranslation => BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
        /// <summary>
        /// Only pairwise perpendicular basis vectors are checked here, so a transform whose basis
        /// vectors are perpendicular but of different lengths counts as conformal in this stub; a
        /// conformal transform in Revit also keeps angles, which needs equal lengths.
        /// </summary>
        public bool IsConformal => Math.Abs(BasisX.DotProduct(BasisY)) < 1e-9 && Math.Abs(BasisY.DotProduct(BasisZ)) < 1e-9 && Math.Abs(BasisX.DotProduct(BasisZ)) < 1e-9;
        public bool HasReflection => Determinant < 0;

        public XYZ OfPoint(XYZ point) => m_origin + OfVector(point);
        public XYZ OfVector(XYZ vector) => BasisX * vector.X + BasisY * vector.Y + BasisZ * vector.Z;

        /// <summary>this ∘ right: the result applies right first, then this.</summary>
        public Transform Multiply(Transform right)
        {
            Transform result = new Transform();
            result.BasisX = OfVector(right.BasisX);
            result.BasisY = OfVector(right.BasisY);
            result.BasisZ = OfVector(right.BasisZ);
            result.Origin = OfPoint(right.Origin);
            return result;
        }

        public static Transform operator *(Transform left, Transform right) => left.Multiply(right);

        public Transform ScaleBasis(double scale)
        {
            Transform result = new Transform(this);
            for (int i = 0; i < 3; i++) result.m_basis[i] = m_basis[i] * scale;
            return result;
        }

        public Transform ScaleBasisAndOrigin(double scale)
        {
            Transform result = ScaleBasis(scale);
            result.Origin = m_origin * scale;
            return result;
        }

        public Transform Inverse
        {
            get
            {
                double det = Determinant;
                if (Math.Abs(det) < 1e-15) throw new InvalidOperationException("The transform is not invertible.");
                // Rows of the inverse linear part are the cross products of the columns over the determinant.
                XYZ r0 = BasisY.CrossProduct(BasisZ) / det;
                XYZ r1 = BasisZ.CrossProduct(BasisX) / det;
                XYZ r2 = BasisX.CrossProduct(BasisY) / det;
                Transform result = new Transform();
                result.BasisX = new XYZ(r0.X, r1.X, r2.X);
                result.BasisY = new XYZ(r0.Y, r1.Y, r2.Y);
                result.BasisZ = new XYZ(r0.Z, r1.Z, r2.Z);
                result.Origin = result.OfVector(m_origin).Negate();
                return result;
            }
        }

        public bool AlmostEqual(Transform right) =>
            m_origin.IsAlmostEqualTo(right.Origin) && BasisX.IsAlmostEqualTo(right.BasisX) && BasisY.IsAlmostEqualTo(right.BasisY) && BasisZ.IsAlmostEqualTo(right.BasisZ);

        public static Transform CreateTranslation(XYZ vector)
        {
            Transform result = new Transform();
            result.Origin = vector;
            return result;
        }

        /// <summary>Rotation by angle (right hand) about axis through point (Rodrigues' formula).</summary>
        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ point)
        {
            XYZ k = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Func<XYZ, XYZ> rotate = v => v * c + k.CrossProduct(v) * s + k * (k.DotProduct(v) * (1 - c));
            Transform result = new Transform();
            result.BasisX = rotate(XYZ.BasisX);
            result.BasisY = rotate(XYZ.BasisY);
            result.BasisZ = rotate(XYZ.BasisZ);
            result.Origin = point - result.OfVector(point);
            return result;
        }

        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

        public static Transform CreateReflection(Plane plane)
        {
            XYZ n = plane.Normal.Normalize();
            Func<XYZ, XYZ> reflect = v => v - n * (2 * n.DotProduct(v));
            Transform result = new Transform();
            result.BasisX = reflect(XYZ.BasisX);
            result.BasisY = reflect(XYZ.BasisY);
            result.BasisZ = reflect(XYZ.BasisZ);
            result.Origin = n * (2 * n.DotProduct(plane.Origin));
            return result;
        }
    }

    public partial class Plane : GeometryObject
    {
        private Plane(XYZ origin, XYZ xVec, XYZ yVec, XYZ normal)
        {
            Origin = origin; XVec = xVec; YVec = yVec; Normal = normal;
        }

        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }
        public XYZ Normal { get; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ n = normal.Normalize();
            if (n.IsZeroLength()) throw new ArgumentException("The normal has zero length.", nameof(normal));
            // Any unit vector perpendicular to the normal serves as XVec.
            XYZ helper = Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
            XYZ x = helper.CrossProduct(n).Normalize();
            XYZ y = n.CrossProduct(x).Normalize();
            return new Plane(origin, x, y, n);
        }

        public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY)
        {
            XYZ x = basisX.Normalize();
            XYZ y = basisY.Normalize();
            return new Plane(origin, x, y, x.CrossProduct(y).Normalize());
        }

        public static Plane CreateByThreePoints(XYZ point1, XYZ point2, XYZ point3)
        {
            XYZ x = (point2 - point1).Normalize();
            XYZ n = x.CrossProduct(point3 - point1).Normalize();
            if (n.IsZeroLength()) throw new ArgumentException("The points are collinear.");
            return new Plane(point1, x, n.CrossProduct(x), n);
        }

        public void Project(XYZ point, out UV uv, out double distance)
        {
            XYZ d = point - Origin;
            uv = new UV(d.DotProduct(XVec), d.DotProduct(YVec));
            distance = Math.Abs(d.DotProduct(Normal));
        }
    }

    /// <summary>
    /// Revit's enum also has members for an empty left set, an empty right set or both empty, which
    /// this stub does not define, so code can never receive those results from it.
    /// </summary>
    public enum SetComparisonResult
    {
        Disjoint = 2,
        Overlap = 4,
        Subset = 8,
        Superset = 16,
        Equal = 64,
    }

    public partial class IntersectionResult : APIObject
    {
        public XYZ XYZPoint { get; internal set; }
        public UV UVPoint { get; internal set; }
        public double Parameter { get; internal set; }
        public double Distance { get; internal set; }
    }

    public partial class IntersectionResultArray : APIObject, IEnumerable
    {
        private readonly List<IntersectionResult> m_items = new List<IntersectionResult>();
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public IntersectionResult get_Item(int index) => m_items[index];
        public void Append(IntersectionResult item) => m_items.Add(item);
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>A bounded or unbounded curve, parameterised by length from its start.</summary>
    public abstract partial class Curve : GeometryObject
    {
        public bool IsBound { get; protected set; } = true;
        public abstract double Length { get; }
        public abstract XYZ GetEndPoint(int index);
        /// <summary>Point at a raw parameter (arc length from the start for these curves).</summary>
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        /// <summary>A reference to an end of the curve in its element; null for a curve made by the add-in.</summary>
        public Reference GetEndPointReference(int index) => Reference == null ? null : new Reference(Reference.ElementId, "end" + index);

        public SetComparisonResult Intersect(Curve curve) => Intersect(curve, out IntersectionResultArray _);

        /// <summary>Line/line and line/arc intersections are computed; other pairs are not supported here.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = new IntersectionResultArray();
            if (this is Line l1 && curve is Line l2) return CurveIntersection.LineLine(l1, l2, resultArray);
            if (this is Line l3 && curve is Arc a1) return CurveIntersection.LineArc(l3, a1, resultArray);
            if (this is Arc a2 && curve is Line l4) return CurveIntersection.LineArc(l4, a2, resultArray);
            throw new NotSupportedException("This stand-in intersects lines with lines and arcs only.");
        }

        public IntersectionResult Project(XYZ point)
        {
            XYZ closest = ClosestPoint(point, out double parameter);
            return new IntersectionResult { XYZPoint = closest, Parameter = parameter, Distance = closest.DistanceTo(point) };
        }

        public double Distance(XYZ point) => Project(point).Distance;

        protected abstract XYZ ClosestPoint(XYZ point, out double parameter);
    }

    public partial class Line : Curve
    {
        private readonly XYZ m_origin;
        private readonly XYZ m_direction;
        private readonly double m_length;

        private Line(XYZ origin, XYZ direction, double length, bool bound)
        {
            m_origin = origin; m_direction = direction; m_length = length; IsBound = bound;
        }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            double length = endpoint1.DistanceTo(endpoint2);
            // This stub rejects end points only when they are closer than 1e-9 ft; Revit rejects
            // any line shorter than its short-curve tolerance, so a very short line accepted here
            // may throw in Revit.
            if (length < 1e-9) throw new ArgumentException("The end points are too close together.");
            return new Line(endpoint1, (endpoint2 - endpoint1).Normalize(), length, true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, direction.Normalize(), double.PositiveInfinity, false);

        public XYZ Origin => m_origin;
        public XYZ Direction => m_direction;
        public override double Length => m_length;

        public override XYZ GetEndPoint(int index)
        {
            if (!IsBound) throw new InvalidOperationException("An unbound line has no end points.");
            // Any index other than 0 gives the far end in this stub, for example GetEndPoint(5)
            // returns the end point; Revit throws for an index that is not 0 or 1.
            return index == 0 ? m_origin : m_origin + m_direction * m_length;
        }

        public override XYZ Evaluate(double parameter, bool normalized) => m_origin + m_direction * (normalized ? parameter * m_length : parameter);

        public override Curve CreateTransformed(Transform transform) =>
            IsBound ? CreateBound(transform.OfPoint(GetEndPoint(0)), transform.OfPoint(GetEndPoint(1))) : CreateUnbound(transform.OfPoint(m_origin), transform.OfVector(m_direction));

        protected override XYZ ClosestPoint(XYZ point, out double parameter)
        {
            parameter = (point - m_origin).DotProduct(m_direction);
            if (IsBound) parameter = Math.Max(0, Math.Min(m_length, parameter));
            return m_origin + m_direction * parameter;
        }
    }

    /// <summary>A circular arc from its start angle to its end angle, counter-clockwise about Normal.</summary>
    public partial class Arc : Curve
    {
        private Arc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            Center = center; Radius = radius; m_start = startAngle; m_end = endAngle; XDirection = xAxis; YDirection = yAxis;
        }

        private readonly double m_start, m_end;

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection).Normalize();
        public override double Length => Radius * (m_end - m_start);

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) =>
            new Arc(center, radius, startAngle, endAngle, xAxis.Normalize(), yAxis.Normalize());

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) =>
            new Arc(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);

        /// <summary>The arc through three points, from end0 to end1 via pointOnArc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end0 - pointOnArc, b = end1 - pointOnArc;
            XYZ axb = a.CrossProduct(b);
            double denom = 2 * axb.DotProduct(axb);
            if (denom < 1e-18) throw new ArgumentException("The points are collinear.");
            XYZ center = pointOnArc + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(axb) / denom;
            double radius = center.DistanceTo(end0);
            XYZ normal = (end0 - pointOnArc).CrossProduct(end1 - pointOnArc).Normalize().Negate();
            // Orient the normal so that going from end0 to end1 counter-clockwise passes pointOnArc.
            XYZ x = (end0 - center).Normalize();
            XYZ y = normal.CrossProduct(x).Normalize();
            double angleMid = AngleIn(center, x, y, pointOnArc);
            double angleEnd = AngleIn(center, x, y, end1);
            if (angleMid > angleEnd)
            {
                normal = normal.Negate();
                y = normal.CrossProduct(x).Normalize();
                angleEnd = AngleIn(center, x, y, end1);
            }
            return new Arc(center, radius, 0, angleEnd, x, y);
        }

        private static double AngleIn(XYZ center, XYZ x, XYZ y, XYZ point)
        {
            XYZ d = point - center;
            double angle = Math.Atan2(d.DotProduct(y), d.DotProduct(x));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        internal double AngleOf(XYZ point) => AngleIn(Center, XDirection, YDirection, point);
        internal double StartAngle => m_start;
        internal double EndAngle => m_end;

        private XYZ At(double angle) => Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));

        /// <summary>
        /// As with Line, any index other than 0 gives the end angle here, while Revit throws for an
        /// index outside 0 and 1.
        /// </summary>
        public override XYZ GetEndPoint(int index) => At(index == 0 ? m_start : m_end);
        /// <summary>
        /// Here a raw parameter is arc length from the start, so on an arc of radius 2 a parameter
        /// of π gives the point π/2 radians past the start; a Revit arc takes its raw parameter as
        /// an angle in radians, so raw values passed between the two will not agree.
        /// </summary>
        public override XYZ Evaluate(double parameter, bool normalized) => At(normalized ? m_start + parameter * (m_end - m_start) : m_start + parameter / Radius);

        public override Curve CreateTransformed(Transform transform) =>
            new Arc(transform.OfPoint(Center), Radius * transform.Scale, m_start, m_end, transform.OfVector(XDirection).Normalize(), transform.OfVector(YDirection).Normalize());

        protected override XYZ ClosestPoint(XYZ point, out double parameter)
        {
            double angle = AngleOf(point);
            if (angle < m_start || angle > m_end)
            {
                XYZ p0 = GetEndPoint(0), p1 = GetEndPoint(1);
                angle = point.DistanceTo(p0) <= point.DistanceTo(p1) ? m_start : m_end;
            }
            // The parameter reported by Project on an arc is therefore arc length from the start,
            // not the angle Revit would report as the raw parameter.
            parameter = (angle - m_start) * Radius;
            return At(angle);
        }
    }

    internal static class CurveIntersection
    {
        private const double Tolerance = 1e-9;

        internal static SetComparisonResult LineLine(Line a, Line b, IntersectionResultArray results)
        {
            XYZ d1 = a.Direction, d2 = b.Direction, r = a.Origin - b.Origin;
            XYZ n = d1.CrossProduct(d2);
            if (n.GetLength() < 1e-12)
            {
                // Parallel: disjoint unless collinear.
                if (r.CrossProduct(d1).GetLength() > 1e-6) return SetComparisonResult.Disjoint;
                if (!a.IsBound || !b.IsBound) return SetComparisonResult.Equal;
                double s0 = (b.GetEndPoint(0) - a.Origin).DotProduct(d1), s1 = (b.GetEndPoint(1) - a.Origin).DotProduct(d1);
                double lo = Math.Min(s0, s1), hi = Math.Max(s0, s1);
                if (hi < -Tolerance || lo > a.Length + Tolerance) return SetComparisonResult.Disjoint;
                if (Math.Abs(lo) < 1e-6 && Math.Abs(hi - a.Length) < 1e-6) return SetComparisonResult.Equal;
                if (Math.Abs(hi - lo) < 1e-6 || Math.Abs(hi) < 1e-6 || Math.Abs(lo - a.Length) < 1e-6)
                {
                    XYZ touch = Math.Abs(hi) < 1e-6 ? a.Origin : a.GetEndPoint(1);
                    results.Append(new IntersectionResult { XYZPoint = touch });
                    return SetComparisonResult.Overlap;
                }
                return lo >= 0 && hi <= a.Length ? SetComparisonResult.Superset : SetComparisonResult.Subset;
            }
            // Closest points of the two lines; they meet if those points coincide.
            double nn = n.DotProduct(n);
            double t1 = (b.Origin - a.Origin).CrossProduct(d2).DotProduct(n) / nn;
            double t2 = (b.Origin - a.Origin).CrossProduct(d1).DotProduct(n) / nn;
            XYZ p1 = a.Origin + d1 * t1, p2 = b.Origin + d2 * t2;
            if (p1.DistanceTo(p2) > 1e-6) return SetComparisonResult.Disjoint;
            if (a.IsBound && (t1 < -1e-6 || t1 > a.Length + 1e-6)) return SetComparisonResult.Disjoint;
            if (b.IsBound && (t2 < -1e-6 || t2 > b.Length + 1e-6)) return SetComparisonResult.Disjoint;
            results.Append(new IntersectionResult { XYZPoint = p1, Parameter = t1 });
            return SetComparisonResult.Overlap;
        }

        internal static SetComparisonResult LineArc(Line line, Arc arc, IntersectionResultArray results)
        {
            XYZ n = arc.Normal;
            XYZ d = line.Direction;
            var candidates = new List<XYZ>();
            double dn = d.DotProduct(n);
            if (Math.Abs(dn) > 1e-12)
            {
                // The line crosses the arc's plane in one point.
                double t = (arc.Center - line.Origin).DotProduct(n) / dn;
                candidates.Add(line.Origin + d * t);
            }
            else
            {
                if (Math.Abs((line.Origin - arc.Center).DotProduct(n)) > 1e-6) return SetComparisonResult.Disjoint;
                // In plane: solve |o + t d - c| = r.
                XYZ m = line.Origin - arc.Center;
                double bq = m.DotProduct(d), cq = m.DotProduct(m) - arc.Radius * arc.Radius;
                double disc = bq * bq - cq;
                if (disc < -1e-12) return SetComparisonResult.Disjoint;
                double root = Math.Sqrt(Math.Max(0, disc));
                candidates.Add(line.Origin + d * (-bq - root));
                if (root > 1e-9) candidates.Add(line.Origin + d * (-bq + root));
            }
            foreach (XYZ p in candidates)
            {
                if (Math.Abs(p.DistanceTo(arc.Center) - arc.Radius) > 1e-6) continue;
                double t = (p - line.Origin).DotProduct(d);
                if (line.IsBound && (t < -1e-6 || t > line.Length + 1e-6)) continue;
                double angle = arc.AngleOf(p);
                if (arc.IsBound && (angle < arc.StartAngle - 1e-9 || angle > arc.EndAngle + 1e-9)) continue;
                results.Append(new IntersectionResult { XYZPoint = p, Parameter = t });
            }
            return results.IsEmpty ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
        }
    }

    public partial class BoundingBoxXYZ : APIObject
    {
        public BoundingBoxXYZ() { }
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;
    }
}
