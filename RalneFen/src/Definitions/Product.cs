/*
 * Product carries one catalog item's identifiers, manufacturer data, classification, features and
 * add-on products. The constructor makes Features and AddonProducts empty lists. CloneValues gives
 * the copy its own list of cloned features and a new add-on list, while every other property,
 * including the object-typed ones, is shared by reference. AddonProduct is a flat record whose
 * only behavior is an explicit ICloneable.Clone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using RalneFen.Technical;
using Newtonsoft.Json;
using RalneFen.Definitions;
using RalneFen.Technical.Products;
using RalneFen.Definitions.Extensions;

namespace RalneFen.Definitions
{
    public class Product
    {
        public object AvailabilityCode { get; set; }
        public object Deeplink { get; set; }
        public string Description { get; set; }
        public List<ProductFeature> Features { get; set; }
        public string GTIN { get; set; }
        public string ID { get; set; }
        public string Manufacture { get; set; }
        public string ManufacturerGLN { get; set; }
        public string ManufacturerName { get; set; }
        public string ManufacturerProductcode { get; set; }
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
        public string Brand { get; set; }
        public string Series { get; set; }
        public string Type { get; set; }
        public string RFAUrl { get; set; }
        public string LookupFiles { get; set; }
        public bool HasTypeCatalog { get; set; }
        public string EtimSeries { get; set; }
        public string ProductModelCode { get; set; }
        public string StandardName { get; set; }
        public string ProductGroup { get; set; }
        public IList<AddonProduct> AddonProducts { get; set; }
        
        public string Image { get; set; }
        
    
        public Product()
        {
            Features = new List<ProductFeature>();
            AddonProducts = new List<AddonProduct>();
        }

        /// <summary>
        /// Expects Features and AddonProducts to be non-null, as the constructor leaves them. Each
        /// feature is copied with ProductFeature.CloneValues, so editing a feature on the copy
        /// leaves the original untouched, while object-typed properties such as Deeplink still
        /// refer to the same instances.
        /// </summary>
        public Product CloneValues()
        {
            var newProduct = MemberwiseClone() as Product;
            newProduct.Features = new List<ProductFeature>();
            foreach (var feature in Features)
            {
                newProduct.Features.Add(feature.CloneValues());
            }
            newProduct.AddonProducts = AddonProducts.Clone();

            return newProduct;
        }
    }

    public class AddonProduct : ICloneable
    {
        public AddonProduct()
        {
            SequenceNumber = 1;
            Requirement = AddonRequirement.Optional;
        }

        public int SequenceNumber { get; set; }
        public AddonRequirement Requirement { get; set; }
        public string ManufacturerCode { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        public string ImageURL { get; set; }

        /// <summary>
        /// As an explicit implementation it is reachable only through an ICloneable reference.
        /// Every member is a value type or string, so the memberwise copy is independent of its
        /// source.
        /// </summary>
        object ICloneable.Clone()
        {
            return MemberwiseClone() as AddonProduct;
        }
    }
}
