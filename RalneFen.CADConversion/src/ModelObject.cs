/*
 * Holds one imported drawing object: its integer id, the part data read from XData, the family
 * container chosen for it and its placement matrix. RvtId starts at -1 and is public to set later.
 */
using GARDENIA.Flexline.XData;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using RalneFen.Definitions;

namespace RalneFen.CADConversion;

internal class ModelObject
{
    public int Id { get; private set; }
    public int RvtId { get; set; }

    public FamilyContainer FamilyContainer { get; private set; }
    public Matrix Matrix { get; private set; }
    public PartXData PartXData { get; private set; }

    /// <summary>
    /// Without part data, PipeSystem and Part return a new default instance on every read rather
    /// than null, so changes made to that instance are not kept.
    /// </summary>
    public Obsatia.Technics.Catalog.Preferences.PipeSystem PipeSystem => PartXData != null ? PartXData.PipeSystem : new Obsatia.Technics.Catalog.Preferences.PipeSystem();
    public Part Part => PartXData != null ? PartXData.Part : new Part();

    public ModelObject(int id, PartXData partXData, FamilyContainer familyContainer, Matrix matrix)
    {
        this.Id = id;
        this.Matrix = matrix;
        this.PartXData = partXData;
        this.FamilyContainer = familyContainer;
        this.RvtId = -1;
    }
}
