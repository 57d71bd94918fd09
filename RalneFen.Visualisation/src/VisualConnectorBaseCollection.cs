using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace RalneFen.Visualisation
{
    /// <summary>
    /// Represents a list of VisualConnectorBase objects
    /// </summary>
    class VisualConnectorBaseCollection: Collection<VisualConnectorBase>
    {

        /// <summary>
        /// Sorts the collection, ordering it by port
        /// </summary>
        public void Sort()
        {
            // Collection<T> has no sort, so the items are copied out, sorted and added back in
            // order.
            List<VisualConnectorBase> tempList = new List<VisualConnectorBase>();
            foreach (VisualConnectorBase ci in this)
            {
                tempList.Add(ci);
            }
            VisualConnectorComparer visualConnectorComparer = new VisualConnectorComparer();
            tempList.Sort(visualConnectorComparer);
            Clear();
            foreach (VisualConnectorBase ci in tempList)
            {
                Add(ci);
            }
            return;
        }
    }
}
