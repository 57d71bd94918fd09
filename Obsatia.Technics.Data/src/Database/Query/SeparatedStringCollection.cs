/*
 * Keeps strings split out of one separated text and writes them back out with the separator.
 */
using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Data.Database.Query
{
	public class SeparatedStringCollection : Collection<string>
	{
		private char _separator;
		private string _value;

		#region Constructors
		public SeparatedStringCollection(char separator, string value)
		{
			_separator = separator;
			if (value != null)
			{
				Value = value;
			}
		}
		#endregion

		#region Properties
		public string Value
		{
			get
			{
				_value = "";
				foreach(string arg in this)
				{
					// Each item is followed by the separator and a space, so items a and b with
					// ';' give "a; b; ".
					_value += arg + _separator + " ";
				}

				return _value;
			}
			set
			{
				// Parts are added to whatever the collection already holds, so setting Value twice
				// keeps both sets; an empty text adds one empty item.
				_value = value;
				if (_value == null)
				{
					return;
				}
				
				_value = _value.Trim();
				_value = (_value.EndsWith(_separator.ToString()))?_value.Remove(_value.Length - 1):_value;
				// The parts are trimmed, so "a; b" gives "a" and "b".
				String[] args = _value.Split(_separator);

				for(int i = 0; i < args.Length; ++i)
				{
					this.Add(args[i].Trim());
				}
			}
		}
		#endregion
	}
}
