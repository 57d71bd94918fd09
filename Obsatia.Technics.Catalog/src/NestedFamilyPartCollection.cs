using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Eine Liste mit <see cref="T:Catalog.NestedFamilyPart">NestedFamilyPart</see> die in einer Klasse <see cref="T:Catalog.ComponentPartFamilyBase">ComponentPartFamilyBase</see> enthalten sind.
  /// </summary>
  public class NestedFamilyPartCollection : KeyedCollection<string, NestedFamilyPart>
  {
    protected override string GetKeyForItem(NestedFamilyPart item)
    {
      // The key is PosNr and Code joined by "|", for example "2|ABC". Adding a second item with
      // the same PosNr and Code throws ArgumentException.
      return item.PosNr.ToString() + "|" + item.Code;
    }

    /// <summary>
    /// Erstellt eine Kopie des <see cref="T:Catalog.NestedFamilyPartCollection">NestedFamilyPartCollection</see>.
    /// </summary>
    /// <returns></returns>
    public NestedFamilyPartCollection CloneValues()
    {
      var nestedFamilyPartCollection = new NestedFamilyPartCollection();
      // Every item is cloned, so the new collection shares no NestedFamilyPart instances with this
      // one.
      foreach (NestedFamilyPart i in (KeyedCollection<string, NestedFamilyPart>) this)
        nestedFamilyPartCollection.Add(i.CloneValues());
      return nestedFamilyPartCollection;
    }
  }
}
