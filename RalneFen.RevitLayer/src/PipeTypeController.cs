/*
 * Maps Revit MEP types in a document to catalogue codes and back, and picks pipe, duct, flex duct
 * and cable tray types for a catalogue shape. One instance is cached statically and is rebuilt
 * whenever GetInstance is handed a different document. Five maps fill lazily on first use. Pipe
 * systems and pipe definitions come from the catalogue provider, while MEP system types, pipe
 * types and materials are read from XML files in the Content folder under Global.ConfigPath. The
 * Update...InFile methods write one mapping into such a file, save it, then patch the matching
 * in-memory map so later lookups see the change without reloading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using RalneFen.Revit20xx;
using RalneFen.Definitions;
using System.Xml;
using System.IO;
using RalneFen.General;

namespace RalneFen.RevitLayer
{
    public class PipeTypeController
    {
        #region member variables
        /// <summary>
        /// Single instance shared by every caller of GetInstance; it is replaced, not updated, when
        /// the document changes, so all its cached maps go with it.
        /// </summary>
        private static PipeTypeController s_pipeTypeController;
        /// <summary>
        /// Every collector and every DBClasses or RvtInterface call in this class runs against this
        /// document.
        /// </summary>
        private Document m_workingDocument;
        /// <summary>
        /// Catalogue pipe-system code to pipe type name, keyed exactly as the catalogue gives the
        /// code, so lookups are case-sensitive.
        /// </summary>
        private Dictionary<string, string> m_pipeSystemDictionary;
        /// <summary>
        /// Pipe definition code to a pair whose Key is read as the MEP system type name; the int
        /// part is not read anywhere in this class.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, int>> m_pipeDefDictionary;
        /// <summary>
        /// Lowercased MEP system type name to pipe definition code, from MepSystemTypes.xml.
        /// </summary>
        private Dictionary<string, string> m_mepSystemTypeDictionary;
        /// <summary>
        /// Revit material name, with its case kept as written, to pipe material code, from
        /// RevitMaterials.xml.
        /// </summary>
        private Dictionary<string, string> m_materialDictionary;
        /// <summary>
        /// Lowercased pipe or duct type name to pipe system code, from both sections of
        /// Pipetypes.xml.
        /// </summary>
        private Dictionary<string, string> m_pipeTypeDictionary;
        /// <summary>
        /// Passed to the catalogue when the pipe definition map is filled; a change only takes
        /// effect once that map is reset to null and refilled.
        /// </summary>
        private string m_standardizationCode = "DRS";
        #endregion

        #region properties
        public string StandardizationCode
        {
            get { return m_standardizationCode; }
            set { m_standardizationCode = value; }
        }
        /// <summary>
        /// Takes the document of the active UI document on the global Revit object, so an open
        /// document is required.
        /// </summary>
        public static PipeTypeController GetInstance()
        {
            UIDocument uidoc = RevitLayerGlobal.RevObj.UIDocument;
            Document doc = uidoc.Document;
            return GetInstance(doc);
        }
        /// <summary>
        /// The cached instance survives only while DocumentClasses.IsEqual says its document
        /// matches; switching documents discards every map loaded so far, and they reload on their
        /// next read.
        /// </summary>
        public static PipeTypeController GetInstance(Document doc)
        {
            if (s_pipeTypeController == null)
            {
                s_pipeTypeController = new PipeTypeController(doc);
            }
            else
            {
                if (!(DocumentClasses.IsEqual(s_pipeTypeController.WorkingDocument, doc)))
                {
                    s_pipeTypeController = new PipeTypeController(doc);
                }
            }
            return s_pipeTypeController;
        }
        public Document WorkingDocument
        {
            get { return m_workingDocument; }
            set { m_workingDocument = value; }
        }
        /// <summary>
        /// Lazy getter: the map is built on first read, and assigning null through the setter makes
        /// the next read reload it from the catalogue.
        /// </summary>
        public Dictionary<string, string> PipeSystemDictionary
        {
            get
            {
                if (m_pipeSystemDictionary == null)
                {
                    FillPipeSystemDictionary();
                }
                return m_pipeSystemDictionary;
            }
            set { m_pipeSystemDictionary = value; }
        }
        /// <summary>
        /// Same lazy pattern; if the catalogue returns null the field stays null and each read
        /// retries the fill.
        /// </summary>
        public Dictionary<string, KeyValuePair<string, int>> PipeDefDictionary
        {
            get
            {
                if (m_pipeDefDictionary == null)
                {
                    FillPipeDefDictionary();
                }
                return m_pipeDefDictionary;
            }
            set { m_pipeDefDictionary = value; }
        }

        /// <summary>
        /// Lazy getter; the fill always leaves a non-null map, even an empty one when the file is
        /// missing, so it is not retried.
        /// </summary>
        public Dictionary<string, string> MepSystemTypeDictionary
        {
            get
            {
                if (m_mepSystemTypeDictionary == null)
                {
                    FillMepSystemTypeDictionary();
                }
                return m_mepSystemTypeDictionary;
            }
            set { m_mepSystemTypeDictionary = value; }
       }
        public Dictionary<string, string> MaterialDictionary
        {
            get
            {
                if (m_materialDictionary == null)
                {
                    FillMaterialDictionary();
                }
                return m_materialDictionary;
            }
            set { m_materialDictionary = value; }
        }
        public Dictionary<string, string> PipeTypeDictionary
        {
            get
            {
                if (m_pipeTypeDictionary == null)
                {
                    FillPipeTypeDictionary();
                }
                return m_pipeTypeDictionary;
            }
            set { m_pipeTypeDictionary = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Only stores the document; no map is loaded until first needed.
        /// </summary>
        internal PipeTypeController(Document document)
        {
            m_workingDocument = document;
        }
        /// <summary>
        /// Binds to the active document through the global Revit object, as the parameterless
        /// GetInstance does.
        /// </summary>
        internal PipeTypeController()
        {
            UIDocument uidoc = RevitLayerGlobal.RevObj.UIDocument;
            Document doc = uidoc.Document;
            m_workingDocument = doc;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Picks a pipe type by its type comments: shape value 1 looks for "recht" and 0 for
        /// "rond", as a lowercase substring, and the first hit in collector order wins. Any other
        /// shape value never matches, so the first pipe type is returned, or null when the document
        /// has none. Example: shape 0 and a comment "Ronde buis" lowercases to "ronde buis", which
        /// contains "rond", so that type is chosen.
        /// </summary>
        public PipeType GetPipeType(Obsatia.Technics.Catalog.Shape shape)
        {
            FilteredElementCollector collector = new FilteredElementCollector(WorkingDocument);
            collector.OfClass(typeof(PipeType));
            // Fallback result when no comment matches; the loop below only overwrites it on a hit.
            PipeType matchingPipeType = collector.FirstElement() as PipeType;
            foreach (PipeType pipeType in collector)
            {
                Parameter prm = baseLess.GetParameter(pipeType, RevitBuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
                if (prm != null)
                {
                    string sParameterValue = prm.AsString();
                    if (!string.IsNullOrEmpty(sParameterValue))
                    {
                        if (shape.Value.Equals(1))
                        {
                            if (sParameterValue.ToLower().Contains("recht"))
                            {
                                matchingPipeType = pipeType;
                                break;
                            }
                        }
                        else if (shape.Value.Equals(0))
                        {
                            if (sParameterValue.ToLower().Contains("rond"))
                            {
                                matchingPipeType = pipeType;
                                break;
                            }
                        }
                    }
                }
            }
            return matchingPipeType;
        }
        /// <summary>
        /// Chooses a duct type in three stages: the type named by the pipe-system map, then a
        /// second type under that name from RvtInterface, then a scan of all duct types by comment
        /// as in GetPipeType. Each named candidate is kept only if RvtInterface reports the same
        /// shape value as the one requested.
        /// </summary>
        public DuctType GetDuctType(string pipeSystemCode, Obsatia.Technics.Catalog.Shape shape)
        {
            DuctType matchingPipeType = null;
            // Resolves the pipe-system code to a type name through the catalogue map; the result
            // is empty when the code is empty or unknown.
            string pipe = GetPipeTypeNameForPipeSystem(pipeSystemCode, shape);
            if (!string.IsNullOrEmpty(pipe))
            {
                matchingPipeType =  RvtInterface.GetFirstDuctTypeNamed(WorkingDocument, pipe);
            }
            // Collects ids of named candidates that failed the shape check so the comment scan
            // below skips them.
            IList<ElementId> doneBefore = new List<ElementId>();
            if (matchingPipeType != null)
            {
                // Shape is compared by value: a candidate whose RvtInterface shape value differs
                // from shape.Value is dropped and remembered.
                if (RvtInterface.GetShapeValueForMepSystemType(m_workingDocument, matchingPipeType) != shape.Value)
                {
                    doneBefore.Add(matchingPipeType.Id);
                    matchingPipeType = null;
                }
            }
            if (matchingPipeType == null)
            {
                matchingPipeType = RvtInterface.GetSecondDuctTypeNamed(WorkingDocument, pipe);
                if (matchingPipeType != null)
                {
                    if (RvtInterface.GetShapeValueForMepSystemType(m_workingDocument, matchingPipeType) != shape.Value)
                    {
                        doneBefore.Add(matchingPipeType.Id);
                        matchingPipeType = null;
                    }
                }
                if (matchingPipeType == null)
                {
                    // Last stage: the default is the first DuctType in the document, and a later
                    // comment hit on a type not rejected above replaces it.
                    FilteredElementCollector collector = new FilteredElementCollector(WorkingDocument);
                    collector.OfClass(typeof(DuctType));
                    matchingPipeType = collector.FirstElement() as DuctType;
                    foreach (DuctType pipeType in collector)
                    {
                        if (!(doneBefore.Contains(pipeType.Id)))
                        {
                            Parameter prm = baseLess.GetParameter(pipeType, RevitBuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
                            if (prm != null)
                            {
                                string sParameterValue = prm.AsString();
                                if (!string.IsNullOrEmpty(sParameterValue))
                                {
                                    if (shape.Value.Equals(1))
                                    {
                                        if (sParameterValue.ToLower().Contains("recht"))
                                        {
                                            matchingPipeType = pipeType;
                                            break;
                                        }
                                    }
                                    else if (shape.Value.Equals(0))
                                    {
                                        if (sParameterValue.ToLower().Contains("rond"))
                                        {
                                            matchingPipeType = pipeType;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return matchingPipeType;
        }
        /// <summary>
        /// Works like GetPipeType but matches "recht" or "rond" against the lowercased type name
        /// instead of the type comments; with no hit, the first flex duct type is returned.
        /// </summary>
        public FlexDuctType GetFlexDuctType(Obsatia.Technics.Catalog.Shape shape)
        {
            FilteredElementCollector collector = new FilteredElementCollector(WorkingDocument);
            collector.OfClass(typeof(FlexDuctType));
            FlexDuctType matchingPipeType = collector.FirstElement() as FlexDuctType;
            foreach (FlexDuctType pipeType in collector)
            {
                string name = pipeType.Name.ToLower();
                if (shape.Value.Equals(1))
                {
                    if (name.Contains("recht"))
                    {
                        matchingPipeType = pipeType;
                        break;
                    }
                }
                else if (shape.Value.Equals(0))
                {
                    if (name.Contains("rond"))
                    {
                        matchingPipeType = pipeType;
                        break;
                    }
                }
            }
            return matchingPipeType;
        }
        /// <summary>
        /// Scans cable tray types by type comment. Shape value 3 takes the first type that has any
        /// non-empty comment, whatever it says, while 1 and 0 look for "recht" and "rond" as
        /// elsewhere. Types without a comment are never chosen except as the first-element
        /// fallback.
        /// </summary>
        public CableTrayType GetCableTrayType(Obsatia.Technics.Catalog.Shape shape)
        {
            FilteredElementCollector collector = new FilteredElementCollector(WorkingDocument);
            collector.OfClass(typeof(CableTrayType));
            CableTrayType matchingPipeType = collector.FirstElement() as CableTrayType;
            foreach (CableTrayType pipeType in collector)
            {
                Parameter prm = baseLess.GetParameter(pipeType, RevitBuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
                if (prm != null)
                {
                    string sParameterValue = prm.AsString();
                    if (!string.IsNullOrEmpty(sParameterValue))
                    {
                        // For shape 3 the comment text is not inspected, only its presence.
                        if (shape.Value.Equals(3))
                        {
                            matchingPipeType = pipeType;
                            break;
                        }
                        else
                        {
                            if (shape.Value.Equals(1))
                            {
                                if (sParameterValue.ToLower().Contains("recht"))
                                {
                                    matchingPipeType = pipeType;
                                    break;
                                }
                            }
                            else if (shape.Value.Equals(0))
                            {
                                if (sParameterValue.ToLower().Contains("rond"))
                                {
                                    matchingPipeType = pipeType;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return matchingPipeType;
        }
        /// <summary>
        /// Three passes, later ones able to override earlier ones. An exact case-insensitive name
        /// match returns at once. Otherwise the type is the last one whose name contains, or is
        /// contained in, the given name. Finally, a shape match in the type comments replaces that
        /// result. Example: name "PVC", types "PVC 110" and "Staal", and "Staal" commented "rond"
        /// with shape 0: pass two picks "PVC 110", then pass three replaces it with "Staal".
        /// </summary>
        public PipeType GetPipeType(string name, Obsatia.Technics.Catalog.Shape shape)
        {
            PipeType matchingPipeType = null;
            FilteredElementCollector collector = new FilteredElementCollector(WorkingDocument);
            collector.OfClass(typeof(PipeType));
            if (!string.IsNullOrEmpty(name))
            {
                // The query filters on a case-insensitive name match, and the first PipeType it
                // yields is returned.
                IEnumerable<Element> enumerator = (from e in collector where e.Name.ToLower().Equals(name.ToLower()) select e);
                if (enumerator != null)
                {
                    foreach (Element element in enumerator)
                    {
                        matchingPipeType = element as PipeType;
                        if (matchingPipeType != null)
                        {
                            if (matchingPipeType.Name.ToLower().Equals(name.ToLower()))
                            {
                                return matchingPipeType;
                            }
                        }
                    }
                }
            }
            // Restarts from the first pipe type; the substring loop has no break, so the last
            // matching type in collector order is kept.
            matchingPipeType = collector.FirstElement() as PipeType;
            foreach (PipeType pipeType in collector)
            {
                string sTypeName = pipeType.Name;
                if (sTypeName.ToLower().Contains(name.ToLower()))
                {
                    matchingPipeType = pipeType;
                }
                else if (name.ToLower().Contains(sTypeName.ToLower()))
                {
                    matchingPipeType = pipeType;
                }
            }
            // This comment scan breaks on its first hit, and that hit replaces any partial name
            // match found above.
            foreach (PipeType pipeType in collector)
            {
                Parameter prm = baseLess.GetParameter(pipeType, RevitBuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
                if (prm != null)
                {
                    string sParameterValue = prm.AsString();
                    if (!string.IsNullOrEmpty(sParameterValue))
                    {
                        if (shape.Value.Equals(1))
                        {
                            if (sParameterValue.ToLower().Contains("recht"))
                            {
                                matchingPipeType = pipeType;
                                break;
                            }
                        }
                        else if (shape.Value.Equals(0))
                        {
                            if (sParameterValue.ToLower().Contains("rond"))
                            {
                                matchingPipeType = pipeType;
                                break;
                            }
                        }
                    }
                }
            }
            return matchingPipeType;
        }
        /// <summary>
        /// Turns the name-sorted MEP curve types into catalogue name/value pairs of element id text
        /// and type name; the collection is empty when there are none.
        /// </summary>
        public Obsatia.Technics.Catalog.NameValueCollection GetPipeTypeNVC()
        {
            Obsatia.Technics.Catalog.NameValueCollection nvc = new Obsatia.Technics.Catalog.NameValueCollection();
            SortedList sortedList = this.GetMepCurveTypes();
            if (sortedList == null || sortedList.Count.Equals(0))
            {
                return nvc;
            }
            foreach (DictionaryEntry entry in sortedList)
            {
                if (entry.Value is MEPCurveType)
                {
                    MEPCurveType mepCurveType = entry.Value as MEPCurveType;
                    if (mepCurveType != null)
                    {
                        Obsatia.Technics.Catalog.NameValue nv = new Obsatia.Technics.Catalog.NameValue(mepCurveType.Id.ToString(), mepCurveType.Name);
                        nvc.Add(nv);
                    }
                }
            }
            return nvc;
        }
        /// <summary>
        /// Keyed by type name, so entries come out ordered by name; when two types share a name,
        /// only the first one collected is kept.
        /// </summary>
        public SortedList GetMepCurveTypes()
        {
            SortedList sortedList = new SortedList();
            FilteredElementCollector collector = new FilteredElementCollector(WorkingDocument);
            collector.OfClass(typeof(MEPCurveType));
            foreach (Element element in collector)
            {
                MEPCurveType mepCurveType = element as MEPCurveType;
                if (mepCurveType != null)
                {
                    if (!(sortedList.ContainsKey(mepCurveType.Name)))
                    {
                        sortedList.Add(mepCurveType.Name, mepCurveType);
                    }
                }
            }
            return sortedList;
        }
        /// <summary>
        /// With no pipe type name mapped for the code, falls back to the shape-only GetPipeType.
        /// With a mapped name, returns a type only when its name equals that name ignoring case,
        /// which holds when GetPipeType's exact pass hit. Any other outcome throws
        /// NotImplementedException, so callers must expect the exception when the mapped type is
        /// absent from the document.
        /// </summary>
        public PipeType GetOrCreatePipeType(string pipeSystemCode, Obsatia.Technics.Catalog.Shape shape)
        {
            string sPipeTypeName = GetPipeTypeNameForPipeSystem(pipeSystemCode, shape);
            if (string.IsNullOrEmpty(sPipeTypeName))
            {
                return GetPipeType(shape);
            }
            PipeType pipeType = GetPipeType(sPipeTypeName, shape);
            if (pipeType != null)
            {
                if (pipeType.Name.ToLower().Equals(sPipeTypeName.ToLower()))
                {
                    return pipeType;
                }
            }
            throw new NotImplementedException("Creation of new PipeTypes not implemented yet");
        }
        /// <summary>
        /// Resolves the material id through DBClasses and returns null when no valid id comes back.
        /// </summary>
        public Element GetPipeMaterialType(string name)
        {
            Element materialType = null;
            DBClasses dbCat = new DBClasses(WorkingDocument);
            ElementId materialId = dbCat.GetPipeMaterialId(name);
            if (materialId == null || materialId == ElementId.InvalidElementId)
            {
                return materialType;
            }
            materialType = DocumentClasses.GetElement(WorkingDocument, materialId);
            return materialType;
        }
        /// <summary>
        /// Exact, case-sensitive name match; when the name is empty or unmatched, the first
        /// schedule type in the document is returned, or null if there is none.
        /// </summary>
        public PipeScheduleType GetPipeScheduleType(string name)
        {
            PipeScheduleType scheduleType = null;
            FilteredElementCollector collector = new FilteredElementCollector(WorkingDocument);
            collector.OfClass(typeof(PipeScheduleType));
            scheduleType = collector.FirstElement() as PipeScheduleType;
            if (!string.IsNullOrEmpty(name))
            {
                //Look for matching name
                IEnumerable<Element> enumerator = (from e in collector where e.Name.Equals(name) select e);
                if (enumerator != null)
                {
                    foreach (Element element in enumerator)
                    {
                        scheduleType = element as PipeScheduleType;
                        if (scheduleType != null)
                        {
                            if (scheduleType.Name.Equals(name))
                            {
                                return scheduleType;
                            }
                        }
                    }
                }
            }
            return scheduleType;
        }
        /// <summary>
        /// Returns the mapped pipe type name or empty; the shape argument plays no part in the
        /// lookup, and the code key is matched case-sensitively.
        /// </summary>
        public string GetPipeTypeNameForPipeSystem(string pipeSystemCode, Obsatia.Technics.Catalog.Shape shape)
        {
            string pipeTypeName = string.Empty;
            if (string.IsNullOrEmpty(pipeSystemCode))
            {
                return pipeTypeName;
            }
            if (m_pipeSystemDictionary == null)
            {
                FillPipeSystemDictionary();
            }
            if (m_pipeSystemDictionary.ContainsKey(pipeSystemCode))
            {
                pipeTypeName = m_pipeSystemDictionary[pipeSystemCode];
            }
            else
            {
                pipeTypeName = string.Empty;
            }
            return pipeTypeName;
        }
        /// <summary>
        /// Loads the pipe-system map from the catalogue provider with argument "0". Dictionary.Add
        /// throws ArgumentException if the collection repeats a name. A null collection leaves the
        /// map empty, but not null.
        /// </summary>
        private void FillPipeSystemDictionary()
        {
            m_pipeSystemDictionary = new Dictionary<string, string>();
            Obsatia.Technics.Catalog.NameValueCollection nvc = CloudServices.CatalogProvider.GetPipeSystemsNV("0");
            if (nvc != null)
            {
                foreach (Obsatia.Technics.Catalog.NameValue nv in nvc)
                {
                    m_pipeSystemDictionary.Add(nv.Name, nv.StringValue);
                }
            }
        }
        /// <summary>
        /// Needs Pipesystems.xml to exist with a RalneFen/Pipesystems element; otherwise it returns
        /// false and creates nothing. The Pipesystem entry is found by exact code or appended,
        /// carrying the description only when one is given. Its first PipeType child's text is set
        /// or created, the file is saved, and the in-memory map is updated.
        /// </summary>
        public bool UpdatePipeSystemInFile(string pipeSystemCode, string pipeSystemDescription, string newPipeTypeName)
        {
            bool success = false;
            if (string.IsNullOrEmpty(pipeSystemCode) || string.IsNullOrEmpty(newPipeTypeName))
            {
                return success;
            }
            string fileName = string.Empty;
            XmlDocument doc = GetXMLDocument("Pipesystems.xml", out fileName);
            if (doc == null)
            {
                return success;
            }
            XmlNode tlNode = doc.SelectSingleNode(@"//RalneFen/Pipesystems");
            if (tlNode == null)
            {
                return success;
            }
            // ToXPathLiteral quotes the code so that quote characters in it cannot break the XPath
            // expression.
            XmlNode psNode = tlNode.SelectSingleNode("Pipesystem[@code=" + ToXPathLiteral(pipeSystemCode) + "]");
            if (psNode == null)
            {
                XmlElement psElem = doc.CreateElement("Pipesystem");
                psElem.SetAttribute("code", pipeSystemCode);
                if (!String.IsNullOrEmpty(pipeSystemDescription))
                {
                    psElem.SetAttribute("description", pipeSystemDescription);
                }
                psNode = tlNode.AppendChild(psElem);
            }
            XmlNode ptNode = psNode.SelectSingleNode("PipeType");
            if (ptNode == null)
            {
                XmlElement ptElem = doc.CreateElement("PipeType");
                ptElem.InnerText = newPipeTypeName;
                psNode.AppendChild(ptElem);
            }
            else
            {
                ptNode.InnerText = newPipeTypeName;
            }
            // CheckOrCreatePath is called on the target path before the document is saved.
            IOHelper.CheckOrCreatePath(new FileInfo(fileName));
            doc.Save(fileName);
            //Update the dictionary
            if (PipeSystemDictionary.ContainsKey(pipeSystemCode))
            {
                // Reading through the property loads the catalogue map first if needed, so this
                // value overrides one entry instead of leaving a one-entry map.
                PipeSystemDictionary[pipeSystemCode] = newPipeTypeName;
            }
            else
            {
                PipeSystemDictionary.Add(pipeSystemCode, newPipeTypeName);
            }
            success = true;
            return success;
        }
        public string GetPipeSystemCodeForPipeType(string pipeTypeName)
        {
            // Unlike most lookups here, a miss returns null rather than an empty string.
            string pipeSystemCode = null;
            if (string.IsNullOrEmpty(pipeTypeName))
            {
                return pipeSystemCode;
            }
            pipeTypeName = pipeTypeName.ToLower();
            if (m_pipeSystemDictionary == null)
            {
                FillPipeSystemDictionary();
            }

            // The search value is lowercased, and the catalogue values are lowercased when
            // compared, so the match ignores case. When several codes map to the
            // same type name, the first in enumeration order wins.
            if (m_pipeSystemDictionary.Values.Any(v => v != null && v.ToLower() == pipeTypeName))
            {
                var x = from i in m_pipeSystemDictionary where i.Value != null && i.Value.ToLower() == pipeTypeName select i;
                foreach (var i in x)
                {
                    pipeSystemCode = i.Key;
                    break;
                }
            }
            return pipeSystemCode;
        }
        public string GetMepSystemTypeNameForPipeDef(string pipeDefCode)
        {
            string mepSystemTypeName = string.Empty;
            if (string.IsNullOrEmpty(pipeDefCode))
            {
                return mepSystemTypeName;
            }
            // The pipe definition map is filled on first use and then read.
            if (m_pipeDefDictionary == null)
            {
                FillPipeDefDictionary();
            }
            // The lookup uses the pipe definition map, so the result is the name held under
            // this code, or empty.
            if (m_pipeDefDictionary != null && m_pipeDefDictionary.ContainsKey(pipeDefCode))
            {
                // Only the Key of the stored pair is returned, the name part of the catalogue
                // entry.
                mepSystemTypeName = m_pipeDefDictionary[pipeDefCode].Key;
            }
            else
            {
                mepSystemTypeName = string.Empty;
            }
            return mepSystemTypeName;
        }
        /// <summary>
        /// The map becomes whatever the provider returns for the current standardization code; a
        /// null return leaves it null, which GetMepSystemTypeNameForPipeDef treats as empty.
        /// </summary>
        private void FillPipeDefDictionary()
        {
            m_pipeDefDictionary = new Dictionary<string, KeyValuePair<string, int>>();
            m_pipeDefDictionary = CloudServices.CatalogProvider.GetPipeDefinitionsDict(m_standardizationCode);
        }
        /// <summary>
        /// Looks up by the type's lowercased name and returns null when the type is null or has no
        /// entry.
        /// </summary>
        public string GetPipeDefForMepSystemType(MEPSystemType mepSystemType)
        {
            string pipeDef = null;
            if (mepSystemType == null)
            {
                return pipeDef;
            }
            if (m_mepSystemTypeDictionary == null)
            {
                FillMepSystemTypeDictionary();
            }
            if (m_mepSystemTypeDictionary.ContainsKey(mepSystemType.Name.ToLower()))
            {
                pipeDef = m_mepSystemTypeDictionary[mepSystemType.Name.ToLower()];
            }
            return pipeDef;
        }
        /// <summary>
        /// Reads MepSystemTypes.xml into a lowercased-name to definition-code map. Only the first
        /// PipeDefinition child of each entry counts, entries with an empty code are skipped, and a
        /// repeated name keeps its first occurrence. A missing file or root leaves an empty map.
        /// </summary>
        private void FillMepSystemTypeDictionary()
        {
            m_mepSystemTypeDictionary = new Dictionary<string, string>();
            string fileName = string.Empty;
            XmlDocument doc = GetXMLDocument("MepSystemTypes.xml", out fileName);
            if (doc == null)
            {
                return;
            }
            XmlNode tlNode = doc.SelectSingleNode(@"//RalneFen/MepSystemTypes");
            if (tlNode == null)
            {
                return;
            }
            foreach (XmlElement mpsElem in tlNode.SelectNodes("MepSystemType"))
            {
                // A missing name attribute yields an empty string, which can still become a key
                // here.
                string mepSystemTypeName = mpsElem.GetAttribute("name").ToLower();
                XmlNodeList mepSystemTypeChildren = mpsElem.SelectNodes("PipeDefinition");
                XmlElement pipeDefNode = null;
                foreach (XmlElement elem in mepSystemTypeChildren)
                {
                    pipeDefNode = elem;
                    break;
                }
                if (pipeDefNode != null)
                {
                    string psCode = pipeDefNode.GetAttribute("code");
                    if (!String.IsNullOrEmpty(psCode))
                    {
                        if (!m_mepSystemTypeDictionary.ContainsKey(mepSystemTypeName))
                        {
                            m_mepSystemTypeDictionary.Add(mepSystemTypeName, psCode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The name is lowercased before the XPath lookup, before being written for a new node and
        /// before being used as the map key, keeping file and map in the same form. Returns false
        /// without touching anything when either argument is empty, or when the file or its
        /// MepSystemTypes element is absent.
        /// </summary>
        public bool UpdateMepSystemTypeInFile(string mepSystemTypeName, string pipeDefinitionCode)
        {
            bool success = false;
            if (string.IsNullOrEmpty(mepSystemTypeName) || pipeDefinitionCode == null || string.IsNullOrEmpty(pipeDefinitionCode))
            {
                return success;
            }
            string fileName = string.Empty;
            XmlDocument doc = GetXMLDocument("MepSystemTypes.xml", out fileName);
            if (doc == null)
            {
                return success;
            }
            XmlNode tlNode = doc.SelectSingleNode(@"//RalneFen/MepSystemTypes");
            if (tlNode == null)
            {
                return success;
            }
            mepSystemTypeName = mepSystemTypeName.ToLower();
            // translate folds only ASCII A to Z on the file side, so an existing entry is found
            // whatever its ASCII case, while other letters must already be lowercase in the file
            // to match.
            XmlNode mpsNode = tlNode.SelectSingleNode("MepSystemType[translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')=" + ToXPathLiteral(mepSystemTypeName.ToLower()) + "]");
            if (mpsNode == null)
            {
                XmlElement mpsElem = doc.CreateElement("MepSystemType");
                mpsElem.SetAttribute("name", mepSystemTypeName);
                mpsNode = tlNode.AppendChild(mpsElem);
            }
            XmlElement pdNode = mpsNode.SelectSingleNode("PipeDefinition") as XmlElement;
            if (pdNode == null)
            {
                pdNode = doc.CreateElement("PipeDefinition");
                mpsNode.AppendChild(pdNode);
            }
            // Overwrites the code of the first PipeDefinition child; any further PipeDefinition
            // children are left as they are.
            pdNode.SetAttribute("code", pipeDefinitionCode);
            IOHelper.CheckOrCreatePath(new FileInfo(fileName));
            doc.Save(fileName);
            //Update the dictionary
            if (MepSystemTypeDictionary.ContainsKey(mepSystemTypeName))
            {
                MepSystemTypeDictionary[mepSystemTypeName] = pipeDefinitionCode;
            }
            else
            {
                MepSystemTypeDictionary.Add(mepSystemTypeName, pipeDefinitionCode);
            }
            success = true;
            return success;
        }

        /// <summary>
        /// Builds one map from both the PipeTypes and DuctTypes sections of Pipetypes.xml; a name
        /// in both keeps its PipeTypes entry because that section is read first. A missing
        /// DuctTypes section returns after PipeTypes is loaded.
        /// </summary>
        private void FillPipeTypeDictionary() 
        {
            m_pipeTypeDictionary = new Dictionary<string, string>();
            string fileName = string.Empty;
            XmlDocument doc = GetXMLDocument("Pipetypes.xml", out fileName);
            if (doc == null)
            {
                return;
            }
            XmlNode tlNode = doc.SelectSingleNode(@"//RalneFen/PipeTypes");
            if (tlNode == null)
            {
                return;
            }
            foreach (XmlElement linkElem in tlNode.SelectNodes("PipeType"))
            {
                // PipeType names are lowercased here, and DuctType names further down too.
                // GetPipeSystemCodeForPipeType looks up lowercased keys, so both are found
                // whatever their case in the file.
                string pipeTypeName = linkElem.GetAttribute("name").ToLower();
                // Only the first Pipesystem child is read, and entries lacking it or its code are
                // skipped.
                XmlNode pipeSystemNode = linkElem.SelectSingleNode("Pipesystem");
                if (pipeSystemNode != null)
                {
                    string psCode = (pipeSystemNode as XmlElement).GetAttribute("code");
                    if (!string.IsNullOrEmpty(pipeTypeName) && !string.IsNullOrEmpty(psCode))
                    {
                        // The field was set non-null at the top of this method, so going through
                        // the property here does not re-enter the fill.
                        if (!PipeTypeDictionary.ContainsKey(pipeTypeName))
                        {
                            PipeTypeDictionary.Add(pipeTypeName, psCode);
                        }
                    }
                }
            }
            tlNode = doc.SelectSingleNode(@"//RalneFen/DuctTypes");
            if (tlNode == null)
            {
                return;
            }
            foreach (XmlElement linkElem in tlNode.SelectNodes("DuctType"))
            {
                string pipeTypeName = linkElem.GetAttribute("name").ToLower();
                XmlNode pipeSystemNode = linkElem.SelectSingleNode("Pipesystem");
                if (pipeSystemNode != null)
                {
                    string psCode = (pipeSystemNode as XmlElement).GetAttribute("code");
                    if (!string.IsNullOrEmpty(pipeTypeName) && !string.IsNullOrEmpty(psCode))
                    {
                        if (!PipeTypeDictionary.ContainsKey(pipeTypeName))
                        {
                            PipeTypeDictionary.Add(pipeTypeName, psCode);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Looks up the lowercased type name in the Pipetypes.xml map; the shape dimension is not
        /// used. Returns null when the name is absent or maps to an empty code.
        /// </summary>
        public string GetPipeSystemCodeForPipeType(string pipeTypeName, Obsatia.Technics.Catalog.ShapeDimension shapeDimension)
        {
            string pipeSystemCode = null;
            if (PipeTypeDictionary.ContainsKey(pipeTypeName.ToLower()))
            {
                string sCodeTmp = PipeTypeDictionary[pipeTypeName.ToLower()];
                if (string.IsNullOrEmpty(sCodeTmp))
                {
                    return pipeSystemCode;
                }
                else
                {
                    pipeSystemCode = sCodeTmp;
                }
            }
            return pipeSystemCode;
        }
        /// <summary>
        /// Unpacks the catalogue pipe system into code and description; a null pipe system gives
        /// false.
        /// </summary>
        public bool UpdatePipeTypeInFile(string pipeTypeName, Obsatia.Technics.Catalog.Preferences.PipeSystem pipeSystem)
        {
            if (pipeSystem == null)
            {
                return false;
            }
            return UpdatePipeTypeInFile(pipeTypeName, pipeSystem.Code, pipeSystem.Description);
        }
        /// <summary>
        /// All three arguments must be non-empty, description included. The lowercased type name is
        /// matched against PipeType entries with ASCII case folded, or appended. The first
        /// Pipesystem child gets the code as an attribute and the description as text. Only the
        /// PipeTypes section is written, never DuctTypes.
        /// </summary>
        public bool UpdatePipeTypeInFile(string pipeTypeName, string pipeSystemCode, string pipeSystemDescription)
        {
            bool success = false;
            if (string.IsNullOrEmpty(pipeTypeName) || string.IsNullOrEmpty(pipeSystemDescription) || string.IsNullOrEmpty(pipeSystemCode))
            {
                return success;
            }
            pipeTypeName = pipeTypeName.ToLower();
            string fileName = string.Empty;
            XmlDocument doc = GetXMLDocument("Pipetypes.xml", out fileName);
            if (doc == null)
            {
                return success;
            }
            XmlNode tlNode = doc.SelectSingleNode(@"//RalneFen/PipeTypes");
            if (tlNode == null)
            {
                return success;
            }
            XmlNode ptNode = tlNode.SelectSingleNode("PipeType[translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')=" + ToXPathLiteral(pipeTypeName.ToLower()) + "]");
            if (ptNode == null)
            {
                XmlElement ptElem = doc.CreateElement("PipeType");
                ptElem.SetAttribute("name", pipeTypeName);
                ptNode = tlNode.AppendChild(ptElem);
            }
            XmlElement psNode = ptNode.SelectSingleNode("Pipesystem") as XmlElement;
            if (psNode == null)
            {
                psNode = doc.CreateElement("Pipesystem");
                ptNode.AppendChild(psNode);
            }
            psNode.SetAttribute("code", pipeSystemCode);
            psNode.InnerText = pipeSystemDescription;
            IOHelper.CheckOrCreatePath(new FileInfo(fileName));
            doc.Save(fileName);
            //Update the dictionary
            if (PipeTypeDictionary.ContainsKey(pipeTypeName))
            {
                PipeTypeDictionary[pipeTypeName] = pipeSystemCode;
            }
            else
            {
                PipeTypeDictionary.Add(pipeTypeName, pipeSystemCode);
            }
            success = true;
            return success;
        }
        /// <summary>
        /// Case-sensitive lookup by Revit material name. The value held is what
        /// FillMaterialDictionary and UpdateMaterialInFile store, the pipe material code, and a
        /// missing or empty entry gives null.
        /// </summary>
        public string GetTLPipeMaterialCodeForRevitMaterialType(string materialName)
        {
            string code = null;
            string description = string.Empty;
            if (string.IsNullOrEmpty(materialName))
            {
                return code;
            }
            if (m_materialDictionary == null)
            {
                FillMaterialDictionary();
            }
            if (m_materialDictionary.ContainsKey(materialName))
            {
                description = m_materialDictionary[materialName];
            }
            if (string.IsNullOrEmpty(description))
            {
                return code;
            }
            code = description;
            return code;
        }
        /// <summary>
        /// Reads RevitMaterials.xml; only the first PipeMaterial child of each entry counts, and it
        /// must have both a code attribute and non-empty text. The code is stored, the description
        /// is not, and names keep their written case.
        /// </summary>
        private void FillMaterialDictionary()
        {
            m_materialDictionary = new Dictionary<string, string>();
            string fileName = string.Empty;
            XmlDocument doc = GetXMLDocument("RevitMaterials.xml", out fileName);
            if (doc == null)
            {
                return;
            }
            XmlNode tlNode = doc.SelectSingleNode(@"//RalneFen/RevitMaterials");
            if (tlNode == null)
            {
                return;
            }
            foreach (XmlElement linkElem in tlNode.SelectNodes("RevitMaterial"))
            {
                string materialName = linkElem.GetAttribute("name");
                XmlNodeList materialDefinitions = linkElem.SelectNodes("PipeMaterial");
                XmlElement linkDefNode = null;
                foreach (XmlElement elem in materialDefinitions)
                {
                    linkDefNode = elem;
                    break;
                }
                if (linkDefNode != null)
                {
                    string sDescription = linkDefNode.InnerText;
                    string linkCode = linkDefNode.GetAttribute("code");
                    if (!string.IsNullOrEmpty(linkCode))
                    {
                        if (!string.IsNullOrEmpty(sDescription))
                        {
                            if (!m_materialDictionary.ContainsKey(materialName))
                            {
                                m_materialDictionary.Add(materialName, linkCode);
                            }
                        }
                    }
                }
            }
        }
        public bool UpdateMaterialInFile(string materialName, Obsatia.Technics.Catalog.Preferences.PipeMaterial pipeMaterial)
        {
            if (pipeMaterial == null)
            {
                return false;
            }
            return UpdateMaterialInFile(materialName, pipeMaterial.Code, pipeMaterial.Description);
        }
        /// <summary>
        /// Writes or updates the RevitMaterial entry, matched with ASCII case folded, and sets its
        /// first PipeMaterial code and text. The map, however, is keyed by materialName exactly as
        /// given, so names differing only in case share one XML node but get separate map keys.
        /// </summary>
        public bool UpdateMaterialInFile(string materialName, string pipeMaterialCode, string pipeMaterialDescription)
        {
            bool success = false;
            if (string.IsNullOrEmpty(materialName) || string.IsNullOrEmpty(pipeMaterialDescription) || string.IsNullOrEmpty(pipeMaterialCode))
            {
                return success;
            }
            // Filled here because the ContainsKey check after saving reads the field directly
            // rather than through the property.
            if (m_materialDictionary == null)
            {
                FillMaterialDictionary();
            }
            string fileName = string.Empty;
            XmlDocument doc = GetXMLDocument("RevitMaterials.xml", out fileName);
            if (doc == null)
            {
                return success;
            }
            XmlNode tlNode = doc.SelectSingleNode(@"//RalneFen/RevitMaterials");
            if (tlNode == null)
            {
                return success;
            }
            XmlNode rmNode = tlNode.SelectSingleNode("RevitMaterial[translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')=" + ToXPathLiteral(materialName.ToLower()) + "]");
            if (rmNode == null)
            {
                XmlElement rmElem = doc.CreateElement("RevitMaterial");
                rmElem.SetAttribute("name", materialName);
                rmNode = tlNode.AppendChild(rmElem);
            }
            XmlElement pmNode = rmNode.SelectSingleNode("PipeMaterial") as XmlElement;
            if (pmNode == null)
            {
                pmNode = doc.CreateElement("PipeMaterial");
                rmNode.AppendChild(pmNode);
            }
            pmNode.SetAttribute("code", pipeMaterialCode);
            pmNode.InnerText = pipeMaterialDescription;
            IOHelper.CheckOrCreatePath(new FileInfo(fileName));
            doc.Save(fileName);
            //Update the dictionary
            if (m_materialDictionary.ContainsKey(materialName))
            {
                MaterialDictionary[materialName] = pipeMaterialCode;
            }
            else
            {
                MaterialDictionary.Add(materialName, pipeMaterialCode);
            }
            success = true;
            return success;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Builds the path as ConfigPath/Content/fileName and hands it back even when the file is
        /// missing, so callers can still save there. A missing file gives null, while a malformed
        /// file makes Load throw, and that exception reaches the caller.
        /// </summary>
        private XmlDocument GetXMLDocument(string fileName, out string fullFileName)
        {
            XmlDocument doc = null;
            string path = Path.Combine(Global.ConfigPath, "Content");
            fullFileName = Path.Combine(path, fileName);
            if (!File.Exists(fullFileName))
            {
                return doc;
            }
            doc = new XmlDocument();
            doc.Load(fullFileName);
            return doc;
        }
        /// <summary>
        /// Wraps a value as an XPath string literal. Without an apostrophe it uses single quotes;
        /// with an apostrophe but no double quote it uses double quotes. With both, it splits on
        /// apostrophes inside concat, e.g. a'b"c becomes concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
        #endregion
    }
}
