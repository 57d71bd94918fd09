using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace RalneFen.IO.CsvParser
{
    /// <summary>
    /// Reads a delimited text file into a DataTable. Values may be quoted ("a;b"), a doubled quote
    /// inside quotes is one quote, and a quoted value may span lines.
    /// </summary>
    public class CsvReader
    {
        private TextReader m_reader;
        private char m_separator = ',';
        private bool m_headers;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filename">Path to the file to read</param>
        /// <param name="headers">True if the first row holds the column names</param>
        public CsvReader(string filename, bool headers)
        {
            m_reader = new StreamReader(filename, Encoding.Default, true);
            m_headers = headers;
        }

        public TextReader Reader
        {
            get { return m_reader; }
            set { m_reader = value; }
        }

        public char Separator
        {
            get { return m_separator; }
            set { m_separator = value; }
        }

        /// <summary>
        /// Parses the rest of Reader; all values are text.
        /// </summary>
        /// <returns>DataTable containing data, or null when there is no row at all.</returns>
        public virtual DataTable Parse()
        {
            List<string[]> rows = new List<string[]>();
            using (m_reader)
            {
                string[] row;
                while ((row = ReadRow()) != null)
                {
                    if (row.Length == 1 && row[0].Length == 0)
                        continue;
                    rows.Add(row);
                }
            }

            if (rows.Count == 0)
                return null;

            DataTable table = new DataTable();
            int first = 0;
            if (m_headers)
            {
                foreach (string name in rows[0])
                    table.Columns.Add(name.Trim(), typeof(string));
                first = 1;
            }

            for (int i = first; i < rows.Count; i++)
            {
                while (table.Columns.Count < rows[i].Length)
                    table.Columns.Add();
                table.Rows.Add(rows[i]);
            }
            return table;
        }

        /// <summary>
        /// Reads one row, or null at the end of the text.
        /// </summary>
        private string[] ReadRow()
        {
            if (m_reader.Peek() < 0)
                return null;

            List<string> values = new List<string>();
            StringBuilder value = new StringBuilder();
            bool quoted = false;
            int c;
            while ((c = m_reader.Read()) >= 0)
            {
                char ch = (char)c;
                if (quoted)
                {
                    if (ch != '"')
                        value.Append(ch);
                    else if (m_reader.Peek() == '"')
                        value.Append((char)m_reader.Read());
                    else
                        quoted = false;
                }
                else if (ch == '"')
                    quoted = true;
                else if (ch == m_separator)
                {
                    values.Add(value.ToString());
                    value.Length = 0;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && m_reader.Peek() == '\n')
                        m_reader.Read();
                    break;
                }
                else
                    value.Append(ch);
            }
            values.Add(value.ToString());
            return values.ToArray();
        }
    }
}
