/*
 * Reads rows of the C117_DRUKTRAPPEN table into PressureIncrement objects and
 * PressureIncrementCollection lists, and binds such a collection to a WinForms combo box. Most
 * lookups take the shared PressureIncrementQuery, add their own filter or ordering, and render it
 * to SQL through the query builder. That SQL text serves both as the cache key suffix and as the
 * command to run. A cache hit skips the database; a miss runs the command, builds objects with
 * CreatePressureIncrement and caches the result only when something was found.
 */
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using Obsatia.Technics.B.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    public class PressureIncrementController : Controller, IPressureIncrementController
    {
        #region Private declarations

        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Built on the first use of PressureIncrementQuery and reused by every later call, so its
        /// Wheres and OrderByFields are state shared between lookups.
        /// </summary>
        private SqlQuery m_pressureIncrementQuery = null;
        /// <summary>
        /// Taken from the inherited Cache in both constructors; entries are keyed by a prefix plus
        /// the rendered SQL.
        /// </summary>
        private Cache pressureIncrementCache;
        #endregion

        #region Constructors
        public PressureIncrementController() {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            pressureIncrementCache = Cache;
        }

        /// <summary>
        /// A null argument falls back to the same default connection the parameterless constructor
        /// uses; the query builder then comes from whichever connection was chosen.
        /// </summary>
        public PressureIncrementController(IDatabaseConnection databaseConnection) {
            if (databaseConnection != null) {
                m_database = databaseConnection;
            } else {
                m_database = DatabaseConnections.DefaultConnection;
            }
            m_queryBuilder = m_database.QueryBuilder;
            pressureIncrementCache = Cache; 
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// Returns the one reused query; on each call after the first it clears the Wheres and
        /// OrderByFields left by the previous caller, so a caller must add its filters after
        /// getting it and render before another lookup takes it. Distinct is not reset here, so
        /// each caller sets it itself.
        /// </summary>
        protected SqlQuery PressureIncrementQuery {
            get {
                if (m_pressureIncrementQuery != null) {
                    m_pressureIncrementQuery.Wheres.Clear();
                    m_pressureIncrementQuery.OrderByFields.Clear();
                    return m_pressureIncrementQuery;
                }

                if (m_pressureIncrementQuery == null) {
                    // These columns are the ones CreatePressureIncrement later reads by name.
                    m_pressureIncrementQuery = new SqlQuery(Data.Database.Query.QueryType.Select, "C117_DRUKTRAPPEN");
                    m_pressureIncrementQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_ID"));
                    m_pressureIncrementQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_CODE"));
                    m_pressureIncrementQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_OMSCHRIJVING"));
                    m_pressureIncrementQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_DRUKTRAP"));
                    m_pressureIncrementQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_MAXDRUK"));
                    m_pressureIncrementQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_VOLGNUMMER"));
                }

                return m_pressureIncrementQuery;
            }
        }
        #endregion

        #region ReadAll (not supported)
        /// <summary>
        /// Always reports false and ignores assignments.
        /// </summary>
        protected override bool ReadAll {
            get {
                return false; //not supported
            }
            set {
                //not supported
            }
        }
        #endregion

        #region DropDownListen vullen
        /// <summary>
        /// Binds the whole collection as the data source, showing Description and using Code as the
        /// value. cSelected is selected only when it is non-empty and contained in the collection:
        /// the item is fetched through the collection's string indexer and its position in Items
        /// becomes SelectedIndex. Any exception in binding or selecting is caught and ignored.
        /// </summary>
        public void PressureIncrementCollection2Combo(ComboBox cmbBox, PressureIncrementCollection pressureIncrementCollection, string cSelected) {
            try {
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";

                cmbBox.DataSource = pressureIncrementCollection;

                if (cSelected != null && cSelected.Length > 0 && pressureIncrementCollection.Contains(cSelected)) {
                    cmbBox.SelectedIndex = (cmbBox.Items.IndexOf(pressureIncrementCollection[cSelected]));
                }
            } catch {
            }
        }
        #endregion

        #region Results as a pressureIncrement-collection
        public PressureIncrementCollection getPressureIncrementCollection() {
            PressureIncrementCollection
            pressureIncrementCollection = null;

            try {
                SqlQuery query = PressureIncrementQuery;
                query.Distinct = true;
                // The sort on C117_DRUKTRAP becomes part of the rendered SQL and therefore of the
                // cache key.
                query.OrderByFields.Add(new OrderByField(true, 0, new Field("C117_DRUKTRAPPEN", "C117_DRUKTRAP")));

                // The rendered SQL is both the cache key suffix and the command text, so identical
                // queries share one cache entry.
                string hashKey = m_queryBuilder.RenderSql(query);

                if (pressureIncrementCache.Contains("pressureIncrementCollection:" + hashKey)) {
                    pressureIncrementCollection = (PressureIncrementCollection)pressureIncrementCache["pressureIncrementCollection:" + hashKey];
                }

                if (pressureIncrementCollection == null) {
                    pressureIncrementCollection = new PressureIncrementCollection();

                    // The command is disposed once the reader exists; rows are still read through
                    // the helper afterwards.
                    DbCommand command = m_database.CreateCommand(hashKey);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    while (dataReader.Read()) {
                        pressureIncrementCollection.Add(CreatePressureIncrement(dataReader));
                    }
                    dataReader.Close();

                    // Only non-empty results are cached, so an empty table is queried again on
                    // every call.
                    if (pressureIncrementCollection != null && pressureIncrementCollection.Count > 0) {
                        pressureIncrementCache.Set("pressureIncrementCollection:" + hashKey, pressureIncrementCollection, CacheType.Query);
                    }
                }
            } catch (Exception error) {
                // Any failure, including a failed cast of a cache entry, is rethrown as
                // TechnicsException carrying the original exception's full text.
                throw new TechnicsException(error.ToString());
            }

            return pressureIncrementCollection;
        }
        #endregion

        #region Create Functions
        /// <summary>
        /// The Function with return an PressureIncrement
        /// </summary>
        public PressureIncrement getPressureIncrement(int id, string code) {
            PressureIncrement
            pressureIncrement = null;

            // With neither an id nor a code there is nothing to filter on, so null is returned
            // without touching the cache or database.
            if (id == 0 && string.IsNullOrEmpty(code)) {
                return pressureIncrement;
            }

            try {
                SqlQuery query = PressureIncrementQuery;
                query.Distinct = true;

                // A non-zero id wins over the code: getPressureIncrement(5, "X") filters only on
                // C117_ID = 5 and ignores "X".
                if (id != 0) {
                    query.Wheres.Add(new Where(new Field("C117_DRUKTRAPPEN", "C117_ID", Data.Database.Query.FieldType.Number, id.ToString()), Data.Database.Query.Operator.Equal, true));
                } else {
                    query.Wheres.Add(new Where(new Field("C117_DRUKTRAPPEN", "C117_CODE", Data.Database.Query.FieldType.String, code), Data.Database.Query.Operator.Equal, true));
                }

                string hashKey = m_queryBuilder.RenderSql(query);

                // GetIdForCode uses the same prefix, but its SQL selects only C117_ID, so its
                // rendered keys differ and its cached ints do not collide with cached objects
                // here.
                if (pressureIncrementCache.Contains("PressureIncrement:" + hashKey)) {
                    pressureIncrement = (PressureIncrement)pressureIncrementCache["PressureIncrement:" + hashKey];
                }

                if (pressureIncrement == null) {
                    DbCommand command = m_database.CreateCommand(hashKey);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    // Only the first returned row is used; with no rows the result stays null and
                    // nothing is cached, so a missing id or code is queried again each time.
                    if (dataReader.HasRows) {
                        dataReader.Read();

                        pressureIncrement = CreatePressureIncrement(dataReader);
                    }
                    dataReader.Close();

                    if (pressureIncrement != null) {
                        pressureIncrementCache.Set("PressureIncrement:" + hashKey, pressureIncrement, CacheType.Query);
                    }
                }
            } catch (Exception error) {
                throw new TechnicsException(error.ToString());
            }

            return pressureIncrement;
        }

        /// <summary>
        /// Same lookup as getPressureIncrement but matched on C117_OMSCHRIJVING; a null or empty
        /// description returns null, and when several rows share the description only the first row
        /// read is returned.
        /// </summary>
        public PressureIncrement getPressureIncrementFromDescription(string description) {
            PressureIncrement
            pressureIncrement = null;

            if (string.IsNullOrEmpty(description)) {
                return pressureIncrement;
            }

            try {
                SqlQuery query = PressureIncrementQuery;
                query.Distinct = true;
                query.Wheres.Add(new Where(new Field("C117_DRUKTRAPPEN", "C117_OMSCHRIJVING", Data.Database.Query.FieldType.String, description), Data.Database.Query.Operator.Equal, true));

                string hashKey = m_queryBuilder.RenderSql(query);

                if (pressureIncrementCache.Contains("PressureIncrement:" + hashKey)) {
                    pressureIncrement = (PressureIncrement)pressureIncrementCache["PressureIncrement:" + hashKey];
                }

                if (pressureIncrement == null) {
                    DbCommand command = m_database.CreateCommand(hashKey);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (dataReader.HasRows) {
                        dataReader.Read();

                        pressureIncrement = CreatePressureIncrement(dataReader);
                    }
                    dataReader.Close();

                    if (pressureIncrement != null) {
                        pressureIncrementCache.Set("PressureIncrement:" + hashKey, pressureIncrement, CacheType.Query);
                    }
                }
            } catch (Exception error) {
                throw new TechnicsException(error.ToString());
            }

            return pressureIncrement;
        }

        /// <summary>
        /// Resolves the id by querying on the object's Code rather than reading its Id property; a
        /// null object or empty Code gives 0.
        /// </summary>
        public int GetIdForPressureIncrement(PressureIncrement pressureIncrement) {
            if (pressureIncrement == null || string.IsNullOrEmpty(pressureIncrement.Code)) {
                return 0;
            }

            return GetIdForCode(pressureIncrement.Code);
        }

        /// <summary>
        /// Zero is the not-found value: an empty code or no matching row gives 0, and only non-zero
        /// ids are cached.
        /// </summary>
        public int GetIdForCode(string code) {
            int id = 0;

            if (string.IsNullOrEmpty(code)) {
                return id;
            }

            // Builds its own one-column query instead of using PressureIncrementQuery, leaving the
            // shared query untouched; with no try block here, database errors reach the caller
            // unwrapped.
            SqlQuery query = new SqlQuery(QueryType.Select, "C117_DRUKTRAPPEN");
            query.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_ID"));
            query.Wheres.Add(new Where(new Field("C117_DRUKTRAPPEN", "C117_CODE", Data.Database.Query.FieldType.String, code), Data.Database.Query.Operator.Equal, true));

            string hashKey = m_queryBuilder.RenderSql(query);

            if (pressureIncrementCache.Contains("PressureIncrement:" + hashKey)) {
                // Values under this key are stored below as boxed ints, so the unboxing cast
                // matches them.
                id = (int)(pressureIncrementCache["PressureIncrement:" + hashKey]);
            }

            if (id.Equals(0)) {
                DbCommand command = m_database.CreateCommand(hashKey);
                DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                command.Dispose();

                if (dataReader.HasRows) {
                    dataReader.Read();
                    id = dataReader.GetInt("C117_ID");
                }
                dataReader.Close();

                if (!id.Equals(0)) {
                    pressureIncrementCache.Set("PressureIncrement:" + hashKey, id, CacheType.Query);
                }
            }

            return id;
        }

        #endregion

        #region Create PressureIncrement

        /// <summary>
        /// Maps the reader's current row by column name, so the caller must already have called
        /// Read. A failed read or conversion becomes a TechnicsException, which the calling
        /// lookup's catch wraps a second time.
        /// </summary>
        private PressureIncrement CreatePressureIncrement(DbDataReaderHelper dataReader) {
            PressureIncrement pressureIncrement = new PressureIncrement();
            try {
                pressureIncrement.Id = dataReader.GetInt("C117_ID");
                pressureIncrement.Code = dataReader.GetString("C117_CODE");
                pressureIncrement.Description = dataReader.GetString("C117_OMSCHRIJVING");
                pressureIncrement.Increment = dataReader.GetInt("C117_DRUKTRAP");
                pressureIncrement.Maximum = dataReader.GetInt("C117_MAXDRUK");
                pressureIncrement.Sequence = dataReader.GetInt("C117_VOLGNUMMER");
            } catch (Exception error) {
                throw new TechnicsException(error.ToString());
            }
            return pressureIncrement;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Scans the whole collection without stopping, so the last item with an equal Description
        /// wins: items with codes "A" and "B" sharing a description return "B". No match or a null
        /// description returns an empty string; a null collection with a non-null description
        /// throws.
        /// </summary>
        public string GetCodeFromDescription(PressureIncrementCollection pressureIncrementCollection, string description) {
            string code = "";
            if (description != null) {
                foreach (PressureIncrement pressureIncrement in pressureIncrementCollection) {
                    if (pressureIncrement.Description == description) { code = pressureIncrement.Code; }
                }
            }
            return code;
        }
        #endregion
    }
}
