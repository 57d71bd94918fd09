using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using RibbonItem = Autodesk.Windows.RibbonItem;
using RibbonPanel = Autodesk.Windows.RibbonPanel;

namespace RalneFen.UI
{
    /// <summary>
    /// The Windows ribbon (ComponentManager.Ribbon) behind the add-in's Revit ribbon: its panels and items,
    /// and the menu id the ribbon creator put on each item.
    /// </summary>
    public static class RibbonExtensions
    {
        /// <summary>The panels of the tab of that name (none when the tab is not there).</summary>
        public static IEnumerable<RibbonPanel> GetAWRibbonPanels(this UIControlledApplication application, string tabName)
        {
            RibbonTab tab = ComponentManager.Ribbon.FindTab(tabName);
            return tab == null ? Enumerable.Empty<RibbonPanel>() : tab.Panels.ToList();
        }

        /// <summary>The panels add-ins placed on Revit's Modify tab (their ids start with CustomCtrl_).</summary>
        public static IEnumerable<RibbonPanel> GetRalneFenModifyPanels(this UIControlledApplication application)
        {
            RibbonTab tab = ComponentManager.Ribbon.FindTab("Modify");
            return tab == null ? Enumerable.Empty<RibbonPanel>() : tab.Panels.Where(panel => (panel.Source.Id ?? string.Empty).StartsWith("CustomCtrl_")).ToList();
        }

        public static IEnumerable<RibbonItem> GetRibbonItems(this UIControlledApplication application, RibbonPanel panel)
        {
            return panel.Source.Items.ToList();
        }

        /// <summary>The id of the menu entry the item was made from.</summary>
        public static string GetMenuItemID(this RibbonItem item)
        {
            return item.UID;
        }
    }
}
