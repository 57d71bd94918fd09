using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Lookups of HS, pipe and CAD materials.
    /// </summary>
    public interface IMaterialController
    {
        CADMaterial getCADMaterial(int id, string code);
        /// <summary>
        /// isSegment selects the CAD material for a pipe segment instead of the one for a fitting.
        /// </summary>
        CADMaterial getCADMaterial(string materialCode, bool isSegment);
        Material getHSMaterial(int id, string code);
        MaterialCollection getHSMaterialCollection();
        Material getHSMaterialFromDescription(string description);
        int GetIdForCode(string code);
        int GetIdForMaterial(Material material);
        
        /// <summary>
        /// Haalt een collectie van Materialen op voor een aansluitmethode
        /// </summary>
        /// <remarks>
        /// Created : 22-06-2015\nPurpose: This method is used to fill all kinds of combo's while filtering on material
        /// </remarks>
        MaterialCollection getMaterialsForConnectionMethod(ConnectionMethod connectionMethod);
        /// <summary>
        /// Pipe materials are a separate set from the HS materials above.
        /// </summary>
        Material getPipeMaterial(int id, string code);
        MaterialCollection getPipeMaterialCollection();
        void PipeMaterialCollection2Combo(ComboBox cmbBox, MaterialCollection materialCollection, string cSelected);
    }
}
