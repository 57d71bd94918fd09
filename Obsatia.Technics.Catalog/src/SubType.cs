/*
 * Describes a subtype of a part type by code, description, table name and parent PartType, with an
 * optional interpretation, drawing symbol and parts list. SubTypeCollection keys subtypes by Code,
 * so lookups and duplicate checks go by code. The parts list is created empty on first read.
 * CloneValues gives a copy its own parent and parts list, while other references stay shared. The
 * static presets build a new instance on every read, without a catalog lookup.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections;
using System.Collections.Generic;

using Obsatia.Technics.Setting;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// SubType
    /// </summary>
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class SubType // Sluiting
    {
        #region "Private variable declarations"
        private int id;
        /// <summary>
        /// Code, description and table start as empty strings, so a new subtype never reports null
        /// for them until null is assigned.
        /// </summary>
        private string m_code = "";
        private string m_description = "";
        private string m_table = "";
        /// <summary>
        /// Starts as an empty PartType, so Parent is non-null on a new instance;
        /// NodeImplementation.GetSubTypes reads Parent.Code without a null check.
        /// </summary>
        private PartType m_parent = new PartType();
        private Interpretation m_interpretation;
        private int m_typeT;
        private AutocadSymbol m_autocadSymbol;
        private bool m_appendageCoupling;
        /// <summary>
        /// Null until Partcollection is first read or assigned; CloneValues checks this field, not
        /// the property, so cloning does not force its creation.
        /// </summary>
        private PartCollection m_partcollection;
        #endregion

        #region "Internal code"

        /// <summary>
        /// 
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets/sets the internal code of a SubType instance.
        /// </summary>
        public virtual string Code
        {
            get
            {
                return m_code;
            }
            set
            {
                m_code = value;
            }
        }

        public override string ToString()
        {
            if (m_code == null)
                return "";
            else
                return m_code;
        }
        #endregion

        #region "Some basic types"

        /// <summary>
        /// Gets/sets the human readable description for a SubType instance.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        #endregion

        #region "Middle part"

        /// <summary>
        /// 
        /// </summary>
        public virtual string Table
        {
            get
            {
                return m_table;
            }
            set
            {
                m_table = value;
            }
        }

        /// <summary>
        /// Gets/sets the Interpretation for a SubType instance.
        /// </summary>
        public Interpretation Interpretation
        {
            get
            {
                return m_interpretation;
            }
            set
            {
                m_interpretation = value;
            }
        }

        /// <summary>
        /// Gets/sets the parent for a SubType instance.
        /// </summary>
        public virtual PartType Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        /// <summary>
        /// Gets/sets the T type.
        /// </summary>
        public virtual int TypeT
        {
            get
            {
                return m_typeT;
            }
            set
            {
                m_typeT = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public AutocadSymbol AutocadSymbol
        {
            get { return m_autocadSymbol; }
            set { m_autocadSymbol = value; }
        }

        /// <summary>
        ///  
        /// </summary>
        public bool AppendageCoupling
        {
            get { return m_appendageCoupling; }
            set { m_appendageCoupling = value; }
        }

        virtual public PartCollection Partcollection
        {
            get
            {
                // Creates the empty collection on first read and keeps it, so later reads return
                // the same object and changes to it persist; assigning null makes the next read
                // create a new one.
                if ( m_partcollection == null)
                {
                    m_partcollection = new PartCollection();
                }

                return m_partcollection;
            }
            set
            {
                m_partcollection = value;
            }
        }

        #endregion

        #region "Some basic types"

        /// <summary>
        /// Each preset returns a new instance with a fixed code and description, so callers may
        /// change it freely; Parent is a new empty PartType and Partcollection stays unset.
        /// </summary>
        public static SubType Bend
        {
            get { return new SubType { Code = "STDB", Description = "Standaard bocht" }; }
        }

        public static SubType SPL1
        {
            get { return new SubType { Code = "SPL1", Description = "2-Zijdig" }; }
        }

        public static SubType SPL2
        {
            get { return new SubType { Code = "SPL2", Description = "Afschil" }; }
        }

        public static SubType SPL3
        {
            get { return new SubType { Code = "SPL3", Description = "Hoogte links" }; }
        }

        public static SubType SPL4
        {
            get { return new SubType { Code = "SPL4", Description = "Hoogte rechts" }; }
        }

        public static SubType Gasket
        {
            get { return new SubType { Code = "PAK", Description = "Pakkingen" }; }
        }

        public static SubType WeldSpace
        {
            get { return new SubType { Code = "VLO", Description = "Voorlasopening" }; }
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual SubType CloneValues()
        {
            // MemberwiseClone copies fields shallowly: the interpretation and AutoCAD symbol
            // remain shared with the original, and only the parent and parts list are replaced
            // below with their own copies.
            SubType st = this.MemberwiseClone() as SubType;

            if (m_parent != null)
                st.Parent = this.m_parent.CloneValues();

            // A parts list that was never read stays null in the copy, and the copy's property
            // creates a fresh empty one when it is read.
            if (m_partcollection != null)
                st.Partcollection = this.m_partcollection.CloneValues();

            return st;
        }
    }

    [Serializable]
    public class SubTypeCollection : KeyedCollection<string, SubType>
    {
        public SubTypeCollection() : base() { }
        /// <summary>
        /// A null array gives an empty collection; two subtypes with the same code in the array
        /// make Add throw ArgumentException.
        /// </summary>
        public SubTypeCollection(SubType[] array)
        {
            if (array == null)
                return;

            foreach (SubType st in array)
                this.Add(st);
        }

        protected override string GetKeyForItem(SubType item)
        {
            return item.Code;
        }

        public IList ToList()
        {
            // Returns null, not an empty list, when there are no items, so callers must check for
            // null; otherwise it returns a new List holding the same SubType objects in collection
            // order.
            if (this == null || this.Count == 0)
                return null;

            IList rv = new List<SubType>();

            foreach (SubType item in this)
                rv.Add(item);

            return rv;
        }

    }

}
