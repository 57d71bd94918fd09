/*
 * Contract for downloading URLs into a directory and for zipping or unzipping files, with each
 * operation reporting its outcome.
 */
using Galritra.Client.Framework.Models;
using System.Collections.Generic;

namespace Galritra.Client.Framework.Managers
{
    public interface IFileManager
    {
        DownloadResult DownloadFiles(List<string> urls, string destinationDirectory);

        bool ZipFiles(string zipFilepath, Dictionary<string, string> files);
        bool UnzipFiles(string zipFilepath, string destinationPath);
    }
}
