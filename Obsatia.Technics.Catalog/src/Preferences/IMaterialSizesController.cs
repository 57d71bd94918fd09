/*
 * Contract for MaterialSizes data: a Diameter for a material and diameter value, the entry for a
 * pipe system and diameter, size collections keyed by recipe, material id, code or both, or by
 * pipe system, nlsfb, application and diameter, and ComboBox filling with a MaterialSizeType.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Preferences
{
	public interface IMaterialSizesController
	{
		Diameter GetDiameter(int materiaalId, string materiaalCode, double diameterValue);
		MaterialSizes GetFromFitting(PipeSystem pipeSystem, double diameter);
		MaterialSizesCollection getMaterialSizesCollection(MaterialRecipe materialRecipe);
		MaterialSizesCollection getMaterialSizesCollection(int materiaalId);
		MaterialSizesCollection getMaterialSizesCollection(int materiaalId, string materiaalCode);
		MaterialSizesCollection getMaterialSizesCollection(string materiaalCode);
        MaterialSizesCollection getMaterialSizesCollection(string pipeSystemCode, string nlsfbCode, string applicationCode, double diameter);
		void MaterialSizesCollection2Combo(ComboBox cmbBox, MaterialSizesCollection materialSizesCollection, string cSelected, MaterialSizeType sizeType);
	}
}
