namespace Galritra.Client.Framework.Models
{
    /// <summary>
    /// The outcome of a download run: the destination paths that were written and those that failed.
    /// </summary>
    public class DownloadResult
    {
        public DownloadResult(string[] downloadedFiles, string[] failedFiles)
        {
            DownloadedFiles = downloadedFiles;
            FailedFiles = failedFiles;
        }

        public string[] DownloadedFiles { get; private set; }
        public string[] FailedFiles { get; private set; }
        public bool HasError { get { return FailedFiles != null && FailedFiles.Length > 0; } }
    }
}
