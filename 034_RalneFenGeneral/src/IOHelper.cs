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

        public static void CheckOrCreatePath(string fullPath)
        {
            CheckOrCreatePath(new FileInfo(fullPath));
        }

        public static void CheckOrCreatePath(FileInfo fileInfo)
        {
            CheckOrCreatePath(new DirectoryInfo(fileInfo.DirectoryName));
        }

        public static void CheckOrCreatePath(DirectoryInfo dirInfo)
        {
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
        }
    }
}
