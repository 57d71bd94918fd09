/*
 * Contract for RvtMaterial data: all items, one by id and code, or one matched to a Material or
 * PipeMaterial.
 */
namespace Obsatia.Technics.Catalog
{
    public interface IRvtMaterialController
    {
        RvtMaterialCollection getMaterialCollection();
        RvtMaterial getMaterial(int id, string code);
        RvtMaterial getMaterialForHSMaterial(Material hsMaterial);
        RvtMaterial getMaterialForPipeMaterial(Preferences.PipeMaterial pipeMaterial);
    }
}
