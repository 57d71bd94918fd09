using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using RalneFen.Util;
using static RalneFen.RevitLayer.RvtInterface;

namespace RalneFen.RevitLayer
{

    /// <summary>
    /// Makes previously hidden elements visible again in the active view
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class ShowLinkedFilesCommand : IExternalCommand
    {
        /// <summary>
        /// Constructs a new visibility command for the given collection of elements.
        /// </summary>
        /// <param name="previousHiddenElements">The collection of elements to be made visible.</param>
        public ShowLinkedFilesCommand(List<ICollection<ElementId>> previousHiddenElements)
        {
            // A null list is rejected at construction time, so Execute can enumerate it without a
            // null check.
            if (previousHiddenElements == null)
            {
                throw new ArgumentNullException("elements");
            }

            _elements = previousHiddenElements;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document document = uidoc.Document;

            // Every unhide runs in one transaction, so the view changes commit together.
            using (Transaction t = new Transaction(document, "LinkedFileVisibility"))
            {
                t.Start();
                foreach (ICollection<ElementId> colEls in _elements)
                {
                    // Each stored collection is unhidden separately in whichever view is active
                    // when the command runs, not necessarily the view where the elements were
                    // hidden.
                    document.ActiveView.UnhideElements(colEls);
                }
                t.Commit();
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// The private member variable representing the collection of element ids.
        /// </summary>
        private List<ICollection<ElementId>> _elements;
    }
}
