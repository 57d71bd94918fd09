/*
 * Reloads Revit families into the active project while keeping their lookup tables, loads a family
 * type from a cloud path, and finds geometry references near a picked point on family instances,
 * grids and MEP curves. Families to reload come either from the current selection, fetched from
 * blob storage by name, or from .rfa files the user picks on disk. Where the project's copy of a
 * family holds lookup tables, they are extracted to Global.tempPath, written into the incoming
 * family document, saved, and only then loaded over the existing family. All reload work goes
 * through the document held by RevitLayerGlobal.RevObj and shares Global.tempPath as a scratch
 * folder between calls. The reference finders read element geometry with references computed and
 * compare line endpoints with the picked origin or line directions with a given direction,
 * returning null when nothing qualifies.
 */
namespace RalneFen.RevitLayer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using RalneFen.CloudServices;
    using RalneFen.Definitions;
    using RalneFen.General;
    using RalneFen.Logging;
    using RalneFen.Revit20xx;
    using RalneFen.Util;
    using RalneFen.WinRegistry;
    using Double = System.Double;
    using Plane = Autodesk.Revit.DB.Plane;

    /// <summary>
    /// Static helpers with no instance state apart from the public instanceParameters list at the
    /// end.
    /// </summary>
    public static class FamilyUtils
    {
        /// <summary>
        /// Collects sub-component ids depth-first: each direct sub-component id is added and
        /// followed at once by all of its own descendants. Example: instance A holding B, where B
        /// holds C, gives [B, C]. An element that is null or not a FamilyInstance yields an empty
        /// collection, which is also what ends the recursion.
        /// </summary>
        public static Collection<ElementId> GetSubComponents(Element element)
        {
            Collection<ElementId> subElements = new Collection<ElementId>();
            FamilyInstance fa = element as FamilyInstance;
            if (fa != null)
            {
                var sub = fa.GetSubComponentIds().ToList();
                if (sub.Count > 0)
                {
                    foreach (var e in sub)
                    {
                        subElements.Add(e);
                        foreach (var se in GetSubComponents(RevitHelper.GetElement(element.Document, e)))
                        {
                            subElements.Add(se);
                        }
                    }
                }
            }
            return subElements;
        }

        /// <summary>
        /// Walks a '#'-separated chain of family names from the last entry to the first. Each found
        /// family is opened for editing, and the next name is searched inside the document just
        /// opened. Example: "Outer#Inner" looks up Inner in the project, opens it, then looks up
        /// Outer inside Inner's family document. A name that is not found leaves the current
        /// document as it is, so when no name matches the project document itself is returned.
        /// </summary>
        private static Document GetDocument(string families)
        {
            var fams = families.Split('#').ToList();
            var doc = RevitLayerGlobal.RevObj.Document;
            for (int i = 0; i < fams.Count; i++)
            {
                // fams.Count - 1 - i reads the list back to front: for three names, i = 0, 1, 2
                // reads entries 2, 1, 0.
                var fam = RevitHelper.GetFamilyByName(doc, fams[fams.Count - 1 - i]);
                if (fam != null)
                {
                    doc = doc.EditFamily(fam);
                }
            }
            return doc;
        }

        /// <summary>
        /// Reloads families and reports the outcome in a task dialog, returning true when at least
        /// one family was reloaded. Selected family instances decide which families are refreshed
        /// from the cloud. With none selected, the user picks .rfa files, and those are reloaded
        /// from disk without nested families. A cancelled or empty file dialog returns false before
        /// any transaction group is opened.
        /// </summary>
        public static bool ReLoadFamiliesWithLookups()
        {
            bool ret = false;

            var selected = new Selection(RevitLayerGlobal.RevObj.UIDocument).GetSelectedElements();
            IList<string> familiesOnLocalDisk = null;
            IList<Family> families = new List<Family>();
            IList<ElementId> ids = new List<ElementId>();
            IList<string> successfullyReLoadedFamilies = new List<string>();
            IList<string> failedReLoadedFamilies = new List<string>();

            // If family instances are selected - extract their families
            if (selected != null && selected.Count > 0)
            {
                // Several selected instances of one family add that family only once, because its
                // id is checked against ids first. Elements that are not family instances are
                // ignored.
                foreach (var e in selected)
                {
                    if (e is FamilyInstance)
                    {
                        Family f = (e as FamilyInstance).Symbol.Family;
                        if (!ids.Contains(f.Id))
                        {
                            families.Add(f);
                            ids.Add(f.Id);
                        }
                    }
                }
            }

            // If no family instances are selected - we give option to select families on disk
            if (families.Count.Equals(0))
            {
                // get last path set by user
                string lastPath = DalrivikRegistry.GetRegValue("Forms\\ReloadFamilies", "LastPath", Global.tempPath);
                // get all families on disk
                using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
                {
                    dialog.InitialDirectory = lastPath;
                    dialog.Filter = "RFA (*.rfa)|*.rfa";
                    dialog.FilterIndex = 1;
                    dialog.Title = "Select Revit family file(s)"; ;
                    dialog.DefaultExt = "rfa";
                    // Multiselect lets several paths come back in FileNames, and each is reloaded
                    // in turn below.
                    dialog.Multiselect = true;
                    dialog.RestoreDirectory = false;

                    // The dialog is shown with Revit's main window as its owner. Any result other
                    // than OK ends the command with false.
                    if (dialog.ShowDialog(RevitLayerGlobal.RevObj.UIApplication.GetMainWindow()) != System.Windows.Forms.DialogResult.OK)
                    {
                        return ret;
                    }

                    if (dialog.FileNames == null || dialog.FileNames.Count().Equals(0))
                    {
                        return ret;
                    }
                    familiesOnLocalDisk = dialog.FileNames.ToList();
                }

                if (familiesOnLocalDisk == null || familiesOnLocalDisk.Count.Equals(0))
                {
                    return ret;
                }
            }

            // All per-family transactions run inside this one group. Assimilate at the end merges
            // them into a single undo entry named "Reload families".
            using (TransactionGroup tgrp = new TransactionGroup(RevitLayerGlobal.RevObj.Document, "Reload families"))
            {
                tgrp.Start();

                // The selection path uses the cloud reload, which replaces a family only when its
                // blob copy is newer. An up-to-date family therefore ends up in the failed list.
                if (families.Count > 0)
                {
                    foreach (var f in families)
                    {
                        string fname = f.Name;

                        if (ReLoadFamilyWithLookupsFromCloud(f))
                        {
                            successfullyReLoadedFamilies.Add(fname);
                        }
                        else
                        {
                            failedReLoadedFamilies.Add(fname);
                        }
                    }
                }
                else
                {
                    // Only the folder of the first chosen file is stored as the next start folder.
                    // Files picked in one multi-select dialog come from a single folder.
                    bool first = true;
                    foreach (string s in familiesOnLocalDisk)
                    {
                        FileInfo f = new FileInfo(s);
                        if (first)
                            DalrivikRegistry.SetRegValue("Forms\\ReloadFamilies", "LastPath", f.DirectoryName);

                        if (ReLoadFamilyWithLookups(f))
                        {
                            // The disk path records f.Name, which is the file name with its .rfa
                            // extension. The selection path records the family name without it.
                            successfullyReLoadedFamilies.Add(f.Name);
                        }
                        else
                        {
                            failedReLoadedFamilies.Add(f.Name);
                        }
                        first = false;
                    }
                }
                tgrp.Assimilate();
            }

            // Show which families have been succesfully re-loaded and which haven't
            TaskDialog td = new TaskDialog("Reload families");
            td.CommonButtons = TaskDialogCommonButtons.Ok;
            td.MainIcon = TaskDialogIcon.TaskDialogIconNone;
            // With successes, the header is the success title and the content lists the names
            // joined by ",\n", so ["A","B"] shows as "A,\nB". Aggregate is reached only for
            // non-empty lists, since it throws on an empty sequence.
            if (successfullyReLoadedFamilies.Count > 0)
            {
                td.MainInstruction = "Families succesfully reloaded:";
                td.MainContent = successfullyReLoadedFamilies.Aggregate((s1, s2) => s1 + ",\n" + s2);
            }
            // Failures are placed by case. With no successes, the failure title goes into
            // MainInstruction and the names into MainContent. Otherwise the title is appended
            // under the success list and the failed names go into the expandable section.
            if (failedReLoadedFamilies.Count > 0)
            {
                if (successfullyReLoadedFamilies.Count.Equals(0))
                {
                    td.MainInstruction += "\n\nFamilies failed for reloading:";
                    td.MainContent = failedReLoadedFamilies.Aggregate((s1, s2) => s1 + ",\n" + s2);
                }
                else
                {
                    td.MainContent += "\n\nFamilies failed for reloading:";
                    td.ExpandedContent = failedReLoadedFamilies.Aggregate((s1, s2) => s1 + ",\n" + s2);
                }
            }
            td.Show();

            // A single success is enough for true, even if other families failed.
            ret = successfullyReLoadedFamilies.Count > 0;
            return ret;
        }

        /// <returns>Returns the full file name of the newly on-Disk-reloaded families</returns>
        public static IList<string> ReLoadFamiliesAndNestedWithLookups(IList<string> familiesOnDisk)
        {
            // Paths are tried in input order. ret.Contains compares exact strings and holds only
            // paths that succeeded. The same file written with different case or separators, or
            // repeated after a failed attempt, is therefore tried again.
            IList<string> ret = new List<string>();
            foreach (string s in familiesOnDisk)
            {
                FileInfo f = new FileInfo(s);
                if (!ret.Contains(s) && ReLoadFamilyAndNestedWithLookups(f))
                {
                    ret.Add(s);
                }
            }
            return ret;
        }

        /// <summary>
        /// Reloads one .rfa file into the project, nested families included, and carries over the
        /// lookup tables the project's copy already holds. The project family is matched by the
        /// file name with a case-insensitive .rfa suffix removed, so "Valve.RFA" targets family
        /// "Valve". Returns false for a null or missing file, a failed load or commit, or any
        /// exception; an exception is logged and rolls back t if it had started.
        /// </summary>
        private static bool ReLoadFamilyAndNestedWithLookups(FileInfo familyOnDisk)
        {
            bool ret = false;
            if (familyOnDisk == null || !familyOnDisk.Exists)
            {
                return ret;
            }
            string fn = familyOnDisk.Name;
            if (fn.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
            {
                fn = fn.Substring(0, fn.Length - 4);
            }

            // The target is whatever document the global Revit object holds at call time; no
            // document is passed in.
            Document doc = RevitLayerGlobal.RevObj.Document;

            using (Transaction t = new Transaction(doc, "ReLoadFamily"))
            {
                try
                {
                    Family existingFamily = RevitHelper.GetFamilyByName(doc, fn);

                    // extract possible lookup tables
                    IList<string> lookUpTables = null;
                    if (existingFamily != null)
                    {
                        // Lookup tables are extracted only from a family already present in the
                        // project.
                        lookUpTables = RevitHelper.ExtractLookupTables(existingFamily, Global.tempPath);
                    }

                    // With nothing to preserve, the file is loaded directly. ret stays false when
                    // the loader reports failure, and t is then disposed without a commit.
                    if (existingFamily == null || lookUpTables == null || lookUpTables.Count.Equals(0))
                    {
                        //execute in transaction 
                        t.Start();
                        // family does not exist in project OR has no lookup tables
                        if (FamilyLoader2.LoadOverWriteFamily(doc, familyOnDisk.FullName, out existingFamily))
                        {
                            ret = t.Commit() == TransactionStatus.Committed;
                        }
                        t.Dispose();
                        return ret;
                    }

                    // family must contain lookup tables
                    Family tempFamily = null;
                    bool succeeded = false;
                    // make offline copy with current lookups for loading into Revit file, else it will always override the content
                    FamilyLoader fl = new FamilyLoader(RevitLayerGlobal.RevObj.UIDocument.Application);
                    // The disk file is opened as its own family document. Its lookup tables are
                    // replaced under a separate transaction on that document, because project
                    // transaction t has not started and belongs to another document.
                    using (Document fd = fl.OpenFamilyFromDisk(familyOnDisk.FullName))
                    {
                        // load lookups from temp dir
                        using (Transaction lt = new Transaction(fd))
                        {
                            lt.Start("load lookups");
                            // The table names come from the project's family, and the table files
                            // are read from Global.tempPath, where the extraction step above wrote
                            // them.
                            RevitHelper.LoadLookUpTables(fd, ElementId.InvalidElementId, lookUpTables, Global.tempPath, true);
                            lt.Commit();
                        }

                        // overwrite family
                        SaveAsOptions saveOptions = new SaveAsOptions();
                        // With OverwriteExistingFile set, the user's .rfa on disk is replaced by
                        // the version that carries the project's lookup tables.
                        saveOptions.OverwriteExistingFile = true;
                        // The reload below reads the file just saved.
                        succeeded = DocumentClasses.SaveAs(fd, familyOnDisk.FullName, saveOptions);
                        // The family document is closed before t starts and the project loads the
                        // saved file.
                        fd.Close();
                    }

                    // If SaveAs fails, t never starts and false is returned without touching the
                    // project.
                    if (succeeded)
                    {
                        //execute in transaction 
                        t.Start();
                        FamilyLoader2.LoadOverWriteFamily(doc, familyOnDisk.FullName, out tempFamily);
                        // A load that gives no family counts as failure; the && short-circuit then
                        // skips Commit.
                        if (tempFamily != null && t.Commit() == TransactionStatus.Committed)
                        {
                            ret = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
                    // HasStarted guards RollBack, because the exception may come before t.Start,
                    // for example during extraction or while editing the family document.
                    if (t.HasStarted())
                    {
                        t.RollBack();
                    }
                }
            }

            return ret;
        }

        /// <returns>Returns the full file name of the newly on-Disk-reloaded families, no nested families</returns>
        public static IList<string> ReLoadFamiliesWithLookups(IList<string> familiesOnDisk)
        {
            // Same input-order handling and exact-string de-duplication as the nested variant, but
            // each path goes to the no-nested reload.
            IList<string> ret = new List<string>();
            foreach (string s in familiesOnDisk)
            {
                FileInfo f = new FileInfo(s);
                if (!ret.Contains(s) && ReLoadFamilyWithLookups(f))
                {
                    ret.Add(s);
                }
            }
            return ret;
        }

        /// <summary>
        /// Same flow as the nested variant, but it loads without nested families.
        /// </summary>
        private static bool ReLoadFamilyWithLookups(FileInfo familyOnDisk)
        {
            bool ret = false;
            if (familyOnDisk == null || !familyOnDisk.Exists)
            {
                return ret;
            }
            string fn = familyOnDisk.Name;
            if (fn.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
            {
                fn = fn.Substring(0, fn.Length - 4);
            }

            Document doc = RevitLayerGlobal.RevObj.Document;

            using (Transaction t = new Transaction(doc, "ReLoadFamily"))
            {
                try
                {
                    Family existingFamily = RevitHelper.GetFamilyByName(doc, fn);

                    // extract possible lookup tables
                    IList<string> lookUpTables = null;
                    if (existingFamily != null)
                    {
                        lookUpTables = RevitHelper.ExtractLookupTables(existingFamily, Global.tempPath);
                    }

                    // When the family is absent or has no tables, the file is loaded straight
                    // away, and only a committed transaction counts as success.
                    if (existingFamily == null || lookUpTables == null || lookUpTables.Count.Equals(0))
                    {
                        //execute in transaction 
                        t.Start();
                        // family does not exist in project OR has no lookup tables
                        if (FamilyLoader2.LoadOverWriteFamilyNoNested(doc, familyOnDisk.FullName, out existingFamily))
                        {
                            ret = t.Commit() == TransactionStatus.Committed;
                        }
                        t.Dispose();
                        return ret;
                    }

                    // family must contain lookup tables
                    Family tempFamily = null;
                    bool succeeded = false;
                    // make offline copy with current lookups for loading into Revit file, else it will always override the content
                    FamilyLoader fl = new FamilyLoader(RevitLayerGlobal.RevObj.UIDocument.Application);
                    // The same family-document round trip as the nested variant: lookups are
                    // written under the family document's own transaction before t starts.
                    using (Document fd = fl.OpenFamilyFromDisk(familyOnDisk.FullName))
                    {
                        // load lookups from temp dir
                        using (Transaction lt = new Transaction(fd))
                        {
                            lt.Start("load lookups");
                            RevitHelper.LoadLookUpTables(fd, ElementId.InvalidElementId, lookUpTables, Global.tempPath, true);
                            lt.Commit();
                        }

                        // overwrite family
                        SaveAsOptions saveOptions = new SaveAsOptions();
                        saveOptions.OverwriteExistingFile = true;
                        // Like the nested variant, this writes the lookup-enriched family back
                        // over the selected .rfa file on disk.
                        succeeded = DocumentClasses.SaveAs(fd, familyOnDisk.FullName, saveOptions);
                        fd.Close();
                    }

                    if (succeeded)
                    {
                        //execute in transaction 
                        t.Start();
                        FamilyLoader2.LoadOverWriteFamilyNoNested(doc, familyOnDisk.FullName, out tempFamily);
                        // Success needs both a loaded family and a committed transaction.
                        if (tempFamily != null && t.Commit() == TransactionStatus.Committed)
                        {
                            ret = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
                    if (t.HasStarted())
                    {
                        t.RollBack();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Downloads a family from the path pattern in the container, loads it into document, and
        /// returns its matching type after activating it. Returns null when the container is null,
        /// the download fails, the file is missing afterwards, the load gives no family, or no type
        /// matches. No transaction is opened here, though LoadFamily and Activate change the
        /// document, so the caller needs one open.
        /// </summary>
        public static FamilySymbol LoadFamilySymbol(Document document, FamilyContainer familyContainer)
        {
            FamilySymbol fs = null;

            if (familyContainer == null)
                return fs;

            // cache current loaded family
            string fileName = familyContainer.FamilyName.Trim();
            if (!fileName.EndsWith(".rfa"))
            {
                fileName = fileName + ".rfa";
            }

            string familyName = familyContainer.FamilyName.Trim();
            if (familyName.ToLower().EndsWith(".rfa"))
            {
                familyName = familyName.Substring(0, familyName.Length - 4);
            }
            string localFileName = Path.Combine(Global.tempPath, fileName);

            // get the family resource from the web shop
            string pathPattern = familyContainer.Path;

            // Culture falls back to Global.Language when it is null or empty. A null StandardName
            // is treated as empty.
            string culture = familyContainer.Culture;
            string standardName = familyContainer.StandardName ?? "";
            if (string.IsNullOrEmpty(culture))
            {
                culture = Global.Language;
            }
            // Placeholders are filled from the Revit version number, the culture and the blob
            // settings. With standard "EN", "…/%culture%/%standard%Pump.rfa" becomes
            // "…/<culture>/EN/Pump.rfa"; with no standard, the placeholder vanishes and adds no
            // extra slash. If the result is not an absolute URI, the Uri constructor throws, and
            // nothing here catches it.
            Uri from = new Uri(pathPattern
                .Replace("%rvtversion%", RvtVersion.RevitVersionNumber)
                .Replace("%culture%", culture)
                .Replace("%uobblob%", Global.BlobSettings.MIDENOBlob)
                .Replace("%contentblob%", Global.BlobSettings.ContentBlob)
                .Replace("%standard%", string.IsNullOrEmpty(standardName) ? "" : standardName + "/"));

            // The download is saved as fileName in Global.tempPath, which is exactly
            // localFileName, so the existence check below looks at the downloaded copy.
            if (new CloudStore().GetFileFromCloud(from, fileName, Global.tempPath) == false)
                return fs;

            if (!File.Exists(localFileName))
                return fs;

            // load the family into the document
            Family newlyLoadedFamily = null;
            // The bool LoadFamily returns is not read; only a null newlyLoadedFamily stops the
            // method.
            document.LoadFamily(localFileName, out newlyLoadedFamily);

            // get the familysymbol
            if (newlyLoadedFamily == null)
                return fs;

            var typeName = familyContainer.TypeName;
            // The first type whose name equals TypeName exactly is taken, or the first type
            // enumerated when TypeName is empty. Only that one type is activated.
            foreach (FamilySymbol f in newlyLoadedFamily.GetFamilySymbols())
            {
                if (string.IsNullOrEmpty(typeName) || f.Name == typeName)
                {
                    fs = f;
                    f.Activate();
                    break;
                }
            }

            return fs;
        }

        /// <summary>
        /// Fetches the family from MIDENOBlob, or from ContentBlob under its category folder. It
        /// reloads only when the cloud copy is newer than the content date stored in the loaded
        /// family. Lookup tables are downloaded and written into the temp copy before it is loaded.
        /// </summary>
        private static bool ReLoadFamilyWithLookupsFromCloud(Family existingFamily)
        {
            // Returns true only when a newer cloud copy was loaded and committed. A missing blob,
            // a cloud date equal to or older than the family's content date, or any exception
            // gives false.
            bool ret = false;
            if (existingFamily == null)
            {
                return ret;
            }
            string fn = existingFamily.Name;

            Document doc = RevitLayerGlobal.RevObj.Document;

            using (Transaction t = new Transaction(doc, "ReLoadFamily"))
            {
                try
                {
                    // Path.Combine yields backslashes, so they are turned into slashes for the
                    // URI. Example: MIDENOBlob/2020/Valve.rfa.
                    Uri blobFile = new Uri(Path.Combine(Global.BlobSettings.MIDENOBlob, string.Format("{0}\\{1}.rfa", RevitLayerGlobal.RevObj.Application.VersionNumber, fn)).Replace("\\", "/"));

                    // try to get family from blobstore UOBBLOB
                    CloudStore cs = new CloudStore();
                    // Both blob sources save under the same temp name, fn + ".rfa", so every later
                    // step reads one path regardless of source.
                    if (!cs.GetFileFromCloud(blobFile, fn + ".rfa", Global.tempPath))
                    {
                        // if not in UOBBLOB try to get family from blobstore CONTENTBLOB
                        Category c = existingFamily.GetFamilyCategory();
                        // The fallback adds the family's category name as a folder, for example
                        // ContentBlob/2020/Pipe Fittings/Valve.rfa. blobFile is reassigned here,
                        // so the date query below reads whichever blob actually delivered the
                        // file.
                        blobFile = new Uri(Path.Combine(Global.BlobSettings.ContentBlob, string.Format("{0}\\{1}\\{2}.rfa", RevitLayerGlobal.RevObj.Application.VersionNumber, c.Name, fn)).Replace("\\", "/"));
                        if (!cs.GetFileFromCloud(blobFile, fn + ".rfa", Global.tempPath))
                        {
                            // nothing in the cloud
                            return ret;
                        }
                    }

                    // if the file on the cloud is newer, reload the file
                    FamilyLoader fl = new FamilyLoader(RevitLayerGlobal.RevObj.UIDocument.Application);
                    var cloudDate = cs.GetBlobModified(blobFile);
                    // Compare < 0 requires the stored content date to be strictly earlier than the
                    // blob's modified date. If the two are the same instant, nothing is reloaded
                    // and false is returned.
                    if (DateTime.Compare(fl.GetContentDateFromFamily(existingFamily), cloudDate) < 0)
                    {
                        //execute in transaction 
                        Family tempFamily = null;

                        // extract possible lookup tables
                        IList<string> lookUpTables = RevitHelper.ExtractLookupTables(existingFamily, Global.tempPath);

                        // Extraction happens only after the date check, so a family that is not
                        // reloaded leaves no tables extracted.
                        if (lookUpTables == null || lookUpTables.Count.Equals(0))
                        {
                            t.Start();
                            // family has no lookup tables
                            if (FamilyLoader2.LoadOverWriteFamilyNoNested(doc, Path.Combine(Global.tempPath, fn + ".rfa"), out tempFamily))
                            {
                                ret = t.Commit() == TransactionStatus.Committed;
                            }
                            // This return happens inside the using block. If the loader reports
                            // failure, t is disposed uncommitted and false is returned.
                            return ret;
                        }

                        // family must contain lookup tables
                        bool succeeded = false;

                        // download all lookup tables from cloud
                        foreach (var lookUp in lookUpTables)
                        {
                            // Each table is fetched from MIDENOBlob/LookUps/<name>.csv and saved
                            // as "<name>.csv" in the temp folder; for example, "Sizes" maps to
                            // LookUps/Sizes.csv. A failed download is ignored, and loading goes on
                            // with whatever file of that name is in the temp folder.
                            Uri blobLookUp = new Uri(Path.Combine(Global.BlobSettings.MIDENOBlob, string.Format("LookUps\\{0}.csv", lookUp)).Replace("\\", "/"));
                            // try to get file from blobstore
                            cs.GetFileFromCloud(blobLookUp, lookUp + ".csv", Global.tempPath);
                            // No need to check result.
                            // Adding/overwriting all existing lookups into independent family gets bypassed.
                        }

                        // make offline copy with current lookups for loading into Revit file, else it will always override the content
                        using (Document fd = fl.OpenFamilyFromDisk(Path.Combine(Global.tempPath, fn + ".rfa")))
                        {
                            // load lookups from temp dir
                            using (Transaction lt = new Transaction(fd))
                            {
                                lt.Start("load lookups");
                                RevitHelper.LoadLookUpTables(fd, ElementId.InvalidElementId, lookUpTables, Global.tempPath, true);
                                lt.Commit();
                            }

                            // overwrite family
                            SaveAsOptions saveOptions = new SaveAsOptions();
                            saveOptions.OverwriteExistingFile = true;
                            // The edited family is saved over the downloaded temp copy, not the
                            // blob, and the project then loads that temp file.
                            succeeded = DocumentClasses.SaveAs(fd, Path.Combine(Global.tempPath, fn + ".rfa"), saveOptions);
                            fd.Close();
                        }

                        if (succeeded)
                        {
                            //execute in transaction 
                            t.Start();
                            // Loaded without nested families, the same as the branch without
                            // lookup tables.
                            FamilyLoader2.LoadOverWriteFamilyNoNested(doc, Path.Combine(Global.tempPath, fn + ".rfa"), out tempFamily);
                            if (tempFamily != null && t.Commit() == TransactionStatus.Committed)
                            {
                                ret = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // As in the disk variants, the rollback runs only when t has started; a
                    // failure during download or extraction leaves the project untouched.
                    RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
                    if (t.HasStarted())
                    {
                        t.RollBack();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        ///     The get family instance point reference.
        /// </summary>
        /// <param name="activeView">
        /// The active view.
        /// </param>
        /// <param name="familyInstance">
        /// The family instance.
        /// </param>
        /// <param name="origin">
        /// The origin.
        /// </param>
        /// <param name="direction">
        /// The direction.
        /// </param>
        /// <param name="detailLevel">
        /// The detail level.
        /// </param>
        /// <returns>
        /// The <see cref="Reference"/>.
        /// </returns>
        public static Reference GetFamilyInstancePointReference(View activeView, FamilyInstance familyInstance, XYZ origin, XYZ direction, ViewDetailLevel detailLevel = ViewDetailLevel.Undefined)
        {
            // Searches in two stages: top-level Point objects first, then lines through
            // GetFamilyReference. A null instance or origin returns null, and direction may be
            // null.
            Reference ret = null;
            if (familyInstance == null || origin == null)
            {
                return ret;
            }


            // ComputeReferences makes the geometry carry Reference values, which the Point and
            // Line references read below depend on. IncludeNonVisibleObjects also brings in
            // geometry that is not normally displayed.
            Options option = new Options();
            option.ComputeReferences = true;
            option.IncludeNonVisibleObjects = true;

            // With a view, geometry is read as that view shows it; otherwise it is read at the
            // requested detail level.
            if (activeView != null)
            {
                option.View = activeView;
            }
            else
            {
                option.DetailLevel = detailLevel;
            }

            var minDistance = double.MaxValue;

            // points
            GeometryElement geoElement = familyInstance.get_Geometry(option);
            // The nearest point wins at any distance, and an exact hit stops the scan. Example:
            // points 3 and 1 away from origin give the reference of the one 1 away. Because any
            // point found skips the line search, a distant point is preferred over a line endpoint
            // lying exactly on origin.
            foreach (var p in geoElement.OfType<Autodesk.Revit.DB.Point>())
            {
                var d = p.Coord.DistanceTo(origin);
                if (d < minDistance)
                {
                    minDistance = d;
                    ret = p.Reference;
                    if (minDistance.Equals(0d))
                    {
                        break;
                    }
                }
            }

            if (ret == null)
            {
                // lines
                Reference r = GetFamilyReference(activeView, geoElement, option, origin, direction, familyInstance);
                // The retry reads geometry again without a view, at Undefined detail level, so
                // lines missing from the view-based geometry can still match.
                if (r == null)
                {
                    option = new Options();
                    option.ComputeReferences = true;
                    option.IncludeNonVisibleObjects = true;
                    option.DetailLevel = ViewDetailLevel.Undefined;
                    geoElement = familyInstance.get_Geometry(option);
                    r = GetFamilyReference(activeView, geoElement, option, origin, direction, familyInstance);
                }

                ret = r;
            }

            return ret;
        }

        /// <summary>
        /// Gathers Line objects from the element-geometry instances of geoElement. It returns an
        /// endpoint reference at zero distance from origin if there is one, else a line reference
        /// whose direction is parallel to direction, else null.
        /// </summary>
        private static Reference GetFamilyReference(View activeView, GeometryElement geoElement, Options options, XYZ origin, XYZ direction, FamilyInstance familyInstance)
        {
            Reference ret = null;
            if (geoElement == null) return null;

            // use Identity if element located at (0,0,0) and connected by reference point
            Transform t = Transform.Identity;
            bool found = false;
            double minDistance = double.MaxValue;

            Reference parallelRef = null;
            Reference closestRef = null;
            // gather FamilyInstance Lines
            var lines = new List<Line>();
            foreach (var geomObject in geoElement.OfType<GeometryInstance>())
            {
                // Geometry that is not the element's own, or whose transform is not conformal, is
                // skipped, so only angle-preserving placements feed the distance and parallel
                // tests below.
                if (geomObject == null || null == geomObject || !geomObject.IsElementGeometry || !geomObject.Transform.IsConformal)
                {
                    continue;
                }

                IList<Line> possibleLines = new List<Line>();
                // Modified-geometry instances give instance geometry, which is already in project
                // coordinates. Other instances give symbol geometry in family coordinates, and t
                // becomes the instance's total transform so the lines can be mapped.
                if (familyInstance.HasModifiedGeometry())
                {
                    // Direct Shape type FamilyInstance
                    possibleLines = geomObject.GetInstanceGeometry().OfType<Line>().ToList();
                }
                else
                {
                    possibleLines = geomObject.GetSymbolGeometry().OfType<Line>().ToList();
                    // Get tranformation matrix from Local Coordinate System of instance to the project Coordinate System
                    t = familyInstance.GetTotalTransform();
                }

                if (possibleLines != null)
                {
                    lines.AddRange(possibleLines);
                }
            }

            // The plane is only created when a view is given. The plane
            // itself is not used in this method.
            Plane refPlane = activeView != null ? baseLess.CreatePlane(activeView.ViewDirection, activeView.Origin) : null;
            foreach (var line in lines)
            {
                // can't create a reference from these type
                var useRef = true;
                // A parallel line becomes parallelRef when Util.DistanceToLine, given origin and
                // two points along the transformed line, returns a zero result. There is no break,
                // so a later qualifying line replaces an earlier one. A non-parallel line sets
                // useRef false, so an exact endpoint on it is still kept but does not stop the
                // scan.
                if (direction != null && !direction.IsZeroLength())
                {
                    var d = t.OfVector(line.Direction);
                    if (direction.IsParallelTo(d))
                    {
                        var o = t.OfPoint(line.Origin);
                        if (Util.DistanceToLine(origin, o, o.Add(d)).IsZero() && line.Reference != null)
                        {
                            parallelRef = line.Reference;
                        }
                    }
                    else
                    {
                        useRef = false;
                    }
                }

                if (!found)
                {
                    if (!line.IsBound)
                    {
                        continue;
                    }

                    // a line in 3d space also represents a point
                    for (int i = 0; i < 2; i++)
                    {
                        // Endpoints are mapped through t before measuring. Unbound lines were
                        // skipped above because they have no endpoints.
                        var d = t.OfPoint(line.GetEndPoint(i)).DistanceTo(origin);
                        if (d < minDistance)
                        {
                            minDistance = d;
                            closestRef = line.GetEndPointReference(i);
                            if (minDistance.IsZero())
                            {
                                found = useRef;
                                break;
                            }
                        }
                    }
                }

                if (found)
                {
                    break;
                }
            }

            // return the closest match
            if (closestRef != null && minDistance.IsZero())
            {
                // Only an endpoint at zero distance is returned. A near endpoint, such as one 0.01
                // away, gives way to parallelRef or to null.
                ret = closestRef;
            }
            else if (parallelRef != null)
            {
                ret = parallelRef;
            }

            return ret;
        }

        /// <summary>
        ///     The grid pick.
        /// </summary>
        /// <param name="activeView">
        ///     The active view.
        /// </param>
        /// <param name="gridElement">
        ///     The grid element.
        /// </param>
        /// <param name="origin">
        ///     The origin.
        /// </param>
        /// <param name="direction">
        ///     The direction.
        /// </param>
        /// <param name="detailLevel">
        ///     The detail level.
        /// </param>
        /// <returns>
        ///     The <see cref="Reference" />.
        /// </returns>
        public static Reference GetGridReference(
            View activeView, 
            Autodesk.Revit.DB.Grid gridElement, 
            XYZ origin, 
            XYZ direction, 
            ViewDetailLevel detailLevel = ViewDetailLevel.Undefined)
        {
            // Matches a grid's top-level lines the same way as GetFamilyReference, with t fixed at
            // the identity, so OfPoint and OfVector leave coordinates unchanged. Differences: the
            // first parallel match ends the loop at once, and with a view the parallel test uses
            // points projected onto the view plane.
            Reference ret = null;

            if (gridElement == null)
            {
                return null;
            }

            // use Identity if element located at (0,0,0) and connected by reference point
            Transform t = Transform.Identity;

            Options option = new Options();
            option.ComputeReferences = true;
            option.IncludeNonVisibleObjects = true;

            if (activeView != null)
            {
                option.View = activeView;
            }
            else
            {
                option.DetailLevel = detailLevel;
            }
            
            GeometryElement geoElement = gridElement.get_Geometry(option);

            bool found = false;
            double minDistance = double.MaxValue;

            Reference parallelRef = null;
            Reference closestRef = null;

            // move the curve to point reference for distance calculation
            Plane refPlane = activeView != null ? baseLess.CreatePlane(activeView.ViewDirection, activeView.Origin) : null;

            var lines = new List<Line>();
            // Only top-level Line objects are candidates. A grid whose geometry holds only arcs
            // gives no lines and returns null.
            lines = geoElement.OfType<Line>().ToList();

            // Grid geometry and origin are both projected onto the view plane when a view is
            // given, so a grid picked in a plan matches regardless of elevation.
            origin = refPlane != null ? refPlane.ClosestPointTo(origin) : origin;

            foreach (var line in lines)
            {
                // can't create a reference from these type
                var useRef = true;
                if (direction != null && !direction.IsZeroLength())
                {
                    var d = t.OfVector(line.Direction);
                    if (direction.IsParallelTo(d))
                    {
                        var o = refPlane != null ? refPlane.ClosestPointTo(t.OfPoint(line.Origin)) : t.OfPoint(line.Origin);
                        // The break here means the first qualifying parallel line wins. It is
                        // still returned only when no endpoint was found at zero distance.
                        if (Util.DistanceToLine(o, origin, o.Add(d)).IsZero() && line.Reference != null)
                        {
                            parallelRef = line.Reference;
                            break;
                        }
                    }
                    else
                    {
                        useRef = false;
                    }
                }

                if (found)
                {
                    continue;
                }

                // a line in 3d space also represents a point
                if (!line.IsBound)
                {
                    continue;
                }

                for (int i = 0; i < 2; i++)
                {
                    // Endpoint distances are measured against origin, which was already moved onto
                    // the view plane when a view is given.
                    var d = t.OfPoint(line.GetEndPoint(i)).DistanceTo(origin);
                    if (d < minDistance)
                    {
                        minDistance = d;
                        closestRef = line.GetEndPointReference(i);
                        if (minDistance.IsZero())
                        {
                            found = useRef;
                            break;
                        }
                    }
                }

                if (found)
                {
                    break;
                }
            }

            // return the closest match
            if (closestRef != null && minDistance.IsZero())
            {
                ret = closestRef;
            }
            else if (parallelRef != null)
            {
                ret = parallelRef;
            }

            return ret;
        }

        /// <summary>
        /// The get mep curve point reference.
        /// </summary>
        /// <param name="activeView">
        /// The active view.
        /// </param>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="origin">
        /// The origin.
        /// </param>
        /// <param name="direction">
        /// The direction.
        /// </param>
        /// <param name="pointRefOnly">
        /// The point ref only.
        /// </param>
        /// <returns>
        /// The <see cref="Reference"/>.
        /// </returns>
        public static Reference GetMepCurvePointReference(View activeView, Element element, XYZ origin, XYZ direction, bool pointRefOnly = false)
        {
            // Matches the element's top-level lines against origin. No detail-level retry is made,
            // and without a view the geometry uses default options apart from references and
            // non-visible objects.
            Reference ret = null;
            if (element == null || origin == null)
            {
                return ret;
            }

            Options option = new Options();
            option.ComputeReferences = true;
            option.IncludeNonVisibleObjects = true;

            if (activeView != null)
            {
                option.View = activeView;
            }

            double minDistance = double.MaxValue;

            GeometryElement geoElement = element.get_Geometry(option);
            bool found = false;
            Reference parallelRef = null;
            Reference closestRef = null;
            foreach (var l in geoElement.OfType<Line>())
            {
                // can't create a reference from these type
                bool useRef = true;
                // With a usable direction, every line either becomes the parallel match, which
                // ends the loop, or is passed over. The endpoint search below therefore runs only
                // when direction is null or zero-length. pointRefOnly makes parallel lines lying
                // on the origin be passed over as well.
                if (direction != null && !direction.IsZeroLength())
                {
                    if (direction.IsParallelTo(l.Direction))
                    {
                        if (pointRefOnly || !Util.DistanceToLine(origin, l.Origin, l.Origin.Add(l.Direction)).IsZero())
                        {
                            continue;
                        }

                        parallelRef = l.Reference;
                        found = true;
                        break;
                    }

                    useRef = false;
                }

                if (found || !useRef)
                {
                    continue;
                }

                // a line in 3d space also represents a point
                if (!l.IsBound)
                {
                    continue;
                }

                for (int i = 0; i < 2; i++)
                {
                    var d = l.GetEndPoint(i).DistanceTo(origin);
                    if (d < minDistance)
                    {
                        minDistance = d;
                        closestRef = l.GetEndPointReference(i);
                        if (minDistance.IsZero())
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    break;
                }
            }

            // return the closest match
            if (parallelRef != null)
            {
                // A parallel match comes first. Otherwise the nearest endpoint is returned at any
                // distance, unlike the family and grid finders, which need zero distance. Example:
                // endpoints 2.0 and 0.5 away give the reference of the one 0.5 away.
                ret = parallelRef;
            }
            else if (closestRef != null)
            {
                ret = closestRef;
            }

            return ret;
        }

        /// <summary>
        /// A single static list shared by every user of the class; whatever is added stays for the
        /// life of the process unless someone clears it.
        /// </summary>
        public static List<CC_Parameter> instanceParameters = new List<CC_Parameter>();
    }
}
