using System.Collections.Generic;

namespace Galritra.Revit
{
    /// <summary>
    /// Extensions the repositories use on their result dictionaries.
    /// </summary>
    internal static class DictionaryExtensions
    {
        /// <summary>
        /// Add all pairs of the other dictionary; an existing key is overwritten only when overwrite is set.
        /// </summary>
        public static void AddRange<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other, bool overwrite = false)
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
