/*
 * Contract for PartType data: lookup by id and code or by description, per-Domain collections
 * optionally limited to node implementations, a family collection per Domain, and ComboBox
 * filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface IPartTypeController
    {
        PartTypeCollection getFamilyPartTypeCollection(Domain domain);
        PartType getPartType(int id, string code);
        PartType getPartTypeFromDescription(string description);
        PartTypeCollection getPartTypeCollection(Domain domain);
        PartTypeCollection getPartTypeCollection(Domain domain, NodeImplementationCollection nodeImplementationCollection);
        void PartTypeCollection2Combo(ComboBox cmbBox, PartTypeCollection partTypeCollection, string cSelected);
    }
}
