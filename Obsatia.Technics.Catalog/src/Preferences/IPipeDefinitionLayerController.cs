/*
 * Contract returning every PipeDefinitionLayer entry as one collection.
 */
namespace Obsatia.Technics.Catalog.Preferences
{
    public interface IPipeDefinitionLayerController
    {
        PipeDefinitionLayerCollection GetAll();
    }
}
