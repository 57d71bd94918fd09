/*
 * Picks a fitting material from the material recipes of a pipe system. TestMaterial overrides
 * everything. Otherwise the recipes are loaded by the codes of the pipe system, NLSFB and APPCODE.
 * Then an item for the size of Dimension is searched for. If no item matches, the first item of
 * the first recipe that has items is used. The result is null when there is no pipe system, no
 * recipe or no item.
 */
using Obsatia.Technics.Catalog;
using Preferences = Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Verloop
{
    public class ReducerMaterialController
    {
        public Preferences::PipeSystem PipeSystem;
        public NlSfb NLSFB;
        public Preferences::ApplicationCode APPCODE;
        public ShapeDimension Dimension;
        Material m_material;
        Preferences::MaterialRecipeCollection recipes;

        // Test

        public Material TestMaterial;

        // Methods

        public Material GetFromPipeSystem()
        {
            // The material is reset first, so a result from an earlier call cannot leak into this
            // one.
            m_material = null;
            if (TestMaterial != null)
            {
                return TestMaterial;
            }
            if (PipeSystem == null)
            {
                return null;
            }
            GetRecipes();
            if (recipes == null || recipes.Count == 0)
            {
                return null;
            }
            FindDimension();
            if (m_material == null)
            {
                PickItem();
            }
            return m_material;
        }

        void GetRecipes()
        {
            string pipeSystem = PipeSystem.Code;
            // A missing NLSFB or APPCODE is passed to the recipe lookup as a null code.
            string nlSfb = (NLSFB == null) ? null : NLSFB.Code;
            string applicationCode = (APPCODE == null) ? null : APPCODE.Code;
            Preferences::MaterialRecipeController materialRecipeController = new Preferences::MaterialRecipeController();
            recipes = materialRecipeController.GetRecipes(pipeSystem, nlSfb, applicationCode);
        }

        void FindDimension()
        {
            // An empty dimension skips the size search and leads straight to the PickItem
            // fallback.
            if (Dimension.IsNull())
            {
                return;
            }

            // The loop does not stop at a match, so when several recipes have an item for the
            // size, the last recipe's material wins.
            foreach (Preferences::MaterialRecipe materialRecipe in recipes)
            {
                Preferences::MaterialRecipeItem materialRecipeItem =
                    materialRecipe.Find(Dimension.GetSize());
                if (materialRecipeItem != null)
                {
                    m_material = materialRecipeItem.FittingMaterial;
                }
            }
        }

        void PickItem()
        {
            // Recipes without items are passed over. The return exits at the first item found, so
            // only that one is taken.
            foreach (Preferences::MaterialRecipe materialRecipe in recipes)
            {
                Preferences::MaterialRecipeItem[] items = materialRecipe.GetItems();
                foreach (Preferences::MaterialRecipeItem item in items)
                {
                    m_material = item.FittingMaterial;
                    return;
                }
            }
        }
    }
}
