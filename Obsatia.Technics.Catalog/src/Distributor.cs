/*
 * Describes a distributor as a set of plain settable properties: body diameter and material,
 * length and elevation, how each end is closed, the feet that support it, and its list of
 * connectors. No property checks its value or links it to another one; for example HasSupport and
 * FootCount are stored independently. The defaults are length 2000, elevation 300, end caps on
 * both sides, support on, two feet of type Flange with foot diameter 100, and foot distance 1000.
 * The flanges and DistributorConnectors start as null until they are assigned, while Diameter
 * starts as a new Diameter.
 */
using System;
using System.ComponentModel;

using SmartAssembly.Attributes;

using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    public class Distributor
    {

        #region Attributes

        private string m_description;
        private Material m_material;
        private Diameter m_diameter = new Diameter();
        private double m_length = 2000;
        private double m_elevation = 300;

        private PressureIncrement m_pressureIncrement;

        /// <summary>
        /// Each read of a static DistributorEndType member creates a new instance, so these two
        /// fields hold separate objects even though both hold EndCap.
        /// </summary>
        private DistributorEndType m_endLeft = DistributorEndType.EndCap;
        private FlangeType m_flangeLeft;
        private DistributorEndType m_endRight = DistributorEndType.EndCap;
        private FlangeType m_flangeRight;

        private bool m_hasSupport = true;
        private int m_footCount = 2; // aantal poten, 0: geen voeten

        /// <summary>
        /// This default is a separate instance from any FootType.Flange read later, so compare by
        /// Value rather than by reference.
        /// </summary>
        private FootType m_footType = FootType.Flange; // geen poten, voetplaat, vloerplaat
        private FlangeType m_footFlange;
        private double m_footDiameter = 100;
        private PressureIncrement m_footPressureIncrement;
        private double m_footDistance = 1000;

        private DistributorConnectorCollection m_distributorConnectorCollection;

        #endregion

        #region Properties

        /// <summary>
        /// Optionale beschrijving
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Materiaal reference
        /// </summary>
        public Material Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        /// <summary>
        /// Diameter reference
        /// </summary>
        public Diameter Diameter
        {
            get { return m_diameter; }
            set { m_diameter = value; }
        }
        /// <summary>
        /// Diameter in mm
        /// </summary>
        public double DiameterValue
        {
            // Passes straight through to the Value of the Diameter field.
            get { return m_diameter.Value; }
            set { m_diameter.Value = value; }
        }

        public double Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        /// <summary>
        /// Tikhoogte. (verticale afstand tussen het hart van verdeler en de drager)
        /// </summary>
        public double Elevation
        {
            get { return m_elevation; }
            set { m_elevation = value; }
        }

        public PressureIncrement PressureIncrement
        {
            get { return m_pressureIncrement; }
            set { m_pressureIncrement = value; }
        }

        /// <summary>
        /// The getter returns the stored instance, so changing that instance's Value changes this
        /// distributor's left end. To change it, assign a fresh instance from a static
        /// DistributorEndType member.
        /// </summary>
        public DistributorEndType EndTypeLeft
        {
            get { return m_endLeft; }
            set { m_endLeft = value; }
        }

        public FlangeType FlangeLeft
        {
            get { return m_flangeLeft; }
            set { m_flangeLeft = value; }
        }

        public FlangeType FlangeRight
        {
            get { return m_flangeRight; }
            set { m_flangeRight = value; }
        }

        public DistributorEndType EndTypeRight
        {
            get { return m_endRight; }
            set { m_endRight = value; }
        }

        public bool HasSupport
        {
            get { return m_hasSupport; }
            set { m_hasSupport = value; }
        }

        public int FootCount
        {
            get { return m_footCount; }
            set { m_footCount = value; }
        }

        /// <summary>
        /// Like the end types, this returns the stored instance, so setting Value on it changes
        /// this distributor's foot type in place.
        /// </summary>
        public FootType FootType
        {
            get { return m_footType; }
            set { m_footType = value; }
        }

        /// <summary>
        /// Aanzetstuk onder de poot
        /// </summary>
        public FlangeType FootFlange
        {
            // Null until it is assigned.
            get { return m_footFlange; }
            set { m_footFlange = value; }
        }

        public double FootDiameter
        {
            get { return m_footDiameter; }
            set { m_footDiameter = value; }
        }

        public PressureIncrement FootPressureIncrement
        {
            get { return m_footPressureIncrement; }
            set { m_footPressureIncrement = value; }
        }

        public double FootDistance
        {
            get { return m_footDistance; }
            set { m_footDistance = value; }
        }

        public DistributorConnectorCollection DistributorConnectors
        {
            // Null until a collection is assigned, so callers must set one before adding
            // connectors through this property.
            get { return m_distributorConnectorCollection; }
            set { m_distributorConnectorCollection = value; }
        }

        #endregion
    }
}
