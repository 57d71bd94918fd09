/*
 * Holds the sizes a material is available in, as three optional lists: diameters for round shapes,
 * and separate widths and heights for other shapes. Contains, Has and FindNearest each branch on
 * ShapeDimension.IsRound, so round dimensions use only the diameter list and others use the width
 * and height lists. CloneValues copies an instance and gives the copy its own copy of each list
 * that is set. MaterialSizesCollection clones each entry in the same way.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Xml.Serialization;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Catalog.Preferences;
namespace Obsatia.Technics.Catalog
{
	[System.Serializable]
	[SmartAssembly.Attributes.DoNotPruneType]
	public class MaterialSizes
	{
		/// <summary>
		/// Null means no diameters are known; Contains and Has then return false for any round
		/// dimension.
		/// </summary>
		private DiameterCollection m_diameterCollection;
		private WidthCollection m_widthCollection;
		private HeightCollection m_heightCollection;

		public DiameterCollection DiameterCollection
		{
			get { return m_diameterCollection; }
			set { m_diameterCollection = value; }
		}

		public WidthCollection WidthCollection
		{
			get { return m_widthCollection; }
			set { m_widthCollection = value; }
		}

		public HeightCollection HeightCollection
		{
			get { return m_heightCollection; }
			set { m_heightCollection = value; }
		}

		
		/// <summary>
		/// Checks whether the MaterialSizes instance contains a given ShapeDimension.
		/// </summary>
		public bool Contains(ShapeDimension dimension)
		{
			// A round dimension is matched on its diameter alone, and its width and height are
			// ignored.
			if (dimension.IsRound())
			{
				if (m_diameterCollection == null) return false;
				return this.DiameterCollection.Contains(dimension.Diameter);
			}
			if (m_widthCollection == null) return false;
			// Width and height are looked up in two independent lists, so any listed width paired
			// with any listed height counts as contained.
			return (this.WidthCollection.Contains(dimension.Width) && this.HeightCollection.Contains(dimension.Height));
		}

		/// <summary>
		/// Clone this instance and create new instances of all inner objects.
		/// </summary>
		public MaterialSizes CloneValues()
		{
			// MemberwiseClone copies only the references, so each list that is set is replaced
			// below, and the clone never shares a list with the source; null lists stay null.
			MaterialSizes clone = (MaterialSizes)this.MemberwiseClone();
			if (m_diameterCollection != null)
			{
				clone.m_diameterCollection = m_diameterCollection.CloneValues();
			}
			if (m_heightCollection != null)
			{
				clone.m_heightCollection = m_heightCollection.CloneValues();
			}
			if (m_widthCollection != null)
			{
				clone.m_widthCollection = m_widthCollection.CloneValues();
			}
			return clone;
		}

		/// <summary>
		/// Returns the nearest possible size
		/// </summary>
		public ShapeDimension FindNearest(ShapeDimension dimension)
		{
			if(dimension.IsRound())
			{
				Diameter nearest = this.m_diameterCollection.GetNearest(dimension.Diameter);
				// Builds a round dimension from the nearest diameter's value, inner value and
				// outer value, and passes zero for the last three arguments.
				return new ShapeDimension(nearest.Value, nearest.ValueInner, nearest.ValueOuter, 0, 0, 0);
			}
			// Every non-round dimension ends here with an exception.
			throw new Exception("MaterialSizes.FindNearest is not implemented for rectangular shapes.");
		}

		/// <summary>
		/// Returns true if a size is contained in list of sizes. Does not take possible size variance in account.
		/// </summary>
		public bool Has(ShapeDimension dimension)
		{
			if (dimension.IsRound())
			{
				if (m_diameterCollection == null) return false;
				foreach (Diameter diameter in this.m_diameterCollection)
				{
					// The comparison is exact double equality, for example 20.0 matches only a
					// stored 20.0.
					if (diameter.Value == dimension.Diameter) return true;
				}
			}
			else
			{
				foreach (Width width in this.m_widthCollection)
				{
					if (width.Value == dimension.Width)
					{
						// Once a width matches, the first stored height equal to dimension.Height
						// returns true; as in Contains, the width and height are not paired with
						// each other.
						foreach (Height height in this.m_heightCollection)
						{
							if (height.Value == dimension.Height) return true;
						}
					}
				}
			}
			return false;
		}
	}

	public class MaterialSizesCollection : Collection<MaterialSizes>
	{
		/// <summary>
		/// Clones this instance and all inner objects.
		/// </summary>
		public MaterialSizesCollection CloneValues()
		{
			// Each entry is cloned through MaterialSizes.CloneValues, so the new collection shares
			// no size lists with this one.
			MaterialSizesCollection c = new MaterialSizesCollection();
			foreach (MaterialSizes ms in this)
			{
				c.Add(ms.CloneValues());
			}
			return c;
		}
	}
}
