/*
 * Contract for PressureIncrement data: lookup by id and code or description, the full collection,
 * id resolution, description-to-code translation inside a supplied collection, and ComboBox
 * filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
	public interface IPressureIncrementController
	{
		string GetCodeFromDescription(global::Obsatia.Technics.Catalog.PressureIncrementCollection pressureIncrementCollection, string description);
		/// <summary>
		/// Two routes to the numeric id: from a code string, or from the PressureIncrement object
		/// itself.
		/// </summary>
		int GetIdForCode(string code);
		int GetIdForPressureIncrement(global::Obsatia.Technics.Catalog.PressureIncrement pressureIncrement);
		global::Obsatia.Technics.Catalog.PressureIncrement getPressureIncrement(int id, string code);
		global::Obsatia.Technics.Catalog.PressureIncrementCollection getPressureIncrementCollection();
		PressureIncrement getPressureIncrementFromDescription(string description);
		void PressureIncrementCollection2Combo(ComboBox cmbBox, global::Obsatia.Technics.Catalog.PressureIncrementCollection pressureIncrementCollection, string cSelected);
	}
}
