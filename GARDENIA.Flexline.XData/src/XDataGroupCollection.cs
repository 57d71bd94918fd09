using System.Collections.ObjectModel;

namespace GARDENIA.Flexline.XData
{
	internal class XDataGroupCollection : KeyedCollection<string, XDataGroup>
	{
        /// <summary>When implemented in a derived class, extracts the key from the specified element.</summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>The key for the specified element.</returns>
        protected override string GetKeyForItem(XDataGroup item)
        {
			// Groups are keyed by application id; two groups with the same id cannot both be
			// added.
			return item._appID;
		}
	}
}
