/*
 * Holds one ET08 row as mapped by EtAanvullenKenmerkenController: a position number, EcCode,
 * GrenswaardeCode, and a numeric and a text value. EcCode is the key under which
 * EtAanvullenKenmerkenCollection stores the object, and ToString shows it. CloneValues makes a
 * shallow copy.
 */
namespace Obsatia.Technics.Catalog.Etim
{
    public partial class EtAanvullenKenmerk
    {
        #region Properties

        public int Id
        {
            get;
            set;
        }

        public int PosNr
        {
            get
            {
                return m_posNr;
            }
            set
            {
                m_posNr = value;
            }
        }


        public string EcCode
        {
            get
            {
                return m_ecCode;
            }
            set
            {
                m_ecCode = value;
            }
        }

        public override string ToString()
        {
            // Returns an empty string instead of null when EcCode was set to null.
            if (m_ecCode == null)
            {
                return string.Empty;
            }
            else
            {
                return m_ecCode;
            }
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

        public double NumValue
        {
            get
            {
                return m_numValue;
            }
            set
            {
                m_numValue = value;
            }
        }

        public string StringValue
        {
            get
            {
                return m_stringValue;
            }
            set
            {
                m_stringValue = value;
            }
        }

        // Variables 
        private int m_posNr;
        /// <summary>
        /// EcCode and GrenswaardeCode start as empty strings, so they are null only after a setter
        /// stores null; StringValue starts as null.
        /// </summary>
        private string m_ecCode = string.Empty;
        private string m_grenswaardeCode = string.Empty;
        private double m_numValue;
        private string m_stringValue;
        #endregion
    }
    #region clone
    public partial class EtAanvullenKenmerk
    {
        #region public methods

        /// <summary>
        /// Clone current object with same values
        /// </summary>
        /// <returns>Cloned object from the current object</returns>
        public EtAanvullenKenmerk CloneValues()
        {
            // MemberwiseClone copies each field; the fields declared here are numbers and strings,
            // so changing the copy's properties leaves the original unaffected.
            return (this.MemberwiseClone() as EtAanvullenKenmerk);
        }
        #endregion
    }
    #endregion
}
