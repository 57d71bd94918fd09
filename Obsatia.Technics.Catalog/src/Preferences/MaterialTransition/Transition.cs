using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Preferences.MaterialTransition
{
	///<summary></summary>
	public class Transition
	{
		private Material m_pipeMaterialFrom;
		private Material m_pipeMaterialTo;
		private ShapeDimension m_diameterFrom;
		private ShapeDimension m_diameterTo;

		///<summary></summary>
		public Material PipeMaterialFrom
		{
			get { return m_pipeMaterialFrom; }
			set { m_pipeMaterialFrom = value; }
		}
		///<summary></summary>
		public Material PipeMaterialTo
		{
			get { return m_pipeMaterialTo; }
			set { m_pipeMaterialTo = value; }
		}
		///<summary></summary>
		public ShapeDimension From
		{
			get { return m_diameterFrom; }
			set { m_diameterFrom = value; }
		}
		///<summary></summary>
		public ShapeDimension To
		{
			get { return m_diameterTo; }
			set { m_diameterTo = value; }
		}
	}

	///<summary></summary>
	public class TransitionCollection : Collection<Transition>
	{
		/// <summary></summary>
		public bool HasMapped(ShapeDimension value)
		{
			foreach (Transition map in this)
			{
				// Uses the equality operator of ShapeDimension, which must compare values for this
				// to find matches.
				if (map.From == value)
				{
					return true;
				}
			}

			return false;
		}

		///<summary>
		/// Find a mapped element that fits the given dimension exactly 
		///</summary>
		public Transition FindMapped(ShapeDimension dimensionFrom)
		{
			foreach (Transition mapping in this)
			{
				if (mapping.From == dimensionFrom)
				{ 
					return mapping;
				}
			}

			return null;
		}

		///<summary>
		/// Find a mapped element that fits the given diameter exactly 
		///</summary>
		public Transition FindMapped(Diameter diameterFrom)
		{
			foreach (Transition mapping in this)
			{
				// Matches on nominal diameter only, ignoring inner and outer sizes.
				if (mapping.From.Diameter == diameterFrom.Value)
				{ 
					return mapping;
				}
			}

			return null;
		}

		///<summary>
		/// Find a mapped element that is as close to the given dimension as possible 
		///</summary>
		public Transition FindNearestMapped(ShapeDimension dimensionFrom)
		{
			double sizeToLookFor = dimensionFrom.GetSize();

			// Starts at zero but the null check lets the first mapping always be taken; ties keep
			// the earliest. For a size of 50 with mappings of 40 and 60, the 40 mapping wins.
			double smallestDifferenceSoFar = 0;
			Transition nearest = null;

			foreach (Transition mapping in this)
			{
				double difference = Math.Abs(mapping.From.GetSize() - sizeToLookFor);
				if (nearest == null || (difference < smallestDifferenceSoFar))
				{
					nearest = mapping;
					smallestDifferenceSoFar = difference;
				}

				// An exact size match cannot be improved on, so the search ends.
				if (smallestDifferenceSoFar == 0)
				{
					break;
				}
			}
			return nearest;
		}
	}
}
