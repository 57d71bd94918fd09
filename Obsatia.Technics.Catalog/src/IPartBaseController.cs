/*
 * Contract fetching PartBase collections by NodeImplementation and SubType, or by ids.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IPartBaseController
    {
        PartBaseCollection GetPartBases(NodeImplementation ni, SubType st);
        PartBaseCollection GetPartBases(int[] id);
    }
}
