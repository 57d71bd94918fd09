/*
 * Holds report columns keyed by their parsed header, so two columns with the same header cannot
 * both be added. CreateFromList builds a new collection from parallel semicolon lists of headers
 * and properties, plus optional filter pairs. The Get methods turn the columns back into text.
 * Header, property and filter strings take the forms CreateFromList and ReportColumn read. The
 * field list, group-by list and filter expression are query fragments built from visible, grouped
 * or filtered columns.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using RalneFen.UI;

namespace RalneFen.ClientReporting
{
    public class ReportColumnCollection : KeyedCollection<string, ReportColumn>
    {
        /// <summary>
        /// The key is the header after prefix parsing, so "G:Qty" is stored under "Qty".
        /// </summary>
        protected override string GetKeyForItem(ReportColumn item)
        {
            return item.HeaderName;
        }

        public ReportColumnCollection()
        {
        }


        /// <summary>
        /// Returns a new collection and leaves this one unchanged. Entries are split on ';' only
        /// and trimmed later, e.g. "Name; G:Qty" with "Name;Qty".
        /// </summary>
        public ReportColumnCollection CreateFromList(string headerNames, string propertyNames, string filterExpressions)
        {
            string[] header = headerNames.Split(new char[] { ';' });
            string[] prop = propertyNames.Split(new char[] { ';' });

            string[] filter = null;
            // A null or empty filter list adds no filters.
            if (!string.IsNullOrEmpty(filterExpressions))
            {
                filter = filterExpressions.Split(new char[] { ';' });
            }

            return this.CreateFromList(header, prop, filter);
        }

        public ReportColumnCollection CreateFromList(string[] headerNames, string[] propertyNames)
        {
            return this.CreateFromList(headerNames, propertyNames, (string[])null);
        }

        public ReportColumnCollection CreateFromList(string[] headerNames, string[] propertyNames, string[] filterExpressions)
        {
            ReportColumnCollection reportColumnCollection = new ReportColumnCollection();

            // Mismatched counts return null instead of throwing: "A;B" with "x" gives null.
            if (headerNames.GetLength(0) != propertyNames.GetLength(0))
            {
                return null;
            }

            int i = 0;
            foreach (string header in headerNames)
            {
                // A repeated plain header is skipped and the first one wins: "A;A" with "x;y"
                // keeps A→x. The index still advances, so properties stay paired with their
                // headers.
                if (!reportColumnCollection.Contains(header.Trim()))
                {
                    ReportColumn colDef = new ReportColumn(header.Trim(), propertyNames[i].Trim());
                    reportColumnCollection.Add(colDef);
                }
                i++;
            }

            if (filterExpressions != null)
            {
                // Filters are header/value pairs; the bound stops a header from being read as the
                // last entry. Example: ["Qty", ">5", "Qty", "||<2"] gives Qty the value ">5 or Qty
                // <2". An entry that is not a known header advances by one only, so its value is
                // then tested as a header.
                for (int j = 0; j < filterExpressions.GetLength(0) - 1; j++)
                {
                    if (reportColumnCollection.Contains(filterExpressions[j]))
                    {
                        ReportColumn col = reportColumnCollection[filterExpressions[j]];

                        j++;

                        if (j > filterExpressions.GetLength(0) - 1)
                        {
                            break;
                        }

                        string filterValue = filterExpressions[j];

                        string connector = " and ";
                        // A leading "||" joins this condition with "or" instead of "and".
                        if (filterValue.StartsWith("||"))
                        {
                            filterValue = filterValue.Substring(2, filterValue.Length - 2);
                            connector = " or ";
                        }

                        if (string.IsNullOrEmpty(col.FilterValue))
                        {
                            col.FilterValue = filterValue;
                        }
                        else
                        {
                            // Later conditions repeat the header because GetFilterExpression puts
                            // the header only in front of the whole value.
                            col.FilterValue = col.FilterValue + connector + col.HeaderName + " " + filterValue;
                        }


                    }
                }
            }


            return reportColumnCollection;
        }


        /// <summary>
        /// Lists visible columns only, and totaled ones as "sum(h) t_h": Name plus totaled Qty
        /// gives "Name, sum(Qty) t_Qty".
        /// </summary>
        public string GetFieldList()
        {
            if (this == null || this.Count < 1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (ReportColumn col in this)
            {
                if (col.Visible)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }

                    if (col.Totaled)
                    {
                        sb.Append("sum(" + col.HeaderName + ") t_" + col.HeaderName);
                    }
                    else
                    {
                        sb.Append(col.HeaderName);
                    }
                }
            }


            return sb.ToString();
        }


        /// <summary>
        /// Prefixes are written in the fixed order H, T, G, A, D, E. A hidden, totaled Qty becomes
        /// "H:T:Qty", which the HeaderName setter parses back to the same flags.
        /// </summary>
        public string GetHeaderString()
        {
            if (this == null || this.Count < 1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (ReportColumn col in this)
            {
                if (sb.Length > 0)
                {
                    sb.Append(";");
                }

                if (!col.Visible)
                {
                    sb.Append("H:");
                }

                if (col.Totaled)
                {
                    sb.Append("T:");
                }

                if (col.Grouped)
                {
                    sb.Append("G:");
                }

                if (col.SortMethod == SortMethod.Ascending)
                {
                    sb.Append("A:");
                }

                if (col.SortMethod == SortMethod.Descending)
                {
                    sb.Append("D:");
                }

                if (col.Editable)
                {
                    sb.Append("E:");
                }

                sb.Append(col.HeaderName);
            }


            return sb.ToString();
        }


        /// <summary>
        /// Expression columns are written back with a leading "=" so PropertyName parsing restores
        /// them. A column with neither is written as a bare "=", which reads back empty, so this
        /// list stays aligned with the header list.
        /// </summary>
        public string GetPropertyString()
        {
            if (this == null || this.Count < 1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (ReportColumn col in this)
            {
                if (sb.Length > 0)
                {
                    sb.Append(";");
                }

                if (!string.IsNullOrEmpty(col.PropertyName))
                {
                    sb.Append(col.PropertyName);
                }
                else
                {
                    sb.Append("=");
                    sb.Append(col.Expression);
                }
            }


            return sb.ToString();
        }


        /// <summary>
        /// Writes header;value pairs in the form CreateFromList reads. A combined value such as
        /// "&gt;5 or Qty &lt;2" is written as it is, and reading it back restores the same
        /// FilterValue.
        /// </summary>
        public string GetFilterString()
        {
            if (this == null || this.Count < 1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (ReportColumn col in this)
            {
                if (!string.IsNullOrEmpty(col.FilterValue))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(";");
                    }

                    sb.Append(col.HeaderName);
                    sb.Append(";");
                    sb.Append(col.FilterValue);



                }
            }


            return sb.ToString();
        }


        /// <summary>
        /// Hidden columns are left out even when grouped.
        /// </summary>
        public string GetGroupByString()
        {

            if (this == null || this.Count < 1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (ReportColumn col in this)
            {
                if (col.Grouped && col.Visible)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(col.HeaderName);
                }
            }


            return sb.ToString();
        }


        /// <summary>
        /// Each condition is wrapped in parentheses and joined with "and". Qty "&gt;5 or Qty &lt;2"
        /// and Name "= 'x'" give "(Qty &gt;5 or Qty &lt;2) and (Name = 'x')". Columns without a
        /// filter are skipped.
        /// </summary>
        public string GetFilterExpression()
        {

            if (this == null || this.Count < 1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (ReportColumn col in this)
            {
                if (!string.IsNullOrEmpty(col.FilterValue))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" and ");
                    }

                    sb.Append("(" + col.HeaderName + " " + col.FilterValue + ")");
                }
            }


            return sb.ToString();
        }



    }
}
