/*
 * Hides every Revit link instance in the active view when at least one of them is still visible
 * there, and records the set of hidden ids in HiddenElements. It does this in one manual
 * transaction. The collector gathers link instances by category and class, and the loop only
 * decides whether any hiding is needed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace RalneFen.RevitLayer
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class HideLinkedFilesCommand : IExternalCommand
    {
        #region IExternalCommand Members

        /// <summary>
        /// Execute replaces this with a fresh list each time, so it holds at most one entry: the
        /// collection hidden by the last run.
        /// </summary>
        public List<ICollection<ElementId>> HiddenElements;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            HiddenElements = new List<ICollection<ElementId>>();
            ICollection<ElementId> linkedElementIds = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_RvtLinks).OfClass(typeof(RevitLinkInstance)).ToElementIds();

            using (Transaction t = new Transaction(doc, "LinkedFileVisibility"))
            {
                t.Start();

                foreach (ElementId id in linkedElementIds)
                {
                    if (id != null && !doc.GetElement(id).IsHidden(doc.ActiveView))
                    {
                        // The whole set of link instances is hidden and recorded once, at the first
                        // visible one.
                        doc.ActiveView.HideElements(linkedElementIds);
                        HiddenElements.Add(linkedElementIds);
                        break;
                    }
                }

                t.Commit();
            }

            return Result.Succeeded;
        }

        #endregion
    }
}
