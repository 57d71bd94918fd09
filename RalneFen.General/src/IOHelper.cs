using System;
using System.IO;
using System.Net;

namespace RalneFen.General
{
    public static class IOHelper
    {
        /// <summary>
        /// Makes sure the configuration folder and its User Data folder exist.
        /// </summary>
        public static void CheckConfigPath()
        {
            if (!string.IsNullOrEmpty(Global.ConfigPath))
            {
                CheckOrCreatePath(new DirectoryInfo(Path.Combine(Global.ConfigPath, "User Data")));
            }
        }

        /// <summary>
        /// Whether the web API's host (Global.WebUrl) can be resolved.
        /// </summary>
        public static bool HasConnection()
        {
            try
            {
                Dns.GetHostEntry(new Uri(Global.WebUrl).Host);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // The folder helpers are RalneFen.IO's; these hand on to them under this part's name.
        public static void CheckOrCreatePath(string fullPath)
        {
            RalneFen.IO.IOHelper.CheckOrCreatePath(fullPath);
        }

        public static void CheckOrCreatePath(FileInfo fileInfo)
        {
            RalneFen.IO.IOHelper.CheckOrCreatePath(fileInfo);
        }

        public static void CheckOrCreatePath(DirectoryInfo dirInfo)
        {
            RalneFen.IO.IOHelper.CheckOrCreatePath(dirInfo);
        }
    }
}
