/*
 * Contract for NlSfb lookups: single items by id and code or by code value, family collections by
 * Discipline or VakGebied, per-application entries by id array or code pair, and ComboBox filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface INlSfbController
    {
        NlSfbCollection GetFamilyNlSfbCollection(Preferences.Discipline discipline);
        NlSfbCollection GetFamilyNlSfbCollection(VakGebied vakgebied);
        NlSfb getNlSfb(int id, string code);
        NlsfbByApplicationCollection GetNlSfbByApplication(int[] id);
        NlSfbByApplication GetNlSfbByApplication(string nlsfbCode, string applicationCode);
        NlSfb getNlSfbByCodeValue(string nlSfbCode);
        /// <summary>
        /// Unlike the family lookups above, these return per-application entries.
        /// </summary>
        NlsfbByApplicationCollection GetNlSfbCollection(Preferences.Discipline discipline);
        NlsfbByApplicationCollection GetNlSfbCollection(VakGebied vakgebied);

        void NlSfbCollection2Combo(ComboBox cmbBox, NlSfbCollection nlSfbCollection, string cSelected);
   }
}
