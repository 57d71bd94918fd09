/*
 * Contract fetching one AutocadTemplate by its id and code pair.
 */
namespace Obsatia.Technics.Catalog.Prefab
{
    public interface IAutocadTemplateController
    {
        AutocadTemplate GetAutocadTemplate(int id, string code);
    }
}
