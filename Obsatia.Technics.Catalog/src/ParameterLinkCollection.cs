using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
  /// <summary>Eine Liste der <see cref="T:Catalog.ParameterLink">ParameterLinks</see>.</summary>
  public class ParameterLinkCollection : KeyedCollection<string, ParameterLink>
  {
    /// <summary>
    /// Starts as false. The ComponentPartFamilyBase setter resets it to false whenever a collection
    /// is assigned.
    /// </summary>
    private bool m_parametersEvaluated;

    protected override string GetKeyForItem(ParameterLink item)
    {
      // Links are keyed by ParameterNaam, so two links with the same parameter name cannot be
      // added. GetTypeName looks up placeholder names by this key.
      return item.ParameterNaam;
    }

    /// <summary>
    /// Erstellt eine Kopie des <see cref="T:Catalog.ParameterLinkCollection">ParameterLinkCollection</see>.
    /// </summary>
    /// <returns></returns>
    public ParameterLinkCollection CloneValues()
    {
      // The new collection starts with ParametersEvaluated false. The flag is not copied from this
      // instance.
      var parameterLinkCollection = new ParameterLinkCollection();
      foreach (ParameterLink p in (KeyedCollection<string, ParameterLink>) this)
        parameterLinkCollection.Add(p.CloneValues());
      return parameterLinkCollection;
    }

    /// <summary>Setzt oder gibt zurück, ob die Parameter ausgewertet wurden.</summary>
    public bool ParametersEvaluated
    {
      get
      {
        return this.m_parametersEvaluated;
      }
      set
      {
        this.m_parametersEvaluated = value;
      }
    }
  }
}
