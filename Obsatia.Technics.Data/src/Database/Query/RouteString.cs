/*
 * Holds a dot-separated path of field names as an array of parts. Setting Value trims the text and
 * splits it on '.', and reading Value joins the parts again. The field accessors and GetFields
 * read that array, and GetNew builds a shorter route from a start index. A null value leaves no
 * parts, so Count is 0 and Value is empty.
 */
using System;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Database.Query
{
	public class RouteString
	{
		private string _value;

		private string[] _fields;
		
		#region Constructors
		public RouteString() : this(null)
		{}

		public RouteString(string value)
		{
			if (value == null)
			{
				_value = null;
				return;
			}
			Value = value;
		}
		#endregion

		#region Properties
		public string Value
		{
			get
			{
				_value = "";

				if (_fields == null)
				{
					return "";
				}

				for(int i = 0; i < _fields.Length; ++i)
				{
					_value += _fields[i] + ".";
				}

				// Drops the '.' added after the last part, so parts A, B and C read back as
				// "A.B.C".
				return _value.Remove(_value.Length - 1);
			}
			set
			{
				_value = value;
				if (_value == null)
				{
					_fields = null;
					return;
				}

				// Only the whole string is trimmed, so " A . B" gives the parts "A " and " B".
				_value = _value.Trim();
				_fields = _value.Split('.');

				if (_fields == null || _fields.Length == 0)
				{
					throw new TechnicsException("Value of RouteString has an invalid format, Value = '" + _value + "'.");
				}
			}
		}

		public int Count
		{
			get
			{
				if (_fields == null)
				{
					return 0;
				}
				return _fields.Length;
			}
		}

		public string FirstField
		{
			get
			{
				return this[0];
			}
		}

		public string LastField
		{
			get
			{
				return this[_fields.Length - 1];
			}
		}

		public string SecondField
		{
			get
			{
				return this[1];
			}
		}
		#endregion

		#region Method Helpers and Indexers
		public string this[int index]
		{
			get
			{
				return GetFields(index, false);
			}
		}

		public string GetFields(int startIndex, bool toLastField)
		{
			string Fields = "";

			if (_fields == null)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException("Can not use RouteString with an empty value.");
			}

			if (startIndex < 0 || startIndex > _fields.Length)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException("Index (" + startIndex + ") out of range. Value = '" + _value + "'.");
			}
			
			if (!toLastField)
			{
				return _fields[startIndex];
			}
			else
			{
				// Joins the parts from startIndex to the end, so "A.B.C" from index 1 gives "B.C";
				// a startIndex equal to Count gives an empty string.
				for(int i = startIndex; i < _fields.Length; ++i)
				{
					Fields += _fields[i];
					if (i != _fields.Length - 1)
					{
						Fields += ".";
					}
				}
				return Fields;
			}
		}

		public RouteString GetNew(int startIndex)
		{
			return new RouteString(GetFields(startIndex, true));
		}
		#endregion
	}
}
