/*
 * Holds the data of one connector in a serializable form and converts it into a Connector.
 * ToConnector copies each property onto a given or new Connector, and it resolves
 * ConnectionMethodCode into a connection method object through a ConnectionMethodController.
 * CloneValues returns a shallow copy, so the three double arrays stay shared between the original
 * and the copy.
 */
using System;

namespace Obsatia.Technics.Catalog
{
  [Serializable]
  [SmartAssembly.Attributes.DoNotObfuscateType]
  [SmartAssembly.Attributes.DoNotPruneType]
  public class LWConnector
  {
    private int m_portCode = 1;

    public int PortCode
    {
      get
      {
        return m_portCode;
      }
      set
      {
        m_portCode = value;
      }
    }

    /// <summary>
    /// Port defaults to 1 and is the key in LWConnectorCollection, so two connectors left at the
    /// default cannot both be added to one collection.
    /// </summary>
    private int m_portNr = 1;

    public int Port
    {
      get
      {
        return m_portNr;
      }
      set
      {
        m_portNr = value;
      }
    }

    /// <summary>
    /// Only the code is kept here; ToConnector turns it into a connection method object.
    /// </summary>
    public string ConnectionMethodCode
    {
      get;set;
    }

    private ShapeDimension m_dimension = ShapeDimension.Null;

    public ShapeDimension Dimension
    {
      get
      {
        return m_dimension;
      }
      set
      {
        m_dimension = value;
      }
    }

    /// <summary>
    /// Starts at the origin as a three-element array. The getter hands out the array itself, so
    /// callers can change its elements in place.
    /// </summary>
    private double[] m_position = new double[3];

    public double[] Position
    {
      get
      {
        return m_position;
      }
      set
      {
        m_position = value;
      }
    }

    /// <summary>
    /// The defaults (-1,0,0) and (0,-1,0) are perpendicular to each other (dot product 0).
    /// </summary>
    private double[] m_direction = new double[]{-1.0, 0.0, 0.0};

    public double[] Direction
    {
      get
      {
        return m_direction;
      }
      set
      {
        m_direction = value;
      }
    }

    private double[] m_widthDirection = new double[]{0.0, -1.0, 0.0};

    public double[] WidthDirection
    {
      get
      {
        return m_widthDirection;
      }
      set
      {
        m_widthDirection = value;
      }
    }

    public double ZaagMaat
    {
      get;set;
    }

    public double InsteekMaat
    {
      get;set;
    }

    public double OverschuifMaat
    {
      get;set;
    }

    public NlSfb NlSfb
    {
      get;set;
    }

    /// <summary>
    /// Fills the given connector, or a new one when null is passed, and returns it. A passed-in
    /// object is changed in place, and any values it already held are overwritten.
    /// </summary>
    public Connector ToConnector(Connector connector)
    {
      if (connector == null)
      {
        connector = new Connector();
      }
      connector.Port = this.Port;
      connector.PortCode = this.PortCode;
      // The arrays are handed over as the same references this object holds; no copy is made on
      // this side.
      connector.Position = this.Position;
      connector.Dimension = this.Dimension;
      connector.Direction = this.Direction;
      connector.WidthDirection = this.WidthDirection;
      connector.ZaagMaat = this.ZaagMaat;
      connector.OverschuifMaat = this.OverschuifMaat;
      connector.InsteekMaat = this.InsteekMaat;
      // A new ConnectionMethodController is created on every call and asked with id 0 and the
      // stored code.
      connector.ConnectionMethod = new ConnectionMethodController().getConnectionMethod(0, this.ConnectionMethodCode, true);
      connector.NlSfb = this.NlSfb;

      return connector;
    }

    /// <summary>
    /// Behaves like ToConnector(null) and always returns a freshly created Connector.
    /// </summary>
    public Connector ToConnector()
    {
      Connector connector = new Connector();
      return ToConnector(connector);
    }

    /// <summary>
    /// MemberwiseClone copies the fields one by one, so the clone shares the Position, Direction
    /// and WidthDirection arrays. Setting Position[0] on the clone changes it on the original too.
    /// </summary>
    public LWConnector CloneValues()
    {
      return this.MemberwiseClone() as LWConnector;
    }
  }
}
