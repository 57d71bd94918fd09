/*
 * Turns a map of keys to display names into MEP curve types in the active document. It first binds
 * five shared text parameters to pipe fittings. Then, for each key, it resolves a definition URL
 * (taken straight from the key or found through a catalog lookup), downloads and deserializes a
 * PipeSettingsDefinition, and either reuses a matching type or unpacks family content and creates
 * a duct, cable tray or pipe type. A WaitFormCreator shows progress and is checked for cancelling.
 * Failed names go into errorList and are reported in one TaskDialog at the end when allowUI is
 * set.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.RevitLayer;
using Screen = System.Windows.Forms.Screen;
using Newtonsoft.Json;
using MEP = RalneFen.MEPHelper;
using RalneFen.MEPHelper;

namespace RalneFen.UIRvtLayer
{
    using Logging = RalneFen.Logging.Logging;
    /// <summary>
    /// Creates MEP curve types in the open document from cloud-stored definitions, inside one
    /// TransactionGroup so all of them undo as one step.
    /// </summary>
    public class UIMepCurveTypeCreator
    {
        /// <summary>
        /// Keys are either a full cache-blob URL or "catalogId|shape"; the result maps each key to
        /// the created or already existing type id.
        /// </summary>
        public static Dictionary<String, ElementId> CreateMepCurveTypes(Dictionary<String, String> pipeSystemDict, Boolean allowUI = true, Boolean reCreateDefinitions = false)
        {
            // Each early return below clears this dictionary first, so a caller gets either the
            // ids collected so far or an empty result.
            Dictionary<String, ElementId> mepCurveTypeDict = new Dictionary<string, ElementId>();
            if (pipeSystemDict == null || pipeSystemDict.Count.Equals(0))
            {
                return mepCurveTypeDict;
            }
            List<String> errorList = new List<string>();
            // Overwritten on each pass of the loop from that key's downloaded JSON; nothing
            // carries over between keys.
            PipeSettingsDefinition psDef = null;
            // Bound to the document once and used below to look for an existing type that matches
            // a definition.
            PipeSettingsHelper helper = new PipeSettingsHelper(RevitLayerGlobal.RevObj.Document);
            // Created before the try so that the finally can dispose it on every exit path,
            // including the early returns and exceptions.
            WaitFormCreator wfc = new WaitFormCreator(RevitLayerGlobal.RevObj.Right + RevitLayerGlobal.RevObj.Left, RevitLayerGlobal.RevObj.Top + RevitLayerGlobal.RevObj.Bottom, RalneFenResourceManager.GetResourceString("ProgressCreatingPipeType", Global.Language), Screen.PrimaryScreen.Bounds.X + Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Y + Screen.PrimaryScreen.Bounds.Height);
            try
            {
                // Early returns inside this using leave the group without Assimilate, so its
                // disposal rolls back the committed steps, including the parameter binding.
                using (TransactionGroup tg = new TransactionGroup(RevitLayerGlobal.RevObj.Document, "Create PipeType"))
                {
                    // The group has to be started before any Transaction inside it; both the
                    // binding transaction below and the type creation run within it.
                    tg.Start();

                    //first attach fitting parameters
                    CategorySet parameterCategories = new CategorySet();
                    Document doc = RevitLayerGlobal.RevObj.Document;
                    // The set holds only the Pipe Fittings category, so the five parameters below
                    // are bound to fittings alone.
                    parameterCategories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PipeFitting]);
                    using (Transaction t = new Transaction(doc, "Attach fitting parameters"))
                    {
                        // Binding parameters needs an open transaction; committing it makes the
                        // binding one step inside the group.
                        t.Start();
                        // Each call binds one text parameter under group name "001_Text"; of the
                        // five, only GLN passes false as its sixth argument.
                        ParameterHelper.BindSharedParam(doc, parameterCategories, "GTIN", "Product GTIN", "001_Text", RevitParameterType.Text, true, true, true);
                        ParameterHelper.BindSharedParam(doc, parameterCategories, "GLN", "Manufacturer GLN", "001_Text", RevitParameterType.Text, true, false, true);
                        ParameterHelper.BindSharedParam(doc, parameterCategories, "artikelnummer", "Product article number", "001_Text", RevitParameterType.Text, true, true, true);
                        ParameterHelper.BindSharedParam(doc, parameterCategories, "lod_niveau", "Level of detail", "001_Text", RevitParameterType.Text, true, true, true);
                        ParameterHelper.BindSharedParam(doc, parameterCategories, "afmetingomschrijving", "Size description", "001_Text", RevitParameterType.Text, true, true, true);
                        t.Commit();
                    }

                    // One store, with its connection set once, serves every download in the loop.
                    CloudStore store = new CloudStore();
                    store.SetContentLabConnection();
                    foreach (KeyValuePair<String, String> pipeSystemType in pipeSystemDict)
                    {
                        String url = String.Empty;
                        String shapeText = String.Empty;

                        // A key that starts with the cache-blob prefix is itself the definition
                        // URL, and only the value is shown as the display name.
                        if (pipeSystemType.Key.StartsWith(Global.BlobSettings.CacheBlob))
                        {
                            url = pipeSystemType.Key;
                            wfc.SetMessage(String.Format("{0} - {1}", RalneFenResourceManager.GetResourceString("ProgressCreatingPipeType"), pipeSystemType.Value));
                        }
                        else
                        {
                            // Shape 1 is rectangular, 2 oval and 9 flexible; any other value,
                            // including a missing part, gives an empty shape text.
                            String[] shapeTypeValue = pipeSystemType.Key.Split('|');
                            // For example, "1234|1" gives catalog id "1234" and shape 1, while
                            // "1234" alone gives shape 0; an empty catalog id skips the key
                            // without any error entry.
                            String catalogId = shapeTypeValue[0];
                            int shape = 0;
                            if (shapeTypeValue.Length > 1)
                            {
                                // A shape part that is not a number throws from Convert here; only
                                // the catalog lookup below is guarded.
                                shape = Convert.ToInt32(shapeTypeValue[1]);
                            }
                            if (String.IsNullOrEmpty(catalogId))
                            {
                                continue;
                            }
                            if (shape.Equals(1))
                            {
                                shapeText = RalneFenResourceManager.GetResourceString("ShapeRectangular").ToLower();
                            }
                            else if (shape.Equals(2))
                            {
                                shapeText = RalneFenResourceManager.GetResourceString("ShapeOval").ToLower();
                            }
                            else if (shape.Equals(9))
                            {
                                shapeText = RalneFenResourceManager.GetResourceString("Flexible").ToLower();
                            }
                            // Adds the shape word only when the display name does not already hold
                            // it.
                            wfc.SetMessage(String.Format("{0} - {1} {2}", RalneFenResourceManager.GetResourceString("ProgressCreatingPipeType"), pipeSystemType.Value, pipeSystemType.Value.Contains(shapeText) ? "" : shapeText));
                            wfc.SetSubMessage(RalneFenResourceManager.GetResourceString("CollectingDataForPipeType"));
                            try
                            {
                                // Looks up a single catalog id and uses only the first value of
                                // the returned dictionary as the URL; a null or empty result
                                // leaves url empty.
                                Dictionary<String, String> jsonDict = CatalogProvider.GetPipeSettingsDefinitionsDict("DALRIVIK", new List<string>() { catalogId }, shape, Global.Language, reCreateDefinitions);
                                if (jsonDict != null && jsonDict.Count > 0)
                                {
                                    url = jsonDict.First().Value;
                                }
                            }
                            catch (Exception exc)
                            {
                                errorList.Add(pipeSystemType.Value);
                                Logging.ForApp("RalneFen").LogException(exc);
                            }
                        }
                        // A failed catalog lookup is both listed in errorList and shown in its own
                        // error box.
                        if (String.IsNullOrEmpty(url))
                        {
                            // This box is shown even when allowUI is false; only the summary
                            // dialog at the end checks that flag.
                            ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("CreatePipeType"), RalneFenResourceManager.GetResourceString("err_UnableToProcessDataForPipeType"), null);
                            continue;
                        }
                        wfc.SetSubMessage(RalneFenResourceManager.GetResourceString("LoadingPipeDefinition"));
                        System.IO.Stream mStream = store.GetStreamFromCloud(new Uri(url));
                        // An empty download ends the whole run and discards the changes already
                        // made.
                        if (mStream == null || mStream.Length.Equals(0))
                        {
                            mepCurveTypeDict.Clear();
                            return mepCurveTypeDict;
                        }
                        // Rewinds before reading, so ReadToEnd gets the whole content wherever the
                        // download left the stream position.
                        mStream.Seek(0, System.IO.SeekOrigin.Begin);            
                        String jsonStream = new System.IO.StreamReader(mStream).ReadToEnd();
                        if (String.IsNullOrEmpty(jsonStream))
                        {
                            mepCurveTypeDict.Clear();
                            return mepCurveTypeDict;
                        }
                        // A definition that deserializes to null skips the key without an entry in
                        // errorList.
                        psDef = JsonConvert.DeserializeObject<PipeSettingsDefinition>(jsonStream);
                        if (psDef == null)
                        {
                            continue;
                        }

                        MEPCurveType existingMc = helper.GetExistingMepCurveType(psDef);
                        if (existingMc != null)
                        {
                            // An existing type is reused as is; no families are downloaded for it.
                            mepCurveTypeDict.Add(pipeSystemType.Key, existingMc.Id);
                            continue;
                        }
                        if (psDef.ContentURL != null)
                        {
                            wfc.SetSubMessage(RalneFenResourceManager.GetResourceString("DownloadingFamilyDefinitions"));
                            // The old zip is removed before download so a failed download cannot
                            // leave a stale archive for AddZippedStoreToLocal to use.
                            String localZipFileName = System.IO.Path.Combine(Global.tempPath, String.Format("{0}_{1}.zip", psDef.PipeTypeName, psDef.Shape));
                            if (System.IO.File.Exists(localZipFileName))
                            {
                                System.IO.File.Delete(localZipFileName);
                            }
                            // The "%blobcache%" placeholder in ContentURL is replaced by the
                            // cache-blob prefix; for example, "%blobcache%/x.zip" becomes that
                            // prefix followed by "/x.zip".
                            String cloudUrl = psDef.ContentURL.Replace("%blobcache%", Global.BlobSettings.CacheBlob);
                            // The download uses the lowercased name while the local path keeps the
                            // original case; this relies on the Windows file system ignoring case.
                            if (!store.GetFileFromCloud(new Uri(cloudUrl), String.Format("{0}_{1}.zip", psDef.PipeTypeName, psDef.Shape).ToLower(), Global.tempPath))
                            {
                                continue;
                            }
                            // Unpacks the downloaded archive into the local content folder for the
                            // current language and standard before the type is created further
                            // down.
                            ContainerStorageHelper csHelp = new ContainerStorageHelper(Global.GetContentFolder(), false, Global.Language, Global.StandardName);
                            csHelp.AddZippedStoreToLocal(localZipFileName);
                        }

                        // Cancelling keeps the types created so far, because the loop breaks to
                        // Assimilate.
                        if (wfc.GetAbortStatus)
                        {
                            wfc.Dispose();
                            break;
                        }

                        wfc.SetSubMessage(RalneFenResourceManager.GetResourceString("CreatingPipeType"));

                        MEPCurveType mCurveType = null;
                        PipeSettingsWrapper psWrap = new PipeSettingsWrapper();

                        try
                        {
                            // IsDuct is tested first, so a definition that has both flags set is
                            // created as a duct.
                            if (psDef.IsDuct)
                            {
                                mCurveType = psWrap.CreateDuctType(RevitLayerGlobal.RevObj.Document, psDef);
                            }
                            else if (psDef.IsCableTray)
                            {
                                mCurveType = psWrap.CreateCableTrayType(RevitLayerGlobal.RevObj.Document, psDef);
                            }
                            else
                            {
                                mCurveType = psWrap.CreatePipeType(RevitLayerGlobal.RevObj.Document, psDef);
                            }
                            // A null result is listed by definition name plus shape text; for
                            // cache-blob keys the shape text is empty, so only the name appears.
                            if (mCurveType == null)
                            {
                                errorList.Add(psDef.PipeTypeName + " " + shapeText);
                                continue;
                            }
                            // Add would throw on a duplicate key, but the keys come from the input
                            // dictionary, so each one is added at most once.
                            mepCurveTypeDict.Add(pipeSystemType.Key, mCurveType.Id);

                        }
                        catch (DisabledDisciplineException exc)
                        {
                            ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("ErrorMEPRibbonsDisabled"), exc);
                            // MEP disabled in Revit: stops at once and rolls back via the group's
                            // disposal.
                            mepCurveTypeDict.Clear();
                            return mepCurveTypeDict;
                        }
                    }
                    // Merges the group's committed transactions into one undo entry; it is reached
                    // when the loop ends normally or is cancelled.
                    tg.Assimilate();
                    // A single & evaluates both operands; with bools the result is the same as &&.
                    if (errorList.Count > 0 & allowUI)
                    {
                        new TaskDialog(RalneFenResourceManager.GetResourceString("ErrorCreatingPipetypes"))
                        {
                            // Inserts the failure count into the resource string, while
                            // MainContent lists one name per line; Aggregate needs at least one
                            // element, which the Count check above ensures.
                            MainInstruction = String.Format(String.Format(RalneFenResourceManager.GetResourceString("PipeTypeGenerationFailed"), errorList.Count)),
                            MainContent = errorList.Aggregate((s1, s2) => s1 + "\n" + s2),
                            MainIcon = TaskDialogIcon.TaskDialogIconWarning
                        }.Show();
                    }
                }
            }
            finally
            {
                // Runs on every exit, so an exception leaves the group without Assimilate and the
                // progress form is still closed.
                if (wfc != null)
                {
                    wfc.Dispose();
                }
            }
            // Holds ids only for keys that were created or reused; skipped or failed keys are
            // missing, so callers should use TryGetValue.
            return mepCurveTypeDict;
        }
    }
}
