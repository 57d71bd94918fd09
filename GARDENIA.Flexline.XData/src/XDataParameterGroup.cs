using System;
using System.Collections;
using Revit = Autodesk.Revit.DB;
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// A group of XData parameters.
	/// </summary>
	public class XDataParameterGroup : IEnumerable
	{
		/// <summary>
		/// The Revit parameter group.
		/// </summary>
		public Definitions.RevitBuiltInParameterGroup _parameterGroup =
			Definitions.RevitBuiltInParameterGroup.PG_INVALID;

		/// <summary>
		/// Only these named parameters are enumerated by foreach and counted by Count(); the shared
		/// and built-in parameters are reached through their own fields.
		/// </summary>
		private XDataParameterCollection _xDataParameters = new XDataParameterCollection();
		public XDataSharedParameterCollection _xdataSharedParameters = new XDataSharedParameterCollection();
		public XDataBuiltInParameterCollection _xdataBuiltInParameters = new XDataBuiltInParameterCollection();

		/// <summary>
		/// Initializes a new instance of the <see cref="XDataParameterGroup"/> class.
		/// </summary>
		/// <param name="parameterGroup">The parameter group.</param>
		public XDataParameterGroup(Definitions.RevitBuiltInParameterGroup parameterGroup)
		{
			_parameterGroup = parameterGroup;

		}

        /// <summary>
        /// Enumerator for the xdata parameters.
        /// </summary>
        public IEnumerator GetEnumerator()
		{
			return new XDataParameterGroupEnumerator(this);
		}

		/// <summary>
		/// Adds a parameter to the xdata parameter group.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="valueData">The value data.</param>
		/// <param name="parameterType">Type of the parameter.</param>
		/// <param name="asFormula">When set it set as formula.</param>
		/// <returns>The xdata created.</returns>
		public XDataParameter Add(string key, object valueData, Definitions.RevitParameterType parameterType, bool isInstance, bool asFormula)
		{
			XDataParameter parameter = new XDataParameter(key, valueData, parameterType, isInstance, asFormula);

			// Adding an existing key replaces the old entry, so the last value for a name wins.
			if (_xDataParameters.Contains(key))
				_xDataParameters.Remove(key);

			_xDataParameters.Add(parameter);

			return parameter;
		}

		/// <summary>
		/// Adds a parameter to the xdata parameter group.
		/// </summary>
		/// <param name="externalDefinition">The definition.</param>
		/// <param name="valueData">The value data.</param>
		/// <returns>The xdata created.</returns>
		public XDataSharedParameter Add(Revit.ExternalDefinition externalDefinition, object valueData, bool isInstance, bool asFormula)
		{
			// A null definition returns null and adds nothing, because the collection is keyed by
			// the definition's GUID.
			if (externalDefinition == null)
				return null;

			XDataSharedParameter parameter = new XDataSharedParameter(externalDefinition, valueData, isInstance, asFormula);

			if (_xdataSharedParameters.Contains(externalDefinition.GUID))
				_xdataSharedParameters.Remove(externalDefinition.GUID);

			_xdataSharedParameters.Add(parameter);

			return parameter;
		}

		/// <summary>
		/// Adds a parameter to the xdata parameter group.
		/// </summary>
		/// <param name="builtInParameter">The built-in parameter.</param>
		/// <param name="valueData">The value data.</param>
		/// <returns>The xdata created.</returns>
		public XDataBuiltInParameter Add(Definitions.RevitBuiltInParameter builtInParameter, object valueData, Definitions.RevitParameterType parameterType, bool isInstance, bool asFormula)
		{
			// INVALID is the default key and would collide in the collection, so it is rejected.
			if (builtInParameter == Definitions.RevitBuiltInParameter.INVALID)
				return null;

			XDataBuiltInParameter parameter = new XDataBuiltInParameter(builtInParameter, valueData, parameterType, isInstance, asFormula);

			if (_xdataBuiltInParameters.Contains(builtInParameter))
				_xdataBuiltInParameters.Remove(builtInParameter);

			_xdataBuiltInParameters.Add(parameter);

			return parameter;
		}

        /// <summary>
        /// Removes a parameter with the guid from the parameter group.
        /// </summary>
        /// <param name="guid">The querried guid.</param>
        public void Remove(Guid guid)
		{
			_xdataSharedParameters.Remove(guid);
		}

        /// <summary>
        /// Removes a parameter with the key from the parameter group.
        /// </summary>
        /// <param name="key">The querried key.</param>
        public void Remove(string key)
		{
			_xDataParameters.Remove(key);
		}

		/// <summary>
		/// Gets the number of xdata parameters.
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			return _xDataParameters.Count;
		}

        /// <summary>
        /// Gets the xdata parameter by the key.
        /// </summary>
        /// <param name="key">The querried key.</param>
        /// <remarks>If nothing is found a null will be returned.</remarks>
        public XDataParameter Item(string key)
		{
			if (_xDataParameters.Contains(key))
				return _xDataParameters[key];
			else
				return null;
		}

		/// <summary>
		/// Gets the xdata parameter by the guid of its definition.
		/// </summary>
		/// <param name="guid">The guid.</param>
		/// <returns>the xdata parameter</returns>
		public XDataSharedParameter Item(Guid guid)
		{
			if (_xdataSharedParameters.Contains(guid))
				return _xdataSharedParameters[guid];
			else
				return null;
		}

        /// <summary>
        /// Enumerator for the XDataParameters.
        /// </summary>
        private class XDataParameterGroupEnumerator : IEnumerator
		{
			private XDataParameterGroup _xDataParameterGroup;
			/// <summary>
			/// Starts at -1, so Current is valid only after the first MoveNext returns true.
			/// </summary>
			private int _position;

			/// <summary>
			/// Initializes a new instance of the <see cref="XDataParameterGroupEnumerator"/> class.
			/// </summary>
			/// <param name="xDataParameterGroup">The xdata parameter group.</param>
			public XDataParameterGroupEnumerator(XDataParameterGroup xDataParameterGroup)
			{
				_xDataParameterGroup = xDataParameterGroup;
				_position = -1;
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>
			/// True if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
			/// </returns>
			public bool MoveNext()
			{
				_position++;
				if (_position >= _xDataParameterGroup._xDataParameters.Count)
					return false;


				return true;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				_position = -1;
			}

			/// <summary>
			/// Gets the current element in the collection.
			/// </summary>
			public object Current
			{
				get
				{
					return _xDataParameterGroup._xDataParameters[_position];
				}
			}
		}
	}
}
