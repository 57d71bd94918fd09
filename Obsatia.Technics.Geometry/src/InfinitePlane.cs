/*
 * Represents a plane by a point and a unit normal. It exposes the coefficients of Ax + By + Cz + D
 * = 0 for its intersection and distance queries. IntersectionDirectionWithCone builds a frame from
 * the cone axis and the plane normal, then finds the cone generator directions that lie parallel
 * to the plane.
 */
namespace Obsatia.Technics.Geometry
{
using System;

public class InfinitePlane
{
    private Point m_pointOnPlane;
    private Vector m_normal;

    public InfinitePlane(Point pointOnPlane,Vector normal)
    {
        m_pointOnPlane = pointOnPlane;
        m_normal = normal.GetNormal();
    }
    public Point PointOnPlane
    {
        get{ return m_pointOnPlane;}	
        set{ m_pointOnPlane = value;}	
    }	
    public Vector Normal
    {
        get{ return m_normal;}	
        set{ m_normal = value.GetNormal();}	
    }	
    public double A
    {
        get
        {
            return m_normal.X;
        }
    }
    public double B
    {
        get
        {
            return m_normal.Y;
        }
    }
    public double C
    {
        get
        {
            return m_normal.Z;
        }
    }
    /// <summary>
    /// Chosen so the stored point satisfies the equation. With a unit normal, A·x + B·y + C·z + D
    /// is then a signed distance.
    /// </summary>
    public double D
    {
        get
        {
            return -(A * m_pointOnPlane.X) - B * m_pointOnPlane.Y- C * m_pointOnPlane.Z;
        }
    }
    /// <summary>
    /// Solves n·(p0 + t·d) + D = 0 for t. For example, a plane through (0,0,2) with normal Z has D
    /// = −2, and a line through the origin along Z gives t = 2.
    /// </summary>
    public Point[] IntersectionWithLine(InfiniteLine line)
    {
        double d = D;
        Vector v0 = new Vector(
            line.PointOnLine.X,
            line.PointOnLine.Y,
            line.PointOnLine.Z);
        Vector normal = new Vector(A,B,C);

        Vector linedir = line.Direction;
        double distance = v0.InProduct(normal);
        double linetonormal = linedir.InProduct(normal);
        if(Math.Abs(linetonormal) < 0.01)
        {
            return new Point[0];
        }
        double x = (-d-distance)/linetonormal;
        Point p = line.PointOnLine + linedir.MultiplyBy(x);
        return new Point[1]{p};
    }
    public bool IntersectsWithLine(InfiniteLine line)
    {
        double linetonormal = m_normal.InProduct(line.Direction);
        return (Math.Abs(linetonormal) > 0.01);
    }
    public bool IntersectsWithPlane(InfinitePlane plane)
    {
        double planestonormal = m_normal.InProduct(plane.m_normal);
        // Unit normals with |dot| of 0.99 or more, within about 8.1 degrees of each other, count
        // as parallel.
        return (Math.Abs(planestonormal) < 0.99);
     }

    public Vector IntersectionDirectionWithPlane(InfinitePlane plane)
    {
        return m_normal.CrossProduct(plane.m_normal).GetNormal();
    }
    public Vector[] IntersectionDirectionWithCone(InfiniteCone cone)
    {
        // Cone-plane angle
        Vector planenormal = m_normal;
        // coneplane is the tilt of the axis out of the plane; flipping the normal makes it
        // non-negative.
        double coneplane = Math.PI/2 - Math.Acos(cone.Axis.InProduct(planenormal));
        if(coneplane < 0) 
        {
            planenormal = m_normal.MultiplyBy(-1);
            coneplane = Math.PI/2 - Math.Acos(cone.Axis.InProduct(planenormal));
            if(coneplane < 0) 
            {
                return new Vector[0];
            }
        }
        // v1 lies in the plane and is perpendicular to the axis. It vanishes when the axis is
        // along the normal.
        Vector v1 = planenormal.CrossProduct(cone.Axis);
        if(v1.Length != 1)
        {
            if(v1.Length > 0.001)
            {
                v1 = v1.GetNormal();
            }
            else
            {
                return new Vector[0];
            }
        }
        // A circle
        if(Math.Abs(cone.Angle - Math.PI/2) < 0.01)
        {
            return new Vector[2]{v1,v1.MultiplyBy(-1)};
        }
        if(Math.Abs(cone.Angle) < coneplane - 0.001)
        {
            return new Vector[0];
        }

        // Generator directions have the form axis + u·v1 + w·v2 with u² + w² = tan²(Angle). Lying
        // in the plane fixes |w| at tan(coneplane), and the sign is chosen by testing each
        // candidate against the normal.
        Vector v2 = cone.Axis.CrossProduct(v1);
        if(v2.Length != 1)
        {
            if(v2.Length > 0.001)
            {
                v2 = v2.GetNormal();
            }
            else
            {
                return new Vector[0];
            }
        }
        double a = Math.Tan(coneplane);
        double ct = Math.Tan(cone.Angle);
        // An axis lying in the plane needs no v2 part, which gives axis ± tan(Angle)·v1.
        if(coneplane < 0.001)
        {
            Vector d1 = cone.Axis + v1.MultiplyBy(ct);
            d1 = d1.GetNormal();
            Vector d2 = cone.Axis - v1.MultiplyBy(ct);
            d2 = d2.GetNormal();
            return new Vector[2]{d1,d2};
        }
        // A tilt equal to the half-angle means the plane is tangent, so one direction remains.
        if(Math.Abs(coneplane - cone.Angle) <= 0.001)
        {
            Vector d1 = cone.Axis + v2.MultiplyBy(a);
            d1 = d1.GetNormal();
            if(Math.Abs(d1.InProduct(planenormal)) < 0.001)
            {
                return new Vector[1]{d1};
            }
            d1 = cone.Axis - v2.MultiplyBy(a);
            d1 = d1.GetNormal();
            return new Vector[1]{d1};
        }
        else
        {
            // For example, a 45-degree cone with a 30-degree tilt gives a ≈ 0.577 and aa = √(1 −
            // 0.333) ≈ 0.816.
            double aa = Math.Sqrt(ct*ct-a*a);
            Vector d1 = cone.Axis + v2.MultiplyBy(a) + v1.MultiplyBy(aa);
            d1 = d1.GetNormal();
            if(Math.Abs(d1.InProduct(planenormal)) < 0.001)
            {
                Vector d3 = cone.Axis + v2.MultiplyBy(a) - v1.MultiplyBy(aa);
                d3 = d3.GetNormal();
                return new Vector[2]{d1,d3};
            }
            d1 = cone.Axis - v2.MultiplyBy(a) + v1.MultiplyBy(aa);
            d1 = d1.GetNormal();
            Vector d2 = cone.Axis - v2.MultiplyBy(a) - v1.MultiplyBy(aa);
            d2 = d2.GetNormal();
            return new Vector[2]{d1,d2};
        }
    }
    public Point GetNearestPoint(Point pointInSpace)
    {
        // The line runs along the unit normal, so the dot product in IntersectionWithLine is 1 and
        // p[0] always exists.
        InfiniteLine line = new InfiniteLine(pointInSpace,m_normal);
        Point[] p = IntersectionWithLine(line);
        return p[0];
    }
    public double DistanceTo(Point pointInSpace)
    {
        return A*pointInSpace.X + B*pointInSpace.Y + C*pointInSpace.Z + D;
    }
}
}
