using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Repräsentiert ein NestedFamilyPart. Erweitert die Klasse <see cref="T:Catalog.ComponentPartFamilyBase">ComponentPartFamilyBase</see>.
  /// </summary>
  public class NestedFamilyPart : ComponentPartFamilyBase
  {
    /// <summary>
    /// Positions start at 1. PosNr is part of the key used in NestedFamilyPartCollection.
    /// </summary>
    private int m_posNr = 1;
    private ConnectionMethodFamilyCollection m_connectionMethodFamilies;
    private double[] m_position = new double[3];
    private int m_componentPartID;
    private double m_rotation;
    /// <summary>
    /// -1 is the default for ElementIdInt until a value is assigned.
    /// </summary>
    private int m_elementIdInt = -1;
    private Part m_partSample;

    /// <summary>
    /// Die mit diesem NestedFamilyPart verbundenen ConnectionMethodFamilies.
    /// </summary>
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
    /// Gibt alle ConnectionMethodFamilies für ein Catalog.Part zurück.
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    public ConnectionMethodFamilyCollection GetConnectionMethodFamilies(Part part)
    {
      ConnectionMethodFamilyCollection connectionMethodFamilyCollection = (ConnectionMethodFamilyCollection) null;
      // Returns null, rather than an empty collection, for a null part or a part without
      // connectors. In that case the stored ConnectionMethodFamilies is left unchanged.
      if (part == null || part.GetConnectors().Count.Equals(0))
        return connectionMethodFamilyCollection;
      // The result is also stored on this instance, so the ConnectionMethodFamilies property
      // follows the last successful lookup.
      connectionMethodFamilyCollection = new ConnectionMethodFamilyController().GetConnectionMethodFamiliesForPart(part);
      this.m_connectionMethodFamilies = connectionMethodFamilyCollection;
      return connectionMethodFamilyCollection;
    }

    /// <summary>
    /// Die Position der NestedFamilyPart innerhalb der ComponentPartFamily.
    /// </summary>
    public int PosNr
    {
      get
      {
        return this.m_posNr;
      }
      set
      {
        this.m_posNr = value;
      }
    }

    /// <summary>
    /// Setzt und gibt die ComponentPartID der NestedFamilyPart zurück.
    /// </summary>
    public int ComponentPartID
    {
      get
      {
        return this.m_componentPartID;
      }
      set
      {
        this.m_componentPartID = value;
      }
    }

    /// <summary>
    /// Setzt und gibt die Position der NestedFamilyPart zurück.
    /// </summary>
    public double[] Position
    {
      get
      {
        return this.m_position;
      }
      set
      {
        this.m_position = value;
      }
    }

    /// <summary>
    /// Setzt und gibt die Rotation der NestedFamilyPart zurück.
    /// </summary>
    public double Rotation
    {
      get
      {
        return this.m_rotation;
      }
      set
      {
        this.m_rotation = value;
      }
    }

    /// <summary>
    /// Setzt und gibt die ElementId der NestedFamilyPart zurück.
    /// </summary>
    public int ElementIdInt
    {
      get
      {
        return this.m_elementIdInt;
      }
      set
      {
        this.m_elementIdInt = value;
      }
    }

    /// <summary>
    /// Setzt und gibt den im Catalog enthalten Bauteil der NestedFamilyPart.
    /// </summary>
    [XmlIgnore]
    public Part PartSample
    {
      get
      {
        return this.m_partSample;
      }
      set
      {
        this.m_partSample = value;
      }
    }

    /// <summary>
    /// Erstellt eine Kopie von <see cref="T:Catalog.NestedFamilyPart">NestedFamilyPart</see>.
    /// </summary>
    /// <returns></returns>
    public NestedFamilyPart CloneValues()
    {
      // MemberwiseClone leaves Position as the same array in both objects, so the copy gets
      // its own array below.
      var nestedFamilyPart = this.MemberwiseClone() as NestedFamilyPart;
      if (this.m_position != null)
        nestedFamilyPart.m_position = (double[]) this.m_position.Clone();
      if (this.ConnectionMethodFamilies != null)
        nestedFamilyPart.ConnectionMethodFamilies = this.ConnectionMethodFamilies.CloneValues();
      if (this.ParameterLinkCollection != null)
        nestedFamilyPart.ParameterLinkCollection = this.ParameterLinkCollection.CloneValues();
      if (this.PartSample != null)
        nestedFamilyPart.PartSample = this.PartSample.CloneValues();
      return nestedFamilyPart;
    }
  }
}
