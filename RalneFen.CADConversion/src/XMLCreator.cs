/*
 * Builds the XML export of a set of Revit drawing objects, plus a separate symbols document that
 * lists the blocks exported as DWG files to the temp path. CreateXML walks the working set and
 * expands groups and assemblies into their members. For each object it builds a displaced world
 * matrix and writes the object as an action, as a DrawingObject or segment with catalogue data, or
 * as a plain block reference. Actions come from CreateActionXML, GetTeeConnectedElements and
 * GetFirstConnectedPipeOrPart, which follow connectors through fittings that have no catalogue
 * data and hand those fittings back as skipped elements. After the loop, output written for
 * skipped elements without catalogue data or with design content is deleted, and the PipeSystems
 * list and model extents are appended; across the run the instance shares the skipped-element
 * list, the pipe-type map and the minimum and maximum points that CreatePointXML widens.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using GARDENIA.Flexline.XData;
using Newtonsoft.Json;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.Drawing;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.IO;
using RalneFen.RevitLayer;
using RalneFen.UI;
using RalneFen.Util;
using Point = Obsatia.Technics.Geometry.Point;
using Part = Obsatia.Technics.Catalog.Part;
using PartType = Obsatia.Technics.Catalog.PartType;
using Connector = Autodesk.Revit.DB.Connector;
using CatalogConnector = Obsatia.Technics.Catalog.Connector;
using PipeTypeController = RalneFen.RevitLayer.PipeTypeController;
using IOHelper = RalneFen.IO.IOHelper;

namespace RalneFen.CADConversion
{
    /// <summary>
    /// An instance is bound to the document that is active when it is constructed. Every helper
    /// that creates XML nodes writes into the document set by the latest CreateXML call.
    /// </summary>
    internal class XMLCreator
    {
        private UIApplication m_uiApplication;
        private Document m_workingDocument;
        /// <summary>
        /// Turns its current WorkingObject into a matrix. Whichever object was assigned last
        /// decides what GetMetricMatrix and Transform return, and GetFirstConnectedPipeOrPart
        /// reassigns it too.
        /// </summary>
        private PartDisplacer m_partDisplacer;
        /// <summary>
        /// The main export document of the current CreateXML run. The node helpers return null
        /// while it is still unset.
        /// </summary>
        private XmlDocument m_xmlDocument;
        private FamilyController m_familyController;
        /// <summary>
        /// Created fresh for each CreateXML run and used by CreateAndFillSymbolsDataForPart to
        /// write one DWG for each new symbol name.
        /// </summary>
        private DWGExporter m_dwgExporter;
        /// <summary>
        /// The symbols document of the latest run. CreateAndFillSymbolsDataForPart creates its
        /// nodes here, so this must be the document that owns the Symbols element passed to it.
        /// </summary>
        private XmlDocument m_symbolsDocument;
        /// <summary>
        /// Obtained once for the working document in the constructor. It supplies pipe system codes
        /// for pipe types and pipe definition codes for MEP system types.
        /// </summary>
        private PipeTypeController m_pipeTypeController;

        public XmlDocument SymbolsDocument { get => m_symbolsDocument; set => m_symbolsDocument = value; }
        /// <summary>
        /// Read at the start of CreateXML to build the translation applied to every written matrix.
        /// Setting it afterwards affects only the next run.
        /// </summary>
        public Point ModelDisplacementPoint { get => m_modelDisplacementPoint; set => m_modelDisplacementPoint = value; }
        /// <summary>
        /// Replaced by a new collection at each run. It holds MEP curve objects that were not
        /// written because they had fewer than two connectors.
        /// </summary>
        public DrawingObjectCollection SkippedObjects { get { return m_skippedObjects; } }

        /// <summary>
        /// Each pipe type name is added once, and only with a non-empty code. An entry is never
        /// overwritten by a later object of the same type.
        /// </summary>
        Dictionary<string, string> m_usedPipeTypeDict = new Dictionary<string, string>();

        Point m_modelDisplacementPoint = new Point(0, 0, 0);
        DrawingObjectCollection m_skippedObjects = new DrawingObjectCollection();

        /// <summary>
        /// The two corners start at opposite extremes, so the first written point sets both. If no
        /// point is written they keep these values and are exported as they are.
        /// </summary>
        Point m_minPoint = new Point(double.MaxValue, double.MaxValue, double.MaxValue);
        Point m_maxPoint = new Point(double.MinValue, double.MinValue, double.MinValue);

        /// <summary>
        /// Maps a family name to a rotation string in the same form as the code's own default, for
        /// example "180;0;0". It is reloaded at each run and used only when GetTransform reports
        /// that no pre-rotation was applied.
        /// </summary>
        Dictionary<string, string> m_preRotationDict = new Dictionary<string, string>();
        /// <summary>
        /// Family pre-mirroring settings, reloaded at each run together with the pre-rotations.
        /// </summary>
        Dictionary<string, string> m_preMirrorDict = new Dictionary<string, string>();
        /// <summary>
        /// Every element that an action passed over as a fitting in between. CreateActionXML checks
        /// it to refuse reducer actions, and the end of CreateXML uses it to delete output written
        /// for those elements.
        /// </summary>
        protected List<Element> m_skippedElements = new List<Element>();
        /// <summary>
        /// Requires an active UI document. The working document and the pipe type controller stay
        /// fixed for the life of the instance, even if another document becomes active later.
        /// </summary>
        public XMLCreator(UIApplication uiApplication)
        {
            m_uiApplication = uiApplication;
            m_partDisplacer = new PartDisplacer(uiApplication);
            m_workingDocument = m_uiApplication.ActiveUIDocument.Document;
            m_pipeTypeController = PipeTypeController.GetInstance(m_workingDocument);
        }
        /// <summary>
        /// Returns null for a null working set; otherwise it returns the export document and leaves
        /// the symbols document in SymbolsDocument. A progress form stays open for the whole run
        /// and advances once for each exported member.
        /// </summary>
        public XmlDocument CreateXML(ObjectFilter workingset)
        {
            if (workingset == null) return null;
            XmlDocument xmlDoc = new XmlDocument();
            m_xmlDocument = xmlDoc;

            //make the symbols-doc and get books
            XmlElement nodSymbols = null;
            // The Symbols element is handed out through the out parameter, so symbol entries can
            // be appended to it directly while the loop runs.
            XmlDocument symbolsDoc = CreateSymbolsDoc(out nodSymbols);
            m_symbolsDocument = symbolsDoc;

            // Example: with a displacement point of (10, 5, 0), a matrix origin at (12, 5, 3) is
            // written as (2, 0, 3). With the default point at the origin nothing moves.
            Matrix safetyMatrix = new Matrix();
            safetyMatrix.Translate(-m_modelDisplacementPoint.X, -m_modelDisplacementPoint.Y, -m_modelDisplacementPoint.Z);

            using (ProgressForm pf = new ProgressForm())
            {
                pf.Caption = RalneFenResourceManager.GetResourceString("ExportTechlineModel");
                pf.CurrentValue = 0;
                pf.MinValue = 0;
                // Starts at one step for each working-set entry. Groups and assemblies raise it
                // later, when they are expanded.
                pf.MaxValue = workingset.Count;
                pf.Description = RalneFenResourceManager.GetResourceString("Exporting");
                pf.Description2 = RalneFenResourceManager.GetResourceString("CreatingModel");
                pf.Show(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));

                // Lets the progress form paint before the export starts; the loop repeats this for
                // every entry.
                System.Windows.Forms.Application.DoEvents();
                xmlDoc.AppendChild(xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
                XmlElement xmlElement = xmlDoc.CreateElement("RalneFenExport");
                xmlElement.SetAttribute("version", "5.2.0");
                xmlDoc.AppendChild(xmlElement);

                // Root children are added in this order: DrawingObjects, DrawingSegments,
                // AcadBlocks and DrawingActions here, then PipeSystems and Properties after the
                // loop has finished.
                XmlElement drawingElements = xmlDoc.CreateElement("DrawingObjects");
                xmlElement.AppendChild(drawingElements);
                XmlElement drawingSegments = xmlDoc.CreateElement("DrawingSegments");
                xmlElement.AppendChild(drawingSegments);

                // The pipe-type map is reset for every export. It maps a pipe type name to its
                // system code and later fills the PipeSystems list.
                m_usedPipeTypeDict = new Dictionary<string, string>();
                XmlElement blockRoot = xmlDoc.CreateElement("AcadBlocks");
                xmlElement.AppendChild(blockRoot);
                XmlElement drawingActions = xmlDoc.CreateElement("DrawingActions");
                xmlElement.AppendChild(drawingActions);

                // Reset here so that SkippedObjects reports only the objects of this run.
                m_skippedObjects = new DrawingObjectCollection();

                m_familyController = new FamilyController(m_uiApplication.ActiveUIDocument);
                m_dwgExporter = new DWGExporter(m_workingDocument);
                // The temp folder must exist before any symbol is exported, because the DWG of
                // each new symbol is written there.
                IOHelper.CheckOrCreatePath(new DirectoryInfo(Global.tempPath));

                // Both maps are read again for every run, using a null argument.
                m_preRotationDict = CatalogProvider.GetFamilyPreRotations(null);
                m_preMirrorDict = CatalogProvider.GetFamilyPreMirroring(null);

                foreach (DrawingObject workingObject in workingset)
                {
                    System.Windows.Forms.Application.DoEvents();

                    List<DrawingObject> workingObjects = new List<DrawingObject>();

                    Element element = DocumentClasses.GetElement(m_uiApplication.ActiveUIDocument.Document, workingObject.ElementId);
                    // Expansion goes one level deep. A member that is itself a group or an
                    // assembly is exported as an ordinary object.
                    if (element is Group || element is AssemblyInstance)
                    {
                        ICollection<ElementId> memberIds = null;
                        if (element is Group)
                        {
                            memberIds = baseLess.GetGroupMemberIds(element as Group);
                        }
                        else
                        {
                            memberIds = (element as AssemblyInstance).GetMemberIds();
                        }
                        // Each group or assembly member takes one progress step, replacing the one
                        // step counted for the container. Example: a group of 5 raises the maximum
                        // by 4.
                        pf.MaxValue += memberIds.Count - 1;
                        foreach (ElementId elId in memberIds) workingObjects.Add(new DrawingObject(elId));
                    }
                    else
                        workingObjects.Add(workingObject);

                    foreach (DrawingObject dObject in workingObjects)
                    {
                        pf.CurrentValue += 1;
                        // baseElement is looked up again by id. The connector searches below work
                        // on it, while dObject.Element supplies the parameters and transforms.
                        Element baseElement = DocumentClasses.GetElement(m_uiApplication.ActiveUIDocument.Document, dObject.ElementId);
                        LWPart lwPart = dObject.LWPart;
                        Part part = dObject.GetPart();

                        bool bIsRadiator = false;

                        string sDiscCode = dObject.PartTypeCode;
                        // An LW part without a subtype is never treated as a radiator here, even
                        // when its part type code is the radiator code. Only plain parts are
                        // judged by the code alone.
                        if (lwPart != null)
                        {
                            if (lwPart.SubType != null)
                            {
                                // A part counts as a radiator either by its part type code or, for
                                // LW parts, by subtype "PAN", "DES" or "LED".
                                if (sDiscCode.Equals(PartType.Radiator.Code) || lwPart.SubType.Code.Equals("PAN") || lwPart.SubType.Code.Equals("DES") || lwPart.SubType.Code.Equals("LED"))
                                {
                                    bIsRadiator = true;
                                }
                            }
                        }
                        else if (part != null)
                        {
                            bIsRadiator = sDiscCode.Equals(PartType.Radiator.Code);
                        }

                        // This must be set before any GetMetricMatrix call below, because the
                        // displacer reads the object from this property.
                        m_partDisplacer.WorkingObject = dObject;

                        Matrix worldMatrix = null;
                        bool bUsedPreRotation = false;
                        if (dObject.Element is FamilyInstance)
                        {
                            // GetTransform reports through the flag whether it has already applied
                            // pre-rotations. A pre-rotation is added here only when it has not.
                            Transform t = dObject.GetTransform(ref bUsedPreRotation);
                            string familyName = (dObject.Element as FamilyInstance).Symbol.Family.Name;

                            if (!bUsedPreRotation)
                            {

                                string rotations = string.Empty;
                                // A family-specific entry wins over the "B" and "T" defaults.
                                // Objects with no catalogue data and no entry keep an empty
                                // rotation string.
                                if (m_preRotationDict.ContainsKey(familyName))
                                {
                                    rotations = m_preRotationDict[familyName];
                                }
                                else if (lwPart != null || part != null)
                                {
                                    // Without a configured pre-rotation, catalogue parts with type
                                    // code "B" or "T" are turned 180 about the first axis. The
                                    // inverse of that rotation is applied to the transform.
                                    if (sDiscCode.Equals("B"))
                                        rotations = "180;0;0";
                                    else if (sDiscCode.Equals("T"))
                                        rotations = "180;0;0";
                                }
                                // From here on the transform counts as pre-rotated, even when no
                                // rotation string was found. This makes the symbol branch below
                                // rebuild the matrix without pre-rotations.
                                bUsedPreRotation = true;
                                Transform preRotate = MatrixUtility.GetRotatedTransform(Transform.Identity, rotations).Inverse;
                                // The inverse rotation is multiplied in on the right, so it acts
                                // in the instance's local frame before t places the instance.
                                t = t.Multiply(preRotate);
                            }

                            if (bIsRadiator)
                            {
                                // When the parameter is missing or has no value, the radiator is
                                // placed without any shift.
                                Parameter yStelmaatParam = baseLess.GetParameter(dObject.Element, "stelmaat_y");
                                if (yStelmaatParam != null && yStelmaatParam.HasValue)
                                {
                                    double dYStelmaat = (double)RvtInterface.GetParameterValue(yStelmaatParam);
                                    // The radiator is shifted along its own normalised Y axis by
                                    // minus "stelmaat_y". The shift is applied after the local
                                    // transform.
                                    t = Transform.CreateTranslation(t.BasisY.Normalize().Multiply(-dYStelmaat)).Multiply(t);
                                }
                            }

                            // The matrix is built from the adjusted transform, not from the
                            // displacer's own one.
                            worldMatrix = m_partDisplacer.GetMetricMatrix(t);
                        }
                        else if (dObject.Element is PipeInsulation)
                        {
                            // Pipe insulation produces no output at all; its progress step has
                            // already been counted.
                            continue;
                        }
                        else
                        {
                            // Elements that are not family instances, such as MEP curves, take
                            // their matrix from the working object alone.
                            worldMatrix = m_partDisplacer.GetMetricMatrix();
                        }

                        // Every matrix is moved by minus the model displacement point before it is
                        // written, so output coordinates are relative to that point.
                        worldMatrix.PreMultiPly(safetyMatrix);
                        // elMatrix is the node appended to whichever action, DrawingObject or
                        // block is finally written. CreateMatrixXML also widens the extents with
                        // the matrix origin.
                        XmlElement elMatrix = CreateMatrixXML(worldMatrix);

                        // MEP curves never produce actions; they go straight on to the
                        // DrawingObject or segment output.
                        if (!dObject.IsMepCurve())
                        {
                            List<Element> skippedElements = null;
                            // Non-fittings with catalogue data can only produce a "_GC" connect
                            // action. Whether or not that action is written, these elements still
                            // go on to the drawing-object output below.
                            if (!dObject.IsFitting())
                            {
                                if (lwPart != null || part != null)
                                {
                                    //het kan zijn dat een element normaal gesproken geen action nodig heeft.
                                    //en toevallig aangesloten zit op een mep-curve en 1-2 fittings. Deze fittings ook meenemen in de action.
                                    Dictionary<XYZ, int> connectorPositions = GetConnectorPositions(dObject);

                                    Dictionary<Element, string> connectedPipesPorts = GetFirstConnectedPipeOrPart(baseElement, out skippedElements, connectorPositions);

                                    if (connectedPipesPorts != null && connectedPipesPorts.Count > 0)
                                    {
                                        // An empty result from the port search means that at least
                                        // one connector found no partner, and then nothing is
                                        // written.
                                        XmlElement actionConnectElement = CreateConnectActionXML(baseElement, connectedPipesPorts);

                                        if (actionConnectElement != null)
                                        {
                                            if (elMatrix != null)
                                                actionConnectElement.AppendChild(elMatrix);

                                            bool bGoOn = false;
                                            // If any skipped element between the parts has
                                            // catalogue data of its own, the connect action is
                                            // dropped, because that element would be lost from the
                                            // export.
                                            foreach (Element e in skippedElements)
                                            {
                                                DrawingObject dO = new DrawingObject(e.Id);
                                                // MEP curves among the skipped elements never block
                                                // the action, whatever data they carry.
                                                if (!dO.IsMepCurve())
                                                {
                                                    if (dO.HasLWPart() || dO.HasPart())
                                                    {
                                                        bGoOn = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (!bGoOn)
                                            {
                                                drawingActions.AppendChild(actionConnectElement);
                                                // Actions already written for elements that this
                                                // action now passes over are removed from
                                                // DrawingActions.
                                                CheckSkippedElements(drawingActions, skippedElements);
                                                // Recorded so that the reducer guard in
                                                // CreateActionXML and the clean-up after the loop
                                                // see these elements.
                                                m_skippedElements.AddRange(skippedElements);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The catalogue code parameter is read from the instance and the
                                // part type code from its symbol. A catalogue code value of 1
                                // forces an action attempt.
                                object oCatalogNumberParam = RvtInterface.GetParameterValue(dObject.Element, RevitBuiltInParameter.TML_CATALOG_CODE);
                                object oPartType = RvtInterface.GetParameterValue(dObject.FamilySymbol, RevitBuiltInParameter.TML_PARTTYPE_CODE);
                                // An action is attempted for design content, for a catalogue code
                                // of 1, for part type "A", or for a fitting with no catalogue data
                                // at all. Any other catalogued fitting goes on to the
                                // drawing-object output.
                                if (dObject.IsDesignContent(lwPart, part) || (oCatalogNumberParam != null && (int)oCatalogNumberParam == 1) || sDiscCode.Equals("A") || (part == null && lwPart == null))
                                {
                                    // This can return null, for example when fewer than two
                                    // connected elements are found. The fitting is then exported
                                    // as a drawing object instead.
                                    XmlElement actionElement = CreateActionXML(dObject, out skippedElements);

                                    if (actionElement != null)
                                    {
                                        if (elMatrix != null)
                                            actionElement.AppendChild(elMatrix);

                                        // Same rule as the guard in CreateActionXML. When the
                                        // action is dropped, execution falls through and the
                                        // element is exported as an ordinary drawing object.
                                        if (!m_skippedElements.Any(item => item.Id.Equals(baseElement.Id)) || sDiscCode != "V")
                                        {
                                            drawingActions.AppendChild(actionElement);

                                            CheckSkippedElements(drawingActions, skippedElements);
                                            m_skippedElements.AddRange(skippedElements);
                                            // A fitting written as an action is not also written
                                            // as a drawing object or block.
                                            continue;
                                        }
                                    }
                                }
                            }
                        }

                        ShapeDimension shape = ShapeDimension.Null;
                        MEPCurve connectingElement = null;
                        // The pipe type name and shape come from the first connected MEP curve
                        // only when the object has no pipe type name of its own. Otherwise the
                        // object's own dimension is used.
                        if (string.IsNullOrEmpty(dObject.PipeTypeName))
                        {
                            ConnectorSet cSet = RvtInterface.GetConnectedConnectors(baseElement);
                            foreach (Connector c in cSet)
                            {
                                List<Element> possibleSkippedElements = null;
                                // possibleSkippedElements is thrown away here; only the curve
                                // itself is used.
                                connectingElement = RvtInterface.GetConnectedMepCurve(c, out possibleSkippedElements, false);

                                if (connectingElement != null)
                                {
                                    try
                                    {
                                        // Reading Diameter on a non-round curve throws
                                        // InvalidOperationException, and that is used here to
                                        // choose the rectangular shape (value 1) instead.
                                        shape = new ShapeDimension(connectingElement.Diameter.F2m(), 0, 0, Shape.RoundValue);
                                    }
                                    catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                                    {
                                        shape = new ShapeDimension(0, connectingElement.Height.F2m(), connectingElement.Width.F2m(), Shape.RectangularValue);
                                    }

                                    MEPCurveType mepType = DocumentClasses.GetElement(m_uiApplication.ActiveUIDocument.Document, connectingElement.GetTypeId()) as MEPCurveType;
                                    // Writing the name back onto dObject makes the pipe-system
                                    // lookup and the PipeSystem node below use it.
                                    dObject.PipeTypeName = mepType.Name;

                                    break;
                                }
                            }
                        }
                        else
                        {
                            shape = dObject.GetDimension(1);
                        }

                        if (dObject.PipeTypeName == null) dObject.PipeTypeName = string.Empty;
                        if (!string.IsNullOrEmpty(dObject.PipeTypeName) && !m_usedPipeTypeDict.ContainsKey(dObject.PipeTypeName))
                        {
                            // The first code found for a pipe type name is kept. The type's
                            // "dbcode" parameter is used only when the controller returns nothing.
                            // A type with no code is not cached and is looked up again for the
                            // next object.
                            string sPipeSystemCode = m_pipeTypeController.GetPipeSystemCodeForPipeType(dObject.PipeTypeName, shape);
                            string dbCode = (string)RvtInterface.GetParameterValue(DocumentClasses.GetElement(dObject.Element.Document, dObject.Element.GetTypeId()), "dbcode");
                            if (string.IsNullOrEmpty(sPipeSystemCode))
                            {
                                sPipeSystemCode = (string)RvtInterface.GetParameterValue(DocumentClasses.GetElement(dObject.Element.Document, dObject.Element.GetTypeId()), "dbcode");
                            }
                            if (!string.IsNullOrEmpty(sPipeSystemCode))
                            {
                                m_usedPipeTypeDict.Add(dObject.PipeTypeName, sPipeSystemCode);
                            }
                        }

                        // segment is 1 for MEP curves and 0 for everything else.
                        XmlElement drawingObject = xmlDoc.CreateElement("DrawingObject");
                        drawingObject.SetAttribute("elementId", dObject.ElementId.IntegerValue.ToString());
                        drawingObject.SetAttribute("segment", (dObject.IsMepCurve() ? 1 : 0).ToString());

                        IList<Connector> connectors = dObject.GetConnectors();

                        // Generic elements get a part derived from their transform. This call may
                        // also change bUsedPreRotation, which decides whether the symbol matrix is
                        // rebuilt below.
                        if (part == null && lwPart == null)
                        {
                            part = dObject.GetPartForGeneric(dObject.GetTransform(ref bUsedPreRotation));
                        }

                        // User-item LW parts get a symbol block and a DWG before the connector
                        // check, so they get one whether or not they have connectors.
                        if (lwPart != null && lwPart.IsUserItem)
                        {
                            CreateAndFillSymbolsDataForPart(lwPart, part, dObject.Element, dObject.BlockName, nodSymbols);
                            // A symbol block is exported in the instance's own orientation, so the
                            // matrix is rebuilt from the transform without pre-rotations.
                            if (bUsedPreRotation)
                            {
                                Transform noPreRotationTransform = dObject.GetTransformNoPreRotations();
                                worldMatrix = m_partDisplacer.GetMetricMatrix(noPreRotationTransform);
                                worldMatrix.PreMultiPly(safetyMatrix);
                                elMatrix = CreateMatrixXML(worldMatrix);
                            }
                        }

                        // The catalogue path needs catalogue data and at least one connector,
                        // either on the Revit element or in the LW part's connector list.
                        // Everything else falls through to the block output.
                        if ((part != null || lwPart != null) && ((connectors != null && connectors.Count > 0) || (lwPart != null && lwPart.LWConnectorCollection != null && lwPart.LWConnectorCollection.Count > 0)))
                        {
                            if (part != null)
                            {
                                // A part with no display module defaults to "Symbol" and so to a
                                // block. A part with any other module gets UseBlock false and no
                                // symbol entry.
                                if (part.DisplayModule == null) part.DisplayModule = "Symbol";

                                if (part.DisplayModule != null)
                                    part.UseBlock = part.DisplayModule.Equals("Symbol");

                                if (part.UseBlock && part.DisplayModule.Equals("Symbol"))
                                {
                                    Element el = DocumentClasses.GetElement(m_workingDocument, dObject.ElementId);

                                    CreateAndFillSymbolsDataForPart(lwPart, part, el, dObject.BlockName, nodSymbols);
                                    if (bUsedPreRotation)
                                    {
                                        Transform noPreRotationTransform = dObject.GetTransformNoPreRotations();
                                        worldMatrix = m_partDisplacer.GetMetricMatrix(noPreRotationTransform);
                                        worldMatrix.PreMultiPly(safetyMatrix);
                                        elMatrix = CreateMatrixXML(worldMatrix);
                                    }
                                }
                            }

                            if (elMatrix != null)
                                drawingObject.AppendChild(elMatrix);

                            // Data holds, in order, the PipeSystem node, the PipeDefinition node
                            // and the catalogue data.
                            XmlElement dataElement = m_xmlDocument.CreateElement("Data");

                            XmlElement pipeSysElement = m_xmlDocument.CreateElement("PipeSystem");
                            // The code attribute is left off when the pipe type has no cached
                            // code. pipetypename is written even when it is empty.
                            if (!string.IsNullOrEmpty(dObject.PipeTypeName) && m_usedPipeTypeDict.ContainsKey(dObject.PipeTypeName))
                            {
                                pipeSysElement.SetAttribute("code", m_usedPipeTypeDict[dObject.PipeTypeName]);
                            }
                            pipeSysElement.SetAttribute("pipetypename", dObject.PipeTypeName);
                            pipeSysElement.SetAttribute("isflexible", dObject.IsFlexible() ? "1" : "0");
                            dataElement.AppendChild(pipeSysElement);

                            // The pipe definition code depends on the object's MEP system type,
                            // not on its pipe type.
                            string sPipeDefCode = m_pipeTypeController.GetPipeDefForMepSystemType(dObject.GetMepSystemType());

                            XmlElement pipeDefElement = m_xmlDocument.CreateElement("PipeDefinition");
                            pipeDefElement.SetAttribute("code", sPipeDefCode);
                            dataElement.AppendChild(pipeDefElement);

                            AnnotationParameter param = new AnnotationParameter("RvtGUID", Obsatia.Technics.Catalog.ParameterType.String, dObject.Element.UniqueId);

                            XmlElement catalogDataElement = null;
                            // An LW part wins over a part. The LW part's whole object is stored as
                            // JSON text, while a part becomes XData built with the cached pipe
                            // system code.
                            if (dObject.HasLWPart())
                            {
                                dataElement.SetAttribute("type", "lwpart");
                                catalogDataElement = CreateLWPartXML(lwPart);
                            }
                            else if (part != null)
                            {
                                dataElement.SetAttribute("type", "part");
                                string sPipeSysCode = string.Empty;
                                if (!string.IsNullOrEmpty(dObject.PipeTypeName) && m_usedPipeTypeDict.ContainsKey(dObject.PipeTypeName))
                                {
                                    sPipeSysCode = m_usedPipeTypeDict[dObject.PipeTypeName];
                                }
                                catalogDataElement = CreatePartXML(part, dObject.Length, sPipeSysCode, sPipeDefCode, dObject.IsMepCurve(), dObject.IsFlexible());
                            }
                            if (catalogDataElement != null)
                                dataElement.AppendChild(catalogDataElement);
                            drawingObject.AppendChild(dataElement);

                            if (dObject.IsMepCurve())
                            {
                                // A segment with fewer than two connectors is recorded as skipped
                                // and not written.
                                if (connectors.Count < 2) m_skippedObjects.Add(dObject);
                                else drawingSegments.AppendChild(drawingObject);
                            }
                            else
                            {
                                drawingElements.AppendChild(drawingObject);
                            }

                            // The extra connection-set object is added only when "part
                            // 01_aanwezig" reads 1 and "part 01_pipe accessories" has a value.
                            if (bIsRadiator)
                            {
                                Parameter aanwezigParam = baseLess.GetParameter(dObject.Element, "part 01_aanwezig");
                                if (aanwezigParam != null && aanwezigParam.HasValue && RvtInterface.GetParameterValue(aanwezigParam).Equals(1))
                                {
                                    Parameter aanleidingParam = baseLess.GetParameter(dObject.Element, "part 01_pipe accessories");
                                    if (aanleidingParam != null && aanleidingParam.HasValue)
                                    {
                                        // The parameter holds the element id of a family symbol.
                                        // Its family name and symbol name are what the
                                        // subcomponent must match.
                                        FamilySymbol aanleidingFS = DocumentClasses.GetElement(dObject.Element.Document, aanleidingParam.AsElementId()) as FamilySymbol;
                                        Element el = null;
                                        foreach (ElementId subCompId in (dObject.Element as FamilyInstance).GetSubComponentIds())
                                        {
                                            Element subComp = DocumentClasses.GetElement(dObject.Element.Document, subCompId);
                                            FamilyInstance subCompFI = subComp as FamilyInstance;
                                            // The instance's subcomponents are compared by family
                                            // name and symbol name, and the first match is used.
                                            if (subCompFI != null && aanleidingFS.Family.Name.Equals(subCompFI.Symbol.Family.Name) && aanleidingFS.Name.Equals(subCompFI.Symbol.Name))
                                            {
                                                el = subComp;
                                                break;
                                            }
                                        }
                                        // Without a matching subcomponent this radiator simply
                                        // gets no extra connection-set object. It has already been
                                        // written above, so continuing loses nothing.
                                        if (el == null) continue;
                                        DrawingObject dObjAanleiding = new DrawingObject(el);

                                        XmlElement drawingObjectAanleiding = xmlDoc.CreateElement("DrawingObject");
                                        // The extra object gets the subcomponent's own element id
                                        // and is never a segment.
                                        drawingObjectAanleiding.SetAttribute("elementId", dObjAanleiding.ElementId.IntegerValue.ToString());
                                        drawingObjectAanleiding.SetAttribute("segment", "0");

                                        bool bDummy = false;
                                        Matrix worldMatrixAanleiding = m_partDisplacer.GetMetricMatrix(dObjAanleiding.GetTransform(ref bDummy));

                                        XmlElement elMatrixAanleiding = CreateMatrixXML(worldMatrixAanleiding);
                                        if (elMatrixAanleiding != null)
                                            drawingObjectAanleiding.AppendChild(elMatrixAanleiding);

                                        // A part built here with type RadiatorConnectionSet and
                                        // block display. It is used only to give the subcomponent
                                        // a symbol and XData.
                                        Part fakePart = new Part();
                                        fakePart.DisplayApplication = "C#";
                                        fakePart.DisplayModule = "Symbol";
                                        fakePart.Type = PartType.RadiatorConnectionSet;
                                        fakePart.UseBlock = true;

                                        CreateAndFillSymbolsDataForPart(null, fakePart, el, dObjAanleiding.BlockName, nodSymbols);

                                        XmlElement dataElement2 = m_xmlDocument.CreateElement("Data");
                                        // The pipe-system and pipe-definition nodes are cloned
                                        // because one XmlNode cannot have two parents.
                                        dataElement2.AppendChild(pipeSysElement.CloneNode(true));
                                        dataElement2.AppendChild(pipeDefElement.CloneNode(true));

                                        dataElement2.SetAttribute("type", "part");
                                        string sPipeSysCode = string.Empty;
                                        if (!string.IsNullOrEmpty(dObject.PipeTypeName) && m_usedPipeTypeDict.ContainsKey(dObject.PipeTypeName))
                                        {
                                            sPipeSysCode = m_usedPipeTypeDict[dObject.PipeTypeName];
                                        }
                                        // Written with length 0, not as a segment and not
                                        // flexible, but with the radiator's pipe system and pipe
                                        // definition codes.
                                        XmlElement catalogDataElement2 = CreatePartXML(fakePart, 0, sPipeSysCode, sPipeDefCode, false, false);
                                        if (catalogDataElement2 != null)
                                            dataElement2.AppendChild(catalogDataElement2);
                                        drawingObjectAanleiding.AppendChild(dataElement2);

                                        drawingElements.AppendChild(drawingObjectAanleiding);
                                    }
                                }
                            }
                            // Objects that took the catalogue path are never also written as
                            // blocks.
                            continue;
                        }

                        // Only family instances reach the block output. Other objects that did not
                        // take the catalogue path produce nothing.
                        if (dObject.IsFamilyInstance())
                        {
                            //autocad blokken
                            if (elMatrix != null)
                                drawingObject.AppendChild(elMatrix);

                            XmlElement elBlock = m_xmlDocument.CreateElement("Block");
                            // The block name is used with ".dwg" appended and nothing else
                            // changed, unlike symbol file names, which also pass through
                            // ReplaceIllegalChars.
                            elBlock.SetAttribute("name", dObject.BlockName + ".dwg");
                            drawingObject.AppendChild(elBlock);

                            blockRoot.AppendChild(drawingObject);
                        }
                    }
                }
                // Skipped elements without catalogue data, or with design content, lose any
                // drawing object or action already written for them. Elements exported earlier in
                // the loop are removed here as well.
                if (m_skippedElements != null && m_skippedElements.Count > 0)
                {
                    // The condition reads as (no part and no LW part) or design content.
                    foreach (Element skippedElement in m_skippedElements)
                    {
                        DrawingObject dObject = new DrawingObject(skippedElement);
                        if (!dObject.HasPart() && !dObject.HasLWPart() || dObject.IsDesignContent())
                        {
                            // DrawingObjects is searched first and then DrawingActions. Entries
                            // under DrawingSegments or AcadBlocks are left in place.
                            XmlNode deleteNode = drawingElements.SelectSingleNode(string.Format("DrawingObject[@elementId={0}]", skippedElement.Id.IntegerValue.ToString()));
                            if (deleteNode == null)
                                deleteNode = drawingActions.SelectSingleNode(string.Format("Action[@id={0}]", skippedElement.Id.IntegerValue.ToString()));
                            if (deleteNode != null)
                                deleteNode.ParentNode.RemoveChild(deleteNode);
                        }
                    }
                }

                // One PipeSystem is written for each cached pipe type name, so two names that
                // share a code give two nodes with the same code.
                XmlElement elementPipeSys = xmlDoc.CreateElement("PipeSystems");
                foreach (KeyValuePair<string, string> pair in m_usedPipeTypeDict)
                {
                    XmlElement syselm = CreatePipeSystemCodeXML(pair.Value);
                    if (syselm != null)
                        elementPipeSys.AppendChild(syselm);
                }
                xmlElement.AppendChild(elementPipeSys);

                XmlElement propElement = xmlDoc.CreateElement("Properties");
                if (m_minPoint != null)
                {
                    // The extents have gathered every point passed to CreatePointXML, including
                    // matrix origins that were already displaced, so they are written as they are.
                    propElement.AppendChild(CreatePointXML(m_minPoint, "MinPoint"));
                }
                if (m_maxPoint != null)
                {
                    propElement.AppendChild(CreatePointXML(m_maxPoint, "MaxPoint"));
                }
                xmlElement.AppendChild(propElement);
            }

            // When no symbol was written, the symbols document is set to null, so callers can skip
            // writing it.
            if (!nodSymbols.HasChildNodes)
                m_symbolsDocument = null;

            return xmlDoc;
        }
        /// <summary>
        /// Removes from DrawingActions every Action whose id equals the id of a non-null skipped
        /// element. A null list or a null parent leaves everything unchanged.
        /// </summary>
        private bool CheckSkippedElements(XmlElement drawingActionsElement, List<Element> skippedElements)
        {
            bool hasActions = false;

            if (drawingActionsElement == null || skippedElements == null)
                return hasActions;

            foreach (var elem in skippedElements)
            {
                if (elem != null)
                {
                    XmlNode actionElem = drawingActionsElement.SelectSingleNode(string.Format("Action[@id={0}]", elem.Id.ToString()));
                    if (actionElem != null)
                        drawingActionsElement.RemoveChild(actionElem);
                }
            }

            return hasActions;
        }
        /// <summary>
        /// For each valid connector of baseElement, finds the first pipe or catalogue part beyond
        /// it and maps that element to "fromPort;toPort". fromPort comes from connectorPositions;
        /// toPort comes from the pipe end or from the part's catalogue connector. Fittings passed
        /// over are returned through fittingsInBetween. Example: a connector at position 2 meeting
        /// the end point of a pipe gives "2;2".
        /// </summary>
        private Dictionary<Element, string> GetFirstConnectedPipeOrPart(Element baseElement, out List<Element> fittingsInBetween, Dictionary<XYZ, int> connectorPositions)
        {
            Dictionary<Element, string> retVal = new Dictionary<Element, string>();
            fittingsInBetween = new List<Element>();

            ConnectorSet cSet = RvtInterface.GetConnectors(baseElement, false, false);
            // A null connector set gives an empty map and an empty list of fittings.
            if (cSet == null)
                return retVal;

            int startValue = 1;

            foreach (Connector c in cSet)
            {
                if (RvtInterface.IsValid(c))
                {
                    // If no position matches, the port index falls back to this running count of
                    // valid connectors, which can differ from the index that GetConnectorPositions
                    // assigned.
                    int currentPortIndex = startValue;

                    // Exact XYZ keys only match when the coordinates are identical, so the
                    // fallback loop below also accepts an almost-equal origin.
                    if (connectorPositions.ContainsKey(c.Origin))
                    {
                        currentPortIndex = connectorPositions[c.Origin];
                    }
                    else
                    {
                        foreach (XYZ keyPoint in connectorPositions.Keys)
                        {
                            if (keyPoint.IsAlmostEqualTo(c.Origin))
                            {
                                currentPortIndex = connectorPositions[keyPoint];
                                break;
                            }
                        }
                    }

                    List<Element> foundInBetween = null;
                    Element connecting = GetFirstPipeOrPart(c, out foundInBetween);
                    if (connecting != null)
                    {
                        // Port starts at 1, and it stays 1 for a curve whose start point is
                        // strictly nearer.
                        int port = 1;

                        if (connecting is MEPCurve)
                        {
                            Curve curve = (connecting.Location as LocationCurve).Curve;
                            // Port 1 is the curve's start point and port 2 its end point; the
                            // connector gets the port of whichever end is nearer, with an exact
                            // tie counting as port 2.
                            if (c.Origin.DistanceTo(baseLess.GetCurveEndPoint(curve, 0)) >= c.Origin.DistanceTo(baseLess.GetCurveEndPoint(curve, 1)))
                                port = 2;
                        }
                        else
                        {
                            bool bConnectorFound = false;
                            // The shared displacer is pointed at the connecting element, so its
                            // Transform places that element's catalogue connector positions in
                            // model space. It stays on that element after this method returns.
                            m_partDisplacer.WorkingObject = new DrawingObject(connecting);
                            LWPart lwPart = m_partDisplacer.WorkingObject.GetLWPart();
                            if (lwPart != null && lwPart.LWConnectorCollection != null)
                            {
                                foreach (LWConnector lwConnector in lwPart.LWConnectorCollection)
                                {
                                    // A catalogue connector matches when its transformed position
                                    // lies within EqualPointF of this connector's origin. LW parts
                                    // are checked first; plain parts are checked only when there
                                    // is no LW part or it has no connector list.
                                    if (m_partDisplacer.Transform.OfPoint(Util.Util.Double2mXYZ(lwConnector.Position).ToXYZ()).DistanceTo(c.Origin) < Util.Util.EqualPointF)
                                    {
                                        port = lwConnector.Port;
                                        bConnectorFound = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Part connectPart = m_partDisplacer.WorkingObject.GetPart();
                                if (connectPart != null)
                                {
                                    foreach (CatalogConnector catConnector in connectPart.GetConnectors())
                                    {
                                        if (m_partDisplacer.Transform.OfPoint(Util.Util.Double2mXYZ(catConnector.Position).ToXYZ()).DistanceTo(c.Origin) < Util.Util.EqualPointF)
                                        {
                                            port = catConnector.Port;
                                            bConnectorFound = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // A catalogue element with no connector at this origin gets port 0,
                            // which keeps it out of the result; that in turn can empty the whole
                            // result through the size check below.
                            if (!bConnectorFound) port = 0;
                        }

                        if (port > 0)
                        {
                            retVal.Add(connecting, $"{currentPortIndex};{port}");
                        }
                        // In-between fittings are gathered even when the port came out as 0.
                        fittingsInBetween.AddRange(foundInBetween);
                    }

                    // Counts valid connectors only, so the fallback index passes over invalid
                    // ones.
                    startValue++;
                }
            }

            // The action is all-or-nothing: unless every connector of the element found a partner,
            // the result is emptied and the caller writes no connect action.
            if (retVal.Count < cSet.Size)
                retVal.Clear();

            return retVal;
        }
        /// <summary>
        /// Searches outward from one connector. For each element connected to it, the search walks
        /// past elements without catalogue data until it reaches a catalogue element or a curve. A
        /// catalogue element is returned at once, but a curve is returned only when its chord runs
        /// parallel to the connector's Z axis; otherwise the next connected element is tried.
        /// Returns null when nothing is connected or nothing qualifies.
        /// </summary>
        private static Element GetFirstPipeOrPart(Connector connector, out List<Element> fittingsInBetween)
        {
            Element retVal = null;
            fittingsInBetween = new List<Element>();

            if (connector == null) return retVal;

            IList<Element> elements = RvtInterface.GetConnectedElements(connector, true);

            if (elements == null || elements.Count.Equals(0)) return retVal;
            // The connector's Z axis is the direction it faces, and the parallel test below uses
            // it.
            XYZ connectorDirection = connector.CoordinateSystem.BasisZ;

            // fittingsInBetween is not reset between starting elements, so it collects everything
            // walked over for all of them.
            foreach (Element element in elements)
            {
                Element elementToCheck = element;
                // A starting element that is itself a curve skips the walk and goes straight to
                // the parallel test.
                MEPCurve mepCurve = elementToCheck as MEPCurve;
                int count = 0;
                // At most four non-catalogue fittings are walked past per starting element. The
                // walk stops early at a curve, at the element that owns the connector, or where no
                // new neighbour is found.
                while (mepCurve == null && (!elementToCheck.Id.Equals(connector.Owner.Id)) && count < 4)
                {
                    // er is al gecheckt op de huidige connector
                    DrawingObject dObj = new DrawingObject(elementToCheck);
                    // The first element with catalogue data ends the walk and becomes the result,
                    // unless its subtype is "LSK", in which case the whole search returns null.
                    if (dObj.HasLWPart() || dObj.HasPart())
                    {
                        LWPart lwPart = dObj.LWPart;
                        if (lwPart != null)
                        {
                            if (lwPart.SubType != null && lwPart.SubType.Code.Equals("LSK"))
                            {
                                // gecombineerde part, hierop geen actions maken
                                return retVal;
                            }
                        }
                        else
                        {
                            Part part = dObj.GetPart();

                            if (part != null && part.SubType != null && part.SubType.Code.Equals("LSK"))
                            {
                                // gecombineerde part, hierop geen actions maken
                                return retVal;
                            }
                        }
                        retVal = elementToCheck;
                        break;
                    }
                    // Elements without catalogue data are recorded as passed over before the walk
                    // moves on.
                    fittingsInBetween.Add(elementToCheck);

                    // ga op zoek naar de volgende connectie op deze onderdeel doorzoek alle connecties
                    ElementSet connectedElements = RvtInterface.GetConnectedElements(elementToCheck);
                    // bFound stays false when every neighbour is the connector's owner, the
                    // starting element, the current element or an element already passed. The walk
                    // then stops.
                    bool bFound = false;
                    foreach (Element connectedElement in connectedElements)
                    {
                        // zijn het niet allemaal verschillende elementen dan pas ik aan
                        if (!connectedElement.Id.Equals(connector.Owner.Id) && !connectedElement.Id.Equals(element.Id) && !connectedElement.Id.Equals(elementToCheck.Id) && !fittingsInBetween.Contains(connectedElement))
                        {
                            bFound = true;
                            // Ga door met het bekijken van het volgende element
                            mepCurve = connectedElement as MEPCurve;
                            // A curve ends the neighbour scan at once. Otherwise the neighbour
                            // becomes the next element and the scan goes on comparing against it,
                            // so when there are several candidates the last non-curve one scanned
                            // is followed.
                            if (mepCurve != null)
                                break;
                            else
                                elementToCheck = connectedElement;
                        }
                    }
                    if (!bFound)
                        break;
                    count++;
                }
                if (mepCurve != null)
                {
                    // curve die is gekoppeld aan de MEPCurve oftewel leiding
                    LocationCurve locCurve = mepCurve.Location as LocationCurve;
                    // A HermiteSpline curve returns null at once, even if an earlier element in
                    // the list would have matched.
                    if (locCurve.Curve is HermiteSpline)
                    {
                        return null;
                    }

                    // The parallel test uses the straight line from the curve's start point to its
                    // end point, not its tangent.
                    XYZ start = baseLess.GetCurveEndPoint(locCurve.Curve, 0);
                    XYZ dir = baseLess.GetCurveEndPoint(locCurve.Curve, 1) - start;

                    // deze mag alleen aan een connector worden gevoerd als de mepCurve parallel loopt aan de connector
                    if (Util.Util.IsParallelTo(connectorDirection, dir))
                    {
                        retVal = mepCurve;
                        break;
                    }
                }
            }

            return retVal;
        }
        /// <summary>
        /// Handles family instances only; other elements are ignored. The part or LW part gets one
        /// custom block named after the block name and stored in the temp path. The instance's
        /// element id is then listed under the Symbol node for that file name, and the node is
        /// created and the DWG exported the first time the name appears.
        /// </summary>
        private void CreateAndFillSymbolsDataForPart(LWPart lwPart, Part part, Element element, string blockName, XmlElement nodSymbols)
        {
            if (element is FamilyInstance)
            {
                FamilyInstance famInst = element as FamilyInstance;
                Family fam = famInst.Symbol.Family;

                Block block = new Block();
                // Spaces become underscores in the code but stay in the file name. For example,
                // "Valve A" gives the code "Valve_A" and the file "Valve A.dwg" before
                // ReplaceIllegalChars is applied.
                block.Code = blockName.Replace(" ", "_").ReplaceIllegalChars();

                blockName = (blockName + ".dwg").ReplaceIllegalChars();
                // Three single characters are replaced with ".5", ".25" and ".75" in the file name
                // only, not in the block code.
                blockName = blockName.Replace(((char)171).ToString(),".5").Replace(((char)172).ToString(),".25").Replace(((char)243).ToString(),".75");
                block.DwgName = blockName;
                block.DwgPath = Global.tempPath;
                block.Display3D = true;
                block.IsCustomBlock = true;

                if (lwPart != null)
                {
                    // Any blocks the LW part already had are replaced by a new collection that
                    // holds only this block.
                    lwPart.BlockCollection = new BlockCollection();
                    lwPart.BlockCollection.Add(block);
                }
                else if (part != null)
                {
                    // The part's existing blocks are cleared first, so it ends up with only this
                    // one.
                    part.GetBlocks().Clear();
                    part.AddBlock(block);
                }

                XmlNode nodDrawingObjectsSymbol = null;
                // Each block name is exported to DWG only once. Later instances only add their
                // element id under the existing symbol.
                XmlNode nodSymbol = nodSymbols.SelectSingleNode("Symbol[@name='" + blockName + "']");
                if (nodSymbol == null)
                {
                    XmlElement elSymbol = m_symbolsDocument.CreateElement("Symbol");
                    elSymbol.SetAttribute("name", blockName);
                    nodDrawingObjectsSymbol = m_symbolsDocument.CreateElement("DrawingObjects");
                    elSymbol.AppendChild(nodDrawingObjectsSymbol);
                    nodSymbols.AppendChild(elSymbol);

                    // An export error is only shown when the exporter reports a message. A silent
                    // failure still leaves the symbol node in place.
                    if (!m_dwgExporter.ExportFamilyInstance(m_uiApplication.Application, famInst, Global.tempPath, blockName) && !string.IsNullOrEmpty(m_dwgExporter.ErrorString))
                    {
                        ErrorHandling.ShowDefaultError(m_dwgExporter.ErrorString);
                    }
                }
                else
                {
                    nodDrawingObjectsSymbol = nodSymbol.SelectSingleNode("DrawingObjects");
                }

                if (nodDrawingObjectsSymbol != null)
                {
                    XmlElement drawingObject = m_symbolsDocument.CreateElement("DrawingObject");
                    drawingObject.SetAttribute("elementId", element.Id.IntegerValue.ToString());
                    nodDrawingObjectsSymbol.AppendChild(drawingObject);
                }
            }
        }
        /// <summary>
        /// Creates an empty symbols document: a SymbolsExport root with a version attribute and one
        /// Symbols child, which is returned through nodSymbols. Unlike the main document, it gets
        /// no XML declaration.
        /// </summary>
        private XmlDocument CreateSymbolsDoc(out XmlElement nodSymbols)
        {
            XmlDocument symbolsDoc = new XmlDocument();
            XmlElement symbolsExport = symbolsDoc.CreateElement("SymbolsExport");
            symbolsExport.SetAttribute("version", "1.0.0");
            symbolsDoc.AppendChild(symbolsExport);

            nodSymbols = symbolsDoc.CreateElement("Symbols");
            symbolsExport.AppendChild(nodSymbols);

            return symbolsDoc;
        }
        /// <summary>
        /// Maps each connector origin of the object to its 1-based position in GetConnectors order,
        /// and returns null for a null object. Example: connectors at A and B give A→1 and B→2.
        /// </summary>
        private Dictionary<XYZ, int> GetConnectorPositions(DrawingObject drawingObject)
        {
            Dictionary<XYZ, int> retVal = null;
            if (drawingObject == null)
                return retVal;

            IList<Connector> connectors = drawingObject.GetConnectors();

            retVal = new Dictionary<XYZ, int>();
            for (int i = 0; i < connectors.Count; i++)
            {
                XYZ origin = connectors[i].Origin;
                // Connector ports are numbered from 1 in the order GetConnectors returns them. Two
                // connectors with the same origin make Add throw.
                retVal.Add(origin, i+1);
            }

            return retVal;
        }
        /// <summary>
        /// Stores the LW part as indented JSON in the element's text. The XML writer escapes the
        /// text when the document is saved.
        /// </summary>
        private XmlElement CreateLWPartXML(LWPart lwPart)
        {
            XmlElement lwPartElement = m_xmlDocument.CreateElement("LWPart");

            String val = JsonConvert.SerializeObject(lwPart, Newtonsoft.Json.Formatting.Indented);

            lwPartElement.InnerText = val;
            return lwPartElement;
        }
        /// <summary>
        /// Builds PartXData for the part with its length, the pipe system code with its parent pipe
        /// definition code, the flexible and segment flags and the active document. It then turns
        /// that into XData and returns the XData element made by CreateXDataXML.
        /// </summary>
        private XmlElement CreatePartXML(Part part, double length, string pipesysCode, string pipedefCode, bool isSegment, bool isFlexible)
        {
            XmlElement partElement = m_xmlDocument.CreateElement("Part");
            XMLData partXData = new PartXData(part)
            {
                Length = length,
                PipeSystem = new PipeSystem() { Code = pipesysCode, Parent = new PipeDefinition() { Code = pipedefCode } },
                Flexible = isFlexible,
                Segment = isSegment,
                WorkingDocument = m_uiApplication.ActiveUIDocument.Document
            }.ToXData(true);

            return CreateXDataXML(partXData);
        }
        /// <summary>
        /// Writes one child for each XData group, named by the group's _appID, with one Property
        /// for each variable. WriteItem leaves out variables whose value is null.
        /// </summary>
        private XmlElement CreateXDataXML(XMLData xmlData)
        {
            XmlElement xDataElement = m_xmlDocument.CreateElement("XData");
            foreach (XDataGroup group in xmlData)
            {
                XmlElement groupElement = m_xmlDocument.CreateElement(group._appID);
                foreach (XDataVariabele variable in group)
                {
                    WriteItem(groupElement, variable._key, variable._valueData);
                }
                xDataElement.AppendChild(groupElement);
            }
            return xDataElement;
        }
        /// <summary>
        /// The origin goes through CreatePointXML, which rounds it and widens the model extents;
        /// the three axes go through CreateVectorXML unrounded. Returns null before CreateXML has
        /// created a document, or for a null matrix.
        /// </summary>
        private XmlElement CreateMatrixXML(Matrix matrix)
        {
            if (m_xmlDocument == null || matrix == null)
                return null;

            XmlElement elMatrix = m_xmlDocument.CreateElement("Matrix");
            elMatrix.AppendChild(CreatePointXML(matrix.Origin, "Origin"));
            elMatrix.AppendChild(CreateVectorXML(matrix.XAxis, "XAxis"));
            elMatrix.AppendChild(CreateVectorXML(matrix.YAxis, "YAxis"));
            elMatrix.AppendChild(CreateVectorXML(matrix.ZAxis, "ZAxis"));

            return elMatrix;
        }
        /// <summary>
        /// Writes X, Y and Z with double.ToString, so the values are unrounded and follow the
        /// current culture's number format.
        /// </summary>
        private XmlElement CreateVectorXML(Vector vector, string name)
        {
            if (m_xmlDocument == null || vector == null || string.IsNullOrEmpty(name))
                return null;

            XmlElement xmlVector = m_xmlDocument.CreateElement(name);
            xmlVector.SetAttribute("X", vector.X.ToString());
            xmlVector.SetAttribute("Y", vector.Y.ToString());
            xmlVector.SetAttribute("Z", vector.Z.ToString());

            return xmlVector;
        }
        /// <summary>
        /// Coordinates are rounded to six decimals, so 1.23456789 is written as 1.234568. The
        /// extents below are updated with the unrounded values.
        /// </summary>
        private XmlElement CreatePointXML(Point point, string name)
        {
            if (m_xmlDocument == null || point == null || string.IsNullOrEmpty(name))
                return null;

            XmlElement xmlPoint = m_xmlDocument.CreateElement(name);
            xmlPoint.SetAttribute("X", Math.Round(point.X, 6).ToString());
            xmlPoint.SetAttribute("Y", Math.Round(point.Y, 6).ToString());
            xmlPoint.SetAttribute("Z", Math.Round(point.Z, 6).ToString());

            // Every point written here also widens the model extents, so calling this for a point
            // outside the model would widen them too.
            if (point.X < m_minPoint.X) m_minPoint.X = point.X;
            if (point.Y < m_minPoint.Y) m_minPoint.Y = point.Y;
            if (point.Z < m_minPoint.Z) m_minPoint.Z = point.Z;

            if (point.X > m_maxPoint.X) m_maxPoint.X = point.X;
            if (point.Y > m_maxPoint.Y) m_maxPoint.Y = point.Y;
            if (point.Z > m_maxPoint.Z) m_maxPoint.Z = point.Z;

            return xmlPoint;
        }
        /// <summary>
        /// Converts a Revit XYZ with F2m before rounding to six decimals. Unlike CreatePointXML, it
        /// leaves the model extents untouched.
        /// </summary>
        private XmlElement CreateLocationXML(XYZ point, string name)
        {
            if (m_xmlDocument == null || point == null || string.IsNullOrEmpty(name))
                return null;

            XmlElement xmlPoint = m_xmlDocument.CreateElement(name);
            xmlPoint.SetAttribute("X", Math.Round(point.X.F2m(), 6).ToString());
            xmlPoint.SetAttribute("Y", Math.Round(point.Y.F2m(), 6).ToString());
            xmlPoint.SetAttribute("Z", Math.Round(point.Z.F2m(), 6).ToString());

            return xmlPoint;
        }
        /// <summary>
        /// Builds a Part element directly from the drawing object's catalogue part. Segments get
        /// only a length attribute, and other objects get Manufacturer and ArticleNumber;
        /// connectors are appended when the part has any. Returns null when the object has no part.
        /// </summary>
        private XmlElement CreatePartXML(DrawingObject drawingObject)
        {
            if (m_xmlDocument == null || drawingObject == null)
                return null;

            Part part = drawingObject.GetPart();
            if (part == null)
                return null;

            XmlElement partElement = m_xmlDocument.CreateElement("Part");
            if (drawingObject.IsMepCurve())
            {
                partElement.SetAttribute("length", drawingObject.Length.ToString());
            }
            else
            {
                XmlElement Manufacturer = m_xmlDocument.CreateElement("Manufacturer");
                Manufacturer.SetAttribute("code", part.Manufacturer.Code);
                Manufacturer.InnerText = part.Manufacturer.Description;
                partElement.AppendChild(Manufacturer);

                XmlElement ArticleNumber = m_xmlDocument.CreateElement("ArticleNumber");
                ArticleNumber.InnerText = part.ArticleNr;
                partElement.AppendChild(ArticleNumber);

                if (!part.IsDBPart)
                {
                    XmlElement NodeImplementation = m_xmlDocument.CreateElement("NodeImplementation");
                    NodeImplementation.SetAttribute("code", part.NodeImplementation.Code);
                    NodeImplementation.InnerText = part.NodeImplementation.Description;
                }
            }

            XmlElement connectorsElement = CreateConnectorsXML(part.GetConnectors());
            if (connectorsElement != null)
                partElement.AppendChild(connectorsElement);
            return partElement;
        }
        /// <summary>
        /// Writes an Action for a fitting, typed by its part type code, with one ConnectedElement
        /// for each connection giving position, direction, size and pipe system. Tees ("T") get
        /// their neighbours from GetTeeConnectedElements, which also fills skippedElements. "A"
        /// fittings need a curve connector, whose owner is the through-going element, and all other
        /// types take whatever is connected by connector. Returns null when data is missing or too
        /// few elements are connected.
        /// </summary>
        private XmlElement CreateActionXML(DrawingObject drawingObject, out List<Element> skippedElements)
        {
            skippedElements = new List<Element>();

            if (m_xmlDocument == null || drawingObject == null || drawingObject.ElementId == ElementId.InvalidElementId)
                return null;

            string actionType = drawingObject.PartTypeCode;
            if (string.IsNullOrEmpty(actionType))
                return null;

            Element baseElement = DocumentClasses.GetElement(m_uiApplication.ActiveUIDocument.Document, drawingObject.ElementId);

            if (baseElement == null)
                return null;

            // A reducer ("V") that was already taken into another action as a fitting in between
            // gets no action of its own.
            if (m_skippedElements.Any(item => item.Id.Equals(baseElement.Id)) && actionType == "V")
                return null;

            XmlElement actionElement = m_xmlDocument.CreateElement("Action");
            Dictionary<Connector, Element> connElements = new Dictionary<Connector, Element>();

            MEPCurve connectingElement = null;

            string pipeDefCode = m_pipeTypeController.GetPipeDefForMepSystemType(drawingObject.GetMepSystemType());
            if (actionType.Equals("T"))
            {
                connElements = GetTeeConnectedElements(drawingObject, baseElement, out skippedElements);
            }
            else if (actionType.Equals("A"))
            {
                connElements = RvtInterface.GetConnectedElementsByConnector(baseElement);
                ConnectorSet thisCons = RvtInterface.GetConnectedConnectors(baseElement);
                ElementId fromConId = ElementId.InvalidElementId;
                XYZ connectorPosition = null;
                foreach (Connector conn in thisCons)
                {
                    // The first connector of curve type gives the through-going element and the
                    // position used in the drilling check. Without such a connector there is no
                    // action.
                    if (conn.ConnectorType == ConnectorType.Curve)
                    {
                        fromConId = conn.Owner.Id;
                        connectorPosition = conn.Origin;
                        break;
                    }
                }
                if (fromConId == ElementId.InvalidElementId)
                    return null;

                // check op aanwezigheid van een boren
                // indien een boren aanwezig dan truc uithalen
                Element boren = null;
                // A case-insensitive test on the block name. Only when it passes is the duct at
                // the through-going connector examined.
                if (drawingObject.BlockName.ToLower().Contains("boren"))
                {
                    MEPCurve throughgoingMepCurve = DocumentClasses.GetElement(m_workingDocument, fromConId) as MEPCurve;
                    connectingElement = throughgoingMepCurve;
                    
                    Connector ductConn = RvtInterface.GetClosestConnector(throughgoingMepCurve, connectorPosition, false);
                    if (ductConn != null)
                    {
                        double ductWidth = RvtInterface.GetMepCurveWidth(throughgoingMepCurve);
                        // The reducer only counts when the duct's nearest connector lies closer
                        // than the duct width to this element's connector.
                        if (ductConn.Origin.DistanceTo(connectorPosition) < ductWidth)
                        {
                            // boren is set to whatever is connected here, reducer or not. The tee
                            // rule below only needs it to be non-null.
                            Element reducer = RvtInterface.GetFirstConnectedElement(ductConn);
                            boren = reducer;
                            if (reducer != null)
                            {
                                DrawingObject reducerObj = new DrawingObject(reducer.Id);
                                if (!string.IsNullOrEmpty(reducerObj.PartTypeCode) && reducerObj.PartTypeCode.Equals("V"))
                                {
                                    foreach (Element reducerElement in RvtInterface.GetConnectedElements(reducer))
                                    {
                                        // The reducer's neighbours are added under the one key
                                        // ductConn, so at most one of them is recorded: the first
                                        // one not already among the values.
                                        if (connElements.Values.Where(item => item.Id.Equals(reducerElement.Id)).FirstOrDefault() == null)
                                        {
                                            if (!connElements.ContainsKey(ductConn))
                                                connElements.Add(ductConn, reducerElement);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A drilling fitting that ends up with more than two connections is written as a
                // tee ("T"). The reducer is recorded as skipped, and in that case no
                // throughGoingId is written.
                if (connElements.Count > 2 && boren != null)
                {
                    // dit fictief maken naar een tee
                    actionType = "T";
                    skippedElements.Add(boren);
                }
                else
                {
                    actionElement.SetAttribute("throughGoingId", fromConId.ToString());
                }
            }
            else
            {
                connElements = RvtInterface.GetConnectedElementsByConnector(baseElement);
            }

            if (connElements == null || connElements.Count.Equals(0)) return null;

            actionElement.SetAttribute("id", drawingObject.ElementId.IntegerValue.ToString());
            actionElement.SetAttribute("type", actionType);
            // numconnections counts every map entry, including entries whose element is null,
            // which are not written below.
            actionElement.SetAttribute("numconnections", connElements.Count.ToString());

            XmlElement connectedElementsElement = m_xmlDocument.CreateElement("ConnectedElements");

            // The curve whose pipe system is written is the through-going duct for drillings.
            // Otherwise it is the first curve among the connected elements, and only failing that
            // a curve found from the connector.
            if (connectingElement == null)
                connectingElement = connElements.Values.Where(item => item is MEPCurve).FirstOrDefault() as MEPCurve;

            foreach (KeyValuePair<Connector, Element> kp in connElements)
            {
                Element connElement = kp.Value;
                Connector contCon = kp.Key;
                if (connElement != null)
                {
                    Element el = connElement;

                    if (connectingElement == null)
                    {
                        List<Element> possibleSkippedElements = new List<Element>();
                        // The elements passed on the way are not kept here.
                        connectingElement = RvtInterface.GetConnectedMepCurve(contCon, out possibleSkippedElements, true);
                    }

                    Point connectingPoint = new Point(contCon.Origin.ToArrayM());
                    Vector connectingDir = new Vector(contCon.CoordinateSystem.BasisZ.ToArray());

                    ShapeDimension shape = ShapeDimension.Null;
                    // A round connector writes its diameter as twice the radius after F2m; other
                    // profiles write height and width. The shape value is the numeric
                    // ConnectorProfileType.
                    if (contCon.Shape == ConnectorProfileType.Round)
                    {
                        shape = new ShapeDimension(contCon.Radius.F2m() * 2, 0, 0, (short)contCon.Shape);
                    }
                    else
                    {
                        shape = new ShapeDimension(0, contCon.Height.F2m(), contCon.Width.F2m(), (short)contCon.Shape);
                    }

                    XmlElement connElementXml = m_xmlDocument.CreateElement("ConnectedElement");
                    connElementXml.SetAttribute("elementId", el.Id.ToString());

                    // A connected curve replaces connectingElement, so its pipe system is used for
                    // this entry and for the entries after it.
                    if (connElement is MEPCurve)
                    {
                        connectingElement = connElement as MEPCurve;
                    }

                    if (connectingElement != null)
                    {
                        DrawingObject sysType = new DrawingObject(connectingElement);
                        // The pipesystem child is written only when the curve gives a non-empty
                        // code. pipedefcode is the fitting's own pipe definition.
                        string sPipeSystemCode = sysType.GetPipeSystemCode();

                        if (!string.IsNullOrEmpty(sPipeSystemCode))
                        {
                            XmlElement pipeSys = m_xmlDocument.CreateElement("pipesystem");
                            pipeSys.SetAttribute("code", sPipeSystemCode);
                            pipeSys.SetAttribute("pipedefcode", pipeDefCode);
                            connElementXml.AppendChild(pipeSys);
                        }
                    }

                    if (connectingPoint != null)
                        connElementXml.AppendChild(CreatePointXML(connectingPoint, "position"));
                    if (connectingDir != null)
                        connElementXml.AppendChild(CreateVectorXML(connectingDir, "direction"));
                    if (shape != ShapeDimension.Null)
                    {
                        XmlElement dimension = m_xmlDocument.CreateElement("dimension");
                        dimension.SetAttribute("diameter", shape.Diameter.ToString());
                        dimension.SetAttribute("width", shape.Width.ToString());
                        dimension.SetAttribute("height", shape.Height.ToString());
                        dimension.SetAttribute("shape", shape.ShapeValue.ToString());

                        connElementXml.AppendChild(dimension);
                    }

                    connectedElementsElement.AppendChild(connElementXml);
                }
            }

            // An action needs at least two connected elements, and a tee needs three, or it is
            // thrown away. In that case skippedElements may still have been filled.
            if (connectedElementsElement.ChildNodes == null || connectedElementsElement.ChildNodes.Count < 2 || (actionType.Equals("T") && connectedElementsElement.ChildNodes.Count < 3))
                return null;

            actionElement.AppendChild(connectedElementsElement);
            return actionElement;
        }
        /// <summary>
        /// Splits a tee's first three connectors into a parallel pair and an odd one. It then
        /// follows each connector to its nearest MEP curve and uses GetValidConnectingElement to
        /// keep the first useful fitting on the way. Returns a map from each connector to that
        /// element, which is null when no curve is found, and returns every fitting passed but not
        /// chosen through skippedElements. A null input or fewer than three connectors gives an
        /// empty map.
        /// </summary>
        private Dictionary<Connector, Element> GetTeeConnectedElements(DrawingObject drawingObject, Element baseElement, out List<Element> skippedElements)
        {
            Dictionary<Connector, Element> retVal = new Dictionary<Connector, Element>();
            skippedElements = new List<Element>();

            if (drawingObject == null || baseElement == null)
                return retVal;

            ConnectorSet cs = RvtInterface.GetConnectors(baseElement);
            // Only the first three connectors are read into the fixed arrays. Three are the
            // minimum; any further connectors are ignored.
            if (cs == null || cs.Size < 3) return retVal;

            XYZ[] connectorDirections = new XYZ[3];
            Connector[] connectors = new Connector[3];
            int index = 0;
            foreach (Connector c in cs)
            {
                if (index >= 3) break;
                connectorDirections[index] = c.CoordinateSystem.BasisZ;
                connectors[index] = c;
                index++;
            }

            // the two most parallel connectors are 'through' direction unless all area parallel
            // the unique element is 'through' too

            int connectorUnique = 0;
            int connector1 = 1;
            int connector2 = 2;

            // If no pair of directions is parallel, or all three are, the default split stays in
            // place: index 0 is unique, and 1 and 2 form the through pair.
            if (Util.Util.IsParallelTo(connectorDirections[0], connectorDirections[1]) && !Util.Util.IsParallelTo(connectorDirections[0], connectorDirections[2]))
            {
                connectorUnique = 0;
                connector1 = 1;
                connector2 = 2;
            }
            else if (Util.Util.IsParallelTo(connectorDirections[0], connectorDirections[2]) && !Util.Util.IsParallelTo(connectorDirections[0], connectorDirections[1]))
            {
                connectorUnique = 0;
                connector1 = 2;
                connector2 = 1;
            }
            else if (Util.Util.IsParallelTo(connectorDirections[1], connectorDirections[2]) && !Util.Util.IsParallelTo(connectorDirections[1], connectorDirections[0]))
            {
                connectorUnique = 1;
                connector1 = 2;
                connector2 = 0;
            }

            // In each matched branch, connector2 is the connector parallel to neither of the
            // others, and both distances are measured to it. Example: if connectorUnique lies 0.15
            // from it and connector1 only 0.10, the two swap roles below.
            double distance1 = connectors[connectorUnique].Origin.DistanceTo(connectors[connector2].Origin);
            double distance2 = connectors[connector1].Origin.DistanceTo(connectors[connector2].Origin);

            // The roles are swapped when the unique connector is farther from connector2 than
            // connector1 is. This keeps the connector nearest connector2 in the "connectorUnique"
            // slot.
            if (distance1 > distance2)
            {
                int pp = connectorUnique;
                connectorUnique = connector1;
                connector1 = pp;
            }
            List<Element> fittingsInBetween1 = new List<Element>();
            Element connector1Element = null;
            // The first two searches pass false as the last argument of GetConnectedMepCurve, and
            // the third passes true.
            MEPCurve mepCurve = RvtInterface.GetConnectedMepCurve(connectors[connectorUnique], out fittingsInBetween1, false);
            connector1Element = GetValidConnectingElement(mepCurve, ref fittingsInBetween1);
            skippedElements.AddRange(fittingsInBetween1);

            List<Element> fittingsInBetween2 = new List<Element>();
            Element connector2Element = null;
            MEPCurve mepCurve2 = RvtInterface.GetConnectedMepCurve(connectors[connector1], out fittingsInBetween2, false);
            connector2Element = GetValidConnectingElement(mepCurve2, ref fittingsInBetween2);
            skippedElements.AddRange(fittingsInBetween2);

            List<Element> fittingsInBetween3 = new List<Element>();
            Element connector3Element = null;
            MEPCurve mepCurve3 = RvtInterface.GetConnectedMepCurve(connectors[connector2], out fittingsInBetween3, true);
            connector3Element = GetValidConnectingElement(mepCurve3, ref fittingsInBetween3);
            skippedElements.AddRange(fittingsInBetween3);

            // This swap only reorders the local mepCurve variables. The elements added to retVal
            // below were resolved before it, so the swap does not change them.
            if (Math.Abs(distance2 - distance1) < Util.Util.EqualPointF && mepCurve != null && mepCurve2 != null)
            {
                double dUnique = 0;

                if (mepCurve is Pipe || mepCurve is FlexPipe)
                    dUnique = Convert.ToDouble(RvtInterface.GetParameterValue(mepCurve, RevitBuiltInParameter.RBS_PIPE_DIAMETER_PARAM));
                else if (mepCurve is Duct || mepCurve is FlexDuct)
                    dUnique = Convert.ToDouble(RvtInterface.GetParameterValue(mepCurve, RevitBuiltInParameter.RBS_DUCT_DIAMETER_PARAM));

                double dOther = 0;
                if (mepCurve2 is Pipe || mepCurve2 is FlexPipe)
                    dOther = Convert.ToDouble(RvtInterface.GetParameterValue(mepCurve2, RevitBuiltInParameter.RBS_PIPE_DIAMETER_PARAM));
                else if (mepCurve2 is Duct || mepCurve2 is FlexDuct)
                    dOther = Convert.ToDouble(RvtInterface.GetParameterValue(mepCurve2, RevitBuiltInParameter.RBS_DUCT_DIAMETER_PARAM));

                if (dUnique > dOther)
                {
                    MEPCurve swap = mepCurve;
                    mepCurve = mepCurve2;
                    mepCurve2 = swap;
                }
            }

            // The keys are three distinct connectors, so Add never meets a duplicate key. The
            // values are whatever GetValidConnectingElement chose.
            retVal.Add(connectors[connectorUnique], connector1Element);
            retVal.Add(connectors[connector1], connector2Element);
            retVal.Add(connectors[connector2], connector3Element);

            return retVal;
        }
        /// <summary>
        /// Chooses the element a connection is recorded against. It goes through the fittings in
        /// order and chooses the first one that has catalogue data or whose Revit part type is not
        /// tee, offset or elbow. That fitting is removed from the list together with every fitting
        /// after it, while tees, offsets and elbows before it stay. With no choice, the end element
        /// is returned and the list is unchanged. Example: [elbow, transition, coupling] returns
        /// the transition and leaves [elbow].
        /// </summary>
        private Element GetValidConnectingElement(Element endElement, ref List<Element> fittingsInBetween)
        {
            Element retVal = endElement;
            if (fittingsInBetween == null || fittingsInBetween.Count.Equals(0))
                return retVal;

            bool connectorElementFound = false;
            // The loop walks over a copy so that items can be removed from the list during it.
            // Once a stop element is chosen, every fitting after it is dropped from the list, and
            // the chosen element is removed as well.
            foreach (Element fit in fittingsInBetween.ToList())
            {
                if (connectorElementFound)
                {
                    fittingsInBetween.Remove(fit);
                    continue;
                }

                DrawingObject fitObj = new DrawingObject(fit);
                if (fitObj.HasLWPart() || fitObj.HasPart())
                {
                    retVal = fit;
                    connectorElementFound = true;
                    fittingsInBetween.Remove(fit);
                    continue;
                }
                Autodesk.Revit.DB.PartType partType = RvtInterface.GetRvtPartType(fit as FamilyInstance);
                switch (partType)
                {
                    case Autodesk.Revit.DB.PartType.Tee:
                    case Autodesk.Revit.DB.PartType.Offset:
                        continue;
                }
                if (partType != Autodesk.Revit.DB.PartType.Elbow)
                {
                    retVal = fit;
                    connectorElementFound = true;
                    fittingsInBetween.Remove(fit);
                }
            }

            return retVal;
        }
        /// <summary>
        /// Writes a "_GC" action that lists exactly two connected elements, the base element and
        /// pipeElement. numconnections still reports how many elements are connected to the base
        /// element. Returns null for missing input, or when the connected set cannot be read.
        /// </summary>
        private XmlElement CreateConnectActionXML(Element baseElement, Element pipeElement)
        {
            if (m_xmlDocument == null || baseElement == null || baseElement.Id == ElementId.InvalidElementId || pipeElement == null)
                return null;

            ElementSet connElements = RvtInterface.GetConnectedElements(baseElement);
            if (connElements == null)
                return null;

            XmlElement actionElement = m_xmlDocument.CreateElement("Action");
            actionElement.SetAttribute("id", baseElement.Id.IntegerValue.ToString());
            // "_GC" is the action type for a plain part joined to pipes or parts, as opposed to
            // fitting actions, which are typed by their part type code.
            actionElement.SetAttribute("type", "_GC");
            actionElement.SetAttribute("numconnections", connElements.Size.ToString());

            XmlElement connectedElementsElement = m_xmlDocument.CreateElement("ConnectedElements");

            XmlElement pipe = m_xmlDocument.CreateElement("ConnectedElement");
            pipe.SetAttribute("elementId", baseElement.Id.ToString());
            connectedElementsElement.AppendChild(pipe);

            XmlElement fit = m_xmlDocument.CreateElement("ConnectedElement");
            fit.SetAttribute("elementId", pipeElement.Id.ToString());
            connectedElementsElement.AppendChild(fit);

            actionElement.AppendChild(connectedElementsElement);
            return actionElement;
        }
        /// <summary>
        /// Writes a "_GC" action with one ConnectedElement for each map entry. Unlike the
        /// two-element overload, the base element itself is not listed, and numconnections is the
        /// count of elements connected to the base element, not the number of entries.
        /// </summary>
        private XmlElement CreateConnectActionXML(Element baseElement, Dictionary<Element, string> connectedPipes)
        {
            if (m_xmlDocument == null || baseElement == null || baseElement.Id == ElementId.InvalidElementId || connectedPipes == null || connectedPipes.Count.Equals(0))
                return null;

            ElementSet connElements = RvtInterface.GetConnectedElements(baseElement);
            if (connElements == null)
                return null;

            XmlElement actionElement = m_xmlDocument.CreateElement("Action");
            actionElement.SetAttribute("id", baseElement.Id.IntegerValue.ToString());
            actionElement.SetAttribute("type", "_GC");
            actionElement.SetAttribute("numconnections", connElements.Size.ToString());

            XmlElement connectedElementsElement = m_xmlDocument.CreateElement("ConnectedElements");

            foreach (KeyValuePair<Element, string> kp in connectedPipes)
            {
                Element pipe = kp.Key;
                // Each value has the form "fromPort;toPort", for example "2;1". A value without
                // both parts gets no port attributes.
                string[] connectorPorts = kp.Value.Split(';');

                XmlElement pipeElem = m_xmlDocument.CreateElement("ConnectedElement");
                pipeElem.SetAttribute("elementId", pipe.Id.ToString());
                if (connectorPorts.Length >= 2)
                {
                    pipeElem.SetAttribute("portFrom", connectorPorts[0]);
                    pipeElem.SetAttribute("portTo", connectorPorts[1]);
                }
                connectedElementsElement.AppendChild(pipeElem);
            }

            actionElement.AppendChild(connectedElementsElement);
            return actionElement;
        }
        /// <summary>
        /// Returns null for a missing or empty collection. Otherwise it writes one Connector for
        /// each catalogue connector in collection order, leaving out any that CreateConnectorXML
        /// rejects.
        /// </summary>
        private XmlElement CreateConnectorsXML(ConnectorCollection connectorCollection)
        {
            if (m_xmlDocument == null || connectorCollection == null || connectorCollection.Count == 0)
                return null;

            XmlElement elConnectors = m_xmlDocument.CreateElement("Connectors");
            foreach (CatalogConnector connector in connectorCollection)
            {
                XmlElement elConnector = CreateConnectorXML(connector);
                if (elConnector != null)
                    elConnectors.AppendChild(elConnector);
            }
            return elConnectors;
        }
        /// <summary>
        /// Only the connection method is written, so a connector without one gives an empty
        /// Connector element.
        /// </summary>
        private XmlElement CreateConnectorXML(CatalogConnector connector)
        {
            if (m_xmlDocument == null || connector == null)
                return null;

            XmlElement elConnector = m_xmlDocument.CreateElement("Connector");

            XmlElement movementXml = CreateConnectionMethodXML(connector.ConnectionMethod, "ConnectionMethod");
            if (movementXml != null)
                elConnector.AppendChild(movementXml);

            return elConnector;
        }
        /// <summary>
        /// Each level holds its ContraMethod child first and then a Properties element with six
        /// properties. WriteProperty leaves out property values that are null.
        /// </summary>
        private XmlElement CreateConnectionMethodXML(ConnectionMethod connectionMethod, string caption)
        {
            if (m_xmlDocument == null || connectionMethod == null)
                return null;

            XmlElement elMethods = m_xmlDocument.CreateElement(caption);
            if (connectionMethod.ContraMethod != null)
            {
                // A contra method is written as a nested element, one level for each ContraMethod
                // link in the chain.
                XmlElement xmlContraMethod = CreateConnectionMethodXML(connectionMethod.ContraMethod, "ContraMethod");
                if (xmlContraMethod != null)
                    elMethods.AppendChild(xmlContraMethod);
            }

            XmlElement movement = m_xmlDocument.CreateElement("Properties");

            WriteProperty(movement, "Code", connectionMethod.Code);
            WriteProperty(movement, "Description", connectionMethod.Description);
            WriteProperty(movement, "CutOut", connectionMethod.CutOut);
            WriteProperty(movement, "Drilled", connectionMethod.Drilled);
            WriteProperty(movement, "Supporting", connectionMethod.Supporting);
            WriteProperty(movement, "Dummy", connectionMethod.Dummy);

            elMethods.AppendChild(movement);

            return elMethods;
        }
        private XmlElement CreateDimensionXML(ShapeDimension dimension)
        {
            if (m_xmlDocument == null || dimension.IsNull())
                return null;

            return m_xmlDocument.CreateElement("Dimension");
        }
        /// <summary>
        /// Writes the value as a Property with name, type and text, and writes nothing for a null
        /// value. Example: a double[] holding 1.5 and 2 gives type "Double[]" with children "0" and
        /// "1", each of type "Double", with the texts "1.5" and "2"; the array element itself gets
        /// no text.
        /// </summary>
        private void WriteItem(XmlElement parentElement, string name, object value)
        {
            if (value == null)
                return;

            XmlElement dataElement = m_xmlDocument.CreateElement("Property");
            dataElement.SetAttribute("name", name);
            // The type name is written without the "System." prefix, for example "Double" or
            // "Boolean[]". Arrays write one nested Property per item, named by its index.
            dataElement.SetAttribute("type", TypeString(value.GetType()));

            string str = value.ToString();

            if (value is Array)
            {
                Array arr = value as Array;
                for (int i = 0; i < arr.GetLength(0); i++)
                {
                    object arrayItem = arr.GetValue(i);
                    WriteItem(dataElement, i.ToString(), arrayItem);
                }
            }
            else if (value is bool)
            {
                // Booleans are written as "1" or "0" rather than as True/False.
                str = ((bool)value) ? "1" : "0";
                dataElement.InnerText = str;
            }
            else
            {
                dataElement.InnerText = str;
            }

            parentElement.AppendChild(dataElement);
        }
        /// <summary>
        /// Removes every "System." occurrence, not only the leading one. For example,
        /// "System.Collections.Generic.List`1[System.Int32]" becomes
        /// "Collections.Generic.List`1[Int32]".
        /// </summary>
        private string TypeString(Type type)
        {
            return type.ToString().Replace("System.", "");
        }
        /// <summary>
        /// Simpler than WriteItem: the full type name is kept, booleans are written by ToString as
        /// True or False, and arrays are not expanded.
        /// </summary>
        private void WriteProperty(XmlElement parentElement, string name, object value)
        {
            if (value == null)
                return;

            XmlElement dataElement = m_xmlDocument.CreateElement("Property");
            dataElement.SetAttribute("name", name);
            dataElement.SetAttribute("type", value.GetType().ToString());

            dataElement.InnerText = value.ToString();

            parentElement.AppendChild(dataElement);
        }
        /// <summary>
        /// Replaces angle brackets with entity text, so "a&lt;b" becomes "a&amp;lt;b". Ampersands
        /// and quotes are left as they are.
        /// </summary>
        private string SaveParseXML(string value)
        {
            return value.Replace("<", "&lt;").Replace(">", "&gt;");
        }
        /// <summary>
        /// A PipeSystems entry holds only the code and an empty description. An empty code gives
        /// null, and nothing is appended for it.
        /// </summary>
        private XmlElement CreatePipeSystemCodeXML(string pipeSystemCode)
        {
            if (m_xmlDocument == null || string.IsNullOrEmpty(pipeSystemCode))
                return null;

            XmlElement elSystem = m_xmlDocument.CreateElement("PipeSystem");
            elSystem.SetAttribute("code", pipeSystemCode);
            elSystem.SetAttribute("descr", "");

            return elSystem;
        }
        /// <summary>
        /// Writes the pipe system with its description and, nested inside it, its pipe definition,
        /// which in turn nests its discipline and Nlsfb classification. Each level is left out when
        /// it is null or has no code.
        /// </summary>
        private XmlElement CreatePipeSystemXML(PipeSystem pipeSystem)
        {
            if (m_xmlDocument == null || pipeSystem == null || string.IsNullOrEmpty(pipeSystem.Code))
                return null;

            XmlElement elSystem = m_xmlDocument.CreateElement("PipeSystem");
            elSystem.SetAttribute("code", pipeSystem.Code);
            elSystem.SetAttribute("descr", pipeSystem.Description);

            XmlElement elPipeDef = CreatePipeDefXML(pipeSystem.Parent);
            if (elPipeDef != null)
                elSystem.AppendChild(elPipeDef);

            return elSystem;
        }
        private XmlElement CreatePipeDefXML(PipeDefinition pipeDef)
        {
            if (m_xmlDocument == null || pipeDef == null || string.IsNullOrEmpty(pipeDef.Code))
                return null;

            XmlElement elDef = m_xmlDocument.CreateElement("PipeDefinition");
            elDef.SetAttribute("code", pipeDef.Code);
            elDef.SetAttribute("descr", pipeDef.Description);

            XmlElement elDisc = CreateDisciplineXML(pipeDef.Parent);
            if (elDisc != null)
                elDef.AppendChild(elDisc);

            XmlElement elNlSfB = CreateNlSfBXML(pipeDef.NlSFB);
            if (elNlSfB != null)
                elDef.AppendChild(elNlSfB);

            return elDef;
        }
        private XmlElement CreateDisciplineXML(Discipline discipline)
        {
            if (m_xmlDocument == null || discipline == null || string.IsNullOrEmpty(discipline.Code))
                return null;

            XmlElement elDisc = m_xmlDocument.CreateElement("Discipline");
            elDisc.SetAttribute("code", discipline.Code);
            elDisc.SetAttribute("descr", discipline.Description);

            return elDisc;
        }
        /// <summary>
        /// The Nlsfb element carries both the code and the NlSfbCode value, as separate attributes.
        /// </summary>
        private XmlElement CreateNlSfBXML(NlSfb nlSfb)
        {
            if (m_xmlDocument == null || nlSfb == null || string.IsNullOrEmpty(nlSfb.Code))
                return null;

            XmlElement elNlSfB = m_xmlDocument.CreateElement("Nlsfb");
            elNlSfB.SetAttribute("code", nlSfb.Code);
            elNlSfB.SetAttribute("nlsfb", nlSfb.NlSfbCode);

            return elNlSfB;
        }
    }
}
