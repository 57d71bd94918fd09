/*
 * Holds one feature value that is a text code, a number, a yes/no flag or a numeric range, with
 * m_dataType recording which of these GetValue returns. The constructors fix the type from their
 * argument: "A" for the string forms, "N" for double and "L" for bool. The number, range and bool
 * setters change the type afterwards, but only while GrenswaardeCode is empty, so a code set
 * earlier keeps the type at "A". GetKey combines PosNr and Eccode into the key that
 * EtimKenmerkCollection uses to tell features apart.
 */
using System;
using NPQ.T.XmlSerializer.Attributes;

namespace Obsatia.Technics.Catalog.Etim
{
    public class EtimKenmerk
    {
        /// <summary>
        /// These are the same letters that the constructors, setters and GetValue use as literals.
        /// </summary>
        public const string ValueType_A = "A";
        public const string ValueType_N = "N";
        public const string ValueType_L = "L";
        public const string ValueType_R = "R";

        #region Fields
        private string m_name = string.Empty;
        private string m_eccode = string.Empty;
        private string m_grenswaardeCode = string.Empty;
        private double m_numValue = 0;
        /// <summary>
        /// Range defaults; a range whose bounds were never set reads "-100000 - 100000".
        /// </summary>
        private double m_lowValue = -100000d;
        private double m_highValue = 100000d;
        private bool m_boolValue = false;
        private string m_stringValue = string.Empty;
        private string m_dataType = string.Empty;
        private string m_description = string.Empty;
        private int m_posNr;
        private string m_unitOfMeasureEpistle;

        private bool m_isModelFeature;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the type empty, so GetValue returns an empty string until a value setter or
        /// DataType assigns a type.
        /// </summary>
        public EtimKenmerk()
            : base()
        {
        }
        #endregion

        public string GetKey()
        {
            // PosNr 3 and Eccode "X" give "3|X"; two features with the same position and code get
            // the same key, and a null Eccode gives "3|".
            return this.PosNr.ToString() + "|" + this.Eccode;
        }

        public EtimKenmerk(string eccode, string grenswaardecode)
        {
            m_eccode = eccode;
            m_grenswaardeCode = grenswaardecode;
            m_dataType = "A";
        }

        public EtimKenmerk(int posNr, string eccode, string grenswaardecode)
        {
            m_posNr = posNr;
            m_eccode = eccode;
            m_grenswaardeCode = grenswaardecode;
            m_dataType = "A";
        }

        /// <summary>
        /// stringValue is stored, but with type "A" GetValue returns GrenswaardeCode, not this
        /// string.
        /// </summary>
        public EtimKenmerk(string eccode, string grenswaardecode, string stringValue)
        {
            m_eccode = eccode;
            m_grenswaardeCode = grenswaardecode;
            m_stringValue = stringValue;
            m_dataType = "A";
        }

        public EtimKenmerk(int posNr, string eccode, string grenswaardecode, string stringValue)
        {
            m_posNr = posNr;
            m_eccode = eccode;
            m_grenswaardeCode = grenswaardecode;
            m_stringValue = stringValue;
            m_dataType = "A";
        }

        public EtimKenmerk(string eccode, double value)
        {
            m_eccode = eccode;
            m_numValue = value;
            m_dataType = "N";
        }

        public EtimKenmerk(int posNr, string eccode, double value)
        {
            m_posNr = posNr;
            m_eccode = eccode;
            m_numValue = value;
            m_dataType = "N";
        }

        public EtimKenmerk(string eccode, bool value)
        {
            m_eccode = eccode;
            m_boolValue = value;
            m_dataType = "L";
        }

        public EtimKenmerk(int posNr, string eccode, bool value)
        {
            m_posNr = posNr;
            m_eccode = eccode;
            m_boolValue = value;
            m_dataType = "L";
        }

        public object GetValue()
        {
            switch (this.m_dataType)
            {
                // Type "A" yields GrenswaardeCode; StringValue is never returned here.
                case "A":
                    return m_grenswaardeCode;
                case "N":
                    return m_numValue;
                case "L":
                    return m_boolValue;
                case "R":
                    // Formatted with the current culture: low 2.5 and high 10 give "2.5 - 10"
                    // where the decimal separator is a point.
                    return String.Format("{0} - {1}", m_lowValue, m_highValue);
            }

            // An empty or unknown type falls through to an empty string.
            return string.Empty;
        }

        public override string ToString()
        {
            return this.GetValue().ToString();
        }

        #region Properties

        public int PosNr
        {
            get { return m_posNr; }
            set { m_posNr = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Eccode
        {
            get { return m_eccode; }
            set { m_eccode = value; }
        }

        public string GrenswaardeCode
        {
            get { return m_grenswaardeCode; }
            set
            {
                m_grenswaardeCode = value;
                
                // Setting a non-empty code forces type "A"; setting it back to empty leaves the
                // type unchanged.
                if (!String.IsNullOrEmpty(m_grenswaardeCode))
                {
                    m_dataType = "A";
                }
            }
        }

        public double NumValue
        {
            get { return m_numValue; }
            set
            {
                m_numValue = value;
                
                // The type switches to "N" only while no code is set: after GrenswaardeCode = "G",
                // setting NumValue = 5 keeps type "A" and GetValue still returns "G".
                if (String.IsNullOrEmpty(m_grenswaardeCode))
                {
                    m_dataType = "N";
                }
            }
        }

        public double LowValue
        {
            get { return m_lowValue; }
            set
            {
                m_lowValue = value;
                
                // With no code set, either bound switches the type to "R", so whichever of
                // NumValue, LowValue, HighValue or BoolValue was set last decides the type.
                if(String.IsNullOrEmpty(m_grenswaardeCode))
                {
                    m_dataType = "R";
                }
            }
        }

        public double HighValue
        {
            get { return m_highValue; }
            set
            {
                m_highValue = value;
                
                if (String.IsNullOrEmpty(m_grenswaardeCode))
                {
                    m_dataType = "R";
                }
            }
        }

        public bool BoolValue
        {
            get { return m_boolValue; }
            set
            {
                m_boolValue = value;
                
                if (String.IsNullOrEmpty(m_grenswaardeCode))
                {
                    m_dataType = "L";
                }

            }
        }

        public string StringValue
        {
            get { return m_stringValue; }
            set { m_stringValue = value; }
        }

        /// <summary>
        /// Assigns the type directly, bypassing the GrenswaardeCode rule; any value other than "A",
        /// "N", "L" or "R" makes GetValue return an empty string.
        /// </summary>
        public string DataType
        {
            get { return m_dataType; }
            set { m_dataType = value; }
        }
                
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public string DimensionCode
        {
            get;
            set;
        }
        public string UnitOfMeasureEpistle
        {
            get { return m_unitOfMeasureEpistle; }
            set { m_unitOfMeasureEpistle = value; }
        }

        public bool IsMF
        {
            get { return m_isModelFeature; }
            set { m_isModelFeature = value; }
        }

        /// <summary>
        /// Returns a CloneValues of this EtimKenmerk.
        /// </summary>
        public EtimKenmerk CloneValues()
        {
            // Every field is a string, number or bool, so this shallow copy shares nothing that
            // can be changed through the original.
            return (this.MemberwiseClone() as EtimKenmerk);
        }

        #endregion
    }
}
