/*
 * Represents an unbounded 3D line, stored as a GeoSegment3d with Extend set. The two endpoints of
 * that segment supply PointOnLine and the unit Direction. Distances, nearest points and Z lookups
 * are computed from those endpoints, and line-line intersection is passed to the segment.
 */
namespace Obsatia.Technics.Geometry
{
using System;

public class InfiniteLine
{
    private GeoSegment3d m_segment;

    public InfiniteLine(Point p1,Point p2)
    {
        m_segment = new GeoSegment3d(p1.X,p1.Y,p1.Z,p2.X,p2.Y,p2.Z,"");
        m_segment.Extend = true;
    }
    /// <summary>
    /// The second point lies 1000 units of v1 from p1, so a zero v1 makes both endpoints equal.
    /// </summary>
    public InfiniteLine(Point p1,Vector v1)
    {
        Point p2 = p1 + v1.MultiplyBy(1000);
        m_segment = new GeoSegment3d(p1.X,p1.Y,p1.Z,p2.X,p2.Y,p2.Z,"");
        m_segment.Extend = true;
    }
    /// <summary>
    /// Computes |(p4 − p3) × (p3 − point)| / |p4 − p3|. Endpoints closer than 0.01 are treated as a
    /// single point, and the plain distance to it is returned.
    /// </summary>
    public double GetDistanceTo(Point point)
    {
        Point p3 = new Point(
                m_segment.X1,
                m_segment.Y1,
                m_segment.Z1);
        Point p4 = new Point(
                m_segment.X2,
                m_segment.Y2,
                m_segment.Z2);
        Vector V32 = p4 - p3;
        Vector V31 = p3 - point;
        if(V32.Length < 0.01) return V31.Length;
        Vector W = V32.CrossProduct(V31);
        return W.Length/V32.Length;
    }
    /// <summary>
    /// The cross product of the unit directions is the sine of their angle, so the limit is about
    /// 0.57 degrees.
    /// </summary>
    public bool IsParallelTo(InfiniteLine line2)
    {
        return line2.Direction.CrossProduct(Direction).Length < 0.01;
    }
    public Point[] IntersectWith(InfiniteLine line2)
    {
        double px;
        double py;
        double pz;
        // IntersectsWith reports no intersection as the character '0'; any other result is read as
        // one point.
        if(!(m_segment.IntersectsWith(line2.m_segment,out px,out py,out pz) == '0'))
        {
            Point[] ret = new Point[1];
            ret[0] = new Point(px,py,pz);
            return ret;
        }
        else
        {
            return new Point[0];
        }
    }
    public Point PointOnLine
    {
        get
        {
            return new Point(
                m_segment.X1,
                m_segment.Y1,
                m_segment.Z1);
        }
    }
    public Vector Direction
    {
        get
        {
            Vector v1 = new Vector(
                m_segment.X2 - m_segment.X1,
                m_segment.Y2 - m_segment.Y1,
                m_segment.Z2 - m_segment.Z1);
            return v1.GetNormal();
        }
    }
    /// <summary>
    /// A sphere centred on the point, with the line distance as its radius, should touch the line
    /// at the foot. If rounding makes it miss, a sphere one unit larger is tried and its first hit
    /// is taken, and PointOnLine is the last fallback.
    /// </summary>
    public Point GetNearestPoint(Point point)
    {
        double distance = GetDistanceTo(point);
        if(distance < 0.01) return point;
        FiniteSphere sphere = new FiniteSphere(point,distance);
        Point[] p = sphere.IntersectionWithLine(this);
        if(p.GetLength(0) > 0)
        {
            return p[0];
        }
        else
        {
            sphere = new FiniteSphere(point,distance+1);
            p = sphere.IntersectionWithLine(this);
            if(p.GetLength(0) > 0)
            {
                return p[0];
            }
            else
            {
                return new Point(
                    m_segment.X1,
                    m_segment.Y1,
                    m_segment.Z1);
            }
        }
    }
    public double GetDistanceToLine(InfiniteLine line)
    {
        Point p1 = new Point(
            m_segment.X1,
            m_segment.Y1,
            m_segment.Z1);
        Point p2 = new Point(
            m_segment.X2,
            m_segment.Y2,
            m_segment.Z2);
        Point p3 = new Point(
            line.m_segment.X1,
            line.m_segment.Y1,
            line.m_segment.Z1);
        Point p4 = new Point(
            line.m_segment.X2,
            line.m_segment.Y2,
            line.m_segment.Z2);
        Vector V21 = p2 - p1;
        Vector V43 = p4 - p3;
        Vector V31 = p3 - p1;
        Vector W = V21.CrossProduct(V43);
        double wlen = W.Length;
        // The length of W grows with both segments' lengths. Nearly parallel lines fall back to
        // the distance from one point of the other line.
        if(wlen < 0.01)
        {
            return GetDistanceTo(p3);
        }

        return Math.Abs(V31.InProduct(W)) / wlen;
    }
    public double ComputeZ(double x,double y)
    {
        Point p = PointOnLine;
        Vector d = Direction;
        // A vertical line has no single Z for a given (x, y), so 0 is returned.
        if(Math.Abs(d.X) < Tolerance.EqualParam && Math.Abs(d.Y) < Tolerance.EqualParam)
        {
            return 0;
        }
        double t;
        // Dividing by the larger of |d.X| and |d.Y| avoids a tiny divisor. For example, a line
        // from (0,0,0) to (3,0,4) has d = (0.6, 0, 0.8), and x = 6 gives t = 10 and Z = 8.
        if(Math.Abs(d.X) > Math.Abs(d.Y))
        {
            t = (x-p.X)/d.X;
        }
        else
        {
            t = (y-p.Y)/d.Y;
        }
        return p.Z + d.Z*t;
    }
}
}
