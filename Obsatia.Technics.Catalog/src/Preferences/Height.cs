/*
 * Height holds a single size value and a parent MaterialSizes, and it can copy itself together
 * with that parent. HeightCollection indexes heights by their exact Value. It deep-copies its
 * items, lists the values as strings and finds the height closest to a requested value.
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
	public class Height
	{
		#region instancevariables
		private double m_value;
		private MaterialSizes m_parent;
		#endregion

		#region Constructors

		public Height(){}
		#endregion

		#region properties

		public double Value
		{
			get{ return m_value; }
			set{ m_value = value; }
		}
		public MaterialSizes Parent
		{
			get{ return m_parent; }
			set{ m_parent = value; }
		}
		#endregion

		/// <summary>
		/// The copy gets its own Parent when one is set. The Value is copied directly.
		/// </summary>
		public Height CloneValues()
		{
			Height newInstance = this.MemberwiseClone() as Height;
			if (m_parent != null)
			{
				newInstance.Parent = m_parent.CloneValues();
			}
			return newInstance;
		}
	}
public class HeightCollection :System.Collections.ObjectModel.KeyedCollection<double, Height>  
	{
        /// <summary>
        /// Keys are doubles compared exactly, so adding a second height with the same Value throws
        /// ArgumentException.
        /// </summary>
        protected override double GetKeyForItem(Height item)
			{
				return item.Value;                //return the key for the item
			}
	
	public HeightCollection CloneValues()
	{
		HeightCollection newCollection = new HeightCollection();
		foreach(Height diam in this)
		{
			newCollection.Add(diam.CloneValues());
		}
		return newCollection;		
	}
		public string[] ToStringArray()
		{
			ArrayList list = new ArrayList();
			foreach(Height diam in this)
			{
				list.Add(diam.Value.ToString());
			}
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>
		/// Returns the height with the smallest absolute difference and throws when the collection
		/// is empty. On a tie the earlier entry stays. For example, with 2400 and 2600 and a target
		/// of 2500, both differ by 100, so 2400 is returned.
		/// </summary>
		public Height GetNearest(double value)
		{
			System.Collections.IList myItems = this;
			Height item = myItems[0] as Height;
			double deviation = Math.Abs(item.Value - value);
			for(int i=1; i<myItems.Count; i++)
			{
				if (item.Value == value) return item;
				Height newItem = myItems[i] as Height;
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
