// Stand-in for the host's AdWindows.dll: the InfoCenter balloon and feed configuration the parts call. Shown
// balloons are recorded (InfoCenterPaletteManager.Balloons) for the stand-in host to print.
using System;
using System.Collections.Generic;
using Autodesk.Internal.InfoCenter;

namespace Autodesk.Internal.InfoCenter
{
    public enum ResultType
    {
        LocalFile = 0,
        WebLink = 1,
        Command = 2,
    }

    public partial class ResultClickEventArgs : EventArgs
    {
        public ResultClickEventArgs(ResultItem item) { Item = item; }
        public ResultItem Item { get; }
    }

    public partial class ResultItem
    {
        public string Group { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string TooltipText { get; set; }
        public ResultType Type { get; set; }
        public DateTime Timestamp { get; set; }
        public Uri Uri { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsNew { get; set; }
        public event EventHandler<ResultClickEventArgs> ResultClicked;

        /// <summary>Stand-in host: the user clicks the balloon.</summary>
        public void Click() => ResultClicked?.Invoke(this, new ResultClickEventArgs(this));
    }
}

namespace Autodesk.Windows
{
    public partial class ConfigurationUnit
    {
        public string Name { get; set; }
        public string Uri { get; set; }
    }

    public partial class InfoCenterConfiguration
    {
        public List<ConfigurationUnit> RSSFeedCollection { get; } = new List<ConfigurationUnit>();
    }

    public partial class InfoCenterPaletteManager
    {
        public InfoCenterConfiguration Configuration { get; } = new InfoCenterConfiguration();

        /// <summary>Stand-in host: every balloon shown, in order.</summary>
        public List<ResultItem> Balloons { get; } = new List<ResultItem>();

        /// <summary>
        /// Shows nothing in this stub and only adds the item to Balloons, unlike AdWindows, which
        /// displays the balloon in the InfoCenter.
        /// </summary>
        public void ShowBalloon(ResultItem resultItem) => Balloons.Add(resultItem);
    }

    public static partial class ComponentManager
    {
        public static InfoCenterPaletteManager InfoCenterPaletteManager { get; } = new InfoCenterPaletteManager();
    }
}
