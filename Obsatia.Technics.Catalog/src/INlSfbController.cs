/*
 * Declares the NlSfb lookups: a single code by id, code or NlSfb value, lists by discipline or
 * vakgebied, family-only lists, NlSfb/application-code pairings, and a helper that binds an
 * NlSfbCollection to a WinForms ComboBox.
 */
using System.Windows.Forms;

using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Summary description for INlSfbController.
    /// </summary>
    public interface INlSfbController
    {
        NlSfb getNlSfb(int id, string code);
        NlSfb getNlSfbByCodeValue(string nlSfbCode);
        NlsfbByApplicationCollection GetNlSfbCollection(Catalog.Preferences.Discipline discipline);
        NlsfbByApplicationCollection GetNlSfbCollection(VakGebied vakgebied);
        NlSfbCollection GetFamilyNlSfbCollection(Catalog.Preferences.Discipline discipline);
        NlSfbCollection GetFamilyNlSfbCollection(VakGebied vakgebied);
        void NlSfbCollection2Combo(ComboBox cmbBox, NlSfbCollection NlSfbCollection, string cSelected);
        /// <summary>
        /// The ids are pairing row ids (C109_ID) in NlSfbController, not NlSfb ids.
        /// </summary>
        NlsfbByApplicationCollection GetNlSfbByApplication(int[] id);

        NlSfbByApplication GetNlSfbByApplication(string nlsfbCode, string applicationCode);
    }
}
