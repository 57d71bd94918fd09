using System;

namespace Obsatia.Technics.Catalog.Etim
{
    /// <summary>
    /// Holds a connection value code and description together with the related method,
    /// manufacturer, material and series data.
    /// </summary>
    [Serializable, SmartAssembly.Attributes.DoNotPruneType, SmartAssembly.Attributes.DoNotObfuscateType]
    public class EtAansluitMethode
    {
        #region Fields
        private int id;
        private string m_grenswaardeCode;
        /// <summary>
        /// String fields start as empty strings rather than null, though the setters still accept
        /// null.
        /// </summary>
        private string m_aansluiting = string.Empty;
        private ConnectionMethod m_connectionMethod;
        private Manufacturer m_manufacturer;
        private Material m_material;
        private string m_productSerie = string.Empty;
        private string m_etimSeries = string.Empty;
        private string m_partFamilyCode = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or Sets the database id of this object.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or Sets the ETIM code of the connection.
        /// </summary>
        public string GrenswaardeCode
        {
            get { return m_grenswaardeCode; }
            set { m_grenswaardeCode = value; }
        }

        /// <summary>
        /// Gets or Sets the description of the connection in the given language.
        /// </summary>
        public string Aansluiting
        {
            get { return m_aansluiting; }
            set { m_aansluiting = value; }
        }


        /// <summary>
        /// Shows the connection description, using an empty string in place of null so that display
        /// lists never receive null.
        /// </summary>
        public override string ToString()
        {
            if (m_aansluiting == null) { return string.Empty; }
            return m_aansluiting;
        }

        /// <summary>
        /// Gets or sets the connection method.
        /// </summary>
        public ConnectionMethod ConnectionMethod
        {
            get { return m_connectionMethod; }
            set { m_connectionMethod = value; }
        }

        /// <summary>
        /// Gets or sets the manufacturer.
        /// </summary>
        public Manufacturer Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        public Material Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        /// <summary>
        /// Gets or sets the product serie.
        /// </summary>
        public string ProductSerie
        {
            get { return m_productSerie; }
            set { m_productSerie = value; }
        }

        /// <summary>
        /// Gets or sets the etims serie.
        /// </summary>
        public string EtimSeries
        {
            get { return m_etimSeries; }
            set { m_etimSeries = value; }
        }

        /// <summary>
        /// Gets or sets the partfamily code.
        /// </summary>
        public string PartFamilyCode
        {
            get { return m_partFamilyCode; }
            set { m_partFamilyCode = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Produces a shallow copy: ConnectionMethod, Manufacturer and Material are shared with the
        /// original rather than duplicated, so changing them through the copy also affects the
        /// source object.
        /// </summary>
        public EtAansluitMethode CloneValues()
        {
            return this.MemberwiseClone() as EtAansluitMethode;
        }


        #endregion
    }
}
