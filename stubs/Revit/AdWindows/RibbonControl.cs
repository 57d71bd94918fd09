// Stand-in for the host's AdWindows.dll: the Windows ribbon itself (ComponentManager.Ribbon: tabs, panels and
// their items), which the Revit UI ribbon calls of the stand-in fill as the host's do. Written from the callers.
using System.Collections.ObjectModel;
using System.Linq;

namespace Autodesk.Windows
{
    public partial class RibbonControl
    {
        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();

        public RibbonTab FindTab(string id) => Tabs.FirstOrDefault(tab => tab.Id == id);
    }

    public partial class RibbonTab
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public bool IsVisible { get; set; } = true;
        public ObservableCollection<RibbonPanel> Panels { get; } = new ObservableCollection<RibbonPanel>();
    }

    public partial class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; } = new RibbonPanelSource();
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
    }

    public partial class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
    }

    public static partial class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }
}
