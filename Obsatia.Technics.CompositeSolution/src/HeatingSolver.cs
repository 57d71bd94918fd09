using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution
{
	/// <summary>
	/// CompositeSolver for the heating solver
	/// </summary>
	public class HeatingSolver : CompositeSolver
	{
		#region Constructors

		/// <summary>
		/// Adds no behaviour to CompositeSolver.
		/// </summary>
		public HeatingSolver()
		{
		}

		#endregion
	}
}
