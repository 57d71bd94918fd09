/*
 * Models a ribbon menu as a tree: a MenuRibbon holds panels, each MenuPanel holds buttons, and a
 * MenuButton can hold further child buttons, with icons and the tooltip image kept as raw bytes.
 * Each constructor creates its child list, so a new object starts with an empty list rather than
 * null.
 */
using System.Collections.Generic;

namespace RalneFen.Licensing
{
    public class MenuButton
    {
        public string Id { get; set; }
        public string ButtonType { get; set; }
        public string ButtonName { get; set; }
        public string ButtonDescription { get; set; }
        public string AssemblyPath { get; set; }
        public string ClassName { get; set; }
        public byte[] IconLarge { get; set; }
        public byte[] Icon { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }
        public bool IsSmall { get; set; }
        public string Hide { get; set; }
        public string Tooltip { get; set; }
        public byte[] TooltipImage { get; set; }
        public string Availability { get; set; }
        public string LongDescription { get; set; }
        public string Params { get; set; }
        /// <summary>
        /// Buttons nest through this list, so reaching every button means descending into each
        /// ChildButtons list in turn.
        /// </summary>
        public List<MenuButton> ChildButtons { get; set; }
        public bool ShowText { get; set; }
        public bool OfflineAvailable { get; set; }
        public string StartVersion { get; set; }
        public string EndVersion { get; set; }
        public string PromptText { get; set; }
        public bool ImageAsButton { get; set; }
        public double Width { get; set; }
        public string Feature { get; set; }

        public MenuButton() {
            this.ChildButtons = new List<MenuButton>();
        }
    }

    public class MenuRibbon 
    {
        public string RibbonName { get; set; }
        public List<MenuPanel> Panels { get; set; }

        public MenuRibbon()
        {
            this.Panels = new List<MenuPanel>();
        }
    }

    public class MenuPanel
    {
        public string PanelName { get; set; }
        public string Hide { get; set; }
        public List<MenuButton> Buttons { get; set; }

        public MenuPanel()
        {
            this.Buttons = new List<MenuButton>();
        }

    }
}
