/*
 * Plain result with product name, core id, licensed flag and status text, and no Id.
 */
namespace RalneFen.Models
{
    public class LicensingResult
    {
        public string ProductName { get; set; }
        public string ProductCoreId { get; set; }
        public bool IsLicensed { get; set; }
        public string Status { get; set; }
    }
}
