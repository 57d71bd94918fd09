/*
 * Models a double cone with apex EndPoint, unit Axis and half-angle Angle, and intersects it with
 * a line. IntersectionWithLine turns the cone condition into a quadratic in the line parameter. It
 * builds the coefficients from the one matrix of ComputeM through the three ComputeC helpers, then
 * keeps only roots on the nappe the axis points into.
 */
namespace Obsatia.Technics.Geometry
{
using System;

/// <summary>
/// Summary description for InfiniteCone.
/// </summary>
public class InfiniteCone
{
    public Point EndPoint
    {
        get{ return m_endPoint;}	
        set{ m_endPoint = value;}	
    }	

    public Vector Axis
    {
        get{ return m_axis;}	
        set{ m_axis = value.GetNormal();}	
    }	

    public double Angle
    {
        get{ return m_angle;}	
        set{ m_angle = value;}	
    }	

    private Point m_endPoint;
    private Vector m_axis;
    private double m_angle;

    public InfiniteCone(Point endPoint,Vector axis,double angle)
    {
        m_endPoint = endPoint;
        m_axis = axis.GetNormal();
        m_angle = angle;
    }
    /// <summary>
    /// With unit direction d and Δ = PointOnLine − EndPoint, the points PointOnLine + t·d satisfy
    /// c2·t² + 2·c1·t + c0 = 0. So c1² − c0·c2 is a quarter of the usual discriminant, and t = (−c1
    /// ± √)/c2. Example: apex at the origin, axis Z, 45 degrees, and a line through (0,0,1) along X
    /// give c2 = −0.5, c1 = 0, c0 = 0.5 and discriminant 0.25. That yields t = −1 and 1, so the
    /// points are (−1,0,1) and (1,0,1).
    /// </summary>
    public Point[] IntersectionWithLine(InfiniteLine line)
    {
        Vector delta = line.PointOnLine - m_endPoint;
        rowcolmatrix A = ComputeM();
        double c2 = ComputeC2(line,A);
        double c1 = ComputeC1(line,A,delta);
        double c0 = ComputeC0(A,delta);
        double discriminant = c1*c1 - c0*c2;

        // c2 is near zero when the line runs parallel to a generator of the cone; that case
        // returns no points, as does a clearly negative discriminant.
        if(discriminant < -0.0001 || Math.Abs(c2) < 0.0001)
        {
            return new Point[0];
        }
        else if(discriminant < 0.0001)
        {
            double x = -c1/c2;
            Point[] points = new Point[1];
            points[0] = line.PointOnLine + line.Direction.MultiplyBy(x);
            if(InMirrorCone(points[0]))
            {
                points = new Point[0];
            }
            return points;
        }
        else
        {
            double sqrtd = Math.Sqrt(discriminant);
            double[] x = new double[2];
            x[0] = (-c1 + sqrtd)/c2;
            x[1] = (-c1 - sqrtd)/c2;
            Point[] points = new Point[2];
            points[0] = line.PointOnLine + line.Direction.MultiplyBy(x[0]);
            points[1] = line.PointOnLine + line.Direction.MultiplyBy(x[1]);
            // Roots on the opposite nappe are dropped, and the remaining root keeps its place.
            if(InMirrorCone(points[0]))
            {
                if(InMirrorCone(points[1]))
                {
                    points = new Point[0];
                }
                else
                {
                    Point[] tmp = points;
                    points = new Point[1];
                    points[0]=tmp[1];
                }
            }
            else
            {
                if(InMirrorCone(points[1]))
                {
                    Point[] tmp = points;
                    points = new Point[1];
                    points[0]=tmp[0];
                }
            }
            return points;
        }
    }
    /// <summary>
    /// M = a·aᵀ − cos²(Angle)·I, so vᵀMv = (a·v)² − cos²·|v|², which is zero exactly for offsets v
    /// from the apex that lie on the cone.
    /// </summary>
    private rowcolmatrix ComputeM()
    {
        rowcolmatrix resultmatrix = new rowcolmatrix(3, 3);
        double cos2 = Math.Cos(m_angle);
        cos2 *= cos2;
        resultmatrix.set(0, 0, m_axis.X * m_axis.X - cos2);
        resultmatrix.set(1, 0, m_axis.X * m_axis.Y);
        resultmatrix.set(2, 0, m_axis.X * m_axis.Z);
        resultmatrix.set(0, 1, m_axis.Y * m_axis.X);
        resultmatrix.set(1, 1, m_axis.Y * m_axis.Y - cos2);
        resultmatrix.set(2, 1, m_axis.Y * m_axis.Z);
        resultmatrix.set(0, 2, m_axis.Z * m_axis.X);
        resultmatrix.set(1, 2, m_axis.Z * m_axis.Y);
        resultmatrix.set(2, 2, m_axis.Z * m_axis.Z - cos2);
        return resultmatrix;
    }
    private double ComputeC2(InfiniteLine line,rowcolmatrix M)
    {
        colvector delta = new colvector(3);
        delta.set(0,line.Direction.X);
        delta.set(1,line.Direction.Y);
        delta.set(2,line.Direction.Z);
        rowvector deltat = new rowvector(3);
        delta.transpose(deltat);
        colvector work = new colvector(3);
        delta.premultiply(M,work);       
        rowcolmatrix result = new rowcolmatrix(1,1);
        work.premultiply(deltat,result);
        return result.get(0,0);
    }
    /// <summary>
    /// This is the mixed term dᵀMΔ. Because M is symmetric, the quadratic's linear coefficient is
    /// twice this value, which the half-discriminant form absorbs.
    /// </summary>
    private double ComputeC1(InfiniteLine line,rowcolmatrix M,Vector delta)
    {
        colvector deltamat = new colvector(3);
        deltamat.set(0,delta.X);
        deltamat.set(1,delta.Y);
        deltamat.set(2,delta.Z);
        rowvector linedir = new rowvector(3);
        linedir.set(0,line.Direction.X);
        linedir.set(1,line.Direction.Y);
        linedir.set(2,line.Direction.Z);
        colvector work = new colvector(3);
        deltamat.premultiply(M,work);        
        rowcolmatrix result = new rowcolmatrix(1,1);
        work.premultiply(linedir,result);
        return result.get(0,0);
    }
    private double ComputeC0(rowcolmatrix M,Vector delta)
    {
        colvector deltamat = new colvector(3);
        deltamat.set(0,delta.X);
        deltamat.set(1,delta.Y);
        deltamat.set(2,delta.Z);
        rowvector deltat = new rowvector(3);
        deltamat.transpose(deltat);
        colvector work = new colvector(3);
        deltamat.premultiply(M,work);        
        rowcolmatrix result = new rowcolmatrix(1,1);
        work.premultiply(deltat,result);
        return result.get(0,0);
    }
    /// <summary>
    /// A negative projection onto the axis means the point is on the nappe behind the apex.
    /// </summary>
    private bool InMirrorCone(Point intersection)
    {
        return m_axis.InProduct(intersection - m_endPoint) < 0;
    }
}
}
