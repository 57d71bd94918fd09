/*
 * Contract for VakGebied data: all items or a family set, one by id and code, the numeric id from
 * a code or object, and ComboBox filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface IVakGebiedController
    {
       VakGebiedCollection getFamilyVakGebiedCollection();
       int GetIdForCode(string code);
       int GetIdForVakGebied(VakGebied vakGebied);
       VakGebied getVakGebied(int id, string code);
       VakGebiedCollection getVakGebiedCollection();
       void VakGebiedCollection2Combo(ComboBox cmbBox, VakGebiedCollection vakGebiedCollection, string cSelected);
    }
}
