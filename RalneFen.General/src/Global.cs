using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galritra.Client.Framework;
using Galritra.Client.Framework.Managers;
using RalneFen.WinRegistry;

namespace RalneFen.General
{
    /// <summary>
    /// The add-in's settings and state for the session: paths, URLs, language and standard, the Revit
    /// version, blob settings, and the Galritra client framework managers. Filled at start-up
    /// (RalneFen.Content.Ribbon.DoSettings) and read everywhere.
    /// </summary>
    public static partial class Global
    {
        public static string Language { get; set; } = "en";
        public static string DefaultLanguage { get; set; } = "en";
        public static string StandardName { get; set; } = string.Empty;
        public static string tempPath { get; set; } = string.Empty;
        public static string RevitVersion { get; set; } = string.Empty;
        public static string WebUrl { get; set; } = string.Empty;
        public static string AppUrl { get; set; } = string.Empty;
        public static string ConfigPath { get; set; } = string.Empty;
        public static string ContentPath { get; set; } = string.Empty;
        public static string UserContentPath { get; set; } = string.Empty;
        public static string AddinFolder { get; set; } = string.Empty;
        public static string LookUpTableLocation { get; set; } = string.Empty;
        public static string IESLocation { get; set; } = string.Empty;
        public static string BlobMIDENOFolder { get; set; } = string.Empty;
        public static string ActiveDMUpdaterName { get; set; } = string.Empty;

        /// <summary>
        /// Culture sub paths the content store offers, separated by "\" (for example "en\nl").
        /// </summary>
        public static string AcceptedCultureSubPaths { get; set; } = @"en\nl";

        /// <summary>
        /// Never null: CloudStore reads it before LicensingProvider.FillBlobSettings runs.
        /// </summary>
        public static BlobSettings BlobSettings { get; set; } = new BlobSettings();

        public static IWin32Window RevitMainWindowHandle { get; set; }
        public static Dictionary<string, int> LicensingErrorCount { get; set; } = new Dictionary<string, int>();
        public static List<string> AssignedMenuItems { get; set; } = new List<string>();
        public static List<ElementIdlingAction> IdlingActions { get; set; } = new List<ElementIdlingAction>();
        public static bool ActionCompleted { get; set; }
        public static bool WriteDebugInfo { get; set; }
        public static bool LocalAccess { get; set; }

        public static ILoggingManager GetLogging()
        {
            return Globals.GetLoggingManager();
        }

        public static IAuthenticationManager GetAuthentication()
        {
            return Globals.GetAuthenticationManager();
        }

        /// <summary>
        /// Passes the portal URL and the language to the Galritra client framework, for each
        /// application name the add-in signs in with.
        /// </summary>
        public static void SetGalritraClientFrameWork()
        {
            if (!string.IsNullOrEmpty(tempPath))
            {
                Globals.LogFileName = Path.Combine(tempPath, "Galritra.Client.Framework.log");
            }
            foreach (ClientApplication application in Enum.GetValues(typeof(ClientApplication)))
            {
                Globals.SetBaseUrl(application, AppUrl);
                Globals.SetLanguage(application, Language);
            }
        }

        /// <summary>
        /// True on either company domain, or when the AllowOtherDomains registry value is true.
        /// </summary>
        public static bool OnGalritraDomain()
        {
            bool onGalritraDomain = false;
            string domainName = SystemInformation.UserDomainName;
            if (domainName == "DALRIVIK" || domainName == "GALRITRA")
            {
                onGalritraDomain = true;
            }
            bool domains = false;
            bool.TryParse(DalrivikRegistry.GetRegValue("", "AllowOtherDomains", "false"), out domains);
            return domains || onGalritraDomain;
        }

        /// <summary>
        /// Whether a type of that full name is loaded in the current AppDomain.
        /// </summary>
        public static bool ClassExists(string className)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.GetType(className, false) != null);
        }

        /// <summary>
        /// The culture part of content URLs ("nl/"), or empty when the language has no sub path of its own.
        /// </summary>
        public static string GetCultureSubPath()
        {
            string culture = (Language ?? string.Empty).Split('-')[0].ToLowerInvariant();
            bool accepted = (AcceptedCultureSubPaths ?? string.Empty).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(item => item.Equals(culture, StringComparison.InvariantCultureIgnoreCase));
            return accepted ? culture + "/" : string.Empty;
        }

        /// <summary>
        /// The user content folder from the registry (Config\Paths UserContentPath), else UserContent
        /// beside the content folder; created when asked.
        /// </summary>
        public static string GetUserContentFolder(bool create)
        {
            string folder = DalrivikRegistry.GetExpandedPath(DalrivikRegistry.GetRegValue(@"Config\Paths", "UserContentPath", string.Empty));
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Directory.GetParent(ContentPath.TrimEnd('\\', '/')) != null ? Directory.GetParent(ContentPath.TrimEnd('\\', '/')).FullName : ContentPath, "UserContent");
            }
            if (create)
            {
                IOHelper.CheckOrCreatePath(new DirectoryInfo(folder));
            }
            return folder;
        }

        public static string GetContentFolder(string subFolder = null)
        {
            return string.IsNullOrEmpty(subFolder) ? ContentPath : Path.Combine(ContentPath, subFolder);
        }

        /// <summary>
        /// The shared parameter file name set in the registry (Settings SharedParameterFile), else the
        /// name the resources give.
        /// </summary>
        public static string GetSharedParameterFileName()
        {
            return DalrivikRegistry.GetRegValue("Settings", "SharedParameterFile", Resources.RalneFenResourceManager.GetResourceString("SharedParameterFileName"));
        }
    }
}
