/*
 * Keeps annotation parameters keyed by their Code, so each code appears at most once, and offers
 * replace-on-add and a copy of the whole set.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
    [Serializable()]
    public class AnnotationParameterCollection : KeyedCollection<String, AnnotationParameter>
    {

        protected override String GetKeyForItem(AnnotationParameter item) { return item.Code; }

        /// <summary>
        /// Removes any parameter with the same code before adding, so the new item goes to the end
        /// of the order instead of taking the old one's place; plain Add would throw on a duplicate
        /// code.
        /// </summary>
        public void AddOrReplace(AnnotationParameter item)
        {
            if (this.Contains(item.Code))
            {
                AnnotationParameter sameCodeItem = this[item.Code];
                this.Remove(sameCodeItem);
            }
            this.Add(item);
        }

        /// <summary>
        /// Returns a new collection holding a clone of each parameter.
        /// </summary>
        public AnnotationParameterCollection CloneValues()
        {
            AnnotationParameterCollection clonedAnnotationParameterCollection = new AnnotationParameterCollection();

            foreach (AnnotationParameter annotationParameter in this)
            {
                clonedAnnotationParameterCollection.Add(annotationParameter.CloneValue());
            }

            return clonedAnnotationParameterCollection;
        }
    }
}
