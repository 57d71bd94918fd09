using System;
using System.Drawing;
using System.Xml.Serialization;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Gebruikersmaterieel.
  /// </summary>
  [Serializable]
  [DoNotPruneType]
  [DoNotObfuscateType]
  public class UserPart
  {
    int m_id;
    string m_description = "";
    string m_articleNr = "";
    bool m_IsComposition;
    Manufacturer m_manufacturer;
    Classification m_classification;
    PressureIncrement m_pressureIncrement;
    string m_symbolName = "";
    string m_imageName = "";
    Image m_image;
    int m_insertPort;
    /// <summary>
    /// The collection starts empty and is never null until a setter assigns null.
    /// </summary>
    ConnectorCollection m_connectorCollection = new ConnectorCollection();

    /// <summary>
    /// Id
    /// </summary>
    public int Id
    {
      get { return m_id; }
      set { m_id = value; }
    }

    /// <summary>
    /// Descripftion
    /// </summary>
    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }

    /// <summary>
    /// ArticleNr
    /// </summary>
    public string ArticleNr
    {
      get { return m_articleNr; }
      set { m_articleNr = value; }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // An article number of null is shown as an empty string.
      return m_articleNr == null ? "" : m_articleNr;
    }

    /// <summary>
    /// Returns true if this is a composition
    /// </summary>
    public bool IsComposition
    {
      get { return m_IsComposition; }
      set { m_IsComposition = value; }
    }

    /// <summary>
    /// Manufacturer
    /// </summary>
    public Manufacturer Manufacturer
    {
      get
      {
        // Created lazily on first read, so the getter never returns null. Reading it therefore
        // changes the object.
        if (m_manufacturer == null)
          m_manufacturer = new Manufacturer();
        return m_manufacturer;
      }
      set { m_manufacturer = value; }
    }

    /// <summary>
    /// Classification
    /// </summary>
    public Classification Classification
    {
      get { return m_classification; }
      set { m_classification = value; }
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
    /// Symbol naam
    /// </summary>
    public string SymbolName
    {
      get { return m_symbolName; }
      set { m_symbolName = value; }
    }

    /// <summary>
    /// Image naam
    /// </summary>
    public string ImageName
    {
      get { return m_imageName; }
      set { m_imageName = value; }
    }

    /// <summary>
    /// Image
    /// </summary>
    public Image Image
    {
      get { return m_image; }
      set { m_image = value; }
    }

    /// <summary>
    /// Invoegpoort
    /// </summary>
    public int InsertPort
    {
      get { return m_insertPort; }
      set { m_insertPort = value; }
    }

    /// <summary>
    /// Connector collection
    /// </summary>
    public ConnectorCollection Connectors
    {
      get { return m_connectorCollection; }
      set { m_connectorCollection = value; }
    }

    /// <summary>
    /// Geef collection met connectoren.
    /// </summary>
    /// <returns></returns>
    public ConnectorCollection GetConnectors()
    {
      return m_connectorCollection;
    }

    /// <summary>
    /// Geef een connector met bepaalde poort.
    /// </summary>
    /// <param name="port">Gewenste poort [1..n]</param>
    /// <returns></returns>
    public Connector GetConnector(int port)
    {
      foreach (Connector t in m_connectorCollection)
      {
        if (t.Port == port)
          return t;
      }

      return null;
    }

    /// <summary>
    /// Voeg een nieuwe connector toe.
    /// </summary>
    /// <param name="item">De toe te voegen connector</param>
    public void AddConnector(Connector item)
    {
      // Nothing here checks for duplicate ports, and GetConnector finds only the first one.
      m_connectorCollection.Add(item);
    }

    /// <summary>
    /// Voeg een lijst met connectoren toe.
    /// </summary>
    /// <param name="items">De lijst met toe te voegen connectoren</param>
    public void AddConnectors(ConnectorCollection items)
    {
      foreach (Connector ci in items)
      {
        AddConnector(ci);
      }
    }

    /// <summary>
    /// Verwijder alle connectors uit de huidige lijst.
    /// </summary>
    public void RemoveConnectors()
    {
      // A new collection replaces the old one instead of clearing it, so a reference obtained
      // earlier from Connectors keeps the old connectors.
      m_connectorCollection = new ConnectorCollection();
    }

    /// <summary>
    /// Maak een kopie van het gebruikers-materieel.
    /// </summary>
    /// <returns></returns>
    public UserPart CloneValues()
    {
      // Gives the copy its own connector collection of cloned connectors. Other reference fields,
      // such as Image and Manufacturer, are still shared with the source.
      var up = MemberwiseClone() as UserPart;
      up.m_connectorCollection = new ConnectorCollection();
      foreach (var ci in GetConnectors())
      {
        up.AddConnector(ci.CloneValues());
      }

      return up;
    }
  }
}
