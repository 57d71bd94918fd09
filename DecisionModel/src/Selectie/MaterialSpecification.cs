/*
 * Accepts a part whose material code equals the given material's code. A null given material, or a
 * part without a material, always fails.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class MaterialSpecification : PartSpecification
    {
        private Material m_material;

        public MaterialSpecification(Material material)
        {
            this.m_material = material;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            if (this.m_material == null || part.Material == null)
            {
                return false;
            }
            return (part.Material.Code == this.m_material.Code);
        }
    }
}
