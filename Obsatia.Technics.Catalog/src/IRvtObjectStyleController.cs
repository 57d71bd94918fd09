/*
 * Contract for RvtObjectStyle data: all items or one by id and code.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IRvtObjectStyleController
    {
        RvtObjectStyleCollection getObjectStyleCollection();
        RvtObjectStyle getObjectStyle(int id, string code);
    }
}
