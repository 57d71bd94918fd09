/*
 * Describes one connection point on a distributor. It holds the connector's number, how far its
 * pipe sticks out, its diameter, its spacing to the next connection, how it is joined, and its
 * placement as position and direction vectors. DistributorConnectorCollection stores each
 * connector under its Number. CloneValues gives a shallow copy.
 */
using System;

using SmartAssembly.Attributes;

using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    public class DistributorConnector
    {
        #region Attributes

        /// <summary>
        /// Used as the key by DistributorConnectorCollection. If it changes while the connector is
        /// in that collection, the collection's lookup stays under the old number.
        /// </summary>
        private int m_number;
        private double m_extendingLength = 150; // 150mm uitstekend vanuit het brutomaat
        private Diameter m_diameter;
        private double m_hohDistance; // hartoffhart afstand tot de volgende aansluiting
        private ConnectionMethod m_connectionToBase;
        private ConnectionMethod m_connectionMethod;
        /// <summary>
        /// Each vector starts as three zeros. The setters accept any array, so the length of three
        /// is not enforced.
        /// </summary>
        private double[] m_position = new double[3];
        private double[] m_direction = new double[3];
        private double[] m_widthDirection = new double[3];

        private NlSfb m_nlSFB;
            
        #endregion

        #region Properties

        public int Number
        {
            get { return m_number; }
            set { m_number = value; }
        }

        /// <summary>
        /// Uitstekend vanuit het brutomaat. 
        /// </summary>
        public double ExtendingLength
        {
            get { return m_extendingLength; }
            set { m_extendingLength = value; }
        }

        public Diameter Diameter
        {
            get { return m_diameter; }
            set { m_diameter = value; }
        }

        /// <summary>
        /// Hart op hart afstand tot de volgende aansluiting
        /// </summary>
        public double HOHDistance
        {
            get { return m_hohDistance; }
            set { m_hohDistance = value; }
        }

        /// <summary>
        /// Verdeler verbindingsmethode
        /// </summary>
        public ConnectionMethod ConnectionToBase
        {
            get { return m_connectionToBase; }
            set { m_connectionToBase = value; }
        }
        /// <summary>
        /// Verbindingsmethode tov de kop van het buis uitstekend vanuit het verdeler brutomaat
        /// </summary>
        public ConnectionMethod ConnectionMethod
        {
            get { return m_connectionMethod; }
            set { m_connectionMethod = value; }
        }

        /// <summary>
        /// Render punt in wereld coordinaten
        /// </summary>
        public double[] Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public double[] Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        public double[] WidthDirection
        {
            get { return m_widthDirection; }
            set { m_widthDirection = value; }
        }

        public NlSfb NlSFB
        {
            get { return m_nlSFB; }
            set { m_nlSFB = value; }
        }

        #endregion

        /// <summary>
        /// MemberwiseClone copies fields one by one, so the clone shares the three vector arrays
        /// with the original. Writing Position[0] on one changes the other, while replacing a whole
        /// array through its setter does not. Other reference-typed fields are shared in the same
        /// way.
        /// </summary>
        public virtual DistributorConnector CloneValues()
        {
            return this.MemberwiseClone() as DistributorConnector;
        }
    }
}
