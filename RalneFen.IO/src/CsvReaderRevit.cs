using System;
using System.Data;
using System.IO;

using RalneFen.IO.CsvParser;

namespace RalneFen.IO
{
    public class CsvReaderRevit : CsvReader
    {
        public CsvReaderRevit(string filename, bool headers) : base(filename, headers)
        {
            ///Check if file is tab delimited or semi-colon. If its tab, then strip tabs from the content.
            int charInt = Reader.Peek();
            // A leading tab marks the file as tab delimited; every tab is then stripped from the
            // whole content, including tabs inside values, and the reader reads an in-memory copy.
            if (charInt.Equals(0x09))
            {
                string srContent = Reader.ReadToEnd();
                srContent = srContent.Replace("\t", "");
                Reader = new StringReader(srContent);
            }

            charInt = Reader.Peek();
            Separator = (char)charInt;
        }

        /// <summary>
        /// Parses a CSV using the headers as column names.
        /// </summary>
        /// <returns>DataTable containing data.</returns>
        public override DataTable Parse()
        {
            DataTable columnTable = base.Parse();
            if(columnTable == null)
                return columnTable;

            foreach(DataColumn dc in columnTable.Columns)
            {
                // The first column is renamed regardless of its header; the other columns keep
                // their header as Caption.
                if (columnTable.Columns.IndexOf(dc) == 0) // first column should always be the type!
                {
                    dc.ColumnName = "Type";
                    continue;
                }

                string caption = dc.ColumnName;
                dc.ColumnName = GetRevitColumnName(dc);
                dc.Caption = caption;
            }

            return columnTable;
        }

        private string GetRevitColumnName(DataColumn dc)
        {
            string newName = string.Empty;
            // Empty pieces are skipped, so "Width####Length##mm" becomes "Width - Length [mm]";
            // parts after the third are dropped.
            string[] parts = dc.ColumnName.Split(new string[]{"##"}, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 2)
                newName = parts[0] + " - " + parts[1] + " [" + parts[2] + "]";
            else if (parts.Length > 1)
                newName = parts[0] + " - " + parts[1];
            else
                newName = dc.ColumnName;

            return newName;
        }
    }
}
