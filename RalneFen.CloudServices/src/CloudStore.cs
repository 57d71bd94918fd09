using System;
using System.IO;
using System.Linq;
using System.Net;

namespace RalneFen.CloudServices
{
    public class CloudStore
    {
        #region Fields

        /// <summary>
        /// Default version segment, shared by every instance through the static RevitVersion
        /// property; the URL-building methods put it in place of "/2014/" and "%rvtversion%".
        /// </summary>
        private static string m_revitVersion = "2015";
        /// <summary>
        /// This initializer is a template, not a usable URL, and it is overwritten every time a
        /// CloudStore is constructed, because the constructor assigns this same static field.
        /// </summary>
        private static string m_baseURL = RalneFen.General.Global.BlobSettings.ContentBlob + @"%rvtversion%/";
        /// <summary>
        /// Handed to the static AzureHelper before each blob call, so the helper runs against
        /// whatever this instance last set.
        /// </summary>
        private string m_connectionString = General.Global.BlobSettings.BlobConnection;
        /// <summary>
        /// Changed by SetContentLabConnection and SetRalneFenConnection, so it holds across calls
        /// on this instance. It is pushed into the shared helper before each blob access.
        /// </summary>
        private string m_containerName = General.Global.BlobSettings.ContentContainer;

        #endregion Fields

        #region Constructors

        public CloudStore()
        {
            // Assigning the static field here means constructing any instance resets BaseURL for
            // all instances and discards any value set earlier through the BaseURL setter. The
            // culture sub-path is added once here, and %standard% is left in for GetImageFromCloud
            // to fill in.
            m_baseURL = RalneFen.General.Global.BlobSettings.ContentBlob + @"%rvtversion%/" + General.Global.GetCultureSubPath() + @"%standard%";
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Static, so changing it affects URL substitution in every instance from then on.
        /// </summary>
        public static string RevitVersion
        {
            get { return m_revitVersion; }
            set { m_revitVersion = value; }
        }

        /// <summary>
        /// Read by GetImageFromCloud(string, string) as the template it fills in. Any value set
        /// here is lost the next time a CloudStore is constructed.
        /// </summary>
        public static string BaseURL
        {
            get { return m_baseURL; }
            set { m_baseURL = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Downloads fileName from the blob container into pathToSave. It tries the storage API
        /// first and falls back to a plain HTTP download if that throws. It returns true only when
        /// a non-empty payload was written to disk, and it uses the instance's current container
        /// without checking the URL.
        /// </summary>
        public bool GetFileFromCloud(string fileName, string subFolderFixed, string pathToSave)
        {
            bool success = false;
            RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.SetConnectionString(m_connectionString);
            RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.SetContainerName(m_containerName);
            // Read Blob into Stream
            MemoryStream memoryStream = new MemoryStream();
            // Path.Combine may insert a backslash, so backslashes are turned into "/" last.
            // Example: subFolderFixed ".../2014/%culture%/" with RevitVersion "2015" and Language
            // "en" becomes ".../2015/en/" followed by fileName.
            string url = Path.Combine(subFolderFixed.Replace("/2014/", $"/{RevitVersion}/").Replace("%rvtversion%", RevitVersion), fileName).Replace("%uobblob%", General.Global.BlobSettings.MIDENOBlob).Replace("%contentblob%", General.Global.BlobSettings.ContentBlob).Replace("%culture%", General.Global.Language).Replace(@"\", "/");
            // %standard% becomes "Name/" when a standard is set and vanishes otherwise, so
            // templates should not add their own slash after it.
            url = url.Replace("%standard%", string.IsNullOrEmpty(General.Global.StandardName) ? "" : General.Global.StandardName + "/");
            try
            {
                // The bool result of GetBlob is ignored here, so only an exception triggers the
                // web fallback. A false result with an empty stream just leads to returning false.
                RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.GetBlob(new Uri(url), memoryStream);
            }
            catch (Exception)
            {
                // GetStreamFromWeb returns null on download failure, which the null check below
                // handles.
                memoryStream = GetStreamFromWeb(new Uri(url));
                Logging.Logging.ForApp("RalneFen").LogText("GetFileFromCloud", "Fallback to GetFileFromWeb");
            }

            // A null stream after a failed fallback, or an empty blob, leaves success false and
            // writes nothing.
            if (memoryStream != null && memoryStream.Length != 0)
            {
                byte[] bytes = memoryStream.ToArray();
                string savePath = Path.Combine(pathToSave, fileName);

                // Write Stream to Disk
                FileInfo fi = new FileInfo(savePath);
                // The target folder may not exist yet, and FileStream will not create missing
                // directories.
                if (!fi.Directory.Exists)
                {
                    fi.Directory.Create();
                }
                // FileMode.Create truncates an existing file, so no stale trailing bytes remain
                // after this write.
                using (var blobDestination = new FileStream(savePath, FileMode.Create))
                {
                    blobDestination.Write(bytes, 0, bytes.Length);
                    success = true;
                }
            }

            // The stream can be null here after a failed web fallback, hence the null-conditional
            // calls.
            memoryStream?.Close();
            memoryStream?.Dispose();

            // Return
            return success;
        }

        /// <summary>
        /// Switches the container used by later calls on this instance, including the overloads
        /// that do not choose a container from the URL.
        /// </summary>
        public void SetContentLabConnection()
        {
            m_containerName = General.Global.BlobSettings.CLABContainer;
        }

        public void SetRalneFenConnection()
        {
            m_containerName = General.Global.BlobSettings.ContentContainer;
        }

        /// <summary>
        /// Picks the container from a "/container/" segment in the URI, checking the content-lab
        /// container first. If neither segment matches, the previously selected container stays in
        /// effect.
        /// </summary>
        public DateTime GetBlobModified(Uri blobUri)
        {
            if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.CLABContainer + "/"))
                SetContentLabConnection();
            else
                if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.ContentContainer + "/"))
                SetRalneFenConnection();

            AzureHelper.WindowsAzureCloudBlobStorage.SetConnectionString(m_connectionString);
            AzureHelper.WindowsAzureCloudBlobStorage.SetContainerName(m_containerName);
            // Same placeholder substitution as the other URI methods, but %contentblob% is not
            // replaced here.
            blobUri = new Uri(blobUri.ToString().Replace("/2014/", $"/{RevitVersion}/").Replace("%rvtversion%", RevitVersion).Replace("%uobblob%", General.Global.BlobSettings.MIDENOBlob).Replace("%culture%", General.Global.Language).Replace("%standard%", string.IsNullOrEmpty(General.Global.StandardName) ? "" : General.Global.StandardName + "/").Replace(@"\", "/"));
            return RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.GetBlobModified(blobUri);
        }

        /// <summary>
        /// Wraps the existence check and also reports the helper's LastBlobTimeStamp.
        /// </summary>
        public bool FileExistsInCloud(Uri blobUri, out DateTime lastModifiedDate)
        {
            bool exists = FileExistsInCloud(blobUri);
            // Read straight after the check because the timestamp is state on the shared helper
            // Instance, not a return value. Later helper calls would change it.
            lastModifiedDate = RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.LastBlobTimeStamp;

            return exists;
        }

        /// <summary>
        /// Selects the container from the URI and configures the helper, then substitutes
        /// placeholders before asking the helper whether the blob exists.
        /// </summary>
        public bool FileExistsInCloud(Uri blobUri)
        {
            if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.CLABContainer + "/"))
                SetContentLabConnection();
            else
                if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.ContentContainer + "/"))
                SetRalneFenConnection();

            AzureHelper.WindowsAzureCloudBlobStorage.SetConnectionString(m_connectionString);
            AzureHelper.WindowsAzureCloudBlobStorage.SetContainerName(m_containerName);
            blobUri = new Uri(blobUri.ToString().Replace("/2014/", $"/{RevitVersion}/").Replace("%rvtversion%", RevitVersion).Replace("%uobblob%", General.Global.BlobSettings.MIDENOBlob).Replace("%culture%", General.Global.Language).Replace("%standard%", string.IsNullOrEmpty(General.Global.StandardName) ? "" : General.Global.StandardName + "/").Replace(@"\", "/"));
            return RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.BlobExists(blobUri);
        }

        /// <summary>
        /// Fetches over plain HTTP with no container setup, so the substituted URI must be publicly
        /// reachable. It returns false when the main file is missing or empty. For .rfa files it
        /// also tries a sibling .txt, whose absence is tolerated.
        /// </summary>
        public bool GetFileFromWeb(Uri blobUri, string fileName, string pathToSave)
        {
            bool downloaded = false;
            blobUri = new Uri(blobUri.ToString().Replace("/2014/", $"/{RevitVersion}/").Replace("%rvtversion%", RevitVersion).Replace("%uobblob%", General.Global.BlobSettings.MIDENOBlob).Replace("%culture%", General.Global.Language).Replace("%standard%", string.IsNullOrEmpty(General.Global.StandardName) ? "" : General.Global.StandardName + "/").Replace(@"\", "/"));

            MemoryStream ms = new MemoryStream();
            try
            {
                ms = GetStreamFromWeb(blobUri);

                if (ms == null || ms.Length.Equals(0))
                {
                    // GetStreamFromWeb swallows download errors and returns null, so a missing
                    // file ends up here rather than in the catch.
                    return downloaded; //not exists - just return false
                }
            }
            catch (Exception)
            {
                ms.Dispose();
                return downloaded;
            }

            //if we are looking for a RFA, we can also bring along a textfile
            if (blobUri.ToString().EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
            {
                // Replace changes every ".rfa" in the string, not only the suffix. Example:
                // ".../Doors/Door.rfa" becomes ".../Doors/Door.txt".
                string textBlobUri = blobUri.ToString().Replace(".rfa", ".txt");
                MemoryStream txtStream = new MemoryStream();
                txtStream = GetStreamFromWeb(new Uri(textBlobUri));

                if (txtStream != null && txtStream.Length > 0)
                {
                    byte[] bytes = txtStream.ToArray();
                    string savePath = Path.Combine(pathToSave, fileName.Replace(".rfa", ".txt"));
                    FileInfo fileInfo = new FileInfo(savePath);

                    // The existing file is deleted because FileMode.OpenOrCreate below does not
                    // truncate. A shorter download over a longer old file would otherwise keep the
                    // old trailing bytes.
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }

                    // Write Stream to Disk
                    if (!fileInfo.Directory.Exists)
                    {
                        fileInfo.Directory.Create();
                    }

                    // The companion text file is written but does not affect the return value.
                    // Only the main file sets downloaded.
                    using (var blobDestination = new FileStream(savePath, FileMode.OpenOrCreate))
                    {
                        blobDestination.Write(bytes, 0, bytes.Length);
                    }
                }
                if (txtStream != null)
                {
                    txtStream.Dispose();
                }
            }

            if (ms.Length != 0) //the file itself
            {
                byte[] bytes = ms.ToArray();
                string savePath = Path.Combine(pathToSave, fileName);
                FileInfo fileInfo = new FileInfo(savePath);

                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }

                // Write Stream to Disk
                if (!fileInfo.Directory.Exists)
                {
                    fileInfo.Directory.Create();
                }

                using (var blobDestination = new FileStream(savePath, FileMode.OpenOrCreate))
                {
                    blobDestination.Write(bytes, 0, bytes.Length);
                    downloaded = true;
                }
            }

            ms.Dispose();

            // Return
            return downloaded;
        }

        /// <summary>
        /// Blob-API download with the container chosen from the URI. If GetBlob returns false or
        /// throws, it delegates the whole download, including the .txt companion, to
        /// GetFileFromWeb. On success it writes the file and stamps its creation time from the
        /// blob.
        /// </summary>
        public bool GetFileFromCloud(Uri blobUri, string fileName, string pathToSave)
        {
            bool success = false;

            if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.CLABContainer + "/"))
                SetContentLabConnection();
            else
                if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.ContentContainer + "/"))
                SetRalneFenConnection();

            AzureHelper.WindowsAzureCloudBlobStorage.SetConnectionString(m_connectionString);
            AzureHelper.WindowsAzureCloudBlobStorage.SetContainerName(m_containerName);
            //Read Blob into Stream
            blobUri = new Uri(blobUri.ToString().Replace("/2014/", $"/{RevitVersion}/").Replace("%rvtversion%", RevitVersion).Replace("%uobblob%", General.Global.BlobSettings.MIDENOBlob).Replace("%standard%", string.IsNullOrEmpty(General.Global.StandardName) ? "" : General.Global.StandardName + "/").Replace(@"\", "/"));
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    // Either failure signal leads to the same fallback, which returns immediately,
                    // so the code below runs only after a successful blob read.
                    if (!RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.GetBlob(blobUri, ms))
                    {
                        Logging.Logging.ForApp("RalneFen").LogText("GetFileFromCloud", "Fallback to GetFileFromWeb");
                        success = GetFileFromWeb(blobUri, fileName, pathToSave);
                        return success;
                    }
                }
                catch (Exception)
                {
                    Logging.Logging.ForApp("RalneFen").LogText("GetFileFromCloud", "Fallback to GetFileFromWeb");
                    success = GetFileFromWeb(blobUri, fileName, pathToSave);
                    return success;
                }

                //if we are looking for a RFA, we can also bring along a textfile
                if (blobUri.ToString().EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
                {
                    string textBlobUri = blobUri.ToString().Replace(".rfa", ".txt");
                    // Checked first so a missing companion file is skipped silently. Exceptions
                    // from this check or the following GetBlob are outside the try, so they reach
                    // the caller rather than the web fallback.
                    if (RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.BlobExists(textBlobUri))
                    {
                        using (MemoryStream txtStream = new MemoryStream())
                        {
                            RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.GetBlob(new Uri(textBlobUri), txtStream);
                            if (txtStream.Length != 0)
                            {
                                byte[] bytes = txtStream.ToArray();
                                string savePath = Path.Combine(pathToSave, fileName.Replace(".rfa", ".txt"));
                                FileInfo fileInfo = new FileInfo(savePath);

                                if (fileInfo.Exists)
                                {
                                    fileInfo.Delete();
                                }
                                // Write Stream to Disk
                                if (!fileInfo.Directory.Exists)
                                {
                                    fileInfo.Directory.Create();
                                }

                                using (var blobDestination = new FileStream(savePath, FileMode.OpenOrCreate))
                                {
                                    blobDestination.Write(bytes, 0, bytes.Length);
                                }
                            }
                        }
                    }
                }

                if (ms.Length != 0)
                {
                    byte[] bytes = ms.ToArray();
                    string savePath = Path.Combine(pathToSave, fileName);
                    FileInfo fileInfo = new FileInfo(savePath);

                    // The file is deleted before writing because OpenOrCreate does not truncate an
                    // existing file.
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }
                    // Write Stream to Disk
                    if (!fileInfo.Directory.Exists)
                    {
                        fileInfo.Directory.Create();
                    }

                    using (var blobDestination = new FileStream(savePath, FileMode.OpenOrCreate))
                    {
                        blobDestination.Write(bytes, 0, bytes.Length);
                        success = true;
                    }

                    //make sure to set the Date
                    System.IO.File.SetCreationTime(fileInfo.FullName, RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.LastBlobTimeStamp);
                    System.IO.File.SetLastWriteTime(fileInfo.FullName, DateTime.Now);
                }
            }
            // Return
            return success;
        }

        /// <summary>
        /// Returns the whole body as a stream positioned at 0, or null if the download failed.
        /// Callers treat null and zero length alike as "not available".
        /// </summary>
        public MemoryStream GetStreamFromWeb(Uri blobUri)
        {
            MemoryStream stream = null;
            byte[] data = null;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    data = wc.DownloadData(blobUri);
                }
            }
            catch (Exception ex)
            {
                //do not log not found csv or txt files - those are files we allow to fail
                if (!(blobUri.ToString().EndsWith(".txt") || blobUri.ToString().EndsWith(".csv")))
                    Logging.Logging.ForApp("RalneFen").LogText("Error downloading file", blobUri.ToString() + "\n" + ex.ToString());
            }

            if (data != null)
            {
                stream = new MemoryStream(data);
                if (stream.Length != 0)
                {
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                }
            }

            return stream;
        }

        /// <summary>
        /// Appends the bytes at the caller's current stream position. Because true depends on the
        /// stream's total length, a caller stream that already holds data reports true even after
        /// an empty download. Every failure is logged here, unlike the other overload.
        /// </summary>
        public bool GetStreamFromWeb(Uri blobUri, MemoryStream stream)
        {
            bool downloaded = false;

            byte[] data = null;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    data = wc.DownloadData(blobUri);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            if (data != null)
            {
                // The downloaded bytes are written into the caller's stream, which is then
                // rewound to the start.
                stream.Write(data, 0, data.Length);
                if (stream.Length != 0)
                {
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    downloaded = true;
                }
            }

            return downloaded;
        }

        /// <summary>
        /// Reads a blob with the container chosen from the URI, but no placeholder substitution is
        /// done, so the URI must already be concrete. It returns null when the blob is absent or
        /// empty, and it falls back to HTTP only when the blob API throws.
        /// </summary>
        public MemoryStream GetStreamFromCloud(Uri blobUri)
        {
            MemoryStream stream = null;

            try
            {
                if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.CLABContainer + "/"))
                    SetContentLabConnection();
                else
                    if (blobUri.ToString().Contains("/" + General.Global.BlobSettings.ContentContainer + "/"))
                    SetRalneFenConnection();

                AzureHelper.WindowsAzureCloudBlobStorage.SetConnectionString(m_connectionString);
                AzureHelper.WindowsAzureCloudBlobStorage.SetContainerName(m_containerName);
                MemoryStream memoryStream = new MemoryStream();
                // Skipping GetBlob for a missing blob leaves memoryStream empty, so the method
                // returns null without trying the web.
                if (RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.BlobExists(blobUri.ToString()))
                {
                    RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.GetBlob(blobUri, memoryStream);
                }

                if (memoryStream.Length != 0)
                {
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    stream = memoryStream;
                }
            }
            catch (Exception)
            {
                Logging.Logging.ForApp("RalneFen").LogText("GetStreamFromCloud", "Fallback to GetStreamFromWeb");
                stream = GetStreamFromWeb(blobUri);
            }

            return stream;
        }

        /// <summary>
        /// Builds the URI from the BaseURL template plus subFolderFixed and fileName. Only
        /// %rvtversion%, %culture% and %standard% are replaced here, not "/2014/". The method
        /// returns null for a missing or empty image. The returned stream is not rewound after
        /// GetBlob.
        /// </summary>
        public Stream GetImageFromCloud(string fileName, string subFolderFixed)
        {
            MemoryStream memoryStream = null;
            RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.SetConnectionString(m_connectionString);
            RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.SetContainerName(m_containerName);
            // Read Blob into Stream
            MemoryStream ms = new MemoryStream();
            // No backslash-to-slash replacement is applied, so the result depends on Path.Combine
            // separators and on whether the template parts already end with "/".
            Uri blobUri = new Uri(Path.Combine(m_baseURL.Replace("%rvtversion%", RevitVersion).Replace("%culture%", General.Global.Language).Replace("%standard%", string.IsNullOrEmpty(General.Global.StandardName) ? "" : General.Global.StandardName + "/"), subFolderFixed, fileName));
            try
            {
                RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.GetBlob(blobUri, ms);
            }
            catch (Exception)
            {
                ms = GetStreamFromWeb(blobUri);
                Logging.Logging.ForApp("RalneFen").LogText("GetImageFromCloud", "Fallback to GetStreamFromWeb");
            }
            if (ms != null && ms.Length != 0)
            {
                memoryStream = ms;
            }

            // Return
            return memoryStream;
        }

        /// <summary>
        /// Takes a complete URL and uses the instance's current container without deriving one from
        /// the URL. Backslashes are normalized for the blob call only; the web fallback gets
        /// imageURL unchanged.
        /// </summary>
        public Stream GetImageFromCloud(string imageURL)
        {
            MemoryStream memoryStream = null;
            RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.SetConnectionString(m_connectionString);
            RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.SetContainerName(m_containerName);
            // Read Blob into Stream
            MemoryStream ms = new MemoryStream();

            try
            {
                RalneFen.AzureHelper.WindowsAzureCloudBlobStorage.Instance.GetBlob(new Uri(imageURL.Replace(@"\", "/")), ms);
            }
            catch (Exception)
            {
                ms = GetStreamFromWeb(new Uri(imageURL));
                Logging.Logging.ForApp("RalneFen").LogText("GetImageFromCloud", "Fallback to GetStreamFromWeb");
            }

            // Null from the web fallback, or an empty blob, yields null so callers need not test
            // for length.
            if (ms != null && ms.Length != 0)
            {
                memoryStream = ms;
            }

            // Return
            return memoryStream;
        }

        #endregion Methods
    }
}
