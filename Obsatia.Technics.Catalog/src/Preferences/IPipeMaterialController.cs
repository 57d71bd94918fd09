/*
 * Contract for PipeMaterial data: one by id and code, collections by MaterialRecipe or id array, a
 * check whether a Material fits a ConnectionMethod, description-to-code translation, and ComboBox
 * filling.
 */
using System.Windows.Forms;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.Catalog.Preferences
{
    public interface IPipeMaterialController
    {
        string GetCodeFromDescription(PipeMaterialCollection pipeMaterialCollection, string description);
        PipeMaterialCollection getPipeMaterialCollection(MaterialRecipe materialRecipe);
        PipeMaterialCollection getPipeMaterialCollection(int[] id);
        PipeMaterial getPipeMaterial(int id, string code);
        bool MaterialFitsConnectionMethod(Material pipeMaterial, ConnectionMethod connectionMethod);
        void PipeMaterialCollection2Combo(ComboBox cmbBox, PipeMaterialCollection pipeMaterialCollection, string cSelected);
    }
}
