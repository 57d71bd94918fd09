using System;
using System.IO;
using System.Net;

namespace RalneFen.AzureHelper
{
    /// <summary>
    /// Reads blobs of the content store by their full URL over plain HTTP (anonymous read access): GET for
    /// the blob, HEAD for its existence and Last-Modified time. The connection string and container name
    /// are kept for the calls that set them before each use.
    /// </summary>
    public class WindowsAzureCloudBlobStorage
    {
        private static string m_connectionString;
        private static string m_containerName;

        public static WindowsAzureCloudBlobStorage Instance { get; } = new WindowsAzureCloudBlobStorage();

        /// <summary>The Last-Modified time of the blob read or checked last.</summary>
        public DateTime LastBlobTimeStamp { get; private set; }

        public static void SetConnectionString(string connectionString)
        {
            m_connectionString = connectionString;
        }

        public static void SetContainerName(string containerName)
        {
            m_containerName = containerName;
        }

        /// <summary>Copies the blob into the stream; false when it does not exist.</summary>
        public bool GetBlob(Uri blobUri, Stream target)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(blobUri);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream source = response.GetResponseStream())
                {
                    LastBlobTimeStamp = response.LastModified;
                    source.CopyTo(target);
                    return true;
                }
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return false;
            }
        }

        public DateTime GetBlobModified(Uri blobUri)
        {
            return BlobExists(blobUri) ? LastBlobTimeStamp : DateTime.MinValue;
        }

        public bool BlobExists(string blobUri)
        {
            return BlobExists(new Uri(blobUri));
        }

        public bool BlobExists(Uri blobUri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(blobUri);
            request.Method = "HEAD";
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    LastBlobTimeStamp = response.LastModified;
                    return true;
                }
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return false;
            }
        }
    }
}
