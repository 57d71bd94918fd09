/*
 * Contract for RvtDisciplineTemplate data: all items, one by id alone, or those matching a
 * Discipline, RvtViewSoort and RvtViewType.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IRvtDisciplineTemplateController
    {
        RvtDisciplineTemplateCollection getDisciplineTemplateCollection();
        RvtDisciplineTemplate getDisciplineTemplate(int id);
        RvtDisciplineTemplateCollection getDisciplineTemplateCollection(Preferences.Discipline discipline, RvtViewSoort viewSoort, RvtViewType viewType);
    }
}
