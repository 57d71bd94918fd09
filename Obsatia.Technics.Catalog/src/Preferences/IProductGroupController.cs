/*
 * Contract for listing product groups for a part family or a pipe system, turning a description
 * back into a code, and loading a collection into a WinForms combo box.
 */
namespace Obsatia.Technics.Catalog.Preferences
{
    using System.Windows.Forms;

    public interface IProductGroupController
    {
        ProductGroupCollection getProductGroupCollection(PartFamily partFamily);

        ProductGroupCollection getProductGroupCollection(PipeSystem pipeSystem);

        string GetCodeFromDescription(ProductGroupCollection productGroupCollection, string description);

        void ProductGroupCollection2Combo(ComboBox cmbBox, ProductGroupCollection productGroupCollection, string cSelected);
    }
}
