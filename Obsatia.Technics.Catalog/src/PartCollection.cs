using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Onderdelen in de volgorde waarin ze gevonden zijn.
    /// </summary>
    [Serializable]
    public class PartCollection : Collection<Part>
    {
        public PartCollection() { }

        /// <summary>
        /// Voegt alle onderdelen van de andere collectie toe.
        /// </summary>
        public void Add(PartCollection parts)
        {
            if (parts == null) return;
            foreach (Part part in parts)
                Add(part);
        }

        /// <summary>
        /// Creert een kopie met gekloonde onderdelen.
        /// </summary>
        public PartCollection CloneValues()
        {
            PartCollection collection = new PartCollection();
            foreach (Part part in this)
                collection.Add(part == null ? null : part.CloneValues());
            return collection;
        }
    }
}
