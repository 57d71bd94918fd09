// Stand-in for the Revit API (RevitAPIUI.dll): the add-in contracts (IExternalApplication, IExternalCommand)
// and the ribbon an add-in builds at start-up. Tabs, panels, buttons and text boxes record what they are given
// so the host can print the ribbon and run a button's class. Written from the calls the parts make. Images are
// left out: WPF's PresentationCore, where their type lives, does not exist under Mono.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public partial class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
        public IDictionary<string, string> JournalData { get; set; } = new Dictionary<string, string>();
        public View View => Application?.ActiveUIDocument?.ActiveView;
    }

    public partial class UIControlledApplication
    {
        private readonly List<string> m_tabs = new List<string>();
        private readonly List<RibbonPanel> m_panels = new List<RibbonPanel>();

        /// <summary>The tab of panels created without one.</summary>
        public const string AddInsTab = "Add-Ins";

        public AddInId ActiveAddInId { get; set; } = new AddInId(Guid.Empty);

        /// <summary>The tabs created, in order (the host's record of the ribbon).</summary>
        public IList<string> RibbonTabs => m_tabs.ToList();

        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName) || m_tabs.Contains(tabName))
            {
                throw new Exceptions.ArgumentException("The tab name is empty or a tab with this name already exists.");
            }
            m_tabs.Add(tabName);
            if (Autodesk.Windows.ComponentManager.Ribbon.FindTab(tabName) == null)
            {
                Autodesk.Windows.ComponentManager.Ribbon.Tabs.Add(new Autodesk.Windows.RibbonTab { Id = tabName, Name = tabName, Title = tabName });
            }
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel(AddInsTab, panelName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (tabName != AddInsTab && !m_tabs.Contains(tabName))
            {
                throw new Exceptions.ArgumentException($"No tab named {tabName}.");
            }
            if (m_panels.Any(p => p.TabName == tabName && p.Name == panelName))
            {
                throw new Exceptions.ArgumentException($"The panel {panelName} already exists in {tabName}.");
            }
            RibbonPanel panel = new RibbonPanel(tabName, panelName);
            m_panels.Add(panel);
            Autodesk.Windows.RibbonTab awTab = Autodesk.Windows.ComponentManager.Ribbon.FindTab(tabName);
            if (awTab == null)
            {
                awTab = new Autodesk.Windows.RibbonTab { Id = tabName, Name = tabName, Title = tabName };
                Autodesk.Windows.ComponentManager.Ribbon.Tabs.Add(awTab);
            }
            awTab.Panels.Add(panel.AWPanel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() => GetRibbonPanels(AddInsTab);

        public List<RibbonPanel> GetRibbonPanels(string tabName) => m_panels.Where(p => p.TabName == tabName).ToList();
    }

    public partial class RibbonPanel
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();

        internal RibbonPanel(string tabName, string name)
        {
            TabName = tabName;
            Name = name;
            Title = name;
            AWPanel = new Autodesk.Windows.RibbonPanel();
            AWPanel.Source.Id = $"CustomCtrl_%{tabName}%{name}";
            AWPanel.Source.Name = name;
            AWPanel.Source.Title = name;
        }

        /// <summary>The Windows ribbon panel behind this one.</summary>
        internal Autodesk.Windows.RibbonPanel AWPanel { get; }

        public string TabName { get; }
        public string Name { get; set; }
        public string Title { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        public IList<RibbonItem> GetItems() => m_items.ToList();

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            RibbonItem item = RibbonItem.Create(itemData, TabName, Name);
            m_items.Add(item);
            AWPanel.Source.Items.Add(item.getRibbonItem());
            return item;
        }

        /// <summary>
        /// Each item is added to the panel one after the other as a separate item in this stub,
        /// unlike Revit, which stacks the two or three items one above another in a single column
        /// of the panel.
        /// </summary>
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) => new[] { item1, item2 }.Select(AddItem).ToList();
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) => new[] { item1, item2, item3 }.Select(AddItem).ToList();

        /// <summary>
        /// Empty in this stub, unlike Revit, which adds a separator line between the panel's items.
        /// </summary>
        public void AddSeparator() { }
        /// <summary>
        /// Empty in this stub, unlike Revit, which starts the panel's slide-out, so items added
        /// after it appear only when the panel is expanded.
        /// </summary>
        public void AddSlideOut() { }
    }

    public enum RibbonItemType
    {
        PushButton = 0,
        PulldownButton = 1,
        SplitButton = 2,
        ToggleButton = 3,
        RadioButtonGroup = 4,
        ComboBoxMember = 5,
        ComboBox = 6,
        TextBox = 7,
    }

    public abstract partial class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        internal abstract RibbonItemType ItemType { get; }
    }

    public abstract partial class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name) { Text = text; }
        public string Text { get; set; }
    }

    public partial class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
        internal override RibbonItemType ItemType => RibbonItemType.PushButton;
    }

    public partial class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
        internal override RibbonItemType ItemType => RibbonItemType.PulldownButton;
    }

    public partial class SplitButtonData : ButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
        internal override RibbonItemType ItemType => RibbonItemType.SplitButton;
    }

    public partial class TextBoxData : RibbonItemData
    {
        public TextBoxData(string name) : base(name) { }
        internal override RibbonItemType ItemType => RibbonItemType.TextBox;
    }

    public partial class RibbonItem
    {
        private Autodesk.Windows.RibbonItem m_awItem;

        public string Name { get; private set; }
        public string ItemText { get => m_awItem.Text; set { m_awItem.Text = value; m_awItem.AutomationName = value; } }
        public string ToolTip { get => m_awItem.ToolTip as string; set => m_awItem.ToolTip = value; }
        public string LongDescription { get; set; }
        public bool Enabled { get => m_awItem.IsEnabled; set => m_awItem.IsEnabled = value; }
        public bool Visible { get => m_awItem.IsVisible; set => m_awItem.IsVisible = value; }
        public RibbonItemType ItemType { get; private set; }

        internal static RibbonItem Create(RibbonItemData data, string tabName, string panelName)
        {
            RibbonItem item;
            Autodesk.Windows.RibbonItem awItem;
            switch (data)
            {
                case PushButtonData push:
                    item = new PushButton { AssemblyName = push.AssemblyName, ClassName = push.ClassName, AvailabilityClassName = push.AvailabilityClassName };
                    awItem = new Autodesk.Windows.RibbonButton();
                    break;
                case SplitButtonData _:
                    item = new SplitButton();
                    awItem = new Autodesk.Windows.RibbonSplitButton();
                    break;
                case PulldownButtonData _:
                    item = new PulldownButton();
                    awItem = new Autodesk.Windows.RibbonListButton();
                    break;
                case TextBoxData _:
                    item = new TextBox();
                    awItem = new Autodesk.Windows.RibbonTextBox();
                    break;
                // Only push, split, pulldown and text box data are accepted here, so toggle
                // buttons, radio button groups and combo boxes throw in this stub, unlike Revit,
                // which can add them to a panel.
                default:
                    throw new Exceptions.ArgumentException("Unknown ribbon item data.");
            }
            item.m_awItem = awItem;
            item.Name = data.Name;
            item.ItemType = data.ItemType;
            awItem.Id = $"CustomCtrl_%CustomCtrl_%{tabName}%{panelName}%{data.Name}";
            awItem.Name = data.Name;
            item.ItemText = (data as ButtonData)?.Text;
            item.ToolTip = data.ToolTip;
            item.LongDescription = data.LongDescription;
            return item;
        }

        // The host's own accessor of the Windows ribbon item behind this one (the parts reach it by reflection
        // on the derived button types, so it is not private).
        internal Autodesk.Windows.RibbonItem getRibbonItem() => m_awItem;
    }

    public partial class RibbonButton : RibbonItem
    {
    }

    public partial class PushButton : RibbonButton
    {
        public string AssemblyName { get; internal set; }
        public string ClassName { get; internal set; }
        public string AvailabilityClassName { get; set; }
    }

    public partial class PulldownButton : RibbonButton
    {
        private readonly List<PushButton> m_buttons = new List<PushButton>();

        public IList<RibbonItem> GetItems() => m_buttons.Cast<RibbonItem>().ToList();

        public PushButton AddPushButton(PushButtonData buttonData)
        {
            PushButton button = (PushButton)Create(buttonData, "", Name);
            m_buttons.Add(button);
            (getRibbonItem() as Autodesk.Windows.RibbonListButton)?.Items.Add(button.getRibbonItem());
            return button;
        }

        /// <summary>
        /// Empty in this stub, unlike Revit, which adds a separator to the pulldown's list of
        /// buttons.
        /// </summary>
        public void AddSeparator() { }
    }

    public partial class SplitButton : PulldownButton
    {
        public PushButton CurrentButton { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; } = true;
    }

    public partial class TextBox : RibbonItem
    {
        public object Value { get; set; }
        public string PromptText { get; set; }
        public double Width { get; set; }
        public bool ShowImageAsButton { get; set; }
        public bool SelectTextOnFocus { get; set; }

        public event EventHandler<TextBoxEnterPressedEventArgs> EnterPressed;

        /// <summary>The host's part: the user typed a value and pressed Enter.</summary>
        public void PressEnter(UIApplication application, string value)
        {
            Value = value;
            EnterPressed?.Invoke(this, new TextBoxEnterPressedEventArgs(application));
        }

        /// <summary>Whether any handler listens to EnterPressed (for the host's print-out).</summary>
        public bool HasEnterPressedHandler => EnterPressed != null;
    }
}

namespace Autodesk.Revit.UI.Events
{
    public partial class TextBoxEnterPressedEventArgs : EventArgs
    {
        public TextBoxEnterPressedEventArgs(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }
}
