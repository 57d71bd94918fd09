/*
 * Contract for PipeDefinition data: one item by id, code and flexible flag, collections by id
 * array or by one or more discipline codes, description-to-code translation, and two ComboBox
 * fills, one taking a string and one taking an NlSfb; Flexible is settable state on the
 * implementer.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Preferences
{
	public interface IPipeDefinitionController
	{
		bool Flexible { get; set; }
		string GetCodeFromDescription(global::Obsatia.Technics.Catalog.Preferences.PipeDefinitionCollection pipeCollection, string description);
		global::Obsatia.Technics.Catalog.Preferences.PipeDefinitionCollection getPipeCollection(int[] id);
		global::Obsatia.Technics.Catalog.Preferences.PipeDefinitionCollection getPipeCollection(string disciplineCode);
		global::Obsatia.Technics.Catalog.Preferences.PipeDefinitionCollection getPipeCollection(string[] disciplineCodes);
		global::Obsatia.Technics.Catalog.Preferences.PipeDefinition getPipeDefinition(int id, string code, bool flexible);
		void PipeCollection2Combo(ComboBox cmbBox, global::Obsatia.Technics.Catalog.Preferences.PipeDefinitionCollection pipeCollection, NlSfb nlsfb);
		void PipeCollection2Combo(ComboBox cmbBox, global::Obsatia.Technics.Catalog.Preferences.PipeDefinitionCollection pipeCollection, string cSelected);
	}
}
