/*
 * Keeps LWConnector items keyed by their Port number, so each port appears at most once;
 * CloneValues builds a new collection of per-item shallow copies.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
  [SmartAssembly.Attributes.DoNotObfuscateType]
  [SmartAssembly.Attributes.DoNotPruneType]
  public class LWConnectorCollection : KeyedCollection<int, LWConnector>
  {
    /// <summary>
    /// The key is taken when an item is added. Changing Port afterwards does not re-key the item,
    /// and adding a second item with the same Port throws ArgumentException.
    /// </summary>
    protected override int GetKeyForItem(LWConnector item)
    {
      return item.Port;
    }

    public LWConnectorCollection CloneValues()
    {
      LWConnectorCollection newCollection = new LWConnectorCollection();
      foreach (LWConnector item in this)
      {
        newCollection.Add(item.CloneValues());
      }

      return newCollection;
    }
  }
}
