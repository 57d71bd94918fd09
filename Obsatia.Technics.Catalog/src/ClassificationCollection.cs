/*
 * Holds classifications keyed by Id and resolves values a node inherits from its ancestors by
 * following ParentID through this same collection. ParentID 0 marks a root; any other ParentID
 * must be the Id of an item already in the collection, or the indexer throws KeyNotFoundException.
 * The directory, NLSFB, application-code and subtype lookups each recurse upward, and
 * GetResolvedClassification combines them into a detached copy, while GetClassificationTree lists
 * an item followed by its ancestors.
 */
using Obsatia.Technics.Exceptions;
using SmartAssembly.Attributes;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Obsatia.Technics.Catalog
{
    [DoNotObfuscateType]
    public class ClassificationCollection : KeyedCollection<int, Classification>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassificationCollection"/> class.
        /// </summary>
        public ClassificationCollection()
        {
        }

        /// <summary>
        /// A null array gives an empty collection; two elements with the same Id make Add throw
        /// ArgumentException, because keys in a KeyedCollection must be unique.
        /// </summary>
        public ClassificationCollection(Classification[] array)
        {
            if (array == null) return;

            foreach (Classification classificaion in array)
                Add(classificaion);
        }
        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        protected override int GetKeyForItem(Classification item)
        {
            // Lookups such as this[item.ParentID] rely on this key, so an item's Id must not
            // change while it is in the collection.
            return item.Id;
        }
        /// <summary>
        /// Builds the path by prefixing each ancestor's Directory, each one ending in a backslash,
        /// and empty directories add nothing. Example: a root with Directory "Base" and its child
        /// with Directory "Pipes" give "Base\Pipes\".
        /// </summary>
        public string GetFullPathForItem(Obsatia.Technics.Catalog.Classification item)
        {
            string directory = string.IsNullOrEmpty(item.Directory) ? "" : item.Directory.Clone().ToString();
            if (!string.IsNullOrEmpty(directory) && !directory.EndsWith(@"\"))
                directory += @"\";
            if (item.ParentID != 0)
            {
                directory = this.GetFullPathForItem(this[item.ParentID]) + directory;
            }
            return directory;
        }
        /// <summary>
        /// Returns the item's own NLSFB or, when that is null, the nearest ancestor's; the result
        /// is null if no item up to the root has one.
        /// </summary>
        private NlSfb GetNLSFBforItem(Obsatia.Technics.Catalog.Classification item)
        {
            NlSfb nlsfb = item.NLSFB;
            if (nlsfb == null && item.ParentID != 0)
            {
                nlsfb = this.GetNLSFBforItem(this[item.ParentID]);
            }
            return nlsfb;
        }
        /// <summary>
        /// Works like the NLSFB lookup, but an empty string also counts as missing, so a child with
        /// "" takes its parent's code.
        /// </summary>
        private string GetApplicationCodeforItem(Obsatia.Technics.Catalog.Classification item)
        {
            string nlsfb = item.ApplicationCode;
            if (string.IsNullOrEmpty(nlsfb) && item.ParentID != 0)
            {
                nlsfb = this.GetApplicationCodeforItem(this[item.ParentID]);
            }
            return nlsfb;
        }
        /// <summary>
        /// Searches upward in the same way for the first non-null SubType.
        /// </summary>
        private SubType GetSubTypeForItem(Obsatia.Technics.Catalog.Classification item)
        {
           SubType subType = item.SubType;
            if (subType == null && item.ParentID != 0)
            {
                subType = this.GetSubTypeForItem(this[item.ParentID]);
            }
            return subType;
        }

        /// <summary>
        /// Gets the classification with resolved properties, subtype and directory.
        /// </summary>
        /// <param name="item">The item.</param>
        public Classification GetResolvedClassification(Classification item)
        {
            if (item == null) return null;
            
            // Returns a new Classification and leaves item unchanged. SubType, ApplicationCode and
            // NLSFB are taken from ancestors when missing, and Directory holds the full path.
            // NodeImplementation is copied only from the item itself.
            Classification result = new Classification
            {
                    Description = item.Description,
                    Id = item.Id,
                    NodeImplementation = item.NodeImplementation,
                    ParentID = item.ParentID,
                    Code = item.Code,
                    SubType = this.GetSubTypeForItem(item),
                    ApplicationCode = this.GetApplicationCodeforItem(item),
                    NLSFB = this.GetNLSFBforItem(item),
                    Directory = this.GetFullPathForItem(item)
                };
            return result;
        }

        /// <summary>
        /// Determines whether the specified classification contains classification.
        /// </summary>
        /// <param name="classification">The classification.</param>
        /// <returns>
        ///   <c>true</c> if the specified classification contains classification; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsClassification(Classification classification)
        {
            bool result = false;
            foreach (Classification c in this)
            {
                // Matches on Code rather than Id, using ordinal string equality, and stops at the
                // first hit; a null argument throws NullReferenceException once the collection has
                // an element.
                if (c.Code == classification.Code)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the classification tree.
        /// </summary>
        /// <param name="item">The item.</param>
        public ClassificationCollection GetClassificationTree(Classification item)
        {
            // The result starts with item and is followed by its parent, grandparent and so on up
            // to the root, because each recursive result is appended after the item. Example: item
            // 7 with parent 3, whose ParentID is 0, gives [7, 3].
            ClassificationCollection collection = new ClassificationCollection();
            collection.Add(item);
            if (item.ParentID != 0)
            {
                Classification parent = this[item.ParentID];
                if (parent != null)
                {
                    ClassificationCollection collectionTemp = this.GetClassificationTree(parent);
                    foreach (Classification c in collectionTemp)
                    {
                        collection.Add(c);
                    }
                }
            }
            return collection;
        }
    }
}
