using System;
using Microsoft.Win32;

namespace RalneFen.WinRegistry
{
    /// <summary>
    /// The add-ins' settings under Software\Galritra Group\RalneFen\&lt;section&gt; in the current
    /// user's registry (GetLMRegValue: the machine's). A section may hold sub keys ("Search\Brand");
    /// an empty section is the RalneFen key itself.
    /// </summary>
    public static class DalrivikRegistry
    {
        public const string BaseKey = @"Software\Galritra Group\RalneFen";

        public static string GetRegValue(string section, string key, string defaultValue)
        {
            return GetValue(Registry.CurrentUser, section, key, defaultValue);
        }

        public static string GetLMRegValue(string section, string key, string defaultValue)
        {
            return GetValue(Registry.LocalMachine, section, key, defaultValue);
        }

        public static void SetRegValue(string section, string key, string value)
        {
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeyPath(section)))
            {
                regKey.SetValue(key, value ?? string.Empty);
            }
        }

        /// <summary>
        /// The path with its environment variables (%TEMP%, %APPDATA%, ...) filled in.
        /// </summary>
        public static string GetExpandedPath(string path)
        {
            return string.IsNullOrEmpty(path) ? path : Environment.ExpandEnvironmentVariables(path);
        }

        private static string GetValue(RegistryKey hive, string section, string key, string defaultValue)
        {
            using (RegistryKey regKey = hive.OpenSubKey(KeyPath(section)))
            {
                object value = regKey == null ? null : regKey.GetValue(key);
                return value == null ? defaultValue : value.ToString();
            }
        }

        private static string KeyPath(string section)
        {
            return string.IsNullOrEmpty(section) ? BaseKey : BaseKey + "\\" + section;
        }
    }
}
