/*
 * Contract for Discipline data: one by id and code, collections filtered by a list of VakGebied
 * objects or a vakGebied string, a family collection, and ComboBox filling.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Preferences
{
	public interface IDisciplineController
	{
		void DisciplineCollection2Combo(ComboBox cmbBox, DisciplineCollection disciplineCollection, string cSelected);
		Discipline getDiscipline(int id, string code);
		DisciplineCollection getDisciplineCollection(List<VakGebied> vakgebieden);
		DisciplineCollection getDisciplineCollection(string vakGebied);
		DisciplineCollection getFamilyDisciplineCollection(string vakGebied);
	}
}
