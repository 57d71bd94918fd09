/*
 * Wraps file transfer and archive work in monitored logging blocks: downloading a list of URLs
 * into a directory, extracting a zip archive, and building one from a set of files. Each method
 * opens a timed execution block, logs success through ILoggingManager.OK and logs any exception
 * through AddinException. Downloads rethrow, while the zip methods report failure as false.
 */
using Galritra.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Galritra.Client.Framework.Managers
{
    internal class FileManager : IFileManager
    {
        #region Member Variables

        private ILoggingManager _loggingManager;

        #endregion
        #region Constructors

        public FileManager(ILoggingManager loggingManager)
        {
            _loggingManager = loggingManager;
        }

        #endregion

        public Models.DownloadResult DownloadFiles(List<string> urls, string destinationDirectory)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<FileManager>("DownloadFiles")
                .WithParameter(nameof(urls), urls.ToString())
                .WithParameter(nameof(destinationDirectory), destinationDirectory)
                .WithTiming())
            {
                try
                {
                    //Download the files
                    var downloadManager = new DownloadManager(destinationDirectory);
                    // DownloadManager blocks until every URL has finished; failures of single
                    // files are returned in the DownloadResult rather than thrown.
                    foreach (var url in urls)
                    {
                        downloadManager.AddUrl(url);
                    }

                    // OK is logged before Download runs, so it marks the queuing step, not the
                    // transfers.
                    _loggingManager.OK(block);
                    // An error from inside the download, such as a malformed URL, surfaces wrapped
                    // in an AggregateException from the blocking wait.
                    return downloadManager.Download();
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    throw ex;
                }
            }
        }

        public bool UnzipFiles(string zipFilepath, string destinationPath)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<FileManager>("UnzipFiles")
                .WithParameter(nameof(zipFilepath), zipFilepath)
                .WithParameter(nameof(destinationPath), destinationPath)
                .WithTiming())
            {
                try
                {
                    if (!File.Exists(zipFilepath))
                    {
                        // A missing archive returns false without logging either OK or an error.
                        return false;
                    }

                    using (ZipArchive archive = (ZipFile.Open(zipFilepath, ZipArchiveMode.Read)))
                    {
                        if (!Directory.Exists(destinationPath))
                        {
                            // CreateDirectory also creates any missing parent folders.
                            Directory.CreateDirectory(destinationPath);
                        }

                        // This overload does not overwrite. An entry whose file already exists
                        // throws, and the method returns false, possibly after some entries were
                        // already extracted.
                        archive.ExtractToDirectory(destinationPath);
                    }
                    _loggingManager.OK(block);
                    return true;
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    return false;
                }
            }
        }

        public bool ZipFiles(string zipFilepath, Dictionary<string, string> files)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<FileManager>("ZipFiles")
                .WithParameter(nameof(zipFilepath), zipFilepath)
                .WithParameter(nameof(files), files.ToString())
                .WithTiming())
            {
                try
                {
                    if (File.Exists(zipFilepath))
                    {
                        // ZipArchiveMode.Create opens the file with FileMode.CreateNew, which
                        // fails when the file exists, so any old archive is removed first.
                        File.Delete(zipFilepath);
                    }

                    using (ZipArchive archive = ZipFile.Open(zipFilepath, ZipArchiveMode.Create))
                    {
                        foreach (var file in files)
                        {
                            // Key is the entry name inside the archive and Value the source path
                            // on disk; key "docs/a.txt" stores the file at Value under a docs
                            // folder in the archive.
                            archive.CreateEntryFromFile(file.Value, file.Key);
                        }
                    }
                    _loggingManager.OK(block);
                    return true;
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    return false;
                }
            }
        }
    }
}
