/*
 * Enumeration-like class for how a distributor end is closed: None, Flange, EndCap or Grooved,
 * stored as an int Value. Each static member creates a new instance and Equals is not overridden,
 * so compare values through Value, not with ==. Value is settable so a WinForms combo box can bind
 * to it, and ToString gives the localized text.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    public class DistributorEndType
    {
        #region Types: Verbuild types
        
        public static DistributorEndType None
        {
            get { return new DistributorEndType() { m_value = 0 }; }
        }

        public static DistributorEndType Flange 
        {
            get { return new DistributorEndType() { m_value = 1 }; }
        }

        public static DistributorEndType EndCap
        {
            get { return new DistributorEndType() { m_value = 2 }; }
        }

        public static DistributorEndType Grooved 
        {
            get { return new DistributorEndType() { m_value = 3 }; }
        }

        #endregion

        #region Attributes

        private int m_value;

        #endregion

        #region Controller attributes & Properties, HACK

        //Om key van een WinForms Combobox te kunnen gebruiken
        public int Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        #endregion

        public override string ToString()
        {
            return Description;
        }

        #region Properties

        public string Description
        {
            get
            {
                // Values 0 to 3 map to their resource texts. Any other value falls back to the
                // None text, so a Value of 7 displays as None.
                switch(m_value)
                {
                    case 0:
                        return CatalogResources.None;
                    case 1:
                        return CatalogResources.Flange;
                    case 2:
                        return CatalogResources.EndCap;
                    case 3:
                        return CatalogResources.Grooved;
                    default:
                        return CatalogResources.None;
                }
            }
            // Assignments are ignored, and the text always follows Value.
            set { }
        }

        #endregion

    }
}
