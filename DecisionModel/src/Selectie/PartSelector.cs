/*
 * Applies one PartSpecification to a PartCollection. It can return the matching or non-matching
 * parts as new collections, report whether any part matches, or prune Parts in place.
 * Specification and Parts are public fields and must be set before any call.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Selectie
{
    public class PartSelector
    {
        public PartSpecification Specification;
        public PartCollection Parts;

        public PartCollection GetSelected()
        {
            PartCollection parts = new PartCollection();
            foreach (Part part in Parts)
            {
                if (Specification.AppliesTo(part))
                {
                    parts.Add(part);
                }
            }
            return parts;
        }

        /// <summary>
        /// The selection is built before Parts is cleared, because Parts is enumerated while the
        /// selection is built. The same Parts object is then refilled, so every holder of it sees
        /// the change.
        /// </summary>
        public void RemoveUnselected()
        {
            PartCollection selected = GetSelected();
            Parts.Clear();
            foreach (Part part in selected)
            {
                Parts.Add(part);
            }
        }

        public PartCollection GetUnselected()
        {
            PartCollection parts = new PartCollection();
            foreach (Part part in Parts)
            {
                if (!Specification.AppliesTo(part))
                {
                    parts.Add(part);
                }
            }
            return parts;
        }

        public void RemoveSelected()
        {
            PartCollection unselected = GetUnselected();
            Parts.Clear();
            foreach (Part part in unselected)
            {
                Parts.Add(part);
            }
        }

        public bool HasSelected()
        {
            foreach (Part part in Parts)
            {
                if (Specification.AppliesTo(part))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
