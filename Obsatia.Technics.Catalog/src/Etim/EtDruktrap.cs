/*
 * Serializable value holder that pairs a GrenswaardeCode and a Druktrap string with a
 * PressureIncrement object. ToString shows Druktrap, falling back to an empty string when Druktrap
 * was set to null. CloneValues makes a shallow copy, so the clone and the original share one
 * PressureIncrement instance.
 */
using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Etim
{
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public partial class EtDruktrap
    {
        #region Properties

        public int Id
        {
            get;
            set;
        }

        public string GrenswaardeCode
        {
            get
            {
                return m_grenswaardeCode;
            }
            set
            {
                m_grenswaardeCode = value;
            }
        }
        

        public string Druktrap
        {
            get
            {
                return m_druktrap;
            }
            set
            {
                m_druktrap = value;
            }
        }

        public override string ToString()
        {
            if (m_druktrap == null)
            {
                return string.Empty;
            }
            else
            {
                return m_druktrap;
            }
        }

        /// <summary>
        /// Under the class's [Serializable] runtime serialization, this reference is serialized
        /// along with the object unless it is null.
        /// </summary>
        public PressureIncrement PressureIncrement
        {
            get
            {
                return m_pressureIncrement;
            }
            set
            {
                m_pressureIncrement = value;
            }
        }

        // Variabeles 
        private string m_grenswaardeCode;
        private PressureIncrement m_pressureIncrement;
        /// <summary>
        /// Druktrap starts as an empty string, while GrenswaardeCode starts null.
        /// </summary>
        private string m_druktrap = string.Empty;
        #endregion
    }
    #region clone
    public partial class EtDruktrap
    {
        #region public methods

        /// <summary>
        /// Clone current object with same values
        /// </summary>
        /// <returns>Cloned object from the current object</returns>
        public EtDruktrap CloneValues()
        {
            // MemberwiseClone copies the PressureIncrement reference, so editing that object
            // through the clone also changes what the original sees; the strings and Id are
            // independent.
            return (this.MemberwiseClone() as EtDruktrap);
        }
        #endregion
    }
    #endregion
}
