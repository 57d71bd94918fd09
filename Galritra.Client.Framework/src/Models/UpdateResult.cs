namespace Galritra.Client.Framework.Models
{
    /// <summary>
    /// The portal's answer to an update check.
    /// </summary>
    public class UpdateResult
    {
        public UpdateType UpdateType { get; set; }
        public string Url { get; set; }
        public string ReleaseNotesUrl { get; set; }
    }
}
