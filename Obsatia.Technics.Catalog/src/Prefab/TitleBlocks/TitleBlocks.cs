/*
 * Reads title blocks, which are named sets of tagged attributes, from the default database and
 * caches them. GetTitleBlockNames lists distinct block names; when mainDrawing is set, it lists
 * only blocks that have an attribute row with a null C062_ID. GetTitleBlock loads one block's
 * attribute rows and classifies each attribute by which columns are non-null. Both methods store
 * their result in the global Cache under a key built from their argument. GetTitleBlock returns a
 * deep copy made by CloneValues, so callers can edit the attributes without changing the cached
 * block, whereas the name list is returned as the cached instance itself.
 */
using System;
using System.Collections.ObjectModel;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;


namespace Obsatia.Technics.Catalog.Prefab.TitleBlocks
{
    /// <summary>
    /// AddAttribute chooses the fill type from the columns that are non-null.
    /// </summary>
    public enum TitleAttributeFillType { None, Fixed, Copy, Fill };

    public class TitleAttribute
    {
        public string Tag;
        public int C062_ID;
        public string C063_CODE;
        public string Value;
        public TitleAttributeFillType FillType;

        /// <summary>
        /// A memberwise copy is enough here because every field is a string, an int or an enum.
        /// </summary>
        internal TitleAttribute CloneValues()
        {
            return MemberwiseClone() as TitleAttribute; 
        }
    }

    /// <summary>
    /// Keyed by Tag, so adding a second attribute with a tag already in the collection throws
    /// ArgumentException.
    /// </summary>
    public class TitleAttributeCollection : KeyedCollection<string, TitleAttribute>
    {
        public TitleAttributeCollection CloneValues()
        {
            TitleAttributeCollection result = new TitleAttributeCollection();
            foreach (TitleAttribute t in this)
            {
                result.Add(t.CloneValues());
            }
            return result;
        }

        protected override string GetKeyForItem(TitleAttribute item)
        {
            return item.Tag;
        }
    }

    public class TitleBlock
    {
        public string Name;
        public TitleAttributeCollection Attributes;

        public TitleBlock CloneValues()
        {
            // Name carries over from the memberwise copy, and Attributes is replaced by a per-item
            // copy, so edits to the result's attributes do not reach this block.
            TitleBlock result = MemberwiseClone() as TitleBlock;
            result.Attributes = Attributes.CloneValues();
            return result;
        }
    }

    public class TitleBlockController : Controller
    {
        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Reassigned by each query method, so it holds only the most recently built query.
        /// </summary>
        private SqlQuery m_titleBlockQuery;

        public TitleBlockController()
        {
            // The connection and its query builder are fixed at construction from the default
            // connection.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
        }

        /// <summary>
        /// Always reports false and ignores assignments.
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

        public TitleBlockNameCollection GetTitleBlockNames(bool mainDrawing)
        {
            // True and false get separate cache entries, such as "GetNames: mainDrawing=True".
            string cacheItemName = "GetNames: mainDrawing=" + mainDrawing.ToString();
            if (Cache.Contains(cacheItemName)) {
                // Returns the cached collection itself, so later callers see any changes a caller
                // makes to it.
                return Cache[cacheItemName] as TitleBlockNameCollection;
            }

            m_titleBlockQuery = new SqlQuery(QueryType.Select, "C061_STEMPELATTRIBUTEN");
            Join join = new Join(new Field("C060_STEMPELS", "C060_ID"), new Field("C061_STEMPELATTRIBUTEN", "C060_ID"));
            join.Inner = true;
            m_titleBlockQuery.Joins.Add(join);
            if (mainDrawing)
            {
                m_titleBlockQuery.Wheres.Add(new Where(new Field("C061_STEMPELATTRIBUTEN", "C062_ID"), Operator.IsNull, true));
            }
            m_titleBlockQuery.Fields.Add(new Field("C060_STEMPELS", "C060_STEMPEL"));
            // Distinct collapses the block name that the join repeats for each attribute row.
            m_titleBlockQuery.Distinct = true;
            System.Data.Common.DbCommand command = m_database.CreateCommand(m_queryBuilder.RenderSql(m_titleBlockQuery));
            DbDataReaderHelper reader = m_database.ExecuteReader(command);
            TitleBlockNameCollection result = new TitleBlockNameCollection();
            while (reader.Read())
            {
                string title_block_name = reader.GetString("C060_STEMPEL");
                // Null and empty names are skipped.
                if (title_block_name != null && title_block_name != "")
                {
                    result.Add(title_block_name);
                }
            }
            reader.Close();
            Cache.Set(cacheItemName, result, Data.Cache.CacheType.Global);
            return result;
        }

        public TitleBlock GetTitleBlock(string name)
        {
            TitleBlock result = null;
            string cacheItemName = "Get:" + name;
            if (Cache.Contains(cacheItemName))
            {
                result = Cache[cacheItemName] as TitleBlock;
                // The cached block is never handed out directly; each caller gets its own copy.
                return result.CloneValues();
            }

            m_titleBlockQuery = new SqlQuery(QueryType.Select, "C061_STEMPELATTRIBUTEN");
            m_titleBlockQuery.Fields.Add(new Field("C061_STEMPELATTRIBUTEN", "C062_ID"));
            m_titleBlockQuery.Fields.Add(new Field("C061_STEMPELATTRIBUTEN", "C061_TAG"));
            m_titleBlockQuery.Fields.Add(new Field("C061_STEMPELATTRIBUTEN", "C061_TEKST"));
            Join join = new Join(new Field("C060_STEMPELS", "C060_ID"), new Field("C061_STEMPELATTRIBUTEN", "C060_ID"));
            join.Inner = true;
            m_titleBlockQuery.Joins.Add(join);
            m_titleBlockQuery.Fields.Add(new Field("C060_STEMPELS", "C060_STEMPEL"));
            m_titleBlockQuery.Joins.Add(new Join(new Field("C063_ATTRIBUUTVULLENMET", "C063_ID"), new Field("C061_STEMPELATTRIBUTEN", "C063_ID")));
            m_titleBlockQuery.Fields.Add(new Field("C063_ATTRIBUUTVULLENMET", "C063_CODE"));
            // Restricts the rows to the block whose C060_STEMPEL equals name.
            m_titleBlockQuery.Wheres.Add(new Where(new Field("C060_STEMPELS", "C060_STEMPEL", FieldType.String, name), Operator.Equals, true));
            System.Data.Common.DbCommand command = m_database.CreateCommand(m_queryBuilder.RenderSql(m_titleBlockQuery));
            DbDataReaderHelper reader = m_database.ExecuteReader(command);
            while (reader.Read())
            {
                // The block is created from the first row only, and every row, including the
                // first, adds one attribute.
                if (result == null)
                {
                    result = CreateTitleBlock(reader);
                }
                AddAttribute(result.Attributes, reader);
            }
            reader.Close();
            Cache.Set(cacheItemName, result, Data.Cache.CacheType.Global);
            // When no row matches, result is still null, and this CloneValues call throws
            // NullReferenceException.
            return result.CloneValues();
        }

        private TitleBlock CreateTitleBlock(DbDataReaderHelper reader)
        {
            return new TitleBlock()
            {
                Attributes = new TitleAttributeCollection(),
                Name = reader.GetString("C060_STEMPEL")
            };
        }

        private void AddAttribute(TitleAttributeCollection attributes, DbDataReaderHelper reader)
        {
            TitleAttribute ta = new TitleAttribute();
            ta.C062_ID = reader.GetInt("C062_ID");
            ta.C063_CODE = reader.GetString("C063_CODE");
            ta.Tag = reader.GetString("C061_TAG");
            ta.Value = reader.GetString("C061_TEKST");
            // Precedence: a non-null C061_TEKST makes the attribute Fixed even if C062_ID or
            // C063_CODE is also set; otherwise C062_ID gives Copy, then C063_CODE gives Fill, and
            // a row with none of them gives None. For example, a row with only C063_CODE set
            // becomes Fill.
            if (!reader.IsDBNull("C061_TEKST"))
            {
                ta.FillType = TitleAttributeFillType.Fixed;
            }
            else if (!reader.IsDBNull("C062_ID"))
            {
                ta.FillType = TitleAttributeFillType.Copy;
            }
            else if (!reader.IsDBNull("C063_CODE"))
            {
                ta.FillType = TitleAttributeFillType.Fill;

            }
            else
            {
                ta.FillType = TitleAttributeFillType.None;
            }
            // Throws ArgumentException if this block already has an attribute with the same tag.
            attributes.Add(ta);
        }
    }

    /// <summary>
    /// A plain ordered list of names that allows duplicates; the Distinct query keeps repeated
    /// names out of it.
    /// </summary>
    public class TitleBlockNameCollection : Collection<string>
    {
    }
}
