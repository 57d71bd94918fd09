/*
 * Registers and unregisters this add-in's two Revit dynamic model updaters and keeps their ids in
 * ContentGlobal so that unregistering can find them. RegisterUpdaters returns at once if any
 * updater is already registered under the pipe-fitting updater's name. Otherwise it registers the
 * fitting updater with triggers for fitting additions and geometry changes, then registers the
 * MIDENO instance updater.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using RalneFen.WinRegistry;

namespace RalneFen.Content
{
    public static class UpdaterHelper
    {
        public static void RegisterUpdaters(UIControlledApplication application)
        {
            
            PipeFittingUpdater fittingUpdaterUnRegister = new PipeFittingUpdater(application.ActiveAddInId);
            IList<UpdaterInfo> updaterInfoList = UpdaterRegistry.GetRegisteredUpdaterInfos();
            if (updaterInfoList.Count > 0)
            {
                foreach (UpdaterInfo upt in updaterInfoList)
                {
                    // Returning here skips everything below, including the MIDENO updater and both
                    // ContentGlobal ids, so UnregisterUpdaters then finds nothing to remove.
                    if (upt.UpdaterName.Equals(fittingUpdaterUnRegister.GetUpdaterName())) return;
                }
            }
            
            // Stored before registration so UnregisterUpdaters can locate the updater later.
            ContentGlobal.fittingUpdaterId = fittingUpdaterUnRegister.GetUpdaterId();

            if (!UpdaterRegistry.IsUpdaterRegistered(fittingUpdaterUnRegister.GetUpdaterId()))
            {
                // The true argument registers it as optional, so Revit does not warn when a
                // document is opened without this add-in.
                UpdaterRegistry.RegisterUpdater(fittingUpdaterUnRegister, true);
            }

            List<BuiltInCategory> categoryList = new List<BuiltInCategory>();
            categoryList.Add(BuiltInCategory.OST_PipeFitting);
            categoryList.Add(BuiltInCategory.OST_DuctFitting);
            categoryList.Add(BuiltInCategory.OST_CableTrayFitting);

            // One filter covers pipe, duct and cable tray fittings and is shared by both triggers
            // below.
            ElementMulticategoryFilter multicategoryFilter = new ElementMulticategoryFilter(categoryList);

            UpdaterRegistry.AddTrigger(ContentGlobal.fittingUpdaterId, multicategoryFilter, Element.GetChangeTypeElementAddition());
            UpdaterRegistry.AddTrigger(ContentGlobal.fittingUpdaterId, multicategoryFilter, Element.GetChangeTypeGeometry());

            // This method adds no trigger for this updater; it only stores its id and registers
            // it.
            MIDENOInstanceParameterUpdater updaterInstance = new MIDENOInstanceParameterUpdater(application.ActiveAddInId);
            ContentGlobal.instanceUpdaterId = updaterInstance.GetUpdaterId();

            if (!UpdaterRegistry.IsUpdaterRegistered(updaterInstance.GetUpdaterId()))
            {
                UpdaterRegistry.RegisterUpdater(updaterInstance);
            }
        }

        public static void UnregisterUpdaters(UIControlledApplication application)
        {
            try
            {
                // Each id is null-checked because RegisterUpdaters may have returned before
                // setting it, and is cleared after removal so a repeated call does nothing.
                if (ContentGlobal.fittingUpdaterId != null && UpdaterRegistry.IsUpdaterRegistered(ContentGlobal.fittingUpdaterId))
                {
                    UpdaterRegistry.UnregisterUpdater(ContentGlobal.fittingUpdaterId);
                    ContentGlobal.fittingUpdaterId = null;
                }
                if (ContentGlobal.instanceUpdaterId != null && UpdaterRegistry.IsUpdaterRegistered(ContentGlobal.instanceUpdaterId))
                {
                    UpdaterRegistry.UnregisterUpdater(ContentGlobal.instanceUpdaterId);
                    ContentGlobal.instanceUpdaterId = null;
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; because one try covers both, an
                // exception on the first unregister skips the second.
                System.Console.WriteLine(ex.ToString());
            }
        }
    }

}
