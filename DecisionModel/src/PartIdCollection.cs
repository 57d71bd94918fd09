/*
 * Keyed set of part id strings in which each string is its own key, so adding a duplicate throws.
 */
using System.Collections.ObjectModel;


namespace DecisionModel
{
    internal class PartIdCollection : KeyedCollection<string, string>
    {
        protected override string GetKeyForItem(string item)
        {
            return item;
        }
    }
}
