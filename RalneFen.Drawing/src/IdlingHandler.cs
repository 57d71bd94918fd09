/*
 * Takes the oldest step from the shared Global.IdlingActions list on each Idling event and runs it
 * against the active UI application, so at most one step runs per event and the rest wait for
 * later events.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using RalneFen.General;
using RalneFen.RevitLayer;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Runs the placement steps queued in Global.IdlingActions, one per Idling call: Create starts
    /// "create similar" on the selected instance, Remove deletes the instance, Prompt starts "place a component".
    /// </summary>
    public static class IdlingHandler
    {
        public static void OnIdling(object sender, IdlingEventArgs e)
        {
            if (Global.IdlingActions == null || Global.IdlingActions.Count.Equals(0))
            {
                return;
            }

            ElementIdlingAction idlingAction = Global.IdlingActions.First();
            // The step is removed before the application is checked, so a step met while no
            // document is active is dropped, not retried.
            Global.IdlingActions.RemoveAt(0);
            UIApplication uiApplication = sender as UIApplication;
            if (uiApplication == null || uiApplication.ActiveUIDocument == null)
            {
                return;
            }

            // Any other action value does nothing beyond being removed from the list.
            switch (idlingAction.Action)
            {
                case IdlingAction.Create:
                    UIDocumentClasses.SendCreateSimilar(uiApplication);
                    break;

                case IdlingAction.Remove:
                    Document document = uiApplication.ActiveUIDocument.Document;
                    ElementId id = new ElementId(idlingAction.ElementId);
                    // Deleting needs an open transaction; an id whose element is already gone is
                    // skipped without opening one.
                    if (document.GetElement(id) != null)
                    {
                        using (Transaction t = new Transaction(document, "Remove temporary instance"))
                        {
                            t.Start();
                            document.Delete(id);
                            t.Commit();
                        }
                    }
                    break;

                case IdlingAction.Prompt:
                    UIDocumentClasses.SendCreateComponent(uiApplication);
                    break;
            }
        }
    }
}
