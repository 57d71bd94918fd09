/*
 * Reads every sheet of the workbook in the given stream into one DataSet, with every cell held as
 * text, using ExcelDataReader. The constructor only keeps the stream. ConvertExcelToDataSet
 * rewinds it, walks the sheets with NextResult and the rows of each sheet with Read, and turns any
 * failure into a null result.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using ExcelDataReader;

namespace RalneFen.IO.Excel
{
    /// <summary>
    /// Reads a fixture data workbook (.xlsx or .xls) into a DataSet: one table per sheet, named after the
    /// sheet, whose first row holds the column names; cells become text, empty cells DBNull.
    /// </summary>
    public class FixtureExcelHelper
    {
        private readonly Stream m_stream;

        public FixtureExcelHelper(MemoryStream stream)
        {
            m_stream = stream;
        }

        /// <summary>Returns null when the stream is no readable workbook.</summary>
        public DataSet ConvertExcelToDataSet()
        {
            try
            {
                // Rewinding lets the same stream be converted again after an earlier read or write
                // left it at its end.
                m_stream.Position = 0;
                DataSet dataSet = new DataSet();
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(m_stream))
                {
                    do
                    {
                        DataTable table = new DataTable(reader.Name);
                        while (reader.Read())
                        {
                            // The first row only names the columns, and a blank or repeated header
                            // is named by its position instead, so the headers "A", "", "A" become
                            // A, Column1 and Column2.
                            if (table.Columns.Count == 0)
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    string name = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                                    table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + i : name, typeof(string));
                                }
                                continue;
                            }
                            DataRow row = table.NewRow();
                            // Cells beyond the width of the header row are dropped, and a row
                            // shorter than that row leaves its remaining columns as DBNull.
                            for (int i = 0; i < Math.Min(reader.FieldCount, table.Columns.Count); i++)
                            {
                                object value = reader.GetValue(i);
                                // Invariant formatting keeps a number such as 1.5 as "1.5"
                                // whatever the user's locale is.
                                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                                row[i] = string.IsNullOrEmpty(text) ? (object)DBNull.Value : text;
                            }
                            table.Rows.Add(row);
                        }
                        dataSet.Tables.Add(table);
                    }
                    while (reader.NextResult());
                }
                return dataSet;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
