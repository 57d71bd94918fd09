/*
 * Declares a ventilation solver that adds nothing of its own, so all behaviour comes from
 * CompositeSolver.
 */
using Obsatia.Technics.CompositeSolution;

using Geom    = Obsatia.Technics.Geometry;
using Cat     = Obsatia.Technics.Catalog;
using DM      = DecisionModel;
using EA      = Obsatia.Technics.Exceptions;
using Diag    = System.Diagnostics;
using Text    = System.Text;

namespace Obsatia.Technics.CompositeSolution
{
	public class VentilationSolver : CompositeSolver
	{
        /// <summary>
        /// Does no work beyond the implicit base constructor call.
        /// </summary>
        public VentilationSolver()
        {

        }
	}
}
