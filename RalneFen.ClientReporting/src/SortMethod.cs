/*
 * Column sort direction, which the "A:" and "D:" header prefixes also set.
 */
namespace RalneFen.ClientReporting
{
	public enum SortMethod
	{
		None,
		Ascending,
		Descending
	};
	
}
