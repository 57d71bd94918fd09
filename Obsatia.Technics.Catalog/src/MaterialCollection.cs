/*
 * Keeps materials unique by Code. ToList builds a selection list whose first entry is a blank
 * material described by Resource.NoneIdentifier, followed by every stored material.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.Catalog
{
    public class MaterialCollection : KeyedCollection<string, Material>
    {
        public MaterialCollection()
        {
        }

        /// <summary>
        /// A null array gives an empty collection; a repeated Code makes Add throw, as
        /// KeyedCollection rejects duplicate keys.
        /// </summary>
        public MaterialCollection(Material[] array)
        {
            if (array == null)
                return;
            foreach (Material mat in array)
                Add(mat);
        }

        protected override string GetKeyForItem(Material item)
        {
            return item.Code;
        }

        public IList ToList()
        {
            // An empty collection returns null rather than a list holding only the placeholder.
            if (this == null || this.Count == 0)
            {
                return null;
            }
            IList list = new List<Material>();
            Material mat = new Material();
            mat.Description = Resource.NoneIdentifier;

            list.Add(mat);
            foreach (Material _material in this)
            {
                list.Add(_material);
            }
            return list;
        }
    }
}
