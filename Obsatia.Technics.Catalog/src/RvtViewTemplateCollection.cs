/*
 * Holds RvtViewTemplate items keyed by Code, either empty or filled from an array.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
  public class RvtViewTemplateCollection : KeyedCollection<string, RvtViewTemplate>
  {
    public RvtViewTemplateCollection()
    {
    }

    /// <summary>
    /// A null array gives an empty collection. A duplicate Code in the array makes Add throw
    /// ArgumentException.
    /// </summary>
    public RvtViewTemplateCollection(RvtViewTemplate[] array)
    {
      if (array == null)
      {
        return;
      }

      foreach (RvtViewTemplate item in array)
      {
        this.Add(item);
      }
    }

    protected override string GetKeyForItem(RvtViewTemplate item)
    {
      return item.Code;
    }
  }
}
