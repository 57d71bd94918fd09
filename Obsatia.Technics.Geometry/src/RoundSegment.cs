/*
 * Models a cylinder of given diameter around the segment between two points and intersects lines
 * with its side surface. Both constructors settle on a local frame whose X axis runs along the
 * segment and whose origin is the segment's midpoint, so the segment spans -halflength to
 * halflength on local X. m_transform maps local to world coordinates and m_inverseTransform maps
 * world to local. IntersectionWithLine works in that local frame, where the surface is simply y² +
 * z² = radius².
 */
using System;

namespace Obsatia.Technics.Geometry
{
	public class RoundSegment 
	{
    private double m_radius;
    private double m_halflength;
    private Matrix m_transform;
    private Matrix m_inverseTransform;

    private Point m_begin;
    private Point m_end;
    private Vector m_direction;
    private double m_length;
    private double m_diameter;

    public RoundSegment(Point begin, Point end, double diameter)
		{
      m_begin = begin;
      m_end = end;

      m_direction = (end - begin).GetNormal();
      m_length = (end - begin).Length;
      m_halflength = 0.5 * m_length;

      m_diameter = diameter;
      m_radius = 0.5 * m_diameter;

      ComputeTransform();

      m_inverseTransform = new Matrix(m_transform);
      m_inverseTransform.Invert();
    }

    /// <summary>
    /// Here the frame is given: begin and end are recovered by mapping local (-halflength, 0, 0)
    /// and (halflength, 0, 0) into world coordinates.
    /// </summary>
    public RoundSegment(Matrix transform, double length, double diameter)
    {
      m_transform = new Matrix(transform); m_inverseTransform = new Matrix(transform);
      m_inverseTransform.Invert();

      m_length = length;
      m_halflength = 0.5 * m_length;

      m_diameter = diameter;
      m_radius = 0.5 * m_diameter;

      m_begin = new Point(-m_halflength, 0, 0);
      m_begin.TransformBy(m_transform);
      m_end = new Point(m_halflength, 0, 0);
      m_end.TransformBy(m_transform);

      m_direction = (m_end - m_begin).GetNormal();
    }

    /// <summary>
    /// Local Y is the world Z axis crossed with the segment direction; when that cross product is
    /// short (direction near Z), it falls back to world Y, then to world X. Local Z completes the
    /// frame as X cross Y, and each axis becomes one column, with the midpoint as the translation.
    /// For a segment along world X centred at the origin, the result is the identity.
    /// </summary>
    private void ComputeTransform()
    {
      Vector directionX = m_direction;
      Vector directionY = new Vector(0, 0, 1).CrossProduct(directionX);
      if (directionY.Length < 0.1)
      {
        directionY = new Vector(0, 1, 0).CrossProduct(directionX);
        if (directionY.Length < 0.1)
        {
          directionY = new Vector(1, 0, 0).CrossProduct(directionX);
        }
      }
      directionY = directionY.GetNormal();

      Vector directionZ = directionX.CrossProduct(directionY).GetNormal();

      Point center = m_begin + (m_end - m_begin).MultiplyBy(0.5);

      m_transform = new Matrix();

      m_transform[0,0] = directionX.X;
      m_transform[1,0] = directionX.Y;
      m_transform[2,0] = directionX.Z;
      m_transform[3,0] = 0;

      m_transform[0,1] = directionY.X;
      m_transform[1,1] = directionY.Y;
      m_transform[2,1] = directionY.Z;
      m_transform[3,1] = 0;

      m_transform[0,2] = directionZ.X;
      m_transform[1,2] = directionZ.Y;
      m_transform[2,2] = directionZ.Z;
      m_transform[3,2] = 0;

      m_transform[0,3] = center.X;
      m_transform[1,3] = center.Y;
      m_transform[2,3] = center.Z;
      m_transform[3,3] = 1;
    }

    #region properties

    public Point Begin
    {
      get { return m_begin; }
    }

    public Point End
    {
      get { return m_end; }
    }

    public Vector Direction
    {
      get { return m_direction; }
    }

    public double Length
    {
      get { return m_length; }
    }

    public double Diameter
    {
      get { return m_diameter; }
    }

    #endregion

    #region operations

    /// <summary>
    /// Returns at most one point: where the line crosses the cylinder surface, the crossing
    /// nearest the line's PointOnLine. An empty array means parallel, no crossing, or outside the
    /// segment's length.
    /// </summary>
    public Point[] IntersectionWithLine(InfiniteLine line)
    {
      Point[] points = new Point[0];

      // lijn staat niet parallel

      if (line.Direction.IsparallelTo(m_direction)) return points;

      // lijn door startpunt

      Point start = new Point(line.PointOnLine);
      start.TransformBy(m_inverseTransform);

      double ring = Math.Sqrt(start.Y * start.Y + start.Z * start.Z);


      // tweede punt op de lijn

      Point second = new Point(line.PointOnLine + line.Direction.MultiplyBy(1000));
      second.TransformBy(m_inverseTransform);

      // Along the line, start + u * (second - start), the squared distance from the axis is a
      // quadratic in u; its root nearest the start is the crossing taken.
      double dY = second.Y - start.Y, dZ = second.Z - start.Z;
      // b is half the linear coefficient, hence the discriminant b² - a·c. Example with radius 1:
      // start (0, 3, 0) and second (0, -997, 0) give a = 1e6, b = -3000, c = 8, discriminant 1e6
      // and u = 0.002, landing at (0, 1, 0).
      double a = dY * dY + dZ * dZ, b = start.Y * dY + start.Z * dZ;
      double discriminant = b * b - a * (ring * ring - m_radius * m_radius);

      if (discriminant < 0) return points;

      double u = (-b + (b > 0 ? Math.Sqrt(discriminant) : -Math.Sqrt(discriminant))) / a;

      start.X += u * (second.X - start.X);
      // Crossings beyond either end of the segment are discarded; this method never intersects the
      // circular ends.
      if (start.X < -m_halflength || start.X > m_halflength) return points;

      start.Y += u * dY;
      start.Z += u * dZ;

      start.TransformBy(m_transform);
      points = new Point[1] { start };

      return points;
    }

    /// <summary>
    /// Intersects the extended 2D line through (x1, N1) and (x2, N2) with the extended line y =
    /// radius, and returns the x coordinate only when IntersectsWith reports '1'.
    /// </summary>
    private double[] GetTopIntersection(double x1, double N1, double x2, double N2)
    {
      GeoSegment2d sg1 = new GeoSegment2d(x1, N1, x2, N2, "");
      sg1.Extend = true;

      GeoSegment2d cir1 = new GeoSegment2d(-m_halflength, m_radius, m_halflength, m_radius, "");
      cir1.Extend = true;

      double x, y;

      if (sg1.IntersectsWith(cir1, out x, out y) == '1')
      {
        return new double[1] { x };
      }
      return new double[0];
    }

    #endregion
 
 
 
	}
}
