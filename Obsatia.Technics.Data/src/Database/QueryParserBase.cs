/*
 * Expands placeholders in SQL text. First, every "%SCHEMA%" is replaced by the schema given to the
 * constructor. Then the text is scanned for pairs of '%' characters. Each pair whose text starts
 * with "%TO_DATE" goes to the subclass's ParseDateTimeFunction, and the result is put in its
 * place. Other %…% pairs are left as they are.
 */
using System;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Database
{
    public abstract class QueryParserBase : IQueryParser
    {
        #region Variables
        private string m_schemaValue;
        private const string m_schemaKeywork = "%SCHEMA%";
        private const string m_toDataTimeFunction = "%TO_DATE";
        #endregion

        #region Abstracts
        protected abstract string ParseDateTimeFunction(string statement);
        #endregion

        public QueryParserBase(string schema)
        {
            m_schemaValue = schema;
        }

        public string SchemaKeyword
        {
            get { return m_schemaKeywork; }
        }
        public string DataTimeFunction
        {
            get { return m_toDataTimeFunction; }
        }

        public virtual string Parse(string statement)
        {
            if (statement == null)
                throw new TechnicsException("Statement can not be NULL.");

            // For example, "select * from %SCHEMA%.T" with schema "dbo" becomes "select * from
            // dbo.T". That text has no '%', so the loop below does not run.
            statement = statement.Replace(SchemaKeyword, m_schemaValue);
            int openSign = statement.IndexOf('%');
                       
            while (openSign < statement.Length && openSign > 0)
            {
                int closeSign = statement.IndexOf('%', openSign + 1);
                if (closeSign < 0) break;
                
                // The keyword runs from one '%' to the next and includes both signs, for example
                // "%TO_DATE(x)%".
                string keyWord = statement.Substring(openSign, closeSign - openSign + 1);
                if (keyWord.StartsWith(m_toDataTimeFunction)) 
                {
                    string dateTimeText = ParseDateTimeFunction(keyWord);
                    statement = statement.Replace(keyWord, dateTimeText);
                    // Moves the search position to the end of the inserted text. The next '%' is
                    // then looked for after the replacement and not inside it.
                    closeSign = openSign + dateTimeText.Length - 1;
                }
                openSign = statement.IndexOf('%', closeSign + 1);
            }
            
            return statement;
        }

    }
}
