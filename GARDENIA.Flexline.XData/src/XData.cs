using System.Collections;
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// Defines the XData of a physical part.
	/// </summary>
	public class XData : IEnumerable
	{
		/// <summary>
		/// Keyed by Revit parameter group, so each group occurs at most once.
		/// </summary>
		private XDataParameterGroupCollection _xDataGroups = new XDataParameterGroupCollection();

        /// <summary>Enumerator for the xdata groups.</summary>
        public IEnumerator GetEnumerator()
        {
			return new XDataEnumerator(this);
		}

		/// <summary>
		/// Adds the parameter group. If the parameter group already exists than
		/// the existing group will be returned.
		/// </summary>
		/// <param name="parameterGroup">The parameter group.</param>
		/// <returns></returns>
		public XDataParameterGroup Add(Definitions.RevitBuiltInParameterGroup parameterGroup)
		{
			// Adding a group that already exists returns the existing one, so parameters added to
			// the result accumulate in that group; the new object is discarded.
			var group = new XDataParameterGroup(parameterGroup);

			if (_xDataGroups.Contains(parameterGroup))
				return _xDataGroups[parameterGroup];

			_xDataGroups.Add(group);

			return group;
		}

		/// <summary>
		/// Adds the specified xdataGroup to the xdata extension.
		/// </summary>
		/// <param name="xDataGroup">The xdata group.</param>
		public void Add(XDataParameterGroup xDataGroup)
		{
			// An existing group is kept and the incoming one is ignored, including its parameters;
			// groups are not merged.
			if (_xDataGroups.Contains(xDataGroup._parameterGroup))
				return;

			_xDataGroups.Add(xDataGroup);
		}


		/// <summary>
		/// Implements the operator + for the XData class. Which includes XData parameters and xdataparameter- / -sharedparameter group objects.
		/// </summary>
		/// <param name="leftHandSide">The left hand side.</param>
		/// <param name="rightHandSide">The right hand side.</param>
		/// <returns></returns>
		public static XData operator +(XData leftHandSide, XData rightHandSide)
		{
			// Either operand being null gives null rather than the other operand.
			if (rightHandSide == null || leftHandSide == null)
				return null;

			// Left groups win on a clash because they are added first; the groups themselves are
			// shared with the operands, not copied.
			var resultXData = new XData();

			// all left hand xdataParameters into the result.
			foreach (XDataParameterGroup xdGroup in leftHandSide)
				resultXData.Add(xdGroup);

			// all right hand xdataParameters into the result.
			foreach (XDataParameterGroup xdGroup in rightHandSide)
				resultXData.Add(xdGroup);

			return resultXData;
		}

		/// <summary>
		/// Removes the specified parameter group from the XData.
		/// </summary>
		/// <param name="parameterGroup">The parameter group.</param>
		public void Remove(Definitions.RevitBuiltInParameterGroup parameterGroup)
		{
			_xDataGroups.Remove(parameterGroup);
		}

		/// <summary>
		/// Gets the number of parameter groups.
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			return _xDataGroups.Count;
		}

		/// <summary>
		/// Gets the parametergroup referenced by the specified id.
		/// </summary>
		/// <param name="parameterGroup">The id.</param>
		/// <returns></returns>
		public XDataParameterGroup Item(Definitions.RevitBuiltInParameterGroup parameterGroup)
		{
			if (_xDataGroups.Contains(parameterGroup))
				return _xDataGroups[parameterGroup];
			else
				return null;
		}

		/// <summary>
		/// Enumerator for the XData extension.
		/// </summary>
		private class XDataEnumerator : IEnumerator
		{
			/// <summary>
			/// The enumerator reads the live collection, so changing the groups while enumerating
			/// gives undefined positions instead of throwing.
			/// </summary>
			private XData _xData;
			private int _position = -1;

			/// <summary>
			/// Initializes a new instance of the <see cref="XDataEnumerator"/> class.
			/// </summary>
			/// <param name="xData">The xdata.</param>
			public XDataEnumerator (XData xData)
			{
				_xData = xData;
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
				if (_position >= _xData._xDataGroups.Count)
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
					return _xData._xDataGroups[_position];
				}
			}
		}
	}
}
