/*
 * Fetches text from a URL and either returns it or writes it to a file. Both helpers catch every
 * exception, so failure shows only as null or false.
 */
using System;
using System.IO;
using System.Net;
using RalneFen.General;
using RalneFen.IO;

namespace RalneFen.CloudServices
{
    public class WebClientDownloader
    {
        public static string DownloadString(string URL)
        {
            string content = null;
            // A null or empty URL returns null without any request.
            if (string.IsNullOrEmpty(URL)) { return content; }
            try
            {
                WebClient wc = new WebClient();
                content = wc.DownloadString(URL);
            }
            catch (Exception)
            {
            }
            return content;
        }
        public static bool DownloadAndSaveString(string URL, string pathToSave)
        {
            bool result = false;
            if (string.IsNullOrEmpty(URL)) { return result; }

            try
            {
                WebClient wc = new WebClient();
                string content = wc.DownloadString(URL);
                // Returning here leaves any existing file at pathToSave untouched.
                if (string.IsNullOrEmpty(content)) { return result; }
                if (File.Exists(pathToSave)) { File.Delete(pathToSave); }
                IOHelper.CheckOrCreatePath(pathToSave);
                File.WriteAllText(pathToSave, content);
                // Success means the file exists after writing.
                result = File.Exists(pathToSave);
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
