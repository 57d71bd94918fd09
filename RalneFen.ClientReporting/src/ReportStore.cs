/*
 * Defines a class whose only member is a parameterless constructor.
 */
using RalneFen.UI;
using RalneFen.Drawing;

namespace RalneFen.ClientReporting
{
	public class ReportStore
	{
		public ReportStore()
		{
		}
	}
}
