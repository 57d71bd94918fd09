/*
 * Holds the construction data of a silencer for XML serialization: its size in one ShapeDimension,
 * its length, manufacturer and model, and the count, width and spacing of its sections. Diameter,
 * Width, Height and Shape are views onto that single dimension rather than separate values, so
 * setting any of them changes what Dimension returns.
 */
using System.Xml.Serialization;


namespace Obsatia.Technics.Catalog
{
    [XmlRootAttribute(Namespace = "Obsatia.Technics", IsNullable = false)]
    public class Silencer
    {
        // first introduced in order to be able to deal with rectangular silencers
        private ShapeDimension m_dimension;

        /// <summary>
        /// 
        /// </summary>
        [XmlElement]
        public ShapeDimension Dimension
        {
            get { return m_dimension; }
            set { m_dimension = value;}
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "double")]
        public double Diameter
        {
            get { return m_dimension.Diameter; }
            // Because m_dimension is a field, this assignment changes the stored struct in place;
            // going through the Dimension property instead would change only a returned copy.
            set { m_dimension.Diameter = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "double")]
        public double Width
        {
            get { return m_dimension.Width; }
            set { m_dimension.Width = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "double")]
        public double Height
        {
            get { return m_dimension.Height; }
            set { m_dimension.Height = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlElement]
        public Shape Shape
        {
            // Each read returns a new Shape built from the stored integer, and a set copies only
            // that integer, so later changes to the passed Shape object do not reach the silencer.
            get { return m_dimension.GetShape(); }
            set { m_dimension.SetShape(value); }
        }


        // Length (of the pipe, usually)
        private double m_length = 500;

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "double")]
        public double Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        // Manufacturer
        private Manufacturer m_manufacturer;
        
        [XmlElement]
        public Manufacturer Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        // Model
        private string m_model = "";

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "string")]
        public string Model
        {
            get { return m_model; }
            set { m_model = value; }
        }

        // Construction
        private int m_sectionCount = 2;	// StijlenAantal

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "int")]
        public int SectionCount
        {
            get { return m_sectionCount; }
            set { m_sectionCount = value; }
        }

        private double m_sectionWidth = 30;	// StijlenBreedte

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "double")]
        public double SectionWidth
        {
            get { return m_sectionWidth; }
            set { m_sectionWidth = value; }
        }

        private double m_gapWidth = 50;	// StijlenAfstand

        /// <summary>
        /// 
        /// </summary>
        [XmlAttribute(DataType = "double")]
        public double GapWidth
        {
            get { return m_gapWidth; }
            set { m_gapWidth = value; }
        }


        /// <summary>
        /// Leaves every field at its initializer: length 500, two sections of width 30 spaced 50
        /// apart, an empty model, no manufacturer, and a zero dimension whose shape value 0 is
        /// round.
        /// </summary>
        public Silencer()
        {
        }

    }
}
