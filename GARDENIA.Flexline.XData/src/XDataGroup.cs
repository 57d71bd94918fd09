using System;
using System.Collections;

namespace GARDENIA.Flexline.XData
{
	public class XDataGroup : IEnumerable
	{
		/// <summary>
		/// The key of this group in an XDataGroupCollection, so it should not change after the
		/// group is added.
		/// </summary>
		public string _appID = "";
		private XDataVariabeleCollection _xDataVariabeles = new XDataVariabeleCollection();

		public XDataGroup(string appID)
		{
			_appID = appID;
		}

        /// <summary>Enumerator for the xdata variabales.</summary>
        public IEnumerator GetEnumerator()
		{
			return new XDataGroupEnumerator(this);
		}

		/// <summary>
		/// Adds the specified XDatas to the xdata group.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="valueData">The value data.</param>
		public XDataVariabele Add(string key, object valueData)
		{
			var variabele = new XDataVariabele(key, valueData);

			// Adding an existing key replaces the old value, and the variable moves to the end of
			// the order.
			if (_xDataVariabeles.Contains(key))
				_xDataVariabeles.Remove(key);

			_xDataVariabeles.Add(variabele);

			return variabele;
		}

		/// <summary>
		/// Removes the parameter specified by the name.
		/// </summary>
		/// <param name="key">The key.</param>
		public void Remove(string key)
		{
			_xDataVariabeles.Remove(key);
		}

		/// <summary>
		/// Gets the number of parameters.
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			return _xDataVariabeles.Count;
		}

		/// <summary>
		/// Gets the parameter by the key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		public XDataVariabele Item(string key)
		{
			if (_xDataVariabeles.Contains(key))
				return _xDataVariabeles[key];
			else
				return null;
		}

		/// <summary>
		/// Enumerates the variables in insertion order; Current is only valid after MoveNext has
		/// returned true.
		/// </summary>
		private class XDataGroupEnumerator : IEnumerator
		{
			private XDataGroup _xDataGroup;
			private int _position;

            /// <summary>Initializes a new instance of the <see cref="XDataGroupEnumerator" /> class.</summary>
            /// <param name="xDataGroup">The x data group.</param>
            public XDataGroupEnumerator(XDataGroup xDataGroup)
			{
				_xDataGroup = xDataGroup;
				_position = -1;
			}
            /// <summary>Advances the enumerator to the next element of the collection.</summary>
            /// <returns>
            /// True if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
            /// </returns>
            public bool MoveNext()
			{
				_position++;
				if (_position >= _xDataGroup._xDataVariabeles.Count)
					return false;


				return true;
			}
            /// <summary>Sets the enumerator to its initial position, which is before the first element in the collection.</summary>
            public void Reset()
			{
				_position = -1;
			}

			/// <summary>
			/// Current
			/// </summary>
			public object Current
			{
				get
				{
					return _xDataGroup._xDataVariabeles[_position];
				}
			}
		}
    }
}
