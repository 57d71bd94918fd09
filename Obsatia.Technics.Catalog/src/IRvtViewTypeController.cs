/*
 * Contract for RvtViewType data: all items or one by id and code.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IRvtViewTypeController
    {
        RvtViewTypeCollection getViewTypeCollection();
        RvtViewType getViewType(int id, string code);
    }
}
