/*
 * Plain data holder for one ET02_VERTAALFABRIKANT mapping: an Id, a GLN code and the Manufacturer
 * that EtFabrikantController resolves for it.
 */
using System;
using NPQ.T.XmlSerializer.Attributes;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Etim
{
    [Serializable()]
    [DoNotObfuscateType]
    [DoNotPruneType]
    public class EtFabrikant
    {
        #region Fields

        private int id;
        private string m_glnCode = string.Empty;
        private Manufacturer m_manufacturer;

        #endregion

        #region Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string GlnCode
        {
            get { return m_glnCode; }
            set { m_glnCode = value; }
        }

        public override string ToString()
        {
            // A null GlnCode prints as an empty string, so ToString never returns null.
            if (m_glnCode == null)
            {
                return String.Empty;
            }
        
            return m_glnCode;
        }

        public Manufacturer Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        #endregion

        #region Methods

        public EtFabrikant CloneValues()
        {
            // A shallow copy: the clone has its own Id and GlnCode but shares the same
            // Manufacturer object with the original.
            return (this.MemberwiseClone() as EtFabrikant);
        }

        #endregion

    }
}
