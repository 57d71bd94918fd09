using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.General;

namespace RalneFen.Content
{
    /// <summary>
    /// The content add-in's own session state beside RalneFen.General.Global: whether it runs inside the
    /// RalneFen MEP add-in, its updater ids, the web URL and search services it started with, the idling
    /// actions waiting for Revit, and its folders.
    /// </summary>
    internal static partial class ContentGlobal
    {
        /// <summary>
        /// True when the content add-in runs inside the RalneFen MEP add-in, which then owns the settings,
        /// updaters and temp folder; the standalone ContentLAB leaves it false.
        /// </summary>
        public static bool isRalneFenMEP { get; set; }

        public static UIControlledApplication uiControlledApplication { get; set; }
        public static UpdaterId fittingUpdaterId { get; set; }
        public static UpdaterId instanceUpdaterId { get; set; }

        /// <summary>The web URL ContentLAB started with (Global.WebUrl may be switched later).</summary>
        public static string CLABWebURL { get; set; }

        /// <summary>External search services by name, with their search engine type.</summary>
        public static Dictionary<string, string> CLABSearchTypeDict { get; set; } = new Dictionary<string, string>();

        public static bool UseAzureSearch { get; set; }
        public static SearchFavorites SearchFavorites { get; set; }
        public static FamilyContainer LastFamilyContainer { get; set; }
        public static List<ContentIdlingAction> IdlingActions { get; set; } = new List<ContentIdlingAction>();

        /// <summary>The component browser kept between searches (recreated once disposed).</summary>
        public static ComponentBrowser componentBrowseruc { get; set; }

        /// <summary>The folder the add-in's assembly was loaded from.</summary>
        public static string GetAppFolder()
        {
            return Path.GetDirectoryName(typeof(ContentGlobal).Assembly.Location);
        }

        /// <summary>The content folder (Global.ContentPath), or a sub folder of it.</summary>
        public static string GetContentFolder(string subFolder = null)
        {
            return Global.GetContentFolder(subFolder);
        }

        /// <summary>The user's data folder beside the configuration (ConfigPath\User Data).</summary>
        public static string GetUserFolder()
        {
            return Path.Combine(Global.ConfigPath, "User Data");
        }

        /// <summary>
        /// Puts back the settings ContentLAB started with before a content search: its web URL and, for the
        /// standalone add-in, its blob folder.
        /// </summary>
        public static void ResetCLABSettingsToRalneFen()
        {
            if (!string.IsNullOrEmpty(CLABWebURL))
            {
                Global.WebUrl = CLABWebURL;
            }
            if (!isRalneFenMEP)
            {
                Global.BlobMIDENOFolder = "uobcdc";
            }
        }
    }
}
