/*
 * Contract for RvtViewTemplate data: all items or one by id and code.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IRvtViewTemplateController
    {
        RvtViewTemplateCollection getViewTemplateCollection();
        RvtViewTemplate getViewTemplate(int id, string code);
    }
}
