using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RalneFen.CloudServices")]

namespace RalneFen.MEP
{
	/// <summary>
	/// Extensions the converter uses on its parameter dictionaries.
	/// </summary>
	internal static class DictionaryExtensions
	{
		/// <summary>
		/// Add all pairs of the other dictionary; an existing key is overwritten only when overwrite is set.
		/// </summary>
		public static void AddRange<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other, bool overwrite)
		{
			foreach (KeyValuePair<TKey, TValue> pair in other)
			{
				if (overwrite || !dictionary.ContainsKey(pair.Key))
				{
					dictionary[pair.Key] = pair.Value;
				}
			}
		}
	}
}
