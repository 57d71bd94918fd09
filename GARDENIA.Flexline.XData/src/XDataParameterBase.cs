using System;
using Definitions = RalneFen.Definitions;


namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// Base XDataParameter class. 
	/// </summary>
	public class XDataParameterBase
	{
		/// <summary>
		/// All conversions below cast _valueData directly, so the declared _parameterType plays no
		/// part in them. A boxed value of another type makes them throw an InvalidCastException.
		/// </summary>
		public object _valueData = "";
		public Definitions.RevitParameterType _parameterType = Definitions.RevitParameterType.String;
		public bool _isInstance;
		public bool _asFormula;

		/// <summary>
		/// Gets the type of the system.
		/// </summary>
		/// <returns>the system type based on the data assigned to the  _valueData.</returns>
		public Type GetSystemType()
		{
			// Throws when _valueData is null; callers check for null first.
			return _valueData.GetType();
		}

		/// <summary>
		/// Converts the _valueData to a double.
		/// </summary>
		/// <returns>the _valueData as a double.</returns>
		public double ToDouble()
		{
			return (double)_valueData;
		}

		/// <summary>
		/// Converts the _valueData to an int.
		/// </summary>
		/// <returns>the _valueData as an int.</returns>
		public int ToInt()
		{
			return (int)_valueData;
		}

		/// <summary>
		/// Converts the _valueData to a string.
		/// </summary>
		/// <returns>the _valueData as a string.</returns>
		public override string ToString()
		{
			return _valueData.ToString();
		}
	}
}
