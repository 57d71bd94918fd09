/*
 * Enumeration-like class for a distributor foot: None, Flange or Slab, stored as an int Value that
 * a WinForms combo box can bind to. Each static member returns a new instance and Equals is not
 * overridden, so compare Value rather than references. ToString returns the localized description.
 */
using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    public class FootType
    {
        #region Types: Verbuild types
        
        public static FootType None
        {
            get { return new FootType() { m_value = 0 }; }
        }

        public static FootType Flange 
        {
            get { return new FootType() { m_value = 1 }; }
        }

        public static FootType Slab
        {
            get { return new FootType() { m_value = 2 }; }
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
                // Values 0 to 2 map to their resource texts. Any other value, such as 5, displays
                // as the None text.
                switch(m_value)
                {
                    case 0:
                        return CatalogResources.None;
                    case 1:
                        return CatalogResources.Flange;
                    case 2:
                        return CatalogResources.Slab;
                    default:
                        return CatalogResources.None;
                }
            }
            // Assignments are ignored, and the text always comes from Value.
            set { }
        }

        #endregion

    }
}
