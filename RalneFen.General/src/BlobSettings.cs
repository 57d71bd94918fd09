namespace RalneFen.General
{
    /// <summary>
    /// Where the content lives in the blob store (api/licensing/getblobsettings); empty fields get
    /// their defaults in LicensingProvider.FillBlobSettings.
    /// </summary>
    public class BlobSettings
    {
        public string BaseBlob { get; set; }
        public string BlobConnection { get; set; }
        public string CacheBlob { get; set; }
        public string CLABContainer { get; set; }
        public string ContentBlob { get; set; }
        public string ContentContainer { get; set; }
        public string MIDENOBlob { get; set; }
    }
}
