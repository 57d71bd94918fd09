/*
 * Diameter holds a nominal size together with its outer and inner sizes, a pipe material, a parent
 * MaterialSizes and two allowances for weld space and heat-seal shortening. DiameterCollection
 * indexes diameters by their nominal Value. It deep-copies its items, lists the values as strings
 * and finds the entry closest to a requested size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database.SchemaInfo;
using SmartAssembly.Attributes;

using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Preferences
{
	[DoNotPruneType]
	[DoNotObfuscateType]
	[Serializable()]
	public class Diameter
	{
		#region instancevariables
		private double m_value;
		private double  m_valueOuter;
		private double  m_valueInner;
		private Material m_pipeMaterial;
		private MaterialSizes m_parent;
		private double m_weldSpaceThickness = 0;
		private double m_heatSealShortening = 0;
		#endregion

		#region Constructors

		public Diameter(){}
		#endregion

		#region properties

		public double Value
		{
			get{ return m_value; }
			set{ m_value = value; }
		}
		public double ValueOuter
		{
			get{ return m_valueOuter; }
			set{
				m_valueOuter = value; 
				// An outer size of 0 falls back to the nominal value: with Value = 110, setting
				// ValueOuter = 0 stores 110. Set Value first, because the fallback reads it only
				// at this moment and is not updated when Value changes later. ValueInner follows
				// the same rule.
				if(m_valueOuter == 0)
				{
					m_valueOuter = m_value;
				}
			}
		}
		public double ValueInner
		{
			get{ return m_valueInner; 
				}
            
			set{
				
				m_valueInner = value; 
				if(m_valueInner == 0)
				{
					m_valueInner = m_value;
				}
				
				}
		}
		public Material PipeMaterial
		{
			get{ return m_pipeMaterial; }
			set{ m_pipeMaterial = value; }
		}
		public MaterialSizes Parent
		{
			get{ return m_parent; }
			set{ m_parent = value; }
		}
		public double WeldSpaceThickness
		{
			get{ return m_weldSpaceThickness; }
			set{ m_weldSpaceThickness = value; }
		}
		public double HeatSealShortening
		{
			get{ return m_heatSealShortening; }
			set{ m_heatSealShortening = value; }
		}
		#endregion

		public Diameter CloneValues()
		{
			// The shallow copy shares PipeMaterial with the source. Only Parent is replaced by its
			// own copy.
			Diameter newInstance = this.MemberwiseClone() as Diameter;
			if (m_parent != null)
			{
				newInstance.Parent = m_parent.CloneValues();
			}
			return newInstance;
		}
	}
public class DiameterCollection : System.Collections.ObjectModel.KeyedCollection<double, Diameter>
	{
        protected override double GetKeyForItem(Diameter item)
			{
				// Keys are doubles compared exactly, so 110 and 110.0001 are different keys.
				return item.Value;                //return the key for the item
			}
	

	public DiameterCollection CloneValues()
	{
		DiameterCollection newCollection = new DiameterCollection();
		foreach(Diameter diam in this)
		{
			newCollection.Add(diam.CloneValues());
		}
		return newCollection;		
	}
		public string[] ToStringArray()
		{
			ArrayList list = new ArrayList();
			foreach(Diameter diam in this)
			{
				list.Add(diam.Value.ToString());
			}
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>
		/// Scans every entry and keeps the one with the smallest absolute difference. An empty
		/// collection throws on myItems[0]. Ties keep the earlier entry because the comparison is
		/// strict. For example, with values 50, 63 and 75 and a target of 70, the deviation goes
		/// 20, then 7, then 5, so 75 is returned. An exact match stops the scan on the next pass,
		/// or is returned at the end.
		/// </summary>
		public Diameter GetNearest(double value)
		{
			System.Collections.IList myItems = this;
			Diameter item = myItems[0] as Diameter;
			double deviation = Math.Abs(item.Value - value);
			for(int i=1; i<myItems.Count; i++)
			{
				if (item.Value == value) return item;
				Diameter newItem = myItems[i] as Diameter;
				if(Math.Abs(newItem.Value - value) < deviation)
				{
					item=newItem;
					deviation = Math.Abs(item.Value - value);
				}
				
			}
			return item;
		}
	}
}
