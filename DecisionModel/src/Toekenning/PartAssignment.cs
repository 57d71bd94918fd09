/*
 * Base for rules that PartAssigner applies to one part at a time.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Toekenning
{
    public abstract class PartAssignment
    {
        public abstract void AssignTo(Part part);
    }
}
