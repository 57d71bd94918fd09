namespace RalneFen.CloudServices
{
    /// <summary>
    /// An external search service as api/licensing/getclabexternalservices lists it: its name and the
    /// type of search engine behind it.
    /// </summary>
    public class ExternalService
    {
        public string ServiceName { get; set; }
        public string SearchEngineType { get; set; }
    }
}
