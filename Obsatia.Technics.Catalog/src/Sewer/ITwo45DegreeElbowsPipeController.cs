/*
 * Contract for getting the Two45DegreeElbowsPipe collection; it takes no arguments.
 */
namespace Obsatia.Technics.Catalog.Sewer
{
    using Obsatia.Technics.Catalog;

    public interface ITwo45DegreeElbowsPipeController
    {
        Two45DegreeElbowsPipeCollection getTwo45DegreeElbowsPipeCollection();
    }
}
