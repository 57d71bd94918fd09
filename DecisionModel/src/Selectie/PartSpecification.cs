/*
 * Base for part filters: AppliesTo reports whether a part matches.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Selectie
{
    public abstract class PartSpecification
    {
        public abstract bool AppliesTo(Part part);
    }
}
