/*
 * Walks a string enumerator and wraps each item in a RouteString.
 */
using System.Collections;

namespace Obsatia.Technics.Data.Database.Query
{
	public class RouteStringEnumerator : IEnumerator
	{
		IEnumerator _enumerator;
		
		#region Constructors
		public RouteStringEnumerator(IEnumerator enumerator)
		{
			_enumerator = enumerator;
		}
		#endregion

		public object Current
		{
			get
			{
				// Each read of Current builds a new RouteString from the string.
				return new RouteString((string)_enumerator.Current);
			}
		}

		public bool MoveNext()
		{
			return _enumerator.MoveNext();
		}

		public void Reset()
		{
			_enumerator.Reset();
		}
	}
}
