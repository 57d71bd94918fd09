namespace Obsatia.Technics.Catalog.Preferences
{
    /// <summary>
    /// Represents which material is to be used for a specific diameter range. Can be part of a MaterialRecipe.
    /// </summary>
    public class MaterialRecipeItem
    {
        private Material m_material;
        private double m_diameterFrom;
        private double m_diameterUntil;
        private Material m_fittingMaterial;
        private Material m_flexibleMaterial;
        private Material m_flexibleFittingMaterial;
        
        /// <summary>
        /// Gets or sets the primary material.
        /// </summary>
        public Material Material
        {
            get
            {
                return m_material;
            }
            set
            {
                m_material = value;
            }
        } // Material
        
        /// <summary>
        /// Gets or sets the lower limit of the diameter range.
        /// </summary>
        public double DiameterFrom
        {
            get
            {
                return m_diameterFrom;
            }
            set
            {
                m_diameterFrom = value;
            }
        } // DiameterFrom
        /// <summary>
        /// Gets or sets the upper limit of the diameter range.
        /// </summary>
        public double DiameterUntil
        {
            get
            {
                return m_diameterUntil;
            }
            set
            {
                m_diameterUntil = value;
            }
        } // DiameterUntil

        /// <summary>
        /// Gets or sets the material to be used for fittings.
        /// </summary>
        public Material FittingMaterial
        {
            get
            {
                return m_fittingMaterial;
            }
            set
            {
                m_fittingMaterial = value;
            }
        } // FittingMaterial
        
        /// <summary>
        /// Gets or sets the material to be used for flex when possible.
        /// </summary>
        public Material FlexibleMaterial
        {
            get
            {
                return m_flexibleMaterial;
            }
            set
            {
                m_flexibleMaterial = value;
            }
        } // FlexibleMaterial

        /// <summary>
        /// Gets or sets the material to be used for flexfittings when possible.
        /// </summary>
        public Material FlexibleFittingMaterial
        {
            get
            {
                return m_flexibleFittingMaterial;
            }
            set
            {
                m_flexibleFittingMaterial = value;
            }
        } // FlexibleFittingMaterial

        /// <summary>
        /// Makes a clone of the current MaterialRecipeItem object.
        /// </summary>
        /// <returns>A new MaterialRecipeItem object, with the same
        /// values as the current object.</returns>
        public MaterialRecipeItem CloneValues()
        {
            // Each material is copied through its own CloneValues, so editing the clone does not
            // affect this item's materials.
            MaterialRecipeItem m = new MaterialRecipeItem();
            m.DiameterFrom = m_diameterFrom;
            m.DiameterUntil = m_diameterUntil;
            
            // Materials that are null stay null in the clone.
            if (m_material != null)
            {
                m.Material = m_material.CloneValues();
            }
            if (m_fittingMaterial != null)
            {
                m.FittingMaterial = m_fittingMaterial.CloneValues();
            }
            if (m_flexibleMaterial != null)
            {
                m.FlexibleMaterial = m_flexibleMaterial.CloneValues();
            }
            if (m_flexibleFittingMaterial != null)
            {
                m.FlexibleFittingMaterial = m_flexibleFittingMaterial.CloneValues();
            }

            return m;
        }
    } // MaterialRecipeItem
}
