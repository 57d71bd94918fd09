using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Smeltlas
{
    /// <summary>
    /// Bepaalt in de modelleerbehoefte van een heat-sealing verbinding de inkorting van een buis.
    /// </summary>
    public class HeatSealShorteningController
    {
        #region Fields...

        #region Input...

        /// <summary>
        /// De diameter van de buis.
        /// </summary>
        public ShapeDimension Dimension;

        /// <summary>
        /// Het buismateriaal.
        /// </summary>
        public Material PipeMaterial;

        /// <summary>
        /// Geeft aan of de controller getest moet worden.
        /// </summary>
        public bool Test;

        /// <summary>
        /// De mee te geven inkorting bij een test.
        /// </summary>
        public double TestHeatSealShortening = 0;

        #endregion

        #endregion

        #region Methods...

        /// <summary>
        /// Returns 0 when the material sizes have no entry for this material and diameter; callers
        /// treat 0 as no shortening.
        /// </summary>
        public double GetHeatSealShortening()
        {
            // Test mode returns the given value without looking at material sizes.
            if (Test)
                return TestHeatSealShortening;

            // The first argument is passed as 0.
            Diameter result = new MaterialSizesController().GetDiameter(0, PipeMaterial.Code, Dimension.Diameter);
            if (result == null)
                return 0;

            return result.HeatSealShortening;
        }

        #endregion
    }
}
