using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using RalneFen.CloudServices;
using RalneFen.General;
using RalneFen.Licensing;

namespace RalneFen.Content
{
    /// <summary>
    /// Builds the add-in's ribbon from the menus the web service serves per add-in type and Revit version
    /// (LicensingProvider.GetAddinMenuByVersion): a tab per MenuRibbon, a panel per MenuPanel and, per
    /// MenuButton, a push button running its class, a pull-down or split button holding its child buttons,
    /// or a text box whose Enter key goes to the handler of the same name in TextBoxEvents. The menu id and
    /// the button's parameters travel on the Windows ribbon item (UID, Tag), where the ribbon handlers and
    /// the menu rights read them.
    /// </summary>
    public class RibbonCreator
    {
        private readonly UIControlledApplication m_application;
        private readonly string m_assemblyName;

        public Dictionary<string, EventHandler<TextBoxEnterPressedEventArgs>> TextBoxEvents { get; set; } = new Dictionary<string, EventHandler<TextBoxEnterPressedEventArgs>>();

        /// <param name="assemblyName">The add-in's assembly file, for buttons whose menu entry names none.</param>
        public RibbonCreator(UIControlledApplication application, string assemblyName)
        {
            m_application = application;
            m_assemblyName = assemblyName;
        }

        /// <summary>
        /// Creates the ribbons of each add-in type in appTypes ("CLAB;brand;..."). A menu that cannot be had
        /// is logged and skipped. Inside RalneFen MEP the tab exists already and the panels join it.
        /// </summary>
        public void CreateRalneFenRibbons(string appTypes, bool isRalneFenMEP)
        {
            int version;
            int.TryParse(Global.RevitVersion, out version);

            foreach (string appType in appTypes.Split(';').Select(item => item.Trim()).Where(item => item.Length > 0).Distinct())
            {
                List<MenuRibbon> menu;
                try
                {
                    menu = LicensingProvider.GetAddinMenuByVersion(appType, version);
                }
                catch (Exception ex)
                {
                    RalneFen.Logging.Logging.ForApp("RalneFen").LogText(RalneFen.Logging.LogEntryType.Error, "Ribbon " + appType, (ex.InnerException ?? ex).ToString());
                    continue;
                }

                foreach (MenuRibbon ribbon in menu)
                {
                    CreateRibbon(ribbon);
                }
            }
        }

        private void CreateRibbon(MenuRibbon menuRibbon)
        {
            try
            {
                m_application.CreateRibbonTab(menuRibbon.RibbonName);
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
                // the tab exists already (another add-in type, or RalneFen MEP made it)
            }

            foreach (MenuPanel menuPanel in menuRibbon.Panels)
            {
                RibbonPanel panel = m_application.GetRibbonPanels(menuRibbon.RibbonName).FirstOrDefault(item => item.Name == menuPanel.PanelName)
                    ?? m_application.CreateRibbonPanel(menuRibbon.RibbonName, menuPanel.PanelName);

                foreach (MenuButton menuButton in menuPanel.Buttons)
                {
                    try
                    {
                        CreateItem(panel, menuButton);
                    }
                    catch (Exception ex)
                    {
                        RalneFen.Logging.Logging.ForApp("RalneFen").LogText(RalneFen.Logging.LogEntryType.Error, "Ribbon button " + menuButton.ButtonName, ex.ToString());
                    }
                }
            }
        }

        private void CreateItem(RibbonPanel panel, MenuButton menuButton)
        {
            RibbonItem item;
            switch (menuButton.ButtonType ?? string.Empty)
            {
                case "Separator":
                    panel.AddSeparator();
                    return;
                case "TextBox":
                    TextBox textBox = (TextBox)panel.AddItem(new TextBoxData(menuButton.ButtonName) { ToolTip = menuButton.Tooltip, LongDescription = menuButton.LongDescription });
                    textBox.PromptText = menuButton.PromptText;
                    textBox.ShowImageAsButton = menuButton.ImageAsButton;
                    textBox.SelectTextOnFocus = true;
                    if (menuButton.Width > 0)
                    {
                        textBox.Width = menuButton.Width;
                    }
                    EventHandler<TextBoxEnterPressedEventArgs> handler;
                    if (TextBoxEvents != null && TextBoxEvents.TryGetValue(menuButton.ButtonName, out handler))
                    {
                        textBox.EnterPressed += handler;
                    }
                    item = textBox;
                    break;
                case "PulldownButton":
                case "SplitButton":
                    ButtonData data = menuButton.ButtonType == "SplitButton"
                        ? (ButtonData)new SplitButtonData(menuButton.ButtonName, menuButton.ButtonDescription)
                        : new PulldownButtonData(menuButton.ButtonName, menuButton.ButtonDescription);
                    data.ToolTip = menuButton.Tooltip;
                    data.LongDescription = menuButton.LongDescription;
                    PulldownButton pulldownButton = (PulldownButton)panel.AddItem(data);
                    foreach (MenuButton childButton in menuButton.ChildButtons)
                    {
                        SetProperties(pulldownButton.AddPushButton(CreatePushButtonData(childButton)), childButton);
                    }
                    item = pulldownButton;
                    break;
                default:
                    item = panel.AddItem(CreatePushButtonData(menuButton));
                    break;
            }
            SetProperties(item, menuButton);
        }

        private PushButtonData CreatePushButtonData(MenuButton menuButton)
        {
            string assemblyPath = Path.Combine(ContentGlobal.GetAppFolder(), string.IsNullOrEmpty(menuButton.AssemblyPath) ? m_assemblyName : menuButton.AssemblyPath);
            return new PushButtonData(menuButton.ButtonName, menuButton.ButtonDescription, assemblyPath, menuButton.ClassName)
            {
                ToolTip = menuButton.Tooltip,
                LongDescription = menuButton.LongDescription,
                AvailabilityClassName = string.IsNullOrEmpty(menuButton.Availability) ? null : menuButton.Availability,
            };
        }

        private static void SetProperties(RibbonItem item, MenuButton menuButton)
        {
            item.Enabled = menuButton.IsEnabled;
            item.Visible = menuButton.IsVisible;
            Autodesk.Windows.RibbonItem awItem = RibbonHandlers.GetRibbonItem(item);
            if (awItem != null)
            {
                awItem.UID = menuButton.Id;
                awItem.Tag = menuButton.Params;
            }
        }
    }
}
