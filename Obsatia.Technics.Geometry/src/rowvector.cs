/*
 * Row vector stored as a 1×n rowcolmatrix; set, get, length and normalise address it by column
 * index alone.
 */
using System;

namespace Obsatia.Technics.Geometry
{
  /// <summary>
  /// A single-row matrix of length ncol.
  /// </summary>
  internal class rowvector : rowcolmatrix, IRowvector
  {
    public rowvector(int ncolin)
        : base(1, ncolin)
    {
    }

    public void set(int i, double value)
    {
      set(0, i, value);
    }

    public double get(int i)
    {
      return get(0, i);
    }

    public void normalise()
    {
      // Each element is divided by the Euclidean length; for a zero vector that is 0/0, so every
      // element becomes NaN.
      double som = length();
      for (int i = 0; i < ncol; i++) set(i, get(i) / som);
    }

    public double length()
    {
      double som = 0;
      for (int i = 0; i < ncol; i++) som += get(i) * get(i);
      return Math.Sqrt(som);
    }
  }
}
