/*
 * Reads discipline templates from R139_DISCIPLINETEMPLATES, joined to the discipline, view soort
 * and view type tables, and turns each row into an RvtDisciplineTemplate through
 * CatalogDatabaseSource. Each public method takes the shared DisciplineTemplateQuery, which is
 * reset on access, and adds its own filters and ordering. It then renders the SQL and uses the
 * prefixed SQL text as the key into a memory cache, querying the database only on a miss. Every
 * database read stores its result in the cache, so later calls that render the same SQL are
 * answered from memory. Failures are rethrown as TechnicsException.
 */
using Obsatia.Technics.Data.Cache;
namespace Obsatia.Technics.Catalog
{
    using System;
    using Obsatia.Technics.Data;
    using Obsatia.Technics.Data.Database;
    using Obsatia.Technics.Data.Database.Query;
    using Obsatia.Technics.Exceptions;

    public class RvtDisciplineTemplateController : Controller, IRvtDisciplineTemplateController
    {
        private IDatabaseConnection m_database;
        /// <summary>
        /// Taken from the base Controller's Cache property. All three read methods store their
        /// entries here under the DisciplineTemplateCollection prefix.
        /// </summary>
        private Cache m_disciplineTemplateCache;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Created on first access to DisciplineTemplateQuery and reused after that; its filters
        /// and ordering are cleared on every access.
        /// </summary>
        private SqlQuery m_disciplineTemplateQuery = null;

        public RvtDisciplineTemplateController()
            : base()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
             m_disciplineTemplateCache = Cache;
        }

        /// <summary>
        /// The getter always returns false and any assignment is ignored.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }

            set { }
        }

        // Properties
        protected SqlQuery DisciplineTemplateQuery
        {
            get
            {
                // Callers must read this property before adding conditions, because any Where or
                // OrderBy added earlier is removed here. Two reads in a row therefore share the
                // same object and reset it.
                if (m_disciplineTemplateQuery != null)
                {
                    m_disciplineTemplateQuery.Wheres.Clear();
                    m_disciplineTemplateQuery.OrderByFields.Clear();
                    return m_disciplineTemplateQuery;
                }

                if (m_disciplineTemplateQuery == null)
                {
                    m_disciplineTemplateQuery = new SqlQuery(QueryType.Select, "R139_DISCIPLINETEMPLATES");
                    m_disciplineTemplateQuery.Fields.Add(new Field("R139_DISCIPLINETEMPLATES", "R139_ID"));
                    m_disciplineTemplateQuery.Fields.Add(new Field("R139_DISCIPLINETEMPLATES", "C105_ID"));
                    m_disciplineTemplateQuery.Fields.Add(new Field("R139_DISCIPLINETEMPLATES", "R141_ID"));
                    m_disciplineTemplateQuery.Fields.Add(new Field("R139_DISCIPLINETEMPLATES", "R142_ID"));
                    m_disciplineTemplateQuery.Fields.Add(new Field("R139_DISCIPLINETEMPLATES", "R149_ID"));
                    // The joins let the filtered overload compare C105_CODE, R141_CODE and
                    // R149_CODE with the codes of the objects passed in. R142_ID is selected but
                    // not joined.
                    m_disciplineTemplateQuery.Joins.Add(new Join(new Field("C105_DISCIPLINES", "C105_ID"), new Field("R139_DISCIPLINETEMPLATES", "C105_ID")));
                    m_disciplineTemplateQuery.Joins.Add(new Join(new Field("R141_VIEWSOORTEN", "R141_ID"), new Field("R139_DISCIPLINETEMPLATES", "R141_ID")));
                    m_disciplineTemplateQuery.Joins.Add(new Join(new Field("R149_VIEWTYPES", "R149_ID"), new Field("R139_DISCIPLINETEMPLATES", "R149_ID")));
                }
                return m_disciplineTemplateQuery;
            }
        }

        public RvtDisciplineTemplateCollection getDisciplineTemplateCollection()
        {
            RvtDisciplineTemplateCollection tmpCollection = null;

            try
            {
                SqlQuery tmpDisciplineTemplateQuery = DisciplineTemplateQuery;
                // Sorting by C105_ID places the templates that share a C105_ID next to each other
                // in the result.
                tmpDisciplineTemplateQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("R139_DISCIPLINETEMPLATES", "C105_ID")));
                string sqlString = m_queryBuilder.RenderSql(tmpDisciplineTemplateQuery);

                if (m_disciplineTemplateCache.Contains("DisciplineTemplateCollection:" + sqlString))
                    tmpCollection = (RvtDisciplineTemplateCollection)m_disciplineTemplateCache["DisciplineTemplateCollection:" + sqlString];

                if (tmpCollection == null)
                {
                    tmpCollection = new RvtDisciplineTemplateCollection();
                    // Get Data using the Data class
                    System.Data.Common.DbCommand tmpCommand = m_database.CreateCommand(sqlString);
                    DbDataReaderHelper tmpReader = m_database.ExecuteReader(tmpCommand);
                    // The command is released before the rows are read; reading goes on through
                    // the reader.
                    tmpCommand.Dispose();
                    if (tmpReader.HasRows)
                    {
                        while (tmpReader.Read())
                        {
                            RvtDisciplineTemplate tmpDisciplineTemplate = CatalogDatabaseSource.CreateDisciplineTemplate(tmpReader);
                            tmpCollection.Add(tmpDisciplineTemplate);
                        }
                    }
                    tmpReader.Close();

                    // An empty collection is cached as well, so an empty table is not queried
                    // again for the same SQL.
                    m_disciplineTemplateCache.Set("DisciplineTemplateCollection:" + sqlString, tmpCollection, CacheType.Memory);
                }

            }
            catch (Exception ex)
            {
                // The whole text of the caught exception, stack trace included, is passed on as
                // the message.
                throw new TechnicsException(ex.ToString());
            }

            return tmpCollection;
        }

        public RvtDisciplineTemplate getDisciplineTemplate(int id)
        {
            RvtDisciplineTemplate returnDisciplineTemplate = null;

            // Id 0 stands for no template: null is returned with no query and no cache lookup.
            if (id == 0)
            {
                return returnDisciplineTemplate;
            }

            try
            {
                SqlQuery tmpDisciplineTemplateQuery = DisciplineTemplateQuery;
                // The filter value is the id as text, so id 12 compares R139_ID with 12 as a
                // numeric field.
                Field tmpField = new Field("R139_DISCIPLINETEMPLATES", "R139_ID", FieldType.Numeric, id.ToString());

                if (tmpField != null)
                {
                    tmpDisciplineTemplateQuery.Wheres.Add(new Where(tmpField, Operator.Equals, true));
                }

                string sqlString = m_queryBuilder.RenderSql(tmpDisciplineTemplateQuery);

                // This key uses the collection prefix too. It differs from the collection keys
                // only because this SQL has an id filter and no ordering.
                if (m_disciplineTemplateCache.Contains("DisciplineTemplateCollection:" + sqlString))
                    returnDisciplineTemplate = (RvtDisciplineTemplate)m_disciplineTemplateCache["DisciplineTemplateCollection:" + sqlString];

                if (returnDisciplineTemplate == null)
                {
                    // When no row matches, this empty template, with id 0, is cached and returned
                    // instead of null.
                    returnDisciplineTemplate = new RvtDisciplineTemplate();
                    // Get Data using the Data class
                    System.Data.Common.DbCommand tmpCommand = m_database.CreateCommand(sqlString);
                    DbDataReaderHelper tmpReader = m_database.ExecuteReader(tmpCommand);
                    tmpCommand.Dispose();
                    // Only the first row of the result is read.
                    if (tmpReader.Read())
                    {
                        returnDisciplineTemplate = CatalogDatabaseSource.CreateDisciplineTemplate(tmpReader);
                    }
                    tmpReader.Close();

                    if (returnDisciplineTemplate != null)
                        m_disciplineTemplateCache.Set("DisciplineTemplateCollection:" + sqlString, returnDisciplineTemplate, CacheType.Memory);
                }

            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return returnDisciplineTemplate;
        }

        /// <summary>
        /// Narrows the templates using each argument that is non-null and has a non-empty Code;
        /// each one adds a separate Where on its joined table. Arguments left out add no condition.
        /// Example: a discipline with code "E" and null for the other two filters on C105_CODE =
        /// "E" only.
        /// </summary>
        public RvtDisciplineTemplateCollection getDisciplineTemplateCollection(Preferences.Discipline discipline, RvtViewSoort viewSoort, RvtViewType viewType)
        {
            RvtDisciplineTemplateCollection tmpCollection = null;

            try
            {
                SqlQuery tmpDisciplineTemplateQuery = DisciplineTemplateQuery;
                Field tmpField = null;

                if (discipline != null && !string.IsNullOrEmpty(discipline.Code))
                {
                    tmpField = new Field("C105_DISCIPLINES", "C105_CODE", FieldType.Text, discipline.Code);
                    tmpDisciplineTemplateQuery.Wheres.Add(new Where(tmpField, Operator.Equals, true));
                }
                if (viewSoort != null && !string.IsNullOrEmpty(viewSoort.Code))
                {
                    tmpField = new Field("R141_VIEWSOORTEN", "R141_CODE", FieldType.Text, viewSoort.Code);
                    tmpDisciplineTemplateQuery.Wheres.Add(new Where(tmpField, Operator.Equals, true));
                }
                if (viewType != null && !string.IsNullOrEmpty(viewType.Code))
                {
                    tmpField = new Field("R149_VIEWTYPES", "R149_CODE", FieldType.Text, viewType.Code);
                    tmpDisciplineTemplateQuery.Wheres.Add(new Where(tmpField, Operator.Equals, true));
                }
                // The ordering is the same as in the unfiltered overload. If all three arguments
                // are null or have no code, the rendered SQL and the cache key match
                // getDisciplineTemplateCollection(), so both methods read and write the same
                // entry.
                tmpDisciplineTemplateQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("R139_DISCIPLINETEMPLATES", "C105_ID")));

                string sqlString = m_queryBuilder.RenderSql(tmpDisciplineTemplateQuery);

                if (m_disciplineTemplateCache.Contains("DisciplineTemplateCollection:" + sqlString))
                    tmpCollection = (RvtDisciplineTemplateCollection)m_disciplineTemplateCache["DisciplineTemplateCollection:" + sqlString];

                if (tmpCollection == null)
                {
                    tmpCollection = new RvtDisciplineTemplateCollection();
                    // Get Data using the Data class
                    System.Data.Common.DbCommand tmpCommand = m_database.CreateCommand(sqlString);
                    DbDataReaderHelper tmpReader = m_database.ExecuteReader(tmpCommand);
                    tmpCommand.Dispose();
                    if (tmpReader.HasRows)
                    {
                        while (tmpReader.Read())
                        {
                            RvtDisciplineTemplate tmpDisciplineTemplate = CatalogDatabaseSource.CreateDisciplineTemplate(tmpReader);
                            tmpCollection.Add(tmpDisciplineTemplate);
                        }
                    }
                    tmpReader.Close();

                    // tmpCollection was given a new collection above, so the result is cached here
                    // even when it is empty.
                    if (tmpCollection != null)
                        m_disciplineTemplateCache.Set("DisciplineTemplateCollection:" + sqlString, tmpCollection, CacheType.Memory);
                }

            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return tmpCollection;
        }

    }
}
