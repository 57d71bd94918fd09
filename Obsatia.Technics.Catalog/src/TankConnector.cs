#region Using

using System;
using SmartAssembly.Attributes;

#endregion

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// A TankConnector
  /// </summary>
  [Serializable]
  [DoNotPruneType]
  public class TankConnector
  {
    int m_number;
    /// <summary>
    /// A new connector starts on the top face, perpendicular to the surface, 150 long, at radius
    /// 300 and height 1250, with diameter 100.
    /// </summary>
    ConnectorFace m_connectorFace = ConnectorFace.Top;
    double m_angle;
    bool m_perpendicularToSurface = true;
    double m_extendingLength = 150.0;
    double m_radius = 300.0;
    double m_connectorPositionZ = 1250.0;
    double m_diameter = 100.0;
    ConnectionMethod m_connectionMethod;
    /// <summary>
    /// The three-element arrays hold x, y and z. A setter may replace an array with one of any
    /// length, since none is checked.
    /// </summary>
    double[] m_position = new double[3];
    double[] m_direction = new double[3];
    double[] m_widthDirection = new double[3];
    NlSfb m_nlSFB;
    Material m_material;

    /// <summary>
    /// Nummer
    /// </summary>
    public int Number
    {
      get { return m_number; }
      set { m_number = value; }
    }

    /// <summary>
    /// Aansluitvlak
    /// </summary>
    public ConnectorFace ConnectorFace
    {
      get { return m_connectorFace; }
      set { m_connectorFace = value; }
    }

    /// <summary>
    /// Hoek, als ConnectorFace is Top of Bottom,anders instertieren
    /// </summary>
    public double Angle
    {
      get { return m_angle; }
      set { m_angle = value; }
    }

    /// <summary>
    /// Loodrecht op het oppervlak
    /// </summary>
    public bool PerpendicularToSurface
    {
      get { return m_perpendicularToSurface; }
      set { m_perpendicularToSurface = value; }
    }

    /// <summary>
    /// Extendinglength
    /// </summary>
    public double ExtendingLength
    {
      get { return m_extendingLength; }
      set { m_extendingLength = value; }
    }

    /// <summary>
    /// Straal
    /// </summary>               
    public double Radius
    {
      get { return m_radius; }
      set { m_radius = value; }
    }

    /// <summary>
    /// Hoogte connector
    /// </summary>               
    public double ConnectorPositionZ
    {
      get { return m_connectorPositionZ; }
      set { m_connectorPositionZ = value; }
    }

    /// <summary>
    /// Diameter
    /// </summary>               
    public double Diameter
    {
      get { return m_diameter; }
      set { m_diameter = value; }
    }

    /// <summary>
    /// Verbindingsvorm
    /// </summary>
    public ConnectionMethod ConnectionMethod
    {
      get { return m_connectionMethod; }
      set { m_connectionMethod = value; }
    }

    /// <summary>
    /// Positie, (x,y,z)
    /// </summary>
    public double[] Position
    {
      get { return m_position; }
      set { m_position = value; }
    }

    /// <summary>
    /// Richting, (x,y,z)-vector
    /// </summary>
    public double[] Direction
    {
      get { return m_direction; }
      set { m_direction = value; }
    }

    /// <summary>
    /// WidthDirection, (x,y,z)-vector
    /// </summary>
    public double[] WidthDirection
    {
      get { return m_widthDirection; }
      set { m_widthDirection = value; }
    }

    /// <summary>
    /// NlSFB code
    /// </summary>               
    public NlSfb NlSFB
    {
      get { return m_nlSFB; }
      set { m_nlSFB = value; }
    }

    /// <summary>
    /// Materiaal
    /// </summary>               
    public Material Material
    {
      get { return m_material; }
      set { m_material = value; }
    }

    /// <summary>
    /// Copieert alle info in deze connector in een nieuwe connector
    /// </summary>
    /// <returns>De nieuwe connector</returns>
    public virtual TankConnector CloneValues()
    {
      return MemberwiseClone() as TankConnector;
    }
  }
}
