/*
 * Lets the user choose a folder, remembering the last choice in the registry under a per-caller
 * key, and exports each type of the selected families to its own DWG file. ExportFamilies gets the
 * selected families and asks for a folder through AskFolder. Inside a transaction that is always
 * rolled back, it places one temporary instance per family and switches its type for each export.
 * Failed exports are written to a text log that is then opened, and successful ones are shown in
 * an info form grouped by family.
 */
using RalneFen.UI.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Obsatia.Technics.Catalog;
using RalneFen.ViewModels.WPF;
using RalneFen.WinRegistry;
using RalneFen.RevitLayer;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.Util;

namespace RalneFen.UI
{
    public class UIIOHelper
    {
        /// <summary>
        /// Returns null when the dialog is not confirmed; otherwise returns the chosen folder. The
        /// dialog starts at the path last saved under regCode, or an empty path if none was saved.
        /// </summary>
        public static DirectoryInfo AskFolder(string regCode, string message)
        {
            DirectoryInfo info = null;

            string prevPath = DalrivikRegistry.GetRegValue("Forms\\PathSelection", regCode, "");

            FolderBrowserDialog fb = new FolderBrowserDialog
            {
                SelectedPath = prevPath,
                Description = message,
                ShowNewFolderButton = true
            };

            // Show the FolderBrowserDialog.
            DialogResult result = fb.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
            // On cancel the saved path is left as it was.
            if (result != DialogResult.OK) return info;

            info = new DirectoryInfo(fb.SelectedPath);
            // Saving the full path makes the next call with the same regCode open at this folder.
            DalrivikRegistry.SetRegValue("Forms\\PathSelection", regCode, info.FullName);

            return info;
        }

        /// <summary>
        /// Returns Succeeded if at least one type exports, even when others fail; otherwise returns
        /// Cancelled.
        /// </summary>
        public static Result ExportFamilies()
        {
            Result result = Result.Cancelled;

            StringBuilder sb = new StringBuilder();
            Document doc = RevitLayerGlobal.RevObj.Document;

            try
            {
                IList<Element> selectedFamilies = new PlacementTools(RevitLayerGlobal.RevObj.UIApplication).GetExistingFamilies(RevitLayerGlobal.RevObj.UIDocument);
                // With nothing selected, the method returns Cancelled before asking for a folder.
                if (selectedFamilies == null || selectedFamilies.Count.Equals(0))
                    return result;

                DWGExporter exporter = new DWGExporter(RevitLayerGlobal.RevObj.Document);

                DirectoryInfo folder = AskFolder("ExportFamilies",
                    string.Format(RalneFenResourceManager.GetResourceString("EnterPathForItem"),
                        RalneFenResourceManager.GetResourceString("DWGExport")));

                if (folder is null) return result;

                string path = folder.FullName;

                UIInfoHelper uIInfoHelper = new UIInfoHelper();
                PropertyTable familyTable = new PropertyTable();
                Dictionary<string, NameValueCollection> famMapping = new Dictionary<string, NameValueCollection>();

                // Creating instances needs an open transaction; it is rolled back at the end so
                // the placed instances are not kept.
                using (Transaction trans = new Transaction(doc, "Export families"))
                {
                    trans.Start();

                    int fami = 1;

                    foreach (Element familyElement in selectedFamilies)
                    {
                        // Skipped non-family elements still count in the progress total, and fami
                        // does not advance for them. With Family, Wall, Family the bar shows 1/3
                        // and then 2/3.
                        if (!(familyElement is Family family)) continue;

                        NativeMethods.SetStatusBarText($"progress families: {fami}/{selectedFamilies.Count()}");

                        FamilyInstance famInstance = null;

                        // The subtransaction is scoped to one family, so that family's instance is
                        // discarded before the next family starts.
                        using (SubTransaction trans1 = new SubTransaction(doc))
                        {
                            trans1.Start();

                            int famT = 1;
                            IList<FamilySymbol> famSymbols = baseLess.GetFamilySymbols(family);
                            foreach (FamilySymbol famType in famSymbols)
                            {
                                baseLess.ActivateFamilySymbol(famType);

                                NativeMethods.SetStatusBarText($"progress families: {fami}/{selectedFamilies.Count()}; types:{famT}/{famSymbols.Count}");

                                // The first type creates an instance at the origin; later types
                                // reuse that instance by changing its Symbol.
                                if (famInstance is null) famInstance = doc.Create.NewFamilyInstance(XYZ.Zero, famType, StructuralType.NonStructural);
                                else famInstance.Symbol = famType;

                                // Family "Door" with type "A" gives "Door_A.dwg" once any illegal
                                // characters are replaced.
                                string fileName = Util.Util.ReplaceIllegalChars($"{family.Name}_{famType.Name}.dwg");

                                if (famMapping.ContainsKey(family.Name))
                                {
                                    // A type name already exported for this family is skipped, and
                                    // famT is not advanced for it.
                                    if (famMapping[family.Name].Contains(famType.Name)) continue;
                                }
                                else famMapping.Add(family.Name, new NameValueCollection());

                                if (exporter.ExportFamilyInstance(RevitLayerGlobal.RevObj.Application, famInstance, path, fileName))
                                {
                                    // Only successful exports are recorded, so a failed type name
                                    // can be tried again if it appears later.
                                    famMapping[family.Name].Add(new NameValue(famType.Name, fileName));
                                    result = Result.Succeeded;
                                }
                                else
                                {
                                    // The resource text is formatted with the type name as {0} and
                                    // the family name as {1}; the exporter's error text is
                                    // appended on a new line.
                                    sb.AppendLine(string.Format(RalneFenResourceManager.GetResourceString("ErrorCreatingDWGExport") + "\n" + exporter.ErrorString, famType.Name, family.Name));
                                }
                                famT++;
                            }

                            trans1.RollBack();
                        }

                        fami++;
                    }

                    trans.RollBack();
                }

                if (sb.Length > 0)
                {
                    // The same file name is overwritten on every run, then opened with the
                    // system's default handler.
                    string tempLogPath = Path.Combine(Global.tempPath, "ErrorCreatingDWG.txt");
                    File.WriteAllText(tempLogPath, sb.ToString());
                    System.Diagnostics.Process.Start(tempLogPath);
                }

                using (InfoForm form = new InfoForm())
                {
                    form.Text = "Exported families and types";
                    foreach (string key in famMapping.Keys)
                    {
                        // Each family becomes one group in the table, listing its type names and
                        // the file names they were exported to.
                        uIInfoHelper.AddPropertySpecList2PropertyTable(familyTable, uIInfoHelper.NameValueCollection2Array(famMapping[key], key));
                    }
                    form.CollapseAllItems = false;
                    form.GridObject = familyTable;

                    form.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
                }
            }
            catch (Exception e)
            {
                // The result keeps whatever value it had when the exception was thrown.
                ErrorHandling.ShowDefaultError(e);
            }

            return result;
        }
    }
}
