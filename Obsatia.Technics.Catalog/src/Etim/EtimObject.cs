/*
 * Holds one product record: identifying codes, descriptive text, substitution references, weight
 * data, an array of EtimKenmerk features and a list of add-on products. Every property is plain
 * storage with no checks in its setter. The only logic is CloneValues, which builds a copy whose
 * feature array and add-on list are separate from the source's, while its other members are shared
 * with the source. A null feature array, and null entries inside it, are kept as null in the copy.
 */
using System;
using System.Collections.Generic;
using NPQ.T.XmlSerializer.Attributes;
using Newtonsoft.Json;
using RalneFen.Definitions;

namespace Obsatia.Technics.Catalog.Etim
{
    /// <summary>
    /// Product record with its classification features; the string fields start empty rather than
    /// null.
    /// </summary>
    public class EtimObject
    {
        #region Fields

        /// <summary>
        /// These backing fields start as empty strings, so each getter returns "" until a value is
        /// set; the setters also store null, so "" is not guaranteed after assignment.
        /// </summary>
        private string m_groepCode = string.Empty;
        private string m_ecKlasseCode = string.Empty;
        private string m_glnFabrikant = string.Empty;
        private string m_productCode = string.Empty;
        private string m_gtin = string.Empty;
        private string m_productOmschrijving = string.Empty;
        private string m_model = string.Empty;
        private string m_deepLinkURL = string.Empty;
        private string m_productGuid = string.Empty;
        /// <summary>
        /// No array exists until Kenmerken is assigned, so code reading the features must handle
        /// null.
        /// </summary>
        private EtimKenmerk[] m_kenmerken;

        #endregion

        #region Properties

        public string GroepCode
        {
            get { return m_groepCode; }
            set { m_groepCode = value; }
        }

        public string EcKlasseCode
        {
            get { return m_ecKlasseCode; }
            set { m_ecKlasseCode = value; }
        }

        public string GLNFabrikant
        {
            get { return m_glnFabrikant; }
            set { m_glnFabrikant = value; }
        }

        public string ProductCode
        {
            get { return m_productCode; }
            set { m_productCode = value; }
        }

        public string GTIN
        {
            get { return m_gtin; }
            set { m_gtin = value; }
        }

        public string ProductOmschrijving
        {
            get { return m_productOmschrijving; }
            set { m_productOmschrijving = value; }
        }

        public string Model
        {
            get { return m_model; }
            set { m_model = value; }
        }

        public string DeepLinkURL
        {
            get { return m_deepLinkURL; }
            set { m_deepLinkURL = value; }
        }

        public string ProductGuid
        {
            get { return m_productGuid; }
            set { m_productGuid = value; }
        }

        /// <summary>
        /// The auto-properties from here on have no empty-string default: the strings start as
        /// null, WeightQuantity starts at 0 and HasTypeCatalog starts false.
        /// </summary>
        public string Merk
        {
            get;
            set;
        }
        public string Serie
        {
            get;
            set;
        }
        public string Type
        {
            get;
            set;
        }
        public string EtimSerie
        {
            get;
            set;
        }
        /// <summary>
        /// AvailabilityCode and the four substitution properties are typed object. CloneValues
        /// copies them by reference, so a source and its copy share whatever object they hold.
        /// </summary>
        public object AvailabilityCode
        {
            get;
            set;
        }
        public string ManufacturerName
        {
            get;
            set;
        }
        public string ProductClassDescription
        {
            get;
            set;
        }
        public object SubstitutionByGTIN
        {
            get;
            set;
        }
        public object SubstitutionByProductcode
        {
            get;
            set;
        }
        public object SubstitutionForGTIN
        {
            get;
            set;
        }
        public object SubstitutionForProductcode
        {
            get;
            set;
        }
        public string Version
        {
            get;
            set;
        }
        public string WeightMeasureUnitQualifier
        {
            get;
            set;
        }
        public double WeightQuantity
        {
            get;
            set;
        }
        public string ManufacturerProductcode
        {
            get;
            set;
        }
        public string ProductModelCode
        {
            get;
            set;
        }
        public string RFAUrl
        {
            get;
            set;
        }
        public string LookupFiles
        {
            get;
            set;
        }
        public bool HasTypeCatalog
        {
            get;
            set;
        }

        public string StandardName
        {
            get;
            set;
        }

        public string ProductGroup
        {
            get;
            set;
        }

        public string Image
        {
            get;
            set;
        }

        /// <summary>
        /// Starts null until assigned; CloneValues passes this value to the Clone extension even
        /// when it is null.
        /// </summary>
        public IList<AddonProduct> AddonProducts
        {
            get;
            set;
        }

        /// <summary>
        /// The setter stores the caller's array itself rather than a copy, so later changes the
        /// caller makes to that array's elements are visible through this object.
        /// </summary>
        public EtimKenmerk[] Kenmerken
        {
            get { return m_kenmerken; }
            set { m_kenmerken = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Strings need no deep copy because they are immutable. For example, after cloning,
        /// setting NumValue on a feature of the copy, or swapping an element of the source array,
        /// leaves the other object unchanged; both still share any object held by AvailabilityCode.
        /// </summary>
        public EtimObject CloneValues()
        {
            // MemberwiseClone copies references only, so the arrays and lists are replaced just
            // below.
            EtimObject c = (this.MemberwiseClone() as EtimObject);
            
            // Each feature is copied, so changing the copy does not touch the source.
            c.Kenmerken = m_kenmerken == null ? null : Array.ConvertAll(m_kenmerken, k => k == null ? null : k.CloneValues());
            // Relies on a Clone extension for IList; when AddonProducts is null, the result
            // depends on that extension.
            c.AddonProducts = AddonProducts.Clone();
            
            return c;
        }

        #endregion
    }
}
