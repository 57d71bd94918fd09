/*
 * Builds the database commands the catalog source uses to read parts, connectors, port
 * descriptions, display parameters, attribute definitions, choose lists, flanges and blocks. Each
 * builder starts from a prepared statement property such as PartStatement or ConnectorStatement.
 * It adds Where conditions only for arguments that are given, and for some lookups adds ordering
 * or joins. It then renders the query to SQL text with m_queryBuilder and wraps that text in a
 * command from m_database. FilterConnectorOut works on the other side: it checks a row that has
 * already been read against connector criteria, and the caller decides whether to skip it.
 */
using System;
using System.Text;
using System.Data;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Build;
using System.Data.Common;
using Obsatia.Technics.Log;
using Obsatia.Technics.Extern;
using Obsatia.Technics.Format;


namespace Obsatia.Technics.Catalog
{
	public partial class CatalogDatabaseSource 
	{
        /// <summary>
        /// Returns a command to retrieve a list of parts at the angle that is asked for
        /// </summary>
        /// <param name="generic"></param>
        /// <param name="nodeImplementations"></param>
        /// <param name="angle"></param>
        /// <param name="type"></param>
        /// <param name="manufacturer"></param>
        /// <param name="subtype"></param>
        /// <param name="pressure"></param>
        /// <returns>Command</returns>
        protected DbCommand GetPartCommand(bool generic,NodeImplementationCollection nodeImplementations, double angle, PartType type, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure)
        {
            // Every filter below is appended to this statement's Wheres. A null, empty or zero
            // argument adds no condition, so calling with no criteria yields the unfiltered part
            // statement.
            SqlQuery query = PartStatement;

            // Type and subtype use string.IsNullOrEmpty, while pressure and manufacturer spell out
            // the same null-or-empty test by hand; both forms skip the filter for a null or empty
            // code.
            if (type != null && !string.IsNullOrEmpty(type.Code))
            {
                Field typeField = new Field("C003_TYPE", "C003_CODE", FieldType.CharField, type.Code);

                query.Wheres.Add(new Where(typeField, Operator.Eq, true));
            }

            if (subtype != null && !string.IsNullOrEmpty(subtype.Code))
            {
                Field subtypeField = new Field("C022_SUBTYPE", "C022_CODE", FieldType.CharField, subtype.Code);

                query.Wheres.Add(new Where(subtypeField, Operator.Eq, true));
            }

            if (pressure != null && pressure.Code != null && pressure.Code != "")
            {
                Field pressureField = new Field("C117_DRUKTRAPPEN", "C117_CODE", FieldType.CharField, pressure.Code);
                Where critertiaPressure = new Where(pressureField, Operator.Eq, true);
                query.Wheres.Add(critertiaPressure);
            }

            if (manufacturer != null && manufacturer.Code != null && manufacturer.Code != "")
            {
                Field manufacturerField = new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.CharField, manufacturer.Code);
                query.Wheres.Add(new Where(manufacturerField, Operator.Eq, true));
            }

            // Turns the codes into one literal list that is passed as the field value and used
            // with Operator.In. For example, codes A and O'B become " in ('A','O''B')".
            if (nodeImplementations != null && nodeImplementations.Count > 0)
            {
                StringBuilder value = new StringBuilder();
                value.Append(" in (");
                // Despite its name, first turns true after the first item is written. From then on
                // each further code is preceded by a comma, which keeps a comma off the front of
                // the list.
                bool first = false;
                foreach (NodeImplementation nodeImplementation in nodeImplementations)
                {
                    if (first)
                    {
                        value.Append(",");
                    }
                    value.Append("'");
                    // A null code becomes an empty quoted string. Any single quote is doubled so
                    // it cannot end the SQL literal early.
                    value.Append((nodeImplementation.Code ?? string.Empty).Replace("'", "''"));
                    value.Append("'");
                    first = true;
                }
                value.Append(")");

                Field nodeImplementationcodeField = new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.NumericField, value.ToString());
                query.Wheres.Add(new Where(nodeImplementationcodeField, Operator.In, true));
            }

            // An angle of 0 means no angle filter at all. Any other angle, such as 45, must match
            // C010_HOEK exactly.
            if (angle != 0D)
            {
                Field angleField = new Field("C010_HULPSTUKKEN", "C010_HOEK", FieldType.NumericField, angle.ToString());
                Where angleWhere = new Where(angleField, Operator.Eq, true);

                // For generic lookups, a second condition for angle 0 is nested inside the angle
                // condition instead of being added to the query, so the two are combined within
                // that one condition. Its false flag is the same form used further down for the
                // null alternative of the preference column.
                if (generic)
                {
                    Field angle0Field = new Field("C010_HULPSTUKKEN", "C010_HOEK", FieldType.NumericField, "0");
                    angleWhere.Wheres.Add(new Where(angle0Field, Operator.Eq, false));
                }

                query.Wheres.Add(angleWhere);
            }

            // All part queries share this rule, so parts without a display module never come back
            // from any of the GetPartCommand overloads or from GetCouplingPartCommand.
            this.WhereDisplayNotIsNull(query);

            // Rows are sorted by part id and then by port number. The rows for one part therefore
            // arrive together, in port order.
            OrderByField field0 = new OrderByField(true, 0, new Field("C010_HULPSTUKKEN", "C010_ID"));
            query.OrderByFields.Add(field0);

            OrderByField field1 = new OrderByField(true, 1, new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR"));
            query.OrderByFields.Add(field1);

            // The query object becomes SQL text only here, so every condition and ordering has to
            // be added before this call.
            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);
        }

        /// <summary>
        /// Where display module not is null
        /// </summary>
        /// <param name="query"></param>
        protected void WhereDisplayNotIsNull(SqlQuery query)
        { 
            // The condition is added to whatever the caller has already put in the query's Wheres.
            // The method has no return value.
            Field displayField = new Field("C006_WEERGAVES", "C006_MODULE");
            Where displayNotIsNullWhere = new Where(displayField, Operator.IsNotNull, true);
            query.Wheres.Add(displayNotIsNullWhere);
        }

        /// <summary>
        /// Returns if the out connector is superfluous.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="port"></param>
        /// <param name="diameter"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="connectionMethod"></param>
        /// <param name="shape"></param>
        /// <returns></returns>
        bool FilterConnectorOut(DbDataReaderHelper reader, int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape)
        {
            // Returns true when the current reader row should be skipped. Every early return below
            // yields false and keeps the row.
            bool filterItOut = false;

            if (reader == null) { return filterItOut; }

            // A port of 0 means no port was asked for, so nothing is filtered. Otherwise only rows
            // whose C008_POORTNR equals the port are tested further, and rows for other ports are
            // kept as they are.
            if (port == 0)
            {
                return filterItOut;
            }
            else
            {
                if (port != reader.GetInt("C008_POORTNR"))
                {
                    return filterItOut;
                }
            }

            // Each size check is skipped when the requested value is 0. A stored value of 0 also
            // matches any request. For example, asking for diameter 100 keeps rows with 100 or 0
            // and filters out a row with 80.
            if (diameter != 0D)
            {
                double readerdiameter = reader.GetDouble("C011_DIAMETER");
                if (readerdiameter != diameter && readerdiameter != 0D)
                {
                    filterItOut = true;
                }
            }

            if (width != 0D)
            {
                double readerwidth = reader.GetDouble("C011_BREEDTE");
                if (readerwidth != width && readerwidth != 0D)
                {
                    filterItOut = true;
                }
            }

            if (height != 0D)
            {
                double readerheight = reader.GetDouble("C011_HOOGTE");
                if (readerheight != height && readerheight != 0D)
                {
                    filterItOut = true;
                }
            }

            // The connection method code is compared with the row's C007_CODE without regard to
            // case. A row with no code is filtered out whenever a code was asked for.
            if (connectionMethod != null && !string.IsNullOrEmpty(connectionMethod.Code))
            {
                string code = reader.GetString("C007_CODE");
                if (code != null)
                {
                    if (string.Compare(code,connectionMethod.Code,true) != 0)
                    {
                        filterItOut = true;
                    }
                }
                else
                {
                    filterItOut = true;
                }
            }

            // The shape's Value must equal the integer in C008_VORM. There is no wildcard for 0
            // here, unlike the size checks.
            if (shape != null)
            {
                if (shape.Value != reader.GetInt("C008_VORM"))
                {
                    filterItOut = true;
                }
            }


            // The checks do not stop early. Any one failing criterion is enough to filter the row
            // out.
            return filterItOut;
        }

        /// <summary>
        /// Returns a command to retrieve a list of parts depending on the id's that are given
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected DbCommand GetPartCommand(int[] id)
        {
            SqlQuery query = PartStatement;

            // A null or empty array adds no id condition, so every displayable part is selected.
            if (id != null && id.Length > 0)
            {
                StringBuilder values = new StringBuilder();

                values.Append(" in (");
                bool first = false;
                // Builds a plain numeric list without quotes. For example, ids 3 and 7 become " in
                // (3,7)", and this is used with Operator.In on C010_ID.
                for (int i = 0; i < id.Length; i++)
                {
                    if (first)
                    {
                        values.Append(",");
                    }

                    values.Append(id[i].ToString());
                    first = true;
                }
                values.Append(")");

                Field field = new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.NumericField, values.ToString());
                query.Wheres.Add(new Where(field, Operator.In, true));
            }

            this.WhereDisplayNotIsNull(query);

            OrderByField field0 = new OrderByField(true, 0, new Field("C010_HULPSTUKKEN", "C010_ID"));
            query.OrderByFields.Add(field0);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);
        }

        /// <summary>
        /// Adds one condition per article to the part statement. Each condition is built from the
        /// article number, the manufacturer code, or both, and articles with neither value add
        /// nothing.
        /// </summary>
        protected DbCommand GetPartCommand(ManufacturerArticle[] article)
        {
            SqlQuery query = PartStatement;

            // Holds the condition for the current article only. It is reset to null after each
            // article, so one article's manufacturer code is never attached to the next article's
            // number.
            Where articleNumberWhere = null;
            for (int i = 0; i < article.Length; i++)
            {
                if (article[i].ArticleNumber != null && article[i].ArticleNumber != "")
                {
                    articleNumberWhere = new Where(new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.CharField, article[i].ArticleNumber.ToString()), Operator.Eq, false);
                }

                // When an article number was set, the manufacturer condition is nested inside it.
                // When there is no article number, the manufacturer condition becomes the
                // article's condition on its own, using the same false flag that the
                // article-number condition uses.
                if (article[i].ManufacturerCode != null && article[i].ManufacturerCode != "")
                {
                    Field field = new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.CharField, article[i].ManufacturerCode.ToString());

                    // Also use manufacture details during the component searches.
                    if (articleNumberWhere == null)
                    {
                        articleNumberWhere = new Where(field, Operator.Eq, false);
                    }
                    else
                    {
                        articleNumberWhere.Wheres.Add(new Where(field, Operator.Eq, true));
                    }

                }

                if (articleNumberWhere != null)
                {
                    query.Wheres.Add(articleNumberWhere);

                    // Reset next
                    articleNumberWhere = null;
                }
            }

            this.WhereDisplayNotIsNull(query);

            OrderByField field0 = new OrderByField(true, 0, new Field("C010_HULPSTUKKEN", "C010_ID"));
            query.OrderByFields.Add(field0);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);
        }

        /// <summary>
        /// Filters on article number and manufacturer code together, with both added directly to
        /// the query. When article.IsNull() is true, only the display rule and the ordering apply.
        /// </summary>
        protected DbCommand GetPartCommand(ManufacturerArticle article)
        {
            SqlQuery query = PartStatement;

            if (!article.IsNull())
            {
                Field articleNumberfield = new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.CharField, article.ArticleNumber);
                query.Wheres.Add(new Where(articleNumberfield, Operator.Eq, true));

                Field field = new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.CharField, article.ManufacturerCode);
                query.Wheres.Add(new Where(field, Operator.Eq, true));
            }

            this.WhereDisplayNotIsNull(query);

            OrderByField field0 = new OrderByField(true, 0, new Field("C010_HULPSTUKKEN", "C010_ID"));
            query.OrderByFields.Add(field0);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        protected DbCommand GetPartCommand(ComponentPart componentPart, bool allAngles = false, string manufacturerCode = null)
        {
            SqlQuery query = PartStatement;

            if (componentPart != null)
            {
                // Matches on C005_ID using the id of the component part, even though that column
                // is read from the C010_HULPSTUKKEN table.
                Field idField = new Field("C010_HULPSTUKKEN", "C005_ID", FieldType.NumericField, componentPart.Id.ToString());
                query.Wheres.Add(new Where(idField, Operator.Eq, true));

                if (!allAngles)
                {
                    // Only subtypes whose parent code is B, T or A are limited to angles 0 and 90.
                    // Other parent codes, or passing allAngles as true, leave every angle allowed.
                    switch (componentPart.SubType.Parent.Code)
                    {
                        case "B":
                        case "T":
                        case "A":
                            {
                                // The value is a literal list passed straight to Operator.In, in
                                // the same form that GetPartCommand builds for node
                                // implementations.
                                Field angleField = new Field("C010_HULPSTUKKEN", "C010_HOEK", FieldType.NumericField, " in (0, 90)");
                                query.Wheres.Add(new Where(angleField, Operator.In, true));
                                break;
                            }
                    }
                }

            }

            // The manufacturer filter is applied even when componentPart is null, so it can be the
            // only selection criterion.
            if (!string.IsNullOrEmpty(manufacturerCode))
            {
                Field field = new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.CharField, manufacturerCode);
                query.Wheres.Add(new Where(field, Operator.Eq, true));
            }

            this.WhereDisplayNotIsNull(query);

            OrderByField field0 = new OrderByField(true, 0, new Field("C010_HULPSTUKKEN", "C010_ID"));
            query.OrderByFields.Add(field0);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);
        }

        /// <summary>
        /// Selects parts that have a coupling entry in C193_APPENDAGEKOPPELINGEN matching the
        /// target port, type and connection method of couplingApplication. couplingApplication is
        /// used with no null check.
        /// </summary>
        protected DbCommand GetCouplingPartCommand(CouplingApplication couplingApplication)
        {
            // Works on a copy made by CloneValues instead of using PartStatement directly. The
            // joins and aliases added below are applied to that copy.
            SqlQuery query = PartStatement.CloneValues(QueryType.Select, false);

            // join met hulpstukkoppeling
            {
                // Links coupling rows to parts through C005_ID. The port, preference, type and
                // connection-method conditions that follow all refer to this coupling table.
                query.Joins.Add(new Join(
                    new Field("C193_APPENDAGEKOPPELINGEN", "C005_ID"),
                    new Field("C005_ONDERDELEN", "C005_ID")));
            }

            // Koppeling poort nr
            {
                Field poortNrField = new Field("C193_APPENDAGEKOPPELINGEN", "C193_POORTNR", FieldType.NumericField, couplingApplication.ToPort.ToString());
                query.Wheres.Add(new Where(poortNrField, Operator.Eq, true));
            }

            // Koppeling direct
            if (couplingApplication.VOORKEURDIRECTEKOP)
            {
                // When direct coupling is preferred, only coupling rows marked true qualify.
                Field voorkeurdirecteKop0 = new Field("C193_APPENDAGEKOPPELINGEN", "C193_VOORKEURDIRECTEKOP", FieldType.BoolField, true.ToString());
                query.Wheres.Add(new Where(voorkeurdirecteKop0, Operator.Eq, true));
            }
            else
            {
                // In all other cases the false condition has an IS NULL check for the same column
                // nested inside it. This lets rows where the preference was never set take part in
                // the condition.
                Field voorkeurdirecteKop0 = new Field("C193_APPENDAGEKOPPELINGEN", "C193_VOORKEURDIRECTEKOP", FieldType.BoolField, false.ToString());
                Where voorkeurdirecteKop0Where = new Where(voorkeurdirecteKop0, Operator.Eq, true);
                voorkeurdirecteKop0Where.Wheres.Add(new Where(voorkeurdirecteKop0, Operator.IsNull, false));

                query.Wheres.Add(voorkeurdirecteKop0Where);
            }

            {
                // C003_TYPE is joined as an inner join under the alias T. The code filter below
                // refers to that alias, and the fields are named T_CODE.
                Join join1 = new Join(
                    new Field("C003_TYPE", "C003_ID"),
                    new Field("C193_APPENDAGEKOPPELINGEN", "C003_ID"),
                    "T");
                join1.Inner = true;
                query.Joins.Add(join1);

                Field t003CodeField = new Field("T", "C003_CODE", "T_CODE", FieldType.CharField, couplingApplication.ToType.Code, true);
                query.Wheres.Add(new Where(t003CodeField, Operator.Eq, true));
            }

            {
                // C007_AANSLUITINGSMETHODES is joined the same way under alias A. This way the
                // connection-method code is compared on the table reached through the coupling
                // row.
                Join join1 = new Join(
                    new Field("C007_AANSLUITINGSMETHODES", "C007_ID"),
                    new Field("C193_APPENDAGEKOPPELINGEN", "C007_ID"),
                    "A");
                join1.Inner = true;
                query.Joins.Add(join1);

                Field c007CodeField = new Field("A", "C007_CODE", "A_CODE", FieldType.CharField, couplingApplication.ToConnectionMethod.Code, true);
                query.Wheres.Add(new Where(c007CodeField, Operator.Eq, true));
            }

            this.WhereDisplayNotIsNull(query);

            OrderByField field0 = new OrderByField(true, 0, new Field("C010_HULPSTUKKEN", "C010_ID"));
            query.OrderByFields.Add(field0);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);
        }

        /// <summary>
        /// Returns a command to retrieve a list of connectors depending on the part id
        /// </summary>
        /// <param name="partId"></param>
        /// <param name="artikelNr"></param>
        /// <returns></returns>
        protected DbCommand GetConnectorCommand(string partId, string artikelNr)
        {
            SqlQuery query = ConnectorStatement;

            // The part id takes precedence. The article number is used only when partId is null.
            // When both are null, connectors for every part are selected.
            if (partId != null)
            {
                Field partcodeField = new Field("C011_VERBINDINGEN", "C010_ID", FieldType.NumericField, partId);

                query.Wheres.Add(new Where(partcodeField, Operator.Eq, true));
            }
            else if (artikelNr != null)
            {
                Field artikelNrField = new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.CharField, artikelNr);

                query.Wheres.Add(new Where(artikelNrField, Operator.Eq, true));
            }


            // Connectors are returned in port number order. This order is the only ordering the
            // connector statement gets here.
            OrderByField field0 = new OrderByField(true, 0, new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR"));
            query.OrderByFields.Add(field0);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Returns a command to retrieve a list of port descriptions depending on the interpretation code
        /// </summary>
        /// <param name="interpretationCode"></param>
        /// <returns></returns>
        protected DbCommand GetPortDescriptionCommand(string interpretationCode)
        {
            SqlQuery query = PortDescriptionStatement;

            // A null interpretation code leaves the port description statement unfiltered.
            if (interpretationCode != null)
            {
                Field interpretationField = new Field("C002_INTERPRETATIES", "C002_CODE", FieldType.CharField, interpretationCode);

                query.Wheres.Add(new Where(interpretationField, Operator.Eq, true));
            }

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Returns a command to retrieve a list of display parameters depending on the part id
        /// </summary>
        /// <param name="partId"></param>
        /// <param name="artikelNr"></param>
        /// <returns></returns>
        protected DbCommand GetDisplayParameterCommand(string partId, string artikelNr)
        {
            SqlQuery query = DisplayParameterStatement;

            // Uses the same precedence as GetConnectorCommand: part id first, then article number,
            // and no filter when both are null.
            if (partId != null)
            {
                Field partcodeField = new Field("C017_HULPSTUKEIGENSCHAPPEN", "C010_ID", FieldType.NumericField, partId);

                query.Wheres.Add(new Where(partcodeField, Operator.Eq, true));
            }
            else if (artikelNr != null)
            {
                Field artikelNrField = new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.CharField, artikelNr);

                query.Wheres.Add(new Where(artikelNrField, Operator.Eq, true));
            }

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Returns a command to retrieve a list of display parameters depending on the Connector Id
        /// </summary>
        /// <param name="connectorId"></param>
        /// <returns></returns>
        protected DbCommand GetConnectorDisplayParameterCommand(int connectorId)
        {
            SqlQuery query = ConnectorDisplayParameterStatement;

            // A connector id of 0 means no filter, so display parameters for all connectors are
            // selected.
            if (connectorId != 0)
            {
                Field connectorIdField = new Field("C019_VERBINDINGEIGENSCHAPWRD", "C011_ID", FieldType.NumericField, connectorId.ToString());

                query.Wheres.Add(new Where(connectorIdField, Operator.Eq, true));
            }

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }
        /// <summary>
        /// Returns a command to retrieve a list of default display parameters depending on the connection method and diameter of the connector
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        protected DbCommand GetConnectorDefaultDisplayParameterCommand(Connector connector)
        {
            SqlQuery query = ConnectorDefaultDisplayParameterStatement;

            // Returns null instead of a command when there is no connector or no connection
            // method. Callers must be ready for a null result.
            if (connector == null || connector.ConnectionMethod == null)
            {
                return null;
            }


            if (connector != null)
            {
                if (connector.ConnectionMethod != null)
                {
                    Field connectionMethodCode = new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.CharField, connector.ConnectionMethod.Code);
                    query.Wheres.Add(new Where(connectionMethodCode, Operator.Eq, true));
                }

                // The diameter is always filtered, even when it is 0. With a connector of diameter
                // 0, only default rows stored with diameter 0 are selected.
                Field diameterfield = new Field("C123_DEFAULTAANSLUITEIGENSCHAPWRDS", "C123_DIAMETER", FieldType.NumericField, connector.Diameter.ToString());
                query.Wheres.Add(new Where(diameterfield, Operator.Eq, true));

            }
            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Returns a command to retrieve a list of connectionMethoddisplay parameters depending on the connection method of the connector
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        protected DbCommand GetConnectionMethodDisplayParameterCommand(Connector connector)
        {
            SqlQuery query = ConnectionMethodDisplayParameterStatement;
            // With a null connector no filter is added. With a connector, its ConnectionMethod is
            // read without a null check.
            if (connector != null)
            {

                Field connectionMethodCode = new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.CharField, connector.ConnectionMethod.Code);
                query.Wheres.Add(new Where(connectionMethodCode, Operator.Eq, true));
            }

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }
        /// <summary>
        /// Returns a command to retrieve a list of attribute definitions depending on the subtype and the NL-SfB code
        /// </summary>
        /// <param name="subType"></param>
        /// <param name="nlSfb"></param>
        /// <returns></returns>
        protected DbCommand GetAttributeDefCommand(SubType subType, NlSfb nlSfb)
        {
            SqlQuery query = AttributeDefStatement;

            if (subType != null)
            {
                Field subtype;
                // An Id of 0 means the subtype is known only by code, so it is matched on
                // C022_SUBTYPE.C022_CODE. Any other Id is matched numerically on
                // C180_TOEPASSINGSUBTYPE.C022_ID. The NL-SfB filter below follows the same rule.
                if (subType.Id.Equals(0))
                {
                    subtype = new Field("C022_SUBTYPE", "C022_CODE", FieldType.CharField, subType.Code);
                }
                else
                {
                    subtype = new Field("C180_TOEPASSINGSUBTYPE", "C022_ID", FieldType.NumericField, subType.Id.ToString());
                }
                query.Wheres.Add(new Where(subtype, Operator.Eq, true));
            }

            if (nlSfb != null)
            {
                Field nlSfbcode;
                if (nlSfb.Id.Equals(0))
                {
                    nlSfbcode = new Field("C024_NLSFBCODES", "C024_CODE", FieldType.CharField, nlSfb.Code);
                }
                else
                {
                    nlSfbcode = new Field("C109_APPLICATIECODESPERNLSFB", "C024_ID", FieldType.NumericField, nlSfb.Id.ToString());
                }
                query.Wheres.Add(new Where(nlSfbcode, Operator.Eq, true));
            }

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Looks up attribute definitions by the tag name in C178_TAGNAME. A null or empty tag name
        /// returns null instead of a command, before the statement is even read.
        /// </summary>
        protected DbCommand GetAttributeDefCommand(string tagName)
        {
            if (string.IsNullOrEmpty(tagName))
            {
                return null;
            }

            SqlQuery query = AttributeDefStatement;

            Field fTagName = new Field("C178_ATTRIBUTEN", "C178_TAGNAME", FieldType.CharField, tagName);
            query.Wheres.Add(new Where(fTagName, Operator.Eq, true));

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }
        /// <summary>
        /// Returns a command to retrieve the values of a choose list depending on the display parameter code and the choose list code
        /// </summary>
        /// <param name="displayParameterCode"></param>
        /// <param name="chooseListCode"></param>
        /// <returns></returns>
        protected DbCommand GetChooseListCommand(string displayParameterCode, string chooseListCode)
        {
            SqlQuery query = ChooseListStatement;

            // Both codes are optional. Giving neither selects the values of every choose list.
            if (!string.IsNullOrEmpty(displayParameterCode))
            {
                Field displayParameterCodeField = new Field("C015_EIGENSCHAPNAMEN", "C015_CODE", FieldType.CharField, displayParameterCode);
                query.Wheres.Add(new Where(displayParameterCodeField, Operator.Eq, true));
            }

            if (!string.IsNullOrEmpty(chooseListCode))
            {
                Field chooseListCodeField = new Field("C080_KEUZELIJSTEN", "C080_CODE", FieldType.CharField, chooseListCode);
                query.Wheres.Add(new Where(chooseListCodeField, Operator.Eq, true));
            }

            // The numeric-value ordering is added before the alphabetical one, in the same way in
            // both GetChooseListCommand overloads.
            OrderByField field0 = new OrderByField(true, 0, new Field("C081_KEUZELIJSTWAARDES", "C081_WAARDENUM"));
            query.OrderByFields.Add(field0);
            OrderByField field1 = new OrderByField(true, 0, new Field("C081_KEUZELIJSTWAARDES", "C081_WAARDEALFA"));
            query.OrderByFields.Add(field1);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Returns a command to retrieve the values of a choose list depending on the display parameter code and the choose list id
        /// </summary>
        /// <param name="displayParameterCode"></param>
        /// <param name="chooseListId"></param>
        /// <returns></returns>
        protected DbCommand GetChooseListCommand(string displayParameterCode, int chooseListId)
        {
            SqlQuery query = ChooseListStatement;

            if (!string.IsNullOrEmpty(displayParameterCode))
            {
                Field displayParameterCodeField = new Field("C015_EIGENSCHAPNAMEN", "C015_CODE", FieldType.CharField, displayParameterCode);
                query.Wheres.Add(new Where(displayParameterCodeField, Operator.Eq, true));
            }


            // A choose list id of 0 means no list filter, just as an empty code does in the other
            // overload.
            if (chooseListId != 0)
            {
                Field chooseListCodeField = new Field("C080_KEUZELIJSTEN", "C080_ID", FieldType.NumericField, chooseListId.ToString());
                query.Wheres.Add(new Where(chooseListCodeField, Operator.Eq, true));
            }

            OrderByField field0 = new OrderByField(true, 0, new Field("C081_KEUZELIJSTWAARDES", "C081_WAARDENUM"));
            query.OrderByFields.Add(field0);
            OrderByField field1 = new OrderByField(true, 0, new Field("C081_KEUZELIJSTWAARDES", "C081_WAARDEALFA"));
            query.OrderByFields.Add(field1);

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Returns a command to retrieve a list of flanges depending on pressure increment, flange type, connection method and diameter
        /// </summary>
        /// <param name="pressureIncrement"></param>
        /// <param name="flangeTypeCode"></param>
        /// <param name="connectionMethodCode"></param>
        /// <param name="diameter"></param>
        /// <returns></returns>
        protected DbCommand GetFlangeCommand(int pressureIncrement, string flangeTypeCode, string connectionMethodCode, int diameter)
        {
            SqlQuery query = FlangeStatement;

            // A pressure increment or diameter of 0, and a null flange type or connection method
            // code, each leave that filter out. Empty strings are still filtered on, unlike in the
            // part builders.
            if (pressureIncrement != 0)
            {
                Field pressureIncrementField = new Field("C117_DRUKTRAPPEN", "C117_DRUKTRAP", FieldType.NumericField, pressureIncrement.ToString());
                query.Wheres.Add(new Where(pressureIncrementField, Operator.Eq, true));
            }

            if (flangeTypeCode != null)
            {
                Field flangeTypeField = new Field("C120_FLENSSOORTEN", "C120_CODE", FieldType.CharField, flangeTypeCode);
                query.Wheres.Add(new Where(flangeTypeField, Operator.Eq, true));
            }

            if (connectionMethodCode != null)
            {
                Field connectionMethodField = new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.CharField, connectionMethodCode);
                query.Wheres.Add(new Where(connectionMethodField, Operator.Eq, true));
            }

            if (diameter != 0)
            {
                Field diameterField = new Field("C118_FLENZEN", "C118_DIAM_N", FieldType.NumericField, diameter.ToString());
                query.Wheres.Add(new Where(diameterField, Operator.Eq, true));
            }

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }

        /// <summary>
        /// Selects the blocks of a part, found by part id or, when partId is null, by article
        /// number.
        /// </summary>
        protected DbCommand GetBlockCommand(string partId, string artikelNr)
        {
            SqlQuery query = BlockStatement;

            // When both arguments are null, no condition is added and blocks for every part are
            // selected.
            if (partId != null)
            {
                Field partcodeField = new Field("C021_BLOCKENPERHULPSTUK", "C010_ID", FieldType.NumericField, partId);

                query.Wheres.Add(new Where(partcodeField, Operator.Eq, true));
            }
            else if (artikelNr != null)
            {
                Field artikelNrField = new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.CharField, artikelNr);

                query.Wheres.Add(new Where(artikelNrField, Operator.Eq, true));
            }

            string sqlQuery = m_queryBuilder.RenderSql(query);
            return m_database.CreateCommand(sqlQuery);

        }
	}
}
