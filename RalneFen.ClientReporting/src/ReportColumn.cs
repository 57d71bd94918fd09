/*
 * Describes one report column. Setting HeaderName parses colon-separated prefix codes into flags
 * and keeps only the text after the last colon. Setting PropertyName treats a leading "=" as a
 * computed expression. ReportColumnCollection writes these same forms back, so the text
 * round-trips.
 */
using System;
using RalneFen.UI;

namespace RalneFen.ClientReporting
{
	public class ReportColumn
	{
		public ReportColumn()
		{
		}

		public ReportColumn(string headerName, string propertyName)
		{
			this.HeaderName = headerName;
			this.PropertyName = propertyName;
		}

		/// <summary>
		/// Order matters: the header prefixes are applied first and the explicit arguments then
		/// overwrite them. new ReportColumn("G:Qty", "Qty", SortMethod.None, false, false) ends
		/// ungrouped.
		/// </summary>
		public ReportColumn(string headerName, string propertyName, SortMethod sortMethod, bool grouped, bool editable)
		{
			this.HeaderName = headerName;
			this.PropertyName = propertyName;
			this.SortMethod = sortMethod;
			this.Grouped = grouped;
			this.Editable = editable;
		}

		private string m_headerName;
		public string HeaderName
		{
			get { return m_headerName; }
			set 
			{ 
				string header = value;

				int len;
				// Example: "G:A:Length" sets Grouped and Ascending and leaves "Length". Codes
				// match a whole segment and are case-sensitive; unknown codes such as "g" or "X"
				// are dropped without effect. Prefixes only set flags and never clear them.
				while( header.Contains(":") )
				{
					len = header.IndexOf(":");
					string type = header.Substring(0, len);

					switch( type )
					{
                        case ( "G" ):
							this.Grouped = true;
							break;
                        case ( "A" ):
							this.m_sortmethod = SortMethod.Ascending;
							break;
                        case ( "D" ):
							this.m_sortmethod = SortMethod.Descending;
							break;
                        case ( "T" ):
							this.Totaled = true;
							break;
                        case ( "E" ):
							this.Editable = true;
							break;
                        case ( "H" ):
							this.Visible = false;
							break;
					}

					header = header.Substring( len +1, header.Length - (len+1) );
				}

				// The underscore stays in the stored header; it only hides the column.
				if( header.StartsWith("_") )
				{
					this.Visible = false;
				}

				this.m_headerName = header; 
			}
		}

		private string m_propertyName;
		public string PropertyName
		{
			get { return m_propertyName; }
			set 
			{ 
				// "=Qty*2" stores an empty property and the expression "Qty*2". A plain value
				// leaves any earlier Expression untouched.
				if( value.StartsWith("=") )
				{
					m_propertyName = "";

					this.Expression = value.Substring(1);
				}
				else
				{
					m_propertyName = value; 
				}
			}
		}

		/// <summary>
		/// Defaults to None, the first enum value, until set directly or by an "A:" or "D:" prefix.
		/// </summary>
		private SortMethod m_sortmethod;
		public SortMethod SortMethod
		{
			get { return m_sortmethod; }
			set { m_sortmethod = value; }
		}


		private bool m_visible = true;
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}


		private bool m_grouped;
		public bool Grouped
		{
			get { return m_grouped; }
			set { m_grouped = value; }
		}

		private bool m_totaled;
		public bool Totaled
		{
			get { return m_totaled; }
			set { m_totaled = value; }
		}

		private bool m_editable;
		public bool Editable
		{
			get { return m_editable; }
			set { m_editable = value; }
		}

		private string m_expression = "";
		public string Expression
		{
			get{ return m_expression; }
			set{ m_expression = value; }
		}

		/// <summary>
		/// Holds condition text that follows the header name in filter expressions, e.g. "&gt;5".
		/// </summary>
		private string m_filterValue = "";
		public string FilterValue
		{
			get { return m_filterValue; }
			set { m_filterValue = value; }
		}

	}
}
