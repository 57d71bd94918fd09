/*
 * A column vector stored as an n-by-1 rowcolmatrix; set and get address row i in column 0.
 */
using System;

namespace Obsatia.Technics.Geometry
{
  internal class colvector : rowcolmatrix, IColvector
  {
    public colvector(int nrowin)
        : base(nrowin, 1)
    {
    }

		public void set(int i, double value)
		{
			set(i, 0, value);
		}
		public double get(int i)
		{
			return get(i,0);
		}

    /// <summary>
    /// For a zero vector this divides 0 by 0, leaving every entry NaN.
    /// </summary>
    public void normalise()
    {
      double som = 0;
      int i = 0;
      for (; i < nrow; i++)
      {
        som += get(i) * get(i);
      }
      som = Math.Sqrt(som);
      i = 0;
      for (; i < nrow; i++) set(i, get(i) / som);
    }

    public double length()
    {
      double som = 0;
      for (int i = 0; i < nrow; i++)
      {
        som += get(i) * get(i);
      }
      som = Math.Sqrt(som);
      return som;
    }

    public double inproduct(IColvector input)
    {
      // The argument must be a colvector, or the cast throws InvalidCastException; unequal lengths
      // throw InvalidOperationException.
      colvector vector = (colvector)input;

      if (nrow != vector.getnrow())
        throw new System.InvalidOperationException("kan inproduct niet berekenen om dat de dimensies niet gelijk zijn");

      double som = 0;
      for (int i = 0; i < nrow; i++)
      {
        som += get(i) * vector.get(i);
      }
      return som;
    }

  }
}
