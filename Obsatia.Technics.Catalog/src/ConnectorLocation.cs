/*
 * Holds a connector's position, direction and width direction as arrays, copying on every read and
 * write so callers never share the stored arrays.
 */
namespace Obsatia.Technics.Catalog
{
    public class ConnectorLocation
    {
        private double[] m_position;
        private double[] m_direction;
        private double[] m_widthDirection;

        /// <summary>
        /// A null value is stored and returned as null. Any other array is cloned, so editing the
        /// array passed in or handed back leaves the stored one unchanged. Direction and
        /// WidthDirection follow the same rule.
        /// </summary>
        public double[] Position
        {
            get
            {
                if (m_position == null) { return null; }
                return (double[])m_position.Clone();
            }
            set
            {
                if (value == null) { m_position = null; }
                else { m_position = (double[])value.Clone(); }
            }
        }

        public double[] Direction
        {
            get
            {
                if (m_direction == null) { return null; }
                return (double[])m_direction.Clone();
            }
            set
            {
                if (value == null) { m_direction = null; }
                else { m_direction = (double[])value.Clone(); }
            }
        }

        public double[] WidthDirection
        {
            get
            {
                if (m_widthDirection == null) { return null; }
                return (double[])m_widthDirection.Clone();
            }
            set
            {
                if (value == null) { m_widthDirection = null; }
                else { m_widthDirection = (double[])value.Clone(); }
            }
        }
    }
}
