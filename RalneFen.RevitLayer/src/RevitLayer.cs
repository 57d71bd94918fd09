/*
 * Wraps common Revit API tasks behind static helpers. These cover element and parameter lookup,
 * interactive selection filtered by category, shared parameter definitions, family groups, family
 * size (lookup) tables, and turning a selection into display rows or semicolon-joined id lists.
 * Most helpers read the active document or application from the shared RevitLayerGlobal.RevObj, so
 * that object must be set up before they are called. Selection helpers combine
 * CreateFilteredElementCollector, FilterBics and the MepBuiltInCategoriesSelectionFilter used
 * during picking. The id-list helpers share one duplicate check: they append each new id to a ";"
 * string and test membership by text matching.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using modus;
using RevitLayer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.Logging;
using RalneFen.Revit20xx;
using Gui = RalneFen.General.Gui;


// ReSharper disable once CheckNamespace


namespace RalneFen.RevitLayer
{
    using Logging = RalneFen.Logging.Logging;
    /// <summary>
    /// Stateless helpers except for the public RevitAction field; methods without a Document
    /// argument use RevitLayerGlobal.RevObj.
    /// </summary>
    public static class RevitHelper
    {
        public static Element GetElement(ElementId elementId)
        {
            // Resolves against the shared document, not a caller-supplied one, so ids from another
            // open document resolve in the wrong model.
            return RevitLayerGlobal.RevObj.Document.GetElement(elementId);
        }

        public static Element GetElement(Document document, ElementId elementId)
        {
            // A null document yields null instead of throwing.
            return document?.GetElement(elementId);
        }

        public static Element GetElement(string name)
        {
            // Document.GetElement(string) looks up an element by its unique id string, so the
            // argument must be in that form.
            return RevitLayerGlobal.RevObj.Document.GetElement(name);
        }

        public static List<GeometryObject> GetGeometryObjects(GeometryElement geometryElement)
        {
            // A null geometry element gives an empty list, so callers can iterate without a null
            // check.
            if (geometryElement == null)
                return new List<GeometryObject>();

            var list = new List<GeometryObject>();
            var geoElementEnumerator = geometryElement.GetEnumerator();
            // Reset puts the enumerator before the first object so the first MoveNext lands on it.
            geoElementEnumerator.Reset();
            // An empty geometry element returns here; otherwise the loop below would read Current
            // before any object exists.
            if (!geoElementEnumerator.MoveNext())
                return list;

            // The loop stops on the first position whose Current reads null after advancing. It
            // does not use the bool that MoveNext returns.
            do
            {
                list.Add(geoElementEnumerator.Current);
                geoElementEnumerator.MoveNext();
            } while (geoElementEnumerator.Current != null);

            return list;
        }

        public static IList<ElementId> GetGroupMembers(Group group)
        {
            // Returns null, not an empty list, for a null group, so callers must check before
            // iterating.
            if (group == null)
                return null;
            return group.GetMemberIds();
        }

        public static RevitBuiltInParameterGroup GetParameterGroupByString(string parameterGroup)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException when the text matches no
            // member name, so the string must match the member exactly.
            return (RevitBuiltInParameterGroup)Enum.Parse(typeof(RevitBuiltInParameterGroup), parameterGroup);
        }

        public static RevitParameterType GetParameterTypeByString(string parameterType)
        {
            // Same parse rules as GetParameterGroupByString: exact member name, otherwise
            // ArgumentException.
            return (RevitParameterType)Enum.Parse(typeof(RevitParameterType), parameterType);
        }

        /// <summary>
        /// Prefers the family name parameter on the element's type. Without that parameter, it
        /// falls back to the element's own name, but only when the element has a category. An
        /// element with neither gives "".
        /// </summary>
        public static string GetFamilyName(Element el, Element elementType)
        {
            var familyName = "";
            var category = el.Category;

            if (elementType != null)
            {
                // The family name parameter is read from the type, not the instance, because the
                // type carries it.
                var famPara = baseLess.GetParameter(elementType, RevitBuiltInParameter.SYMBOL_FAMILY_NAME_PARAM);
                if (famPara != null)
                {
                    familyName = famPara.AsString();
                }
                else if (category != null)
                {
                    familyName = el.Name;
                }
            }
            else if (category != null)
            {
                familyName = el.Name;
            }

            return familyName;
        }

        public static FilteredElementCollector FilterBics(
            FilteredElementCollector filteredElementCollector,
            BuiltInCategory[] bics
        )
        {
            // Mutates and returns the same collector instance, keeping only instances and dropping
            // element types.
            filteredElementCollector.WhereElementIsNotElementType();
            // One category filter per entry, OR-combined, so an element passes if it is in any
            // listed category.
            var filterList = new List<ElementFilter>();

            foreach (var t in bics)
            {
                filterList.Add(new ElementCategoryFilter(t));
            }

            var filter = new LogicalOrFilter(filterList);
            filteredElementCollector.WherePasses(filter);

            return filteredElementCollector;
        }


        /// <summary>
        /// With a pre-selection, the collector is scoped to the selected ids and filtered to the
        /// categories; the matching elements are returned without prompting. With no selection, or
        /// none of it matching, the user picks interactively. Cancelling the pick returns an empty
        /// list.
        /// </summary>
        public static List<Element> SelectElements(UIDocument UIDoc, BuiltInCategory[] bics, string message)
        {
            var selectedElements = new List<Element>();

            try
            {
                var selection = UIDoc.Selection.GetElementIds().ToList();

                if (selection != null && selection.Count != 0)
                {
                    // get some according elements from selection
                    selectedElements = FilterBics(CreateFilteredElementCollector(UIDoc), bics).ToList();

                    // When the pre-selection has no element in the wanted categories, the
                    // selection is cleared first. The recursive call then sees an empty selection
                    // and goes straight to picking, so it recurses at most once.
                    if (selectedElements.Count == 0)
                    {
                        //clear selection when no set is found 
                        UIDoc.Selection.SetElementIds(new List<ElementId>());

                        // user selects elements
                        selectedElements = SelectElements(UIDoc, bics, message);
                    }
                }
                else
                {
                    // The selection filter makes only elements of the given categories pickable;
                    // message is the prompt text shown during the pick.
                    var references = UIDoc.Selection.PickObjects(ObjectType.Element,
                        new MepBuiltInCategoriesSelectionFilter(bics), message);

                    // Each picked reference is resolved to its element, and unresolved ones are
                    // dropped.
                    foreach (var reference in references.Select(foundElementId => UIDoc.Document.GetElement(foundElementId)))
                    {
                        if (reference != null)
                        {
                            selectedElements.Add(reference);
                        }
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Pressing Escape during PickObjects raises this exception; the caller gets an
                // empty list rather than a partial one.
                selectedElements.Clear();
            }

            return selectedElements;
        }

        public static FilteredElementCollector CreateFilteredElementCollector(UIDocument UIDoc)
        {
            // Scopes the collector to the current selection when there is one, otherwise to the
            // whole document; FilterBics narrows it afterwards.
            var doc = UIDoc.Document;
            var currentSelectedElementsIds = UIDoc.Selection.GetElementIds().ToList();
            FilteredElementCollector collector = null;

            if (currentSelectedElementsIds == null || currentSelectedElementsIds.Count == 0)
            {
                collector = new FilteredElementCollector(doc);
            }
            else
            {
                collector = new FilteredElementCollector(doc, currentSelectedElementsIds);
            }

            return collector;
        }


        public static Definition AddSharedFamilyParameter(string parameterName, string parameterType,
            string parameterGroup, bool visible)
        {
            // Shortcut that uses the name as description and lets users modify the value.
            return AddSharedFamilyParameter(parameterName, parameterName, parameterType, parameterGroup, visible, true);
        }

        /// <summary>
        /// Flow: open or create the shared parameter file, find or create the named group, then
        /// find or create the definition. An existing definition with the same name is returned as
        /// is, even if its type differs from parameterType. An unknown parameterType makes
        /// Enum.Parse throw ArgumentException, which is not caught here.
        /// </summary>
        public static Definition AddSharedFamilyParameter(string parameterName, string paramDescription,
            string parameterType, string parameterGroup, bool visible, bool allowUserModify)
        {
            var sharedParameter = AccessOrCreateExternalSharedParameterFile();
            // No shared parameter file could be opened, so no definition can be made.
            if (sharedParameter == null)
                return null;
            var groups = sharedParameter.Groups;
            var group = groups[parameterGroup];
            if (group == null)
            {
                // The new group is re-read through the indexer so both paths continue with the
                // same lookup.
                groups.Create(parameterGroup);
                group = groups[parameterGroup];
            }

            Definition definition = null;
            try
            {
                definition = group.Definitions[parameterName];
                if (definition == null)
                {
                    definition = baseLess.CreateSharedParamDefinition(group.Definitions, parameterName, paramDescription,
                        GetParameterTypeByString(parameterType), visible, allowUserModify);
                }

                // The definition lives only in the shared parameter file; adding it to a family or
                // binding it is left to the caller.
                return definition;
            }
            catch (System.InvalidOperationException e)
            {
                // Only InvalidOperationException is logged and turned into null; other exceptions
                // propagate.
                Logging.ForApp("RalneFen").LogException(e);
                return null;
            }
        }

        private static DefinitionFile AccessOrCreateExternalSharedParameterFile()
        {
            // When the application has no shared parameter file set, a file under the config
            // folder's "Main" subfolder is chosen and assigned.
            var path = RevitLayerGlobal.RevObj.Application.SharedParametersFilename;
            if (string.IsNullOrEmpty(path))
			{
                path = Path.Combine(RalneFen.General.Global.ConfigPath, "Main", RalneFen.General.Global.GetSharedParameterFileName());
                RevitLayerGlobal.RevObj.Application.SharedParametersFilename = path;
			}
            var file = new FileInfo(path);

            if (!file.Exists)
            {
                // File.Create returns an open stream; closing it at once releases the handle,
                // leaving an empty file that OpenSharedParameterFile can then read.
                File.Create(path).Close();
            }

            // The filename is assigned before opening because OpenSharedParameterFile reads
            // whatever file the application currently points to.
            RevitLayerGlobal.RevObj.Application.SharedParametersFilename = path;
            return RevitLayerGlobal.RevObj.Application.OpenSharedParameterFile();
        }

        public static bool FamilySaveAs(Document document, string filePath)
        {
            // The target file is deleted first so that SaveAs can write to the same path.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            document.SaveAs(filePath);

            // Always true; failures show up only as exceptions from File.Delete or SaveAs.
            return true;
        }

        public static string GetParameterValue(Element element, string parameterName)
        {
            // GetParameter runs outside the try, so its exceptions (for example a null element)
            // reach the caller.
            var parameter = GetParameter(element, parameterName);
            try
            {
                var sRet = "";
                if (parameter != null)
                {
                    // AsValueString gives the display text with units; when that is empty, the raw
                    // string value is used, so text parameters still return content.
                    sRet = parameter.AsValueString();
                    if (string.IsNullOrEmpty(sRet))
                    {
                        sRet = parameter.AsString();
                    }
                }

                return sRet;
            }
            catch
            {
                Console.Write("");
                // Any error while reading the value is reported as "", the same as a missing
                // parameter.
                return "";
            }
        }

        /// <summary>
        /// Picks among all parameters sharing the name: the one with the highest integer id wins.
        /// For ids -1002, 300 and 5001, it returns 5001. Built-in parameters have negative ids, so
        /// a project or shared parameter with the same name wins over them. No match returns null.
        /// </summary>
        public static Parameter GetParameter(Element element, string name)
        {
            Parameter retParameter = null;
            var parameters = element.GetParameters(name);

            if (parameters == null) return retParameter;

            retParameter = parameters.FirstOrDefault();

            // With zero or one match, the first match (or null) is the answer, so the comparison
            // loop is skipped.
            if (parameters.Count <= 1) return retParameter;

            foreach (var param in parameters)
            {
                if (param.Id.IntegerValue > retParameter.Id.IntegerValue)
                {
                    retParameter = param;
                }
            }

            return retParameter;
        }

        /// <summary>
        /// Formats one family parameter's value for one family type by storage type. Strings are
        /// cut to 2000 characters. Integers and element ids become plain digits. A missing value
        /// gives "", except a null string value, which is returned as null. Storage types not
        /// listed also give "".
        /// </summary>
        public static string GetParameterValue(FamilyParameter fp, FamilyType ft)
        {
            var strRet = "";
            var valueText = "";

            switch (fp.StorageType)
            {
                case StorageType.String:
                {
                    // The null guard applies only to the length test: a null value skips
                    // truncation, and the assignment then stores null.
                    strRet = (ft.AsString(fp) ?? "").Length > 2000 ? ft.AsString(fp).Substring(0, 2000) : ft.AsString(fp);
                    break;
                }
                case StorageType.Double:
                {
                    if (!ft.AsDouble(fp).HasValue)
                    {
                        strRet = "";
                    }
                    else
                    {
                        valueText = ParameterEditing.ExtractValue(valueText);
                        // For de, fr, ... based systems, this is necessary since the point and the comma have different meanings
                        if (valueText.LastIndexOf(",", StringComparison.Ordinal) > valueText.LastIndexOf(".", StringComparison.Ordinal))
                        {
                            // When the last comma comes after the last point, the comma is the
                            // decimal mark. Points are dropped as group separators and the comma
                            // becomes a point, so "1.234,5" becomes "1234.5"; "1,234.5" stays
                            // unchanged.
                            valueText = valueText.Replace(".", "");
                            valueText = valueText.Replace(",", ".");
                        }

                        strRet = valueText;
                    }

                    break;
                }
                case StorageType.Integer:
                {
                    strRet = ft.AsInteger(fp).HasValue ? (ft.AsInteger(fp).Value).ToString() : "";
                    break;
                }
                case StorageType.ElementId:
                {
                    if (ft.AsElementId(fp) != null)
                    {
                        // Invariant culture keeps the id digits free of culture-specific
                        // formatting.
                        strRet = ft.AsElementId(fp).IntegerValue.ToString(CultureInfo.InvariantCulture);
                    }

                    break;
                }
            }

            return strRet;
        }

        public static List<ElementId> UngroupElements(Group group)
        {
            // Dissolves the group and returns the former member ids; like the other model changes
            // here, this must run inside an open transaction.
            return group.UngroupMembers().ToList();
        }

        public static void MakeGroup(Document document, List<ElementId> elementIds)
        {
            // Family documents create groups through FamilyCreate and project documents through
            // Create; the new group is not returned.
            if (document.IsFamilyDocument)
            {
                //Create group for family document, only FamilyDocument can do this.
                var doc = document.FamilyCreate;
                doc.NewGroup(elementIds);
            }
            else
            {
                //Create group for project document and other document
                document.Create.NewGroup(elementIds);
            }
        }

        /// <summary>
        /// To get the specified family symbol by name.
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns></returns>
        public static FamilySymbol GetFamilySymbolByName(string familyName)
        {
            // Searches the document of the active UI document and disposes the collector and
            // filter when done.
            Document familyDoc = RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document;
            FamilySymbol familySymbol = null;
            using (var filteredFamilyCollector = new FilteredElementCollector(familyDoc))
            {
                using (var classFilter = new ElementClassFilter(typeof(Family)))
                {
                    foreach (Element element in filteredFamilyCollector.WherePasses(classFilter).ToElements())
                    {
                        if (element.Name == familyName)
                        {
                            // Only the first symbol of the first family with an exactly matching
                            // name is taken. The outer break stops after that family even when it
                            // has no symbols, and null is returned then.
                            foreach (FamilySymbol symbol in baseLess.GetFamilySymbols((Family)element))
                            {
                                familySymbol = symbol;
                                break;
                            }

                            break;
                        }
                    }
                }
            }

            return familySymbol;
        }

        public static Family GetFamilyByName(Document doc, string familyName)
        {
            // A trailing ".rfa" in any letter case is stripped, so "Elbow.RFA" looks up "Elbow";
            // the name comparison after that is case-sensitive. A null name throws here.
            if (familyName.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
            {
                familyName = familyName.Substring(0, familyName.Length - 4);
            }

            using (var filteredFamilyCollector = new FilteredElementCollector(doc))
            {
                using (var classFilter = new ElementClassFilter(typeof(Family)))
                {
                    foreach (Element element in filteredFamilyCollector.WherePasses(classFilter).ToElements())
                    {
                        if (element.Name == familyName)
                        {
                            // The first family with that exact name is returned; null when none
                            // matches.
                            return (Family)element;
                        }
                    }
                }
            }

            return null;
        }

        public static void ClearSelection()
        {
            // Setting an empty id list clears the selection in the active UI document.
            RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Selection.SetElementIds(new List<ElementId>());
        }

        public static string GetPrimaryElementName(int elementId)
        {
            var el = GetElement(new ElementId(elementId));
            // Produces "Name (1234)" for a found element and "??? (1234)" when the id does not
            // resolve in the shared document.
            return el != null ? string.Format("{0} ({1})", el.Name, el.Id.IntegerValue) : string.Format("??? ({0})", elementId);
        }

        public static int GetSelectionSize()
        {
            // Counts the selected ids in the active UI document.
            return RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Selection.GetElementIds().Count;
        }

        /// <summary>
        /// Returns the member ids of a group, selection filter or assembly as one string separated
        /// by ";", for example "12;40;7". It returns an empty string when the id is none of these.
        /// Ids are only appended when they are not listed yet.
        /// </summary>
        public static string GetGroupMembersByInt(int id)
        {
            // The element is resolved anew in each branch; the type checks run in the order Group,
            // SelectionFilterElement, AssemblyInstance.
            Document document = RevitLayerGlobal.RevObj.Document;
            string memberIds = "";

            if (GetElement(document, new ElementId(id)) is Group group)
            {
                foreach (ElementId elementId in group.GetMemberIds())
                {
                    // The two text checks together detect an id already in the list. StartsWith
                    // covers the first entry, and Contains(";id;") covers later ones. The extra
                    // ";" appended to the list lets the last entry match too. For "12;40", id 40
                    // matches ";40;" and is skipped, while id 4 matches neither test and is
                    // appended.
                    if (!(memberIds + ";").StartsWith(elementId.IntegerValue + ";"))
                    {
                        if (!(memberIds + ";").Contains(";" + elementId.IntegerValue + ";"))
                        {
                            if (!string.IsNullOrEmpty(memberIds))
                            {
                                memberIds += ";";
                            }

                            memberIds += elementId.IntegerValue.ToString();
                        }
                    }
                }
            }
            else if (GetElement(document, new ElementId(id)) is SelectionFilterElement selectionFilterElement)
            {
                // Same duplicate check applied to the ids stored in a selection filter.
                foreach (var elementId in selectionFilterElement.GetElementIds())
                {
                    if (!(memberIds + ";").StartsWith(elementId.IntegerValue + ";"))
                    {
                        if (!(memberIds + ";").Contains(";" + elementId.IntegerValue + ";"))
                        {
                            if (!string.IsNullOrEmpty(memberIds))
                            {
                                memberIds += ";";
                            }

                            memberIds += elementId.IntegerValue.ToString();
                        }
                    }
                }
            }
            else if (RevitHelper.GetElement(document, new ElementId(id)) is AssemblyInstance instance)
            {
                // Same duplicate check applied to the members of an assembly.
                foreach (ElementId elementId in instance.GetMemberIds())
                {
                    if (!(memberIds + ";").StartsWith(elementId.IntegerValue + ";"))
                    {
                        if (!(memberIds + ";").Contains(";" + elementId.IntegerValue + ";"))
                        {
                            if (!string.IsNullOrEmpty(memberIds))
                            {
                                memberIds += ";";
                            }

                            memberIds += elementId.IntegerValue.ToString();
                        }
                    }
                }
            }

            return memberIds;
        }

        /// <summary>
        /// Imports one size table into a family document, or into the family given by familyId in a
        /// project. Returns true without importing when the table already exists and replacing is
        /// off. Otherwise it returns the import result, and false on any failed guard or a missing
        /// file.
        /// </summary>
        public static bool LoadLookUpTable(Document doc, ElementId familyId, string lookUpName, string lookupLocation, bool doReplaceExisting = false)
        {
            bool success = false;

            // check if the family document has been selected
            if ((doc == null) || ((!doc.IsFamilyDocument) && (familyId == ElementId.InvalidElementId)))
            {
                // A project document needs a valid family id; a family document works with
                // InvalidElementId.
                return success;
            }

            // verify lookUpName
            if (string.IsNullOrEmpty(lookUpName) || string.IsNullOrEmpty(lookupLocation))
            {
                return success;
            }

            // try to access FamilySizeTableManager
            FamilySizeTableManager sizeTableMgr = FamilySizeTableManager.GetFamilySizeTableManager(doc, familyId);
            if (sizeTableMgr == null)
            {
                // A family without a size table manager gets one created first; if that fails,
                // nothing can be imported.
                if (FamilySizeTableManager.CreateFamilySizeTableManager(doc, familyId))
                {
                    sizeTableMgr = FamilySizeTableManager.GetFamilySizeTableManager(doc, familyId);
                }
                else
                {
                    return success;
                }
            }

            if (sizeTableMgr.HasSizeTable(lookUpName))
            {
                if (doReplaceExisting)
                {
                    // The old table is removed before the file path is checked, so a replace call
                    // whose csv is missing leaves the family without that table.
                    sizeTableMgr.RemoveSizeTable(lookUpName);
                }
                else
                {
                    return true;
                }
            }

            // With the configured default location, tables are looked up in its "Pipe" subfolder;
            // any other location is used directly. For a location other than the default and name
            // "Elbow", the path is location\Elbow.csv.
            string path = Path.Combine(lookupLocation, "Pipe", lookUpName);

            if (!lookupLocation.Equals(RalneFen.General.Global.LookUpTableLocation))
            {
                path = Path.Combine(lookupLocation, lookUpName);
            }
            // The ".csv" extension is added only when absent, so "Elbow" and "Elbow.csv" resolve
            // to the same file.
            if (!path.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
            {
                path += ".csv";
            }

            if (!File.Exists(path))
            {
                Logging.ForApp("RalneFen").LogText("Lookup table not present on disk", path);
                return success;
            }

            // import size table
            FamilySizeTableErrorInfo errInfo = new FamilySizeTableErrorInfo();
            // ImportSizeTable fills errInfo; a type other than Undefined means Revit reported a
            // problem, which is logged while the import result is still returned.
            success = sizeTableMgr.ImportSizeTable(doc, path, errInfo);
            if (errInfo.FamilySizeTableErrorType != FamilySizeTableErrorType.Undefined)
            {
                Logging.ForApp("RalneFen").LogText("Error loading lookup table", $"Lookup table: {path}\nError: {errInfo.FamilySizeTableErrorType.ToString()}");
            }
            return success;
        }

        /// <summary>
        /// Imports several tables from lookupLocation; there is no "Pipe" subfolder rule. Files
        /// that are missing, and existing tables when replacing is off, are skipped without
        /// logging. The result is true when at least one import succeeded. If every table was
        /// already present and replacing is off, the result is false even though the tables are
        /// loaded.
        /// </summary>
        public static bool LoadLookUpTables(Document doc, ElementId familyId, IList<string> lookupTables, string lookupLocation, bool doReplaceExisting = false)
        {
            bool success = false;

            // check if the family document has been selected
            if ((doc == null) || ((!doc.IsFamilyDocument) && (familyId == ElementId.InvalidElementId)))
            {
                return success;
            }

            // verify lookUpName
            if ((lookupTables == null) || (lookupTables.Count.Equals(0) || string.IsNullOrEmpty(lookupLocation)))
            {
                return success;
            }

            // try to access FamilySizeTableManager
            FamilySizeTableManager sizeTableMgr = FamilySizeTableManager.GetFamilySizeTableManager(doc, familyId);
            if (sizeTableMgr == null)
            {
                if (FamilySizeTableManager.CreateFamilySizeTableManager(doc, familyId))
                {
                    sizeTableMgr = FamilySizeTableManager.GetFamilySizeTableManager(doc, familyId);
                }
                else
                {
                    return success;
                }
            }

            foreach (var lookupTable in lookupTables)
            {
                string path = Path.Combine(lookupLocation, lookupTable);
                if (!path.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
                {
                    path += ".csv";
                }

                if (File.Exists(path))
                {
                    if (sizeTableMgr.HasSizeTable(lookupTable))
                    {
                        if (doReplaceExisting == false)
                        {
                            continue;
                        }
                        sizeTableMgr.RemoveSizeTable(lookupTable);
                    }

                    FamilySizeTableErrorInfo errInfo = new FamilySizeTableErrorInfo();
                    // errInfo is filled but not inspected; only the import result counts.
                    if (sizeTableMgr.ImportSizeTable(doc, path, errInfo))
                    {
                        success = true;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Only queries; unlike the load methods, it does not create a size table manager, so a
        /// family without one reports false.
        /// </summary>
        public static bool HasLoadedLookuptable(Document doc, ElementId familyId, string lookUpName)
        {
            bool ret = false;

            // check if the family document has been selected
            if ((doc == null) || ((!doc.IsFamilyDocument) && (familyId == ElementId.InvalidElementId)))
            {
                return ret;
            }

            // verify lookUpName
            if (string.IsNullOrEmpty(lookUpName))
            {
                return ret;
            }

            // try to access FamilySizeTableManager
            FamilySizeTableManager sizeTableMgr = FamilySizeTableManager.GetFamilySizeTableManager(doc, familyId);
            if (sizeTableMgr == null)
            {
                return ret;
            }

            ret = sizeTableMgr.HasSizeTable(lookUpName);
            return ret;
        }

        /// <summary>
        /// Exports the named table to pathToSave when it exists. Otherwise, if the family has any
        /// tables, it exports the last name in the table list and then rewrites the file with only
        /// its first line. With tables ["A","B"] and a request for "C", the file ends up holding
        /// B's header row and true is returned. No tables gives false.
        /// </summary>
        public static bool ExtractLookupTable(Document doc, ElementId familyId, string lookUpName, string pathToSave)
        {
            bool success = false;

            // check if the family document has been selected
            if ((doc == null) || ((!doc.IsFamilyDocument) && (familyId == ElementId.InvalidElementId)))
            {
                return success;
            }

            // verify lookUpName
            if (string.IsNullOrEmpty(lookUpName) || string.IsNullOrEmpty(pathToSave))
            {
                return success;
            }

            // verify if the sizeTable is loaded
            FamilySizeTableManager sizeTableMgr = FamilySizeTableManager.GetFamilySizeTableManager(doc, familyId);
            if (sizeTableMgr == null || !sizeTableMgr.HasSizeTable(lookUpName))
            {
                if (sizeTableMgr != null && sizeTableMgr.NumberOfSizeTables > 0)
                {
                    IList<string> alltables = sizeTableMgr.GetAllSizeTableNames();
                    if (sizeTableMgr.ExportSizeTable(alltables[alltables.Count - 1], pathToSave))
                    {

                        var x = string.Empty;
                        // Only the first line of the exported file is kept; the reader is disposed
                        // before the writer reopens the same path, which truncates it.
                        using (var reader = new StreamReader(pathToSave))
                        {
                            x = reader.ReadLine();
                            reader.Close();
                        }

                        using (TextWriter writer = new StreamWriter(pathToSave))
                        {
                            writer.WriteLine(x);
                            writer.Close();
                        }

                        success = true;
                    }
                }

                return success;
            }
            // export the lookUpTable

            success = sizeTableMgr.ExportSizeTable(lookUpName, pathToSave);

            return success;
        }

        /// <summary>
        /// Writes each table in the family to pathToSave\&lt;table name&gt;.csv. It returns the
        /// names whose export succeeded, or an empty list for a null family, an empty path or no
        /// tables.
        /// </summary>
        public static IList<string> ExtractLookupTables(Family family, string pathToSave)
        {
            IList<string> tableNames = new List<string>();

            if (family == null || string.IsNullOrEmpty(pathToSave))
            {
                return tableNames;
            }

            // verify if the sizeTable is loaded
            FamilySizeTableManager sizeTableMgr = FamilySizeTableManager.GetFamilySizeTableManager(family.Document, family.Id);

            if (sizeTableMgr == null || sizeTableMgr.NumberOfSizeTables.Equals(0))
            {
                return tableNames;
            }

            // export the lookUpTables
            foreach (string sztable in sizeTableMgr.GetAllSizeTableNames())
            {
                if (sizeTableMgr.ExportSizeTable(sztable, Path.Combine(pathToSave, sztable + ".csv")))
                {
                    tableNames.Add(sztable);
                }
            }

            return tableNames;
        }

        /// <summary>
        /// Builds one display row for an element. The row holds the family name from its type, the
        /// element name, the Mark and Comments values, and the id in parentheses. TrimStart drops
        /// the leading blank when the family name or the trailing pieces are empty. The type is
        /// resolved through the shared document.
        /// </summary>
        private static string GetRowTextSelection(Element element)
        {
            var eltyp = GetElement(element.GetTypeId());
            var elfam = GetFamilyName(element, eltyp);
            var elmark = "";
            var elcomm = "";

            var markPara = baseLess.GetParameter(element, "Mark");
            if (markPara != null)
            {
                elmark = markPara.AsString();
            }

            var commentPara = baseLess.GetParameter(element, "Comments");
            if (commentPara != null)
            {
                elcomm = commentPara.AsString();
            }

            return $"{(elfam + " ").TrimStart()}{element.Name}{(" " + elmark + " " + elcomm).TrimStart()} ({element.Id.IntegerValue})";
        }

        /// <summary>
        /// Turns id strings into display rows. Text that does not parse as an integer and ids with
        /// no element are skipped. Each id appears once, tracked with the same ";"-string check as
        /// GetGroupMembersByInt, so ["12","abc","12"] yields one row.
        /// </summary>
        public static Collection<string> GetSelection(string[] elements)
        {
            Collection<string> selectedElements = new Collection<string>();

            var duplicateFinder = "";

            foreach (var element in elements)

                if (int.TryParse(element, out int n))
                {
                    var e = RalneFen.RevitLayer.RevitHelper.GetElement(new ElementId(n));
                    if (e != null)
                    {
                        if (!(duplicateFinder + ";").StartsWith(e.Id.IntegerValue + ";"))
                        {
                            if (!(duplicateFinder + ";").Contains(";" + e.Id.IntegerValue + ";"))
                            {
                                if (!string.IsNullOrEmpty(duplicateFinder))
                                {
                                    duplicateFinder += ";";
                                }

                                duplicateFinder += e.Id.IntegerValue.ToString();

                                selectedElements.Add(GetRowTextSelection(e));
                            }
                        }

                        // Assembly members are added as their own rows after the assembly. This
                        // expansion happens even when the assembly itself was already listed, and
                        // the duplicate check keeps members from repeating.
                        if (e is AssemblyInstance instance)
                        {
                            foreach (var eId in instance.GetMemberIds())
                            {
                                if (!(duplicateFinder + ";").StartsWith(eId.IntegerValue + ";"))
                                {
                                    if (!(duplicateFinder + ";").Contains(";" + eId.IntegerValue + ";"))
                                    {
                                        if (!string.IsNullOrEmpty(duplicateFinder))
                                        {
                                            duplicateFinder += ";";
                                        }

                                        duplicateFinder += eId.IntegerValue.ToString();

                                        selectedElements.Add(GetRowTextSelection(RalneFen.RevitLayer.RevitHelper.GetElement(eId)));
                                    }
                                }
                            }
                        }
                    }
                }

            return selectedElements;
        }

        /// <summary>
        /// Same rows as the array overload, built from the active UI document's current selection,
        /// with assemblies expanded into their members.
        /// </summary>
        public static Collection<string> GetSelection()
        {
            var selectedElements = new Collection<string>();

            var duplicateFinder = "";

            // Elements are resolved in the active UI document, while GetRowTextSelection looks up
            // types through the shared document.
            foreach (var element in RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Selection.GetElementIds())
            {
                var e = RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document.GetElement(element);
                if (!(duplicateFinder + ";").StartsWith(element.IntegerValue + ";"))
                {
                    if (!(duplicateFinder + ";").Contains(";" + element.IntegerValue + ";"))
                    {
                        if (!string.IsNullOrEmpty(duplicateFinder))
                        {
                            duplicateFinder += ";";
                        }

                        duplicateFinder += element.IntegerValue.ToString();

                        selectedElements.Add(GetRowTextSelection(e));
                    }
                }

                if (e is AssemblyInstance instance)
                {
                    foreach (var ei in instance.GetMemberIds())
                    {
                        if (!(duplicateFinder + ";").StartsWith(ei.IntegerValue + ";"))
                        {
                            if (!(duplicateFinder + ";").Contains(";" + ei.IntegerValue + ";"))
                            {
                                if (!string.IsNullOrEmpty(duplicateFinder))
                                {
                                    duplicateFinder += ";";
                                }

                                duplicateFinder += ei.IntegerValue.ToString();

                                selectedElements.Add(
                                    GetRowTextSelection(
                                        RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document.GetElement(ei)));
                            }
                        }
                    }
                }
            }

            return selectedElements;
        }

        /// <summary>
        /// Returns the selected ids, plus the members of any selected assembly, as one ";"-joined
        /// string such as "12;40;7", each id once.
        /// </summary>
        public static string GetSelectionIds()
        {
            string names = "";

            foreach (var element in RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Selection.GetElementIds())
            {
                if (!(names + ";").StartsWith(element.IntegerValue + ";"))
                {
                    if (!(names + ";").Contains(";" + element.IntegerValue + ";"))
                    {
                        if (!string.IsNullOrEmpty(names))
                        {
                            names += ";";
                        }

                        names += element.IntegerValue.ToString();
                    }
                }

                // Assembly members are appended after their assembly and deduplicated with the
                // same text check.
                if (RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document.GetElement(element) is AssemblyInstance instance)
                {
                    foreach (var ei in instance.GetMemberIds())
                    {
                        if (!(names + ";").StartsWith(ei.IntegerValue + ";"))
                        {
                            if (!(names + ";").Contains(";" + ei.IntegerValue + ";"))
                            {
                                if (!string.IsNullOrEmpty(names))
                                {
                                    names += ";";
                                }

                                names += ei.IntegerValue.ToString();
                            }
                        }
                    }
                }
            }

            return names;
        }

        #region RevitActions

        /// <summary>
        /// This is a place holder for the latest action / method that we are trying to perform.
        /// </summary>
        public static string RevitAction = string.Empty;

        #endregion
    }

    /// <summary>
    /// Selection filter for PickObjects that lets only elements of the given built-in categories be
    /// picked.
    /// </summary>
    internal class MepBuiltInCategoriesSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Categories are kept as integers so they can be compared with a category's id value.
        /// </summary>
        private readonly List<int> _builtInCategory;

        public MepBuiltInCategoriesSelectionFilter(BuiltInCategory[] builtInCategory)
        {
            // Cast<int> unboxes each enum value to its underlying integer, which equals the id of
            // the matching built-in category.
            _builtInCategory = builtInCategory.Cast<int>().ToList();
        }

        /// <summary>
        /// Elements without a category are never pickable; the others pass only when their category
        /// id is in the list.
        /// </summary>
        public bool AllowElement(Element e)
        {
            //Filters to show only desired elements
            if (e.Category == null || !_builtInCategory.Contains(e.Category.Id.IntegerValue)) return false;

            return true;
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            // Sub-element references are not restricted; category filtering happens only in
            // AllowElement.
            return true;
        }
    }
}
