namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// The ChooseListCollection holds a colletion of choosable items for a specific property.
    /// </summary>
    public class ChooseListCollection : System.Collections.ObjectModel.KeyedCollection<string, ChooseList>
    {
        /// <summary>
        /// The code for the unit is the key.
        /// </summary>
        /// <param name="item">The item to retrieve the key from.</param>
        /// <returns>The code of units as the key.</returns>
        protected override string GetKeyForItem(ChooseList item)
        {
            return item.Code;
        }
    }
}
