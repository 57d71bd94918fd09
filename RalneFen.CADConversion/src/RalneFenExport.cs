/*
 * Exports a Revit selection to a .mmex file. Export2Techline takes the working set from the
 * pre-selection or, if that is empty, prompts the user to pick objects, then shows the export
 * settings dialog. If the user confirms, it stores the set in WorkingSet and calls
 * ExportToTechline, which asks for a target path and passes the set to ExportTL.ExportXML. The
 * settings dialog is filled either from the selection itself or from document-wide lists of MEP
 * curve types, system types and pipe materials built by the private lookup methods. WorkingSet is
 * the state the two export steps share, so it must be assigned before ExportToTechline runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using RalneFen.Drawing;
using RalneFen.RevitLayer;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.WinRegistry;

using Obsatia.Technics.Catalog;

using MaterialController = RalneFen.RevitLayer.MaterialController;

namespace RalneFen.CADConversion
{
    public class RalneFenExport
    {
        #region - Private fields -
        /// <summary>
        /// Supplies the active document to ExportToTechline, ExportTL and both lookup methods,
        /// while Export2Techline and the dialogs reach Revit through RevitLayerGlobal.RevObj
        /// instead.
        /// </summary>
        private UIApplication m_uiApplication;
        #endregion

        #region - Public properties -
        /// <summary>
        /// Written by Export2Techline just before export; ExportToTechline returns Failed while
        /// this is null.
        /// </summary>
        private ObjectFilter m_workingSet;
        public ObjectFilter WorkingSet
        {
            get { return m_workingSet; }
            set { m_workingSet = value; }
        }
        #endregion

        #region - Constructors -
        public RalneFenExport(UIApplication uiApplication)
        {
            m_uiApplication = uiApplication;
        }
        #endregion

        #region - Methods: Public -
        /// <summary>
        /// Returns Cancelled when no objects are gathered or the settings dialog is cancelled;
        /// otherwise it returns whatever ExportToTechline reports (Succeeded or Failed).
        /// </summary>
        public Result Export2Techline()
        {
            Result result = Result.Cancelled;
            UIApplication uiApplication = RevitLayerGlobal.RevObj.UIApplication;
            // Stays true only when the pre-selection supplied objects; it later decides how the
            // working set is rebuilt after the dialog.
            bool selectionMendatory = true;

            PreSelection preSelection = new PreSelection(uiApplication.ActiveUIDocument);
            if (preSelection == null)
            {
                return result;
            }

            ObjectFilter workingSet = preSelection.GetWorkingSet(false);
            if (workingSet == null || workingSet.Count.Equals(0))
            {
                selectionMendatory = false;
                // Allow user to select objects
                DrawingManager drawingManager = new DrawingManager(uiApplication.ActiveUIDocument);
                // The manager's set is emptied before prompting, so afterwards it holds only what
                // the user picks now.
                drawingManager.WorkingSet.Clear();
                drawingManager.SelectSet(string.Format(RalneFenResourceManager.GetResourceString("SelectItem"), ""), false);
                workingSet = drawingManager.WorkingSet;
            }


            // Also catches the case where the user picked nothing at the prompt.
            if (workingSet == null || workingSet.Count.Equals(0))
            {
                return result;
            }

            // The dialog receives this same ObjectFilter instance, so after it closes the set may
            // no longer be exactly what was passed in.
            DialogResult exportSettingResut = SetExportSettings(workingSet);
            if (exportSettingResut == DialogResult.Cancel)
            {
                return Result.Cancelled;
            }

            // If exportSettingResut is not cancelled and not yes (used outside op Selection), we must 'restore' work set from preSelection!
            if (exportSettingResut == DialogResult.Yes)
            {
                // Pre-selected objects are read again from PreSelection. Objects picked at the
                // prompt are rebuilt as new DrawingObjects from their element ids, in a new
                // filter. Any non-cancel result other than Yes exports the set as it came back
                // from the dialog.
                if (selectionMendatory)
                {
                    workingSet = preSelection.GetWorkingSet(false);
                }
                else
                {
                    ObjectFilter wsCopy = new ObjectFilter();
                    foreach (DrawingObject o in workingSet)
                    {
                        wsCopy.Add(new DrawingObject(o.ElementId));
                    }
                    workingSet = wsCopy;
                }
            }

            //export the work set
            WorkingSet = workingSet;
            // ExportToTechline reads m_workingSet, which the property assignment above has just
            // set.
            result = this.ExportToTechline();

            return result;

        }
        public Result ImportTechline()
        {
            return Result.Cancelled;
        }
        #endregion

        #region - Methods: Private -

        #region -- Setting --

        /// <summary>
        /// For a null or empty set the dialog lists every MEP curve type (no duct shape filter),
        /// every system type (no discipline filter) and all pipe materials. Otherwise it gets the
        /// set and derives the used pipe types from it. The using block disposes the dialog only
        /// after its result has been read.
        /// </summary>
        private DialogResult SetExportSettings(ObjectFilter workingSet)
        {
            DialogResult result = DialogResult.OK;
            using (ExportSettings exportSettings = new ExportSettings())
            {

                exportSettings.WorkingDocument = RevitLayerGlobal.RevObj.Document;
                if (workingSet == null || workingSet.Count.Equals(0))
                {
                    exportSettings.UsedMepCurveTypesNVC = this.GetAvailableMepCurveTypes(null, 0, false);
                    exportSettings.UsedMepSystemTypesNVC = this.GetAvailableMepSystemTypes(null);
                    exportSettings.UsedRvtMaterialsNVC = MaterialController.GetAvailablePipeMaterialTypes(RevitLayerGlobal.RevObj.Document);
                }
                else
                {
                    exportSettings.WorkingSet = workingSet;
                    exportSettings.SetUsedPipeTypesFromSelection();
                }
                result = exportSettings.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
            }
            return result;

        }

        #endregion

        #region -- Export --
        /// <summary>
        /// Returns Failed when there is no working set, when the save dialog is not confirmed with
        /// OK, or when ExportXML reports false.
        /// </summary>
        private Result ExportToTechline()
        {
            Result result = Result.Failed;

            if (m_workingSet == null)
            {
                return result;
            }

            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "mmex";
            // Suggests the document title with ".rvt" removed, e.g. "Office.rvt" becomes "Office";
            // Replace removes every occurrence, not only a trailing one.
            saveDialog.FileName = m_uiApplication.ActiveUIDocument.Document.Title.Replace(".rvt", "");
            saveDialog.Filter = "RalneFen Model export (*.mmex)|*.mmex";
            saveDialog.OverwritePrompt = true;

            if (saveDialog.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) != DialogResult.OK)
            {
                return result;
            }

            string fileName = saveDialog.FileName;

            // The save dialog has already asked before overwriting, so any existing file is
            // removed and ExportXML starts with no file at that path.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            ExportTL exportTL = new ExportTL(m_uiApplication);
            exportTL.WorkingSet = m_workingSet;

            bool exportOK = exportTL.ExportXML(fileName);

            if (!exportOK)
            {
                return result;
            }

            return Result.Succeeded;
        }
        #endregion

        #region -- Object Selection --

        /// <summary>
        /// A null elementType falls back to MEPCurveType, and elements that are not MEPCurveType
        /// are skipped. The result pairs each type name with its integer element id. shapeValue is
        /// only compared when isDuct is true.
        /// </summary>
        private NameValueCollection GetAvailableMepCurveTypes(Type elementType, int shapeValue, bool isDuct)
        {
            NameValueCollection nvc = new NameValueCollection();
            if (elementType == null)
            {
                elementType = typeof(MEPCurveType);
            }
            // Get all valid element types
            List<Element> elements = RvtInterface.GetTypedElements(m_uiApplication.ActiveUIDocument.Document, elementType);
            // pipe types must be constructed from items in the list
            foreach (Element el in elements)
            {
                MEPCurveType mepCurveType = el as MEPCurveType;
                if (mepCurveType == null)
                {
                    continue;
                }
                if (isDuct)
                {
                    // is this a round duct?
                    int shapeValueFromFile = -1;
                    // The shape code is cached in the registry under "MepCurveTypes\<type name>",
                    // value "Shape". If nothing is stored, the default "-1" parses to -1, so the
                    // code is computed from the document instead. A string that fails to parse
                    // leaves 0, not -1, and 0 is then used as the shape.
                    Int32.TryParse(DalrivikRegistry.GetRegValue("MepCurveTypes\\" + mepCurveType.Name, "Shape", "-1"), out shapeValueFromFile);
                    if (shapeValueFromFile.Equals(-1))
                    {
                        shapeValueFromFile = RvtInterface.GetShapeValueForMepSystemType(m_uiApplication.ActiveUIDocument.Document, mepCurveType);
                    }
                    // The value is written back on every call, even when it was just read, so
                    // later calls find it stored and skip the document lookup.
                    DalrivikRegistry.SetRegValue("MepCurveTypes\\" + mepCurveType.Name, "Shape", shapeValueFromFile.ToString());
                    if (!shapeValueFromFile.Equals(shapeValue))
                    {
                        continue;
                    }
                }
                // When several types share a name, only the first one's id is kept.
                if (!nvc.Contains(mepCurveType.Name))
                {
                    NameValue item = new NameValue(mepCurveType.Name, mepCurveType.Id.IntegerValue);
                    nvc.Add(item);
                }
            }
            return nvc;
        }
        private NameValueCollection GetAvailableMepSystemTypes(Type elementType)
        {
            // With DisciplineFilter.None there is no prefix, no hide list and no classification
            // filter, so every system type is listed once per name.
            return GetAvailableMepSystemTypes(elementType, DisciplineFilter.None);
        }
        private NameValueCollection GetAvailableMepSystemTypes(Type elementType, DisciplineFilter disciplineFilter)
        {
            NameValueCollection nvc = new NameValueCollection();
            if (elementType == null)
            {
                elementType = typeof(MEPSystemType);
            }
            // Get all MEPSystemType
            List<Element> elements = RvtInterface.GetTypedElements(m_uiApplication.ActiveUIDocument.Document, elementType);
            string startsWith = "";
            // The classname will represent the discipline Value
            IList<string> containsClass = new List<string>();
            // Hide all other disciplines
            List<string> hideOtherDisciplines = new List<string>() { "52_", "53_", "54_", "55_", "56_", "57_", "65_" };
            // The possible classifications of the system
            List<MEPSystemClassification> mepSystemClassifications = new List<MEPSystemClassification>();
            // Set valid (sub) discipline stings and remove discipline form hide list
            if (disciplineFilter != DisciplineFilter.None && disciplineFilter != DisciplineFilter.Undefined)
            {
                // The prefix is the filter's GetHashCode as text plus "_", and the switch compares
                // the same text with the discipline numbers. For example, 53 gives "53_", removes
                // "53_" from the hide list, adds the word "water" and adds both domestic water
                // classifications.
                startsWith = disciplineFilter.GetHashCode().ToString() + "_";
                if (hideOtherDisciplines.Contains(startsWith))
                {
                    hideOtherDisciplines.Remove(startsWith);
                }
                // A filter value with no case here (for example 57) leaves the word and
                // classification lists empty, so only names starting with its prefix pass, with no
                // classification check.
                switch (disciplineFilter.GetHashCode().ToString())
                {
                    case "52":
                        containsClass.Add("afvoer"); containsClass.Add("riool"); containsClass.Add("riole"); containsClass.Add("sanitary");
                        mepSystemClassifications.Add(MEPSystemClassification.Vent);
                        mepSystemClassifications.Add(MEPSystemClassification.Sanitary);
                        break;
                    case "53":
                        containsClass.Add("water");
                        mepSystemClassifications.Add(MEPSystemClassification.DomesticColdWater);
                        mepSystemClassifications.Add(MEPSystemClassification.DomesticHotWater);
                        break;
                    case "54":
                        containsClass.Add("gas");
                        mepSystemClassifications.Add(MEPSystemClassification.OtherPipe);
                        break;
                    case "55":
                        containsClass.Add("koel");
                        mepSystemClassifications.Add(MEPSystemClassification.ReturnHydronic);
                        mepSystemClassifications.Add(MEPSystemClassification.SupplyHydronic);
                        mepSystemClassifications.Add(MEPSystemClassification.OtherPipe);
                        break;
                    case "56":
                        containsClass.Add("cv");
                        containsClass.Add("hydronic");
                        mepSystemClassifications.Add(MEPSystemClassification.ReturnHydronic);
                        mepSystemClassifications.Add(MEPSystemClassification.SupplyHydronic);
                        break;
                    case "65":
                        containsClass.Add("sprinkler");
                        containsClass.Add("fire");
                        mepSystemClassifications.Add(MEPSystemClassification.FireProtectDry);
                        mepSystemClassifications.Add(MEPSystemClassification.FireProtectOther);
                        mepSystemClassifications.Add(MEPSystemClassification.FireProtectPreaction);
                        mepSystemClassifications.Add(MEPSystemClassification.FireProtectWet);
                        break;

                }
            }
            // clear hide list 'due to' undifined
            if (disciplineFilter == DisciplineFilter.None)
            {
                // For Undefined the full hide list stays and no prefix is set, so every type whose
                // name starts with any of the seven prefixes is dropped.
                hideOtherDisciplines = null;
            }
            // add all found items to a list
            foreach (Element el in elements)
            {
                MEPSystemType mepSystemType = el as MEPSystemType;
                if (mepSystemType == null)
                {
                    continue;
                }

                // A type must pass three checks in turn: prefix or known word, not another
                // discipline's prefix, and a matching classification when one is listed.
                bool AddItem = true;

                // starts with the discipline (filter on: req'ment 'discipline': (52, 53, 54, 55, 56, 57, 65)_Type)
                if (!string.IsNullOrEmpty(startsWith) && !mepSystemType.Name.StartsWith(startsWith))
                {
                    // A name without the prefix still passes if its lower-cased text contains a
                    // listed word: under filter 52, "Afvoersysteem" becomes "afvoersysteem", which
                    // contains "afvoer".
                    bool foundKnownDisciplineNameSuffix = false; // search for known names like Afvoersysteem
                    foreach (string classType in containsClass)
                    {
                        if (mepSystemType.Name.ToLower().Contains(classType))
                        {
                            foundKnownDisciplineNameSuffix = true;
                            break;
                        }
                    }
                    if (!foundKnownDisciplineNameSuffix)
                    {
                        AddItem = false;
                    }
                }
                // Hide items that start with a prefix fro other disciplines 
                if (AddItem && hideOtherDisciplines != null)
                {
                    // This can drop names admitted by the word match: under filter 53, "52_Water"
                    // contains "water" but starts with "52_", so it is hidden.
                    foreach (string deny in hideOtherDisciplines)
                    {
                        if (mepSystemType.Name.StartsWith(deny))
                        {
                            AddItem = false;
                            break;
                        }
                    }
                }
                // Filter item with classification, the item will be added if it meets one
                if (AddItem && mepSystemClassifications.Count > 0)
                {
                    // The type's SystemClassification must equal one listed value. Under filter
                    // 53, "53_X" with Sanitary classification is dropped even though its prefix
                    // matches.
                    bool foundClassification = false;
                    foreach (MEPSystemClassification mepSystemClassification in mepSystemClassifications)
                    {
                        if (mepSystemType.SystemClassification == mepSystemClassification)
                        {
                            foundClassification = true; break;
                        }
                    }
                    if (!foundClassification)
                    {
                        AddItem = false;
                    }
                }

                // Add item if not exists
                if (AddItem && !nvc.Contains(mepSystemType.Name))
                {
                    // Keyed by name as in the curve type list, so the first matching type with a
                    // given name wins.
                    NameValue item = new NameValue(mepSystemType.Name, mepSystemType.Id.IntegerValue);
                    nvc.Add(item);
                }
            }
            return nvc;
        }
        #endregion

        #endregion
    }
}
