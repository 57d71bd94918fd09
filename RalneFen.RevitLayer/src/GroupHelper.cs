/*
 * Moves Revit groups to and from standalone project files, and sorts the elements of the active
 * model into groups keyed by a parameter value. SaveGroup copies a group, or its members, into a
 * temporary project shifted so the group's location point becomes the origin, exports a PNG of the
 * group isolated in the active view, and saves the project. LoadProjectAsGroup copies a file's
 * elements back into a model and returns the GroupType they end up in. GetElementGroups walks
 * every non-type element and builds, for each value, a ';'-separated id list with an optional
 * '|primary' suffix, using GetNestedElements, GetPrimary and GetParameterValue. SaveRange and
 * SaveProjectRange edit a '#'-separated string of "name:...|..." entries.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.RegularExpressions;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.Logging;
using RalneFen.Revit20xx;
using WF = System.Windows.Forms;

using RalneFen.General.Resources;
using RalneFen.Util;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Holds only static members and no fields, so every call works on the documents passed in or
    /// on the session reached through RevitLayerGlobal.RevObj.
    /// </summary>
    public class GroupHelper
    {
        #region Save/Load
        /// <summary>
        /// Writes the group to filePath as a project file, with a PNG thumbnail beside it, after
        /// deleting any file already at that path. With asWholeGroup the group element itself is
        /// copied, otherwise only its direct members. Returns true once the copy into the temporary
        /// document commits; errors are shown to the user and give false only if they occur before
        /// that commit.
        /// </summary>
        public static bool SaveGroup(Autodesk.Revit.DB.Group group, string filePath, bool asWholeGroup)
        {
            bool retVal = false;
            // A null group or an empty path returns false before anything is deleted or created.
            if (group == null || string.IsNullOrEmpty(filePath))
                return retVal;

            if (System.IO.File.Exists(filePath))
                System.IO.File.Delete(filePath);

            // Declared outside the try so that the finally block can close it whichever step
            // fails.
            Document tempDocument = null;
            try
            {
                // The copies go into a separate project document from
                // baseLess.CreateProjectDocument, not into the source model.
                tempDocument = baseLess.CreateProjectDocument(RevitLayerGlobal.RevObj.Application);

                using (Transaction trans = new Transaction(tempDocument, "save group"))
                {
                    trans.Start();

                    IList<ElementId> grpMemberIds = new List<ElementId>();
                    if (!asWholeGroup)
                        grpMemberIds = group.GetMemberIds();
                    else
                        grpMemberIds.Add(group.Id);

                    // The inverse of a translation to the group's location point moves the copies
                    // so that point lands on the origin: a member at (12,5,0) of a group placed at
                    // (10,5,0) arrives at (2,0,0). The group's Location must be a LocationPoint;
                    // otherwise reading Point throws, and the catch below shows the error.
                    Transform transform = Transform.CreateTranslation(((group.Location as LocationPoint).Point)).Inverse;
                    ElementTransformUtils.CopyElements(group.Document, grpMemberIds, tempDocument, transform, new CopyPasteOptions());

                    // retVal is set only here; the thumbnail and save steps below do not change
                    // it.
                    if (trans.Commit() == TransactionStatus.Committed)
                        retVal = true;
                }

                // The temporary isolation is committed in the source model inside this transaction
                // group, and the whole group is rolled back after the image is taken, so the
                // isolation does not stay in the model.
                using (TransactionGroup tgp = new TransactionGroup(group.Document, "Create Thumbnail"))
                {
                    tgp.Start();

                    using (Transaction trans = new Transaction(group.Document, "Create thumbnail"))
                    {
                        trans.Start();

                        //Change zoom
                        UIView activeUiView = RvtInterface.GetUIView(group.Document.ActiveView);
                        // When no UI view is found for the active view, the code falls back to
                        // ShowElements on the group.
                        if (activeUiView != null)
                        {
                            // The bounding box is taken in the active view, the same view that
                            // SaveThumbnail exports.
                            BoundingBoxXYZ bounds = group.get_BoundingBox(group.Document.ActiveView);
                            activeUiView.ZoomAndCenterRectangle(bounds.Min, bounds.Max);
                        }
                        else
                            RevitLayerGlobal.RevObj.UIDocument.ShowElements(group);

                        //Unselect all elements so only the elemnts within the view are visable
                        RevitLayerGlobal.RevObj.UIDocument.Selection.SetElementIds(new List<ElementId>());

                        //Hide all elements except the group
                        List<ElementId> lst_ElementIds = GetGroupElementIds(group.Document, group.GetMemberIds());
                        // The outer group's id is added because GetGroupElementIds returns the
                        // members, including those of nested groups, but not the group passed in.
                        lst_ElementIds.Add(group.Id);
                        // Temporary isolation hides everything else in the active view, so the
                        // exported current view shows only the group.
                        group.Document.ActiveView.IsolateElementsTemporary(lst_ElementIds);

                        // Committed before the export so that the isolation is in effect when the
                        // image is made.
                        trans.Commit();

                        // The image path replaces each ".rvt" in filePath with ".png", so Wall.rvt
                        // gives Wall.png next to the project file.
                        SaveThumbnail(group.Document, filePath.Replace(".rvt", ".png"));
                    }

                    // Rolling back the transaction group undoes the committed isolation in the
                    // source model.
                    tgp.RollBack();
                }

                // OverwriteExistingFile lets SaveAs write even if a file exists at filePath by
                // this point.
                SaveAsOptions saveAsOption = new SaveAsOptions();
                saveAsOption.OverwriteExistingFile = true;
                tempDocument.SaveAs(filePath, saveAsOption);
            }
            catch (Exception ex)
            {
                ErrorHandling.ShowDefaultError(ex);
            }
            finally
            {
                // The temporary document is closed without saving in every case, including after
                // errors; the file already written to disk is kept.
                if (tempDocument != null && tempDocument.IsValidObject)
                    tempDocument.Close(false);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the given ids plus the members of every nested group at any depth, recursing
        /// into each id that resolves to a Group. Null or empty input gives an empty list. The ids
        /// of nested groups stay in the result because they are part of groupedItems.
        /// </summary>
        private static List<ElementId> GetGroupElementIds(Document document, IList<ElementId> groupedItems)
        {
            List<ElementId> ret = new List<ElementId>();
            if (groupedItems == null || groupedItems.Count.Equals(0))
                return ret;

            ret = groupedItems.ToList();

            foreach (ElementId id in groupedItems)
            {
                Element e = document.GetElement(id);
                if (e is Autodesk.Revit.DB.Group)
                    ret.AddRange(GetGroupElementIds(document, ((Autodesk.Revit.DB.Group)e).GetMemberIds()));
            }

            return ret;
        }

        /// <summary>
        /// Exports the document's current view as a 72 DPI PNG fitted to the page. It returns
        /// fileName if the file exists afterwards and an empty string if it does not. An
        /// IOException is logged and gives null; other exceptions reach the caller. Both the
        /// hidden-line/wireframe and the shaded file types are set to PNG, so the format does not
        /// depend on the view's display style.
        /// </summary>
        private static string SaveThumbnail(Document document, string fileName)
        {
            string ret = string.Empty;

            using (ImageExportOptions opt = new ImageExportOptions())
            {
                opt.FilePath = fileName;
                opt.ExportRange = ExportRange.CurrentView;
                opt.HLRandWFViewsFileType = ImageFileType.PNG;
                opt.ImageResolution = ImageResolution.DPI_72;
                opt.ZoomType = ZoomFitType.FitToPage;

                opt.ShadowViewsFileType = ImageFileType.PNG;

                try
                {
                    document.ExportImage(opt);

                    if (System.IO.File.Exists(fileName))
                        ret = fileName;

                    return ret;
                }
                catch (System.IO.IOException ex)
                {
                    global::RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Opens filePath, copies its elements into targetDocument and returns a GroupType. It
        /// returns null when an input is missing, the file is absent or has nothing to copy, the
        /// user cancels, no copied group matches the name, the commit fails or an error occurs.
        /// With groupsOnly, the file's groups are copied and one is picked by name. When the file
        /// has no groups, or groupsOnly is false, all model elements are grouped under newGroupName
        /// and only the type is kept.
        /// </summary>
        public static GroupType LoadProjectAsGroup(Document targetDocument, string filePath, string newGroupName, bool groupsOnly)
        {
            GroupType currentGroupType = null;
            if (targetDocument == null || string.IsNullOrEmpty(filePath))
                return currentGroupType;

            if (!System.IO.File.Exists(filePath))
                return currentGroupType;

            Document tempDocument = null;
            try
            {
                // The file is opened as a separate document, which the finally block closes
                // without saving.
                tempDocument = RevitLayerGlobal.RevObj.Application.OpenDocumentFile(filePath);

                IList<ElementId> lst_ElemIds = new List<ElementId>();
                bool containsGroups = false;

                if (!groupsOnly)
                {
                    lst_ElemIds = RvtInterface.GetAllModelElementIds(tempDocument);
                }
                else
                {
                    // containsGroups becomes true only when groupsOnly finds at least one group;
                    // the fallback to all model elements leaves it false, so a new group is
                    // created below.
                    lst_ElemIds = RvtInterface.GetTypedElementIds(tempDocument, typeof(Autodesk.Revit.DB.Group));

                    if (lst_ElemIds == null || lst_ElemIds.Count.Equals(0))
                    {
                        lst_ElemIds = RvtInterface.GetAllModelElementIds(tempDocument);
                    }
                    else
                        containsGroups = true;
                }

                // With nothing to copy, null is returned before the target document is touched.
                if (lst_ElemIds == null || lst_ElemIds.Count.Equals(0))
                    return currentGroupType;

                bool doTransaction = false;

                using (Transaction trans = new Transaction(targetDocument, "Import group"))
                {
                    // A transaction is started only when the target is not already modifiable. If
                    // the caller already has one open, all changes here belong to the caller's
                    // transaction and nothing is committed or rolled back here.
                    if (!targetDocument.IsModifiable)
                        doTransaction = trans.Start() == TransactionStatus.Started;

                    //check if typename already exists
                    Element checkType = RvtInterface.GetElementTypeByName(typeof(GroupType), newGroupName, targetDocument);
                    // An existing group type with this name makes the user choose. Cancel returns
                    // null. The first command link returns the existing type without copying
                    // anything. The second link falls through to the copy below.
                    if (checkType != null)
                    {
                        TaskDialog td = new TaskDialog(RalneFenResourceManager.GetResourceString("GroupExists"));
                        td.MainInstruction = string.Format(RalneFenResourceManager.GetResourceString("GroupExistsInModel"), newGroupName);
                        td.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, RalneFenResourceManager.GetResourceString("UseExistingGroup"));
                        td.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, RalneFenResourceManager.GetResourceString("RenameGroupSeq"));
                        td.CommonButtons = TaskDialogCommonButtons.Cancel;

                        TaskDialogResult res = td.Show();
                        if (res == TaskDialogResult.Cancel)
                        {
                            if (doTransaction)
                                trans.RollBack();

                            return null;
                        }
                        else if (res == TaskDialogResult.CommandLink1)
                        {
                            currentGroupType = checkType as GroupType;
                            return currentGroupType;
                        }
                    }

                    CopyPasteOptions copyPasteOptions = new CopyPasteOptions();

                    // The identity transform keeps the copied elements at the coordinates they
                    // have in the opened file.
                    var copiedIds =
                        ElementTransformUtils.CopyElements(tempDocument, lst_ElemIds, targetDocument, Transform.Identity,
                            copyPasteOptions);

                    if (!containsGroups)
                    {
                        //create group
                        Autodesk.Revit.DB.Group createdGroup = targetDocument.Create.NewGroup(copiedIds);

                        createdGroup.GroupType.Name = newGroupName;
                        // The type is read before the instance created by NewGroup is deleted
                        // below.
                        currentGroupType = createdGroup.GroupType;

                        //if the newGroupName already exists, Name will be appended with "1" --> delete group after creating it
                        DocumentClasses.Delete(createdGroup.Document, createdGroup);
                    }
                    else
                    {
                        //containsgroups --> check if a group dropped already exists
                        foreach (ElementId childId in copiedIds)
                        {
                            // Copied ids are checked in copy order, and the first group whose name
                            // matches newGroupName wins; if none matches, the result stays null.
                            Element curEl = DocumentClasses.GetElement(targetDocument, childId);

                            if (curEl is Autodesk.Revit.DB.Group)
                            {
                                bool isDropped = false;
                                // A name matches if it is the same name, if it starts with
                                // newGroupName and the rest, trimmed, passes
                                // ControlHandlers.isNumeric, or if it passes the digit-run test
                                // below.
                                if (curEl.Name.Equals(newGroupName))
                                    isDropped = true;
                                else if (curEl.Name.StartsWith(newGroupName))
                                {
                                    if (ControlHandlers.isNumeric(curEl.Name.Replace(newGroupName, "").Trim()))
                                        isDropped = true;
                                }
                                else
                                {
                                    //check if there are more than 1 numbers in the groupname. eg: Test_29_3 should be matched with Test_29, not with Test_29_3
                                    String[] splitExistingList = Regex.Split(curEl.Name, @"\D+");

                                    // Splitting on runs of non-digits leaves the digit runs:
                                    // "Test_30" gives "" and "30". A name with no digits gives
                                    // only empty strings and never matches.
                                    if(splitExistingList.Count()>1)
                                    {
                                        // Walks from the last entry toward index 1 and stops at
                                        // the first non-empty run, so only one run of digits is
                                        // tested. That many characters are cut from the end of the
                                        // name, and what is left must be a prefix of newGroupName.
                                        // With "Test_30" and newGroupName "Test_29", cutting "30"
                                        // leaves "Test_", which "Test_29" starts with, so the
                                        // group matches.
                                        for (int i = splitExistingList.Count()-1; i > 0; i--)
                                        {
                                            if(!string.IsNullOrEmpty(splitExistingList[i]))
                                            {
                                                string matchString = curEl.Name.Substring(0, curEl.Name.Length - splitExistingList[i].Length).Trim();
                                                if(!newGroupName.StartsWith(matchString))
                                                    break;
                                                else
                                                {
                                                    isDropped = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (isDropped)
                                {
                                    // The matched group's type is kept, its instance is deleted
                                    // and the search ends.
                                    currentGroupType = (curEl as Autodesk.Revit.DB.Group).GroupType;
                                    DocumentClasses.Delete(curEl.Document, curEl);
                                    break;
                                }
                            }
                        }
                    }


                    // A commit that does not end as Committed turns the result into null, even
                    // when a type was found.
                    if (doTransaction && trans.Commit() != TransactionStatus.Committed)
                        currentGroupType = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception clears the result, so a partly finished import returns null.
                currentGroupType = null;
                ErrorHandling.ShowDefaultError(ex);
            }
            finally
            {
                if (tempDocument != null && tempDocument.IsValidObject)
                    tempDocument.Close(false);
            }

            return currentGroupType;
        }
        #endregion

        #region Project Parameters

        /// <summary>
        /// Builds one PS_Group per HostElement. Parameters with no ParameterNames are skipped. Each
        /// group takes its ParameterNames from the first parameter of its host, and one
        /// ChildElement entry from every parameter, that first one included.
        /// </summary>
        public static List<PS_Group> ConvertParametersToPSGroups(List<PS_Parameter> parameters)
        {
            List<PS_Group> retVal = new List<PS_Group>();
            int currentElementId = 0;
            PS_Group currentGroup = new PS_Group();
            // Sorting by HostElement puts all parameters of one host next to each other, which the
            // host-change test below relies on.
            foreach (PS_Parameter parameter in parameters.OrderBy(p => p.HostElement).ToList())
            {
                if (parameter.ParameterNames.Count != 0)
                {
                    if (currentElementId != parameter.HostElement)
                    {
                        if (!string.IsNullOrEmpty(currentGroup.SelectionFamily))
                            retVal.Add(currentGroup);

                        currentElementId = parameter.HostElement;
                        currentGroup = new PS_Group();

                        // The first name is split at " (": "Mark (Instance)" gives "Mark" and
                        // "Instance)", so every first name must contain " (" for index 1 to exist.
                        // Text starting with "Instance" reads the value from the host element, and
                        // anything else reads it from the host's type.
                        string[] splitParmeter = parameter.ParameterNames[0].Split(new[] { " (" }, StringSplitOptions.None);
                        Element ele = null;
                        if (splitParmeter[1].StartsWith("Instance"))
                            ele = RevitHelper.GetElement(new ElementId(parameter.HostElement));
                        else
                            ele = RevitHelper.GetElement(RevitHelper.GetElement(new ElementId(parameter.HostElement)).GetTypeId());

                        string key = RevitHelper.GetParameterValue(ele, splitParmeter[0]);

                        // The key joins the parameter value and the host id: value "A1" on host
                        // 12345 gives "A1_12345".
                        currentGroup.SelectionFamily = key + "_" + parameter.HostElement;
                        currentGroup.ParameterNames.AddRange(parameter.ParameterNames);
                    }

                    currentGroup.ChildElements.Add(parameter.ChildElement.ToString());
                }
            }
            // The last group is added here because no later host change triggers it; a group is
            // added only once it has a SelectionFamily.
            if (!string.IsNullOrEmpty(currentGroup.SelectionFamily))
                retVal.Add(currentGroup);

            return retVal;
        }


        /// <summary>
        /// Lists the names of all parameter definitions bound in the current document by walking
        /// its ParameterBindings map; null keys are skipped.
        /// </summary>
        public static List<string> GetProjectParameters()
        {
            List<string> ret = new List<string>();
            DefinitionBindingMapIterator it = RevitLayerGlobal.RevObj.Document.ParameterBindings.ForwardIterator();
            it.Reset();
            while (it.MoveNext())
            {
                Definition val = it.Key;
                if (val != null)
                    ret.Add(val.Name);
            }

            return ret;
        }

        /// <summary>
        /// Same walk as GetProjectParameters, keeping only definitions that
        /// baseLess.GetParameterType reports as YESNO.
        /// </summary>
        public static List<string> GetBooleanProjectParameters()
        {
            List<string> ret = new List<string>();
            DefinitionBindingMapIterator it = RevitLayerGlobal.RevObj.Document.ParameterBindings.ForwardIterator();
            it.Reset();
            while (it.MoveNext())
            {
                Definition val = it.Key;
                if (val != null && baseLess.GetParameterType(val) == RevitParameterType.YESNO)
                    ret.Add(val.Name);
            }

            return ret;
        }

        /// <summary>
        /// Joins the ids from GetSubElements with ';', skips ones already in the string, and always
        /// ends with ';'. An element 100 on level 5 with sub-component 101 on the same level gives
        /// "100;5;101;", because the level id returned again for 101 is skipped.
        /// </summary>
        private static string GetNestedElements(Element element)
        {
            string ret = string.Empty;
            foreach (ElementId e in GetSubElements(element))
            {
                if (!(ret + ";").Contains(e.IntegerValue + ";"))
                {
                    ret += string.IsNullOrEmpty(ret) ? "" : ";";
                    ret += e;
                }
            }

            if (!ret.EndsWith(";"))
                ret += ";";

            return ret;
        }

        /// <summary>
        /// Returns the element's id, its level id when valid, and, for family instances, the same
        /// list for each sub-component at any depth. Duplicates such as a shared level id are left
        /// in, and GetNestedElements removes them.
        /// </summary>
        private static System.Collections.ObjectModel.Collection<ElementId> GetSubElements(Element element)
        {
            System.Collections.ObjectModel.Collection<ElementId> retval = new System.Collections.ObjectModel.Collection<ElementId>();
            retval.Add(element.Id);
            if (element.LevelId != ElementId.InvalidElementId)
                retval.Add(element.LevelId);

            FamilyInstance fam = element as FamilyInstance;
            if (fam != null)
            {
                List<ElementId> lst = fam.GetSubComponentIds().ToList();
                if (lst.Count > 0)
                {
                    foreach (ElementId id in lst)
                    {
                        foreach (ElementId elemId in GetSubElements(RevitHelper.GetElement(element.Document, id)))
                        {
                            retval.Add(elemId);
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Picks a primary element id from a ';'-separated id list. The first pass returns the
        /// first element, in list order, whose category name equals category or whose family name
        /// equals family; with primaryHorizontal it must also point along the global X axis. Only
        /// when primaryHorizontal is set and that pass finds nothing does a second pass accept a
        /// matching element along the global Y axis. Elements without a category are skipped, and
        /// no match returns an empty string.
        /// </summary>
        private static string GetPrimary(string values, string category, string family, bool primaryHorizontal)
        {
            Document doc = RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document;
            // Empty entries are dropped, so the trailing ';' in lists built by GetElementGroups is
            // never parsed; every remaining entry must parse as an integer.
            string[] elIds = values.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            //primary must be from category/family
            foreach (string elid in elIds)
            {
                Element checkEl = RevitHelper.GetElement(new ElementId(int.Parse(elid)));
                if (checkEl.Category == null)
                    continue;

                if (!string.IsNullOrEmpty(category) && category == checkEl.Category.Name ||
                    !string.IsNullOrEmpty(family) && family == RevitHelper.GetFamilyName(checkEl, RevitHelper.GetElement(checkEl.GetTypeId())))
                {
                    if (primaryHorizontal)
                    {
                        // The direction comes from a family instance's transform X axis, or from a
                        // curve element's start-to-end vector flattened onto the XY plane: a curve
                        // from (0,0,0) to (10,0,3) gives (10,0,0). Other elements keep the zero
                        // vector and fail the length check.
                        XYZ basisX = XYZ.Zero;
                        if (checkEl is FamilyInstance)
                        {
                            basisX = (checkEl as FamilyInstance).GetTotalTransform().BasisX;
                        }
                        else if (checkEl.Location is LocationCurve)
                        {
                            Curve curve = (checkEl.Location as LocationCurve).Curve;
                            basisX = (curve.GetEndPoint(1) - curve.GetEndPoint(0));
                            basisX = new XYZ(basisX.X, basisX.Y, 0);
                        }

                        if (basisX.GetLength() > 0 && Util.Util.IsParallelTo(XYZ.BasisX, basisX))
                        {
                            return checkEl.Id.IntegerValue.ToString();
                        }
                    }
                    else
                    {
                        return checkEl.Id.IntegerValue.ToString();
                    }
                }
            }

            if (primaryHorizontal)
            {
                foreach (string elid in elIds)
                {
                    Element checkEl = RevitHelper.GetElement(new ElementId(int.Parse(elid)));
                    if (checkEl.Category == null)
                        continue;

                    if (!string.IsNullOrEmpty(category) && category == checkEl.Category.Name ||
                        !string.IsNullOrEmpty(family) && family == RevitHelper.GetFamilyName(checkEl, RevitHelper.GetElement(checkEl.GetTypeId())))
                    {
                        XYZ basisY = XYZ.Zero;
                        if (checkEl is FamilyInstance)
                        {
                            // This pass also uses the instance's X axis, but tests it against the
                            // global Y axis, so an instance turned 90 degrees about Z can match
                            // here.
                            basisY = (checkEl as FamilyInstance).GetTotalTransform().BasisX;
                        }
                        else if (checkEl.Location is LocationCurve)
                        {
                            Curve curve = (checkEl.Location as LocationCurve).Curve;
                            basisY = (curve.GetEndPoint(1) - curve.GetEndPoint(0));
                            basisY = new XYZ(basisY.X, basisY.Y, 0);
                        }

                        if (basisY.GetLength() > 0 && Util.Util.IsParallelTo(XYZ.BasisY, basisY))
                        {
                            return checkEl.Id.IntegerValue.ToString();
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sorts every non-type element of the active document into groups keyed by the value of
        /// parameterName, or by type or family name for those two special names. It returns a map
        /// from each key to "id;id;...|primaryId", with the suffix only when a primary is found.
        /// The WaitFormCreator shows progress and can stop the scan early; the groups gathered so
        /// far are still returned. Global.ActionCompleted is set before returning.
        /// </summary>
        public static Dictionary<string, string> GetElementGroups(WaitFormCreator wfc, string parameterName, string rangeParameter = "", string condition = "", string category = "", string family = "", bool handOrientation = false, bool primaryHorizontal = false)
        {
            // During the scan, retVal maps key to "ids|primary", and rangeVal maps element id to
            // group number for elements whose range parameter reads "1". retVal2 holds the
            // range-extended groups.
            Dictionary<string, string> retVal = new Dictionary<string, string>();
            Dictionary<string, int> rangeVal = new Dictionary<string, int>();
            Dictionary<string, string> retVal2 = new Dictionary<string, string>();


            using (FilteredElementCollector modelElements = new FilteredElementCollector(RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document))
            {
                IList<Element> elements = modelElements.WhereElementIsNotElementType().ToElements();

                int totalFilterCount = elements.Count;
                int currentFilteredIndex= 0;

                wfc.SetMessage(string.Format(RalneFenResourceManager.GetResourceString("ProgressAnalyzing",Global.Language), currentFilteredIndex, totalFilterCount));

                foreach (Element element in elements)
                {
                    if (wfc.GetAbortStatus)
                        break;
                    
                    Parameter param = null;
                    try
                    {
                        // The two special names need no parameter. For other names the instance
                        // parameter is tried first, and the type's parameter is used when the
                        // instance has none.
                        if (!new[] { "Type Name", "Family Name" }.Contains(parameterName))
                        {
                            param = baseLess.GetParameter(element, parameterName);

                            if (param == null)
                            {
                                // check the type
                                ElementId typeParameterId = element.GetTypeId();
                                if (typeParameterId != null && typeParameterId != ElementId.InvalidElementId)
                                {
                                    Element type = element.Document.GetElement(typeParameterId);
                                    param = baseLess.GetParameter(type, parameterName);
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failed lookup is logged and the element is treated as having no
                        // parameter, so it joins no group.
                        global::RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
                        param = null;
                    }

                    string concatenatedNames = "";
                    string primaryElement = "";

                    if (param != null || new[] { "Type Name", "Family Name" }.Contains(parameterName))
                    {
                        string groupId = string.Empty;

                        //get the element if it is a family
                        Element type = RevitHelper.GetElement(element.GetTypeId());
                        if (type != null)
                        {
                            switch (parameterName)
                            {
                                case "Type Name":
                                    groupId = type.Name;
                                    break;
                                case "Family Name":
                                    groupId = RevitHelper.GetFamilyName(element, type);
                                    break;
                                default:
                                    // Spaces are removed from the value, so "Level 1" and "Level1"
                                    // fall into the same group.
                                    groupId = GetParameterValue(param).Replace(" ", "");
                                    break;
                            }
                        }
                        else
                        {
                            //not a family
                            switch (parameterName)
                            {
                                // Without a type, the special names leave groupId empty, and the
                                // empty-value check below skips the element.
                                case "Type Name":
                                    break;
                                case "Family Name":
                                    break;
                                default:
                                    groupId = GetParameterValue(param).Replace(" ", "");
                                    break;
                            }
                        }

                        // Family instances get "_Hand" when the Z part of HandOrientation, rounded
                        // to 6 places, is not zero, and "_NoHand" otherwise; other elements get no
                        // suffix.
                        if (handOrientation)
                            if (element is FamilyInstance)
                                groupId += (Math.Round((element as FamilyInstance).HandOrientation.Z, 6) != 0) ? "_Hand" : "_NoHand";

                        // A value holding ';' puts the element into one group per part: "A;B" puts
                        // it in groups A and B.
                        string[] ids = groupId.Split(';');
                        int intVal = 0;
                        // Range data is gathered only for a single whole-number value; a suffixed
                        // value such as "12_Hand" does not parse, so it is skipped.
                        if (ids.Count() == 1 && !string.IsNullOrEmpty(rangeParameter) && int.TryParse(ids[0], out intVal))
                        {
                            Parameter rp = null;
                            try
                            {
                                rp = baseLess.GetParameter(element, rangeParameter);
                            }
                            catch (Exception ex)
                            {
                                global::RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
                                rp = null;
                            }

                            if (rp != null)
                            {
                                // Elements whose range parameter reads "1" are recorded with their
                                // group number, to be added to higher-numbered groups after the
                                // scan.
                                if (GetParameterValue(rp).ToUpperInvariant() == "1")
                                {
                                    rangeVal.Add(element.Id.IntegerValue.ToString(), intVal);
                                }

                                //save as primary element
                                if (element.Category != null && category == element.Category.Name || family == RevitHelper.GetFamilyName(element, RevitHelper.GetElement(element.GetTypeId())))
                                    primaryElement = element.Id.IntegerValue.ToString();
                            }
                        }

                        foreach (string v in ids)
                        {
                            // Apply filtering conditions
                            if (!string.IsNullOrEmpty(condition) && !UtilsHelper.CheckCondition(v, condition))
                                continue;

                            // Empty values and elements without a category add to no group.
                            if (string.IsNullOrEmpty(v) || element.Category == null)
                                continue;

                            //get new primary element
                            if (!string.IsNullOrEmpty(category) && category == element.Category.Name ||
                                    !string.IsNullOrEmpty(family) && family == RevitHelper.GetFamilyName(element, RevitHelper.GetElement(element.GetTypeId())))
                                primaryElement = element.Id.IntegerValue.ToString();


                            // The element's own id, its level and its nested sub-components all
                            // join the group.
                            string subIds = GetNestedElements(element);

                            // An existing entry is split at '|' so new ids go into the id part; a
                            // primary already stored there wins over the one found for this
                            // element.
                            if (retVal.ContainsKey(v))
                            {
                                if (retVal.TryGetValue(v, out concatenatedNames))
                                {
                                    //split into groups, to get primarys and elements
                                    string[] splitGrp = concatenatedNames.Split('|');

                                    concatenatedNames = splitGrp[0];
                                    primaryElement = splitGrp.Count() > 1 ? splitGrp[1] : primaryElement;

                                    if (!(concatenatedNames + ";").Contains(element.Id.IntegerValue + ";"))
                                    {
                                        concatenatedNames += string.IsNullOrEmpty(concatenatedNames) ? "" : ";";
                                        concatenatedNames += element.Id.IntegerValue;

                                    }
                                }
                                else
                                    concatenatedNames = element.Id.IntegerValue.ToString();

                                if (!string.IsNullOrEmpty(subIds))
                                {
                                    string[] elIds = subIds.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < elIds.Length; i++)
                                    {
                                        string elid = elIds[i];

                                        if (!(concatenatedNames + ";").Contains(elid + ";"))
                                        {
                                            concatenatedNames += string.IsNullOrEmpty(concatenatedNames) ? "" : ";";
                                            concatenatedNames += elid;
                                        }
                                    }
                                }

                                concatenatedNames += string.IsNullOrEmpty(primaryElement) ? "" : "|" + primaryElement;
                                retVal[v] = concatenatedNames;
                            }
                            else
                            {
                                // A new entry starts with the element id, followed by its sub-ids
                                // without its own: element 100 with sub-ids "100;5;101;" and
                                // primary 100 gives "100;5;101;|100".
                                retVal.Add(v, (element.Id.IntegerValue + (string.IsNullOrEmpty(subIds) ? "" : ";") + subIds.Replace(element.Id.IntegerValue + ";", "") + (string.IsNullOrEmpty(primaryElement) ? "" : "|" + primaryElement)).Replace(";;", ";"));
                            }
                        }
                    }

                    currentFilteredIndex++;
                    // Progress advances once per element, including elements that joined no group.
                    wfc.SetMessage(string.Format(RalneFenResourceManager.GetResourceString("ProgressAnalyzing", Global.Language), currentFilteredIndex, totalFilterCount));
                }
            }

            Dictionary<string, string> sortedGroups = new Dictionary<string, string>();

            // The primary stored during the scan is dropped, and GetPrimary chooses again over
            // each group's full id list.
            if (string.IsNullOrEmpty(rangeParameter))
            {
                foreach (var item in retVal)
                {
                    string elements = string.Empty;
                    string primary = string.Empty;

                    elements = item.Value.Split('|')[0].Replace(";;", ";");
                    primary = GetPrimary(elements, category, family, primaryHorizontal);

                    elements += string.IsNullOrEmpty(primary) ? "" : "|" + primary;
                    sortedGroups.Add(item.Key, elements);
                }
            }
            else
            {
                foreach (var item in retVal)
                {
                    int gVal = 0;
                    // In range mode, only groups whose key is a whole number are returned.
                    if (int.TryParse(item.Key, out gVal))
                    {
                        string rangeElements = string.Empty;
                        string primary = string.Empty;

                        // Each group takes in every range element whose number is below its own:
                        // with range elements 200 at 2 and 300 at 5, group "4" gains 200 but not
                        // 300.
                        List<KeyValuePair<string, int>> filteredList = rangeVal.Where(m => m.Value < gVal).ToList();

                        string[] splitVal = item.Value.Split('|');

                        rangeElements = splitVal[0];
                        primary = splitVal.Length > 1 ? splitVal[1] : primary;

                        foreach (KeyValuePair<string, int> valuePair in filteredList)
                        {
                            if (!(rangeElements + ";").Contains(valuePair.Key + ";"))
                            {
                                rangeElements += string.IsNullOrEmpty(rangeElements) ? "" : ";";
                                rangeElements += valuePair.Key;
                            }
                        }

                        rangeElements += string.IsNullOrEmpty(primary) ? "" : "|" + primary;
                        retVal2.Add(item.Key, rangeElements);
                    }
                }

                foreach (var item in retVal2)
                {
                    string elements = string.Empty;
                    string primary = string.Empty;

                    // The primary carried in retVal2 is replaced here as well, by the one
                    // GetPrimary finds for the extended list.
                    elements = item.Value.Split('|')[0];
                    primary = GetPrimary(elements.Replace(";;", ";"), category, family, primaryHorizontal);

                    elements += string.IsNullOrEmpty(primary) ? "" : "|" + primary;
                    sortedGroups.Add(item.Key, elements);
                }
            }

            Global.ActionCompleted = true;
            return sortedGroups;
        }

        /// <summary>
        /// When an entry for name exists, replaces its "|..." part with the selection and keeps the
        /// rest of the '#'-separated list. Otherwise it appends the entry "name:|selection". Errors
        /// are logged and the input returned.
        /// </summary>
        public static string SaveProjectRange(string name, string selection, string eData)
        {
            try
            {
                // A match counts only at the start or right after '#', so names that end with name
                // are not changed; the '#' put in front keeps the index that of name in eData.
                if (("#" + eData).Contains("#" + name + ":"))
                {
                    int startIndex = 0;
                    int endIndex = 0;
                    string savedString = "";

                    startIndex = ("#" + eData).IndexOf("#" + name + ":");
                    // The next '#' after the entry's start ends the entry; -1 means the entry is
                    // the last one and runs to the end of eData.
                    endIndex = eData.IndexOf("#", startIndex);

                    // Only the entry text before its first '|' is kept, so the name and the part
                    // before '|' survive. With eData "A:x|1#B:y|2", name B and selection 9, curVal
                    // is "B:y" and the result is "A:x|1#B:y|9".
                    string curVal = eData.Substring(startIndex, (endIndex < 0 ? eData.Length : endIndex) - startIndex).Split('|')[0];
                    savedString = eData.Substring(0, startIndex);
                    savedString = savedString + curVal + "|" + selection;

                    // When no entry follows, endIndex is -1 and nothing is appended.
                    if (endIndex > 1)
                        savedString += eData.Substring(endIndex);

                    eData = savedString;
                }
                else
                {
                    // A null or empty eData gets no leading '#', so null gives just
                    // "name:|selection".
                    if (!string.IsNullOrEmpty(eData))
                        eData += "#";

                    eData = eData + name + ":|" + selection;
                }
            }
            catch (Exception ex)
            {
                global::RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            return eData;
        }

        /// <summary>
        /// Writes the entry "name:selection|primaryElement" into the '#'-separated list, replacing
        /// the whole entry with that name if it exists and appending it otherwise. The name is
        /// matched at the start of eData or right after a '#', so a name that merely ends with name
        /// is not touched. A null eData throws inside the try, is logged, and null is returned.
        /// </summary>
        public static string SaveRange(string name, string selection, string primaryElement, string eData)
        {
            try
            {
                if (eData.StartsWith(name + ":"))
                {
                    int startIndex = 0;
                    int endIndex = 0;
                    string savedString = "";

                    startIndex = eData.IndexOf(name + ":");
                    endIndex = eData.IndexOf("#", startIndex);

                    // The text before the entry is kept and the entry is rebuilt in full:
                    // "A:1|5#B:2|6" with name A, selection 3 and primary 7 becomes "A:3|7#B:2|6".
                    savedString = eData.Substring(0, startIndex);
                    savedString = savedString + name + ":" + selection + "|" + primaryElement;

                    if (endIndex > 1)
                        savedString += eData.Substring(endIndex);

                    eData = savedString;
                }
                else if (eData.Contains("#" + name + ":"))
                {
                    int startIndex = 0;
                    int endIndex = 0;
                    string savedString = "";

                    // The +1 steps past the '#', so the '#' stays in the kept prefix.
                    startIndex = eData.IndexOf("#" + name + ":") + 1;
                    endIndex = eData.IndexOf("#", startIndex);

                    savedString = eData.Substring(0, startIndex);
                    savedString = savedString + name + ":" + selection + "|" + primaryElement;

                    if (endIndex > 1)
                        savedString += eData.Substring(endIndex);

                    eData = savedString;
                }
                else
                {
                    if (!string.IsNullOrEmpty(eData))
                        eData += "#";

                    eData = eData + name + ":" + selection + "|" + primaryElement;
                }
            }
            catch (Exception ex)
            {
                global::RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            return eData;
        }

        /// <summary>
        /// Returns a parameter's value as text, or an empty string for a null parameter, an unset
        /// string, or a storage type not listed. Integers and element ids use invariant formatting,
        /// and element ids give their integer value.
        /// </summary>
        public static string GetParameterValue(Parameter parameter)
        {
            string ret = "";

            if (parameter != null)
            {
                switch (parameter.StorageType)
                {
                    case StorageType.String:
                        ret = parameter.AsString();
                        break;
                    case StorageType.Double:
                        // Doubles use the display string from AsValueString, passed through
                        // ParameterEditing.ExtractValue, so the result follows the document's
                        // display units rather than the stored internal value.
                        string retNum = parameter.AsValueString();
                        retNum = ParameterEditing.ExtractValue(retNum);
                        // When the last comma comes after the last dot, the comma is taken as the
                        // decimal mark: "1.234,5" becomes "1234.5", while "1,234.5" is left
                        // unchanged.
                        if (retNum.LastIndexOf(",", StringComparison.Ordinal) > retNum.LastIndexOf(".", StringComparison.Ordinal))
                        {
                            retNum = retNum.Replace(".", "");
                            retNum = retNum.Replace(",", ".");
                        }
                        ret = retNum;
                        break;
                    case StorageType.Integer:
                        ret = parameter.AsInteger().ToString(CultureInfo.InvariantCulture);
                        break;
                    case StorageType.ElementId:
                        ret = parameter.AsElementId().IntegerValue.ToString(CultureInfo.InvariantCulture);
                        break;
                }
            }

            // Any null result, such as from AsString, becomes an empty string here, so the method
            // never returns null.
            if (!string.IsNullOrEmpty(ret))
                return ret;

            return string.Empty;
        }
        #endregion
    }
}
