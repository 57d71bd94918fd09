/*
 * Holds one bending dimension (diameter, angle, minimal length, radius, and node implementation
 * and machine codes) and an ordered collection of them without keys. Diameter starts at 10 and can
 * be overridden; the other values start at zero and the two codes at null.
 */
namespace Obsatia.Technics.Catalog
{
    public class BendingDimension 
    {
        private double m_diameter = 10;
        private double m_angle;
        /// <summary>
        /// MinimalLength is an int while the other measures are doubles, so it holds only whole
        /// numbers.
        /// </summary>
        private int m_minimalLength;
        private double m_radius = 0;
        private string m_nodeImplementationCode;
        private string m_machineCode;


        public virtual double Diameter
        {
            get
            {
                return m_diameter;
            }

            set
            {
                m_diameter = value;
            }
        }

        public double Angle
        {
            get
            {
                return m_angle;
            }

            set
            {
                m_angle = value;
            }
        }

        public int MinimalLength
        {
            get
            {
                return m_minimalLength;
            }

            set
            {
                m_minimalLength = value;
            }
        }

        public double Radius
        {
            get
            {
                return m_radius;
            }

            set
            {
                m_radius = value;
            }
        }

        public string NodeImplementationCode
        {
            get
            {
                return m_nodeImplementationCode;
            }

            set
            {
                m_nodeImplementationCode = value;
            }
        }

        public string MachineCode
        {
            get
            {
                return m_machineCode;
            }

            set
            {
                m_machineCode = value;
            }
        }
    }

    /// <summary>
    /// Plain Collection: duplicates and null entries are allowed, items keep insertion order and
    /// there is no lookup by code.
    /// </summary>
    public class BendingDimensionCollection : System.Collections.ObjectModel.Collection<BendingDimension>
    {
        public BendingDimensionCollection() { }

        public BendingDimensionCollection(BendingDimension[] array)
        {
            // A null array leaves the collection empty.
            if (array == null)
                return;
            foreach (BendingDimension item in array)
            {
                Add(item);
            }
        }
    }

}
