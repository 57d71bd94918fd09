// Stand-in for the host's AdWindows.dll: the ribbon items behind the Revit UI ribbon objects (ids, texts,
// tags, enabling and visibility), as the parts read and set them. Written from the callers.
using System.Collections.ObjectModel;

namespace Autodesk.Windows
{
    public partial class RibbonItem
    {
        /// <summary>The host builds it as "CustomCtrl_%CustomCtrl_%tab%panel%name".</summary>
        public string Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string UID { get; set; }
        public object Tag { get; set; }
        public object ToolTip { get; set; }
        public string Description { get; set; }
        public string AutomationName { get; set; }
        public bool IsEnabled { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool ShowText { get; set; } = true;
        public bool ShowImage { get; set; } = true;
        public double Width { get; set; }
    }

    public partial class RibbonButton : RibbonItem
    {
        public object CommandParameter { get; set; }
    }

    public partial class RibbonListButton : RibbonButton
    {
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
    }

    public partial class RibbonSplitButton : RibbonListButton
    {
    }

    public partial class RibbonTextBox : RibbonItem
    {
        public object Value { get; set; }
        public string Prompt { get; set; }
    }

    public partial class RibbonRowPanel : RibbonItem
    {
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
    }
}
