/*
 * Accepts a part when its subtype has the AppendageCoupling flag set. A part without a subtype is
 * rejected.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Selectie
{
    public class SubtypeAppendageKoppelingSpecification : PartSpecification
    {
        public override bool AppliesTo(Part part)
        {
            if (part.SubType == null)
            {
                return false;
            }

            return part.SubType.AppendageCoupling;
        }
    }
}
