/*
 * Holds Join objects in insertion order, accessed by index, on top of CollectionBase's untyped
 * list.
 */
using System.Collections;

namespace Obsatia.Technics.Data.Database.Query
{
    public class JoinCollection : CollectionBase
    {
        public Join this[int index]
        {
            get
            {
                return (Join)this.InnerList[index];
            }
        }

        public int Add(Join join)
        {
            return this.InnerList.Add(join);
        }

        /// <summary>
        /// Removes the first entry equal to the given Join. Since Join does not override Equals,
        /// that means the same instance.
        /// </summary>
        public void Remove(Join join)
        {
            this.InnerList.Remove(join);
        }

        public JoinCollection CloneValues()
        {
            return this.MemberwiseClone() as JoinCollection;
        }
    }
}
