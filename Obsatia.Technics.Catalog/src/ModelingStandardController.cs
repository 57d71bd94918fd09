/*
 * Reads rows of the S213_STANDARD table into ModelingStandard objects, either one row by standard
 * name or all rows in sorted order. Both reads reuse one SqlQuery object per controller, render it
 * to SQL and use "ModelingStandard:" plus that SQL as a cache key. A repeated request is therefore
 * served from the cache without touching the database. Only non-null results are cached, and any
 * failure is rethrown as a TechnicsException carrying the original exception's text.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using RalneFen.Definitions;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Klasse ModelingStandardController
    /// Vult de Domeinklasse ModelingStandard vanuit onderstaande tabel(len) in de database.
    /// - [S213_STANDARD]
    /// </summary>
    public class ModelingStandardController : Obsatia.Technics.Data.Controller
    {
        #region fields...

        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;
        private SqlQuery m_modellingQuery;
        /// <summary>
        /// Taken from the base Cache once in the constructor; every result of this controller is
        /// stored in it.
        /// </summary>
        private Cache m_modellingCache;

        #endregion

        #region constructors...

        public ModelingStandardController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_modellingCache = this.Cache;
        }

        #endregion

        #region properties...

        /// <summary>
        /// TranslationQuery is the query that is used to fill the ModelingStandard
        /// </summary>
        protected SqlQuery TranslationQuery
        {
            // Returns the same query object each time after clearing its conditions and sort
            // order, so GetStandard and GetStandards never see each other's filters; the field
            // list built once is kept.
            get
            {
                if (m_modellingQuery != null)
                {
                    m_modellingQuery.Wheres.Clear();
                    m_modellingQuery.OrderByFields.Clear();
                    return m_modellingQuery;
                }

                if (m_modellingQuery == null)
                {
                    m_modellingQuery = this.GetNewTranslationQuery();
                }

                return m_modellingQuery;
            }
        }

        /// <summary>
        /// Returns a modellingquery-object
        /// </summary>
        /// <returns></returns>
        private SqlQuery GetNewTranslationQuery()
        {
            // The five selected columns are exactly those CreateModelingStandard reads, so the two
            // lists must change together.
            string tableName = "S213_STANDARD";

            SqlQuery modelingQuery = new
                SqlQuery(QueryType.SELECT, tableName);
            modelingQuery.Fields.Add(new Field(tableName, "S213_STANDARD"));
            modelingQuery.Fields.Add(new Field(tableName, "S213_OMSCHRIJVING"));
            modelingQuery.Fields.Add(new Field(tableName, "S213_TYPESYNTAX"));
            modelingQuery.Fields.Add(new Field(tableName, "S213_TYPESYNTAXFIT"));
            modelingQuery.Fields.Add(new Field(tableName, "S213_SHAREDPARAMETERFILE"));
            return modelingQuery;
        }

        /// <summary>
        /// Fixed at false; assignments to it are ignored.
        /// </summary>
        protected override bool ReadAll
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        #endregion

        #region methods...

        /// <summary>
        /// Get one set of data from the database
        /// </summary>        
        /// <param name="standardName">The name of the standard</param> 
        /// <returns>The ModelingStandard</returns>
        public ModelingStandard GetStandard(string standardName)
        {
            ModelingStandard ModelingStandard = null;
            // Null or empty names return null without a query or cache lookup.
            if (string.IsNullOrEmpty(standardName))
            {
                return ModelingStandard;
            }

            try
            {
                var modelingQuery = TranslationQuery;
                modelingQuery.Wheres.Add(new Where(new Field("S213_STANDARD", "S213_STANDARD", FieldType.VARCHAR, standardName), Operator.EQUAL, true));
                string sqlStatement = m_queryBuilder.RenderSql(modelingQuery);
                // The key holds the full rendered SQL, and with it the requested name, so each
                // name gets its own entry.
                if (m_modellingCache.Contains("ModelingStandard:" + sqlStatement))
                {
                    ModelingStandard = (ModelingStandard)m_modellingCache["ModelingStandard:" + sqlStatement];
                }
                if (ModelingStandard == null)
                {
                    DbCommand command = m_database.CreateCommand(sqlStatement);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (reader.HasRows)
                    {
                        // Only the first row is used if several rows share the name.
                        reader.Read();
                        ModelingStandard = CreateModelingStandard(reader);
                    }
                    reader.Close();
                    // A missing standard stays null and is not stored, so the next request for the
                    // same name queries again.
                    if (ModelingStandard != null)
                    {
                        m_modellingCache.Set("ModelingStandard:" + sqlStatement, ModelingStandard, CacheType.STATIC);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
            }

            return ModelingStandard;
        }

        /// <summary>
        /// CreateModelingStandard()
        /// Create one ModelingStandard instance
        /// </summary>
        /// <returns>returns a ModelingStandard instance</returns>
        private ModelingStandard CreateModelingStandard(DbDataReaderHelper dataReader)
        {
            ModelingStandard ModelingStandard = new ModelingStandard();
            // A null reader yields an empty ModelingStandard rather than null.
            if (dataReader == null)
            {
                return ModelingStandard;
            }
            // Each null column value becomes "", so these five properties are never left null.
            ModelingStandard.StandardName = dataReader.GetString("S213_STANDARD") ?? "";
            ModelingStandard.Description = dataReader.GetString("S213_OMSCHRIJVING") ?? "";
            ModelingStandard.TypeNameSyntax = dataReader.GetString("S213_TYPESYNTAX") ?? "";
            ModelingStandard.TypeNameSyntaxFittings = dataReader.GetString("S213_TYPESYNTAXFIT") ?? "";
            ModelingStandard.SharedParameterFileName = dataReader.GetString("S213_SHAREDPARAMETERFILE") ?? "";
            return ModelingStandard;
        }

        /// <summary>
        /// Get all elements from de database
        /// </summary>        
        /// <returns>The ModelingStandard</returns>
        public IList<ModelingStandard> GetStandards()
        {
            IList<ModelingStandard> ModelingStandard = null;

            try
            {
                var modelingQuery = this.TranslationQuery;
                // Sorting by standard name makes the rendered SQL differ from any GetStandard
                // query. That keeps the two methods' entries under the shared prefix apart, and
                // the casts on read rely on it.
                modelingQuery.OrderByFields.Add(new OrderByField(false, 0, new Field("S213_STANDARD", "S213_STANDARD", FieldType.VARCHAR)));
                string sqlStatement = m_queryBuilder.RenderSql(modelingQuery);
                if (m_modellingCache.Contains("ModelingStandard:" + sqlStatement))
                {
                    ModelingStandard = (IList<ModelingStandard>)m_modellingCache["ModelingStandard:" + sqlStatement];
                }
                if (ModelingStandard == null)
                {
                    DbCommand command = m_database.CreateCommand(sqlStatement);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (reader.HasRows)
                    {
                        // The list is created only when rows exist, so an empty table returns null
                        // instead of an empty list, and that null is not cached.
                        ModelingStandard = new List<ModelingStandard>();
                        while (reader.Read())
                        {
                            // Rows are mapped in the order the database returns them, which
                            // follows the sort added above.
                            ModelingStandard.Add(CreateModelingStandard(reader));
                        }
                    }
                    reader.Close();
                    if (ModelingStandard != null)
                    {
                        m_modellingCache.Set("ModelingStandard:" + sqlStatement, ModelingStandard, CacheType.STATIC);
                    }
                }

            }
            catch (Exception ex)
            {
                // As in GetStandard, only the exception text is carried over, not the exception as
                // inner.
                throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
            }

            return ModelingStandard;
        }
        #endregion
    }
}
