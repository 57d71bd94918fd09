/*
 * Collects distinct pairs of subtype and node implementation, keyed by their two codes; AddParts
 * gathers them from a PartCollection and drops parts with a missing or empty code.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.ImplementationEvent
{
    public class ImplementationCollection : KeyedCollection<string, ImplementationItem>
    {
        #region Methods...

        /// <summary>
        /// A subtype code "G" with node implementation code "S1" gives the key "G;S1", so two pairs
        /// with the same codes share one entry.
        /// </summary>
        protected override string GetKeyForItem(ImplementationItem item)
        {
            return item.SubType.Code + ";" + item.NodeImplementation.Code;
        }

        /// <summary>
        /// Builds a throwaway item only to compute the key, so lookup is by codes, not by object
        /// identity.
        /// </summary>
        public bool Contains(SubType subtype, NodeImplementation nodeImplementation)
        {
            ImplementationItem item = new ImplementationItem();
            item.SubType = subtype;
            item.NodeImplementation = nodeImplementation;

            string key = GetKeyForItem(item);

            return base.Contains(key);
        }
        
        public void AddIfNotPresent(SubType subtype, NodeImplementation nodeImplementation)
        {
            ImplementationItem item = new ImplementationItem();
            item.SubType = subtype;
            item.NodeImplementation = nodeImplementation;

            string key = GetKeyForItem(item);

            // Checked first because KeyedCollection.Add throws on a key that is already present.
            if (!base.Contains(key))
                Add(item);
        }

        public void AddParts(PartCollection parts)
        {
            foreach (Part part in parts)
            {
                if (part.SubType == null)
                    continue;

                if (part.SubType.Code == "")
                    continue;

                if (part.NodeImplementation == null)
                    continue;

                if (part.NodeImplementation.Code == "")
                    continue;

                AddIfNotPresent(part.SubType, part.NodeImplementation);
            }
        }

        #endregion
    }
}
