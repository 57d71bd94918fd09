/*
 * Dense matrix of doubles behind IMatrix, used for small linear solves: a caller fills it with
 * set, checks IsSingular, inverts it in place and premultiplies a column vector by it. Products,
 * sums, differences and transposes write into a matrix the caller supplies, while invert, divide,
 * multiply and assign change this matrix itself. Invert and the determinant both run pivoted
 * elimination on a clone, so the stored values stay intact until a result is complete.
 */
using System;

namespace Obsatia.Technics.Geometry
{
  /// <summary>
  /// A dense nrow × ncol matrix. Results of products, sums and transposes go into a matrix
  /// passed in by the caller; invert, multiply and divide work in place.
  /// </summary>
  internal class rowcolmatrix : IMatrix
  {
    protected int nrow;
    protected int ncol;
    private double[,] m_values;

    public rowcolmatrix(int nrowin, int ncolin)
    {
      nrow = nrowin;
      ncol = ncolin;
      m_values = new double[nrow, ncol];
    }

    public void set(int i, int j, double value)
    {
      m_values[i, j] = value;
    }

    public double get(int i, int j)
    {
      return m_values[i, j];
    }

    public int getnrow()
    {
      return nrow;
    }

    public int getncol()
    {
      return ncol;
    }

    /// <summary>
    /// Gauss-Jordan elimination with partial pivoting; a singular matrix throws.
    /// </summary>
    public void invert()
    {
      if (nrow != ncol)
        throw new InvalidOperationException("alleen een vierkante matrix kan worden geinverteerd");

      int n = nrow;
      double[,] a = (double[,])m_values.Clone();
      double[,] inv = new double[n, n];
      for (int i = 0; i < n; i++) inv[i, i] = 1.0;

      for (int col = 0; col < n; col++)
      {
        // Partial pivoting: the row with the largest absolute entry in this column becomes the
        // pivot row, which limits round-off growth.
        int pivot = col;
        for (int r = col + 1; r < n; r++)
          if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;

        // A pivot below 1e-12 counts as zero; IsSingular uses the same cut-off, though on the
        // determinant rather than on a pivot.
        if (Math.Abs(a[pivot, col]) < 1.0e-12)
          throw new InvalidOperationException("matrix is singulier");

        if (pivot != col)
        {
          for (int j = 0; j < n; j++)
          {
            double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t;
            t = inv[col, j]; inv[col, j] = inv[pivot, j]; inv[pivot, j] = t;
          }
        }

        double p = a[col, col];
        for (int j = 0; j < n; j++)
        {
          a[col, j] /= p;
          inv[col, j] /= p;
        }

        // This column is cleared in every other row, above as well as below the pivot, so no back
        // substitution is needed.
        for (int r = 0; r < n; r++)
        {
          if (r == col) continue;
          double f = a[r, col];
          if (f == 0.0) continue;
          for (int j = 0; j < n; j++)
          {
            a[r, j] -= f * a[col, j];
            inv[r, j] -= f * inv[col, j];
          }
        }
      }
      m_values = inv;
    }

    /// <summary>
    /// product = A × this
    /// </summary>
    public void premultiply(IMatrix A, IMatrix product)
    {
      Multiply(A, this, product);
    }

    /// <summary>
    /// product = this × A
    /// </summary>
    public void postmultiply(IMatrix A, IMatrix product)
    {
      Multiply(this, A, product);
    }

    private static void Multiply(IMatrix left, IMatrix right, IMatrix product)
    {
      int n = left.getnrow();
      int m = left.getncol();
      int k = right.getncol();
      if (m != right.getnrow() || product.getnrow() != n || product.getncol() != k)
        throw new InvalidOperationException("kan product niet berekenen om dat de dimensies niet kloppen");

      // Sums go into a temporary first, so product may be the same object as left or right without
      // reading values already overwritten.
      double[,] result = new double[n, k];
      for (int i = 0; i < n; i++)
        for (int j = 0; j < k; j++)
        {
          double som = 0;
          for (int l = 0; l < m; l++) som += left.get(i, l) * right.get(l, j);
          result[i, j] = som;
        }

      for (int i = 0; i < n; i++)
        for (int j = 0; j < k; j++) product.set(i, j, result[i, j]);
    }

    /// <summary>
    /// Loops over this matrix's size; A and sum need at least as many rows and columns.
    /// </summary>
    public void addmatrix(IMatrix A, IMatrix sum)
    {
      for (int i = 0; i < nrow; i++)
        for (int j = 0; j < ncol; j++) sum.set(i, j, get(i, j) + A.get(i, j));
    }

    /// <summary>
    /// dif = this − A
    /// </summary>
    public void submatrix(IMatrix A, IMatrix dif)
    {
      for (int i = 0; i < nrow; i++)
        for (int j = 0; j < ncol; j++) dif.set(i, j, get(i, j) - A.get(i, j));
    }

    public void divide(double denom)
    {
      for (int i = 0; i < nrow; i++)
        for (int j = 0; j < ncol; j++) m_values[i, j] /= denom;
    }

    public void multiply(double mul)
    {
      for (int i = 0; i < nrow; i++)
        for (int j = 0; j < ncol; j++) m_values[i, j] *= mul;
    }

    public void transpose(IMatrix trans)
    {
      for (int i = 0; i < nrow; i++)
        for (int j = 0; j < ncol; j++) trans.set(j, i, get(i, j));
    }

    public void assign(IMatrix A)
    {
      for (int i = 0; i < nrow; i++)
        for (int j = 0; j < ncol; j++) m_values[i, j] = A.get(i, j);
    }

    public bool IsSingular()
    {
      // Non-square matrices also count as singular, and the determinant is never computed for
      // them; a 3×3 with two equal columns gives a determinant below 1e-12.
      return nrow != ncol || Math.Abs(Determinant()) < 1.0e-12;
    }

    /// <summary>
    /// A square matrix with a positive determinant keeps handedness (no mirroring).
    /// </summary>
    public bool OrientationPreserving()
    {
      return Determinant() > 0;
    }

    private double Determinant()
    {
      int n = nrow;
      double[,] a = (double[,])m_values.Clone();
      double det = 1.0;
      for (int col = 0; col < n; col++)
      {
        int pivot = col;
        for (int r = col + 1; r < n; r++)
          if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
        // An exactly zero pivot ends early with 0; otherwise each row swap flips the sign and the
        // determinant is the product of the pivots.
        if (a[pivot, col] == 0.0) return 0.0;
        if (pivot != col)
        {
          for (int j = 0; j < n; j++) { double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t; }
          det = -det;
        }
        det *= a[col, col];
        for (int r = col + 1; r < n; r++)
        {
          double f = a[r, col] / a[col, col];
          for (int j = col; j < n; j++) a[r, j] -= f * a[col, j];
        }
      }
      return det;
    }
  }
}
