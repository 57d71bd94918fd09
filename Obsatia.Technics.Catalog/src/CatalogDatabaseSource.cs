/*
 * Reads catalog parts and their related records (connectors, port descriptions, display
 * parameters, attribute definitions, choose lists, blocks, images, bending dimensions, flange
 * data) from a database connection, and writes parts back. The constructors pick the connection
 * and take its query builder; when no connection is available HasDatabase reports false. Each read
 * method gets a DbCommand from a matching Get...Command method, runs it through
 * m_database.ExecuteReader, turns rows into objects with a Create... method, then closes the
 * reader and disposes the command. Every part lookup, and UpdateParts, ends in the protected
 * GetParts, which merges joined part/connector rows into Part objects. SetPart renders an insert,
 * update or delete on C010_HULPSTUKKEN through m_queryBuilder and runs it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog
{
    public partial class CatalogDatabaseSource
    {
        #region Fields
        /// <summary>
        /// Connection used by every read and by SetPart; it comes from the constructor argument or
        /// DatabaseConnections.DefaultConnection, and is null only when both were null.
        /// </summary>
        IDatabaseConnection m_database;
        /// <summary>
        /// Taken from the connection's QueryBuilder in the constructors and used by SetPart to
        /// render SQL; it stays null when there is no connection.
        /// </summary>
        IQueryBuilder m_queryBuilder;
        SqlQuery m_partQuery;
        SqlQuery m_blockQuery;
        SqlQuery m_connectorQuery;
        SqlQuery m_portDescriptionQuery;
        SqlQuery m_displayParameterQuery;
        SqlQuery m_attributeDefQuery;
        SqlQuery m_chooseListQuery;
        SqlQuery m_connectorDisplayParameterQuery;
        SqlQuery m_connectionMethodDisplayParameterQuery;
        SqlQuery m_connectorDefaultDisplayParameterQuery;
        SqlQuery m_nodeImplementationQuery;
        SqlQuery m_displayImageQuery;
        SqlQuery m_partIdConnectorQuery;
        SqlQuery m_bendingDimensionQuery;
        SqlQuery m_flangeQuery;
        SqlQuery m_contraMethodQuery;
        SqlQuery m_symbolConnectorQuery;

        /// <summary>
        /// Holds the transaction assigned through the Transaction property.
        /// </summary>
        private System.Data.Common.DbTransaction m_dbta;
        /// <summary>
        /// True only when the first constructor received a non-null connection rather than falling
        /// back to the default one.
        /// </summary>
        private bool _connectionSetExternal = false;
        /// <summary>
        /// Set to true by the Transaction setter, whatever value is assigned, including null.
        /// </summary>
        private bool m_externalTransaction = false;

        /// <summary>
        /// Setting this both stores the transaction and flags it as external; reading returns
        /// whatever was last stored.
        /// </summary>
        internal System.Data.Common.DbTransaction Transaction
        {
            get { return this.m_dbta; }
            set { this.m_dbta = value; m_externalTransaction = true; }
        }
        #endregion
        #region properties
        /// <summary>
        /// False only when the connection chosen at construction was null; nothing in the shown
        /// code sets it back to true.
        /// </summary>
        public bool HasDatabase
        {
            get { return m_hasDatabase; }
        }
        bool m_hasDatabase = true;
        /// <summary>
        /// Starts true and changes only through the PartExisted setter.
        /// </summary>
        bool m_partExisted = true;

        /// <summary>
        /// Gets the active connection to the database. The UI will sometimes need it.
        /// </summary>
        /// <returns></returns>
        public IDatabaseConnection GetActiveConnection()
        {
            return m_database;
        }

        public bool PartExisted
        {
            get { return m_partExisted; }
            set { m_partExisted = value; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// The identifier gets a "WC: " prefix plus a new GUID. A non-null argument is used and
        /// flagged as external; otherwise the default connection is taken. If that is null too,
        /// m_queryBuilder stays null and HasDatabase becomes false.
        /// </summary>
        public CatalogDatabaseSource(IDatabaseConnection databaseConnection)
        {
            this._identifier = "WC: " + Guid.NewGuid().ToString();
            if (databaseConnection != null)
            {
                m_database = databaseConnection;
                this._connectionSetExternal = true;
            }
            else
            {
                m_database = DatabaseConnections.DefaultConnection;
            }

            if (m_database != null)
                m_queryBuilder = m_database.QueryBuilder;
            else
                m_hasDatabase = false;
        }

        /// <summary>
        /// Same as the other constructor with a null argument, except the identifier prefix is "NC:
        /// " and the connection is always the default one.
        /// </summary>
        public CatalogDatabaseSource()
        {
            this._identifier = "NC: " + Guid.NewGuid().ToString();
            m_database = DatabaseConnections.DefaultConnection;
            if (m_database != null)
                m_queryBuilder = m_database.QueryBuilder;
            else
                m_hasDatabase = false;
        }


        #endregion
        #region Methods
        /// <summary>
        /// The catalog criteria (generic, node implementations, angle, type, manufacturer, subtype,
        /// pressure) go into the SQL command, while port, diameter, width, height, connection
        /// method and shape are handed to the core GetParts. There FilterConnectorOut checks each
        /// connector row and can drop a whole part.
        /// </summary>
        public PartCollection GetParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, NodeImplementationCollection nodeImplementations, double angle, PartType type, bool generic, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure)
        {
            DbCommand command = GetPartCommand(generic, nodeImplementations, angle, type, manufacturer, subtype, pressure);
            return GetParts(command, port, diameter, width, height, connectionMethod, shape, generic, null);
        }

        /// <summary>
        /// Passes zero sizes and null method and shape to the core GetParts and no update list, so
        /// new Part objects are returned.
        /// </summary>
        public PartCollection GetParts(int[] id)
        {
            DbCommand command = GetPartCommand(id);
            return GetParts(command, 0, 0, 0, 0, null, null, false, null);
        }

        /// <summary>
        /// Gets all the data for a specific Craftspart based on the c010_id.
        /// </summary>
        /// <param name="c010_id"></param>
        /// <returns></returns>
        public Part GetPart(int c010_id)
        {
            // Wraps the single id in an array so the id-list command builder can be reused.
            int[] id = { c010_id };
            DbCommand command = GetPartCommand(id);
            PartCollection parts = GetParts(command, 0, 0, 0, 0, null, null, false, null);
            // Returns null when nothing matches; otherwise the first part read.
            if (parts == null || parts.Count.Equals(0)) return null;
            return parts[0];
        }

        /// <summary>
        /// The collection returned by the core GetParts is discarded. Any effect on the given parts
        /// comes through the Part objects in partsToUpdate, which are passed on to CreatePart for
        /// each part read.
        /// </summary>
        public void UpdateParts(PartCollection parts)
        {
            // Keyed by numeric id; another part with an id already queued waits in repeats for a
            // further pass, and parts whose PartId is not an integer are skipped.
            SortedList<int, Part> partsToUpdate = new SortedList<int, Part>();
            PartCollection repeats = new PartCollection();
            foreach (Part part in parts)
            {
                // A part without an id is looked up by article number and manufacturer code, and
                // takes the stored PartId when found. This requires part.Manufacturer to be
                // non-null.
                if (string.IsNullOrEmpty(part.PartId))
                {
                    ManufacturerArticle ma = new ManufacturerArticle();
                    ma.ArticleNumber = part.ArticleNr;
                    ma.ManufacturerCode = part.Manufacturer.Code;
                    Part databasePart = GetPart(ma);
                    if (databasePart != null) part.PartId = databasePart.PartId;
                }
                int partId;
                // Parts still without an id, or whose id does not parse as an int (for example
                // "A12"), are left out of this and every later pass.
                if (!string.IsNullOrEmpty(part.PartId) && int.TryParse(part.PartId, out partId))
                {
                    // The same object listed twice is queued once; only a different object with an
                    // id already queued is deferred.
                    if (!partsToUpdate.ContainsKey(partId)) partsToUpdate.Add(partId, part);
                    else if (partsToUpdate[partId] != part) repeats.Add(part);
                }
            }

            // When no part has a usable id, no query is run.
            if (partsToUpdate.Count.Equals(0)) return;
            // SortedList keys are ascending, so the id array is passed in ascending order.
            int[] ids = new int[partsToUpdate.Keys.Count];
            partsToUpdate.Keys.CopyTo(ids, 0);
            DbCommand command = GetPartCommand(ids);
            GetParts(command, 0, 0, 0, 0, null, null, false, partsToUpdate);
            // Each pass handles one object per id, and repeats is always smaller than the input,
            // so the recursion ends. For example, three distinct objects with id 7 take three
            // passes. Repeats already carry an id, so they skip the article lookup.
            if (repeats.Count > 0) UpdateParts(repeats);
        }

        /// <summary>
        /// Fetches the parts for all given manufacturer articles with one command, without
        /// filtering or update list.
        /// </summary>
        public PartCollection GetParts(ManufacturerArticle[] article)
        {
            DbCommand command = GetPartCommand(article);
            return GetParts(command, 0, 0, 0, 0, null, null, false, null);
        }

        /// <summary>
        /// Matching trims both article numbers but otherwise compares them, and the manufacturer
        /// codes, with exact ordinal string equality. The first match in result order wins; null
        /// when none match.
        /// </summary>
        public Part GetPart(ManufacturerArticle article)
        {
            DbCommand command = GetPartCommand(article);
            foreach (Part item in GetParts(command, 0, 0, 0, 0, null, null, false, null))
            {
                // There may be more then 1 with the same manu # from different manu
                if (item.ArticleNr.Trim() == article.ArticleNumber.Trim() &&
                    item.Manufacturer.Code == article.ManufacturerCode)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// allAngles and manufacturerCode only shape the command; the rows are read with no
        /// connector filter values and no update list.
        /// </summary>
        public PartCollection GetParts(ComponentPart componentPart, bool allAngles = false, string manufacturerCode = null)
        {
            DbCommand command = GetPartCommand(componentPart, allAngles, manufacturerCode);
            return GetParts(command, 0, 0, 0, 0, null, null, false, null);
        }

        /// <summary>
        /// Reads the parts selected by the coupling-application command the same unfiltered way as
        /// the other lookups.
        /// </summary>
        public PartCollection GetCouplingParts(CouplingApplication couplingApplication)
        {
            DbCommand command = GetCouplingPartCommand(couplingApplication);
            return GetParts(command, 0, 0, 0, 0, null, null, false, null);
        }

        /// <summary>
        /// Collects only the C010_ID column, in row order and with duplicates kept. A null command
        /// yields an empty array without touching the database. The command is disposed once the
        /// reader is open, and rows are read afterwards.
        /// </summary>
        protected int[] GetPartIds(DbCommand command)
        {
            List<int> ids = new List<int>();
            if (command != null)
            {

                DbDataReaderHelper dr = m_database.ExecuteReader(command);
                command.Dispose();
                while (dr.Read())
                {

                    int id = dr.GetInt("C010_ID");
                    ids.Add(id);
                }
                dr.Close();
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Rows must arrive grouped by C010_ID, because a new part starts whenever the id differs
        /// from the previous row's. An id that reappears later would produce a second Part. Example
        /// with rows (5,c1),(5,c2),(6,c3): part 5 is created with c1, gets c2, is added to the list
        /// when id 6 appears, and part 6 with c3 is added after the loop.
        /// </summary>
        protected PartCollection GetParts(DbCommand command, int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, bool generic, SortedList<int, Part> partsToUpdate)
        {
            PartCollection parts = new PartCollection();
            // Starting from an empty string makes the first row count as a new id.
            string currentC010ID = "";
            Part castPart = null;

            // Read the parts out of the database. Each part is 
            // joined to its connectors so a part may result in
            // multiple records and will need to be put together.
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            command.Dispose();
            string id_c010 = "";
            bool filtered = false;
            bool createPart = true;
            while (dr.Read())
            {
                id_c010 = dr.GetValue("C010_ID").ToString();

                // A new id closes the previous part and resets the per-part flags.
                if (id_c010 != currentC010ID)
                {
                    currentC010ID = id_c010;
                    filtered = false;       // reset
                    createPart = true;      // reset
                    if (castPart != null)
                    {
                        parts.Add(castPart);
                        castPart = null;
                    }
                }
                else if (filtered) continue;

                // A single rejected connector row drops the whole part, including connectors
                // already added from earlier rows. For example, part 5 with c1 accepted and c2
                // rejected is not returned.
                if (FilterConnectorOut(dr, port, diameter, width, height, connectionMethod, shape))
                {
                    filtered = true;
                    castPart = null;
                    continue;
                }

                // CreatePart is called once per part, on its first accepted row. If it returns
                // null, no connectors are attached and the part is not added.
                if (createPart)
                {
                    createPart = false;
                    castPart = CreatePart(dr, partsToUpdate);
                }

                // Rows whose C011_ID is null still yield the part, just without a connector.
                if (castPart != null && !dr.IsDBNull("C011_ID")) castPart.AddConnector(CreateConnector(dr));
            }
            dr.Close();

            // The last part has no following id change to close it, so it is added here.
            if (castPart != null) parts.Add(castPart);
            return parts;
        }

        /// <summary>
        /// The key is PartId (C010_ID) if set, else ArticleNr (C010_ARTIKELNR). With neither, the
        /// part is inserted, or 0 is returned for a removal. The result is whatever the
        /// connection's ExecuteNonQuery returns.
        /// </summary>
        public int SetPart(Part part, bool remove)
        {
            bool addPart = false;
            Field id;
            if (part.PartId != null)
            {
                // Only null is tested here, so an empty PartId is still used as the key, unlike
                // UpdateParts, which tests IsNullOrEmpty.
                id = new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.Number, part.PartId);
            }
            else if (part.ArticleNr != null)
            {
                id = new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.Text, part.ArticleNr);
            }
            else
            {
                if (remove) return 0;
                // This null-valued field only marks the insert case; the insert query gets no
                // Where.
                id = new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.Number);
                id.Value = null;
                addPart = true;
            }

            SqlQuery query;
            if (remove)
            {
                query = new SqlQuery(QueryType.Delete, "C010_HULPSTUKKEN");
                // Removal deletes by the chosen key alone, without the part's other fields.
                query.Wheres.Add(new Where(id, Operator.Equals, true));
            }
            else if (addPart)
            {
                query = new SqlQuery(QueryType.Insert, "C010_HULPSTUKKEN");
                AddPartFields(query, part);
            }
            else
            {
                query = new SqlQuery(QueryType.Update, "C010_HULPSTUKKEN");
                AddPartFields(query, part);
                // When keyed by article number, every row with that number receives the update.
                query.Wheres.Add(new Where(id, Operator.Equals, true));
            }

            string sql = m_queryBuilder.RenderSql(query);
            DbCommand command = m_database.CreateCommand(sql);
            return m_database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Connectors are selected by the part's id and article number, one per row, in row order.
        /// </summary>
        public ConnectorCollection GetConnectors(Part part)
        {
            ConnectorCollection connectors = new ConnectorCollection();
            DbCommand command = GetConnectorCommand(part.PartId, part.ArticleNr);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                connectors.Add(CreateConnector(dr));
            }
            dr.Close();

            command.Dispose();

            return connectors;
        }

        /// <summary>
        /// Without an interpretation code, an empty collection is returned and no query is run.
        /// </summary>
        public PortDescriptionCollection GetPortDescriptions(Part part)
        {
            PortDescriptionCollection portDescriptions = new PortDescriptionCollection();
            if (part.Interpretation == null || string.IsNullOrEmpty(part.Interpretation.Code)) return portDescriptions;
            DbCommand command = GetPortDescriptionCommand(part.Interpretation.Code);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                portDescriptions.Add(CreatePortDescription(dr));
            }
            dr.Close();

            command.Dispose();

            return portDescriptions;
        }

        /// <summary>
        /// Same lookup as the Part overload, taking the interpretation directly. It also returns an
        /// empty collection for a null interpretation or empty code.
        /// </summary>
        public PortDescriptionCollection GetPortDescriptions(Interpretation interpretation)
        {
            PortDescriptionCollection portDescriptions = new PortDescriptionCollection();
            if (interpretation == null || string.IsNullOrEmpty(interpretation.Code)) return portDescriptions;
            DbCommand command = GetPortDescriptionCommand(interpretation.Code);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                portDescriptions.Add(CreatePortDescription(dr));
            }
            dr.Close();

            command.Dispose();

            return portDescriptions;
        }

        /// <summary>
        /// Part display parameters are selected by part id and article number, one per row.
        /// </summary>
        public DisplayParameterCollection GetDisplayParameters(Part part)
        {
            DisplayParameterCollection displayParameters = new DisplayParameterCollection();
            DbCommand command = GetDisplayParameterCommand(part.PartId, part.ArticleNr);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                displayParameters.Add(CreateDisplayParameter(dr));
            }
            dr.Close();

            command.Dispose();

            return displayParameters;
        }

        /// <summary>
        /// Selected by connector.Id; rows are built with CreateConnectorDisplayParameter, not the
        /// part variant.
        /// </summary>
        public DisplayParameterCollection GetDisplayParameters(Connector connector)
        {
            DisplayParameterCollection displayParameters = new DisplayParameterCollection();
            DbCommand command = GetConnectorDisplayParameterCommand(connector.Id);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                displayParameters.Add(CreateConnectorDisplayParameter(dr));
            }
            dr.Close();

            command.Dispose();

            return displayParameters;
        }

        /// <summary>
        /// The command builder may return null for this connector; the result is then empty and no
        /// query is run.
        /// </summary>
        public DisplayParameterCollection GetDefaultDisplayParameters(Connector connector)
        {
            DisplayParameterCollection displayParameters = new DisplayParameterCollection();
            DbCommand command = GetConnectorDefaultDisplayParameterCommand(connector);
            if (command == null) return displayParameters;
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                displayParameters.Add(CreateConnectorDefaultDisplayParameter(dr));
            }
            dr.Close();

            command.Dispose();
            return displayParameters;
        }

        /// <summary>
        /// Rows are built with CreateConnectionMethodDisplayParameter, one per row, for the given
        /// connector.
        /// </summary>
        public DisplayParameterCollection GetConnectionMethodDisplayParameters(Connector connector)
        {
            DisplayParameterCollection displayParameters = new DisplayParameterCollection();
            DbCommand command = GetConnectionMethodDisplayParameterCommand(connector);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                displayParameters.Add(CreateConnectionMethodDisplayParameter(dr));
            }
            dr.Close();

            command.Dispose();
            return displayParameters;
        }

        /// <summary>
        /// One definition per row for the given subtype and NlSfb combination.
        /// </summary>
        public AttributeDefCollection GetAttributeDefs(SubType subType, NlSfb nlSfb)
        {
            AttributeDefCollection attributeDefs = new AttributeDefCollection();
            DbCommand command = GetAttributeDefCommand(subType, nlSfb);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                attributeDefs.Add(CreateAttributeDef(dr));
            }
            dr.Close();

            command.Dispose();

            return attributeDefs;
        }

        /// <summary>
        /// When no row matches, a new empty AttributeDef is returned rather than null; otherwise
        /// only the first row is used.
        /// </summary>
        public AttributeDef GetAttributeDef(string tagName)
        {
            AttributeDef attributeDef = new AttributeDef();
            DbCommand command = GetAttributeDefCommand(tagName);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            if (dr.HasRows)
            {
                dr.Read();
                attributeDef = CreateAttributeDef(dr);
            }
            dr.Close();
            command.Dispose();

            return attributeDef;
        }

        /// <summary>
        /// Returns null when nothing matches; only the first row is used.
        /// </summary>
        public ChooseList GetChooseList(string propertyNameCode, string listCode)
        {
            ChooseList chooseList = null;
            DbCommand command = GetChooseListCommand(propertyNameCode, listCode);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            if (dr.HasRows)
            {
                dr.Read();
                chooseList = CreateChooseList(dr);
            }
            dr.Close();
            command.Dispose();

            return chooseList;
        }

        /// <summary>
        /// Same as the code-based overload, with the list given by numeric id.
        /// </summary>
        public ChooseList GetChooseList(string propertyNameCode, int listId)
        {
            ChooseList chooseList = null;
            DbCommand command = GetChooseListCommand(propertyNameCode, listId);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            if (dr.HasRows)
            {
                dr.Read();
                chooseList = CreateChooseList(dr);
            }
            dr.Close();
            command.Dispose();

            return chooseList;
        }

        /// <summary>
        /// Blocks are selected by part id and article number, one per row.
        /// </summary>
        public BlockCollection GetBlocks(Part part)
        {
            BlockCollection blocks = new BlockCollection();
            DbCommand command = GetBlockCommand(part.PartId, part.ArticleNr);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                blocks.Add(CreateBlock(dr));
            }
            dr.Close();

            command.Dispose();

            return blocks;
        }

        /// <summary>
        /// One symbol connector per row for the given symbol id.
        /// </summary>
        public SymbolConnectorCollection GetSymbolConnectors(int autocadSymbolId)
        {
            SymbolConnectorCollection symbols = new SymbolConnectorCollection();
            DbCommand command = GetSymbolConnectorCommand(autocadSymbolId);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                symbols.Add(CreateSymbolConnector(dr));
            }
            dr.Close();

            command.Dispose();

            return symbols;
        }

        /// <summary>
        /// A node implementation is created only when C004_CODE differs from the previous row's
        /// code, and rows with a null code are skipped. Codes are collapsed only against the
        /// preceding row, so A,A,B,A gives A,B,A.
        /// </summary>
        public NodeImplementationCollection GetNodeImplementations(PipeSystem pipeSystem, PartFamily partFamily)
        {
            NodeImplementationCollection nodeImplementations = new NodeImplementationCollection();
            DbCommand command = GetNodeImplementationCommand(pipeSystem, partFamily);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            string currentCode = "";

            while (dr.Read())
            {
                string imp = dr.GetString("C004_CODE");
                if (imp != null && imp != currentCode)
                {
                    currentCode = imp;
                    nodeImplementations.Add(CreateNodeImplementation(dr));
                }
            }
            dr.Close();

            command.Dispose();

            return nodeImplementations;
        }

        /// <summary>
        /// One image per row for the given code.
        /// </summary>
        public DisplayImageCollection GetDisplayImages(string displayImageCode)
        {
            DisplayImageCollection displayImages = new DisplayImageCollection();
            DbCommand command = GetDisplayImageCommand(displayImageCode);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                displayImages.Add(CreateDisplayImage(dr));
            }
            dr.Close();

            command.Dispose();

            return displayImages;
        }

        /// <summary>
        /// A null or empty code returns null without a query; otherwise the first row is used, or
        /// null when there are none.
        /// </summary>
        public DisplayImage GetDisplayImage(string displayImageCode)
        {
            DisplayImage displayImage = null;
            if (string.IsNullOrEmpty(displayImageCode)) return displayImage;
            DbCommand command = GetDisplayImageCommand(displayImageCode);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            if (dr.HasRows)
            {
                dr.Read();
                displayImage = CreateDisplayImage(dr);
            }
            dr.Close();
            command.Dispose();

            return displayImage;
        }

        /// <summary>
        /// One bending dimension per row for the node implementation and diameter.
        /// </summary>
        public BendingDimensionCollection GetBendingDimensions(NodeImplementation nodeImplementation, double diameter)
        {
            BendingDimensionCollection bendingDimensions = new BendingDimensionCollection();
            DbCommand command = GetBendingDimensionCommand(nodeImplementation, diameter);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);

            while (dr.Read())
            {
                bendingDimensions.Add(CreateBendingDimension(dr));
            }
            dr.Close();

            command.Dispose();

            return bendingDimensions;
        }

        /// <summary>
        /// Returns an empty collection when the part, connector, pressure increment or connection
        /// method is null. connectionMethod.FlangeType must be non-null. The diameter is truncated
        /// by the int cast, so 114.3 becomes 114.
        /// </summary>
        public DisplayParameterCollection GetFlangeParameters(Part part, Connector connector)
        {
            if (part == null || connector == null) return new DisplayParameterCollection();
            PressureIncrement pressure = part.PressureIncrement;
            ConnectionMethod connectionMethod = connector.ConnectionMethod;
            if (pressure == null || connectionMethod == null) return new DisplayParameterCollection();
            FlangeType flangeType = connectionMethod.FlangeType;
            int diameter = (int)connector.Diameter;
            return GetFlangeParameters(pressure.Increment, connectionMethod.Code, flangeType.Code, diameter);
        }

        /// <summary>
        /// GetFlangeCommand takes the flange type code before the connection method code, the
        /// reverse of this method's parameter order. Only the first row is read; with no row the
        /// collection is empty.
        /// </summary>
        public DisplayParameterCollection GetFlangeParameters(int increment, string connectionMethodCode, string flangeTypeCode, int diameter)
        {
            DisplayParameterCollection flangeParameters = new DisplayParameterCollection();
            DbCommand command = GetFlangeCommand(increment, flangeTypeCode, connectionMethodCode, diameter);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            if (dr.Read())
            {
                flangeParameters = CreateFlangeParameters(dr);
            }
            dr.Close();
            command.Dispose();
            return flangeParameters;
        }

        /// <summary>
        /// Used for automatically finding a connection method whose
        /// forbindelsesmetode_contra is the one spesified
        /// </summary>
        /// <param name="idContra"></param>
        /// <returns></returns>
        public ConnectionMethod GetContraMethod(int idContra)
        {
            // Only the first row is used; null when no connection method matches.
            DbCommand command = GetContraMethodCommand(idContra);
            DbDataReaderHelper dr = m_database.ExecuteReader(command);
            ConnectionMethod contraMethod = null;
            if (dr.Read())
            {
                contraMethod = CreateContraMethod(dr);
            }
            dr.Close();
            command.Dispose();
            return contraMethod;
        }

        /// <summary>
        /// Set by the constructors to "WC: " or "NC: " plus a new GUID; the setter is private.
        /// </summary>
        public string _identifier
        {
            get; private set;
        }

        /// <summary>
        /// Returns m_errorSaving, which starts as an empty string.
        /// </summary>
        public string ErrorSaving
        {
            get { return m_errorSaving; }
        }
        string m_errorSaving = string.Empty;

        #endregion
    }
}
