/*
 * Stores routes as ';'-separated strings and hands them out as RouteString objects.
 */
using System;
using System.Collections;

namespace Obsatia.Technics.Data.Database.Query
{
	public class RouteStringCollection : SeparatedStringCollection
	{
		public RouteStringCollection() : this(null)
		{}

		public RouteStringCollection(string value) : base(';', value)
		{}

		#region Propeties
		new public RouteString this[int index]
		{
			// Each read builds a new RouteString, so changing the returned object leaves the
			// stored string as it was until it is assigned back.
			get { return new RouteString(base[index]); }
			set { base[index] = value.Value; }
		}
		#endregion

		#region Method Helpers and Indexers
		public bool Contains(RouteString route)
		{
			return base.Contains(route.Value);
		}

		public new void Add(RouteString route)
		{
			base.Add(route.Value);
		}

		/// <summary>
		/// foreach over a variable of this type picks this method and yields RouteString objects,
		/// which ContainsAsLastField relies on.
		/// </summary>
		public new IEnumerator GetEnumerator()
		{
			return new RouteStringEnumerator(base.GetEnumerator());
		}

		public bool ContainsAsLastField(string lastField)
		{
			foreach (RouteString field in this)
			{
				if (field.LastField == lastField)
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
