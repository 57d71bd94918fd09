using System;
using System.Collections;
using System.Collections.ObjectModel;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Preferences
{
	///<summary>
	///@DoNotObfuscateType and @DoNotPruneType properties are for smartassembly obfuscation purpose! This declarations assure that the class is accessible from export dll for Integration control and BusinessProcessControl customization.
	///</summary>
	[DoNotPruneType, DoNotObfuscateType]
	public class Width
	{
		private double m_value;
		private MaterialSizes m_parent;

		/// <remarks>
		/// Breedte in mm
		/// </remarks>
		public double Value
		{
			get{return m_value;}
			set{m_value=value;}
		}
		/// <summary></summary>
		public MaterialSizes Parent
		{
			get{ return m_parent;}
			set{ m_parent = value;}
		}




		/// <summary></summary>
		public Width CloneValues()
		{
			// The shallow copy shares no parent: the parent is cloned too, so editing the copy
			// leaves the source intact.
			Width clone = MemberwiseClone() as Width;

			if (m_parent != null)
            {
            	clone.Parent = m_parent.CloneValues();
            }

			return clone;
		}
	}

	///<summary></summary>
	public class WidthCollection : KeyedCollection<double, Width>
	{
		///<summary></summary>
		protected override double GetKeyForItem(Width item)
		{
			// The width value is the key, so two widths of equal value cannot coexist in one
			// collection.
			return item.Value;
		}

		/// <summary></summary>
		public WidthCollection CloneValues()
		{
			WidthCollection clone = new WidthCollection();
			foreach (Width width in this)
			{
				clone.Add(width.CloneValues());
			}
			return clone;
		}

		/// <summary></summary>
		public string[] ToStringArray()
		{
			ArrayList ar = new ArrayList();

			foreach (Width width in this)
			{
				ar.Add(width.Value.ToString());				
			}

			return (string[])ar.ToArray(typeof(string));
		}

		/// <summary></summary>
		public Width GetNearest(double value)
		{
			// Throws on an empty collection. Ties keep the earlier width: with 20 and 40, a
			// request for 30 returns 20.
			IList items = (IList)this;
			Width result = items[0] as Width;

			double diff = Math.Abs(result.Value - value);

			for(int i = 1; i < items.Count; i++)
			{
				// Stops early once an exact match is held, as no later width can be closer.
				if (result.Value == value)
				{
					return result;
				}
				
				Width candidateWidth = items[i] as Width;

				if(Math.Abs(candidateWidth.Value - value) < diff)
				{
					result = candidateWidth;
					diff = Math.Abs(result.Value - value);
				}
			}

			return result;
		}
	}
}
