/*
 * Adds a manufacturer, an article number and a node implementation to Tank for XML serialization.
 * The manufacturer and node implementation are written as elements and the article number as an
 * attribute. The foot properties are overridden with constants that ignore every other property.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using Obsatia.Technics.Geometry;
using Obsatia.Technics;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Data;
using Obsatia.Technics.Exceptions;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Foot values are fixed: no feet, zero sizes, and null flange and pressure.
	/// </summary>
	[Serializable]
	[DoNotPruneType]
	public class ShellHeatExchanger : Tank
	{
		/// <summary>
		/// Starts empty rather than null, so a new instance already has an article number value for
		/// the attribute.
		/// </summary>
		private string m_articleNr = "";
		private Manufacturer m_manufacturer;
		NodeImplementation m_nodeImplementation;
		
		[XmlElement]
		public Manufacturer Manufacturer
		{
			get { return m_manufacturer; }
			set { m_manufacturer = value; }
		}

		/// <summary>
		/// DataType "string" maps the attribute to the XML Schema string type.
		/// </summary>
		[XmlAttribute(DataType="string")]
		public string ArticleNr
		{
			get { return m_articleNr; }
			set { m_articleNr = value; }
		}

		[XmlElement]
		public NodeImplementation NodeImplementation
		{
			get { return m_nodeImplementation; }
			set { m_nodeImplementation = value; }
		}
				
		#region Feet

		public override int FootCount
		{
			get { return 0; }
		}

		public override double FootHeight
		{
			get { return 0; }
		}

		public override FootType FootType
		{
			get { return FootType.None; }
		}

		public override FlangeType FootFlange
		{
			get { return null; }
		}

        public override double FootDiameter
        {
            get { return 0; }
        }

		public override PressureIncrement FootPressureIncrement
		{
			get { return null; }
		}

		public override double FootPositionRadius
		{
			get { return 0; }
		}

		public override double FootDistanceX
		{
			get { return 0; }
		}

		public override double FootDistanceY
		{
			get { return 0; }
		}


		#endregion
	}
}
