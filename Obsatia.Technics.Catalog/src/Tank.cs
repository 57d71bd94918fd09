/*
 * Holds the serializable description of a storage tank: shell dimensions, top and bottom cap
 * radii, fillet radius, orientation, pressure increment, foot layout and the tank's connectors.
 * Every property reads and writes its backing field directly, so nothing is checked or derived
 * here. The shell dimensions are written as XML attributes and the orientation as an element. The
 * foot properties are virtual, so a derived class can override them.
 */
#region Using

using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using SmartAssembly.Attributes;

#endregion

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Het opslagtankobject.
  /// </summary>
  [Serializable]
  [DoNotPruneType]
  public class Tank
  {
    /// <summary>
    /// Starting shell size until a caller sets it: the height is twice the diameter.
    /// </summary>
    double m_diameter = 1000.0;
    double m_height = 2000.0;
    /// <summary>
    /// Both cap radii start at the same value, so the top and bottom caps begin alike.
    /// </summary>
    double m_capTopRadius = 2500.0;
    double m_capBottomRadius = 2500.0;
    double m_filletRadius = 50.0;
    string m_description;
    /// <summary>
    /// Orientation and both pressure increments start at their type's default value.
    /// </summary>
    TankOrientation m_Orientation;
    PressureIncrement m_pressureIncrement;

    /// <summary>
    /// Foot defaults: four flange feet of height 300 and diameter 100.
    /// </summary>
    int m_footCount = 4;
    double m_footHeight = 300.0;
    FootType m_footType = FootType.Flange;
    FlangeType m_footFlange;
    double m_footDiameter = 100.0;
    PressureIncrement m_footPressureIncrement;
    /// <summary>
    /// The position radius and the X and Y distances are stored side by side, and this class never
    /// checks them against each other.
    /// </summary>
    double m_footPositionRadius = 300.0;
    double m_footDistanceX = 1500.0;
    double m_footDistanceY = 600.0;

    /// <summary>
    /// No constructor assigns this field, so TankConnectors is null until it is set. Check for null
    /// before iterating or calling Clone.
    /// </summary>
    TankConnectorCollection m_tankConnectorCollection;

    /// <summary>
    /// Omschrijving
    /// </summary>
    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }

    /// <summary>
    /// Oriëntatie
    /// </summary>
    [XmlElement]
    public TankOrientation Orientation
    {
      get { return m_Orientation; }
      set { m_Orientation = value; }
    }

    /// <summary>
    /// Diameter
    /// </summary>               
    [XmlAttribute(DataType = "double")]
    public double Diameter
    {
      get { return m_diameter; }
      set { m_diameter = value; }
    }

    /// <summary>
    /// Height
    /// </summary>               
    [XmlAttribute(DataType = "double")]
    public double Height
    {
      get { return m_height; }
      set { m_height = value; }
    }

    /// <summary>
    /// CapTopRadius
    /// </summary>               
    [XmlAttribute(DataType = "double")]
    public double CapTopRadius
    {
      get { return m_capTopRadius; }
      set { m_capTopRadius = value; }
    }

    /// <summary>
    /// CapBottomRadius
    /// </summary>               
    [XmlAttribute(DataType = "double")]
    public double CapBottomRadius
    {
      get { return m_capBottomRadius; }
      set { m_capBottomRadius = value; }
    }

    /// <summary>
    /// FilletRadius
    /// </summary>               
    [XmlAttribute(DataType = "double")]
    public double FilletRadius
    {
      get { return m_filletRadius; }
      set { m_filletRadius = value; }
    }

    /// <summary>
    /// Toedient
    /// </summary>
    public PressureIncrement PressureIncrement
    {
      get { return m_pressureIncrement; }
      set { m_pressureIncrement = value; }
    }

    /// <summary>
    /// Aantal poten
    /// </summary>               
    public virtual int FootCount
    {
      // Any int is accepted, including zero or a negative count.
      get { return m_footCount; }
      set { m_footCount = value; }
    }

    /// <summary>
    /// Hoogte van de tankvoeten
    /// </summary>               
    public virtual double FootHeight
    {
      get { return m_footHeight; }
      set { m_footHeight = value; }
    }

    /// <summary>
    /// Poot type
    /// </summary>               
    public virtual FootType FootType
    {
      get { return m_footType; }
      set { m_footType = value; }
    }

    /// <summary>
    /// Flens poot type
    /// </summary>               
    public virtual FlangeType FootFlange
    {
      get { return m_footFlange; }
      set { m_footFlange = value; }
    }

    /// <summary>
    /// Diameter van een tankvoet
    /// </summary>               
    public virtual double FootDiameter
    {
      get { return m_footDiameter; }
      set { m_footDiameter = value; }
    }

    /// <summary>
    /// Toedient van de tankevoet
    /// </summary>
    public virtual PressureIncrement FootPressureIncrement
    {
      get { return m_footPressureIncrement; }
      set { m_footPressureIncrement = value; }
    }

    /// <summary>
    /// Straal ligging vana tankvoet
    /// </summary>               
    public virtual double FootPositionRadius
    {
      get { return m_footPositionRadius; }
      set { m_footPositionRadius = value; }
    }

    /// <summary>
    /// X-distance
    /// </summary>
    public virtual double FootDistanceX
    {
      get { return m_footDistanceX; }
      set { m_footDistanceX = value; }
    }

    /// <summary>
    /// Y-distance
    /// </summary>
    public virtual double FootDistanceY
    {
      get { return m_footDistanceY; }
      set { m_footDistanceY = value; }
    }

    /// <summary>
    /// The setter stores the given reference, so the tank and the caller share one collection. Use
    /// TankConnectorCollection.Clone to get an independent copy.
    /// </summary>
    public TankConnectorCollection TankConnectors
    {
      get { return m_tankConnectorCollection; }
      set { m_tankConnectorCollection = value; }
    }
  }
}
