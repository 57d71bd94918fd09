/*
 * Looks up a nominal diameter in the C190_DRAADDIAMETERREEKS table and returns its nominal, inner
 * and outer values as a Diameter. One select query is built lazily and reused. Every access
 * through DiameterQuery strips its filter and ordering, and GetDiameter then adds the filter for
 * the requested value. Results are cached under a key made from the rendered SQL, so a repeat
 * lookup for the same value skips the database. Exceptions are caught here rather than passed to
 * the caller.
 */
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;


namespace Obsatia.Technics.Catalog.Preferences
{
    /// <summary>
    /// Controls diameter objects from or to the database.
    /// </summary>
    public class ThreadedDiameterController : Controller
    {
        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;
        private SqlQuery m_diameterQuery;
        private SqlQuery m_widthQuery;
        /// <summary>
        /// Taken from the base Controller's Cache in the constructor; entries are stored under
        /// "Diameter:" followed by the rendered SQL.
        /// </summary>
        private Cache diametersCache;

        /// <summary>
        /// Constructor, sets the db to use.
        /// </summary>
        public ThreadedDiameterController()
            : base()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            diametersCache = this.Cache;
        }

        /// <summary>
        /// Get the Query for Diameter.
        /// </summary>
        protected SqlQuery DiameterQuery
        {
            get
            {
                // If is already set clear the wheres
                if (m_diameterQuery != null)
                {
                    // Clearing here lets GetDiameter add one Where and one OrderBy per call
                    // without conditions from earlier calls piling up, so callers must add their
                    // own filter after every access.
                    m_diameterQuery.Wheres.Clear();
                    m_diameterQuery.OrderByFields.Clear();

                    return m_diameterQuery;
                }

                if (m_diameterQuery == null)
                {
                    // Fields and Distinct are set only on this first access and persist on the
                    // reused query.
                    m_diameterQuery = new SqlQuery(QueryType.Select, "C190_DRAADDIAMETERREEKS");

                    m_diameterQuery.Fields.Add(new Field("C190_DRAADDIAMETERREEKS", "C190_DN"));
                    m_diameterQuery.Fields.Add(new Field("C190_DRAADDIAMETERREEKS", "C190_DIAMINW"));
                    m_diameterQuery.Fields.Add(new Field("C190_DRAADDIAMETERREEKS", "C190_DIAMUITW"));
                    m_diameterQuery.Distinct = true;
                }

                return m_diameterQuery;
            }
        }

        /// <summary>
        /// Always reports false; any value assigned to it is discarded.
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

        /// <summary>
        /// Get a specific diameter from the database.
        /// </summary>
        /// <param name="nominalDiameterValue">The nominal diameter to get details from.</param>
        /// <returns>diameter specifications</returns>
        public Diameter GetDiameter(double nominalDiameterValue)
        {
            Diameter diameter = null;

            // Zero returns null before any query or cache access.
            if (nominalDiameterValue.Equals(0))
            {
                // Used when there is no logic for calculating the diameter.
                return diameter;
            }

            try
            {
                SqlQuery q = this.DiameterQuery;
                // InvariantCulture keeps a decimal point in the SQL literal, e.g. 15.5 renders as
                // "15.5" rather than "15,5" under a comma-decimal culture.
                q.Wheres.Add(new Where(new Field("C190_DRAADDIAMETERREEKS", "C190_DN", FieldType.Bare, nominalDiameterValue.ToString(CultureInfo.InvariantCulture)), Operator.Equals, true));
                q.OrderByFields.Add(new OrderByField(true, 0, new Field("C190_DRAADDIAMETERREEKS", "C190_DN")));

                string sql = m_queryBuilder.RenderSql(q);

                // The rendered SQL embeds the diameter value, so each value gets its own cache
                // entry; e.g. 20 and 25 are cached separately.
                if (diametersCache.Contains("Diameter:" + sql))
                {
                    diameter = (Diameter)diametersCache["Diameter:" + sql];
                }

                if (diameter == null)
                {
                    System.Data.Common.DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();

                    // Only the first row is read; any further matching rows are ignored.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        diameter = this.CreateDiameter(reader);
                    }
                    reader.Close();

                    if (diameter != null && diameter != null)
                    {
                        // Only a found diameter is cached, so a value missing from the table is
                        // queried again on every call.
                        diametersCache.Set("Diameter:" + sql, diameter, CacheType.DailyLimitation);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown only when the connection string lacks "=tcp:";
                // otherwise it is dropped silently and whatever diameter holds is returned.
                if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            return diameter;
        }

        /// <summary>
        /// Creates a diameter object from given dataReader.
        /// </summary>
        /// <param name="dataReader">The current dataReader that must stand on a data row.</param>
        /// <returns>A diameter object, filled from source.</returns>
        private Diameter CreateDiameter(DbDataReaderHelper dataReader)
        {
            // Each column is rounded to two decimals, e.g. a stored 21.3456 becomes 21.35, and the
            // CloneValues copy is returned rather than the initialized object.
            Diameter diameter = new Diameter
            {
                Value = Math.Round(dataReader.GetDouble("C190_DN"), 2),
                ValueOuter = Math.Round(dataReader.GetDouble("C190_DIAMUITW"), 2),
                ValueInner = Math.Round(dataReader.GetDouble("C190_DIAMINW"), 2),
            }
            .CloneValues();

            return diameter;
        }
    }
}
