/*
 * Shows the export settings dialog for a non-empty selection and returns its result. The dialog is
 * owned by the Revit main window.
 */
using System.Windows.Forms;
using GARDENIA.Flexline.XData;
using Obsatia.Technics.Catalog;
using RalneFen.Definitions;
using RalneFen.Drawing;
using RalneFen.RevitLayer;
using RalneFen.UI;
using Transaction = Autodesk.Revit.DB.Transaction;

namespace RalneFen.CADConversion;

public static class MappingHelper
{
    public static DialogResult SetExportSettings(ObjectFilter workingSet)
    {
        DialogResult result = DialogResult.OK;

        // A null or empty set returns OK without showing the dialog, so callers get the same
        // result as from an accepted dialog.
        if (workingSet == null || workingSet.Count.Equals(0))
        {
            return result;
        }

        using (ExportSettings dlg = new ExportSettings())
        {
            dlg.WorkingDocument = RevitLayerGlobal.RevObj.Document;
            dlg.WorkingSet = workingSet;
            // This runs after WorkingDocument and WorkingSet are assigned, so the dialog already
            // holds both when it is called.
            dlg.SetUsedPipeTypesFromSelection();
            result = dlg.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
        }
        return result;
    }
}
