using System;
using System.Collections.Generic;
using Microsoft.Win32;
using RalneFen.WinRegistry;

namespace RalneFen.General
{
    /// <summary>
    /// The configuration the installer writes under Software\Galritra Group\RalneFen\Config
    /// (Messages, Paths, User, Web) as one name/value dictionary: the current user's keys, or the
    /// machine's when the user has none.
    /// </summary>
    public static class RegistryHelper
    {
        private static readonly string[] _sections = { "Messages", "Paths", "User", "Web" };

        public static Dictionary<string, string> GetSettings()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            RegistryKey hive = Registry.CurrentUser.OpenSubKey(DalrivikRegistry.BaseKey + @"\Config\Messages") == null ? Registry.LocalMachine : Registry.CurrentUser;
            foreach (string section in _sections)
            {
                using (RegistryKey regKey = hive.OpenSubKey(DalrivikRegistry.BaseKey + @"\Config\" + section))
                {
                    if (regKey == null)
                    {
                        continue;
                    }
                    foreach (string name in regKey.GetValueNames())
                    {
                        settings[name] = Convert.ToString(regKey.GetValue(name));
                    }
                }
            }
            return settings;
        }
    }
}
