/*
 * Ordered collection of Solution objects, with no added behaviour.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.CompositeSolution {
	public class SolutionCollection : Collection<Solution> {
	} // SolutionCollection
	
} // Obsatia.Technics.CompositeSolution
