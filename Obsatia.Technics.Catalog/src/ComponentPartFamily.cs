/*
 * Adds connection method families and nested parts to the shared part family data from the base
 * class. GetConnectionMethodFamilies looks up families for a part through a new controller and
 * stores the result in the same field the ConnectionMethodFamilies property exposes, so the
 * property shows the last successful lookup. CloneValues builds a copy with its own parameter
 * links and nested parts. XmlSerializer skips both collections because of XmlIgnore.
 */
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Repräsentiert eine Familie eines Bauteils. Erweitert die Klasse <see cref="T:Catalog.ComponentPartFamilyBase">ComponentPartFamilyBase</see>
  /// </summary>
  public class ComponentPartFamily : ComponentPartFamilyBase
  {
    private ConnectionMethodFamilyCollection m_connectionMethodFamilies;
    private NestedFamilyPartCollection m_nestedFamilyPartCollection;

    /// <summary>
    /// Die mit dieser Bauteilfamilie verbundenen ConnectionMethodFamilies.
    /// </summary>
    [XmlIgnore]
    public ConnectionMethodFamilyCollection ConnectionMethodFamilies
    {
      get
      {
        return this.m_connectionMethodFamilies;
      }
      set
      {
        this.m_connectionMethodFamilies = value;
      }
    }

    /// <summary>
    /// Gibt alle ConnectionMethodFamilies für ein <see cref="T:Catalog.Part">Part</see> zurück.
    /// </summary>
    /// <param name="part"><see cref="T:Catalog.Part">Part</see></param>
    /// <returns></returns>
    public ConnectionMethodFamilyCollection GetConnectionMethodFamilies(Part part)
    {
      ConnectionMethodFamilyCollection connectionMethodFamilyCollection = (ConnectionMethodFamilyCollection) null;
      // A null part or a part with zero connectors returns null and leaves the stored families
      // untouched.
      if (part == null || part.GetConnectors().Count.Equals(0))
        return connectionMethodFamilyCollection;
      connectionMethodFamilyCollection = new ConnectionMethodFamilyController().GetConnectionMethodFamiliesForPart(part);
      // Stored so later reads of ConnectionMethodFamilies return this lookup without calling the
      // controller again.
      this.m_connectionMethodFamilies = connectionMethodFamilyCollection;
      return connectionMethodFamilyCollection;
    }

    /// <summary>
    /// Die mit dieser Bauteilfamilie verbundenen <see cref="T:Catalog.NestedFamilyPart">NestedFamilyPart</see>s.
    /// </summary>
    [XmlIgnore]
    public NestedFamilyPartCollection NestedFamilyPartCollection
    {
      get
      {
        return this.m_nestedFamilyPartCollection;
      }
      set
      {
        this.m_nestedFamilyPartCollection = value;
      }
    }

    /// <summary>
    /// Erstellt eine Kopie von <see cref="T:Catalog.ComponentPartFamily">ComponentPartFamily</see>.
    /// </summary>
    /// <returns></returns>
    public ComponentPartFamily CloneValues()
    {
      // The shallow copy keeps sharing ConnectionMethodFamilies with the original, because only
      // the two collections below are replaced.
      var componentPartFamily = this.MemberwiseClone() as ComponentPartFamily;
      if (this.ParameterLinkCollection != null)
      {
        // Assigning through the base setter also sets ParametersEvaluated to false on the new
        // collection.
        componentPartFamily.ParameterLinkCollection = new ParameterLinkCollection();
        foreach (ParameterLink p in this.ParameterLinkCollection)
          componentPartFamily.ParameterLinkCollection.Add(p.CloneValues());
      }
      if (this.NestedFamilyPartCollection != null)
      {
        componentPartFamily.NestedFamilyPartCollection = new NestedFamilyPartCollection();
        // Each nested part copies its own Position array, connection families, parameter links and
        // part sample. The keys (PosNr|Code) stay unique because they come from the source
        // collection.
        foreach (NestedFamilyPart i in this.NestedFamilyPartCollection)
          componentPartFamily.NestedFamilyPartCollection.Add(i.CloneValues());
      }
      return componentPartFamily;
    }
  }
}
