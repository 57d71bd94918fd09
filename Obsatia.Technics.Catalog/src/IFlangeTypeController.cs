/*
 * Contract for FlangeType data: lookup by id and code, the full and part-specific collections,
 * description-to-code translation within a given collection, and ComboBox filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface IFlangeTypeController
    {
        void FlangeTypeCollection2Combo(ComboBox cmbBox, FlangeTypeCollection flangeTypeCollection, string cSelected);
        string GetCodeFromDescription(FlangeTypeCollection flangeTypeCollection, string description);
        FlangeType getFlangeType(int id, string code);
        FlangeTypeCollection getFlangeTypeCollection();
        FlangeTypeCollection getPartFlangeTypeCollection();
    }
}
