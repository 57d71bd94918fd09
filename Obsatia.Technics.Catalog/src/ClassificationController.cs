/*
 * Reads classification rows from U003_CLASSIFICATIES on the "USER" connection, turns each row into
 * a Classification, and writes changes back inside a transaction. Each reader renders its SqlQuery
 * to text and uses that SQL, prefixed with "Classification:" or "ClassificationCollection:", as
 * the key into the cache inherited from Controller. It queries the database only on a miss and
 * stores only non-empty results. getClassificationCollection and getClassification share one
 * SqlQuery through ClassificationQuery, which clears its conditions on every access, so SQL must
 * be rendered before the property is read again. A successful save flushes the cache so that later
 * reads go back to the database.
 */
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using System;
using System.Data.Common;
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public class ClassificationController : Controller, IClassificationController
    {
        #region Members
        /// <summary>
        /// The connection, query builder and cache are set once in the constructor;
        /// m_classificationQuery is built on first use by ClassificationQuery and then reused.
        /// </summary>
        private IDatabaseConnection m_database = null;
        private Cache m_classificationCache = null;
        private IQueryBuilder m_queryBuilder = null;
        private SqlQuery m_classificationQuery = null;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassificationController"/> class.
        /// </summary>
        public ClassificationController()
        {
            // The connection is looked up by the name "USER", and its QueryBuilder renders every
            // SqlQuery in this class to SQL text.
            m_database = DatabaseConnections.Collection["USER"];
            m_queryBuilder = m_database.QueryBuilder;
            m_classificationCache = this.Cache;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [read all].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [read all]; otherwise, <c>false</c>.
        /// </value>
        protected override bool ReadAll { get { return false; } set { } }
        /// <summary>
        /// Gets the classification query.
        /// </summary>
        /// <value>
        /// The classification query.
        /// </value>
        protected SqlQuery ClassificationQuery
        {
            get
            {
                // The stored query is reused: its WHERE and ORDER BY lists are emptied so that
                // conditions from the previous caller do not carry over, while the select list is
                // kept.
                if (m_classificationQuery != null)
                {
                    m_classificationQuery.Wheres.Clear();
                    m_classificationQuery.OrderByFields.Clear();
                    return m_classificationQuery;
                }
                if (m_classificationQuery == null)
                {
                    // The first access builds the select list. CreateClassification reads these
                    // columns by name from each row, so this list and that method must stay in
                    // step.
                    m_classificationQuery = new SqlQuery(QueryType.SELECT, "U003_CLASSIFICATIES");
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_ID"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_CODE"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_OMSCHRIJVING"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_VALTONDER_ID"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_DIRECTORY"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C022_ID"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C022_CODE"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C004_ID"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C004_CODE"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C024_ID"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C024_CODE"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C107_ID"));
                    m_classificationQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "C107_CODE"));
                }
                return m_classificationQuery;
            }
        }
        /// <summary>
        /// Get all classifications for a given user
        /// </summary>
        /// <returns>A ClassificationCollection</returns>
        public ClassificationCollection getClassificationCollection()
        {
            ClassificationCollection collection = null;
            // Any failure, including a database error, is rethrown as a TechnicsException whose
            // message is the full text of the original exception.
            try
            {
                SqlQuery query = this.ClassificationQuery;
                // Add Order By To SQL
                query.OrderByFields.Add(new OrderByField(true, 0, new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_VALTONDER_ID"))); // order
                query.OrderByFields.Add(new OrderByField(true, 1, new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_OMSCHRIJVING"))); // order
                // Create SQL
                string sql = m_queryBuilder.RenderSql(query);
                // The rendered SQL is the cache key, so any change to the query text, even to its
                // ordering, creates a separate cache entry.
                if (m_classificationCache.Contains("ClassificationCollection:" + sql))
                {
                    collection = (ClassificationCollection)m_classificationCache["ClassificationCollection:" + sql];
                }
                if (collection == null)
                {
                    collection = new ClassificationCollection();
                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(cmd); cmd.Dispose();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            Classification classification = this.CreateClassification(reader);
                            // Add throws ArgumentException if two rows carry the same U003_ID, and
                            // the catch below rethrows it as a TechnicsException.
                            collection.Add(classification);
                        }
                    }
                    reader.Close();
                    // An empty result is not stored, so an empty table is queried again on every
                    // call.
                    if (collection != null && collection.Count > 0)
                        m_classificationCache.Set("ClassificationCollection:" + sql, collection, CacheType.MATERIAL);
                }
            }
            catch (Exception ex) { throw new TechnicsException(ex.ToString()); }
            return collection;
        }

        /// <summary>
        /// Get all classifications for which a user has attached components.
        /// </summary>
        /// <returns>A ClassificationCollection</returns>
        public ClassificationCollection getClassificationsInUse()
        {
            ClassificationCollection collection = null;
            try
            {
                // Create SQL
                string sql;
                // Selects each distinct U003_ID obtained by joining U001_USERCOMPONENTEN to
                // U003_CLASSIFICATIES on U003_ID.
                SqlQuery query = new SqlQuery(QueryType.SELECT, "U001_USERCOMPONENTEN");
                query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("U003_CLASSIFICATIES", "U003_ID"));
                query.Joins.Add(new Join(new Field("U003_CLASSIFICATIES", "U003_ID"), new Field("U001_USERCOMPONENTEN", "U003_ID")));
                query.OrderByFields.Add(new OrderByField(true, 0, new Field("U003_CLASSIFICATIES", "U003_ID"))); // order
                query.Distinct = true;
                sql = m_queryBuilder.RenderSql(query);

                if (m_classificationCache.Contains("ClassificationCollection:" + sql))
                {
                    collection = (ClassificationCollection)m_classificationCache["ClassificationCollection:" + sql];
                }
                if (collection == null)
                {
                    collection = new ClassificationCollection();
                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(cmd); cmd.Dispose();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            int id = reader.GetInt("U003_ID");
                            // Each id is loaded with getClassification, and then its ancestors are
                            // walked until ParentID 0 or an ancestor that is already collected.
                            // The result therefore also holds the parents that collection methods
                            // such as GetFullPathForItem look up. Example: rows 7 and 9, both
                            // children of 3, whose ParentID is 0, add 7, then 3, then 9, and the
                            // walk for 9 stops at 3.
                            if (!collection.Contains(id))
                            {
                                // The code argument is empty, so the lookup is by id and goes
                                // through the single-classification cache.
                                Classification classification = this.getClassification(id, "");
                                collection.Add(classification);
                                bool hasParent = classification.ParentID != 0;
                                while (hasParent)
                                {
                                    if (!collection.Contains(classification.ParentID))
                                    {
                                        classification = getClassification(classification.ParentID, "");
                                        collection.Add(classification);
                                        hasParent = classification.ParentID != 0;
                                    }
                                    else
                                    {
                                        hasParent = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    reader.Close();
                    if (collection != null && collection.Count > 0)
                        m_classificationCache.Set("ClassificationCollection:" + sql, collection, CacheType.MATERIAL);
                }
            }
            catch (Exception ex) { throw new TechnicsException(ex.ToString()); }
            return collection;
        }

        /// <summary>
        /// Gets the classification.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="code">The code.</param>
        public Classification getClassification(int id, string code)
        {
            Classification classification = null;
            // With neither an id nor a code there is nothing to filter on, so null is returned
            // without touching the cache or the database.
            if (id == 0 && string.IsNullOrEmpty(code)) return classification;
            
            try
            {
                SqlQuery query = this.ClassificationQuery;
                // Add Where To SQL
                Field field;
                // A non-zero id takes precedence over the code. Id 12 with code "X" filters on
                // U003_ID = 12; only id 0 filters on U003_CODE.
                if (id != 0)
                    field = new Field("U003_CLASSIFICATIES", "U003_ID", FieldType.NUMBER, id.ToString());
                else
                    field = new Field("U003_CLASSIFICATIES", "U003_CODE", FieldType.STRING, code);

                query.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(field, Operator.EQUALS, true)); // where
                // Create SQL
                string sql = m_queryBuilder.RenderSql(query);

                // Single lookups use the "Classification:" prefix, which keeps them apart from
                // collection entries built from the same base query.
                if (m_classificationCache.Contains("Classification:" + sql))
                {
                    classification = (Classification)m_classificationCache["Classification:" + sql];
                }
                if (classification == null)
                {
                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(cmd); cmd.Dispose();
                    if (reader.HasRows)
                    {
                        // Only the first row is read; if a code matches several rows, the rest are
                        // ignored.
                        reader.Read();
                        classification = this.CreateClassification(reader);
                    }
                    reader.Close();
                    // A lookup that finds nothing is not cached, so it queries the database again
                    // on the next call.
                    if (classification != null)
                        m_classificationCache.Set("Classification:" + sql, classification, CacheType.MATERIAL);
                }
            }
            catch (Exception ex) { throw new TechnicsException(ex.ToString()); }
            return classification;
        }
        /// <summary>
        /// Creates the classification.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        private Classification CreateClassification(DbDataReaderHelper dataReader)
        {
            // Maps the reader's current row onto a new Classification; the reader must already be
            // positioned on a row by Read.
            Classification classification = new Classification();
            try
            {
                classification.Id = dataReader.GetInt("U003_ID");
                classification.Code = dataReader.GetString("U003_CODE");
                classification.Description = dataReader.GetString("U003_OMSCHRIJVING");
                classification.ParentID = dataReader.GetInt("U003_VALTONDER_ID");
                classification.Directory = dataReader.GetString("U003_DIRECTORY");
                // A new controller is created for each related lookup on every row, and each is
                // given the id and code columns of its related table.
                SubTypeController subTypeController = new SubTypeController();
                classification.SubType = subTypeController.getSubType(dataReader.GetInt("C022_ID"), dataReader.GetString("C022_CODE"));
                NodeImplementationController nodeImplementationController = new NodeImplementationController();
                classification.NodeImplementation = nodeImplementationController.getNodeImplementation(dataReader.GetInt("C004_ID"), dataReader.GetString("C004_CODE"));
                NlSfbController nlSfbController = new NlSfbController();
                classification.NLSFB = nlSfbController.getNlSfb(dataReader.GetInt("C024_ID"), dataReader.GetString("C024_CODE"));
                // ApplicationCode is kept as the plain C107_CODE string rather than resolved to an
                // object.
                classification.ApplicationCode = dataReader.GetString("C107_CODE");

            }
            catch (Exception ex) { throw new TechnicsException(ex.ToString()); }
            return classification;
        }

        /// <summary>
        /// Saves or updates classification
        /// </summary>
        /// <param name="classification">A Classification</param>
        /// <returns>True or False</returns>
        public bool SaveOrUpdateClassification(Classification classification)
        {
            // The method returns true only when every step up to the commit succeeded; a caught
            // exception leaves the result false.
            bool result = false;
            int returnValue = 0;
            // Commands are attached to this transaction when BeginTransaction returned one;
            // otherwise they run without a transaction.
            DbTransaction trans = m_database.BeginTransaction();
            try
            {
                string sql;
                SqlQuery query;
                DbCommand cmd;
                // An existing row is found by Code alone, since id 0 forces the code filter. This
                // lookup decides between UPDATE and INSERT.
                Classification dataClassification = getClassification(0, classification.Code);
                string tableName = "U003_CLASSIFICATIES";
                if (dataClassification != null)
                {
                    query = new SqlQuery(QueryType.UPDATE, tableName);
                    // U003_OMSCHRIJVING is always written. Each other column is added only when
                    // the new value differs from the stored one, and SubType, NodeImplementation
                    // and NLSFB are added only when they are not null.
                    query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "U003_OMSCHRIJVING", FieldType.STRING, classification.Description));
                    if (classification.ParentID != dataClassification.ParentID)
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "U003_VALTONDER_ID", FieldType.NUMBER, classification.ParentID.ToString()));

                    if (classification.SubType != null && classification.SubType != dataClassification.SubType)
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C022_CODE", FieldType.STRING, classification.SubType.Code));
                    if (classification.NodeImplementation != null && classification.NodeImplementation != dataClassification.NodeImplementation)
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C004_CODE", FieldType.STRING, classification.NodeImplementation.Code));
                    if (classification.NLSFB != null && classification.NLSFB != dataClassification.NLSFB)
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C024_CODE", FieldType.STRING, classification.NLSFB.NlSfbCode));

                    if (classification.ApplicationCode != dataClassification.ApplicationCode)
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C107_CODE", FieldType.STRING, classification.ApplicationCode));

                    // The row is matched on U003_CODE, the same key used for the lookup above.
                    query.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(new Obsatia.Technics.Data.Database.Query.Field(tableName, "U003_CODE", FieldType.STRING, classification.Code), Operator.EQUALS, true)); // where
                    sql = m_queryBuilder.RenderSql(query);
                    cmd = m_database.CreateCommand(sql);
                    if (trans != null) cmd.Transaction = trans;
                    returnValue = m_database.ExecuteNonQuery(cmd);
                    // The caller's object takes the Id of the stored row, because the update does
                    // not change it.
                    classification.Id = dataClassification.Id;
                }
                else
                {
                    query = new SqlQuery(QueryType.INSERT, tableName);
                    query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "U003_CODE", FieldType.STRING, classification.Code));
                    query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "U003_OMSCHRIJVING", FieldType.STRING, classification.Description));
                    // ParentID 0 means a root, so the column is left out of the INSERT.
                    if (classification.ParentID != 0)
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "U003_VALTONDER_ID", FieldType.NUMBER, classification.ParentID.ToString()));
                    if (classification.SubType != null && !string.IsNullOrEmpty(classification.SubType.Code))
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C022_CODE", FieldType.STRING, classification.SubType.Code));
                    if (classification.NodeImplementation != null && !string.IsNullOrEmpty(classification.NodeImplementation.Code))
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C004_CODE", FieldType.STRING, classification.NodeImplementation.Code));
                    if (classification.NLSFB != null && !string.IsNullOrEmpty(classification.NLSFB.NlSfbCode))
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C024_CODE", FieldType.STRING, classification.NLSFB.NlSfbCode));
                    if (!string.IsNullOrEmpty(classification.ApplicationCode))
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "C107_CODE", FieldType.STRING, classification.ApplicationCode));
                    if (!string.IsNullOrEmpty(classification.Directory))
                        query.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field(tableName, "U003_DIRECTORY", FieldType.STRING, classification.Directory));
                    sql = m_queryBuilder.RenderSql(query);
                    cmd = m_database.CreateCommand(sql);
                    if (trans != null) cmd.Transaction = trans;
                    // The return value of ExecuteInsert is taken as the new Id; a zero leaves
                    // classification.Id unchanged.
                    returnValue = m_database.ExecuteInsert(cmd);
                    if (returnValue != 0)
                        classification.Id = returnValue;
                }
                // The cache is flushed only after the commit, because cached entries, including
                // the one read above by getClassification, may now hold old values.
                if (trans != null) trans.Commit();
                result = true;
                // Flush Material Cache
                m_classificationCache.Flush();
            }
            catch (Exception ex) { ex.ToString(); }
            finally { if (trans != null) trans.Dispose(); }
            return result;
        }

        private TreeNode AddClassificationNode(Classification classification)
        {
            // Name holds the Id as text, so the node can be found by key with
            // TreeNodeCollection.Find or the string indexer.
            return new TreeNode
            {
                Text = classification.Description,
                Name = classification.Id.ToString()
            };
        }

        private TreeNode AddNewNode(string text, object tag, TreeNode parent)
        {
            // An empty text adds no level: the parent itself is returned, and its Tag is left
            // unchanged.
            if (string.IsNullOrEmpty(text))
                return parent;
            TreeNode node = null;
            // Reuses a child with the same Text. The loop does not break, so with several matches
            // the last one is used. Example: under children "A" and "B", the text "B" returns the
            // existing node, and only its Tag is replaced.
            foreach (TreeNode n in parent.Nodes)
            {
                if (n.Text == text)
                    node = n;
            }
            if (node == null)
                node = parent.Nodes.Add(text);
            node.Tag = tag;
            return node;
        }


        #region IController Members

        /// <summary>
        /// Flushes the current cached content to the underlying caching providers.
        /// </summary>
        public void Flush()
        {
            // After this call, the next get* call finds no cached entry and queries the database.
            m_classificationCache.Flush();
        }

        #endregion
    }
}
