/*
 * Holds a set of layer names, one for each kind of drawn element of a part, as plain settable
 * strings that each start as "0". CloneValue gives an independent copy, so a caller can change one
 * set of names without changing another.
 */
using System;
using System.Data.SqlClient;
using Microsoft.Win32;
using SmartAssembly.Attributes;
using Galritra.Properties;
using Obsatia.Technics.DataBase.Properties;

namespace Obsatia.Technics.Catalog
{
    [DoNotPruneType]
    public class PartLayer
    {
        /// <summary>
        /// Every layer field starts as "0", so a PartLayer that no caller configures returns "0"
        /// rather than null from each property.
        /// </summary>
        private String m_layer = "0";
        public String Layer
        {
            get { return m_layer; }
            // The setters store the value as given, including null, so after such an assignment a
            // getter returns null instead of the "0" default.
            set { m_layer = value; }
        }

        private String m_appendageLayer = "0";
        public String AppendageLayer
        {
            get { return m_appendageLayer; }
            set { m_appendageLayer = value; }
        }

        /// <summary>
        /// The 1L variants are separate fields with their own default; setting Layer does not
        /// change Layer1L, and the reverse also holds.
        /// </summary>
        private String m_layer1L = "0";
        public String Layer1L
        {
            get { return m_layer1L; }
            set { m_layer1L = value; }
        }

        private String m_appendageLayer1L = "0";
        public String AppendageLayer1L
        {
            get { return m_appendageLayer1L; }
            set { m_appendageLayer1L = value; }
        }

        private String m_centerLayer = "0";
        public String CenterLayer
        {
            get { return m_centerLayer; }
            set { m_centerLayer = value; }
        }
        private String m_hiddenLayer = "0";
        public String HiddenLayer
        {
            get { return m_hiddenLayer; }
            set { m_hiddenLayer = value; }
        }
        private String m_supportLayer = "0";
        public String SupportLayer
        {
            get { return m_supportLayer; }
            set { m_supportLayer = value; }
        }
        private String m_support2Layer = "0";
        public String Support2Layer
        {
            get { return m_support2Layer; }
            set { m_support2Layer = value; }
        }
        private String m_attributeLayer = "0";
        public String AttributeLayer
        {
            get { return m_attributeLayer; }
            set { m_attributeLayer = value; }
        }
        private String m_symbolicLayer = "0";
        public String SymbolicLayer
        {
            get { return m_symbolicLayer; }
            set { m_symbolicLayer = value; }
        }
        private String m_symbolicLayer1L = "0";
        public String SymbolicLayer1L
        {
            get { return m_symbolicLayer1L; }
            set { m_symbolicLayer1L = value; }
        }
        private String m_maskLayer = "0";
        public String MaskLayer
        {
            get { return m_maskLayer; }
            set { m_maskLayer = value; }
        }

        public PartLayer CloneValue()
        {
            // MemberwiseClone copies every field into a new object; because all fields are
            // immutable strings, setting a property on the copy leaves the source unchanged.
            return this.MemberwiseClone() as PartLayer;
        }
    } 
}
