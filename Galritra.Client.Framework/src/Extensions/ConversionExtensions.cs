/*
 * Extension helpers that convert byte counts to megabytes, either as numbers or as rounded
 * strings, and that count the items in a sequence, using a collection's stored count when one is
 * available.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galritra.Client.Framework.Extensions
{
    public static class ConversionExtensions
    {
        /// <summary>
        /// Divides by 1024 twice in float arithmetic, then widens the result to double; for
        /// example, 1,572,864 bytes gives 1.5.
        /// </summary>
        public static double ToMB(this long bytesValue)
        {
            return bytesValue / 1024f / 1024f;
        }

        /// <summary>
        /// Rounds to whole megabytes with Math.Round's default round-half-to-even rule, so 2.5
        /// gives "2", and formats the result with the current culture.
        /// </summary>
        public static string ToMBString(this long bytesValue)
        {
            return Math.Round(bytesValue.ToMB(), 0).ToString();
        }

        public static double ToMB(this int bytesValue)
        {
            return bytesValue / 1024f / 1024f;
        }

        public static string ToMBString(this int bytesValue)
        {
            return Math.Round(bytesValue.ToMB(), 0).ToString();
        }

        /// <summary>
        /// Counts without LINQ. A null source throws ArgumentNullException, and an
        /// ICollection&lt;T&gt; or a non-generic ICollection returns its Count property directly.
        /// Any other sequence is enumerated once to its end, so a lazy sequence runs its full
        /// iteration.
        /// </summary>
        internal static int Count<TSource>(this IEnumerable<TSource> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException();
            }

            ICollection<TSource> collectionoft = source as ICollection<TSource>;
            if (collectionoft != null)
            {
                return collectionoft.Count;
            }
            ICollection collection = source as ICollection;
            if (collection != null)
            {
                return collection.Count;
            }
            int num = 0;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    num++;
                }
            }
            return num;
        }
    }
}
