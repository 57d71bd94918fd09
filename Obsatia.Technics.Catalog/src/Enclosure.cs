/*
 * Holds the box dimensions and door count of an enclosure. It is laid out for XmlSerializer as an
 * Enclosure root element in the namespace named by its XmlRoot attribute, with each value written
 * as an attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization.Advanced;

namespace Obsatia.Technics.Catalog
{
    [XmlRoot("Enclosure", Namespace = "Obsatia.Technics", IsNullable = false)]
    public class Enclosure
    {

        #region Attributes

        /// <summary>
        /// The defaults are width 1000, height 2000, depth 500 and one door. A deserialized element
        /// that lacks one of the attributes keeps that default.
        /// </summary>
        private double m_width = 1000;
        private double m_height = 2000;
        private double m_depth = 500;
        private int m_numDoors = 1;

        #endregion

        #region Serializable Properties

        [XmlAttribute(DataType = "double")]
        public double Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        [XmlAttribute(DataType = "double")]
        public double Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        [XmlAttribute(DataType = "double")]
        public double Depth
        {
            get { return m_depth; }
            set { m_depth = value; }
        }

        [XmlAttribute(DataType = "int")]
        public int NumDoors
        {
            get { return m_numDoors; }
            set { m_numDoors = value; }
        }
        #endregion
    }
}
