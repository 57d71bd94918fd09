using System.Collections.ObjectModel;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// Keyed by parameter name, and the name comparison is case-sensitive under the default
	/// comparer.
	/// </summary>
	internal class XDataParameterCollection : KeyedCollection<string, XDataParameter>
	{
        /// <summary>When implemented in a derived class, extracts the key from the specified element.</summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>The key for the specified element.</returns>
        protected override string GetKeyForItem(XDataParameter item)
        {
			return item._key;
		}
	}
}
