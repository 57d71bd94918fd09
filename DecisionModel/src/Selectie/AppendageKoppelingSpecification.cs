/*
 * Selects a part exactly when its subtype has AppendageCoupling set.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Selectie
{
    public class AppendageKoppelingSpecification : PartSpecification
    {
        public override bool AppliesTo(Part part)
        {
            return part.SubType.AppendageCoupling;
        }
    }
}
