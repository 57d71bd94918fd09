/*
 * Describes a tank subclass, shaped for XML serialization, that adds a manufacturer, an article
 * number, cover and top sizes and a node implementation. It also overrides nine foot properties of
 * the base tank so that it reports no feet. Each added property is a plain get and set over a
 * private field. The foot overrides have only getters and return zero, FootType.None or null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using Obsatia.Technics.Exceptions;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// A tank variant with a cover and top section and no feet.
    /// </summary>
    [DoNotPruneType]
    [Serializable]
    public class HairCollector : Tank
    {
        private Manufacturer m_manufacturer;
        [XmlElement]
        public Manufacturer Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string m_articleNr = "";
        [XmlAttribute(DataType = "string")]
        public string ArticleNr
        {
            get { return m_articleNr; }
            set { m_articleNr = value; }
        }

        /// <summary>
        /// Cover and top diameters default to 1000, cover thickness and top height to 10, until a
        /// caller sets them.
        /// </summary>
        private double m_coverDiameter = 1000;
        [XmlAttribute(DataType = "double")]
        public double CoverDiameter
        {
            get { return m_coverDiameter; }
            set { m_coverDiameter = value; }
        }

        private double m_coverThickness = 10;
        [XmlAttribute(DataType = "double")]
        public double CoverThickness
        {
            get { return m_coverThickness; }
            set { m_coverThickness = value; }
        }

        private double m_topDiameter = 1000;
        [XmlAttribute(DataType = "double")]
        public double TopDiameter
        {
            get { return m_topDiameter; }
            set { m_topDiameter = value; }
        }

        private double m_topHeight = 10;
        [XmlAttribute(DataType = "double")]
        public double TopHeight
        {
            get { return m_topHeight; }
            set { m_topHeight = value; }
        }

        /// <summary>
        /// Serialized as a child element and null until assigned.
        /// </summary>
        private NodeImplementation m_nodeImplementation;
        [XmlElement]
        public NodeImplementation NodeImplementation 
        {
            get { return m_nodeImplementation; }
            set { m_nodeImplementation = value; }
        }

        // override of Tank Feet properties
        public override int FootCount
        {
            // Zero feet, so the foot sizes, positions and spacings below all return 0.0 to match.
            get { return 0; }
        }

        public override double FootHeight
        {
            get { return 0.0; }
        }

        public override FootType FootType
        {
            get { return FootType.None; }
        }

        /// <summary>
        /// Null, not an empty flange; callers must check for it.
        /// </summary>
        public override FlangeType FootFlange
        {
            get { return null; }
        }

        public override double FootDiameter
        {
            get { return 0.0; }
        }

        /// <summary>
        /// Null like FootFlange, so callers reading the pressure increment must check for it.
        /// </summary>
        public override PressureIncrement FootPressureIncrement
        {
            get { return null; }
        }

        public override double FootPositionRadius
        {
            get { return 0.0; }
        }

        public override double FootDistanceX
        {
            get { return 0.0; }
        }

        /// <summary>
        /// Both distances are zero along with the position radius, so no foot offset comes from
        /// this type.
        /// </summary>
        public override double FootDistanceY
        {
            get { return 0.0; }
        }

    }
}
