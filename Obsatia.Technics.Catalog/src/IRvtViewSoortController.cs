/*
 * Contract for RvtViewSoort data: all items or one by id and code.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IRvtViewSoortController
    {
        RvtViewSoortCollection getViewSoortCollection();
        RvtViewSoort getViewSoort(int id, string code);
    }
}
