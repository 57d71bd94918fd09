using System.Collections.ObjectModel;
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// A collection of xdata parameter groups.
	/// </summary>
	internal class XDataParameterGroupCollection : KeyedCollection<Definitions.RevitBuiltInParameterGroup, XDataParameterGroup>
	{
		/// <summary>
		/// Gets the key.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>the item key</returns>
		protected override Definitions.RevitBuiltInParameterGroup GetKeyForItem(XDataParameterGroup item)
		{
			// The key is read from the group's own field, so changing _parameterType or
			// _parameterGroup after the group is added breaks lookups.
			return item._parameterGroup;
		}
	}
}
