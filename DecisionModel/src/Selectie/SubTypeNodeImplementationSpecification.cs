/*
 * Accepts a part only when both its subtype code and its node implementation code equal the given
 * ones. A part lacking either one is rejected.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class SubTypeNodeImplementationSpecification : PartSpecification
    {
        private SubType m_subType;
        private NodeImplementation m_nodeImplementation;

        public SubTypeNodeImplementationSpecification(SubType subType, NodeImplementation nodeImplementation)
        {
            this.m_subType = subType;
            this.m_nodeImplementation = nodeImplementation;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            if (part.SubType == null)
            {
                return false;
            }
            // The given subtype and node implementation are dereferenced here without a null test,
            // so both must be supplied.
            if (part.SubType.Code != this.m_subType.Code)
            {
                return false;
            }

            if (part.NodeImplementation == null)
            {
                return false;
            }
            if (part.NodeImplementation.Code != this.m_nodeImplementation.Code)
            {
                return false;
            }
            return true;
        }
    }
}
