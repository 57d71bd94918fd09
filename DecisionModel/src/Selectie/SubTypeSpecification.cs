/*
 * Accepts a part whose subtype code equals the given subtype's code. A null given subtype, or a
 * part without a subtype, fails.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class SubTypeSpecification : PartSpecification
    {
        private SubType m_subType;

        public SubTypeSpecification(SubType subType)
        {
            this.m_subType = subType;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            if (this.m_subType == null || part.SubType == null)
            {
                return false;
            }
            return (part.SubType.Code == this.m_subType.Code);
        }
    }
}
