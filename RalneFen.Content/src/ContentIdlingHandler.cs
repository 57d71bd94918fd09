/*
 * Runs queued content actions one per Revit idle event. Each call takes the first entry of
 * ContentGlobal.IdlingActions, removes it, dispatches on its action kind to ContentIdlingMethods,
 * and then brings the Revit main window to the front. The only state is the shared queue and one
 * lazily cached delegate, which a Dispose entry uses to unsubscribe the handler from Idling.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using RalneFen.General;
using RalneFen.RevitLayer;
using RalneFen.Definitions;
using RalneFen.Logging;

namespace RalneFen.Content
{
    using Logging = RalneFen.Logging.Logging;
    class ContentIdlingHandler
    {
        /// <summary>
        /// Created on the first GetIdlingHandler call and reused afterwards, so subscribing and
        /// unsubscribing work with the same delegate instance.
        /// </summary>
        private static EventHandler<IdlingEventArgs> _idlingHandler;

        public static EventHandler<IdlingEventArgs> GetIdlingHandler()
        {
            if (_idlingHandler == null)
            {
                _idlingHandler = OnIdling;
            }

            if (Global.WriteDebugInfo)
            {
                Logging.ForApp("RalneFen").LogText(LogEntryType.Debug, "ContentIdling GetIdlingHandler", "ValidHandler: " + (_idlingHandler != null));
            }
            return _idlingHandler;
        }

        public static void OnIdling(object sender, IdlingEventArgs e)
        {
            // A missing or empty queue makes each idle tick return at once, without touching the
            // document or the window.
            if (ContentGlobal.IdlingActions == null || ContentGlobal.IdlingActions.Count.Equals(0))
            {
                return;
            }

            var contentIdle = ContentGlobal.IdlingActions.First();
            // The entry is removed before it is dispatched, so an action that throws is not run
            // again on the next idle tick.
            ContentGlobal.IdlingActions.RemoveAt(0);
            var uiApplication = sender as UIApplication;
            var actDocument = uiApplication.ActiveUIDocument.Document;

            if (Global.WriteDebugInfo)
            {
                Logging.ForApp("RalneFen").LogText(LogEntryType.Debug, "ContentIdling action", contentIdle.ActionObject != null ? "\n" + contentIdle.ActionObject : "Empty actionobject");
            }

            switch (contentIdle.ContentIdlingActionType)
            {
                case ContentIdlingActionType.PlaceFamilyContainer:
                    ContentIdlingMethods.PlaceFamilyContainer(uiApplication, contentIdle.Brand, contentIdle.ActionObject as FamilyContainer);
                    break;

                case ContentIdlingActionType.LoadFamilies:
                    // LoadFamilies and PlaceAllFamilyContainers call the same method; true means
                    // the families are only loaded and no instances are placed.
                    ContentIdlingMethods.PlaceAllFamilyContainers(uiApplication, contentIdle.Brand, contentIdle.ActionObject as System.Collections.Generic.IList<FamilyContainer>, true);
                    break;

                case ContentIdlingActionType.PlaceAllFamilyContainers:
                    ContentIdlingMethods.PlaceAllFamilyContainers(uiApplication, contentIdle.Brand, contentIdle.ActionObject as System.Collections.Generic.IList<FamilyContainer>, false);
                    break;

                case ContentIdlingActionType.DistributeFamily:
                    ContentIdlingMethods.DistributeFamilyContainer(uiApplication, contentIdle.Brand, contentIdle.ActionObject as FamilyContainer);
                    break;

                case ContentIdlingActionType.Dispose:
                    // Stops further idle processing; any entries still queued after this one stay
                    // in the list untouched.
                    uiApplication.Idling -= GetIdlingHandler();
                    break;
            }
            // Runs after every action kind, Dispose included, and after an unknown kind that
            // matched no case.
            NativeMethods.SetForegroundWindow(RevitLayer.baseLess.GetMainWindowHandle(uiApplication));
        }
    }
}
