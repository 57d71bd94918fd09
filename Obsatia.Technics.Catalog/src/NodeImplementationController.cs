/*
 * Looks up node implementations in the catalogue and finds which part bases a pipe system's
 * implementation rules allow. Single lookups build a select on the implementations table joined to
 * the fitting families, add one equality filter and take the first result. The query goes through
 * Read, which renders it to SQL, runs it and caches the deduplicated collection under that SQL
 * text. A pipe system's preferred implementations come from the shared data source. Rule lookups
 * go through a part base query and, unless the part filter is off, keep only part bases with a
 * part matching the asked connector sizes, shape and angle.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Node implementations (C004_KNOOPUITVOERINGEN) by id, code, description or Revit number; the
    /// ones a pipe system prefers (C097_VOORKEURUITVOERINGEN); and the part bases a pipe system's
    /// implementation rules (C039_UITVOERINGSREGELS) allow for a node type.
    /// </summary>
    public class NodeImplementationController : Controller, INodeImplementationController
    {
        /// <summary>
        /// The connection that every query and helper controller in this class runs on; it is fixed
        /// at construction.
        /// </summary>
        private IDatabaseConnection m_database;
        /// <summary>
        /// Taken from m_database at construction, so the SQL used both as command text and as cache
        /// key is rendered by that same connection's builder.
        /// </summary>
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Supplies the field list, row mapping, preferred implementations and parts. When one is
        /// passed in, it is not forced onto m_database and may use a different connection.
        /// </summary>
        private CatalogDatabaseSource m_dataSource;

        /// <summary>
        /// Relies on DatabaseConnections already having a default connection
        /// (CatalogDatabase.RegisterSQLite sets one). The other constructor reads QueryBuilder from
        /// that connection straight away.
        /// </summary>
        public NodeImplementationController() : this(null, null)
        {
        }

        /// <summary>
        /// A null connection falls back to the default connection; a null data source is made on
        /// that connection.
        /// </summary>
        public NodeImplementationController(IDatabaseConnection databaseConnection, CatalogDatabaseSource dataSource)
        {
            m_database = databaseConnection ?? DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_dataSource = dataSource ?? new CatalogDatabaseSource(m_database);
        }

        /// <summary>
        /// Whatever value is assigned, this controller always reports false.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set { }
        }

        #region Filters
        public Preferences.Diameter Diameter { get; set; }

        /// <summary>
        /// When true, part bases are returned whether or not parts of the asked size exist.
        /// </summary>
        public bool DisablePartFilter { get; set; }

        public PartType PartType { get; set; }

        public Shape Shape { get; set; }

        public SubType SubType { get; set; }
        #endregion

        /// <summary>
        /// The base select shared by the single lookups: the implementation fields added by
        /// CatalogDatabaseSource, with C004 joined to C042 on C042_ID.
        /// </summary>
        private SqlQuery NodeImplementationQuery()
        {
            SqlQuery query = new SqlQuery(QueryType.Select, "C004_KNOOPUITVOERINGEN");
            CatalogDatabaseSource.AddNodeImplementationFields(query);
            query.Joins.Add(new Join(new Field("C042_HULPSTUKFAMILIES", "C042_ID"), new Field("C004_KNOOPUITVOERINGEN", "C042_ID")));
            return query;
        }

        private NodeImplementationCollection Read(SqlQuery query)
        {
            // The rendered SQL doubles as the cache key. Two queries that render to the same text
            // share one cached collection, and the second one does not reach the database.
            string sql = m_queryBuilder.RenderSql(query);
            if (Cache.Contains("NodeImplementationCollection:" + sql))
                return (NodeImplementationCollection)Cache["NodeImplementationCollection:" + sql];

            NodeImplementationCollection collection = new NodeImplementationCollection();
            try
            {
                DbCommand command = m_database.CreateCommand(sql);
                DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                command.Dispose();
                while (dataReader.Read())
                {
                    NodeImplementation nodeImplementation = CatalogDatabaseSource.CreateNodeImplementation(dataReader);
                    // Rows that the mapper turns into null are skipped. A code already collected
                    // is not added again, so with duplicate codes the first row read wins.
                    if (nodeImplementation != null && !collection.Contains(nodeImplementation.Code))
                        collection.Add(nodeImplementation);
                }
                dataReader.Close();
            }
            catch (Exception ex)
            {
                // Any failure while creating, executing or reading becomes a TechnicsException
                // carrying ex.ToString(), which holds the original type, message and stack trace.
                // The original exception object is not passed on as an inner exception.
                throw new TechnicsException(ex.ToString());
            }
            // Reached only after a successful read, so a failing query is never cached and runs
            // again on the next call. An empty result is cached like any other.
            Cache.Set("NodeImplementationCollection:" + sql, collection, CacheType.Catalog);
            return collection;
        }

        private NodeImplementation First(SqlQuery query)
        {
            NodeImplementationCollection collection = Read(query);
            // Null when no row matched. With several matches, the first one collected (in database
            // order) is returned.
            return collection.Count > 0 ? collection[0] : null;
        }

        /// <summary>
        /// By id when it is not 0, else by code; null when not found.
        /// </summary>
        public NodeImplementation getNodeImplementation(int id, string code)
        {
            SqlQuery query = NodeImplementationQuery();
            // The id takes priority: getNodeImplementation(5, "A") filters on C004_ID = 5 and
            // ignores the code. With id 0 and a null or empty code, no query runs and null is
            // returned.
            if (id != 0)
                query.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_ID", FieldType.Int, id.ToString()), Operator.Equals, true));
            else if (!string.IsNullOrEmpty(code))
                query.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.Text, code), Operator.Equals, true));
            else
                return null;
            return First(query);
        }

        public NodeImplementation getNodeImplementationFromDescription(string description)
        {
            // An empty description returns null without a database call; otherwise the match is on
            // the exact C004_OMSCHRIJVING text.
            if (string.IsNullOrEmpty(description)) return null;
            SqlQuery query = NodeImplementationQuery();
            query.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_OMSCHRIJVING", FieldType.Text, description), Operator.Equals, true));
            return First(query);
        }

        public NodeImplementation getNodeImplementationFromRvtUitvoeringNr(int uitvoering_nr)
        {
            // Every number is queried, 0 included; unlike getNodeImplementation, there is no
            // shortcut for 0.
            SqlQuery query = NodeImplementationQuery();
            query.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_REVITUITVNR", FieldType.Int, uitvoering_nr.ToString()), Operator.Equals, true));
            return First(query);
        }

        /// <summary>
        /// The implementations the pipe system prefers.
        /// </summary>
        public NodeImplementationCollection getNodeImplementationCollection(PipeSystem pipeSystem)
        {
            return m_dataSource.GetNodeImplementations(pipeSystem, null);
        }

        public NodeImplementationCollection getNodeImplementationCollection(string pipeSystemCode)
        {
            // Only Code is set on this temporary pipe system, and a null code is passed on as an
            // empty string.
            PipeSystem pipeSystem = new PipeSystem();
            pipeSystem.Code = pipeSystemCode ?? "";
            return getNodeImplementationCollection(pipeSystem);
        }

        /// <summary>
        /// The implementations that part bases of the subtype have.
        /// </summary>
        public NodeImplementationCollection getNodeImplementationCollection(SubType subType)
        {
            NodeImplementationCollection collection = new NodeImplementationCollection();
            // Each part base of the subtype adds its implementation once, deduplicated by code.
            // Part bases without an implementation add nothing.
            foreach (PartBase partBase in new PartBaseController(m_database).GetPartBases(null, subType))
            {
                if (partBase.NodeImplementation != null && !collection.Contains(partBase.NodeImplementation.Code))
                    collection.Add(partBase.NodeImplementation);
            }
            return collection;
        }

        /// <summary>
        /// The implementation of the first part base the pipe system allows for the node type and
        /// sizes, or null.
        /// </summary>
        public NodeImplementation GetPreferenceNodeImplementation(PipeSystem pipeSystem, string nodeTypeCode, double size1, double size2, double size3, int shapeValue, double angle)
        {
            // The angle is truncated to whole degrees here, so 45.9 is asked as 45. The filter
            // switch comes from the DisablePartFilter property, not from a parameter. The first
            // part base in read order decides, and an empty result gives null.
            PartBaseCollection partBases = GetPossiblePartBases(pipeSystem, nodeTypeCode, size1, size2, size3, shapeValue, (int)angle, DisablePartFilter);
            return partBases.Count > 0 ? partBases[0].NodeImplementation : null;
        }

        /// <summary>
        /// Part bases whose node implementation an implementation rule of the pipe system allows
        /// for the node type. Unless the part filter is disabled, only part bases with a part whose
        /// connectors have the asked sizes (0 = any), shape and angle (0 = any) are kept.
        /// </summary>
        public PartBaseCollection GetPossiblePartBases(PipeSystem pipeSystem, string nodeTypeCode, double size1, double size2, double size3, int shapeValue, int angle, bool disablePartFilter)
        {
            PartBaseCollection result = new PartBaseCollection();
            // A null pipe system gives an empty collection rather than an exception.
            if (pipeSystem == null)
                return result;

            SqlQuery query = PartBaseController.CreatePartBaseQuery();
            // These joins run from the part base through the implementation rules (C039) to node
            // types (C040) and pipe systems (C026). Only part bases whose C004_ID appears in a
            // rule of this pipe system remain.
            query.Joins.Add(new Join(new Field("C039_UITVOERINGSREGELS", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
            query.Joins.Add(new Join(new Field("C040_KNOOPPUNTSOORTEN", "C040_ID"), new Field("C039_UITVOERINGSREGELS", "C040_ID")));
            query.Joins.Add(new Join(new Field("C026_LEIDINGSYSTEMEN", "C026_ID"), new Field("C039_UITVOERINGSREGELS", "C026_ID")));
            query.Wheres.Add(new Where(new Field("C026_LEIDINGSYSTEMEN", "C026_CODE", FieldType.Text, pipeSystem.Code), Operator.Equals, true));
            // An empty node type code adds no node type filter. Every part base named by any rule
            // of the pipe system is then returned.
            if (!string.IsNullOrEmpty(nodeTypeCode))
                query.Wheres.Add(new Where(new Field("C040_KNOOPPUNTSOORTEN", "C040_CODE", FieldType.Text, nodeTypeCode), Operator.Equals, true));
            // Distinct, because one part base can be reached through several rules.
            query.Distinct = true;

            foreach (PartBase partBase in new PartBaseController(m_database).Read(query))
            {
                // With the filter on, HasPart reads parts from the data source once per part base,
                // so the cost grows with the number of rule matches.
                if (disablePartFilter || HasPart(partBase, size1, size2, size3, shapeValue, angle))
                    result.Add(partBase);
            }
            return result;
        }

        private bool HasPart(PartBase partBase, double size1, double size2, double size3, int shapeValue, int angle)
        {
            // A ComponentPart that carries only the part base id is what the data source is asked
            // with, to get that base's parts.
            ComponentPart componentPart = new ComponentPart();
            componentPart.Id = partBase.Id;
            foreach (Part part in m_dataSource.GetParts(componentPart, true, null))
            {
                // An asked angle of 0 accepts any part angle. Otherwise the part's angle must
                // equal it exactly, so an asked 45 rejects a part at 44.9.
                if (angle != 0 && part.Angle != angle)
                    continue;
                // All three ports must fit on the same part. A size of 0 leaves that port
                // unchecked, so sizes (110, 0, 0) test only port 1.
                if (FitsSize(part, 1, size1, shapeValue) && FitsSize(part, 2, size2, shapeValue) && FitsSize(part, 3, size3, shapeValue))
                    return true;
            }
            return false;
        }

        private static bool FitsSize(Part part, int port, double size, int shapeValue)
        {
            // A zero size always fits. For any other size, a missing connector on that port fails,
            // and an existing one must match both the shape value and the size. The size is
            // compared by exact double equality, so 110 does not match 110.0001.
            if (size == 0) return true;
            Connector connector = part.GetConnector(port);
            if (connector == null) return false;
            return connector.Dimension.ShapeValue == shapeValue && connector.Dimension.GetSize() == size;
        }

        public void Collection2Combo(ComboBox cmbBox, NodeImplementationCollection nodeImplementationCollection, string cSelected)
        {
            try
            {
                // ValueMember and DisplayMember are set before DataSource, so the binding uses
                // Code and Description from the moment the list is attached.
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";
                cmbBox.DataSource = nodeImplementationCollection;
                // The selection moves only when cSelected is non-empty and present in the
                // collection; otherwise the binding's default selection stays. Any exception in
                // this block is swallowed, which leaves the combo as far as it got.
                if (cSelected != null && cSelected.Length > 0 && nodeImplementationCollection.Contains(cSelected))
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf(nodeImplementationCollection[cSelected]);
            }
            catch
            {
            }
        }
    }
}
