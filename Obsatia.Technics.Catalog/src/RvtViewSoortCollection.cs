/*
 * Holds RvtViewSoort items keyed by Code, either empty or filled from an array.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
  public class RvtViewSoortCollection : KeyedCollection<string, RvtViewSoort>
  {
    public RvtViewSoortCollection()
    {
    }

    /// <summary>
    /// A null array gives an empty collection. A duplicate Code in the array makes Add throw
    /// ArgumentException.
    /// </summary>
    public RvtViewSoortCollection(RvtViewSoort[] array)
    {
      if (array == null)
      {
        return;
      }

      foreach (RvtViewSoort item in array)
      {
        this.Add(item);
      }
    }

    protected override string GetKeyForItem(RvtViewSoort item)
    {
      return item.Code;
    }
  }
}
