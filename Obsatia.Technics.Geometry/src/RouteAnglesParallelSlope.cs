/*
 * Takes a begin point, a begin direction and an end point, and finds where, on the line through
 * the begin point along the reversed direction, the route turns toward the end point. SetAngle
 * intersects that line with a cone at the end point or, near a right angle, with a plane, and on a
 * single intersection stores the begin factor and the end vector.
 */
namespace Obsatia.Technics.Geometry
{
  /// <summary>
  /// Description of RouteAnglesParallelSlope.
  /// </summary>
  public class RouteAnglesParallelSlope
  {
    public RouteAnglesParallelSlope(Point beginPoint, Point endPoint, Vector direction, double slope, SlopeMode slopeMode)
    {
      m_beginPoint = beginPoint;
      m_endPoint = endPoint;
      m_beginFactor = 0.0;
      m_beginDirection = direction.GetNormal();

      m_slope = slope;
      m_slopeMode = slopeMode;
    }

    #region Besturta properties

    public Vector BeginVector
    {
      get { return m_beginDirection.MultiplyBy(m_beginFactor); }
    }

    public Vector EndVector
    {
      get { return m_endDirection; }
    }
    #endregion

    public bool SetAngle(double angle)
    {
      // Angles under 0.01 are refused; those above the limit, 0.01 below π/2, use the plane
      // instead of a cone.
      if (angle < 0.01) return false;
      if (angle > 1.5607963267948965) return SetAngleWithPlane();
      return SetAngleWithCone(angle);
    }

    private bool SetAngleWithCone(double angle)
    {
      Vector direction = m_beginDirection.MultiplyBy(-1);
      InfiniteLine beginLine = new InfiniteLine(m_beginPoint, direction);
      InfiniteCone endCone = new InfiniteCone(m_endPoint, direction, angle);
      Point[] point = endCone.IntersectionWithLine(beginLine);
      return SetDirections(point);
    }

    private bool SetAngleWithPlane()
    {
      Vector direction = m_beginDirection.MultiplyBy(-1);
      InfiniteLine beginLine = new InfiniteLine(m_beginPoint, direction);
      InfinitePlane endPlane = new InfinitePlane(m_endPoint, direction);
      Point[] point = endPlane.IntersectionWithLine(beginLine);
      return SetDirections(point);
    }

    private bool SetDirections(Point[] intersectionPoints)
    {
      // Zero or several intersections fail and leave the previous results in place.
      if (intersectionPoints.Length != 1) return false;

      // The begin factor is the signed distance from the begin point to the intersection along the
      // unit begin direction; the end vector is not normalised.
      m_beginFactor = m_beginDirection.InProduct(intersectionPoints[0] - m_beginPoint);
      m_endDirection = m_endPoint - intersectionPoints[0];

      return true ;
    }

    #region fields

    Point m_beginPoint;
    Point m_endPoint;
    Vector m_beginDirection;
    Vector m_endDirection;
    double m_beginFactor;

    double m_slope;
    SlopeMode m_slopeMode;

    #endregion
  }
}
