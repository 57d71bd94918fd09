/*
 * Tests strings for equality ignoring case under the invariant culture, so they can key hash sets
 * or dictionaries case-insensitively.
 */
using System;
using System.Collections.Generic;

namespace RalneFen.Util
{
    public class StringNoCasingComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            // x must not be null, since Equals is called on it; y may be null.
            return x.Equals(y, StringComparison.InvariantCultureIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj);
        }
    }
}
