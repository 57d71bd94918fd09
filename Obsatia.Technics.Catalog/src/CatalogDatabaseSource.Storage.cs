/*
 * Writes catalog parts to the database and deletes them, keeping the part row, its connector rows,
 * their parameter values and any radiator rows inside one transaction. StorePart resolves the
 * subtype and node implementation ids and looks the article up by manufacturer and number to
 * choose between insert and update. It then calls StorePartDisplayParameters, StorePartConnectors
 * (which calls StoreConnectorDisplayParameters and StoreConnectorDisplayParameter for each
 * connector) and StoreRadiator. All of them share the m_dbta field: StartTransaction creates a
 * transaction only when none is open and reports whether the caller owns it, so only the outermost
 * call commits and disposes while nested calls join in. The global transaction methods let an
 * outside caller open m_dbta and set m_externalTransaction, which turns the private commit,
 * rollback and dispose into no-ops.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Geometry.Geometries.Base;
using Obsatia.Technics.Geometry.Trim.Base;

namespace Obsatia.Technics.Catalog
{
    public partial class CatalogDatabaseSource
    {
        /// <summary>
        /// Returns true only when the part row, its display parameters and every connector were
        /// stored and then committed, or left for an outer owner to commit. A null part returns
        /// false, and a connection mismatch returns false with m_errorSaving set. isUserContent
        /// marks the part as a user item and decides whether an existing catalog row may be
        /// overwritten.
        /// </summary>
        public bool StorePart(Part part, bool isUserContent = true)
        {
            bool result = false;

            if (part == null)
                return result;

            // Cleared on every call, so m_errorSaving only ever describes a failure of the latest
            // call.
            m_errorSaving = string.Empty;

            //set the database ids on subtype, nodeimplementation. if none found then make them 0(new)
            var st = (new SubTypeController(_connectionSetExternal ? m_database : null)).getSubType(0, part.SubType.Code);
            // Id 0 marks a subtype the database does not know; the node implementation below is
            // handled the same way. Both controllers get m_database only when
            // _connectionSetExternal is set, and null otherwise.
            if (st != null)
                part.SubType.Id = st.Id;
            else
                part.SubType.Id = 0;

            var ni = (new NodeImplementationController(_connectionSetExternal ? m_database : null, this)).getNodeImplementation(0, part.NodeImplementation.Code);
            if (ni != null)
                part.NodeImplementation.Id = ni.Id;
            else
                part.NodeImplementation.Id = 0;

            // autoTransate is true only when this call opened m_dbta. When a transaction was
            // already open, whether nested or global, the commit and dispose below are skipped and
            // left to its owner.
            var autoTransate = StartTransaction();
            try
            {
                if (isUserContent)
                    part.IsUserItem = true;

                //Remove unused connectors. Connectors with 0 diamater can be removed.
                if (part is Radiator)
                {
                    // ToList copies the connector list so that entries can be removed from
                    // part.Connectors inside the loop. Only radiators drop connectors, and only
                    // those whose diameter is exactly 0.0.
                    foreach (var connector in part.GetConnectors().ToList())
                    {
                        var diameter = connector.Diameter;

                        if (diameter.Equals(0.00))
                            part.Connectors.Remove(connector.Port);
                    }
                }

                // Trailing whitespace is always removed before the lookup. Leading whitespace is
                // removed only by the retry below, when the first lookup misses: " AB12 " is
                // looked up first as " AB12" and then as "AB12".
                part.ArticleNr = part.ArticleNr.TrimEnd();
                ManufacturerArticle ma = new ManufacturerArticle();
                ma.ArticleNumber = part.ArticleNr;
                ma.ManufacturerCode = part.Manufacturer.Code;

                Part localPart = GetPart(ma);
                bool isNewPart = false;

                if (localPart == null && part.ArticleNr.Trim() != part.ArticleNr)
                {
                    // Here I try again with a trimmed articlenummer, if the first time didn't find an article.
                    part.ArticleNr = part.ArticleNr.Trim();
                    ma.ArticleNumber = part.ArticleNr;
                    localPart = GetPart(ma);
                }

                SqlQuery query;
                // Inserts when no row exists, or when the existing row is not a user item and this
                // is user content. In that second case the part gets a new number from
                // GetUniqueArticleNumber, so the existing row stays as it is and a separate row is
                // added. Otherwise the existing row is updated under its PartId.
                if (localPart == null || (!localPart.IsUserItem && isUserContent))
                {
                    if (localPart != null && isUserContent)
                    {
                        part.ArticleNr = GetUniqueArticleNumber(part);
                    }
                    query = MakePartInsert_UpdateQuery(QueryType.Insert, part);
                    isNewPart = true;
                }
                else
                {
                    // Article found. Override it
                    part.PartId = localPart.PartId;

                    PartController pc = new PartController(_connectionSetExternal ? m_database : null);
                    pc.AddDisplayParameters(localPart); // Make sure we have all parameters to override, parameter ids and all

                    // Set Id:s on the connectors - needed if not all connectors are recreated on this update
                    foreach(Connector connector in part.GetConnectors())
                    {
                        // Connectors are matched by port. A connector whose port is absent from
                        // the stored part keeps its current Id, and StorePartConnectors falls back
                        // to an insert when that connector's update returns 0.
                        var oldconnector = localPart.GetConnector(connector.Port);
                        if(oldconnector != null)
                        {
                            connector.Id = oldconnector.Id;
                        }
                    }

                    query = MakePartInsert_UpdateQuery(QueryType.Update, part);
                    // Limits the update to the row whose C010_ID was copied from localPart.
                    var field = new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.Integer, part.PartId);
                    query.Wheres.Add(new Where(field, Operator.Equals, true));
                    isNewPart = false;
                }

                string sql = m_queryBuilder.RenderSql(query);

                //sanity check, see if we use the same database conenction for both transaction and update/insert
                string connectionString = m_database.DatabaseConnection.ConnectionString;
                string checkDb = (m_dbta != null) ? m_dbta.Connection.Database : "";
                string checkSrc = (m_dbta != null) ? m_dbta.Connection.DataSource : "";

                // The transaction's database name and data source must both appear,
                // case-insensitively, in m_database's connection string, so that the command and
                // m_dbta run on the same connection. On a mismatch the failure is logged with the
                // password stripped and a stack trace, m_errorSaving is set and false is returned
                // without a rollback; the finally block still disposes an owned transaction.
                if (connectionString.IndexOf(checkDb, StringComparison.InvariantCultureIgnoreCase) < 0 || connectionString.IndexOf(checkSrc, StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    string currentConnection = RemovePassword(m_database.DatabaseConnection.ConnectionString);

                    // WriteLog is an optional static delegate; nothing is logged when no handler
                    // is assigned.
                    if (CatalogLogging.WriteLog != null)
                        CatalogLogging.WriteLog("CatalogDatabaseSource", $"StorePart {this._identifier}", "Database connections in m_dbta and m_database not equal", checkDb + " current:" + currentConnection + " " + new System.Diagnostics.StackTrace().ToString(), 0);

                    m_errorSaving = "Database connections in m_dbta and m_database not equal: " + checkDb + " current:" + currentConnection;

                    return false;
                }

                DbCommand command = m_database.CreateCommand(sql);
                command.Transaction = m_dbta;
                int partId = 0;
                // Set before execution, so m_partExisted reflects the insert-or-update choice even
                // when the statement then returns 0.
                m_partExisted = !isNewPart;

                if (isNewPart)
                {
                    // The value from ExecuteInsert becomes the new PartId. For updates, the value
                    // from ExecuteNonQuery is only tested against zero.
                    partId = m_database.ExecuteInsert(command);
                }
                else
                {
                    partId = m_database.ExecuteNonQuery(command);
                }
                command.Dispose();
                // A zero from either call skips every child write; result stays false and nothing
                // is committed or rolled back here.
                if (!partId.Equals(0))
                {
                    if (isNewPart)
                    {
                        part.PartId = partId.ToString();

                        // Assure that all connectors are created when we update an article
                        foreach (var conn in part.GetConnectors())
                        {
                            // Ids copied from an older row are cleared, so StorePartConnectors,
                            // called with isNewPart true, inserts every connector against the new
                            // PartId.
                            conn.Id = 0;
                        }
                    }
                    // END Store Part

                    // Store Display Parameters
                    int elements = StorePartDisplayParameters(part);
                    // END Store Display Parameters

                    // Store Connectors
                    int i = StorePartConnectors(part, isNewPart);
                    // Compared with the number of stored connectors. A connector whose port has no
                    // component connection id is skipped by StorePartConnectors and lowers i: for
                    // example, three connectors with one unmapped port give i = 2 and a rollback.
                    int countConnectors = part.GetConnectors().Count;
                    if (part is Radiator)
                    {
                        // The return value of StoreRadiator plays no part in the success test
                        // below.
                        StoreRadiator((part as Radiator), isNewPart);
                    }
                    // RollBackTransaction does not depend on autoTransate; it skips only an
                    // external transaction.
                    if (elements.Equals(0) || i < countConnectors)
                    {
                        RollBackTransaction();
                    }
                    else
                    {
                        // result becomes true here even when an outer owner still has to commit.
                        if (autoTransate)
                            CommitTransaction();
                        result = true;
                    }
                    // END Store Connectors
                }
            }
            catch (SqlException ex)
            {
                // Error number 1205 skips the rollback. Every SqlException is rethrown, and the
                // finally block still disposes an owned transaction.
                if (ex.Number != 1205)
                {
                    RollBackTransaction();
                }
                throw ex;
            }
            finally
            {
                if (autoTransate)
                    DisposeTransaction();
            }
            return result;
        }

        /// <summary>
        /// Keeps credentials out of the log and the m_errorSaving text. A string that the builder
        /// cannot parse yields an empty string rather than the original.
        /// </summary>
        private static string RemovePassword(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connectionString;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
            // Both spellings of the password key are removed; Remove ignores a key that is not
            // present.
            builder.Remove("Password");
            builder.Remove("Pwd");
            return builder.ConnectionString;
        }

        /// <summary>
        /// Store the connectors of a part in the database
        /// If no connectors are created, create new connectors for every port
        /// </summary>
        /// <param name="part">This is the part wanted to store the connections from</param>
        /// <returns>This is the count of the stored connections</returns>
        protected int StorePartConnectors(Part part, bool doCreateNew)
        {
            int countStored = 0;
            // Returns the number of connectors whose row and parameters were stored, or 0 for a
            // null part or an empty PartId. When doCreateNew is set, every connector is inserted;
            // otherwise each connector is updated by its Id.
            if (part == null || string.IsNullOrEmpty(part.PartId))
                return countStored;
             

            var autoTransate = StartTransaction();
            try
            {
                var componentPartController = new ComponentPartController(_connectionSetExternal ? m_database : null);
                // The component part is found from the subtype and node implementation. When none
                // exists, no connector is stored and the call returns 0.
                var id = componentPartController.GetIdForComponent(part.SubType,part.NodeImplementation);
                var componentPart = componentPartController.GetComponentPart(id);
                if (componentPart != null)
                {
                    foreach (var connector in part.GetConnectors())
                    {
                        var port = connector.Port;
                        bool createConnector = doCreateNew;
                        // Zero means the component part defines no connection for this port; the
                        // connector is then skipped and not counted.
                        int connectionId = componentPartController.getC008_IDForComponentPart(componentPart, port);
                        // Store connector
                        if (!connectionId.Equals(0))
                        {
                            SqlQuery query;
                            if (createConnector)
                            {
                                query = MakeConnectorInsert_UpdateQuery(QueryType.Insert, connector, part.PartId, connectionId);
                            }
                            else
                            {
                                query = MakeConnectorInsert_UpdateQuery(QueryType.Update, connector, part.PartId, connectionId);
                                var field = new Field("C011_VERBINDINGEN", "C011_ID", FieldType.Integer, connector.Id.ToString());
                                query.Wheres.Add(new Where(field, Operator.Equals, true));
                            }
                    
                            var sql = m_queryBuilder.RenderSql(query);
                            DbCommand command = m_database.CreateCommand(sql);
                            command.Transaction = m_dbta;
                            int storedId = 0;

                            if (createConnector)
                            {
                                storedId = m_database.ExecuteInsert(command);
                            }
                            else
                            {
                                storedId = m_database.ExecuteNonQuery(command);
                            }
                            command.Dispose();

                            // Assure that the connector is created in database
                            if (storedId.Equals(0) && !createConnector)
                            {
                                // An update that returned 0, for example for a connector left with
                                // Id 0 because the stored part had no connector on that port, is
                                // retried as an insert. createConnector is then set so that the
                                // new id is kept on the connector.
                                query = MakeConnectorInsert_UpdateQuery(QueryType.Insert, connector, part.PartId, connectionId);

                                sql = m_queryBuilder.RenderSql(query);
                                command = m_database.CreateCommand(sql);
                                command.Transaction = m_dbta;
                                createConnector = true;

                                storedId = m_database.ExecuteInsert(command);
                                command.Dispose();
                            }

                            // Store parameters for connector
                            if (!storedId.Equals(0))
                            {
                                //Not interested in DB producing new id as row is concurrently updated.
                                if (createConnector)
                                {
                                    // Save record id (connector id) for alter use.
                                    connector.Id = storedId;
                                }

                                // A -1 from StoreConnectorDisplayParameters (no parameters, or
                                // none changed) still counts as stored; only 0 does not.
                                var stored = StoreConnectorDisplayParameters(part, componentPart, connector.Port);
                                if (!stored.Equals(0))
                                    countStored++;
                            }
                        }
                    }
                }

                // Check for any erros while storing connectors.
                if (countStored.Equals(0) && autoTransate)
                {
                    // Rolls back only when no connector at all was stored, and only for the owner
                    // of the transaction. A partial count is committed and judged by the caller.
                    RollBackTransaction();
                }

                if (!countStored.Equals(0) && autoTransate)
                    CommitTransaction();
            }
            finally
            {
                if (autoTransate)
                    DisposeTransaction();
            }
            return countStored;
        }

        protected int StoreConnectorDisplayParameters(Part part, ComponentPart componentPart, int portNr)
        {
            // Returns 0 on bad input or a failed write, and -1 when the connector has no display
            // parameters or none needed writing. Otherwise it returns the result of the last
            // StoreConnectorDisplayParameter call.
            int result = 0;
            if (part == null || componentPart == null || portNr.Equals(0))
                return result;

            var connector = part.GetConnector(portNr);
            if (connector == null)
                return result;

            if (connector.GetDisplayParameters().Count == 0)
                return -1;

            bool autoTransate = StartTransaction();
            bool connectionEmpty = true;
            try
            {
                PartController pc = new PartController(_connectionSetExternal ? m_database : null);
                var existingParameters = pc.GetConnectorParameters(part, connector);
                var connectionMethodDisplayParameters = GetConnectionMethodDisplayParameters(connector);


                foreach (var displayParameter in connector.GetDisplayParameters())
                {
                    bool doStore = true;
                    bool doCreateNew = true;

                    //Fetch the id for the displayParameter
                    if (existingParameters != null && existingParameters.Contains(displayParameter.Code))
                    {
                        // A parameter already stored for this connector is updated under its
                        // existing id. Otherwise its id comes from the connection method's
                        // parameter definitions, and a new row is inserted. A parameter found in
                        // neither keeps its current Id.
                        displayParameter.Id = existingParameters[displayParameter.Code].Id;
                        doCreateNew = false;
                    }
                    else if (connectionMethodDisplayParameters.Contains(displayParameter.Code))
                    {
                        displayParameter.Id = connectionMethodDisplayParameters[displayParameter.Code].Id;

                    }

                    // An unchanged value is skipped, so a connector whose parameters all match the
                    // database leaves connectionEmpty true.
                    if (existingParameters != null && existingParameters.Contains(displayParameter.Code) && existingParameters[displayParameter.Code].GetValue().Equals(displayParameter.GetValue()))
                    {
                        doStore = false;
                    }

                    if (doStore)
                    {
                        // Parameters without a database id are never written.
                        if (!displayParameter.Id.Equals(0))
                        {
                            result = StoreConnectorDisplayParameter(displayParameter, connector.Id, doCreateNew);
                            connectionEmpty = false;
                            // Stops at the first failed write; the resulting 0 triggers the
                            // rollback below.
                            if (result.Equals(0))
                                break;
                        }
                    }
                }
                // For example, two parameters that are both unchanged produce no writes and a
                // result of -1, which the caller counts as stored.
                if (connectionEmpty)
                    result = -1;

                // Check for any erros while storing connectors.
                if (result.Equals(0) && autoTransate)
                {
                    // Only the owner of the transaction rolls back or commits here.
                    RollBackTransaction();
                }

                if (!result.Equals(0) && autoTransate)
                    CommitTransaction();
            }
            finally
            {
                if (autoTransate)
                    DisposeTransaction();
            }
            return result;
        }

        protected int StoreConnectorDisplayParameter(DisplayParameter displayParameter, int connector_id, bool doCreateNew)
        {
            var result = 0;
            // Returns 0 without touching the database when the parameter or the connector has no
            // id. Otherwise it returns the insert id or the value returned by the update.
            if (displayParameter == null || displayParameter.Id.Equals(0) || connector_id.Equals(0))
                return result;

            SqlQuery query;

            bool autoTransate = StartTransaction();

            if (doCreateNew)
            {
                //create insert query
                query = MakeConnectorDisplayParametersInsert_UpdateQuery(QueryType.Insert, displayParameter, connector_id);
            }
            else
            {
                //create update query
                query = MakeConnectorDisplayParametersInsert_UpdateQuery(QueryType.Update, displayParameter, connector_id);
                // The update is keyed by the pair of connector id and parameter id.
                var field = new Field("C019_VERBINDINGEIGENSCHAPWRD", "C011_ID", FieldType.Integer, connector_id.ToString());
                query.Wheres.Add(new Where(field, Operator.Equals, true));
                field = new Field("C019_VERBINDINGEIGENSCHAPWRD", "C018_ID", FieldType.Integer, displayParameter.Id.ToString());
                query.Wheres.Add(new Where(field, Operator.Equals, true));
            }

            try
            {
                var sql = m_queryBuilder.RenderSql(query);
                DbCommand command = m_database.CreateCommand(sql);
                command.Transaction = m_dbta;

                // execute insert/update
                if (doCreateNew)
                {
                    result = m_database.ExecuteInsert(command);
                }
                else
                {
                    result = m_database.ExecuteNonQuery(command);
                }
                command.Dispose();
                // This method never rolls back; a zero result is left for the caller to handle,
                // and an owned transaction is only disposed.
                if (!result.Equals(0) && autoTransate)
                    CommitTransaction();
            }
            finally
            {
                if (autoTransate)
                    DisposeTransaction();
            }
            return result;
        }

        protected int StoreRadiator(Radiator radiator, bool doCreateNew)
        {
            var result = 0;
            // Writes the radiator in two steps: first the component row in C064_COMPONENTEN, keyed
            // by C010_ID, then the radiator row in C075_RADIATOREN, keyed by the component's
            // C064_ID. Returns 0 on failure or when PartId is empty.
            if (radiator == null || string.IsNullOrEmpty(radiator.PartId))
                return result;

            bool autoTransate = StartTransaction();
            try
            {
                SqlQuery query;
                if (doCreateNew)
                {
                    query = MakeRadiatorComponentInsert_UpdateQuery(QueryType.Insert, radiator, radiator.PartId);
                }
                else
                {
                    query = MakeRadiatorComponentInsert_UpdateQuery(QueryType.Update, radiator, radiator.PartId);
                    var field = new Field("C064_COMPONENTEN", "C010_ID", FieldType.Integer, radiator.PartId);
                    query.Wheres.Add(new Where(field, Operator.Equals, true));
                }
                var sql = m_queryBuilder.RenderSql(query);
                DbCommand command = m_database.CreateCommand(sql);
                command.Transaction = m_dbta;
                int partId = 0;

                // execute insert/update
                if (doCreateNew)
                {
                    partId = m_database.ExecuteInsert(command);
                }
                else
                {
                    partId = m_database.ExecuteNonQuery(command);
                }

                // execute insert/update in C067_RADIATOREN
                if (!partId.Equals(0))
                {
                    int radiatorId = 0;
                    if (doCreateNew)
                    {
                        // On insert, the C064_ID is the value that ExecuteInsert returned. On
                        // update, it is read back with a select on C010_ID.
                        radiatorId = partId;
                    }
                    else
                    {
                        //Get id of already stored radiator
                        query = new SqlQuery(QueryType.Select, "C064_COMPONENTEN");
                        query.Fields.Add(new Field("C064_COMPONENTEN", "C064_ID", FieldType.Integer, string.Empty));
                        var whereField = new Field("C064_COMPONENTEN", "C010_ID", FieldType.Integer, radiator.PartId);
                        query.Wheres.Add(new Where(whereField, Operator.Equals, true));
                        sql = m_queryBuilder.RenderSql(query);
                        command = m_database.CreateCommand(sql);
                        command.Transaction = m_dbta;
                        radiatorId = (int)m_database.ExecuteScalar(command);
                    }
                    if (doCreateNew)
                    {
                        query = MakeRadiatorInsert_UpdateQuery(QueryType.Insert, radiator, radiatorId.ToString());
                    }
                    else
                    {
                        query = MakeRadiatorInsert_UpdateQuery(QueryType.Update, radiator, radiatorId.ToString());
                        var field = new Field("C075_RADIATOREN", "C064_ID", FieldType.Integer, radiatorId.ToString());
                        query.Wheres.Add(new Where(field, Operator.Equals, true));
                    }
                    sql = m_queryBuilder.RenderSql(query);
                    command = m_database.CreateCommand(sql);
                    command.Transaction = m_dbta;
                    if (doCreateNew)
                    {
                        result = m_database.ExecuteInsert(command);
                    }
                    else
                    {
                        result = m_database.ExecuteNonQuery(command);
                    }
                }

                else if (!doCreateNew) //insert the object
                {
                    // When the component update returns 0, a recursive call inserts the radiator
                    // instead. m_dbta is already open, so the nested call does not own it, and the
                    // commit or rollback stays with this call.
                    result = StoreRadiator(radiator, true);
                }

                // Check for any erros while adding part.
                if (result.Equals(0) && autoTransate)
                {
                    RollBackTransaction();
                }

                if (!result.Equals(0) && autoTransate)
                    CommitTransaction();
            }
            finally
            {
                if (autoTransate)
                    DisposeTransaction();
            }
            return result;
        }

        public bool DeletePart(Part part)
        {
            var result = false;
            if (part == null)
                return result;

            SqlQuery query = new SqlQuery(QueryType.Delete, "C010_HULPSTUKKEN");
            // Deletes by C010_ID when PartId is known. Otherwise it deletes by article number,
            // narrowed to the manufacturer only when its id resolves to non-zero; an unknown
            // manufacturer leaves the filter on article number alone.
            if (string.IsNullOrEmpty(part.PartId))
            {
                var field = new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.String, part.ArticleNr);
                query.Wheres.Add(new Where(field, Operator.Equals, true));
                var manufacturerController = new ManufacturerController(_connectionSetExternal ? m_database : null);
                var manufacturerId = manufacturerController.GetIdForManufacturer(part.Manufacturer);
                if (!manufacturerId.Equals(0))
                {
                    field = new Field("C010_HULPSTUKKEN", "C012_ID", FieldType.Integer, manufacturerId.ToString());
                    query.Wheres.Add(new Where(field, Operator.Equals, true));
                }
            }
            else
            {
                var field = new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.Integer, part.PartId);
                query.Wheres.Add(new Where(field, Operator.Equals, true));
            }

            // The transaction is opened only after the query is built. A delete that returns 0 is
            // neither committed nor rolled back, and an owned transaction is then only disposed.
            bool autoTransate = StartTransaction();
            var sql = m_queryBuilder.RenderSql(query);
            DbCommand command = m_database.CreateCommand(sql);
            command.Transaction = m_dbta;
            int numRecords = 0;
            try
            {
                numRecords = m_database.ExecuteNonQuery(command);
                // result is true when the value returned by the delete is non-zero.
                result = !numRecords.Equals(0);
                if (result && autoTransate)
                    CommitTransaction();
            }
            catch (SqlException ex)
            {
                if (ex.Number != 1205)
                {
                    RollBackTransaction();
                }
                throw ex;
            }
            finally
            {
                if (autoTransate)
                    DisposeTransaction();
            }

            return result;
        }

        #region Transaction
        /// <summary>
        /// True from StartGlobalTransaction until the commit, rollback or dispose that ends it.
        /// </summary>
        public bool TransactionIsExternal { get { return m_externalTransaction; } }

        /// <summary>
        /// Opens m_dbta on dbConnection, or on m_database when dbConnection is null, and marks it
        /// external. When a transaction is already open it returns false and changes nothing, but
        /// it hands that open transaction out either way. The expected order is Start, then Commit
        /// or RollBack, then DisposeGlobalTransaction.
        /// </summary>
        public bool StartGlobalTransaction(IDatabaseConnection dbConnection, out DbTransaction transaction)
        {
            bool result = false;
            if (m_dbta == null)
            {
                if (dbConnection != null)
                {
                    m_dbta = dbConnection.BeginTransaction();
                }
                else
                {
                    m_dbta = m_database.BeginTransaction();
                }
                m_externalTransaction = true;
                result = true;
            }
            transaction = m_dbta;
            return result;
        }

        public bool CommitGlobalTransaction()
        {
            if (m_dbta == null)
                return false;

            // Clears the external flag, but m_dbta stays set until DisposeGlobalTransaction.
            m_dbta.Commit();
            m_externalTransaction = false;
            return true;
        }

        public void RollBackGlobalTransaction()
        {
            if (m_dbta == null)
                return;

            m_dbta.Rollback();
            m_externalTransaction = false;
        }

        public void DisposeGlobalTransaction()
        {
            if (m_dbta == null)
                return;

            m_dbta.Dispose();
            m_dbta = null;
            m_externalTransaction = false;
        }

        /// <summary>
        /// Returns true only when this call created m_dbta; callers treat that as ownership and
        /// commit and dispose only then.
        /// </summary>
        private bool StartTransaction()
        {
            bool result = false;
            if (m_dbta == null)
            {
                m_dbta = m_database.BeginTransaction();
                result = true;
            }
            return result;
        }
        private bool CommitTransaction()
        {
            // Under an external transaction, commit, rollback and dispose are left to the global
            // methods.
            if (m_externalTransaction)
                return false;

            if (m_dbta == null)
                return false;

            m_dbta.Commit();
            return true;
        }
        private void RollBackTransaction()
        {
            if (m_externalTransaction)
                return;

            if (m_dbta == null)
                return;

            m_dbta.Rollback();
        }
        private void DisposeTransaction()
        {
            if (m_externalTransaction)
                return;

            if (m_dbta == null)
                return;

            // Setting m_dbta to null lets the next StartTransaction open a fresh transaction.
            m_dbta.Dispose();
            m_dbta = null;
        }
        #endregion
    }
}
