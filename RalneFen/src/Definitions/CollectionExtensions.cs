using System;
using System.Collections.Generic;
using System.Linq;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Extensions the definitions use on their lists and parameter dictionaries.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// A copy of the list with each item cloned; null gives null.
        /// </summary>
        public static IList<T> Clone<T>(this IList<T> list) where T : ICloneable
        {
            if (list == null)
            {
                return null;
            }
            return list.Select(item => item == null ? item : (T)item.Clone()).ToList();
        }

        /// <summary>
        /// The value stored under the key, or defaultValue when the dictionary is null or lacks the key.
        /// </summary>
        public static string GetKeyValue(this Dictionary<string, string> dictionary, string key, string defaultValue = "")
        {
            string value;
            if (dictionary == null || key == null || !dictionary.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return value;
        }
    }
}
