/*
 * Carries one evaluation between Brent and its handler: Abcissa is the input point, and the
 * handler must set Result, which Brent reads back.
 */
using System;

namespace Obsatia.Technics.Geometry
{
  public delegate void BrentEventHandler(object sender, BrentEventArgs e);

  public class BrentEventArgs : EventArgs
  {
    public BrentEventArgs(double abcissa)
    {
      m_abcissa = abcissa;
    }

    public double Abcissa
    {
      get { return m_abcissa; }
    }

    public double Result
    {
      get { return m_result; }
      set { m_result = value; }
    }

    private double m_abcissa;
    private double m_result;
  }
}
