/*
 * Runs a Revit external command that lets the user choose pipe systems from the document's
 * existing MEP curve types and creates pipe types from that choice. Execute registers the Revit
 * object globally and maps every MEPCurveType to its name. It then shows one of two dialogs,
 * depending on whether Ctrl is held, and passes the chosen name pairs to
 * UIMepCurveTypeCreator.CreateMepCurveTypes. The result is Succeeded only when that call returns a
 * non-empty table, and the outcome is reported to a timed logging block.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using RalneFen.General;
using RalneFen.UIRvtLayer;
using RalneFen.Content.PipesAndFittings.Definitions;
using RalneFen.RevitLayer;



namespace RalneFen.Content
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so any model changes must
    /// happen inside transactions opened by the called code.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Automatic)]
    public class CreatePipeType : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ContentGlobal.isRalneFenMEP = true;
            Result rc = Result.Failed;
            // This must run first because both dialogs find their parent window through
            // RevitLayerGlobal.RevObj.UIApplication.
            RevitLayerGlobal.SetRevitObject(new RevitObject(commandData));
            Dictionary<string, string> selectedItems = new Dictionary<string, string>();

            List<Element> pipeTypes = RvtInterface.GetTypedElements(commandData.Application.ActiveUIDocument.Document, typeof(MEPCurveType));
            Dictionary<MEPCurveType, string> dicPipeTypes = new Dictionary<MEPCurveType, string>();
            // Shift forces definitions to be recreated only on the Galritra domain; the default
            // dialog path below overwrites this flag with the dialog's own choice, so Shift only
            // survives on the Ctrl path, where it can never be true.
            bool RecreateDefinitions = General.Global.OnGalritraDomain() && Control.ModifierKeys == Keys.Shift;

            Galritra.Client.Framework.Managers.ILoggingManager mgr = General.Global.GetLogging();
            using (Galritra.Core.IMonitoredExecutionBlock block = mgr.GetExecutionContext().MonitorMethod<CreatePipeType>("Execute")
                .WithParameter("commandData", commandData.JournalData.ToString())
                .WithParameter("message", message)
                .WithParameter("elements", elements.ToString())
                .WithTiming())
            {
                foreach (var item in pipeTypes)
                {
                    // Keys are the type elements themselves, so names may repeat across entries.
                    dicPipeTypes.Add(item as MEPCurveType, item.Name);
                }

                // Ctrl opens frmPipeSystems, which only returns selections; the default
                // SelectPipeSystem dialog also sets RecreateDefinitions.
                if (Control.ModifierKeys == Keys.Control)
                {
                    using (frmPipeSystems dialog = new frmPipeSystems(dicPipeTypes))
                    {
                        // Cancelling returns Failed without calling OK or AddinException on the
                        // block.
                        if (dialog.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) == DialogResult.OK)
                        {
                            selectedItems = dialog.SelectedItems;
                        }
                        else return rc;
                    }
                }
                else
                {
                    using (SelectPipeSystem dialog = new SelectPipeSystem(dicPipeTypes, ""))
                    {
                        if (dialog.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) == DialogResult.OK)
                        {
                            selectedItems = dialog.SelectedItems;
                            RecreateDefinitions = dialog.ReCreateDefinitions;
                        }
                        else return rc;
                    }
                }

                // An empty or null selection also ends as Failed before anything is created.
                if (selectedItems == null || selectedItems.Count.Equals(0)) return rc;
                Dictionary<string, ElementId> resemblanceTable
                    = UIMepCurveTypeCreator.CreateMepCurveTypes(selectedItems, true, RecreateDefinitions);
                // A non-empty returned table is the only success criterion.
                if (resemblanceTable != null && resemblanceTable.Count() > 0) rc = Result.Succeeded;

                // On failure the text "Failed" is logged as an add-in exception.
                if (rc == Result.Succeeded)
                    mgr.OK(block);
                else
                    mgr.AddinException(block, rc.ToString(), null);
            }

            return rc;
        }
    }
}
