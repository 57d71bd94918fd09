/*
 * Reads part bases from C005_ONDERDELEN with their joined node implementation, display, subtype
 * and part type, either filtered by node implementation and subtype codes or by a list of ids.
 * Both public queries start from CreatePartBaseQuery, add their filters and hand the query to
 * Read. Read renders it to SQL, reuses a cached collection for that exact SQL, and otherwise
 * builds one PartBase per row through CreatePartBase and caches the result.
 */
using System;
using System.Data.Common;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Reads part bases (C005_ONDERDELEN) with their node implementation, subtype (and its type)
    /// and display.
    /// </summary>
    public class PartBaseController : Controller, IPartBaseController
    {
        /// <summary>
        /// The connection that runs the SQL; its query builder is kept beside it, so a query is
        /// rendered by the same connection that executes it.
        /// </summary>
        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;

        public PartBaseController() : this(null)
        {
        }

        public PartBaseController(IDatabaseConnection databaseConnection)
        {
            // A null connection falls back to DatabaseConnections.DefaultConnection.
            m_database = databaseConnection ?? DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
        }

        protected override bool ReadAll
        {
            // Reports false whatever is assigned; the setter discards the value.
            get { return false; }
            set { }
        }

        /// <summary>
        /// The query for part bases; callers add their own filters.
        /// </summary>
        internal static SqlQuery CreatePartBaseQuery()
        {
            SqlQuery query = new SqlQuery(QueryType.Select, "C005_ONDERDELEN");
            CatalogDatabaseSource.AddPartBaseFields(query);
            CatalogDatabaseSource.AddPartBaseJoins(query);
            return query;
        }

        /// <summary>
        /// A null node implementation or subtype does not filter.
        /// </summary>
        public PartBaseCollection GetPartBases(NodeImplementation ni, SubType st)
        {
            SqlQuery query = CreatePartBaseQuery();
            // A null object and a null or empty code both mean no filter, so GetPartBases(null,
            // null) reads every part base. The codes are matched on the joined C004 and C022
            // tables.
            if (ni != null && !string.IsNullOrEmpty(ni.Code))
                query.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.Text, ni.Code), Operator.Equals, true));
            if (st != null && !string.IsNullOrEmpty(st.Code))
                query.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, st.Code), Operator.Equals, true));
            return Read(query);
        }

        public PartBaseCollection GetPartBases(int[] id)
        {
            SqlQuery query = CreatePartBaseQuery();
            // A null or empty array adds no filter, so every part base is read.
            if (id != null && id.Length > 0)
            {
                // The ids are joined into an IN list, e.g. {3, 7} becomes " in (3,7)"; duplicates
                // are kept as given.
                StringBuilder values = new StringBuilder(" in (");
                for (int i = 0; i < id.Length; i++)
                {
                    if (i > 0) values.Append(",");
                    values.Append(id[i].ToString());
                }
                values.Append(")");
                query.Wheres.Add(new Where(new Field("C005_ONDERDELEN", "C005_ID", FieldType.NumericField, values.ToString()), Operator.In, true));
            }
            return Read(query);
        }

        internal PartBaseCollection Read(SqlQuery query)
        {
            // Read adds the ordering by C005_ID itself, so rows come back in id order and the
            // ordering is part of the rendered SQL used as the cache key.
            query.OrderByFields.Add(new OrderByField(true, 0, new Field("C005_ONDERDELEN", "C005_ID")));
            string sql = m_queryBuilder.RenderSql(query);
            // The cache key is the full rendered SQL, so two queries share a cached collection
            // only when their filters render identically.
            if (Cache.Contains("PartBaseCollection:" + sql))
                return (PartBaseCollection)Cache["PartBaseCollection:" + sql];

            PartBaseCollection partBases = new PartBaseCollection();
            try
            {
                DbCommand command = m_database.CreateCommand(sql);
                DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                command.Dispose();
                while (dataReader.Read())
                {
                    partBases.Add(CreatePartBase(dataReader));
                }
                dataReader.Close();
            }
            catch (Exception ex)
            {
                // Any failure while reading is rethrown as a TechnicsException carrying the full
                // exception text; nothing is cached then.
                throw new TechnicsException(ex.ToString());
            }
            Cache.Set("PartBaseCollection:" + sql, partBases, CacheType.Catalog);
            return partBases;
        }

        internal static PartBase CreatePartBase(DbDataReaderHelper reader)
        {
            PartBase partBase = new PartBase();
            partBase.Id = reader.GetInt("C005_ID");
            partBase.NodeImplementation = CatalogDatabaseSource.CreateNodeImplementation(reader);
            partBase.Display = CatalogDatabaseSource.CreateDisplay(reader);
            SubType subType = CatalogDatabaseSource.CreateSubType(reader);
            // A part type is only read when a subtype was found; the part's Parent is that
            // subtype, which may be null.
            if (subType != null)
                subType.Parent = CatalogDatabaseSource.CreatePartType(reader);
            partBase.Parent = subType;
            return partBase;
        }
    }
}
