namespace RalneFen.Content
{
    /// <summary>
    /// The search windows ContentLAB keeps open between searches, and the favourites ribbon item.
    /// </summary>
    internal static partial class ContentGlobal
    {
        public static BrowserContainer browserContainer { get; set; }
        public static frmComponentBrowser componentBrowser { get; set; }
        public static Autodesk.Revit.UI.PulldownButton FavoritesRibbonItem { get; set; }
    }
}
