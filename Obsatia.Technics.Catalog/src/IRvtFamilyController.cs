using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Family lookups, updates and soft deletes.
    /// </summary>
    public interface IRvtFamilyController
    {
        RvtFamilyCollection getFamilyCollection();
        RvtFamily getFamily(int id, string code);
        RvtFamily getFamilyByName(string name);
        /// <summary>
        /// bIsSymbol selects symbol families instead of the other families.
        /// </summary>
        RvtFamilyCollection getFamilyCollection(SubType subType, Preferences.Discipline discipline, VakGebied vakGebied, bool bIsSymbol);
        RvtFamilyCollection getFamilyCollection(SubType subType, Preferences.Discipline discipline, VakGebied vakGebied, Manufacturer manufacturer, bool bIsSymbol);
        /// <summary>
        /// This is the widest filter. The overloads above it leave out part type, manufacturer or
        /// NlSfb.
        /// </summary>
        RvtFamilyCollection getFamilyCollection(PartType partType, SubType subType, Preferences.Discipline discipline, VakGebied vakGebied, Manufacturer manufacturer, NlSfb nlSfb, bool bIsSymbol);
        void FamilyCollection2Combo(ComboBox cmbBox, RvtFamilyCollection familyCollection, string cSelected);

        /// <summary>
        /// Updates the RvtFamily with the given fields.
        /// </summary>
        /// <param name="rvtFamily">The RvtFamily to update</param>
        /// <param name="vakGebied">Set if this RvtFamily should belong to a VakGebied</param>
        /// <param name="discipline">Set if this RvtFamily should be link to a Discipline</param>
        /// <param name="nodeImplementation">Set if this RvtFamily should be link to a NodeImplementation</param>
        /// <param name="nlSfb">Set if this RvtFamily should be link to a NlSfb</param>
        /// <returns>When the update was succesful</returns>
        bool SaveOrUpdateFamily(RvtFamily rvtFamily, VakGebied vakGebied, Preferences.Discipline discipline, NodeImplementation nodeImplementation, NlSfb nlSfb);

        /// <summary>
        /// It will mark the given Rvt family as deleted. This function is used for removing a family from an Installation
        /// </summary>
        /// <param name="rvtFamily">the family you want to remove</param>
        /// <returns>true if the family is marked as deleted, false otherwise</returns>
        bool DeleteFamily(RvtFamily rvtFamily);
    }
}
