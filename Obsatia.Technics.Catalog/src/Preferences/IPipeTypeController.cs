/*
 * Contract for fetching one pipe type by both id and code.
 */
namespace Obsatia.Technics.Catalog.Preferences
{
    public interface IPipeTypeController
    {
        PipeType GetPipeType(int id, string code);
    }
}
