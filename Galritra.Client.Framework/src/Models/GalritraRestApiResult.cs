namespace Galritra.Client.Framework.Models
{
    /// <summary>
    /// The portal's REST envelope: { "ApiResultData": { "Data": ... } }.
    /// </summary>
    public class GalritraRestApiResult
    {
        public object ApiResultData { get; set; }
    }

    public class GalritraRestApiDataResult
    {
        public object Data { get; set; }
    }
}
