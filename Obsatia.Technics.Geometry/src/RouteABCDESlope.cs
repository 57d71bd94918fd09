using System;

namespace Obsatia.Technics.Geometry
{
  /// <summary>
  /// Route from a begin point to an end point in up to five legs: A along the begin direction,
  /// B, C and D along the X, Y and Z axes, and E along the end direction. Two of the five
  /// factors are given, the other three are solved so the legs add up to the offset. Horizontal
  /// legs get the slope as RouteAnglesSlope does.
  /// </summary>
  public class RouteABCDESlope
  {
    private const int Begin = 0;
    private const int OrthoX = 1;
    private const int OrthoY = 2;
    private const int OrthoZ = 3;
    private const int End = 4;

    /// <summary>
    /// The offsets are rounded to 3 decimals and the directions to 6, as in RouteAnglesSlope.
    /// </summary>
    public RouteABCDESlope(Point beginPoint, Point endPoint, Vector beginDirection, Vector endDirection, double slope, SlopeMode slopeMode)
    {
      m_dX = Math.Round(endPoint.X - beginPoint.X, 3);
      m_dY = Math.Round(endPoint.Y - beginPoint.Y, 3);
      m_dZ = Math.Round(endPoint.Z - beginPoint.Z, 3);

      m_slope = slope;
      m_slopeMode = slopeMode;

      m_beginDirection = RemoveSlope(new Vector(Math.Round(beginDirection.X, 6), Math.Round(beginDirection.Y, 6), Math.Round(beginDirection.Z, 6)), slope);
      m_endDirection = RemoveSlope(new Vector(Math.Round(endDirection.X, 6), Math.Round(endDirection.Y, 6), Math.Round(endDirection.Z, 6)), slope);
    }

    #region statics

    /// <summary>
    /// Unit direction without the slope: a direction whose rise over its horizontal length is at
    /// most the slope becomes horizontal; vertical and steeper directions are only normalised.
    /// </summary>
    public static Vector RemoveSlope(Vector direction, double slope)
    {
      double horizontal = GetHorizontalLength(direction);
      if (horizontal < Tolerance.EqualParam) return direction.GetNormal();
      if (Math.Abs(direction.Z) > (Math.Abs(slope) + Tolerance.EqualParam) * horizontal) return direction.GetNormal();
      return new Vector(direction.X / horizontal, direction.Y / horizontal, 0.0);
    }

    /// <summary>
    /// Unit direction that rises slope per unit of horizontal length (falls for a negative
    /// slope). Vertical and steeper directions are only normalised.
    /// </summary>
    public static Vector AddSlope(Vector direction, double slope)
    {
      Vector flat = RemoveSlope(direction, slope);
      if (flat.Z != 0.0) return flat;
      return new Vector(flat.X, flat.Y, slope).GetNormal();
    }

    public static double GetHorizontalLength(Vector vector)
    {
      return Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
    }

    #endregion

    #region Besturta properties

    public Vector BeginVector
    {
      get { return GetVector(Begin); }
    }

    public Vector OrthoXVector
    {
      get { return GetVector(OrthoX); }
    }

    public Vector OrthoYVector
    {
      get { return GetVector(OrthoY); }
    }

    public Vector OrthoZVector
    {
      get { return GetVector(OrthoZ); }
    }

    public Vector EndVector
    {
      get { return GetVector(End); }
    }

    public double Slope
    {
      get { return m_slope; }
    }

    #endregion

    #region factors

    public bool SetBeginEndFactor(double beginFactor, double endFactor)
    {
      return Solve(Begin, beginFactor, End, endFactor);
    }

    public bool SetBeginXFactor(double beginFactor, double xFactor)
    {
      return Solve(Begin, beginFactor, OrthoX, xFactor);
    }

    public bool SetBeginYFactor(double beginFactor, double yFactor)
    {
      return Solve(Begin, beginFactor, OrthoY, yFactor);
    }

    public bool SetBeginZFactor(double beginFactor, double zFactor)
    {
      return Solve(Begin, beginFactor, OrthoZ, zFactor);
    }

    public bool SetEndXFactor(double endFactor, double xFactor)
    {
      return Solve(End, endFactor, OrthoX, xFactor);
    }

    public bool SetEndYFactor(double endFactor, double yFactor)
    {
      return Solve(End, endFactor, OrthoY, yFactor);
    }

    public bool SetEndZFactor(double endFactor, double zFactor)
    {
      return Solve(End, endFactor, OrthoZ, zFactor);
    }

    public bool SetXYFactor(double xFactor, double yFactor)
    {
      return Solve(OrthoX, xFactor, OrthoY, yFactor);
    }

    public bool SetXZFactor(double xFactor, double zFactor)
    {
      return Solve(OrthoX, xFactor, OrthoZ, zFactor);
    }

    public bool SetYZFactor(double yFactor, double zFactor)
    {
      return Solve(OrthoY, yFactor, OrthoZ, zFactor);
    }

    #endregion

    /// <summary>
    /// Solves the three free factors flat first; an X or Y leg that runs backwards has its axis
    /// turned so its slope falls or rises along the route. Then the slope is applied per
    /// SlopeMode, as in RouteAnglesSlope: Before solves again with the sloped directions, After
    /// keeps the horizontal reach of each leg, Adapt sets the slope to cover the height
    /// difference. Returns false when the three free directions are dependent.
    /// </summary>
    private bool Solve(int fixed1, double value1, int fixed2, double value2)
    {
      m_fixed1 = fixed1;
      m_fixed2 = fixed2;
      m_factors = new double[5];
      m_factors[fixed1] = value1;
      m_factors[fixed2] = value2;

      m_flat = new Vector[5];
      m_flat[Begin] = m_beginDirection;
      m_flat[OrthoX] = new Vector(1, 0, 0);
      m_flat[OrthoY] = new Vector(0, 1, 0);
      m_flat[OrthoZ] = new Vector(0, 0, 1);
      m_flat[End] = m_endDirection;

      bool adapt = m_slopeMode == SlopeMode.Adapt && m_slope != 0.0;

      if (!SolveEquations(m_flat, adapt)) return false;

      for (int i = OrthoX; i <= OrthoY; i++)
      {
        if (m_factors[i] < 0.0 && !IsFixed(i))
        {
          m_flat[i] = m_flat[i].MultiplyBy(-1.0);
          m_factors[i] = -m_factors[i];
        }
      }

      SetSlopeDirections();

      if (m_slope == 0.0) return true;

      if (m_slopeMode == SlopeMode.Before) return SolveEquations(m_sloped, false);

      if (adapt) AdaptSlope();

      for (int i = 0; i < 5; i++)
      {
        m_factors[i] = m_factors[i] / m_flat[i].InProduct(m_sloped[i]);
      }
      return true;
    }

    private bool SolveEquations(Vector[] directions, bool withoutHeight)
    {
      int[] free = new int[3];
      int n = 0;
      for (int i = 0; i < 5; i++)
      {
        if (!IsFixed(i)) free[n++] = i;
      }

      Vector rest = new Vector(m_dX, m_dY, withoutHeight ? 0.0 : m_dZ);
      for (int i = 0; i < 5; i++)
      {
        if (IsFixed(i)) rest = rest - directions[i].MultiplyBy(m_factors[i]);
      }

      rowcolmatrix directionMatrix = new rowcolmatrix(3, 3);
      for (int j = 0; j < 3; j++)
      {
        directionMatrix.set(0, j, directions[free[j]].X);
        directionMatrix.set(1, j, directions[free[j]].Y);
        directionMatrix.set(2, j, directions[free[j]].Z);
      }
      if (directionMatrix.IsSingular()) return false;

      directionMatrix.invert();

      colvector displacementVector = new colvector(3);
      displacementVector.set(0, rest.X);
      displacementVector.set(1, rest.Y);
      displacementVector.set(2, rest.Z);

      colvector factorVector = new colvector(3);
      displacementVector.premultiply(directionMatrix, factorVector);

      for (int j = 0; j < 3; j++) m_factors[free[j]] = factorVector.get(j);
      return true;
    }

    private bool IsFixed(int index)
    {
      return index == m_fixed1 || index == m_fixed2;
    }

    private void SetSlopeDirections()
    {
      m_sloped = new Vector[5];
      for (int i = 0; i < 5; i++) m_sloped[i] = AddSlope(m_flat[i], m_slope);
    }

    /// <summary>
    /// A horizontal length below 0.01 would make the slope blow up, so the slope is kept.
    /// </summary>
    private void AdaptSlope()
    {
      double length = 0.0;
      for (int i = 0; i < 5; i++) length += GetHorizontalLength(m_flat[i].MultiplyBy(m_factors[i]));

      if (length < 0.01) return;

      m_slope = m_dZ / length;
      SetSlopeDirections();
    }

    private Vector GetVector(int index)
    {
      if (m_factors == null) return new Vector();
      Vector[] directions = m_slope == 0.0 ? m_flat : m_sloped;
      return directions[index].MultiplyBy(m_factors[index]);
    }

    #region fields

    double m_dX, m_dY, m_dZ;

    Vector m_beginDirection;
    Vector m_endDirection;

    Vector[] m_flat;
    Vector[] m_sloped;
    double[] m_factors;
    int m_fixed1 = -1;
    int m_fixed2 = -1;

    double m_slope;
    SlopeMode m_slopeMode = SlopeMode.Before;

    #endregion
  }
}
