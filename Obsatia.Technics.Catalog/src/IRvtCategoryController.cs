/*
 * Contract for RvtCategory data: the full collection, one item by id and code, and ComboBox
 * filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface IRvtCategoryController
    {
        RvtCategoryCollection getCategoryCollection();
        RvtCategory getCategory(int id, string code);
        void CategoryCollection2Combo(ComboBox cmbBox, RvtCategoryCollection categoryCollection, string cSelected);
    }
}
