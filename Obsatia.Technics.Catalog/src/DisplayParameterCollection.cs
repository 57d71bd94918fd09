/*
 * Keeps display parameters keyed by Code and offers three helpers: replace a parameter by code,
 * merge in fuller definitions while keeping the current values, and copy the whole set.
 * UpdateDefinitions builds on AddOrReplace and on DisplayParameter.CloneValue.
 */
using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    public class DisplayParameterCollection : KeyedCollection<string, DisplayParameter>
    {
        public DisplayParameterCollection() { }
        
        public DisplayParameterCollection(DisplayParameter[] array)
        {
            // A null array gives an empty collection, and a repeated code makes Add throw.
            if (array == null) return;
            foreach (DisplayParameter displayParameter in array)
            {
                Add(displayParameter);
            }
        }

        protected override string GetKeyForItem(DisplayParameter item)
        {
            return item.Code;
        }

        /// <summary>
        /// Voeg item toe aan de collection. Is item al aanwezig in de de collectie dan wordt dat item eerst verwijderd.
        /// </summary>
        public void AddOrReplace(DisplayParameter item)
        {
            // The replacement is added at the end, so replacing a parameter moves its code to the
            // last position.
            if (Contains(item.Code))
            {
                DisplayParameter oldDisplayParameter = this[item.Code];
                Remove(oldDisplayParameter);
            }
            Add(item);
        }

        /// <summary>
        /// For each definition whose code already exists here, a clone of the definition takes over
        /// the old parameter's value and replaces that parameter. Definitions not present here are
        /// skipped, and parameters with no matching definition stay as they are. Example: if this
        /// holds A, B, C and the definitions are C, A, the resulting order is B, C, A.
        /// </summary>
        public void UpdateDefinitions(DisplayParameterCollection fullDefinedDisplayParameters)
        {
            foreach (DisplayParameter displayParameter in fullDefinedDisplayParameters)
            {
                if (Contains(displayParameter.Code))
                {
                    DisplayParameter oldParameter = this[displayParameter.Code];

                    DisplayParameter updatedParam = displayParameter.CloneValue();
                    updatedParam.SetValue(oldParameter.GetValue());

                    this.AddOrReplace(updatedParam);
                }
            }
        }

        /// <summary>
        /// Creert een kopie van de DisplayParameterCollection
        /// </summary>
        public DisplayParameterCollection CloneValues()
        {
            DisplayParameterCollection collection = new DisplayParameterCollection();
            // Each parameter is cloned through CloneValue and added in the current order.
            foreach (DisplayParameter displayParameter in this)
            {
                collection.Add(displayParameter.CloneValue());
            }
            return collection;
        }
    }
}
