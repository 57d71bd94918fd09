using System;
using System.Collections.Generic;
using System.IO;

using RalneFen.General;

namespace RalneFen.Content
{
    static partial class IOHelper
    {
        /// <summary>
        /// Get content of Brands.clb
        /// </summary>
        public static string GetBrandString()
        {
            // Stays empty when the brand file is missing, so callers must handle an empty string
            // rather than null.
            string brandData = string.Empty;

            if (File.Exists(Path.Combine(Global.ConfigPath, "Brands.clb")))
            {
                using (TextReader reader = new StreamReader(Path.Combine(Global.ConfigPath, "Brands.clb")))
                {
                    brandData = reader.ReadToEnd();
                }
            }

            return brandData;
        }


        public static void ReadTempPath()
        {
            Global.tempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galritra Group", "Temp") + Path.DirectorySeparatorChar;

            Dictionary<string, string> settings = RegistryHelper.GetSettings();

            string path = "";

            // A TempPath setting replaces the default folder; without it the per-user local
            // application data path is kept.
            if (settings.TryGetValue("TempPath", out path))
            {
                Global.tempPath = path;
            }

            // Expansion runs after the override so a user-supplied path may hold environment
            // variables.
            Global.tempPath = WinRegistry.DalrivikRegistry.GetExpandedPath(Global.tempPath);

            // Appends the host version with exactly one separator (the platform's), e.g. "D:\Tmp" or
            // "D:\Tmp\" both give "D:\Tmp\2024\".
            if (Global.tempPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                Global.tempPath = Global.tempPath + Global.RevitVersion + Path.DirectorySeparatorChar;
            }
            else
            {
                Global.tempPath = Global.tempPath + Path.DirectorySeparatorChar + Global.RevitVersion + Path.DirectorySeparatorChar;
            }

            // Each host version gets its own folder, created on first use; the path always ends
            // with a separator.
            if (!Directory.Exists(Global.tempPath))
            {
                Directory.CreateDirectory(Global.tempPath);
            }
        }
    }
}
