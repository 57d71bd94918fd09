using System;
using System.Collections.Generic;
using System.IO;
using RalneFen.WinRegistry;

namespace RalneFen.General
{
    /// <summary>
    /// Reads the add-in's configuration (RegistryHelper.GetSettings) with the defaults that apply
    /// when the installer wrote none: paths under the user's local application data folder.
    /// </summary>
    public static class InfoHelper
    {
        public static string ReadConfigPath()
        {
            return ReadPath("ConfigPath", "Config");
        }

        public static string ReadContentPath()
        {
            return ReadPath("ContentPath", "Content");
        }

        /// <summary>
        /// The web API base URL (Config\Web WebURL).
        /// </summary>
        public static string ReadWebURL()
        {
            return ReadSetting("WebURL", string.Empty);
        }

        /// <summary>
        /// The Galritra portal base URL (Config\Web AppURL).
        /// </summary>
        public static string ReadAppURL()
        {
            return ReadSetting("AppURL", string.Empty);
        }

        /// <summary>
        /// The base URL of the setups the updater checks (Config\Web SetupsURL), else the given one.
        /// </summary>
        public static string ReadSetupsURL(string defaultUrl)
        {
            return ReadSetting("SetupsURL", defaultUrl);
        }

        /// <summary>
        /// The base URL of the lookup tables families download (Config\Web LookupTablesURL), else the given one.
        /// </summary>
        public static string ReadLookupTablesURL(string defaultUrl)
        {
            return ReadSetting("LookupTablesURL", defaultUrl);
        }

        public static string ReadLanguage()
        {
            return ReadSetting("Language", Global.DefaultLanguage);
        }

        /// <summary>
        /// The logger settings XML (Config\Messages LoggingSettings), else the default settings of
        /// the resources; null leaves the logger at its defaults.
        /// </summary>
        public static string ReadLoggerSettings()
        {
            return ReadSetting("LoggingSettings", Properties.Resources.DefaultLoggerSettings);
        }

        public static string ReadActiveStandard()
        {
            return ReadSetting("ActiveStandard", string.Empty);
        }

        /// <summary>
        /// How update messages are shown (Config\Messages MessageLevel); null when not set.
        /// </summary>
        public static string ReadMessageLevel()
        {
            return ReadSetting("MessageLevel", null);
        }

        /// <summary>
        /// Whether ribbon items the user has no rights for stay visible (Config\User Visibility).
        /// </summary>
        public static bool ReadVisibility()
        {
            bool visibility;
            return !bool.TryParse(ReadSetting("Visibility", "true"), out visibility) || visibility;
        }

        /// <summary>
        /// The tenant (database) the user worked in last (Config\User LastDB).
        /// </summary>
        public static string GetLastDatabase()
        {
            return ReadSetting("LastDB", string.Empty);
        }

        public static string GetAssemblyVersion()
        {
            return typeof(InfoHelper).Assembly.GetName().Version.ToString();
        }

        private static string ReadSetting(string name, string defaultValue)
        {
            Dictionary<string, string> settings = RegistryHelper.GetSettings();
            string value;
            return settings.TryGetValue(name, out value) && !string.IsNullOrEmpty(value) ? value : defaultValue;
        }

        private static string ReadPath(string name, string defaultFolder)
        {
            string path = ReadSetting(name, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galritra Group", "RalneFen", defaultFolder) + Path.DirectorySeparatorChar);
            return DalrivikRegistry.GetExpandedPath(path);
        }
    }
}
