/*
 * Finds a minimum of a one-dimensional function by Brent's method, mixing parabolic interpolation
 * steps with golden-section steps inside a shrinking bracket. The function is not passed in:
 * FindMinimum calls Evaluate, which raises the Function event and reads the Result that a handler
 * wrote into the BrentEventArgs. A handler must therefore be attached first; raising the event
 * with none attached throws NullReferenceException.
 */
using System;
using Exceptions;

namespace Obsatia.Technics.Geometry
{
  public class Brent
  {
    // Golden ratio 
    private const double GoldenSectionRatio = 0.61803399;

    // (3.0-sqrt(5.0))/2.0 
    private const double CGOLD = 0.38196601;

    // Maximum number of iterations. 
    private const int ITMAX = 100;

    // tolerance for el small/vals. 
    private const double ZEPS = 1.0e-10;

    private int m_iterations;
    private double tol = Tolerance.EqualParam;

    public event BrentEventHandler Function;

    public int Iterations
    {
      get { return m_iterations; }
    }

    private double Evaluate( double abcissa )
    {
      BrentEventArgs Args = new BrentEventArgs( abcissa );
      Function( this, Args );
      return Args.Result;
    }

    /// <summary>
    /// Shifts a chain of three values: after SHFT(out v, ref w, ref x, u), v holds the old w, w
    /// holds the old x and x holds u.
    /// </summary>
    private void SHFT( out double a, ref double b, ref double c, double d )
    {
      a = b;
      b = c;
      c = d;
    }

    /// <summary>
    /// Gives the magnitude of a with the sign of b; a zero b gives the negative, so SIGN(3, 0) is
    /// -3.
    /// </summary>
    private double SIGN( double a, double b )
    {
      return b > 0.0 ? Math.Abs( a ) : -Math.Abs( a );
    }

    /// <summary>
    /// left and right are sorted into the bracket [a, b], and middle is the start point. If the
    /// loop reaches ITMAX without meeting the tolerance test, the last best abscissa is returned
    /// without any error, and Iterations then equals ITMAX.
    /// </summary>
    public double FindMinimum( double left, double middle, double right )
    {
      m_iterations = 0; 
      int iter;
      double a, b, c, d, e, etemp, fu, fv, fw, fx, xm, p, q, r, tol1, tol2, u, v, w, x;
      ;

      //
      // Initializations... 
      d = 0.0;
      e = 0.0;
      a = (left < right) ? left : right;
      b = (left > right) ? left : right;
      x = w = v = middle;
      fx = fw = fv = Evaluate( x );

      //
      // Main program loop. 
      for ( iter = 1; iter <= ITMAX; iter++ )
      {
        m_iterations++ ;
        // Relazione (10.1.1) 
        xm = 0.5 * ( a + b );
        // Relazione (10.1.2) 
        tol2 = 2.0 * ( tol1 = tol * Math.Abs( x ) + Brent.ZEPS );


        // Converged when x lies within tol2 - (b - a)/2 of the bracket midpoint, which requires
        // the bracket to have narrowed to at most 2 * tol2.
        if ( Math.Abs( x - xm ) <= ( tol2 - 0.5 * ( b - a ) ) )
        {
          return x;
        }
        if ( Math.Abs( e ) > tol1 )
        {
          //
          // Step 5 - Computation of parabola vertex. 
          r = ( x - w ) * ( fx - fv );
          q = ( x - v ) * ( fx - fw );
          p = ( x - v ) * q - ( x - w ) * r;
          q = 2.0 * ( q - r );
          if ( q > 0.0 )
          {
            p = -p;
          }
          q = Math.Abs( q );

          // Relazioni (10.1.12) e (10.1.13) 
          etemp = e;
          e = d;
          // The parabolic step is rejected when it is not smaller than half the step taken two
          // iterations ago, or when it lands outside the bracket; a golden-section step into the
          // larger part is taken instead.
          if ( Math.Abs( p ) >= Math.Abs( 0.5 * q * etemp ) || p <= q * ( a - x ) || p >= q * ( b - x ) )
          {

            // Relazioni (10.1.3) e (10.1.4) 
            e = ( x >= xm ) ? ( a - x ) : ( b - x );
            d = CGOLD * e;
          }
          else
          {
            //
            // Step 6 - Choose new approximation x. 
            d = p / q;
            u = x + d;

            // Relazione (10.1.11) 
            if ( u - a < tol2 || b - u < tol2 )
            {
              // A vertex within tol2 of either bracket end is replaced by a step of tol1 toward
              // the midpoint.
              d = SIGN( tol1, xm - x );
            }
          }
        }
        else
        {
          // Relazioni (10.1.3) e (10.1.4) 
          e = ( x >= xm ) ? ( a - x ) : ( b - x );
          d = CGOLD * e;
        }

        // Step 7 - Obtain new graph. 
        u = ( Math.Abs( d ) >= tol1 ) ? ( x + d ) : ( x + SIGN( tol1, d ) );

        fu = Evaluate( u );
        // On improvement, u becomes the new best x and the old x becomes the bracket end on the
        // far side. Otherwise u itself tightens the bracket on its side and may replace w or v as
        // the second or third best point.
        if ( fu <= fx )
        {
          if ( u >= x )
          {
            a = x;
          }
          else
          {
            b = x;
          }
          SHFT( out v, ref w, ref x, u );
          SHFT( out fv, ref fw, ref fx, fu );
        }
        else
        {
          if ( u < x )
          {
            a = u;
          }
          else
          {
            b = u;
          }

          if ( fu <= fw || w == x )
          {
            v = w; w = u;
            fv = fw; fw = fu;
          }
          else if ( fu <= fv || v == x || v == w )
          {
            v = u; fv = fu;
          }
        }
      }
      return x;
    }
  }
}
