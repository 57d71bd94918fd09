/*
 * Gathers a solution's outcome: the produced element graphs, family containers and errors, each
 * collection starting empty so items can be added without null checks.
 */
namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class SolutionResult
	// Definitions for a SolutionResult
	{
		public ElementGraphCollection				Solutions = new ElementGraphCollection();
		public ElementFamilyContainerCollection 	FamilyContainers = new ElementFamilyContainerCollection();
		public SolutionErrorCollection				Errors = new SolutionErrorCollection();

	}
}
