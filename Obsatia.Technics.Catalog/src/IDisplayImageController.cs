/*
 * Contract fetching one DisplayImage by its id and code pair.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IDisplayImageController
    {
        DisplayImage GetDisplayImage(int id, string code);
    }
}
