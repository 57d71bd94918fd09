using System.Collections.Generic;

namespace RalneFen.UserContent
{
    /// <summary>
    /// Extensions the publisher uses on its item lists.
    /// </summary>
    internal static class CollectionExtensions
    {
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                list.Add(item);
            }
        }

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
