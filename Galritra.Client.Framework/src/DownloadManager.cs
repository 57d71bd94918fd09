/*
 * Downloads a batch of URLs into one directory and reports which destination files succeeded and
 * which failed. URLs are queued with AddUrl; DownloadAsync turns them into FileItem entries keyed
 * by destination, starts one WebClient per entry and awaits a TaskCompletionSource. Each WebClient
 * completion sets Downloaded and then Handled on its entry; the Handled setter raises
 * StatusChanged, which checks whether every entry is handled and, once they are, raises
 * DownloadFilesCompleted, whose handler completes the task with a DownloadResult. Download runs
 * the same path for synchronous callers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Galritra.Client.Framework.Models;

namespace Galritra.Client.Framework
{
    class DownloadManager
    {
        private event ReadyEventHandler DownloadFilesCompleted;
        /// <summary>
        /// Replaced on every DownloadAsync call; the completion handler completes whichever source
        /// is current at that moment.
        /// </summary>
        private TaskCompletionSource<DownloadResult> downLoadCompletedHandled;

        private string _destinationDirectory = string.Empty;
        private List<string> _urls = new List<string>();
        /// <summary>
        /// Entries of the current batch, keyed by FileItem.CreateId of the destination path and
        /// rebuilt from _urls by CreateFileList.
        /// </summary>
        private Dictionary<Guid, FileItem> _files = new Dictionary<Guid, FileItem>();

        public DownloadManager(string destinationDirectory)
        {
            _destinationDirectory = destinationDirectory;
        }

        public void AddUrl(string url)
        {
            _urls.Add(url);
        }

        /// <summary>
        /// Download the files that are added.
        /// </summary>
        public DownloadResult Download()
        {
            // Blocks the calling thread until every file is handled. Running DownloadAsync on the
            // thread pool means its await does not resume on the caller's synchronization context,
            // which .Result is blocking; any exception arrives wrapped in an AggregateException.
            return Task.Run(() => DownloadAsync()).Result;
        }

        /// <summary>
        /// Download the files that are added.
        /// </summary>
        public async Task<DownloadResult> DownloadAsync()
        {
            downLoadCompletedHandled = new TaskCompletionSource<DownloadResult>();
            // Subscribes the handler that turns the final DownloadArgs into the result of the
            // awaited task.
            DownloadFilesCompleted += ManagerDownloadFilesCompleted;

            CreateFileList();

            // With no URLs nothing ever marks a file handled, so the state is checked once here
            // to complete with empty results.
            if (_files.Count == 0) CheckDownloadState();
            foreach (var item in _files)
            {
                var client = new WebClient();
                // The handler is built with the destination path, so the completion can find its
                // entry again through CreateId.
                client.DownloadFileCompleted += DownloadFileCompleted(item.Value.Destination);
                client.DownloadFileAsync(item.Value.Source, item.Value.Destination);
            }

            // Resumes once CheckDownloadState has seen every entry handled and
            // ManagerDownloadFilesCompleted has set the result.
            return await downLoadCompletedHandled.Task;
        }

        //Event that is raised when download is complete

        private void OnDownloadComplete(DownloadArgs e)
        {
            if (DownloadFilesCompleted != null)
            {
                DownloadFilesCompleted(this, e);
            }
        }

        //Manage download completed event
        private void ManagerDownloadFilesCompleted(object sender, DownloadArgs e)
        {
            var result = new DownloadResult(e.DownloadedFile, e.FailedFiles);

            if (downLoadCompletedHandled != null)
            {
                // TrySetResult does not throw when the source is already completed, so a repeated
                // completion signal is ignored.
                downLoadCompletedHandled.TrySetResult(result);
            }
        }

        //Handler that is executed when file is downloaded
        private AsyncCompletedEventHandler DownloadFileCompleted(string filename)
        {
            return (sender, e) =>
            {
                var fileName = filename;
                // Any download error marks the entry failed; otherwise it counts as downloaded.
                if (e.Error != null)
                {
                    DownloadError(fileName);
                    return;
                }
                DownloadCompleted(fileName);
            };
        }

        //Handles download completed
        private void DownloadCompleted(string fileName)
        {
            var id = FileItem.CreateId(fileName);
            // Downloaded must be set before Handled. The Handled setter triggers the completeness
            // check, and for the last file that check would otherwise read a stale Downloaded flag
            // and list the file as failed.
            _files[id].Downloaded = true;
            _files[id].Handled = true;
        }

        //Handles download error
        private void DownloadError(string fileName)
        {
            var guid = FileItem.CreateId(fileName);
            // Downloaded is set to false before Handled triggers the check, so the entry lands in
            // the failed list.
            _files[guid].Downloaded = false;
            _files[guid].Handled = true;
        }

        //Check if all files are downloaded and raise OnDownLoadCompleted event
        private void CheckDownloadState()
        {
            // With a.zip handled and b.zip not, nothing is raised yet; b.zip's own completion
            // later passes this check and raises the event.
            if (_files.Any(x => x.Value.Handled == false)) return;

            // Splits destinations by the Downloaded flag: three files with one error give two
            // downloaded paths and one failed path.
            var args = new DownloadArgs(
                _files.Where(x => x.Value.Downloaded).Select(x => x.Value.Destination).ToArray(),
                _files.Where(x => !x.Value.Downloaded).Select(x => x.Value.Destination).ToArray());

            OnDownloadComplete(args);
        }

        //Adds files to be downloaded
        private void CreateFileList()
        {
            _files.Clear();

            foreach (var url in _urls)
            {
                var uri = new Uri(url);
                //Filename processing
                var filename = System.IO.Path.GetFileName(System.Uri.UnescapeDataString(uri.AbsolutePath));

                var file = new FileItem(uri, Path.Combine(_destinationDirectory, filename));
                file.StatusChanged += Item_StatusChanged;
                // Keyed by an MD5 of the lower-cased destination, so ids are case-insensitive
                // paths; a later URL with the same file name replaces the earlier one.
                _files[file.Id] = file;
            }

            // Queued URLs are consumed, so a second DownloadAsync without new AddUrl calls
            // downloads nothing and completes with empty results.
            _urls.Clear();
        }

        private void Item_StatusChanged(object sender, EventArgs e)
        {
            CheckDownloadState();
        }


        internal class DownloadArgs : EventArgs
        {
            private string[] _downloadedFiles;
            private bool _hasError;
            private string[] _failedFiles;

            public DownloadArgs(string[] downloadedFiles, string[] failedFiles)
            {
                _downloadedFiles = downloadedFiles;
                _failedFiles = failedFiles;
                // HasError is fixed at construction and is true when at least one destination
                // failed.
                _hasError = failedFiles.Length > 0;
            }

            public string[] DownloadedFile
            {
                get { return _downloadedFiles; }
            }

            public string[] FailedFiles
            {
                get { return _failedFiles; }
            }

            public bool HasError
            {
                get { return _hasError; }
            }
        }

        class FileItem
        {
            private bool _downloaded = false;
            private bool _handled = false;
            private string _destination = string.Empty;
            private Guid _id = Guid.Empty;

            public FileItem(Uri uri, string destination)
            {
                this.Source = uri;
                this.Destination = destination;
            }

            public Guid Id
            {
                get { return _id; }
            }

            public event ChangedEventHandler StatusChanged;

            public Uri Source { get; set; }

            public string Destination
            {
                get
                {
                    return _destination;
                }
                set
                {
                    _destination = value;
                    // Setting Destination recomputes the id, so Id always matches the current
                    // destination.
                    _id = CreateId(_destination);
                }
            }

            /// <summary>
            /// When set to false, the file needs to be downloaded
            /// </summary>
            public bool Downloaded
            {
                get
                {
                    return _downloaded;
                }
                set
                {
                    _downloaded = value;
                }
            }

            /// <summary>
            /// When set to false, the file has not been checked
            /// </summary>
            public bool Handled
            {
                get
                {
                    return _handled;
                }
                set
                {
                    // Every assignment raises StatusChanged, even when the value does not change.
                    _handled = value;
                    EventArgs e = new EventArgs();
                    OnStatusChanged(e);
                }
            }

            public static Guid CreateId(string value)
            {
                var md5 = MD5.Create();
                // Lower-casing before hashing gives paths that differ only in case the same id.
                // MD5 yields 16 bytes, which is the length the Guid byte-array constructor
                // requires.
                byte[] inputBytes = Encoding.Default.GetBytes(value.ToLower());
                return new Guid(md5.ComputeHash(inputBytes));
            }

            private void OnStatusChanged(EventArgs e)
            {
                if (StatusChanged != null)
                {
                    StatusChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Private delegate types for the per-file status event and the batch-completed event.
        /// </summary>
        private delegate void ChangedEventHandler(object sender, EventArgs e);
        private delegate void ReadyEventHandler(object sender, DownloadArgs e);

    }
}
