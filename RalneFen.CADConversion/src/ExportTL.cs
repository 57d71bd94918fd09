/*
 * Packs a working set of drawing objects into a compressed zip archive. XMLCreator turns the
 * objects into a model XML document, using the model displacement point. The archive stores that
 * document beside a symbols library XML, plus each symbol file the library names that exists in
 * the temporary folder. WorkingSet must be set before ExportXML, which otherwise returns false and
 * writes nothing.
 */
using System.IO;
using System.Xml;
using Autodesk.Revit.UI;
using Obsatia.Technics.Geometry;
using RalneFen.Drawing;
using RalneFen.General;
using Ionic.Zip;
using Ionic.Zlib;
using System.Text;

namespace RalneFen.CADConversion
{
  class ExportTL
  {
    private UIApplication m_uiApplication;
    /// <summary>
    /// Objects to export; null until assigned through WorkingSet, and ExportXML does nothing while
    /// it stays null.
    /// </summary>
    private ObjectFilter m_workingSet;
    /// <summary>
    /// Replaced by the creator's skipped collection each time an export builds its XML, so it only
    /// reflects the latest export.
    /// </summary>
    private DrawingObjectCollection m_skippedObjects = new DrawingObjectCollection();
    private ObjectFilter m_problemObjects = new ObjectFilter();

    /// <summary>
    /// Handed to XMLCreator before the XML is built; defaults to the origin.
    /// </summary>
    private Obsatia.Technics.Geometry.Point m_modelDisplacementPoint = new Obsatia.Technics.Geometry.Point(0, 0, 0);

    public ExportTL(UIApplication uiApplication)
    {
      m_uiApplication = uiApplication;
    }

    public ObjectFilter WorkingSet
    {
      get { return m_workingSet; }
      set { m_workingSet = value; }
    }

    public DrawingObjectCollection SkippedObjects
    {
      get { return m_skippedObjects; }
    }

    public ObjectFilter ProblemObjects
    {
      get { return m_problemObjects; }
    }

    public Obsatia.Technics.Geometry.Point ModelDisplacementPoint
    {
      get
      {
        return m_modelDisplacementPoint;
      }

      set
      {
        m_modelDisplacementPoint = value;
      }
    }

    /// <summary>
    /// Returns true only after the archive has been saved to fileName. Returns false without
    /// writing when there is no working set or when the generated XML is null or has no text
    /// content.
    /// </summary>
    public bool ExportXML(string fileName)
    {
      bool flag = false;

      if (m_workingSet == null) return flag;

      XMLCreator xmlCreator = new XMLCreator(m_uiApplication);
      xmlCreator.ModelDisplacementPoint = m_modelDisplacementPoint;
      XmlDocument xmlDoc = xmlCreator.CreateXML(m_workingSet);

      if (xmlDoc == null || string.IsNullOrEmpty(xmlDoc.InnerText) == true) return flag;

      m_skippedObjects = xmlCreator.SkippedObjects;

      // Entry names are encoded as UTF-8 and entries use the highest compression level.
      ZipFile zipFile = new ZipFile(Encoding.UTF8);
      zipFile.CompressionLevel = CompressionLevel.Level9;
      Stream xmlStream = new MemoryStream();
      xmlDoc.Save(xmlStream);
      // Saving leaves the position at the end, so without this the entry would be read from there
      // and come out empty.
      xmlStream.Position = 0; //reset xmlstream to start of stream. make sure
      zipFile.AddEntry("ralnefen model.xml", xmlStream);
      // Symbols go in before Save so every entry is written in the same archive.
      AddCADSymbols(zipFile, fileName, xmlCreator.SymbolsDocument);

      zipFile.Save(fileName);
      flag = true;
      return flag;
    }

    /// <summary>
    /// Adds the symbols document as its own entry, then each file named by a child of the Symbols
    /// node that exists in the temporary folder, under a symbols folder in the archive; missing
    /// files are skipped silently. Adds nothing if the archive or document is null, and adds no
    /// symbol files when no Symbols node is found.
    /// </summary>
    private void AddCADSymbols(ZipFile zipFile, string fileName, XmlDocument xmlDoc)
    {
      if (zipFile == null || xmlDoc == null) return;

      Stream symbolsStream = new MemoryStream();
      xmlDoc.Save(symbolsStream);
      symbolsStream.Position = 0; //reset xmlstream to start of stream. make sure
      zipFile.AddEntry("symbols library.xml", symbolsStream);
      var path = Global.tempPath;

      // Takes the first Symbols element under a SymbolsExport element; each child is cast to an
      // element and read for its name attribute.
      var symbolsNode = xmlDoc.SelectSingleNode("//SymbolsExport//Symbols");
      if (symbolsNode == null) return;
      foreach (var item in symbolsNode.ChildNodes)
      {
        var name = ((XmlElement)item).GetAttribute("name");
        string fullPath = Path.Combine(path, name);
        if (!File.Exists(fullPath))
        {
          continue;
        }
        zipFile.AddFile(fullPath, "symbols");
      }
    }
  }
}
