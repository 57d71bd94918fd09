/*
 * Declares an internal class with no fields or methods, so it holds no state.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;


namespace DecisionModel.Smeltlas
{
    class HeatsealMaterialController
    {
        #region Fields...

        #region Input...

        #endregion

        #region Result...

        #endregion

        #endregion

    }
}
