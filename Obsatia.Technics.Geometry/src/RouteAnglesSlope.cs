/*
 * Builds a route of three straight legs from a begin point to an end point: along the begin
 * direction, along a middle direction turned by a given angle, and along the end direction, with
 * leg lengths solved from a 3x3 linear system. SetAngleBegin turns the middle leg away from the
 * begin direction and SetAngleEnd turns it away from the end direction. Each then checks the
 * directions, solves for the factors and confirms that the angle obtained is close to the one
 * requested. Every direction is kept in two forms, from RouteABCDESlope.RemoveSlope and AddSlope,
 * and SlopeMode decides which form the system uses and how the factors are scaled.
 */
using System;

namespace Obsatia.Technics.Geometry
{
  /// <summary>
  /// Description of RouteAnglesSlope.
  /// </summary>
  public class RouteAnglesSlope
  {
    public RouteAnglesSlope(Point beginPoint, Point endPoint, Vector beginDirection, Vector endDirection, double slope, SlopeMode slopeMode)
    {
      // Rounding happens before any check, so every later comparison sees these rounded values.
      m_dX = Math.Round(endPoint.X - beginPoint.X, 3);
      m_dY = Math.Round(endPoint.Y - beginPoint.Y, 3);
      m_dZ = Math.Round(endPoint.Z - beginPoint.Z, 3);

      m_slope = slope;
      m_slopeMode = slopeMode;

      SetBeginDirection(new Vector(Math.Round(beginDirection.X, 6), Math.Round(beginDirection.Y, 6), Math.Round(beginDirection.Z, 6)));
      SetEndDirection(new Vector(Math.Round(endDirection.X, 6), Math.Round(endDirection.Y, 6), Math.Round(endDirection.Z, 6)));

      m_beginFactor = 0.0;
      m_middleFactor = 0.0;
      m_endFactor = 0.0;

      SetAxis();
    }


    protected void SetBeginDirection(Vector direction)
    {
      m_beginDirection = RouteABCDESlope.RemoveSlope(direction, m_slope);
      m_beginDirectionSlope = RouteABCDESlope.AddSlope(direction, m_slope);
    }

    protected void SetMiddleDirection(Vector direction)
    {
      m_middleDirection = RouteABCDESlope.RemoveSlope(direction, m_slope);
      m_middleDirectionSlope = RouteABCDESlope.AddSlope(direction, m_slope);
    }

    protected void SetEndDirection(Vector direction)
    {
      m_endDirection = RouteABCDESlope.RemoveSlope(direction, m_slope);
      m_endDirectionSlope = RouteABCDESlope.AddSlope(direction, m_slope);
    }

    /// <summary>
    /// The normal is begin × end, and each axis is its own direction crossed with that normal, so
    /// it lies in the plane of the two directions. Parallel begin and end directions give a zero
    /// normal and hence zero axes, which makes SetAngleBegin and SetAngleEnd return false.
    /// </summary>
    protected void SetAxis()
    {
      m_normal = m_beginDirection.CrossProduct(m_endDirection);

      m_beginAxis = m_beginDirection.CrossProduct(m_normal);
      m_endAxis = m_endDirection.CrossProduct(m_normal);
    }


    #region Besturta properties

    public Vector BeginVector
    {
      get { return m_beginDirectionSlope.MultiplyBy(m_beginFactor); }
    }

    public Vector MiddleVector
    {
      get { return m_middleDirectionSlope.MultiplyBy(m_middleFactor); }
    }

    public Vector EndVector
    {
      get { return m_endDirectionSlope.MultiplyBy(m_endFactor); }
    }

    public double Slope
    {
      get { return m_slope; }
    }

    #endregion


    /// <summary>
    /// Even when the final angle check fails, the middle direction and the factors from this
    /// attempt are already stored.
    /// </summary>
    public bool SetAngleBegin(double angle)
    {
      if (m_beginAxis.Length < Tolerance.EqualParam) return false;
      if (!CheckBeginEndDirection()) return false;

      SetMiddleDirection(angle, m_beginAxis, m_beginDirection);

      if (!CheckMiddleDirection()) return false;

      if (!SolveEquations()) return false;

      return CheckAngleBegin(angle);
    }

    private bool CheckBeginEndDirection()
    {
      // Neither end direction may point away from the displacement; a negative dot product with it
      // fails.
      if (m_beginDirection.InProduct(new Vector(m_dX, m_dY, m_dZ)) < 0) return false;
      if (m_endDirection.InProduct(new Vector(m_dX, m_dY, m_dZ)) < 0) return false;
      return true;
    }

    private bool CheckMiddleDirection()
    {
      if (m_middleDirection.InProduct(new Vector(m_dX, m_dY, m_dZ)) < 0) return false;

      return true;
    }

    public bool SetAngleEnd(double angle)
    {
      if (m_endAxis.Length < Tolerance.EqualParam) return false;
      if (!CheckBeginEndDirection()) return false;

      SetMiddleDirection(angle, m_endAxis, m_endDirection);

      if (!CheckMiddleDirection()) return false;

      if (!SolveEquations()) return false;

      return CheckAngleEnd(angle);
    }

    private bool CheckAngleBegin(double angle)
    {
      // A middle factor larger than 0.5 in size means the middle leg is kept, so the angle is
      // measured between begin and middle; otherwise it is measured between begin and end.
      if (Math.Abs(m_middleFactor) > 0.5) return CheckAngle(m_beginDirection, m_middleDirection, angle);
      return CheckAngle(m_beginDirection, m_endDirection, angle);
    }

    private bool CheckAngleEnd(double angle)
    {
      if (Math.Abs(m_middleFactor) > 0.5) return CheckAngle(m_middleDirection, m_endDirection, angle);
      return CheckAngle(m_beginDirection, m_endDirection, angle);
    }

    private bool CheckAngle(Vector beginDirection, Vector endDirection, double angle)
    {
      // The window is 0.02 rad on either side of the requested angle, widened by asin(|slope|).
      // For angle 0.5 and slope 0.1 that is about 0.1202, accepting angles strictly between 0.3798
      // and 0.6202; a slope magnitude above 1 makes Asin return NaN, and the check fails.
      double maxSlopeDelta = 0.02;

      if (m_slope != 0.0)
      {
        maxSlopeDelta += Math.Asin(Math.Abs(m_slope));
      }

      double maxAngle = Math.Abs(angle) + maxSlopeDelta;
      double minAngle = Math.Abs(angle) - maxSlopeDelta;



      double endAngle = endDirection.GetAngleTo(beginDirection);

      return (endAngle > minAngle && endAngle < maxAngle);
    }

    /// <summary>
    /// Works in a frame where the axis is +Z: Rotate2 maps the axis to (0, 0, 1000) unless the axis
    /// already has no X or Y part. In that frame, the zero direction's angle from +X is negated
    /// when its Y is negative, the requested angle is added, and a unit XY vector is built and
    /// rotated back, so any component along the axis is dropped. For zero direction (1, 0, 0) about
    /// +Z, angle 0.5 gives (cos 0.5, sin 0.5, 0).
    /// </summary>
    private void SetMiddleDirection(double angle, Vector axis, Vector zeroDirection)
    {
      Vector middleDirection = new Vector(zeroDirection);

      bool xyparallel = Math.Abs(axis.X) < Tolerance.EqualParam && Math.Abs(axis.Y) < Tolerance.EqualParam;

      if (!xyparallel)
      {
        Matrix m = new Matrix();
        m.Rotate2(0, 0, 0, axis.X * 1000, axis.Y * 1000, axis.Z * 1000, 0, 0, 1000);
        middleDirection.TransformBy(m);
      }

      double beta = middleDirection.GetAngleTo(new Vector(1, 0, 0));

      if (middleDirection.Y < 0)
      {
        beta = -beta;
      }

      double gamma = beta + angle;

      Vector gammadirection = new Vector();
      gammadirection.X = Math.Cos(gamma);
      gammadirection.Y = Math.Sin(gamma);
      gammadirection.Z = 0;

      if (!xyparallel)
      {
        Matrix m = new Matrix();
        m.Rotate2(0, 0, 0, 0, 0, 1000, axis.X * 1000, axis.Y * 1000, axis.Z * 1000);
        gammadirection.TransformBy(m);
      }

      SetMiddleDirection(gammadirection);
    }

    /// <summary>
    /// Solves for factors f so that f0·begin + f1·middle + f2·end equals the displacement. Linearly
    /// dependent directions, such as three in one plane, make the matrix singular, and the method
    /// returns false with the factors unchanged.
    /// </summary>
    private bool SolveEquations()
    {
      rowcolmatrix directionMatrix = GetDirectionMatrix();
      if (directionMatrix.IsSingular()) return false;

      directionMatrix.invert();

      colvector displacementVector = GetDisplacementVector();

      colvector factorVector = new colvector(3);

      displacementVector.premultiply(directionMatrix, factorVector);

      SetFactors(factorVector);

      return true;
    }

    private rowcolmatrix GetDirectionMatrix()
    {
      // Sloped directions enter the system only in Before mode with a non-zero slope; every other
      // case uses the directions without slope.
      if (m_slopeMode == SlopeMode.Before)
        if (m_slope != 0.0)
          return GetDirectionMatrixSlope();

      return GetDirectionMatrixNoSlope();
    }

    private rowcolmatrix GetDirectionMatrixNoSlope()
    {
      rowcolmatrix directionMatrix = new rowcolmatrix(3, 3);

      directionMatrix.set(0, 0, m_beginDirection.X);
      directionMatrix.set(1, 0, m_beginDirection.Y);
      directionMatrix.set(2, 0, m_beginDirection.Z);

      directionMatrix.set(0, 1, m_middleDirection.X);
      directionMatrix.set(1, 1, m_middleDirection.Y);
      directionMatrix.set(2, 1, m_middleDirection.Z);

      directionMatrix.set(0, 2, m_endDirection.X);
      directionMatrix.set(1, 2, m_endDirection.Y);
      directionMatrix.set(2, 2, m_endDirection.Z);

      return directionMatrix;
    }

    private rowcolmatrix GetDirectionMatrixSlope()
    {
      rowcolmatrix directionMatrix = new rowcolmatrix(3, 3);

      directionMatrix.set(0, 0, m_beginDirectionSlope.X);
      directionMatrix.set(1, 0, m_beginDirectionSlope.Y);
      directionMatrix.set(2, 0, m_beginDirectionSlope.Z);

      directionMatrix.set(0, 1, m_middleDirectionSlope.X);
      directionMatrix.set(1, 1, m_middleDirectionSlope.Y);
      directionMatrix.set(2, 1, m_middleDirectionSlope.Z);

      directionMatrix.set(0, 2, m_endDirectionSlope.X);
      directionMatrix.set(1, 2, m_endDirectionSlope.Y);
      directionMatrix.set(2, 2, m_endDirectionSlope.Z);

      return directionMatrix;
    }

    private colvector GetDisplacementVector()
    {
      colvector pointVector = new colvector(3);

      pointVector.set(0, m_dX);
      pointVector.set(1, m_dY);

      // In Adapt mode with a slope, the height difference is left out of the system; AdaptSlope
      // uses it afterwards to set the slope.
      if (m_slopeMode == SlopeMode.Adapt && m_slope != 0)
      {
        pointVector.set(2, 0);
      }
      else
      {
        pointVector.set(2, m_dZ);
      }

      return pointVector;
    }

    /// <summary>
    /// In Before mode, or with no slope, the factors are taken as solved. Otherwise they were
    /// solved for the directions without slope and are rescaled for the sloped ones; in Adapt mode
    /// the slope is recomputed first, so the rescaling uses the new sloped directions.
    /// </summary>
    private void SetFactors(colvector factors)
    {
      if ((m_slopeMode == SlopeMode.Before) || (m_slope == 0))
      {
        SetFactorsNoSlope(factors);
      }
      else
      {
        if (m_slopeMode == SlopeMode.Adapt) AdaptSlope(factors);
        SetFactorsWithSlope(factors);
      }
    }

    private void AdaptSlope(colvector factors)
    {
      double length = GetHorizontalBeginLength(factors.get(0)) +
        GetHorizontalMiddleLength(factors.get(1)) +
        GetHorizontalEndLength(factors.get(2));

      // The new slope is the height divided by the total horizontal leg length, e.g. dZ 2 over 100
      // gives 0.02; a length under 0.01 keeps the old slope and the old sloped directions.
      if (length < 0.01) return;

      m_slope = m_dZ / length;

      m_beginDirectionSlope = RouteABCDESlope.AddSlope(m_beginDirection, m_slope);
      m_middleDirectionSlope = RouteABCDESlope.AddSlope(m_middleDirection, m_slope);
      m_endDirectionSlope = RouteABCDESlope.AddSlope(m_endDirection, m_slope);
    }

    private double GetHorizontalBeginLength(double factor)
    {
      return RouteABCDESlope.GetHorizontalLength(m_beginDirection.MultiplyBy(factor));
    }
    private double GetHorizontalMiddleLength(double factor)
    {
      return RouteABCDESlope.GetHorizontalLength(m_middleDirection.MultiplyBy(factor));
    }
    private double GetHorizontalEndLength(double factor)
    {
      return RouteABCDESlope.GetHorizontalLength(m_endDirection.MultiplyBy(factor));
    }

    private void SetFactorsNoSlope(colvector factors)
    {
      m_beginFactor = factors.get(0);
      m_middleFactor = factors.get(1);
      m_endFactor = factors.get(2);
    }

    private void SetFactorsWithSlope(colvector factors)
    {
      // Each factor is divided by the dot product of its plain and sloped direction; a factor of
      // 49 with a dot product of 0.98 becomes 50.
      m_beginFactor = factors.get(0) / m_beginDirection.InProduct(m_beginDirectionSlope);
      m_middleFactor = factors.get(1) / m_middleDirection.InProduct(m_middleDirectionSlope);
      m_endFactor = factors.get(2) / m_endDirection.InProduct(m_endDirectionSlope);
    }

    #region fields

    double m_dX, m_dY, m_dZ;

    Vector m_beginDirection;
    Vector m_middleDirection;
    Vector m_endDirection;

    Vector m_beginDirectionSlope;
    Vector m_middleDirectionSlope;
    Vector m_endDirectionSlope;

    double m_beginFactor;
    double m_middleFactor;
    double m_endFactor;

    Vector m_normal;

    Vector m_beginAxis;
    Vector m_endAxis;

    double m_slope;
    SlopeMode m_slopeMode = SlopeMode.Before;

    #endregion

  }

}
