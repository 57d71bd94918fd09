/*
 * Keeps a tank's connectors keyed by Number. It can step from one connector to the next in
 * insertion order, wrapping to the first, and it can deep-copy itself by cloning each connector.
 */
#region Using
using System;
using System.Collections.ObjectModel;
using SmartAssembly.Attributes;
#endregion

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Collection of TankConnector object.
  /// </summary>
  [Serializable]
  [DoNotPruneType]
  public class TankConnectorCollection : KeyedCollection<int, TankConnector>
  {
    /// <summary>
    /// Number is the key, so adding a second connector with the same Number throws.
    /// </summary>
    protected override int GetKeyForItem(TankConnector item)
    {
      return item.Number;
    }

    public int GetNextKey(int key)
    {
      if (Contains(key))
      {
        TankConnector item = this[key];
        item = GetNextItem(item);
        if (item != null)
          return GetKeyForItem(item);
      }

      // 0 means there is no next key because the key is absent.
      return 0;
    }

    public TankConnector GetNextItem(TankConnector item)
    {
      var newIx = Items.IndexOf(item);
      if (newIx > -1 && newIx < Count - 1)
      {
        newIx++;
      }
      else
      {
        // An item that is missing or last wraps to index 0. For example, with three items the
        // third leads back to the first.
        newIx = 0;
      }

      if (newIx < Count)
      {
        return Items[newIx];
      }

      return null;
    }

    public TankConnectorCollection Clone()
    {
      if (this == null)
        return null;

      TankConnectorCollection tl = new TankConnectorCollection();
      foreach (TankConnector ti in this)
      {
        tl.Add(ti.CloneValues());
      }

      return tl;
    }

  }
}
