/*
 * Holds a product record with its feature list, using only public auto-properties. CloneValues
 * copies a product memberwise and then rebuilds Features from per-feature copies, so the clone's
 * list and features can be edited without touching the original.
 */
using System.Collections.Generic;

namespace RalneFen.Web.JSon
{
    public class Product
    {
        /// <summary>
        /// Members typed object keep whatever was assigned, and CloneValues shares those objects
        /// between the original and the copy.
        /// </summary>
        public object AvailabilityCode { get; set; }
        public object Deeplink { get; set; }
        public string Description { get; set; }
        public List<ProductFeature> Features { get; set; }
        public string GTIN { get; set; }
        public string ID { get; set; }
        public string Manufacture { get; set; }
        public string ManufacturerGLN { get; set; }
        public string ManufacturerName { get; set; }
        public string Model { get; set; }
        public string ProductClassDescription { get; set; }
        public string ProductClassID { get; set; }
        public string Productcode { get; set; }
        public object SubstitutionByGTIN { get; set; }
        public object SubstitutionByProductcode { get; set; }
        public object SubstitutionForGTIN { get; set; }
        public object SubstitutionForProductcode { get; set; }
        public string Version { get; set; }
        public string WeightMeasureUnitQualifier { get; set; }
        public double WeightQuantity { get; set; }

        public Product CloneValues()
        {
            Product p = this.MemberwiseClone() as Product;
            // A new list is needed because MemberwiseClone would leave both products sharing one
            // list. Features must not be null here, as the loop reads it.
            p.Features = new List<ProductFeature>();
            foreach (ProductFeature pf in this.Features)
            {
                p.Features.Add(pf.CloneValues());
            }
            return p;
        }
    }

    public class ProductFeature
    {
        public string Description { get; set; }
        public string ID { get; set; }
        public string Type { get; set; }
        public string UnitOfMeasureEpistle { get; set; }
        public string Value { get; set; }
        public string ValueID { get; set; }

        /// <summary>
        /// All properties are strings, so the memberwise copy is independent of the source.
        /// </summary>
        public ProductFeature CloneValues()
        {
            return this.MemberwiseClone() as ProductFeature;
        }

    }
}
