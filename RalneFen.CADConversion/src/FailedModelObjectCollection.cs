/*
 * Stores failures keyed by their model object's Id; duplicate Ids are rejected.
 */
using System.Collections.ObjectModel;

namespace RalneFen.CADConversion
{
  class FailedModelObjectCollection : KeyedCollection<int, FailedModelObject>
  {
    protected override int GetKeyForItem(FailedModelObject item)
    {
      return item.ModelObject.Id;
    }
  }
}
