/*
 * Reads a zip container exported from a Techline drawing and turns its XML model into collections
 * for drawing objects, library segments and AutoCAD blocks. It also reads the model bounds, a
 * pipe-system list and the drawing name. ImportXML drives the read: it checks the zip and its
 * model XML, then passes each section to ReadDrawingObjects or ReadBlockObjects, which parse a
 * matrix, part data and a hex handle for each child node. UpdatePartData and SetBlockData look
 * each handle up in the container's symbols library and attach a block whose DwgPath is the
 * current UnzipPath, the folder ExtractSymbols can fill with the DWG files.
 */
using GARDENIA.Flexline.XData;
using Ionic.Zip;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.Drawing;
using RalneFen.General;
using RalneFen.IO;
using RalneFen.MEPHelper;

using IOHelper = RalneFen.IO.IOHelper;

namespace RalneFen.CADConversion;

internal class TechlineImporter
{
    /// <summary>
    /// Created in ImportXML; gives family containers to parts that are neither block-based nor
    /// segments.
    /// </summary>
    LocalFamilyContainerConverter m_localFamilyContainerConverter;
    /// <summary>
    /// Path of the zip container given to the constructor; every read opens this file again.
    /// </summary>
    string m_containerFile = string.Empty;
    /// <summary>
    /// Folder for extracted DWG files, copied into each new block's DwgPath; empty until UnzipPath
    /// is set.
    /// </summary>
    string m_unzipPath = string.Empty;

    /// <summary>
    /// All three collections stay null until ImportXML replaces them with new ones.
    /// </summary>
    ModelObjectCollection m_modelObjectCollection    = null;
    ModelObjectCollection m_modelSegmentCollection   = null;
    ModelObjectCollection m_modelBlockCollection     = null;
    /// <summary>
    /// Model bounds, set only when the XML has a Properties node.
    /// </summary>
    Obsatia.Technics.Geometry.Point  m_modelMinPoint = null;
    Obsatia.Technics.Geometry.Point m_modelMaxPoint = null;
    /// <summary>
    /// Pipe systems read from the XML; null when there is no PipeSystems node.
    /// </summary>
    Obsatia.Technics.Catalog.NameValueCollection m_pipeSystemsNVC = null;

    /// <summary>
    /// Taken from the drawingname attribute when present, otherwise left empty.
    /// </summary>
    string m_drawingName = string.Empty;

    /// <summary>
    /// Invariant number format; point and vector readers swap commas for its decimal separator
    /// and parse with it.
    /// </summary>
    private NumberFormatInfo _numberFormat = CultureInfo.InvariantCulture.NumberFormat;

    /// -----------------------------------------------------------------------------------------
    public TechlineImporter(string containerName)
    {
        // Only stores the path; nothing is read until ImportXML or ExtractSymbols runs.
        this.m_containerFile = containerName;
    }

    #region Properties
    /// -----------------------------------------------------------------------------------------
    internal ModelObjectCollection ModelObjectCollection
    {
        get
        {
            return this.m_modelObjectCollection;
        }
        set
        {
            this.m_modelObjectCollection = value;
        }
    }
    internal ModelObjectCollection ModelSegmentCollection
    {
        get
        {
            return this.m_modelSegmentCollection;
        }
        set
        {
            this.m_modelSegmentCollection = value;
        }
    }
    internal ModelObjectCollection ModelBlockCollection
    {
        get
        {
            return this.m_modelBlockCollection;
        }
        set
        {
            this.m_modelBlockCollection = value;
        }
    }
    /// -----------------------------------------------------------------------------------------
    public Obsatia.Technics.Geometry.Point ModelMinPoint
    {
        get
        {
            return this.m_modelMinPoint;
        }
        set
        {
            this.m_modelMinPoint = value;
        }
    }
    /// -----------------------------------------------------------------------------------------
    public Obsatia.Technics.Geometry.Point ModelMaxPoint
    {
        get
        {
            return this.m_modelMaxPoint;
        }
        set
        {
            this.m_modelMaxPoint = value;
        }
    }
    /// -----------------------------------------------------------------------------------------
    public string UnzipPath
    {
        get
        {
            return this.m_unzipPath;
        }
        set
        {
            this.m_unzipPath = value;
            // A non-empty path creates the folder if it is missing; an empty or null value is
            // stored without touching the disk.
            if (!string.IsNullOrEmpty(value))
            {
                DirectoryInfo diUnzip = new DirectoryInfo(this.m_unzipPath);
                if (!diUnzip.Exists)
                {
                    diUnzip.Create();
                }
            }
        }
    }
    /// -----------------------------------------------------------------------------------------
    public Obsatia.Technics.Catalog.NameValueCollection PipeSystemsNVC
    {
        get
        {
            return this.m_pipeSystemsNVC;
        }
        set
        {
            this.m_pipeSystemsNVC = value;
        }
    }
    /// -----------------------------------------------------------------------------------------
    public string DrawingName
    {
        get
        {
            return this.m_drawingName;
        }
        set
        {
            this.m_drawingName = value;
        }
    }
    #endregion

    /// -----------------------------------------------------------------------------------------
    internal bool ImportXML()
    {
        // Returns false when the file is missing, is not a zip, lacks "techline model.xml", has no
        // TechlineExport element or has an empty version. Otherwise it reads every section and
        // returns true when drawing objects or segments were read; blocks do not count.
        bool result = false;

        if (!File.Exists(this.m_containerFile))
        {
            return result;
        }

        if (!IOHelper.IsZipContainer(this.m_containerFile))
        {
            return result;
        }

        if (!IOHelper.IsFileInZip(this.m_containerFile, "techline model.xml"))
        {
            return result;
        }

        XmlNode mainNode = IOHelper.GetXMLdocFromZip(this.m_containerFile, "techline model.xml", "").SelectSingleNode("//TechlineExport");

        if (mainNode == null)
        {
            return result;
        }
        // A missing version attribute gives a null XmlAttribute, so .Value throws; only an empty
        // value returns false.
        string verString = mainNode.Attributes["version"].Value;
        if (string.IsNullOrEmpty(verString))
        {
            return result;
        }

        #region Check/Read drawingname
        XmlAttribute attDrawingName = mainNode.Attributes["drawingname"];
        if (attDrawingName != null)
            this.m_drawingName = attDrawingName.Value;
        #endregion
        // System.Version needs at least major and minor parts, so a value such as "1" throws here.
        Version version = new Version(verString);

        XmlNode drawingObjectsNode = mainNode.SelectSingleNode("DrawingObjects");

        // A new converter and new collections are made on each call, so a repeated import replaces
        // earlier results rather than adding to them.
        this.m_localFamilyContainerConverter = new LocalFamilyContainerConverter(true, Global.Language, Global.AcceptedCultureSubPaths);
        this.m_modelObjectCollection = new ModelObjectCollection();
        bool result1 = ReadDrawingObjects(drawingObjectsNode, this.m_modelObjectCollection);
        /* Read Dwg Segments of Library */
        XmlNode drawingSegmentsNode = mainNode.SelectSingleNode("DrawingSegments");
        this.m_modelSegmentCollection = new ModelObjectCollection();
        bool result2 = ReadDrawingObjects(drawingSegmentsNode, this.m_modelSegmentCollection);
        /* Read Acad Blocks of Part */
        XmlNode blockObjectsNode = mainNode.SelectSingleNode("AcadBlocks");
        this.m_modelBlockCollection = new ModelObjectCollection();
        bool result3 = ReadBlockObjects(blockObjectsNode, this.m_modelBlockCollection);

        XmlNode propertiesNode = mainNode.SelectSingleNode("Properties");
        if (propertiesNode != null)
        {
            // A missing MinPoint or MaxPoint gives a default Point rather than null.
            this.m_modelMinPoint = this.ReadPointNode(propertiesNode.SelectSingleNode("MinPoint"));
            this.m_modelMaxPoint = this.ReadPointNode(propertiesNode.SelectSingleNode("MaxPoint"));
        }

        XmlNode pipeSystemsNode = mainNode.SelectSingleNode("PipeSystems");
        if (pipeSystemsNode != null)
        {
            this.m_pipeSystemsNVC = ReadPipeSystems(pipeSystemsNode);
        }

        result = result1 || result2;
        return result;
    }
    /// -----------------------------------------------------------------------------------------
    private bool ReadDrawingObjects(XmlNode drawingObjectsNode, ModelObjectCollection modelObjectCollection)
    {
        // Adds one ModelObject per child node and returns true when the collection is non-empty
        // afterwards; a missing node returns false and adds nothing.
        bool result = false;
        if (drawingObjectsNode == null)
        {
            return result;
        }
        if (modelObjectCollection == null)
        {
            modelObjectCollection = new ModelObjectCollection();
        }

        foreach (XmlNode drawingObjectNode in drawingObjectsNode.ChildNodes)
        {
            // The matrix stays null when a child has no Matrix element.
            Obsatia.Technics.Geometry.Matrix objMatrix = null;
            XmlNode matrixNode = drawingObjectNode.SelectSingleNode("Matrix");
            if (matrixNode != null)
            {
                objMatrix = this.ReadMatrixNode(matrixNode);
            }

            PartXData objPartXData = new PartXData();
            // Part data comes from the child's XData element, stored into a fresh PartXData before
            // its Part is read.
            XMLData drawingObjectXData = XMLParser.ToXData(drawingObjectNode.SelectSingleNode("XData"));

            objPartXData.StoreXData(drawingObjectXData);

            Obsatia.Technics.Catalog.Part part = objPartXData.Part;
            string block = string.Empty;

            string sHandle = drawingObjectNode.Attributes["handle"].Value;
            // The handle is hexadecimal, e.g. "1A3" gives id 419; a handle repeated in the same
            // collection makes Add throw.
            int id = Convert.ToInt32(sHandle, 16);

            // Transport-domain parts skip UpdatePartData, so block stays empty and no symbol
            // lookup is made for them.
            if (part.Domain.Code != Domain.Transport.Code)
            {
                block = this.UpdatePartData(part, sHandle);
            }
            objPartXData.Part = part;

            FamilyContainer fc = null;
            // Block-based parts get a bare container named after the block, lowercased with ".dwg"
            // removed, e.g. "Valve.DWG" gives "valve".
            if (part.UseBlock && (part.GetBlocks()).Count > 0)
            {
                fc = new FamilyContainer();
                fc.FamilyName = block.ToLower().Replace(".dwg", "");
                objPartXData.Part = part;
            }
            else
            {
                // Segments get no family container, so fc stays null for them.
                if (!objPartXData.Segment)
                {
                    fc = m_localFamilyContainerConverter.GetFamilyContainer(part, false, Global.Language, "");
                    // Long actuator names keep the first 11 characters, then "UN", then the rest
                    // from the first "_" at index 12 or later. Names with no such "_" are kept
                    // as they are. The path is renamed to match.
                    if (part.Type.Code == PartType.Actuator.Code && fc.FamilyName.Length > 12 && fc.FamilyName.IndexOf("_", 12) >= 0)
                    {
                        string oldFM = fc.FamilyName;
                        // E.g. "ACT12345678901_DN50" has its first "_" at index 14 and becomes
                        // "ACT12345678UN_DN50"; characters 11 to 13 are dropped.
                        fc.FamilyName = fc.FamilyName.Substring(0, 11) + "UN" + fc.FamilyName.Substring(fc.FamilyName.IndexOf("_", 12));
                        // The path is changed by plain text replacement, so every occurrence of
                        // the old name in it is replaced.
                        fc.Path = fc.Path.Replace(oldFM, fc.FamilyName);
                    }
                    else if (part.Type.Code == "B" && fc.FamilyName.Contains("2x45"))
                    {
                        fc.ParameterValues.Add("2x45", "0");
                        fc.ParameterValues.Add("2x45 met buis", "0");
                    }
                }
            }

            ModelObject modelObject = new ModelObject(id, objPartXData, fc, objMatrix);
            modelObjectCollection.Add(modelObject);
        }
        result = modelObjectCollection.Count > 0;
        return result;
    }
    /// -----------------------------------------------------------------------------------------
    private bool ReadBlockObjects(XmlNode drawingObjectsNode, ModelObjectCollection modelObjectCollection)
    {
        // Works like ReadDrawingObjects for the AcadBlocks section, but reads no XData, so each
        // object starts from a default PartXData. Every child gets a container named from the
        // block found for its handle.
        bool result = false;
        if (drawingObjectsNode == null)
        {
            return result;
        }
        if (modelObjectCollection == null)
        {
            modelObjectCollection = new ModelObjectCollection();
        }

        foreach (XmlNode drawingObjectsNodeChild in drawingObjectsNode.ChildNodes)
        {
            DrawingObject drawObj = new DrawingObject();

            Obsatia.Technics.Geometry.Matrix objMatrix = null;
            XmlNode matrixNode = drawingObjectsNodeChild.SelectSingleNode("Matrix");
            if (matrixNode != null)
            {
                objMatrix = this.ReadMatrixNode(matrixNode);
            }

            PartXData objPartXData = new PartXData();
            Obsatia.Technics.Catalog.Part part = objPartXData.Part;

            string sHandle = drawingObjectsNodeChild.Attributes["handle"].Value;
            int id = Convert.ToInt32(sHandle, 16);

            // When the symbols library has no entry for the handle, UpdatePartData falls back to
            // part.ToString(), so the family name is derived from that string.
            string block = this.UpdatePartData(part, sHandle);
            objPartXData.Part = part;
            FamilyContainer fc = new FamilyContainer();
            fc.FamilyName = block.ToLower().Replace(".dwg", "");

            modelObjectCollection.Add(new ModelObject(id, objPartXData, fc, objMatrix));
        }
        result = modelObjectCollection.Count > 0;
        return result;
    }
    /// -----------------------------------------------------------------------------------------
    internal bool ExtractSymbols(string unzipPath)
    {
        // Extracts every .dwg entry into unzipPath, dropping folders and overwriting existing
        // files, so same-named DWGs from different folders end as one file. Returns false only
        // when the file is missing or is not a zip.
        bool result = false;

        if (!File.Exists(this.m_containerFile))
        {
            return result;
        }
        if (!ZipFile.IsZipFile(this.m_containerFile))
        {
            return result;
        }
        using (ZipFile zipFile = ZipFile.Read(this.m_containerFile, new ReadOptions { Encoding = Encoding.UTF8 }))
        {
            zipFile.FlattenFoldersOnExtract = true;
            // Entry names are read as UTF-8, and temporary files are written to the target folder
            // itself.
            zipFile.TempFileFolder = unzipPath;
            zipFile.ExtractSelectedEntries("name = *.dwg", null, unzipPath, ExtractExistingFileAction.OverwriteSilently);
            result = true;
        }
        return result;
    }

    /// -----------------------------------------------------------------------------------------
    private string UpdatePartData(Obsatia.Technics.Catalog.Part part, string handle)
    {
        // Clears IsDBPart and turns a flange connector's "Code" display parameter into a
        // FlangeType. It returns the symbol name from SetBlockData, or part.ToString() when none
        // is found; only a null part gives null.
        string result = null;
        if (part == null)
        {
            return result;
        }

        part.IsDBPart = false;
        // A null DisplayModule leaves UseBlock as it was, and SetBlockData treats it as a symbol.
        if (part.DisplayModule != null && !part.DisplayModule.Equals("Symbol"))
        {
            part.UseBlock = false;
        }
        foreach (Obsatia.Technics.Catalog.Connector conn in part.GetConnectors())
        {
            // Only connectors whose connection method has display module "Flens" get a FlangeType,
            // and only if they carry a "Code" display parameter.
            if (conn.ConnectionMethod.DisplayModule == "Flens")
            {
                DisplayParameter flangeCode = conn.GetDisplayParameter("Code");
                if (flangeCode != null)
                {
                    conn.ConnectionMethod.FlangeType = new FlangeType();
                    conn.ConnectionMethod.FlangeType.Code = flangeCode.StringValue;
                }
            }
        }
        result = this.SetBlockData(part, handle);
        if (string.IsNullOrEmpty(result))
        {
            result = part.ToString();
        }
        return result;
    }

    /// -----------------------------------------------------------------------------------------
    private string SetBlockData(Part part, string handle)
    {
        // Finds the handle in "symbols library.xml" in the container. On a match it adds a 3D
        // block named after the enclosing Symbol, sets UseBlock and returns the symbol name.
        // Returns null for a part that is not shown as a symbol, a missing library or version, or
        // a handle with no match.
        string result = null;
        if (part == null || string.IsNullOrEmpty(handle))
        {
            return result;
        }

        if (part.DisplayModule == null || part.DisplayModule.Equals("Symbol"))
        {
            if (!IOHelper.IsFileInZip(this.m_containerFile, "symbols library.xml"))
            {
                return result;
            }
            // The library is fetched from the container again for every handle looked up.
            XmlNode mainNode = IOHelper.GetXMLdocFromZip(this.m_containerFile, "symbols library.xml", "").SelectSingleNode("//SymbolsExport");
            if (mainNode == null)
            {
                return result;
            }
            string verString = mainNode.Attributes["version"].Value;
            if (string.IsNullOrEmpty(verString))
            {
                return result;
            }

            string path = "Symbols/Symbol/DrawingObjects/DrawingObject[@handle='" + handle + "']";
            XmlNode drawingObjectNode = mainNode.SelectSingleNode(path);
            if (drawingObjectNode != null)
            {
                // Two ParentNode steps go from the DrawingObject through DrawingObjects to its
                // Symbol element, whose name attribute is the symbol code.
                string codeStr = drawingObjectNode.ParentNode.ParentNode.Attributes["name"].Value;
                Obsatia.Technics.Catalog.Block blk = new Obsatia.Technics.Catalog.Block();
                // DwgPath takes the UnzipPath value at this moment, the folder ExtractSymbols
                // writes to when given the same path.
                blk.DwgPath = this.m_unzipPath;
                blk.Display3D = true;
                // Spaces become underscores in the code, while DwgName keeps them and is
                // lowercased, e.g. "Ball Valve" gives code "Ball_Valve" and DwgName "ball valve".
                blk.Code = codeStr.Replace(" ", "_");
                blk.DwgName = codeStr.ToLower();
                part.AddBlock(blk);
                part.UseBlock = true;
                result = codeStr;
            }
        }
        return result;
    }
    /// -----------------------------------------------------------------------------------------
    public void DummyTest()
    {
    }
    /// -----------------------------------------------------------------------------------------
    private NameValueCollection ReadPipeSystems(XmlNode pipeSystemsNode)
    {
        // Adds one entry per child from its code and descr attributes, skipping a code the result
        // already contains. A child missing either attribute throws.
        NameValueCollection result = new NameValueCollection();
        if (pipeSystemsNode == null)
        {
            return result;
        }

        foreach (XmlNode pipeSystemNode in pipeSystemsNode.ChildNodes)
        {
            string sCode = pipeSystemNode.Attributes["code"].Value;
            string sDescr = pipeSystemNode.Attributes["descr"].Value;

            if (!result.Contains(sCode))
            {
                result.Add(new NameValue(sCode, sDescr));
            }
        }
        return result;
    }
    /// -----------------------------------------------------------------------------------------
    private Matrix ReadMatrixNode(XmlNode matrixNode)
    {
        // Returns null for a missing or childless node. A missing Origin or axis element falls
        // back to a default Point or Vector.
        if (matrixNode == null || !matrixNode.HasChildNodes)
        {
            return null;
        }

        Obsatia.Technics.Geometry.Point origin = ReadPointNode(matrixNode.SelectSingleNode("Origin"));
        Obsatia.Technics.Geometry.Vector xAxis = ReadVectorNode(matrixNode.SelectSingleNode("XAxis"));
        Obsatia.Technics.Geometry.Vector yAxis = ReadVectorNode(matrixNode.SelectSingleNode("YAxis"));
        Obsatia.Technics.Geometry.Vector zAxis = ReadVectorNode(matrixNode.SelectSingleNode("ZAxis"));


        // Read four values per row, each axis fills a column and the origin the last one. E.g. an
        // unrotated object at (10, 0, 5) gives rows 1 0 0 10, 0 1 0 0, 0 0 1 5, 0 0 0 1.
        Matrix result = new Matrix(new double[]{xAxis.X, yAxis.X, zAxis.X, origin.X,
                                                xAxis.Y, yAxis.Y, zAxis.Y, origin.Y,
                                                xAxis.Z, yAxis.Z, zAxis.Z, origin.Z,
                                                    0,      0,      0,      1});
        return result;
    }
    /// -----------------------------------------------------------------------------------------
    private Obsatia.Technics.Geometry.Vector ReadVectorNode(XmlNode vectorNode)
    {
        // A missing node gives a default vector, while a node lacking X, Y or Z throws; unlike
        // ReadPointNode, values are not rounded.
        Obsatia.Technics.Geometry.Vector result = new Obsatia.Technics.Geometry.Vector();

        if (vectorNode == null)
        {
            return result;
        }

        // A comma is replaced by the invariant decimal separator, so "1,5" and "1.5" both read as
        // 1.5 in every culture.
        double dX = double.Parse(vectorNode.Attributes["X"].Value.Replace(",", this._numberFormat.NumberDecimalSeparator), this._numberFormat);
        double dY = double.Parse(vectorNode.Attributes["Y"].Value.Replace(",", this._numberFormat.NumberDecimalSeparator), this._numberFormat);
        double dZ = double.Parse(vectorNode.Attributes["Z"].Value.Replace(",", this._numberFormat.NumberDecimalSeparator), this._numberFormat);

        result.X = dX;
        result.Y = dY;
        result.Z = dZ;
        return result;
    }
    /// -----------------------------------------------------------------------------------------
    private Obsatia.Technics.Geometry.Point ReadPointNode(XmlNode pointNode)
    {
        Obsatia.Technics.Geometry.Point result = new Obsatia.Technics.Geometry.Point();

        if (pointNode == null)
        {
            return result;
        }

        // A value with a comma thousands separator, such as "1,234.5", becomes "1.234.5" and fails
        // to parse.
        double dX = double.Parse(pointNode.Attributes["X"].Value.Replace(",", this._numberFormat.NumberDecimalSeparator), this._numberFormat);
        double dY = double.Parse(pointNode.Attributes["Y"].Value.Replace(",", this._numberFormat.NumberDecimalSeparator), this._numberFormat);
        double dZ = double.Parse(pointNode.Attributes["Z"].Value.Replace(",", this._numberFormat.NumberDecimalSeparator), this._numberFormat);

        // Coordinates are rounded to six decimals, e.g. 1.23456789 becomes 1.234568; exact
        // midpoints round to even.
        result.X = Math.Round(dX, 6);
        result.Y = Math.Round(dY, 6);
        result.Z = Math.Round(dZ, 6);
        return result;
    }
}
