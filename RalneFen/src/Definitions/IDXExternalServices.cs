/*
 * Plain record of a numeric ID, a brand and two string prefixes, with no logic.
 */
namespace RalneFen.Definitions
{
    public class IDXExternalServices
    {
        public int ID { get; set; }
        public string Brand { get; set; }
        public string IDPrefix { get; set; }
        public string ImagePrefix { get; set; }
    }
}
