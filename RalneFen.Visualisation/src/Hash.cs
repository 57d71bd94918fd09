/*
 * Builds one int from the values passed to Add. Each value becomes a hash code, which is XORed
 * into the running total before the total is shifted right, so the order of calls changes the
 * result. GetHashCode returns the total, which starts at zero.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RalneFen.Visualisation
{
  using Obsatia.Technics.Catalog;
  using RalneFen.Util;

  public class Hash
  {
    int m_hash = 0;

    public void Add(bool item)
    {
      this.Add(item.GetHashCode());
    }

    public void Add(double item)
    {
      this.Add(item.GetHashCode());
    }

    public void Add(double[] item)
    {
      foreach (var v in item)
      {
        this.Add(v);
      }
    }

    public void Add(XYZ item)
    {
      this.Add(item.X.GetHashCode());
      this.Add(item.Y.GetHashCode());
      this.Add(item.Z.GetHashCode());
    }

    public void Add(mXYZ item)
    {
      this.Add(item.X.GetHashCode());
      this.Add(item.Y.GetHashCode());
      this.Add(item.Z.GetHashCode());
    }

    public void Add(IList<XYZ> item)
    {
      foreach (var v in item)
      {
        this.Add(v);
      }
    }

    public void Add(IList<mXYZ> item)
    {
      foreach (var v in item)
      {
        this.Add(v);
      }
    }

    public void Add(ShapeDimension item)
    {
      this.Add(item.GetHashCode());
    }

    public void Add(string item)
    {
      this.Add(item.GetHashCode());
    }

    public void Add(Shape item)
    {
      this.Add(item.Value);
    }

    public void Add(int hashCode)
    {
      m_hash = m_hash ^ hashCode;
      // The addition binds before the shift, so the total shifts by 1 or 2 bits depending on its
      // low bit. Starting from 0, adding 5 gives 5, which is odd, so 5 >> 2 gives 1.
      m_hash = m_hash >> 1 + (m_hash & 1);
    }

    public override int GetHashCode()
    {
      return m_hash;
    }
  }
}
