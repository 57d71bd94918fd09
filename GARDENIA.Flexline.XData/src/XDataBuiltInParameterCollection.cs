using System.Collections.ObjectModel;
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// Keyed by the built-in parameter, so a group holds at most one value for each built-in
	/// parameter.
	/// </summary>
	public class XDataBuiltInParameterCollection : KeyedCollection<Definitions.RevitBuiltInParameter, XDataBuiltInParameter>
	{
        /// <summary>When implemented in a derived class, extracts the key from the specified element.</summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>The key for the specified element.</returns>
        protected override Definitions.RevitBuiltInParameter GetKeyForItem(XDataBuiltInParameter item)
        {
			return item._key;
		}
	}
}
