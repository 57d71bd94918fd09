/*
 * Plain ordered list of RvtDisciplineTemplate items with no key, so duplicates are allowed. The
 * array constructor adds each element in order, and a null array gives an empty list.
 */
namespace Obsatia.Technics.Catalog
{
    using System.Collections.ObjectModel;

    public class RvtDisciplineTemplateCollection : Collection<RvtDisciplineTemplate>
    {
        public RvtDisciplineTemplateCollection() : base() { }

        public RvtDisciplineTemplateCollection(RvtDisciplineTemplate[] array)
            : base()
        {
            if (array == null)
                return;
            foreach (RvtDisciplineTemplate tmpCat in array)
            {
                Add(tmpCat);
            }
        }
    }
}
