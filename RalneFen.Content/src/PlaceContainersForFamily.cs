/*
 * Revit external command that gathers family container definitions and places them next to a
 * selected family instance. The exact modifier keys held at launch choose the mode: Shift alone
 * picks the alternative dialog, Alt alone offers to rebuild article data from the cloud, and
 * Ctrl+Alt skips the selection and reads containers from a folder the user picks. Otherwise, the
 * containers are downloaded for the instance's family in pages of 100 zips and merged into a local
 * store. Every JSON container in the chosen store is then read and handed to PartDrawer, with
 * PipeFittingUpdater disabled until placement ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Galritra.Client.Framework.Managers;
using Galritra.Core;
using RalneFen.CloudServices;
using RalneFen.Drawing;
using RalneFen.Drawing.Parts;
using RalneFen.Definitions;
using RalneFen.MEPHelper;
using RalneFen.RevitLayer;
using RalneFen.UI;
using RalneFen.Util;

namespace RalneFen.Content
{
    /// <summary>
    /// Place one or all containers for a a family instance from the cloud
    /// Selected with PreSelection
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class PlaceContainersForFamily : IExternalCommand
    {
        /// <summary>
        /// Main entry point for command
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Starts as Failed, so each early return below reports failure without setting it
            // again.
            Result returnResult = Result.Failed;
            // Must run first, because later steps read RevitLayerGlobal.RevObj for the UI
            // document, application and main window.
            RevitLayerGlobal.SetRevitObject(new RevitObject(commandData));

            ILoggingManager logging = General.Global.GetLogging();
            using (var execution = logging.GetExecutionContext().MonitorMethod<PlaceContainersForFamily>("Execute").WithTiming())
            {
                XYZ insertionPoint = XYZ.Zero;
                // Each check compares the whole modifier state with ==, so only the exact
                // combination matches; Shift+Alt, for example, sets none of the three flags.
                bool alternative = System.Windows.Forms.Control.ModifierKeys == Keys.Shift;      //use alternative Dialog = shift key pressed
                bool skipSelection = System.Windows.Forms.Control.ModifierKeys == (Keys.Control | Keys.Alt);
                bool useFreshDefs = System.Windows.Forms.Control.ModifierKeys == Keys.Alt;
                // Ask whether the article data should be recreated from the cloud
                if (useFreshDefs && MessageBox.Show("Recreate article data from cloud", "Batch placement",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    useFreshDefs = false;    //if not use fresh defs from cloud
                }

                // The preselected element is read even when the selection is skipped, so a
                // preselected instance still supplies the insertion point in folder mode.
                Element SelectedElement = new PreSelection(commandData.Application.ActiveUIDocument).GetElement(false);
                if (!skipSelection)
                {
                    if (SelectedElement == null)
                    {
                        //Select family instance
                        DrawingManager DM = new DrawingManager(RevitLayerGlobal.RevObj.UIDocument);
                        DM.WorkingSet.Clear();
                        DM.SelectObject("Select family instance", false);
                        SelectedElement = DM.SelectedElement;
                    }
                    if (SelectedElement == null)
                    {
                        return returnResult;
                    }
                }

                // An MEPCurve is always rejected, while any other non-FamilyInstance, including
                // null, is let through only when the selection is skipped; assemblyInstance may
                // then be null.
                if (SelectedElement is MEPCurve || (!(SelectedElement is FamilyInstance) && !skipSelection))
                {
                    return returnResult;
                }
                FamilyInstance assemblyInstance = SelectedElement as FamilyInstance;
                // Without a point location, for instance when there is no instance, the insertion
                // point stays at XYZ.Zero.
                LocationPoint locationPoint = assemblyInstance?.Location as LocationPoint;
                if (locationPoint != null)
                {
                    insertionPoint = locationPoint.Point;
                    BoundingBoxXYZ bb = assemblyInstance.get_BoundingBox(commandData.Application.ActiveUIDocument.Document.ActiveView);
                    if (bb != null)
                    {
                        // Keeps the instance's X and Z but moves Y to the lower Y edge of its
                        // bounding box in the active view, minus m2F(50), so placed parts land
                        // below the instance.
                        insertionPoint = new XYZ(insertionPoint.X, bb.Min.Y - Util.Util.m2F(50), insertionPoint.Z);
                    }
                }

                // LocalStore sammeln
                DirectoryInfo localStoreDir = null;
                ContainerStorageHelper storageHelper = new ContainerStorageHelper(General.Global.tempPath, false, General.Global.Language, General.Global.StandardName);

                if (!skipSelection)
                {
                    // The store is cleared before the download loop merges each downloaded zip
                    // into it.
                    storageHelper.ClearStore();
                    // get family name of the selected instance
                    string familyName = assemblyInstance.Symbol.Family.Name;
                    // check for metric assemblies to replace with imperial families
                    if (familyName.EndsWith("_gen_CGA_m"))
                    {//replace _m with _CGA because _m _gen is an adaptive assembly
                        familyName = familyName.Replace("_gen_CGA_m", "_gen_CGA");
                    }
                    int startLimitCounter = 0;
                    int procedureCount = 0;
                    const int RecordLimit = 100;
                    // Worked paging example: 250 records exceed the limit, so startLimitCounter is
                    // 1 and procedureCount is Ceiling(2.5) = 3, giving pages 1, 2 and 3. With 100
                    // or fewer records both stay 0 and the loop makes a single request with page
                    // 0.
                    int recordCount = FamilyProvider.GetArticleCount4Family(familyName);
                    if (recordCount > RecordLimit)
                    {
                        startLimitCounter = 1;
                        procedureCount = Convert.ToInt32(Math.Ceiling(1.0 * recordCount / RecordLimit));
                    }

                    CloudStore clabStore = new CloudStore();
                    clabStore.SetContentLabConnection();

                    NativeMethods.SetStatusBarText($"Downloading family data {0} / {recordCount}");
                    for (int i = startLimitCounter; i <= procedureCount; i++)
                    {
                        // 1 . Download from Cloud store
                        Uri familyUri = FamilyProvider.GetFamilyContainersURI4Family(familyName, useFreshDefs, i, RecordLimit);
                        // A missing URI for any page aborts the whole command as Failed, even if
                        // earlier pages were already merged.
                        if (familyUri == null || string.IsNullOrEmpty(familyUri.ToString()))
                        {
                            return returnResult;
                        }
                        NativeMethods.SetStatusBarText($"Downloading family data {i * RecordLimit} / {recordCount}");

                        // Single-page downloads use the family name plus .zip; paged downloads add
                        // a four-digit page suffix, such as Name_0002.zip for page 2.
                        string fileName = startLimitCounter.Equals(0) ? familyName.Replace(".rfa", "") + ".zip" : $"{familyName.Replace(".rfa", "")}_{i:0000}.zip";
                        string zipFileName = Path.Combine(General.Global.tempPath, fileName);
                        // Any zip left at that path is deleted first, so the download does not sit
                        // beside a file from an earlier run.
                        if (File.Exists(zipFileName))
                        {
                            File.Delete(zipFileName);
                        }
                        // A failed cloud download shows an error, resets the CLAB settings via
                        // ContentGlobal and aborts.
                        if (!clabStore.GetFileFromCloud(familyUri, fileName, General.Global.tempPath))
                        {
                            ErrorHandling.ShowDefaultError(General.Resources.RalneFenResourceManager.GetResourceString("ErrorGettingFamilyDefsFromCloudStorage"), execution, logging.GetExecutionContext().CorrelationId);
                            ContentGlobal.ResetCLABSettingsToRalneFen();
                            return returnResult;
                        }
                        // A failed merge only shows an error; the loop goes on with the next page.
                        if (!storageHelper.AddZippedStoreToLocal(zipFileName, false))
                        {
                            ErrorHandling.ShowDefaultError(General.Resources.RalneFenResourceManager.GetResourceString("ErrorCreatingMergingLocalStorage"), execution, logging.GetExecutionContext().CorrelationId);
                        }
                    }
                    // After the downloads, the containers are read from the Store folder under the
                    // temp path.
                    localStoreDir = new DirectoryInfo(Path.Combine(General.Global.tempPath, "Store"));
                }
                else
                {
                    // Dialog zum Festlegen des Stores
                    using (FolderSelectDialog folderSelectDialog = new FolderSelectDialog())
                    {
                        folderSelectDialog.InitialDirectory = General.Global.tempPath;
                        folderSelectDialog.Title = "Select folder with family container files";

                        // The dialog is owned by the Revit main window; cancelling ends the
                        // command as Failed.
                        if (folderSelectDialog.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)))
                        {
                            localStoreDir = new DirectoryInfo(folderSelectDialog.FileName);
                        }
                        else
                        {
                            return returnResult;
                        }
                    }
                }

                // localStoreDir is always assigned by this point, but the downloaded Store folder
                // or the chosen folder may not exist.
                if (!localStoreDir.Exists)
                {
                    return returnResult;
                }

                // load from store
                IList<FamilyContainer> containers = new List<FamilyContainer>();
                // Searches every subdirectory for .json files; files that ReadFamilyContainer
                // returns null for are skipped, so the list can be empty.
                foreach (FileInfo file in localStoreDir.GetFileSystemInfos("*.json", SearchOption.AllDirectories))
                {
                    FamilyContainer container = storageHelper.ReadFamilyContainer(file);
                    if (container != null)
                    {
                        containers.Add(container);
                    }
                }

                PartDrawer partDrawer = new PartDrawer(commandData.Application);
                // The updater is switched off for the whole placement and turned back on in the
                // finally block, even when placement throws.
                PipeFittingUpdater.IsDisabled = true;

                try
                {
                    // Success is reported only when PlaceAllFamilyContainers returns true; a false
                    // result is logged as an add-in exception with the text Failed.
                    if (partDrawer.PlaceAllFamilyContainers(containers, insertionPoint, alternative))
                    {
                        returnResult = Result.Succeeded;
                        logging.OK(execution);
                    }
                    else
                    {
                        logging.AddinException(execution, returnResult.ToString(), null);
                    }
                }
                catch (Exception ex)
                {
                    // An exception is shown to the user and not rethrown, so the command still
                    // returns Failed.
                    ErrorHandling.ShowDefaultError(ex, execution, logging.GetExecutionContext().CorrelationId);
                }
                finally
                {
                    PipeFittingUpdater.IsDisabled = false;
                }
            }
            return returnResult;
        }
    }
}
