/*
 * Report kinds; the two definitions return Techline and Prefab.
 */
namespace RalneFen.ClientReporting
{
	public enum ReportType
	{
		Techline, Prefab, RalneFen
	};
}
