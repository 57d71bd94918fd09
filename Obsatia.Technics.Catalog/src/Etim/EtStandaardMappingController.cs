/*
 * Loads ET06_STANDAARDMAPPING rows into EtStandaardMapping objects, either straight from that
 * table or through ET07_SUBTYPEKENMERKEN joined on ET06_ID. Two lazily built SqlQuery objects are
 * reused: each get clears their filters and order, and the caller adds its own conditions. The
 * rendered SQL, prefixed with "StandaardMappingCollection:", becomes the cache key for single
 * mappings and collections alike. On a miss the query runs on the default connection and rows are
 * mapped by CreateStandaardMapping. Collections skip rows whose EcCode, PosNr and VolgNr text has
 * already been seen, and failures are rethrown as TechnicsException.
 */
using System;
using System.Data.Common;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Etim {
    public class EtStandaardMappingController : Controller, IEtStandaardMappingController {
        private IDatabaseConnection m_database;
        private Cache m_standaardMappingCache;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Reused select on ET06 alone, handed out by StandaardMappingQuery.
        /// </summary>
        private SqlQuery m_standaardMappingQuery;
        /// <summary>
        /// Reused select on ET07 joined to ET06, handed out by SubtypeKenmerkenQuery.
        /// </summary>
        private SqlQuery m_subtypeKenmerkenQuery;

        public EtStandaardMappingController() {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_standaardMappingCache = this.Cache;
        }

        /// <summary>
        /// Fixed at false; assignments are discarded.
        /// </summary>
        protected override bool ReadAll {
            get { return false; }

            set { }
        }

        /// <summary>
        /// Builds a fresh list on each call so the two queries never share one FieldCollection;
        /// both select the eight ET06 columns that CreateStandaardMapping reads.
        /// </summary>
        private FieldCollection getBaseFields() {
            FieldCollection fields = new FieldCollection();
            fields.Add(new Field("ET06_STANDAARDMAPPING", "ET06_ID"));
            fields.Add(new Field("ET06_STANDAARDMAPPING", "ET06_ECCODE"));
            fields.Add(new Field("ET06_STANDAARDMAPPING", "ET06_POSNR"));
            fields.Add(new Field("ET06_STANDAARDMAPPING", "ET06_VOLGNR"));
            fields.Add(new Field("ET06_STANDAARDMAPPING", "C010_VELDNAAM"));
            fields.Add(new Field("ET06_STANDAARDMAPPING", "C015_CODE"));
            fields.Add(new Field("ET06_STANDAARDMAPPING", "ET06_FORMULAC015"));
            fields.Add(new Field("ET06_STANDAARDMAPPING", "ET06_FORMULAKENMERK"));

            return fields;
        }

        protected SqlQuery StandaardMappingQuery {
            get {
                // Clears the previous caller's filters and order but keeps the fields, so
                // conditions from one lookup never carry into the next.
                if(m_standaardMappingQuery != null) {
                    this.m_standaardMappingQuery.Wheres.Clear();
                    this.m_standaardMappingQuery.OrderByFields.Clear();

                    return this.m_standaardMappingQuery;
                }

                if(m_standaardMappingQuery == null) {
                    this.m_standaardMappingQuery = new SqlQuery(QueryType.Select, "ET06_STANDAARDMAPPING");

                    this.m_standaardMappingQuery.Fields = getBaseFields();
                }

                return this.m_standaardMappingQuery;
            }
        }

        protected SqlQuery SubtypeKenmerkenQuery {
            get {
                if(m_subtypeKenmerkenQuery != null) {
                    this.m_subtypeKenmerkenQuery.Wheres.Clear();
                    this.m_subtypeKenmerkenQuery.OrderByFields.Clear();

                    return this.m_subtypeKenmerkenQuery;
                }

                if(m_subtypeKenmerkenQuery == null) {
                    // Selects only ET06 columns from ET07 joined to ET06, so each result row is a
                    // mapping reached through an ET07 row.
                    this.m_subtypeKenmerkenQuery = new SqlQuery(QueryType.Select, "ET07_SUBTYPEKENMERKEN");

                    this.m_subtypeKenmerkenQuery.Fields = getBaseFields();

                    this.m_subtypeKenmerkenQuery.Joins.Add(new Join(new Field("ET06_STANDAARDMAPPING", "ET06_ID"), new Field("ET07_SUBTYPEKENMERKEN", "ET06_ID")));
                }

                return this.m_subtypeKenmerkenQuery;
            }
        }

        /// <summary>
        /// Passing no condition returns every mapping, ordered by ET06_ECCODE.
        /// </summary>
        public EtStandaardMappingCollection getStandaardMappingCollection() {
            Where where = null;
            return getStandaardMappings(where);
        }

        /// <summary>
        /// A null or empty array falls back to all mappings. Otherwise the Eccodes become a quoted
        /// IN list passed as raw Stuff text; for example, codes A and B'C give in ('A', 'B''C').
        /// </summary>
        public EtStandaardMappingCollection getStandaardMappingCollection(EtimKenmerk[] etimKenmerken) {
            if (etimKenmerken == null || etimKenmerken.Length.Equals(0)){
                return getStandaardMappingCollection();
            }

            // A null Eccode becomes an empty '' entry in the list.
            StringBuilder sb = new StringBuilder("in ('" + EscapeSqlLiteral(etimKenmerken[0].Eccode));

            for (int i = 1; i < etimKenmerken.Length; i++){
                sb.Append("', '");
                sb.Append(EscapeSqlLiteral(etimKenmerken[i].Eccode));
            }

            sb.Append("')");

            Where where = new Where(new Field("ET06_STANDAARDMAPPING", "ET06_ECCODE", FieldType.Stuff, sb.ToString()), Operator.In, true);

            return getStandaardMappings(where);
        }

        /// <summary>
        /// Doubles each single quote so a code cannot end the literal early; null becomes an empty
        /// string.
        /// </summary>
        private static string EscapeSqlLiteral(string value) {
            if (value == null) {
                return string.Empty;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Shared by both collection overloads: applies the optional condition, orders by
        /// ET06_ECCODE and caches the result whether or not it is empty.
        /// </summary>
        private EtStandaardMappingCollection getStandaardMappings(Where where) {
            EtStandaardMappingCollection collection = null;

            try {
                SqlQuery query = StandaardMappingQuery;

                if(where != null) {
                    query.Wheres.Add(where);
                }

                query.OrderByFields.Add(new OrderByField(true, 0, new Field("ET06_STANDAARDMAPPING", "ET06_ECCODE")));

                string sql = m_queryBuilder.RenderSql(query);

                if(m_standaardMappingCache.Contains("StandaardMappingCollection:" + sql)) {
                    collection = (EtStandaardMappingCollection)this.m_standaardMappingCache["StandaardMappingCollection:" + sql];
                }

                if(collection == null) {
                    collection = new EtStandaardMappingCollection();
                    DbCommand cmd = this.m_database.CreateCommand(sql);
                    DbDataReaderHelper helper = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    if(helper.HasRows) {
                        while(helper.Read()) {
                            EtStandaardMapping etStandaardMapping = CreateStandaardMapping(helper);
                            // Rows without an EcCode are skipped.
                            if(!string.IsNullOrEmpty(etStandaardMapping.EcCode)) {
                                // Looks up the text EcCode|PosNr|VolgNr, for example ABC|1|2, and
                                // adds the row only when that lookup fails, so later repeats lose
                                // to the first row.
                                if(!collection.Contains(etStandaardMapping.EcCode + "|" + etStandaardMapping.PosNr.ToString() + "|" + etStandaardMapping.VolgNr.ToString())) {
                                    collection.Add(etStandaardMapping);
                                }
                            }
                        }
                    }

                    helper.Close();

                    // Stored even when empty, so a query with no match does not reach the database
                    // again while the entry stays cached.
                    this.m_standaardMappingCache.Set("StandaardMappingCollection:" + sql, collection, CacheType.Normal);
                }
            }
            catch(Exception exc) {
                throw new TechnicsException(exc.ToString());
            }

            return collection;
        }

        /// <summary>
        /// A non-zero id wins over code and is rendered as raw text. Returns null when both are
        /// unset or no row matches, and only found mappings are cached.
        /// </summary>
        public EtStandaardMapping getStandaardMapping(int id, string code) {
            EtStandaardMapping etStandaardMapping = null;

            if(id == 0 && string.IsNullOrEmpty(code)) {
                return etStandaardMapping;
            }

            try {
                SqlQuery query = StandaardMappingQuery;

                Field field = null;

                if(id != 0) {
                    field = new Field("ET06_STANDAARDMAPPING", "ET06_ID", FieldType.Stuff, id.ToString());
                } else {
                    field = new Field("ET06_STANDAARDMAPPING", "ET06_ECCODE", FieldType.String, code);
                }

                if(field != null) {
                    query.Wheres.Add(new Where(field, Operator.EqualTo, true));
                }

                // No order is set, so with several matches the first row the database returns is
                // used. The collection methods add an order field that this query lacks, so their
                // SQL and cache key differ despite the shared prefix.
                string sql = m_queryBuilder.RenderSql(query);

                if(m_standaardMappingCache.Contains("StandaardMappingCollection:" + sql)) {
                    etStandaardMapping = (EtStandaardMapping)this.m_standaardMappingCache["StandaardMappingCollection:" + sql];
                }

                if(etStandaardMapping == null) {
                    DbCommand cmd = this.m_database.CreateCommand(sql);
                    DbDataReaderHelper helper = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    if(helper.Read()) {
                        etStandaardMapping = CreateStandaardMapping(helper);
                    }

                    helper.Close();

                    if(etStandaardMapping != null) {
                        this.m_standaardMappingCache.Set("StandaardMappingCollection:" + sql, etStandaardMapping, CacheType.Normal);
                    }
                }
            }
            catch(Exception exc) {
                throw new TechnicsException(exc.ToString());
            }

            return etStandaardMapping;
        }

        /// <summary>
        /// Same as the three-argument form, without a field-name filter.
        /// </summary>
        public EtStandaardMappingCollection getSubtypeKenmerken(PartType partType, SubType subType) {
            return getSubtypeKenmerken(partType, subType, null);
        }

        /// <summary>
        /// Returns null when neither type has a code. A subType whose Parent has a code replaces
        /// partType with that parent, overriding whatever the caller passed.
        /// </summary>
        public EtStandaardMappingCollection getSubtypeKenmerken(PartType partType, SubType subType, string fieldName) {
            EtStandaardMappingCollection collection = null;

            if((partType == null || string.IsNullOrEmpty(partType.Code)) && (subType == null || string.IsNullOrEmpty(subType.Code))) {
                return collection;
            }

            if(subType != null && subType.Parent != null && !string.IsNullOrEmpty(subType.Parent.Code)) {
                partType = subType.Parent;
            }

            try {
                SqlQuery query = SubtypeKenmerkenQuery;

                Where where = null;
                Field field = null;

                // Each type filter is an equality condition with a nested IsNotNull check on the
                // same column. The empty string value only fills that field, and how the nested
                // check joins the equality is left to the query builder.
                if (partType != null && !string.IsNullOrEmpty(partType.Code)) {
                    field = new Field("ET07_SUBTYPEKENMERKEN", "C003_CODE", FieldType.String, partType.Code);
                    where = new Where(field, Operator.EqualTo, true);
                    field = new Field("ET07_SUBTYPEKENMERKEN", "C003_CODE", FieldType.String, "");
                    where.Wheres.Add(new Where(field, Operator.IsNotNull, false));
                    query.Wheres.Add(where);
                }

                if(subType != null && !string.IsNullOrEmpty(subType.Code)) {
                    field = new Field("ET07_SUBTYPEKENMERKEN", "C022_CODE", FieldType.String, subType.Code);
                    Where subWhere = new Where(field, Operator.EqualTo, true);
                    field = new Field("ET07_SUBTYPEKENMERKEN", "C022_CODE", FieldType.String, "");
                    subWhere.Wheres.Add(new Where(field, Operator.IsNotNull, false));
                    query.Wheres.Add(subWhere);
                }

                // Optional narrowing to one ET07_VELDNAAM.
                if(!string.IsNullOrEmpty(fieldName)) {
                    field = new Field("ET07_SUBTYPEKENMERKEN", "ET07_VELDNAAM", FieldType.String, fieldName);
                    where = new Where(field, Operator.EqualTo, true);
                    query.Wheres.Add(where);
                }

                // Orders by C022_CODE first and C003_CODE second.
                query.OrderByFields.Add(new OrderByField(false, 0, new Field("ET07_SUBTYPEKENMERKEN", "C022_CODE")));
                query.OrderByFields.Add(new OrderByField(false, 1, new Field("ET07_SUBTYPEKENMERKEN", "C003_CODE")));

                string sql = m_queryBuilder.RenderSql(query);

                if(m_standaardMappingCache.Contains("StandaardMappingCollection:" + sql)) {
                    collection = (EtStandaardMappingCollection)this.m_standaardMappingCache["StandaardMappingCollection:" + sql];
                }

                // A cached empty collection counts as a miss, and only non-empty results are
                // cached below, so lookups without matches reach the database on every call.
                if(collection == null || collection.Count.Equals(0)) {
                    collection = new EtStandaardMappingCollection();
                    DbCommand cmd = this.m_database.CreateCommand(sql);
                    DbDataReaderHelper helper = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    if(helper.HasRows) {
                        while(helper.Read()) {
                            EtStandaardMapping etStandaardMapping = CreateStandaardMapping(helper);
                            // Unlike getStandaardMappings, rows with an empty EcCode are not
                            // skipped here; only the EcCode|PosNr|VolgNr text check filters
                            // repeats.
                            if(!collection.Contains(etStandaardMapping.EcCode + "|" + etStandaardMapping.PosNr + "|" + etStandaardMapping.VolgNr)) {
                                collection.Add(etStandaardMapping);
                            }
                        }
                    }

                    helper.Close();

                    if(collection.Count > 0) {
                        this.m_standaardMappingCache.Set("StandaardMappingCollection:" + sql, collection, CacheType.Normal);
                    }
                }
            }
            catch(Exception exc) {
                throw new TechnicsException(exc.ToString());
            }

            return collection;
        }

        /// <summary>
        /// Finds the first mapping whose C015_CODE equals the argument. Returns null for an empty
        /// argument or no match, and only found mappings are cached.
        /// </summary>
        public EtStandaardMapping getC015Mapping(string c015_code) {
            EtStandaardMapping etStandaardMapping = null;

            if(string.IsNullOrEmpty(c015_code)) {
                return etStandaardMapping;
            }

            try {
                SqlQuery query = StandaardMappingQuery;

                Field field = new Field("ET06_STANDAARDMAPPING", "C015_CODE", FieldType.String, c015_code);

                if(field != null) {
                    query.Wheres.Add(new Where(field, Operator.EqualTo, true));
                }

                string sql = m_queryBuilder.RenderSql(query);

                if(m_standaardMappingCache.Contains("StandaardMappingCollection:" + sql)) {
                    etStandaardMapping = (EtStandaardMapping)this.m_standaardMappingCache["StandaardMappingCollection:" + sql];
                }

                if(etStandaardMapping == null) {
                    DbCommand cmd = this.m_database.CreateCommand(sql);
                    DbDataReaderHelper helper = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    if(helper.Read()) {
                        etStandaardMapping = CreateStandaardMapping(helper);
                    }

                    helper.Close();

                    if(etStandaardMapping != null) {
                        this.m_standaardMappingCache.Set("StandaardMappingCollection:" + sql, etStandaardMapping, CacheType.Normal);
                    }
                }
            }
            catch( Exception exc) {
                throw new TechnicsException( exc.ToString() );
            }

            return etStandaardMapping;
        }

        /// <summary>
        /// Maps the current reader row by column name; the columns read must stay within
        /// getBaseFields, since both queries select only those.
        /// </summary>
        private EtStandaardMapping CreateStandaardMapping(DbDataReaderHelper reader) {
            int id = reader.GetInt("ET06_ID");
            string c006_code = reader.GetString("ET06_ECCODE");
            int volgnr = reader.GetInt("ET06_VOLGNR");
            string veldNaam = reader.GetString("C010_VELDNAAM");
            string c015_code = reader.GetString("C015_CODE");

            EtStandaardMapping etStandaardMapping = new EtStandaardMapping() {
                Id = id,
                EcCode = c006_code,
                PosNr = reader.GetInt("ET06_POSNR"),
                VolgNr = volgnr,
                C010_VeldNaam = veldNaam,
                C015_Code = c015_code,
                FormulaC015 = reader.GetString("ET06_FORMULAC015"),
                FormulaKenmerk = reader.GetString("ET06_FORMULAKENMERK")
            };

            return etStandaardMapping;
        }
    }
}
