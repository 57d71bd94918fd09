/*
 * Exports the active Revit model's editable families as .rfa files, one folder per category beside
 * the model file. SaveFamilies takes the families of the selected family instances, or every
 * family in the model when that yields none. It opens each one for editing, optionally strips
 * lookup-driven formulas inside a transaction, saves a copy (and optionally a thumbnail), then
 * closes the family document without saving. RemoveLookupTableFormulas must run inside that open
 * transaction: it rewrites connector size formulas, then clears two built-in size parameters on
 * every type.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RalneFen.Revit20xx;
using RalneFen.Definitions;
using RalneFen.General;

namespace RalneFen.RevitLayer
{
    using Logging = RalneFen.Logging.Logging;
    public static class ProjectHelper
    {
        /// <summary>
        /// removeLookupTables only affects families in three specific categories; saveThumbnails
        /// reads each .rfa after it has been written.
        /// </summary>
        public static void SaveFamilies(bool removeLookupTables, bool saveThumbnails)
        {
            Document doc = RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document;
            // Assumes the model has been saved and its path contains a '.'; for
            // "C:\Models\Plant.rvt" the folder becomes "C:\Models\Plant". An unsaved model has an
            // empty path, so nothing is exported and the user is asked to save it first.
            if (string.IsNullOrEmpty(doc.PathName))
            {
                TaskDialog.Show("Save Families", "Save the model before exporting families.");
                return;
            }
            String familiesFolder = doc.PathName.Substring(0, doc.PathName.LastIndexOf('.'));

            var selection = new Selection(RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument);
            IList<Element> selectedElements = selection.GetSelectedElements();

            IList<Element> elements = new List<Element>();
            if (selectedElements != null && selectedElements.Count > 0)
            {
                foreach (var element in selectedElements)
                {
                    // Only family instances contribute; other selected elements are ignored, and
                    // several instances of one family add it once thanks to the Contains check.
                    if (element is FamilyInstance)
                    {
                        Family fFamily = (element as FamilyInstance).Symbol.Family;
                        if (!elements.Contains(fFamily))
                            elements.Add(fFamily);
                    }
                }
            }

            using (ElementClassFilter elementClassFilter = new ElementClassFilter(typeof(Family)))
            using (FilteredElementCollector col = new FilteredElementCollector(doc))
            {
                // A null selection, an empty one or one without family instances falls back to
                // every family in the model.
                if (elements.Count.Equals(0))
                    elements = col.WherePasses(elementClassFilter).ToElements();

                foreach (Element e in elements)
                {
                    try
                    {
                        // The cast holds for both sources, since each list contains only Family
                        // objects.
                        Family fam = (Family)e;
                        // Families that can't be opened with EditFamily are skipped, and so are
                        // unnamed ones, because the name becomes the file name.
                        if (fam.IsEditable)
                        {
                            if (string.IsNullOrEmpty(fam.Name)) continue;

                            // EditFamily opens a separate family document, so formula edits reach
                            // only the exported file; the Close(false) below drops them instead of
                            // loading them back.
                            using (Document familyDoc = doc.EditFamily(fam))
                            {
                                Category cat = baseLess.GetFamilyCategory(fam);
                                // A family whose category can't be resolved is opened and closed
                                // but not exported.
                                if (cat != null)
                                {
                                    // CREATE SUBDIR TO SAVE WITH CATEGORY NAME
                                    if (!Directory.Exists(familiesFolder)) Directory.CreateDirectory(familiesFolder);
                                    if (!Directory.Exists(Path.Combine(familiesFolder, cat.Name))) Directory.CreateDirectory(Path.Combine(familiesFolder, cat.Name));

                                    // remove lookup tables about diameters
                                    if (removeLookupTables)
                                    {
                                        // Formula stripping is limited to these three category
                                        // ids; families in other categories are saved unchanged.
                                        if (cat.Id.IntegerValue.Equals(-2008049) || cat.Id.IntegerValue.Equals(-2008010) || cat.Id.IntegerValue.Equals(-2008126))
                                        {
                                            // Family parameter edits need an open transaction on
                                            // the family document; the boolean returned by
                                            // RemoveLookupTableFormulas is not used here.
                                            using (var tr = new Transaction(familyDoc, "remove lookup formulas"))
                                            {
                                                tr.Start();
                                                RemoveLookupTableFormulas(familyDoc);
                                                tr.Commit();
                                            }
                                        }
                                    }

                                    // save into this directory
                                    string sPath = Path.Combine(familiesFolder, cat.Name, fam.Name + ".rfa");
                                    // For family "Elbow" in category "Pipe Fittings", the target
                                    // is the model folder + "\Pipe Fittings\Elbow.rfa".
                                    RevitHelper.FamilySaveAs(familyDoc, sPath);
                                    if (saveThumbnails)
                                        Thumbnail.Extract(sPath);
                                }

                                familyDoc.Close(false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one family is logged and the loop moves on to the next;
                        // that family is not exported, and its document is still disposed by the
                        // using block.
                        Logging.ForApp("RalneFen").LogException(ex);
                    }
                }
            }

            // Shown after the loop even when some families failed and were only logged.
            using (TaskDialog taskDialog = new TaskDialog("Saved Succesfully"))
            {
                taskDialog.MainInstruction = "Families Saved";
                taskDialog.MainIcon = TaskDialogIcon.TaskDialogIconNone;
                taskDialog.CommonButtons = TaskDialogCommonButtons.Ok;
                taskDialog.Show();
            }

            return;
        }

        /// <summary>
        /// Returns true only when at least one lookup formula was cleared, and false at once for
        /// null or non-family documents.
        /// </summary>
        private static bool RemoveLookupTableFormulas(Document famDoc)
        {
            bool hasformulaRemove = false;

            if ((famDoc == null) || (!famDoc.IsFamilyDocument))
                return hasformulaRemove;

            FamilyManager familyParamManager = famDoc.FamilyManager;

            // None of the patterns are anchored, so they also match inside longer names. The
            // connector digit is 1 to 9, and the letters after the underscore match in either
            // case.
            Regex xIMRegex = new Regex("con [1-9]_[iI][mM]");

            Regex xDNRegex = new Regex("con [1-9]_[dD][nN].*");

            Regex xRNRegex = new Regex("con [1-9]_[rR][nN].*");

            try
            {
                foreach (FamilyParameter fp in familyParamManager.Parameters)
                {
                    // DN is tested before RN and before the lookup branch, so a DN parameter never
                    // has its formula cleared. A DN parameter that has a formula is redefined from
                    // its RN partner: "con 1_DN" becomes "con 1_RN * 2", and "con 2_dn" becomes
                    // "con 2_rn * 2", because only the D is swapped and its case is kept. This
                    // does not set the flag.
                    if (xDNRegex.IsMatch(fp.Definition.Name))
                    {
                        if (!string.IsNullOrEmpty(fp.Formula))
                            familyParamManager.SetFormula(fp, Regex.Replace(fp.Definition.Name, "(?<=con [1-9]_)[dD](?=[nN])", m => m.Value == "d" ? "r" : "R") + " * 2");
                    }
                    else if (xRNRegex.IsMatch(fp.Definition.Name))
                    {
                        // RN parameters lose their formula even when they have none, leaving them
                        // as plain values that the rewritten DN formulas read.
                        familyParamManager.SetFormula(fp, null);
                    }
                    else if (!string.IsNullOrEmpty(fp.Formula))
                    {
                        // Matching is case-insensitive. Only this branch sets the flag that
                        // triggers the per-type reset below.
                        if (fp.Formula.ToLower().Contains("text_file_lookup") || fp.Formula.ToLower().Contains("size_lookup"))
                        {
                            familyParamManager.SetFormula(fp, null);
                            if (xIMRegex.IsMatch(fp.Definition.Name))
                            {
                                // After its lookup formula is gone, an IM parameter is set to zero
                                // instead of keeping a stale value.
                                familyParamManager.Set(fp, 0d);
                            }
                            hasformulaRemove = true;
                        }
                        else
                        {
                            // IsCustom is matched exactly and cleared without setting the flag.
                            if (fp.Definition.Name.Equals("IsCustom"))
                            {
                                familyParamManager.SetFormula(fp, null);
                            }
                        }
                    }
                }

                if (hasformulaRemove)
                {
                    // FamilyManager.Set writes only to the current type, so each type is made
                    // current in turn, and the original type is restored afterwards.
                    FamilyType curFamType = familyParamManager.CurrentType;
                    foreach (FamilyType thistype in familyParamManager.Types)
                    {
                        familyParamManager.CurrentType = thistype;
                        // Missing parameters come back null and are skipped, so families without
                        // these built-ins are left alone.
                        FamilyParameter fpDimText = baseLess.GetFamilyManagerParameter(familyParamManager, RevitBuiltInParameter.MECH_FLOW);
                        if (fpDimText != null)
                            familyParamManager.Set(fpDimText, string.Empty);

                        FamilyParameter fpDimValue = baseLess.GetFamilyManagerParameter(familyParamManager, RevitBuiltInParameter.RBS_CALCULATED_SIZE);
                        if (fpDimValue != null)
                            familyParamManager.Set(fpDimValue, 0);
                    }
                    familyParamManager.CurrentType = curFamType;
                }
            }
            catch (Exception ex)
            {
                // The exception propagates out of SaveFamilies' transaction before Commit, so
                // disposal rolls the changes back, and the save is skipped for that family.
                throw new Exception(ex.Message, ex.InnerException);
            }

            return hasformulaRemove;
        }
    }
}
