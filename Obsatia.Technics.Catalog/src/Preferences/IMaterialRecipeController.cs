/*
 * Contract for MaterialRecipe data: recipes for a pipe system, nlsfb and application code, the
 * recipe item for a pipe system and shape dimension, description-to-code translation, and ComboBox
 * filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Preferences
{
    public interface IMaterialRecipeController
    {
        string GetCodeFromDescription(MaterialRecipeCollection materialRecipeCollection, string description);
        MaterialRecipeItem GetFromFitting(PipeSystem pipeSystem, ShapeDimension dimension);
        MaterialRecipeCollection GetRecipes(string pipeSystemCode, string nlsfbCode, string applicationCode);
        void MaterialRecipeCollection2Combo(ComboBox cmbBox, MaterialRecipeCollection materialRecipeCollection, string cSelected);
    }
}
