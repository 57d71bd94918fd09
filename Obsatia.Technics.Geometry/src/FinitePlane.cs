namespace Obsatia.Technics.Geometry
{
using System;

/// <summary>
/// Rectangle around a centre point, length1 long along direction1 and length2 long along
/// direction2.
/// </summary>
public class FinitePlane
{
    private Point m_center;
    private Vector m_direction1;
    private Vector m_direction2;
    private double m_length1;
    private double m_length2;
    private InfinitePlane m_plane;

    public FinitePlane(Point center,Vector direction1,double length1,Vector direction2,double length2)
    {
        m_center = center;
        m_direction1 = direction1.GetNormal();
        m_length1 = length1;
        m_direction2 = direction2.GetNormal();
        m_length2 = length2;
        m_plane = new InfinitePlane(center,m_direction1.CrossProduct(m_direction2));
    }
    /// <summary>
    /// The point where the line meets the plane, if it lies within the rectangle (edges
    /// included, within Tolerance.EqualPoint).
    /// </summary>
    public Point[] IntersectionWithLine(InfiniteLine line)
    {
        Point[] p = m_plane.IntersectionWithLine(line);
        if(p.Length == 0) return p;
        Vector offset = p[0] - m_center;
        if(Math.Abs(offset.InProduct(m_direction1)) > 0.5 * m_length1 + Tolerance.EqualPoint) return new Point[0];
        if(Math.Abs(offset.InProduct(m_direction2)) > 0.5 * m_length2 + Tolerance.EqualPoint) return new Point[0];
        return p;
    }
}
}
