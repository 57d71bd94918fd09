/*
 * Defines a discipline value type with a code and a description, a collection of those keyed by
 * code, and a controller that reads them from table C106_VAKGEBIEDEN and binds them to a WinForms
 * ComboBox. Each read method renders SQL and uses the prefix "VakGebiedCollection:" plus the SQL
 * text as the cache key. It returns the cached value when present, otherwise queries the database
 * and caches only non-empty results with CacheType.Disk. The list and single-item reads share one
 * SqlQuery instance, which the VakGebiedQuery property resets on each access; callers must fetch
 * it through that property before adding their own clauses. Database or mapping failures are
 * rethrown as TechnicsException.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Windows.Forms;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

#endregion

namespace Obsatia.Technics.Catalog
{
    #region Classes

    #region VakGebied

    /// <summary>
    /// Class with <see cref="VakGebied" /> data
    /// </summary>
    [Serializable]
    [SmartAssembly.Attributes.DoNotPruneTypeAttribute]
    [SmartAssembly.Attributes.DoNotObfuscateTypeAttribute]
    public class VakGebied
    {
        /// <summary>
        /// The code of the discipline
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// The description of the discipline
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Gets the <see cref="System.String" /> representation of the object
        /// </summary>
        /// <returns>
        /// The <see cref="System.String" /> representation of the object
        /// </returns>
        public override string ToString()
        {
            // A null code yields an empty string, so list and combo text is never null; for Code
            // "W" this returns "W".
            return m_code == null ? "" : m_code;
        }

        /// <summary>
        /// Creates a copy based on this object
        /// </summary>
        /// <returns>Copied object</returns>
        public VakGebied CloneValues()
        {
            // MemberwiseClone copies both string fields into a new object, so changing the copy's
            // Code or Description leaves this instance unchanged.
            return MemberwiseClone() as VakGebied;
        }

        #region Functions

        /// <summary>
        /// Get a VakGebied
        /// </summary>
        public static VakGebied Werktuigbouw
        {
            get
            {
                // Each of these static properties builds a new instance on every call, so callers
                // may modify the result without affecting other callers; the description comes
                // from the Resource strings, and only the code is fixed.
                return new VakGebied {Code = "W", Description = Resource.HVAC};
            }
        }

        /// <summary>
        /// Get a VakGebied
        /// </summary>
        public static VakGebied Elektra
        {
            get
            {
                return new VakGebied {Code = "E", Description = Resource.Electric};
            }
        }

        /// <summary>
        /// Get a VakGebied
        /// </summary>
        public static VakGebied Architectuur
        {
            get
            {
                return new VakGebied {Code = "A", Description = Resource.Architecture};
            }
        }

        /// <summary>
        /// Get a VakGebied
        /// </summary>
        public static VakGebied Constructie
        {
            get
            {
                return new VakGebied {Code = "CON", Description = Resource.Construction};
            }
        }

        /// <summary>
        /// Get a VakGebied
        /// </summary>
        public static VakGebied Coordinatie
        {
            get
            {
                return new VakGebied {Code = "COOR", Description = Resource.Coordination};
            }
        }

        /// <summary>
        /// Get a VakGebied
        /// </summary>
        public static VakGebied VasteVoorzieningen
        {
            get
            {
                return new VakGebied {Code = "VV", Description = Resource.FixedResources};
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// The code of the discipline
        /// </summary>
        private string m_code = "";

        /// <summary>
        /// The description of the discipline
        /// </summary>
        private string m_description = "";

        #endregion
    }

    #endregion

    #region VakGebiedCollection

    /// <summary>
    /// Class with <see cref="VakGebied" /> collection
    /// </summary>
    [Serializable]
    public class VakGebiedCollection : KeyedCollection<string, VakGebied>
    {
        /// <summary>
        /// Creates a new <see cref="VakGebiedCollection" /> object
        /// </summary>
        public VakGebiedCollection()
        {
        }

        /// <summary>
        /// Creates a new <see cref="VakGebiedCollection" /> object
        /// </summary>
        /// <param name="array"><see cref="VakGebied" /> list</param>
        public VakGebiedCollection(VakGebied[] array)
        {
            if (array == null) return;
            // Items are added in array order; a null element fails in GetKeyForItem, and a second
            // element with an existing Code makes KeyedCollection throw ArgumentException.
            foreach (VakGebied item in array) Add(item);
        }

        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        ///  </summary>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        /// <param name="item">The element from which to extract the key. </param>
        protected override string GetKeyForItem(VakGebied item)
        {
            // Code is the key, so indexing and Contains take a code string, for example
            // collection["E"], compared with the default case-sensitive string comparer.
            return item.Code;
        }
    }

    #endregion

    #endregion

    #region VakGebiedController

    /// <summary>
    /// Controller to get/set <see cref="VakGebied" /> data from database
    /// </summary>
    public class VakGebiedController : Controller, IVakGebiedController
    {
        private readonly IDatabaseConnection m_database;
        private readonly IQueryBuilder m_queryBuilder;
        private SqlQuery m_vakGebiedQuery;
        private Cache vakGebiedCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="VakGebiedController"/> class.
        /// </summary>
        public VakGebiedController()
        {
            // Every controller instance uses the default connection and that connection's query
            // builder, so the rendered SQL matches that database's dialect.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            // Keeps a reference to the Cache supplied by the base Controller; all reads and writes
            // below go through this field.
            vakGebiedCache = Cache;
        }

        /// <summary>
        /// Build basic <see cref="SqlQuery"/> for <see cref="VakGebied"/> list/item
        /// </summary>
        protected SqlQuery VakGebiedQuery
        {
            get
            {
                // The query object is shared by every call on this controller, so clauses added by
                // the previous caller are cleared here; the three selected fields are kept because
                // they never change.
                if (m_vakGebiedQuery != null)
                {
                    m_vakGebiedQuery.Wheres.Clear();
                    m_vakGebiedQuery.OrderByFields.Clear();
                    m_vakGebiedQuery.Joins.Clear();
                    m_vakGebiedQuery.Distinct = false;

                    return m_vakGebiedQuery;
                }

                if (m_vakGebiedQuery == null)
                {
                    // Built once, on first access, selecting the id, code and description columns
                    // of C106_VAKGEBIEDEN.
                    m_vakGebiedQuery = new SqlQuery(QueryType.Select, "C106_VAKGEBIEDEN");
                    m_vakGebiedQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_ID"));
                    m_vakGebiedQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_CODE"));
                    m_vakGebiedQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_OMSCHRIJVING"));
                }
                return m_vakGebiedQuery;
            }
        }

        /// <summary>
        /// Not used in the controller
        /// </summary>
        protected override bool ReadAll
        {
            // The getter always returns false, and the setter discards any value assigned.
            get { return false; }
            set {}
        }

        /// <summary>
        /// Get list of <see cref="VakGebied" />
        /// </summary>
        public VakGebiedCollection getVakGebiedCollection()
        {

            VakGebiedCollection vakGebiedList = new VakGebiedCollection();

            try
            {
                SqlQuery qVakGebieden = VakGebiedQuery;
                // The ordering is part of the rendered SQL and so also part of the cache key
                // below.
                qVakGebieden.OrderByFields.Add(new OrderByField(true, 0, new Field("C106_VAKGEBIEDEN", "C106_OMSCHRIJVING")));

                string sql = m_queryBuilder.RenderSql(qVakGebieden);

                // The key is the prefix plus the full SQL text, so different queries get different
                // entries; the as cast gives null both on a miss and when the entry holds another
                // type, and either case falls through to a database read.
                vakGebiedList = (vakGebiedCache["VakGebiedCollection:" + sql] as VakGebiedCollection);
                if (vakGebiedList == null)
                {
                    vakGebiedList = new VakGebiedCollection();
                    using (DbCommand command = m_database.CreateCommand(sql))
                    {
                        DbDataReaderHelper rHelper = m_database.ExecuteReader(command);
                        command.Dispose();
                        while (rHelper.Read())
                        {
                            VakGebied vakGebied = new VakGebied();
                            vakGebied.Code = rHelper.GetString("C106_CODE");
                            vakGebied.Description = rHelper.GetString("C106_OMSCHRIJVING");

                            // KeyedCollection.Add throws on a duplicate code, and the catch below
                            // turns that into a TechnicsException.
                            vakGebiedList.Add(vakGebied);
                        }
                        rHelper.Close();

                        // An empty result is not cached, so the next call queries the database
                        // again.
                        if (vakGebiedList != null && vakGebiedList.Count > 0)
                        {
                            vakGebiedCache.Set("VakGebiedCollection:" + sql, vakGebiedList, CacheType.Disk);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, from building the query to reading rows, surfaces as
                // TechnicsException carrying the full text of the original exception and its inner
                // exception.
                throw new TechnicsException(e.ToString(), e.InnerException);
            }
            return vakGebiedList;
        }


        /// <summary>
        /// Lists only disciplines that are referenced from R140_FAMILIES, ordered by description,
        /// and caches the result under its own SQL, which differs from getVakGebiedCollection
        /// because of the join, where and distinct clauses.
        /// </summary>
        public VakGebiedCollection getFamilyVakGebiedCollection()
        {

            VakGebiedCollection vakGebiedList = new VakGebiedCollection();

            try
            {
                SqlQuery qVakGebieden = VakGebiedQuery;
                qVakGebieden.OrderByFields.Add(new OrderByField(true, 0, new Field("C106_VAKGEBIEDEN", "C106_OMSCHRIJVING")));
                // Joins families on the shared C106_ID column and filters on R140_ID, so a
                // discipline with no family row is left out.
                qVakGebieden.Joins.Add(new Join(new Field("R140_FAMILIES", "C106_ID"), new Field("C106_VAKGEBIEDEN", "C106_ID")));
                qVakGebieden.Wheres.Add(new Where(new Field("R140_FAMILIES", "R140_ID", FieldType.Int, " is not null"), Operator.Is, true));
                // The join can return one row per family, so both DISTINCT and the Contains check
                // below are used to keep each code only once.
                qVakGebieden.Distinct = true;

                string sql = m_queryBuilder.RenderSql(qVakGebieden);

                vakGebiedList = (vakGebiedCache["VakGebiedCollection:" + sql] as VakGebiedCollection);
                if (vakGebiedList == null)
                {
                    vakGebiedList = new VakGebiedCollection();
                    using (DbCommand command = m_database.CreateCommand(sql))
                    {
                        DbDataReaderHelper rHelper = m_database.ExecuteReader(command);
                        command.Dispose();
                        while (rHelper.Read())
                        {
                            VakGebied vakGebied = new VakGebied();
                            vakGebied.Code = rHelper.GetString("C106_CODE");
                            vakGebied.Description = rHelper.GetString("C106_OMSCHRIJVING");
                            // Skipping an existing code keeps the first row read for that code,
                            // and prevents the ArgumentException that a duplicate key would cause.
                            if (!vakGebiedList.Contains(vakGebied.Code))
                            {
                                vakGebiedList.Add(vakGebied);
                            }
                        }
                        rHelper.Close();

                        if (vakGebiedList != null && vakGebiedList.Count > 0)
                        {
                            vakGebiedCache.Set("VakGebiedCollection:" + sql, vakGebiedList, CacheType.Disk);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString(), e.InnerException);
            }
            return vakGebiedList;
        }

        /// <summary>
        /// Get <see cref="VakGebied" />
        /// </summary>
        /// <param name="id"><see cref="VakGebied"/> id</param>
        /// <param name="code"><see cref="VakGebied"/> code</param>
        /// <returns><see cref="VakGebied"/> with the given id or code</returns>
        public VakGebied getVakGebied(int id, string code)
        {
            VakGebied vakGebied = null;

            // With neither an id nor a code there is nothing to filter on, so null is returned
            // without touching the cache or the database.
            if (id == 0 && string.IsNullOrEmpty(code))
            {
                return vakGebied;
            }

            try
            {
                SqlQuery qVakGebied = VakGebiedQuery;
                // The id takes precedence: for id 5 and code "E", only C106_ID = 5 is filtered on
                // and the code is ignored.
                if (id != 0)
                {
                    qVakGebied.Wheres.Add(new Where(new Field("C106_VAKGEBIEDEN", "C106_ID", FieldType.Int, id.ToString()), Operator.Equal, true));
                }
                else if (! string.IsNullOrEmpty(code))
                {
                    qVakGebied.Wheres.Add(new Where(new Field("C106_VAKGEBIEDEN", "C106_CODE", FieldType.String, code), Operator.Equal, true));
                }

                string sql = m_queryBuilder.RenderSql(qVakGebied);

                // Single items are cached under the same prefix as lists; the keys still differ
                // because the SQL carries the where clause.
                vakGebied = (vakGebiedCache["VakGebiedCollection:" + sql] as VakGebied);
                if (vakGebied == null)
                {
                    using (DbCommand command = m_database.CreateCommand(sql))
                    {
                        DbDataReaderHelper rHelper = m_database.ExecuteReader(command);
                        command.Dispose();
                        // Only the first matching row is read; when no row matches, vakGebied
                        // stays null, nothing is cached, and null is returned.
                        if (rHelper.HasRows)
                        {
                            rHelper.Read();
                            vakGebied = new VakGebied();
                            vakGebied.Code = rHelper.GetString("C106_CODE");
                            vakGebied.Description = rHelper.GetString("C106_OMSCHRIJVING");
                        }
                        rHelper.Close();
                        if (vakGebied != null)
                        {
                            vakGebiedCache.Set("VakGebiedCollection:" + sql, vakGebied, CacheType.Disk);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString(), e.InnerException);
            }
            return vakGebied;
        }

        /// <summary>
        /// Get id of the given <see cref="VakGebied"/>
        /// </summary>
        /// <param name="vakGebied"><see cref="VakGebied"/></param>
        /// <returns>Id of the given <see cref="VakGebied"/>, zero of not found</returns>
        public int GetIdForVakGebied(VakGebied vakGebied)
        {
            // A null object or an empty code returns 0, the value used for "not found", without a
            // query.
            if (vakGebied == null || string.IsNullOrEmpty(vakGebied.Code))
            {
                return 0;
            }

            return GetIdForCode(vakGebied.Code);
        }

        /// <summary>
        /// Get id of a <see cref="VakGebied"/> with the equal code
        /// </summary>
        /// <param name="code">Code to search for</param>
        /// <returns>Id of found <see cref="VakGebied"/>, zero of not found</returns>
        public int GetIdForCode(string code)
        {
            int id = 0;

            if (string.IsNullOrEmpty(code))
            {
                return id;
            }

            // Uses its own query selecting only C106_ID instead of the shared VakGebiedQuery, so
            // it neither clears nor depends on clauses from other calls.
            SqlQuery qVakGebied = new SqlQuery(QueryType.Select, "C106_VAKGEBIEDEN");
            qVakGebied.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_ID"));
            qVakGebied.Wheres.Add(new Where(new Field("C106_VAKGEBIEDEN", "C106_CODE", FieldType.String, code), Operator.Equal, true));

            string sql = m_queryBuilder.RenderSql(qVakGebied);

            // A cached id is used only when it is non-zero; 0 is never stored, so a code that was
            // not found is looked up again on every call.
            if (vakGebiedCache.Contains("VakGebiedCollection:" + sql))
            {
                id = (Int32)vakGebiedCache["VakGebiedCollection:" + sql];
            }

            // Reached on a cache miss, and the database is queried; the id is read from the first
            // matching row only.
            if (id.Equals(0))
            {
                using (DbCommand command = m_database.CreateCommand(sql))
                {
                    DbDataReaderHelper rHelper = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (rHelper.HasRows)
                    {
                        rHelper.Read();
                        id = rHelper.GetInt("C106_ID");
                    }
                    rHelper.Close();
                    // Only a real id is cached; a missing code keeps 0 and adds no entry.
                    if (!id.Equals(0))
                    {
                        vakGebiedCache.Set("VakGebiedCollection:" + sql, id, CacheType.Disk);
                    }
                }
            }
            return id;

        }

        /// <summary>
        /// Assigns a <see cref="VakGebiedCollection" /> to the <see cref="ComboBox" /> given
        /// </summary>
        /// <param name="cmbBox"><see cref="ComboBox" /> to fill</param>
        /// <param name="vakGebiedCollection">
        /// <see cref="VakGebiedCollection" /> to assign
        /// </param>
        /// <param name="cSelected"><see cref="VakGebied" /> to select</param>
        public void VakGebiedCollection2Combo(ComboBox cmbBox, VakGebiedCollection vakGebiedCollection, string cSelected)
        {
            try
            {
                // The combo shows Description and returns Code as its SelectedValue, because these
                // names match the VakGebied properties.
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";
                cmbBox.DataSource = vakGebiedCollection;
                // Selection is attempted only for a non-empty code present in the collection;
                // otherwise the combo keeps whatever selection the data binding gave it.
                if (cSelected != null && cSelected.Length > 0 && vakGebiedCollection.Contains(cSelected))
                {
                    // The combo item is found by reference to the collection element with that
                    // code, and its index becomes the selection.
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf(vakGebiedCollection[cSelected]);
                }
            }
            catch
            {
                // ignored
            }
        }

        #endregion
    }
}
