/*
 * Holds two name and id pairs, prefixed Core and Feature.
 */
namespace RalneFen.Models
{
    public class FeatureDetails
    {
        public string Core_Productname { get; set; }

        public int Core_FeatureID { get; set; }

        public string Feature_Productname { get; set; }

        public int Feature_FeatureID { get; set; }

        /// <summary>
        /// Null names and -1 ids mark each pair as unset, so they can be told apart from id 0.
        /// </summary>
        public FeatureDetails()
        {
            Core_Productname = null;
            Core_FeatureID = -1;
            Feature_Productname = null;
            Feature_FeatureID = -1;
        }
    }
}
