/*
 * Returns a correction factor for a supply, return and room temperature. It selects
 * C136_CORRECTIEFACTOR from the row whose three temperature columns equal the inputs, and falls
 * back to a formula when no row exists. The controller keeps one reusable SqlQuery, renders it to
 * SQL and uses "CorrectionFactor:" plus that SQL as the cache key. As a result, each temperature
 * triple goes to the database only until a non-zero result is cached. Any failure surfaces as a
 * TechnicsException.
 */
using System;
using System.Data.Common;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{

    public class CorrectionFactorController : Obsatia.Technics.Data.Controller, ICorrectionFactorController
    {
        private IDatabaseConnection m_database = null;
        private IQueryBuilder m_queryBuilder;
        private SqlQuery m_correctionFactorQuery;
        private Cache m_correctionFactorCache;
       
        public CorrectionFactorController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_correctionFactorCache = this.Cache;
        }

        /// <summary>
        /// Hands out the same SqlQuery object on every call, clearing its conditions and sort order
        /// first so filters from an earlier lookup do not stay on; the selected field is added only
        /// when the object is first built.
        /// </summary>
        protected SqlQuery CorrectionFactorQuery
        {

            get
            {
                if (m_correctionFactorQuery != null)
                {
                    m_correctionFactorQuery.Wheres.Clear();
                    m_correctionFactorQuery.OrderByFields.Clear();
                    return m_correctionFactorQuery;
                }

                if (m_correctionFactorQuery == null)
                {
                    m_correctionFactorQuery = new SqlQuery(QueryType.SELECT,
                                                          "C136_WARMTEAFGIFTECORRECTIE");
                    m_correctionFactorQuery.Fields.Add(new Field("C136_WARMTEAFGIFTECORRECTIE", "C136_CORRECTIEFACTOR"));
                }
                return m_correctionFactorQuery;
            }
        }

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

        #region methods

        public double getCorrectionFactor(double supplyTemp, double returnTemp, double roomTemp)
        {
            // 0 doubles as "nothing cached", so a cached factor of 0 does not stop the database
            // query below.
            double CorrectionFactorValue = 0;
            try
            {
                var query = CorrectionFactorQuery;
                query.Wheres.Add(new Where(new Field("C136_WARMTEAFGIFTECORRECTIE", "C136_AANVOERTEMP", FieldType.INT, supplyTemp.ToString()), Operator.EQUAL, true));
                query.Wheres.Add(new Where(new Field("C136_WARMTEAFGIFTECORRECTIE", "C136_RETOURTEMP", FieldType.INT, returnTemp.ToString()), Operator.EQUAL, true));
                query.Wheres.Add(new Where(new Field("C136_WARMTEAFGIFTECORRECTIE", "C136_RUIMTETEMP", FieldType.INT, roomTemp.ToString()), Operator.EQUAL, true));

                string sqlStatement = m_queryBuilder.RenderSql(query);
                // The key holds the whole rendered SQL, so each combination of the three
                // temperatures gets its own entry.
                if (m_correctionFactorCache.Contains("CorrectionFactor:" + sqlStatement))
                {
                    CorrectionFactorValue = (double)m_correctionFactorCache["CorrectionFactor:" + sqlStatement];
                }
                if (CorrectionFactorValue == 0)
                {
                    DbCommand command = m_database.CreateCommand(sqlStatement);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        CorrectionFactorValue = reader.GetDouble("C136_CORRECTIEFACTOR");

                    }
                    else
                    {
                        // With no row, the factor is 1 / ((mean of supply and return minus room) /
                        // 50)^1.3, rounded to two decimals; for 70, 50 and 20 the difference is
                        // 40, 0.8^1.3 is about 0.748 and the result is 1.34. A mean at or below
                        // room temperature gives 0.
                        double degreeDifference = (supplyTemp + returnTemp) / 2 - roomTemp;
                        if (degreeDifference <= 0)
                        {
                            CorrectionFactorValue = 0;
                        }
                        else
                        {
                            double tabelTempdif = 50;
                            double exp = 1.3;
                            CorrectionFactorValue = Math.Round(1 / (Math.Pow((degreeDifference / tabelTempdif), exp)), 2);
                        }
                    }
                    reader.Close();
                    // Both the table value and the computed fallback are stored under the
                    // SQL-based key.
                    m_correctionFactorCache.Set("CorrectionFactor:" + sqlStatement, CorrectionFactorValue, CacheType.STATIC);
                }
            }
            catch (System.Exception ex)
            {
                // Only the original exception's text is carried over; it is not attached as the
                // inner exception.
                throw new TechnicsException(ex.ToString());
            }
            return CorrectionFactorValue;
        }

        #endregion

    }
}
