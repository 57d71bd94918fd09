/*
 * Holds RvtViewType items keyed by Code, either empty or filled from an array.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
  public class RvtViewTypeCollection : KeyedCollection<string, RvtViewType>
  {
    public RvtViewTypeCollection()
    {
    }

    /// <summary>
    /// A null array gives an empty collection. A duplicate Code in the array makes Add throw
    /// ArgumentException.
    /// </summary>
    public RvtViewTypeCollection(RvtViewType[] array)
    {
      if (array == null)
      {
        return;
      }

      foreach (RvtViewType item in array)
      {
        this.Add(item);
      }
    }

    protected override string GetKeyForItem(RvtViewType item)
    {
      return item.Code;
    }
  }
}
