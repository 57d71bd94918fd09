/*
 * Holds a reference point and two further positions, and derives from them a plane normal, a
 * rotation angle about that normal and a 4x4 placement matrix. The two direction setters store
 * positions, not offsets: SetNormal and SetXAs subtract the point from them to get the two edge
 * vectors that are handed to Normal. Rotation and BlockTransform both start from the normal of
 * those edges, so the point and both directions should be set before either is read; with the
 * all-zero defaults both edge vectors are zero.
 */
using System;

namespace Obsatia.Technics.Geometry
{
  public class Angle
  {
    public Angle()
    {
      m_dPointX = 0;
      m_dPointY = 0;
      m_dPointZ = 0;

      m_dXDirectionX = 0;
      m_dXDirectionY = 0;
      m_dXDirectionZ = 0;

      m_dYDirectionX = 0;
      m_dYDirectionY = 0;
      m_dYDirectionZ = 0;
    }

    protected internal void SetNormal( Normal normal )
    {
      // Edge vectors run from the point to each direction position; Normal.Compute gets the X edge
      // first and the Y edge second, so swapping the two setters swaps its inputs.
      double dU1X = m_dXDirectionX - m_dPointX; double dU1Y = m_dXDirectionY - m_dPointY; double dU1Z = m_dXDirectionZ - m_dPointZ;
      double dU2X = m_dYDirectionX - m_dPointX; double dU2Y = m_dYDirectionY - m_dPointY; double dU2Z = m_dYDirectionZ - m_dPointZ;

      normal.Compute( dU1X, dU1Y, dU1Z, dU2X, dU2Y, dU2Z );
    }

    protected internal void SetXAs( Normal normal )
    {
      double dU1X = m_dXDirectionX - m_dPointX; double dU1Y = m_dXDirectionY - m_dPointY; double dU1Z = m_dXDirectionZ - m_dPointZ;

      normal.Set( dU1X, dU1Y, dU1Z );
    }

    /// <summary>
    /// Returns a vector perpendicular to (nx, ny, nz), since both branches give a zero dot product
    /// with it. The first branch is taken when the normal lies close to the Z axis, where (-ny, nx,
    /// 0) would be nearly zero; for (0, 0, 1) it yields (1, 0, 0).
    /// </summary>
    internal static void GetArbitraryXAxis( double nx, double ny, double nz, out double v1x, out double v1y, out double v1z )
    {
      if ( System.Math.Abs( nx ) < 1.0 / 64 && System.Math.Abs( ny ) < 1.0 / 64 )
      {
        v1x = nz; v1y = 0; v1z = -nx;
      }
      else
      {
        v1x = -ny; v1y = nx; v1z = 0;
      }
    }
    #region properties

    public void SetPoint( double x, double y, double z )
    {
      m_dPointX = x; m_dPointY = y; m_dPointZ = z;
    }

    public void SetXDirection( double x, double y, double z )
    {
      m_dXDirectionX = x; m_dXDirectionY = y; m_dXDirectionZ = z;
    }

    public void SetYDirection( double x, double y, double z )
    {
      m_dYDirectionX = x; m_dYDirectionY = y; m_dYDirectionZ = z;
    }

    public double Rotation
    {
      get
      {
        double Rotation = 0 ;

        Normal NormalCAD = new Normal();
        SetNormal( NormalCAD );
        double dNCADX = NormalCAD.X;
        double dNCADY = NormalCAD.Y;
        double dNCADZ = NormalCAD.Z;

        double dAXAX, dAXAY, dAXAZ;
        GetArbitraryXAxis( dNCADX, dNCADY, dNCADZ, out dAXAX, out dAXAY, out dAXAZ );
        Normal NAXA = new Normal();
        NAXA.Set( dAXAX, dAXAY, dAXAZ );
        dAXAX = NAXA.X;
        dAXAY = NAXA.Y;
        dAXAZ = NAXA.Z;

        Normal NNOCAD = new Normal();
        NNOCAD.Compute( dNCADX, dNCADY, dNCADZ, dAXAX, dAXAY, dAXAZ );
        double dNOCADX = NNOCAD.X;
        double dNOCADY = NNOCAD.Y;
        double dNOCADZ = NNOCAD.Z;

        Normal NNPCAD = new Normal();
        SetXAs( NNPCAD );
        double dNPCADX = NNPCAD.X;
        double dNPCADY = NNPCAD.Y;
        double dNPCADZ = NNPCAD.Z;

        // The cosine and sine come from projecting the X edge onto the arbitrary axis and onto the
        // third axis computed from the normal and that axis, so the angle is measured about the
        // normal, starting from the arbitrary axis.
        double dCOSANGLE = dAXAX * dNPCADX + dAXAY * dNPCADY + dAXAZ * dNPCADZ;
        double dSINANGLE = dNOCADX * dNPCADX + dNOCADY * dNPCADY + dNOCADZ * dNPCADZ;

        Rotation = System.Math.Atan2( dSINANGLE, dCOSANGLE );
        // Atan2 returns a value in (-π, π]; negative results are shifted up so Rotation lies in
        // [0, 2π), e.g. -π/2 becomes 3π/2.
        if ( Rotation < 0 )
          Rotation += 2 * System.Math.PI;
        return Rotation;
      }
    }

    public Normal Normal
    {
      get
      {
        Normal normal = new Normal();
        SetNormal( normal );
        return normal;
      }
    }

    public Matrix BlockTransform
    {
      get
      {
        // Columns 0, 1 and 2 take the X edge, the third axis and the normal, and column 3 takes
        // the point; row 3 is 0, 0, 0, 1, as in a homogeneous affine transform.
        Matrix m = new Matrix();

        // 0 2
        Normal NNCAD = new Normal();
        SetNormal( NNCAD );
        double dNCADX = NNCAD.X;
        double dNCADY = NNCAD.Y;
        double dNCADZ = NNCAD.Z;

        // zit in element 2
        m.m_matrix.set( 0, 2, dNCADX );
        m.m_matrix.set( 1, 2, dNCADY );
        m.m_matrix.set( 2, 2, dNCADZ );
        m.m_matrix.set( 3, 2, 0.0 );

        // 0 0
        Normal NNPCAD = new Normal();
        SetXAs( NNPCAD );
        double dNPCADX = NNPCAD.X;
        double dNPCADY = NNPCAD.Y;
        double dNPCADZ = NNPCAD.Z;

        // zit in element 0
        m.m_matrix.set( 0, 0, dNPCADX );
        m.m_matrix.set( 1, 0, dNPCADY );
        m.m_matrix.set( 2, 0, dNPCADZ );
        m.m_matrix.set( 3, 0, 0.0 );

        // 0 1
        Normal NNOCAD = new Normal();
        // Here the third axis is computed from the normal and the X edge, not from the arbitrary
        // axis that Rotation uses.
        NNOCAD.Compute( dNCADX, dNCADY, dNCADZ, dNPCADX, dNPCADY, dNPCADZ );
        double dNOCADX = NNOCAD.X;
        double dNOCADY = NNOCAD.Y;
        double dNOCADZ = NNOCAD.Z;

        // zit in element 1
        m.m_matrix.set( 0, 1, dNOCADX );
        m.m_matrix.set( 1, 1, dNOCADY );
        m.m_matrix.set( 2, 1, dNOCADZ );
        m.m_matrix.set( 3, 1, 0.0 );

        // 0 3
        m.m_matrix.set( 0, 3, m_dPointX );
        m.m_matrix.set( 1, 3, m_dPointY );
        m.m_matrix.set( 2, 3, m_dPointZ );
        m.m_matrix.set( 3, 3, 1.0 );

        return m ;
      }
    }

    #endregion

    #region fields

    double m_dPointX;
    double m_dPointY;
    double m_dPointZ;

    double m_dXDirectionX;
    double m_dXDirectionY;
    double m_dXDirectionZ;

    double m_dYDirectionX;
    double m_dYDirectionY;
    double m_dYDirectionZ;

    #endregion
  }
}
