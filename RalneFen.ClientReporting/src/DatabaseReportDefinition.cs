/*
 * Turns rows of a source DataTable into a report table shaped by a ReportColumnCollection.
 * CreateDataTable creates a table named "base_report" with an auto-increment ID, a Count column
 * and one column per report column. Each column takes its type from the matching source column, or
 * string when there is none. Each source row is then copied with Count set to 1, reading values by
 * property name with any "a%b" schema prefix cut to "b". Double and decimal values are rounded to
 * three places, and zeros become null. IsValid checks the column setup and stores its message in
 * ErrorString, while the group-by and filter strings come from the column collection.
 */
using System;
using System.Data;

using RalneFen.UI;
using RalneFen.Logging;
using RalneFen.Drawing;
using RalneFen.Drawing.Core.Extensions;

namespace RalneFen.ClientReporting
{
	using Logging = RalneFen.Logging.Logging;
	public class DatabaseReportDefinition : IReportDefinition
	{
		public DatabaseReportDefinition()
		{
		}

		public ReportType ReportType
		{
			get
			{
				return ReportType.Prefab;
			}
		}

		private string m_title = "";
		public string Title
		{
			get
			{ 
				return m_title;
			}
			set
			{
				m_title = value;
			}
		}

		/// <summary>
		/// Starts non-null, but the setter accepts null. The two string helpers below guard against
		/// that; CreateDataTable and the per-row loop enumerate it directly, so it must be non-null
		/// there.
		/// </summary>
		private ReportColumnCollection m_reportColumnCollection = new ReportColumnCollection();
		public ReportColumnCollection ReportColumnCollection
		{
			get
			{ 
				return m_reportColumnCollection;
			}
			set
			{
                m_reportColumnCollection = value;
			}
		}


		private int m_versionNr = 1;
		public int VersionNr
		{
			get{ return m_versionNr; }
			set{ m_versionNr = value; }
		}

		private string m_databaseName = "";
		public string DatabaseName
		{
			get{ return m_databaseName; }
			set{ m_databaseName = value; }
		}

		private string m_tableName = "";
		public string TableName
		{
			get{ return m_tableName; }
			set{ m_tableName = value; }
		}

		private DataTable m_dataTable;
		public DataTable DataTable
		{
			get{ return m_dataTable; }
			set{m_dataTable = value; }
		}

		/// <summary>
		/// True only when a source table is assigned and holds at least one row; a schema-only
		/// table counts as no data.
		/// </summary>
		public bool HasData()
		{
			return DataTable != null && DataTable.Rows.Count > 0;
		}


		private string m_layerForText = "";
		public string LayerForText
		{
			get{ return m_layerForText; }
			set{ m_layerForText = value; }
		}

		private string m_layerForDraw = "";
		public string LayerForDraw
		{
			get{ return m_layerForDraw; }
			set{ m_layerForDraw = value; }
		}

		private bool m_defaultTotalised = true;
		public bool DefaultTotalised
		{
			get{ return m_defaultTotalised; }
			set{ m_defaultTotalised = value; }
		}

		/// <summary>
		/// Only IsValid writes this, and a successful check leaves the previous message in place.
		/// </summary>
		private string m_errorString = "";
		public string ErrorString
		{
			get { return m_errorString; }
		}

		private bool m_isUserReport = false;
		public bool IsUserReport
		{
			get{ return m_isUserReport; }
			set{ m_isUserReport = value; }
		}


		public string GetGroupByString()
		{
			if (m_reportColumnCollection == null)
			{
				return "";
			}

			return m_reportColumnCollection.GetGroupByString();
		}

		public string GetFilterExpression()
		{
			if (m_reportColumnCollection == null)
			{
				return "";
			}

			return m_reportColumnCollection.GetFilterExpression();
		}

		public DataTable CreateDataTable()
		{
			DatabaseReportDefinition reportDef = this;

			DataTable dt = new DataTable("base_report");

			// Rows are added with null in slot 0, so the table assigns IDs 1, 2, 3… itself.
			DataColumn dataCol = new DataColumn("ID", typeof(System.Int32));
			dataCol.AutoIncrement = true;
			dataCol.AutoIncrementSeed = 1;
			dataCol.AutoIncrementStep = 1;
			dataCol.Unique = true;
			dt.Columns.Add(dataCol);

			dataCol = new DataColumn("Count", typeof(System.Int64));
			dt.Columns.Add(dataCol);

			try
			{
				//create columns
				foreach(ReportColumn reportCol in reportDef.ReportColumnCollection)
				{
					// Falls back to string when there is no source table, when the column is
					// expression-only (empty property name, which fails the lookup), or when the
					// name is missing from the source.
					Type datatype = typeof(System.String);
					string propName = GetExpandedPropertyName( reportCol.PropertyName );
					if( reportDef.DataTable != null && reportDef.DataTable.Columns.Contains(propName) )
					{
						datatype = reportDef.DataTable.Columns[ propName ].DataType;
					}

					// Dots in headers become underscores in the column name, e.g. "Pipe.Length"
					// becomes "Pipe_Length". A non-empty Expression makes this a computed column;
					// property columns carry an empty expression.
					DataColumn newCol = new DataColumn( reportCol.HeaderName.Replace('.','_'), datatype, reportCol.Expression);
					dt.Columns.Add(newCol);
				}

				// Without a source table the caller still gets the full schema with no rows.
				if( reportDef.DataTable == null )
				{
					return dt;
				}

				//copy rows
				foreach(DataRow row in reportDef.DataTable.Rows)
				{
					// Slot 0 is the ID and slot 1 the Count, so report values start at index 2 in
					// column order. With three report columns the array has five slots and values
					// go to 2, 3 and 4.
					int nrOfColumns = 2;

					object[] array = new object[reportDef.ReportColumnCollection.Count + nrOfColumns];
					//we're not interested in the id (index 0)
					array[1] = 1; //the count is always 1 if we just grab the data

					int col = nrOfColumns;
					foreach(ReportColumn reportCol in reportDef.ReportColumnCollection)
					{
						// Expression columns leave their slot null and the table computes them.
						if( !string.IsNullOrEmpty(reportCol.PropertyName) )
						{
							try
							{
								// Throws ArgumentException if the name is missing from the row,
								// which the outer catch logs and rethrows.
								array[col] = row[GetExpandedPropertyName( reportCol.PropertyName )  ];
							}
							catch(NullReferenceException)
							{
								array[col] = null;
							}

							//check array col, cause it will be DBNull.Value if value is null
							if( array[col] != null )
							{
								// Example: 12.34567 becomes 12.346, and 0.0004 rounds to 0.0 and
								// is stored as null, so near-zero values show empty.
								if( array[col].GetType() == typeof(double) )
								{
									//set value in array, not row, for easier comparing
									array[col] = Math.Round((double)array[col],3);
									if( array[col].Equals(0.0) )
									{
										array[col] = null;
									}
								}
								else if( array[col].GetType() == typeof(decimal) )
								{
									//set value in array, not row, for easier comparing
									array[col] = Math.Round((decimal)array[col],3);
									// The literal must be decimal; a boxed decimal never equals
									// the double 0.0.
									if( array[col].Equals(0.0M) )
									{
										array[col] = null;
									}
								}	
							}
						}
						col++;
					}

					dt.Rows.Add(array);
				}
			}
			catch(Exception ex)
			{
				// Any failure is logged and rethrown to the caller.
				Logging.ForApp("RalneFen").LogException(ex);
				throw;
			}

			return dt;
		}

		/// <summary>
		/// fixes column names if there are schema's included in the column name
		/// more specifically it fixes the names for names of the form a%b, where
		/// a is the schema, it results in  just b
		/// </summary>
		private string GetExpandedPropertyName( string propertyName )
		{
			string newName = propertyName;
			if( propertyName.Contains("%") )
			{
				// "dbo%Length" splits into ["dbo","Length"] and yields "Length"; "a%b%c" also
				// yields "b". A name with one non-empty part, such as "%Length", leaves one
				// element, so index 1 throws.
				string[] strPath = propertyName.Split(new string[]{"%"}, StringSplitOptions.RemoveEmptyEntries);
				newName = strPath[1];
			}

			return newName;
		}

		public bool IsValid()
		{
			// The checks run in order and the first failure sets ErrorString and returns false. An
			// exception is caught and its full text stored, so this method does not throw.
			bool ret = false;
			if( m_reportColumnCollection == null || m_reportColumnCollection.Count == 0)
			{
				m_errorString = General.Resources.RalneFenResourceManager.GetResourceString("err_NoReportColumns");
				return ret;
			}

			try
			{
				foreach( ReportColumn reportCol in m_reportColumnCollection)
				{
					if(  string.IsNullOrEmpty(reportCol.HeaderName) )
					{
						m_errorString = General.Resources.RalneFenResourceManager.GetResourceString("err_HeaderIsEmpty");
						return ret;
					}
					
					// Each column needs either a source property or a computed expression; an
					// empty header fails earlier.
					if( string.IsNullOrEmpty(reportCol.PropertyName) && string.IsNullOrEmpty( reportCol.Expression) )
					{
						m_errorString = string.Format(General.Resources.RalneFenResourceManager.GetResourceString("err_PropertyOfHeaderEmpty"), reportCol.HeaderName);
						return ret;
					}

				}

				ret = true;
			}
			catch(Exception ex)
			{
				m_errorString = ex.ToString();
			}

			return ret;
		}
	}
}
