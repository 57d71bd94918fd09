/*
 * Turns a collection of DrawingObjects into a report table shaped by a ReportColumnCollection.
 * CreateDataTable adds fixed ID, DrawingObject, Handle and Count columns, then one column per
 * report column. That column's type comes from the named DrawingObject property, or is double for
 * expression columns. Each drawing object becomes one row with values read by property name; only
 * doubles are rounded to three places, and zeros become null. Failures are logged but not
 * rethrown, so a partly filled table may come back. IsValid also checks that every property name
 * resolves on DrawingObject.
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
	public class ReportDefinition : IReportDefinition
	{
		#region Constructors
		public ReportDefinition()
		{
		}

		#endregion
		
		#region Properties

		public ReportType ReportType
		{
			get
			{
				return ReportType.Techline;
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

		/// <summary>
		/// If this is still null when CreateDataTable runs, the row loop throws, which is caught
		/// and logged; the table then comes back with columns but no rows.
		/// </summary>
		private DrawingObjectCollection m_drawingObjects;
		public DrawingObjectCollection DrawingObjects
		{
			get{ return m_drawingObjects; }
			set{m_drawingObjects = value; }
		}

		public bool HasData()
		{
			return m_drawingObjects != null && m_drawingObjects.Count > 0;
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


		#endregion

		#region Functions

		public string GetGroupByString()
		{
			if( m_reportColumnCollection == null )
			{
				return "";
			}

			return m_reportColumnCollection.GetGroupByString();
		}

		public string GetFilterExpression()
		{
			if( m_reportColumnCollection == null )
			{
				return "";
			}

			return m_reportColumnCollection.GetFilterExpression();
		}

		
		public DataTable CreateDataTable()
		{
			ReportDefinition reportDef= this;

			DataTable dt = new DataTable("base_report");

			DataColumn dataCol = new DataColumn("ID", typeof(System.Int32));
			dataCol.AutoIncrement = true;
			dataCol.AutoIncrementSeed = 1;
			dataCol.AutoIncrementStep = 1;
			dataCol.Unique = true;
			dt.Columns.Add(dataCol);

			dataCol = new DataColumn("DrawingObject", typeof(DrawingObject));
			dt.Columns.Add(dataCol);

			dataCol = new DataColumn("Handle", typeof(string));
			dt.Columns.Add(dataCol);

			dataCol = new DataColumn("Count", typeof(System.Int64));
			dt.Columns.Add(dataCol);


			try
			{
				//create columns
				foreach(ReportColumn reportCol in reportDef.ReportColumnCollection)
				{
					// Double is used only for expression columns. Property columns take the type
					// the reflection lookup returns, and IsValid rejects names whose lookup
					// returns null.
					Type datatype = typeof(System.Double);
					if( !string.IsNullOrEmpty(reportCol.PropertyName) )
					{
						datatype = ReflectionUtil.GetPropertyType(typeof(DrawingObject), reportCol.PropertyName);
					}

					DataColumn newCol = new DataColumn( reportCol.HeaderName.Replace( '.', '_'), datatype, reportCol.Expression);
					dt.Columns.Add(newCol);
				}

				//copy rows
				foreach(DrawingObject drobj in reportDef.DrawingObjects)
				{
					// The four fixed slots are ID (null, filled by the table), the object, its
					// element id and the Count. With three report columns the array has seven
					// slots, and values go to 4, 5 and 6.
					int nrOfColumns = 4;

					object[] array = new object[reportDef.ReportColumnCollection.Count + nrOfColumns];
					//we're not interested in the id (index 0)
					array[1] = drobj;
					array[2] = drobj.GetElementId();
					array[3] = 1; //the count is always 1 if we just grab the data

					int col = nrOfColumns;
					foreach(ReportColumn reportCol in reportDef.ReportColumnCollection)
					{
						if( !string.IsNullOrEmpty(reportCol.PropertyName) )
						{
							try
							{
								// A NullReferenceException from the lookup leaves the cell null;
								// any other exception stops the whole copy at the outer catch.
								array[col] = ReflectionUtil.GetPropertyValue(drobj, reportCol.PropertyName);
							}
							catch(NullReferenceException)
							{
								array[col] = null;
							}

							//check array col, cause it will be DBNull.Value if value is null
							if( array[col] != null )
							{
								// Only doubles are rounded and nulled here; decimal values are
								// stored unchanged.
								if( array[col].GetType() == typeof(double) )
								{
									//set value in array, not row, for easier comparing
									array[col] = Math.Round((double)array[col],3);
									if( array[col].Equals(0.0) )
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
				// The exception is not rethrown: rows added before the failure remain, and the
				// caller gets no other sign of the error.
				Logging.ForApp("RalneFen").LogException(ex);
			}

			return dt;
		}
		

		#endregion

		#region Validation

		public bool IsValid()
		{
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

					if( string.IsNullOrEmpty(reportCol.PropertyName) && string.IsNullOrEmpty( reportCol.Expression) )
					{
						m_errorString = string.Format(General.Resources.RalneFenResourceManager.GetResourceString("err_PropertyOfHeaderEmpty"), reportCol.HeaderName);
						return ret;
					}

					// Beyond the checks shared with the database report, each property name must
					// resolve to a type on DrawingObject.
					if( !string.IsNullOrEmpty(reportCol.PropertyName) && ReflectionUtil.GetPropertyType(typeof(DrawingObject), reportCol.PropertyName) == null )
					{
						m_errorString = string.Format(General.Resources.RalneFenResourceManager.GetResourceString("err_PropertyNotRetrievable"), reportCol.PropertyName);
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
		#endregion

	}
}
