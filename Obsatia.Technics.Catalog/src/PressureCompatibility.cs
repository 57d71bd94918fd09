/*
 * Loads every row of C195_DRUKTRAPCOMPATIBILITEIT into a PressureCompatibilityCollection and
 * caches it under one fixed key. The query joins in the connection method code and the pressure
 * increment code for each row. GetCompatibilityCode then searches that collection for the row
 * matching a pressure increment, connection method and integer size, returning its compatibility
 * code or 0. The controller reads the database only when the cache has no entry under that key.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Exceptions;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    public  class PressureCompatibility
    {
        public string PressureIncrementCode;
        public string ConnectionMethodCode;
        public int Diameter;
        public int CompatibiliteitsCode;
    }

    public class PressureCompatibilityCollection : Collection<PressureCompatibility>
    {
        /// <summary>
        /// A null pressure increment or connection method gives 0 without a search, so 0 stands
        /// both for no match and for missing input.
        /// </summary>
        public int GetCompatibilityCode(PressureIncrement pressureIncrement, ConnectionMethod connectionMethod, ShapeDimension dimension)
        {
            if (pressureIncrement == null || connectionMethod == null)
            {
                return 0;
            }
            foreach (PressureCompatibility pc in this)
            {
                // The size is truncated by the int cast before comparison, so a GetSize of 50.8
                // matches a Diameter of 50; the first matching row wins.
                if ((connectionMethod.Code == pc.ConnectionMethodCode)
                        && (pressureIncrement.Code == pc.PressureIncrementCode)
                        && ((int) dimension.GetSize() == pc.Diameter))
                    return pc.CompatibiliteitsCode;
            }
            return 0;
        }
    }

    public class PressureCompatibilityController : Controller
    {
        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;


        public PressureCompatibilityController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
        }

        protected override bool ReadAll
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public PressureCompatibilityCollection GetCompatibilityCodes()
        {
            var pressureCompatibility = new PressureCompatibilityCollection();
            // The key is fixed, so after the first load every call returns the cached collection
            // instead of reading the table.
            string allPressureCompatibilitiesName = "AllPressureCompatibilities";
            if (this.Cache.Contains(allPressureCompatibilitiesName))
            {
                return (PressureCompatibilityCollection)Cache[allPressureCompatibilitiesName];
            }
            var query = new SqlQuery(QueryType.SELECT, "C195_DRUKTRAPCOMPATIBILITEIT");
            query.Fields.Add(new Field("C195_DRUKTRAPCOMPATIBILITEIT", "C195_COMPATIBILITEITSCODE"));
            query.Fields.Add(new Field("C195_DRUKTRAPCOMPATIBILITEIT", "C195_DIAMETER"));

            // Each join adds the code column of the joined table, giving every row the codes that
            // GetCompatibilityCode compares against.
            query.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C195_DRUKTRAPCOMPATIBILITEIT", "C007_ID")));
            query.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE"));

            query.Joins.Add(new Join(new Field("C117_DRUKTRAPPEN", "C117_ID"), new Field("C195_DRUKTRAPCOMPATIBILITEIT", "C117_ID")));
            query.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_CODE"));
            string sqlStatement = m_queryBuilder.RenderSql(query);
            var command = m_database.CreateCommand(sqlStatement);
            DbDataReaderHelper reader = m_database.ExecuteReader(command);
            while (reader.Read())
            {
                PressureCompatibility tmpPressureCompatibility = this.CreatePressureCompatibility(reader);
                pressureCompatibility.Add(tmpPressureCompatibility);
            }
            reader.Close();
            // The collection is stored even when the table is empty, so an empty result is not
            // re-read.
            Cache.Set(allPressureCompatibilitiesName, pressureCompatibility, CacheType.STATIC);
            return pressureCompatibility;
        }

        private PressureCompatibility CreatePressureCompatibility(DbDataReaderHelper reader)
        {
            // Maps the four selected columns by name; these names must match those added to the
            // query.
            return new PressureCompatibility()
            {
                PressureIncrementCode = reader.GetString("C117_CODE"),
                ConnectionMethodCode = reader.GetString("C007_CODE"),
                Diameter = reader.GetInt("C195_DIAMETER"),
                CompatibiliteitsCode = reader.GetInt("C195_COMPATIBILITEITSCODE")
            };
        }

    }
}
