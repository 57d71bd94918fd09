/*
 * Converts products both ways between the generic Product model and EtimObject, with features
 * converted between ProductFeature and EtimKenmerk. GetEtimObjectFromProduct copies the header
 * fields with several fallbacks, then converts each feature by its data type. Numeric values are
 * parsed with a comma decimal separator and normalised to base units. GetProductFromEtimObject
 * copies the fields back and turns each kenmerk into a feature value string. The unit conversions
 * are not reversed on the way back, so a product round-tripped through both methods keeps the
 * converted units.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Obsatia.Technics.Generic;
using RalneFen.Definitions;

namespace Obsatia.Technics.Catalog.Etim
{
    public static class EtimProductConverter
    {
        /// <summary>
        /// Parsing always replaces "." with "," first and then uses this comma separator, so "2.5"
        /// and "2,5" both parse to 2.5 regardless of the current culture.
        /// </summary>
        private static NumberFormatInfo _numberProvider = new NumberFormatInfo
        {
            NumberDecimalSeparator = ",",
        };

        #region Public methods

        /// <summary>
        /// Get the Etim object from a Product.
        /// </summary>
        public static EtimObject GetEtimObjectFromProduct(Product product)
        {
            // A null product gives a null result.
            if (product == null)
                return null;
            EtimObject etimObject = new EtimObject();
            etimObject.GLNFabrikant = product.ManufacturerGLN;
            etimObject.GTIN = product.GTIN;
            if (product.Deeplink != null)
            {
                etimObject.DeepLinkURL = product.Deeplink.ToString();
            }
            etimObject.EcKlasseCode = product.ProductClassID;
            etimObject.ProductCode = product.Productcode;
            etimObject.ProductOmschrijving = product.Description;
            etimObject.ProductGuid = product.ID;
            etimObject.AvailabilityCode = product.AvailabilityCode;
            // An empty ManufacturerName falls back to Manufacture.
            etimObject.ManufacturerName = string.IsNullOrEmpty(product.ManufacturerName) ? product.Manufacture : product.ManufacturerName;
            etimObject.ManufacturerProductcode = product.ManufacturerProductcode;
            etimObject.ProductClassDescription = product.ProductClassDescription;
            etimObject.SubstitutionByGTIN = product.SubstitutionByGTIN;
            etimObject.SubstitutionByProductcode = product.SubstitutionByProductcode;
            etimObject.SubstitutionForGTIN = product.SubstitutionForGTIN;
            etimObject.SubstitutionForProductcode = product.SubstitutionForProductcode;
            etimObject.Version = product.Version;
            etimObject.WeightMeasureUnitQualifier = product.WeightMeasureUnitQualifier;
            etimObject.WeightQuantity = product.WeightQuantity;
            // An empty Brand falls back to Manufacture, and an empty Series falls back to Model,
            // so a product with only Manufacture and Model set still gets Merk and Serie.
            etimObject.Merk = string.IsNullOrEmpty(product.Brand) ? product.Manufacture : product.Brand;
            etimObject.Serie = string.IsNullOrEmpty(product.Series) ? product.Model : product.Series;
            etimObject.Model = product.Model;
            // A null Type is turned into "" so the ETIM object never carries a null type.
            etimObject.Type = string.IsNullOrEmpty(product.Type) ? "" : product.Type;
            etimObject.EtimSerie = product.EtimSeries;
            etimObject.ProductModelCode = product.ProductModelCode;
            etimObject.RFAUrl = product.RFAUrl;
            etimObject.LookupFiles = product.LookupFiles;
            etimObject.HasTypeCatalog = product.HasTypeCatalog;
            etimObject.StandardName = product.StandardName;
            etimObject.ProductGroup = product.ProductGroup;
            etimObject.Image = product.Image;
            // The array keeps the features in their original order, with one kenmerk per feature;
            // a null feature becomes an empty kenmerk, not a gap.
            EtimKenmerk[] kenmerkArray = new EtimKenmerk[product.Features.Count];
            var i = 0;
            foreach (ProductFeature feature in product.Features)
            {
                kenmerkArray[i] = ConvertToEtimKenmerk(feature);
                i++;
            }
            etimObject.Kenmerken = kenmerkArray;

            // Selection kenmerken whose value code is null are given "" instead; for those already
            // empty this changes nothing.
            foreach (var boolkenmerk in etimObject.Kenmerken.Where(k => k.DataType == EtimKenmerk.ValueType_A && string.IsNullOrEmpty(k.GrenswaardeCode)))
            {
                boolkenmerk.GrenswaardeCode = string.Empty;
            }

			etimObject.AddonProducts = product.AddonProducts;

            return etimObject;
        }

        /// <summary>
        /// A null feature gives an empty kenmerk. Otherwise the common fields are copied first, and
        /// then the value fields are filled according to the data type.
        /// </summary>
        private static EtimKenmerk ConvertToEtimKenmerk(ProductFeature characteristic)
        {
            EtimKenmerk kenmerk = new EtimKenmerk();
            if (characteristic != null)
            {
                kenmerk.PosNr = characteristic.PositionNumber;
                kenmerk.Eccode = characteristic.ID;
                kenmerk.DataType = characteristic.Type;
                kenmerk.Description = characteristic.Description;
                kenmerk.UnitOfMeasureEpistle = characteristic.UnitOfMeasureEpistle;
                kenmerk.DimensionCode = characteristic.DimensionCode;
                kenmerk.IsMF = characteristic.IsModelFeature;

                // A missing data type is inferred from the feature: "A" when it has a value code,
                // otherwise "N".
                if (string.IsNullOrEmpty(kenmerk.DataType))
                {
                    if (!string.IsNullOrEmpty(characteristic.ValueID))
                    {
                        kenmerk.DataType = "A";
                    }
                    else
                    {
                        kenmerk.DataType = "N";
                    }
                }

                // A data type that matches none of the four cases leaves every value field at its
                // default.
                switch (kenmerk.DataType)
                {
                    case EtimKenmerk.ValueType_A:
                        kenmerk.StringValue = characteristic.Value;
                        kenmerk.GrenswaardeCode = characteristic.ValueID;
                        break;
                    case EtimKenmerk.ValueType_N:
                        if (string.IsNullOrEmpty(characteristic.Value))
                        {
                            // An empty numeric value is written back into the caller's
                            // ProductFeature as "0.00" before parsing, so the input feature is
                            // changed.
                            characteristic.Value = "0.00";
                        }
                        kenmerk.NumValue = Convert.ToDouble(characteristic.Value.Replace(".", ","), _numberProvider);
                        if (!string.IsNullOrEmpty(kenmerk.UnitOfMeasureEpistle))
                        {
                            // Units are matched case-insensitively, and a matched value is
                            // rewritten to the base unit; any other unit is left as given.
                            switch (kenmerk.UnitOfMeasureEpistle.ToLower())
                            {
                                case "m":
                                    // For example 2.5 m becomes 2500 mm.
                                    kenmerk.NumValue = kenmerk.NumValue * 1000.0;
                                    kenmerk.UnitOfMeasureEpistle = "mm";
                                    break;
                                case "ma":
                                    // For example 250 mA becomes 0.25 A.
                                    kenmerk.NumValue = kenmerk.NumValue / 1000.0;
                                    kenmerk.UnitOfMeasureEpistle = "A";
                                    break;
                                case "kpa":
                                    kenmerk.NumValue = kenmerk.NumValue * 1000.0;
                                    kenmerk.UnitOfMeasureEpistle = "Pa";
                                    break;
                                case "kw":
                                case "kva":
                                    // kW and kVA are both multiplied by 1000 and labelled W; for
                                    // example 1.5 kW becomes 1500 W.
                                    kenmerk.NumValue = kenmerk.NumValue * 1000.0;
                                    kenmerk.UnitOfMeasureEpistle = "W";
                                    break;
                                case "l/s":
                                    // One litre per second is 3.6 m³/h, so 2 l/s becomes 7.2 m³/h.
                                    kenmerk.NumValue = kenmerk.NumValue * 3.6;
                                    kenmerk.UnitOfMeasureEpistle = "m³/h";
                                    break;
                                case "l/h":
                                    // For example 500 l/h becomes 0.5 m³/h.
                                    kenmerk.NumValue = kenmerk.NumValue * 0.001;
                                    kenmerk.UnitOfMeasureEpistle = "m³/h";
                                    break;
                                case "l/min":
                                    // For example 10 l/min becomes 0.6 m³/h.
                                    kenmerk.NumValue = kenmerk.NumValue * 0.06;
                                    kenmerk.UnitOfMeasureEpistle = "m³/h";
                                    break;
                                case "inch":
                                    // For example 2 inch becomes 50.8 mm.
                                    kenmerk.NumValue = kenmerk.NumValue * 25.4;
                                    kenmerk.UnitOfMeasureEpistle = "mm";
                                    break;
                            }
                        }
                        break;
                    case EtimKenmerk.ValueType_L:
                        // Any value not in this list counts as false, including "0", "nee" and
                        // "no". Only "1" is compared case-sensitively, and a null value counts as false.
                        kenmerk.BoolValue = characteristic.Value != null && (characteristic.Value.Equals("1") ||
                            characteristic.Value.Equals("ja", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("yes", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("true", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("oui", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("si", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("sì", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("sí", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("tak", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("sim", StringComparison.InvariantCultureIgnoreCase) ||
                            characteristic.Value.Equals("ano", StringComparison.InvariantCultureIgnoreCase));
                        break;
                    case EtimKenmerk.ValueType_R:
                        // A range is split on "|" when one is present, otherwise on "-". For
                        // example, "10|20" gives 10 and 20, and "5-8" gives 5 and 8. A leading
                        // minus sign is kept as part of the low value in the "-" form.
                        string[] rangeString;
                        if (characteristic.Value.Contains("|"))
                            rangeString = characteristic.Value.Split('|');
                        else
                        {
                            // The search starts at index 1, so "-5-8" finds the separator at index
                            // 2 and gives "-5" and "8". For an empty value the search starts at 0
                            // and finds nothing, leaving one empty part for the parse below.
                            int separator = characteristic.Value.IndexOf('-', Math.Min(1, characteristic.Value.Length));
                            rangeString = separator < 0
                                ? new[] { characteristic.Value }
                                : new[] { characteristic.Value.Substring(0, separator), characteristic.Value.Substring(separator + 1) };
                        }
                        kenmerk.LowValue = Convert.ToDouble(rangeString[0].Replace(".", ","), _numberProvider);
                        // Without a second part, for example "7", only LowValue is set and
                        // HighValue keeps its default.
                        if (rangeString.Length > 1)
                        {
                            kenmerk.HighValue = Convert.ToDouble(rangeString[1].Replace(".", ","), _numberProvider);
                        }
                        break;
                }
            }
            return kenmerk;
        }

        /// <summary>
        /// Returns an <see cref="Product"/> from an <see cref="EtimObject"/>.
        /// </summary>
        /// <param name="etimObject">The <see cref="EtimObject"/> to convert.</param>
        /// <returns>The converted product.</returns>
        public static Product GetProductFromEtimObject(EtimObject etimObject)
        {
            // A null ETIM object gives a null product.
            if (etimObject == null)
            {
                return null;
            }

            Product product = new Product();
            product.ManufacturerGLN = etimObject.GLNFabrikant;
            product.GTIN = etimObject.GTIN;
            if (etimObject.DeepLinkURL != null)
            {
                // The deep link is stored as its string form.
                product.Deeplink = etimObject.DeepLinkURL.ToString();
            }
            product.ProductClassID = etimObject.EcKlasseCode;
            product.Productcode = etimObject.ProductCode;
            product.Description = etimObject.ProductOmschrijving;
            // A null ProductGuid becomes an empty ID.
            product.ID = etimObject.ProductGuid != null ? etimObject.ProductGuid.ToString() : "";
            product.AvailabilityCode = etimObject.AvailabilityCode;
            product.ManufacturerName = etimObject.ManufacturerName;
            product.ManufacturerProductcode = etimObject.ManufacturerProductcode;
            product.ProductClassDescription = etimObject.ProductClassDescription;
            product.SubstitutionByGTIN = etimObject.SubstitutionByGTIN;
            product.SubstitutionByProductcode = etimObject.SubstitutionByProductcode;
            product.SubstitutionForGTIN = etimObject.SubstitutionForGTIN;
            product.SubstitutionForProductcode = etimObject.SubstitutionForProductcode;
            product.Version = etimObject.Version;
            product.WeightMeasureUnitQualifier = etimObject.WeightMeasureUnitQualifier;
            product.WeightQuantity = etimObject.WeightQuantity;
            // Merk fills both Brand and Manufacture.
            product.Brand = etimObject.Merk;
            product.Series = etimObject.Serie;
            product.Type = etimObject.Type;
            product.Manufacture = etimObject.Merk;
            product.Model = etimObject.Model;
            product.EtimSeries = etimObject.EtimSerie;
            product.ProductModelCode = etimObject.ProductModelCode;
            product.RFAUrl = etimObject.RFAUrl;
            product.LookupFiles = etimObject.LookupFiles;
            product.HasTypeCatalog = etimObject.HasTypeCatalog;
            product.StandardName = etimObject.StandardName;
            product.ProductGroup = etimObject.ProductGroup;
            product.Image = etimObject.Image;

            List<ProductFeature> featureList = new List<ProductFeature>();
            // A null kenmerk array gives an empty feature list, not a null one.
            if (etimObject.Kenmerken != null)
            {
                foreach (EtimKenmerk kenmerk in etimObject.Kenmerken)
                {
                    ProductFeature characteristic = ConvertToProductFeature(kenmerk);
                    // Null results are skipped, and features that equal one already in the list
                    // (judged by ProductFeature's Equals) are added only once.
                    if (characteristic != null && !featureList.Contains(characteristic))
                        featureList.Add(characteristic);
                }
            }
            product.Features = featureList;
			product.AddonProducts = etimObject.AddonProducts;
            return product;
        }

        /// <summary>
        /// Returns an <see cref="ProductFeature"/> from an <see cref="EtimKenmerk"/>.
        /// </summary>
        /// <param name="etimkenmerk">The <see cref="EtimKenmerk"/> to convert.</param>
        /// <returns>The converted product feature.</returns>
        private static ProductFeature ConvertToProductFeature(EtimKenmerk etimkenmerk)
        {
            // A null kenmerk gives null, which the caller skips.
            if (etimkenmerk == null)
            {
                return null;
            }

            ProductFeature productfeature = new ProductFeature();
            productfeature.ID = etimkenmerk.Eccode;
            productfeature.Type = etimkenmerk.DataType;
            productfeature.PositionNumber = etimkenmerk.PosNr;
            productfeature.Description = etimkenmerk.Description;
            productfeature.UnitOfMeasureEpistle = etimkenmerk.UnitOfMeasureEpistle;
            productfeature.DimensionCode = etimkenmerk.DimensionCode;
            productfeature.IsModelFeature = etimkenmerk.IsMF;

            // An unmatched data type leaves Value unset.
            switch (etimkenmerk.DataType)
            {
                case EtimKenmerk.ValueType_A:
                    productfeature.Value = etimkenmerk.StringValue;
                    productfeature.ValueID = etimkenmerk.GrenswaardeCode;
                    break;
                case EtimKenmerk.ValueType_N:
                    // The number is formatted with the current culture and any "." turned into
                    // ",", so 12.5 becomes "12,5", the form the parser above reads back.
                    productfeature.Value = etimkenmerk.NumValue.ToString().Replace(".", ",");
                    break;
                case EtimKenmerk.ValueType_L:
                    // True becomes "1", which the parser above reads back as true.
                    productfeature.Value = etimkenmerk.BoolValue == true ?
                        "1" : "0";
                    break;
                case EtimKenmerk.ValueType_R:
                    // The bounds are joined with "-", so 5 and 8 give "5-8", and a negative low
                    // bound gives "-5-8", which the parser splits back correctly.
                    productfeature.Value = etimkenmerk.LowValue.ToString().Replace(".", ",") + "-" +
                        etimkenmerk.HighValue.ToString().Replace(".", ",");
                    break;
            }
            return productfeature;
        }
        #endregion
    }
}
