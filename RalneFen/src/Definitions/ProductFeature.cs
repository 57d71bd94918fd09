/*
 * ProductFeature is one described feature of a product, with its value, unit and position.
 * CloneValues makes a memberwise copy; because every member is a string, int or bool, the copy is
 * fully independent.
 */
using Newtonsoft.Json;
using RalneFen.Technical;
using System;


namespace RalneFen.Definitions
{
    public class ProductFeature
    {
        public string Description { get; set; }
        public string ID { get; set; }
        public string Type { get; set; }
        public string UnitOfMeasureEpistle { get; set; }
        public string Value { get; set; }
        public string ValueID { get; set; }
        public int PositionNumber { get; set; }
        public string DimensionCode { get; set; }
        public bool IsModelFeature { get; set; }

        public ProductFeature CloneValues()
        {
            return MemberwiseClone() as ProductFeature;
        }
    }
}
