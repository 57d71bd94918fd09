/*
 * Both report definitions share this contract: report settings, a column collection, validation
 * that reports through ErrorString, and building a report DataTable from their own source.
 */
namespace RalneFen.ClientReporting
{
	public interface IReportDefinition
	{
		string Title
		{
			get;
			set;
		}

		ReportColumnCollection ReportColumnCollection
		{
			get;
			set;
		}

		int VersionNr
		{
			get;
			set;
		}

		bool HasData();

		string LayerForText
		{
			get;
			set;
		}

		string LayerForDraw
		{
			get;
			set;
		}

		bool DefaultTotalised
		{
			get;
			set;
		}

		string ErrorString
		{
			get;
		}

		bool IsUserReport
		{
			get;
			set;
		}

		ReportType ReportType
		{
			get;
		}

		string GetGroupByString();
		string GetFilterExpression();
		System.Data.DataTable CreateDataTable();
		bool IsValid();
	}
}
