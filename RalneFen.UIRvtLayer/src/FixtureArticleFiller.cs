using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.Drawing;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.IO.Excel;
using RalneFen.RevitLayer;
using TextBox = System.Windows.Forms.TextBox;

namespace RalneFen.UIRvtLayer
{
    public class FixtureArticleFiller
    {
        public Result FillArticleNumbers()
        {
            // Every early exit returns Cancelled; only a successful article fill changes it.
            var result = Autodesk.Revit.UI.Result.Cancelled;
            var lst = new Selection(RevitLayerGlobal.RevObj.UIDocument).GetSelectedFamilyInstances();

            if (lst == null || lst.Count.Equals(0))
            {
                var workingSet = new PreSelection(RevitLayerGlobal.RevObj.UIDocument).GetWorkingSet(false);
                if (workingSet == null || workingSet.Count != 2)
                {
                    DalrivikMessageBox.Show(new TextBox(),
                        RalneFenResourceManager.GetResourceString("SelectTwoSegments", Global.Language),
                        RalneFenResourceManager.GetResourceString("MessageFindingSolution", Global.Language),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);

                    var drawingManager = new DrawingManager(RevitLayerGlobal.RevObj.UIDocument);
                    // Starts from an empty working set, so only what SelectSet gathers is read
                    // back.
                    drawingManager.WorkingSet.Clear();
                    // Without a selection no working set is read.
                    workingSet = drawingManager.SelectSet("", false) ? drawingManager.WorkingSet : null;
                }

                // The preselected working set of two segments, or the one SelectSet gathered.
                if (workingSet != null)
                {
                    if (lst == null)
                    {
                        lst = new List<FamilyInstance>();
                    }

                    foreach (ElementId id in workingSet.ToElementIds())
                    {
                        // Picked elements that are not family instances are ignored.
                        var instance = RevitLayerGlobal.RevObj.Document.GetElement(id) as FamilyInstance;
                        if (instance != null)
                        {
                            lst.Add(instance);
                        }
                    }
                }

                if (lst == null || lst.Count.Equals(0))
                {
                    return result;
                }
            }

            //lst contains all selected family instances after the run the lines before
            var familyNames = new List<string>();

            //Let's find DataFile for this family instance
            FamilyConfigurationSettings fcs = null;
            var cloudstore = new CloudStore();
            Uri cloudFile = null;

            foreach (var fil in lst)
            {
                var familyName = fil.Symbol.Family.Name;
                // familyNames makes each family's configuration get looked up once, however many
                // instances share it.
                if (!familyNames.Contains(familyName))
                {
                    familyNames.Add(familyName);
                    var fc = FamilyProvider.GetFamilyConfiguration(familyName, string.Empty, string.Empty);
                    //Check whether the family has an associated datafile with articlenumbers in the possible format on the website
                    if (fc != null && !string.IsNullOrEmpty(fc.DataFileURL))
                    {
                        // Placeholders are filled from the Revit version, blob settings and
                        // language, and backslashes become forward slashes so the result parses as
                        // a URI.
                        cloudFile = new Uri(Path.Combine(fc.DataFileURL.Replace("%rvtversion%", CloudStore.RevitVersion)
                            .Replace("%uobblob%", Global.BlobSettings.MIDENOBlob)
                            .Replace("%contentblob%", Global.BlobSettings.ContentBlob)
                            .Replace("%culture%", Global.Language)
                            .Replace("\\", "/")));

                        if (cloudstore.FileExistsInCloud(cloudFile))
                        {
                            //Located a correct DataFile
                            fcs = fc;
                            // Only the first family whose data file exists in the cloud is used;
                            // every instance in lst, whatever its family, is still handed to the
                            // article helper below.
                            break;
                        }
                    }
                }
            }

            if (fcs == null)
            {
                return result;
            }

            // cloudFile still holds the URI built for fcs, because the loop breaks right after
            // assigning it.
            using (MemoryStream ms = cloudstore.GetStreamFromCloud(cloudFile))
            {
                //If there is a datafile available we should check the format
                if (fcs.DataFileURL.EndsWith(".xlsx", StringComparison.InvariantCultureIgnoreCase) && fcs.DataFileURL.Contains("schakel"))
                {
                    //located it - Should read this file now and write the hardware number to the familyinstances
                    var fh = new FixtureExcelHelper(ms);
                    DataSet articleData = fh.ConvertExcelToDataSet();
                    // An unreadable spreadsheet ends the command without a message.
                    if (articleData == null)
                    {
                        return result;
                    }

                    var sa = new SwitchArticlesHelper() { ArticleDataSet = articleData };

                    // Success can still carry an ErrorMessage, which is then shown as a warning.
                    // On failure result stays Cancelled.
                    if (sa.SetSwitchArticleNumbers(lst))
                    {
                        result = Autodesk.Revit.UI.Result.Succeeded;

                        if (!string.IsNullOrEmpty(sa.ErrorMessage))
                        {
                            ErrorHandling.ShowDefaultError(sa.ErrorMessage);
                        }
                    }
                    else
                    {
                        ErrorHandling.ShowDefaultError(sa.ErrorMessage);
                    }
                }
            }
            // A file that is not an .xlsx containing "schakel" is skipped silently, leaving result
            // as Cancelled.
            return result;
        }
    }
}
