/*
 * Holds a part family's id, code and description, with a copy method and a collection that finds
 * families by their code.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using Obsatia.Technics.Catalog.Definitions;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Catalog.UI;
using Obsatia.Technics.Catalog.UI.Design;
using Obsatia.Technics.Data.Assemblies;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Preferences
{
    [Serializable]
    [SmartAssembly.Attributes.DoNotPruneType]
    public class PartFamily
    {
        public PartFamily()
        {
        }

        int m_id;
        string m_code = "";
        string m_description = "";

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// A null code is shown as an empty string, so callers never get null back.
        /// </summary>
        public override string ToString()
        {
            return m_code == null ? "" : m_code;
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// MemberwiseClone copies the int and both string references, and strings cannot change in
        /// place, so the copy does not change when the original does.
        /// </summary>
        public PartFamily CloneValues()
        {
            return this.MemberwiseClone() as PartFamily;
        }
    }

    internal class PartFamilyCollection : System.Collections.ObjectModel.KeyedCollection<string, PartFamily>
    {
        /// <summary>
        /// The code is read when an item is added, so a second family with the same code makes Add
        /// throw, and changing Code later leaves the old key in place.
        /// </summary>
        protected override string GetKeyForItem(PartFamily item)
        {
            return item.Code;
        }
    }
}
