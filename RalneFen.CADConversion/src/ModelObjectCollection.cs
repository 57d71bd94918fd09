/*
 * Keyed collection of model objects indexed by their Id; adding a second object with the same Id
 * throws.
 */
using System.Collections.ObjectModel;

namespace RalneFen.CADConversion;

internal class ModelObjectCollection : KeyedCollection<int, ModelObject>
{
    #region implements KeyedCollection

    protected override int GetKeyForItem(ModelObject item)
    {
        return item.Id;
    }

    #endregion
}
