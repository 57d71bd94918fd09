/*
 * Plain data record for a connector display entry: an internal id plus code, description and
 * display module strings, all of which start empty. ToString gives the code, or an empty string
 * when the code was set to null. CloneValues makes a field-by-field copy; since every field is a
 * string or an int, the copy can be changed without affecting the source.
 */
using System;
using System.ComponentModel;
using Obsatia.Technics.Catalog.Xml;
using Obsatia.Utils.Extensions;
using System.Xml.Serialization;
using Obsatia.Technics.Catalog.Parameters;

namespace Obsatia.Technics.Catalog
{
    [Serializable()]
    [SmartAssembly.Attributes.DoNotPruneType()]
    public class ConnectorDisplay 
    {
        #region Private members

            private int id;
            private string m_code = "";
            private string m_description = "";
            private string m_displayModule = "";

        #endregion


        #region Serialized public properties
            /// <summary>
            /// XmlSerializer writes only public members, so this internal id is not part of the XML
            /// form.
            /// </summary>
            internal virtual int Id
            {
                get { return this.id; }
                set { this.id = value; }
            }

            /// <summary>
            /// Unique code that corresponds to a catalog item in the central database.
            /// </summary>
            public virtual string Code
            {
                get { return this.m_code; }
                set { this.m_code = value; }
            }

            public override string ToString()
            {
                if (this.m_code == null)
                    return "";

                return this.m_code;
            }

            /// <summary>
            /// Not Unique, description.
            /// </summary>
            public virtual string Description
            {
                get { return this.m_description; }
                set { this.m_description = value; }
            }

            /// <summary>
            /// Not Unique, display module.
            /// </summary>
            public virtual string DisplayModule
            {
                get { return this.m_displayModule; }
                set { this.m_displayModule = value; }
            }

        #endregion


        #region Clone
            public virtual ConnectorDisplay CloneValues()
            {
                return this.MemberwiseClone() as ConnectorDisplay;
            }
        #endregion
    }
}
