/*
 * Describes one catalog entry for a two-45°-elbow pipe: the largest diameter it serves, its length
 * and a node implementation code that groups entries for lookup by the collection's Find.
 */
namespace Obsatia.Technics.Catalog.Sewer
{
    public class Two45DegreeElbowsPipe
    {
        private double m_maxDiameter;

        public Two45DegreeElbowsPipe()
        {
        }
        public double MaxDiameter
        {
            get { return m_maxDiameter; }
            set { m_maxDiameter = value; }
        }

        /// <summary>
        /// Length defaults to 250 until set. MaxDiameter defaults to 0 and the code to an empty
        /// string.
        /// </summary>
        private double m_pipeLength = 250;

        public double Length
        {
            get { return m_pipeLength; }
            set { m_pipeLength = value; }
        }

        string m_nodeImplementationCode = "";

        public string NodeImplementationCode
        {
            get { return m_nodeImplementationCode; }
            set { m_nodeImplementationCode = value; }
        }

    }
}
