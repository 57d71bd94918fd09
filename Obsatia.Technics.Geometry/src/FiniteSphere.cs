namespace Obsatia.Technics.Geometry
{
using System;

public class FiniteSphere
{
    private Point m_center;
    private double m_radius;

    public FiniteSphere(Point center,double radius)
    {
        m_center = center;
        m_radius = radius;
    }
    /// <summary>
    /// Solves |P + t·d - C|² = r² for the unit line direction d: no point when the line misses,
    /// one when it touches, otherwise the entry point first and the exit point second.
    /// </summary>
    public Point[] IntersectionWithLine(InfiniteLine line)
    {
        Point p = line.PointOnLine;
        Vector d = line.Direction;
        Vector w = p - m_center;
        double b = d.InProduct(w);
        double c = w.InProduct(w) - m_radius * m_radius;
        double discriminant = b*b - c;
        if(discriminant < 0)
        {
            return new Point[0];
        }
        if(discriminant == 0)
        {
            return new Point[1]{p + d.MultiplyBy(-b)};
        }
        double sqrtd = Math.Sqrt(discriminant);
        return new Point[2]{p + d.MultiplyBy(-b - sqrtd),p + d.MultiplyBy(-b + sqrtd)};
    }
}
}
