using System;
using System.IO;
using RalneFen.CloudServices;
using RalneFen.General;

namespace RalneFen.Content
{
    /// <summary>
    /// Fetches family packages from the content store into the temp folder: the .rfa (with its .txt type
    /// catalog when there is one) or only the type catalog. A package is a blob path under the content
    /// blob, or a full URL; its placeholders (%rvtversion%, %culture%, %standard%) are filled here, as
    /// CloudStore.GetFileFromCloud(string, string, string) fills them.
    /// </summary>
    internal static class CloudStorageHelper
    {
        /// <summary>The local .rfa, or empty when it could not be had.</summary>
        public static string GetPackageFile(string packageFile)
        {
            return Download(packageFile);
        }

        /// <summary>The local type catalog (.txt) of the package, or empty when it has none.</summary>
        public static string GetTypeCatalog(string packageFile)
        {
            return Download(packageFile.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase) ? packageFile.Substring(0, packageFile.Length - 4) + ".txt" : packageFile);
        }

        private static string Download(string packageFile)
        {
            string url = (packageFile.StartsWith("http", StringComparison.InvariantCultureIgnoreCase) ? packageFile : Global.BlobSettings.ContentBlob + packageFile.TrimStart('/'))
                .Replace("%rvtversion%", CloudStore.RevitVersion).Replace("%culture%", Global.Language).Replace("%standard%", string.IsNullOrEmpty(Global.StandardName) ? "" : Global.StandardName + "/");
            string fileName = url.Substring(url.Replace('\\', '/').LastIndexOf('/') + 1);
            if (new CloudStore().GetFileFromCloud(new Uri(url), fileName, Global.tempPath))
            {
                return Path.Combine(Global.tempPath, fileName);
            }
            return string.Empty;
        }
    }
}
