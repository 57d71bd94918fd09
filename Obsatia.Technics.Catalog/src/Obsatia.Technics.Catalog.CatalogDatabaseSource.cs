/*
 * Builds and caches the SELECT queries that CatalogDatabaseSource uses to read catalog data:
 * connector, connection-method and default display parameters, flanges, blocks, symbol connectors,
 * display images and bending dimensions. Each property builds its SqlQuery once, with a fixed list
 * of selected columns and joins, and stores it in a field. Later reads return that same instance
 * after clearing only its where clauses and ordering. A caller therefore adds its own filters and
 * ordering each time, and must be done with one result before reading the same property again,
 * because the next read wipes them. Selected columns and joins are never cleared, so anything a
 * caller adds to them piles up across reads.
 */
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog
{
    public partial class CatalogDatabaseSource
    {
        #region Statements

        /// <summary>
        /// Reads the values in C019_VERBINDINGEIGENSCHAPWRD (numeric, alphanumeric and formula).
        /// Each value row comes with the columns that describe it from C015_EIGENSCHAPNAMEN and the
        /// id, required flag and input columns of its C018_AANSLUITEIGENSCHAPPEN row.
        /// </summary>
        protected SqlQuery ConnectorDisplayParameterStatement
        {
            get
            {
                // Reuse path: Wheres and OrderByFields are emptied so filters from the previous
                // read don't leak into this one, while Fields and Joins stay exactly as first
                // built.
                if (m_connectorDisplayParameterQuery != null)
                {
                    m_connectorDisplayParameterQuery.Wheres.Clear();
                    m_connectorDisplayParameterQuery.OrderByFields.Clear();

                    return m_connectorDisplayParameterQuery;
                }

                // Reached only while the field is null, so this build runs once and every later
                // read takes the reuse path above.
                m_connectorDisplayParameterQuery = new SqlQuery(QueryType.Select, "C019_VERBINDINGEIGENSCHAPWRD");

                // Fields are added in this order: C019 values, then C015 descriptors, then C018
                // columns.
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C019_WAARDENUM"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C019_WAARDEALFA"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C019_FORMULE"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_MAATSCHETSCODE"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_TYPE"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_OMSCHRIJVING"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISOVERSCHUIF"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISINSTEEK"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_ID"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_VERPLICHT"));
                m_connectorDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_INVOER"));

                // C011_VERBINDINGEN adds no selected column; this join only ties each value row to
                // its C011_ID.
                m_connectorDisplayParameterQuery.Joins.Add(new Join(new Field("C011_VERBINDINGEN", "C011_ID"),
                                                                    new Field("C019_VERBINDINGEIGENSCHAPWRD", "C011_ID")));
                // Brings in C018_AANSLUITEIGENSCHAPPEN through the C018_ID stored on each value
                // row.
                m_connectorDisplayParameterQuery.Joins.Add(new Join(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_ID"),
                                                                    new Field("C019_VERBINDINGEIGENSCHAPWRD", "C018_ID")));
                // C015 is reached through C018, which the join above brings in, so this join has
                // to stay after that one.
                m_connectorDisplayParameterQuery.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"),
                                                                    new Field("C018_AANSLUITEIGENSCHAPPEN", "C015_ID")));
                return m_connectorDisplayParameterQuery;
            }
        }

        /// <summary>
        /// Uses the same descriptor columns as the connector statement. Here the values come from
        /// C018_AANSLUITEIGENSCHAPPEN itself, and no C019 table takes part.
        /// </summary>
        protected SqlQuery ConnectionMethodDisplayParameterStatement
        {
            get
            {
                if (m_connectionMethodDisplayParameterQuery != null)
                {
                    m_connectionMethodDisplayParameterQuery.Wheres.Clear();
                    m_connectionMethodDisplayParameterQuery.OrderByFields.Clear();

                    return m_connectionMethodDisplayParameterQuery;
                }

                m_connectionMethodDisplayParameterQuery = new SqlQuery(QueryType.Select, "C018_AANSLUITEIGENSCHAPPEN");

                // The column order differs from ConnectorDisplayParameterStatement: C018 columns
                // come first, and C015_TYPE comes before C015_CODE. Code that reads these rows by
                // position can't share an index map with the connector statement.
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_ID"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_VERPLICHT"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_INVOER"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_WAARDENUM"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_WAARDEALFA"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_FORMULE"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_TYPE"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_MAATSCHETSCODE"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_OMSCHRIJVING"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISOVERSCHUIF"));
                m_connectionMethodDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISINSTEEK"));

                // Each C018 row gets its C015 descriptor row through C015_ID.
                m_connectionMethodDisplayParameterQuery.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"),
                                                                    new Field("C018_AANSLUITEIGENSCHAPPEN", "C015_ID")));
                // Links each C018 row to its C100_AANSLUITWEERGAVES row through C100_ID.
                m_connectionMethodDisplayParameterQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C018_AANSLUITEIGENSCHAPPEN", "C100_ID")));
                // C007 is matched on its C100_ID column rather than on C007_ID, so it joins
                // through C100 and depends on the join above. A filter on C007 then keeps the C018
                // rows that share that method's C100 row.
                m_connectionMethodDisplayParameterQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C100_ID"), new Field("C100_AANSLUITWEERGAVES", "C100_ID")));

                return m_connectionMethodDisplayParameterQuery;
            }
        }

        /// <summary>
        /// Reads default values from C123_DEFAULTAANSLUITEIGENSCHAPWRDS, including C123_DIAMETER,
        /// which the other parameter statements don't select. The descriptor and C018 columns are
        /// the same as in the connector statement.
        /// </summary>
        protected SqlQuery ConnectorDefaultDisplayParameterStatement
        {
            get
            {
                if (m_connectorDefaultDisplayParameterQuery != null)
                {
                    m_connectorDefaultDisplayParameterQuery.Wheres.Clear();
                    m_connectorDefaultDisplayParameterQuery.OrderByFields.Clear();

                    return m_connectorDefaultDisplayParameterQuery;
                }

                m_connectorDefaultDisplayParameterQuery = new SqlQuery(QueryType.Select, "C123_DEFAULTAANSLUITEIGENSCHAPWRDS");

                // The diameter comes first, ahead of the numeric, alphanumeric and formula values.
                // The C015 and C018 columns then follow in the same order as in
                // ConnectorDisplayParameterStatement.
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C123_DEFAULTAANSLUITEIGENSCHAPWRDS", "C123_DIAMETER"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C123_DEFAULTAANSLUITEIGENSCHAPWRDS", "C123_WAARDENUM"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C123_DEFAULTAANSLUITEIGENSCHAPWRDS", "C123_WAARDEALFA"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C123_DEFAULTAANSLUITEIGENSCHAPWRDS", "C123_FORMULE"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_MAATSCHETSCODE"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_TYPE"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_OMSCHRIJVING"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISOVERSCHUIF"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISINSTEEK"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_ID"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_VERPLICHT"));
                m_connectorDefaultDisplayParameterQuery.Fields.Add(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_INVOER"));

                // Each default row points at its C018 row by C018_ID, and C015 is then reached
                // through C018 in the next join.
                m_connectorDefaultDisplayParameterQuery.Joins.Add(new Join(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_ID"),
                                                                    new Field("C123_DEFAULTAANSLUITEIGENSCHAPWRDS", "C018_ID")));
                m_connectorDefaultDisplayParameterQuery.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"),
                                                                    new Field("C018_AANSLUITEIGENSCHAPPEN", "C015_ID")));
                // C007 joins straight to C123 through C007_ID and adds no selected column. This
                // differs from ConnectionMethodDisplayParameterStatement, which reaches C007
                // through C100.
                m_connectorDefaultDisplayParameterQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"),
                                                                    new Field("C123_DEFAULTAANSLUITEIGENSCHAPWRDS", "C007_ID")));
                return m_connectorDefaultDisplayParameterQuery;
            }
        }

        /// <summary>
        /// Reads the columns of C118_FLENZEN together with the code of its C120_FLENSSOORTEN row.
        /// </summary>
        protected SqlQuery FlangeStatement
        {
            get
            {
                if (m_flangeQuery != null)
                {
                    m_flangeQuery.Wheres.Clear();
                    m_flangeQuery.OrderByFields.Clear();

                    return m_flangeQuery;
                }

                m_flangeQuery = new SqlQuery(QueryType.Select, "C118_FLENZEN");

                // Some column names differ only in letter case (C118_D next to C118_d1, C118_d2
                // and others), so each spelling here selects its own column.
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_D"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_h1"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_d1"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_s"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_n"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_d2"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_k"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_d4"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_f"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_d5"));
                m_flangeQuery.Fields.Add(new Field("C118_FLENZEN", "C118_b"));
                m_flangeQuery.Fields.Add(new Field("C120_FLENSSOORTEN", "C120_CODE"));

                // C120 is joined through the C120_ID on each C118 row to supply C120_CODE.
                m_flangeQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"),
                                                                    new Field("C118_FLENZEN", "C120_ID")));
                // C117_DRUKTRAPPEN and C007_AANSLUITINGSMETHODES add no selected columns. These
                // two joins only relate each flange row to its C117_ID and C007_ID.
                m_flangeQuery.Joins.Add(new Join(new Field("C117_DRUKTRAPPEN", "C117_ID"),
                                                                    new Field("C118_FLENZEN", "C117_ID")));
                m_flangeQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"),
                                                                    new Field("C118_FLENZEN", "C007_ID")));

                return m_flangeQuery;
            }
        }

        /// <summary>
        /// Starts from C021_BLOCKENPERHULPSTUK, yet selects no column of that table. Every returned
        /// column comes from C020_AUTOCADBLOCKS or C101_AANZICHTEN_2D, so C021 only links C010 rows
        /// to C020 rows.
        /// </summary>
        protected SqlQuery BlockStatement
        {
            get
            {
                if (m_blockQuery != null)
                {
                    m_blockQuery.Wheres.Clear();
                    m_blockQuery.OrderByFields.Clear();

                    return m_blockQuery;
                }

                m_blockQuery = new SqlQuery(QueryType.Select, "C021_BLOCKENPERHULPSTUK");

                // Selects the C020 code, description, DWG name and path, the four C020 flag
                // columns, and the C101 code last.
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_CODE"));
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_OMSCHRIJVING"));
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_DWGNAAM"));
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_PAD"));
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_1L"));
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_2D"));
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_3D"));
                m_blockQuery.Fields.Add(new Field("C020_AUTOCADBLOCKS", "C020_SCHEMATISCH"));
                m_blockQuery.Fields.Add(new Field("C101_AANZICHTEN_2D", "C101_CODE"));

                // C010_HULPSTUKKEN adds no selected column; it ties each C021 link row to its
                // C010_ID.
                m_blockQuery.Joins.Add(new Join(new Field("C010_HULPSTUKKEN", "C010_ID"),
                                                                    new Field("C021_BLOCKENPERHULPSTUK", "C010_ID")));
                // Each C021 link row is matched to its C020_AUTOCADBLOCKS row by C020_ID.
                m_blockQuery.Joins.Add(new Join(new Field("C020_AUTOCADBLOCKS", "C020_ID"),
                                                                    new Field("C021_BLOCKENPERHULPSTUK", "C020_ID")));
                // C101 is matched through the C101_ID held on C020, so it depends on the C020 join
                // above it.
                m_blockQuery.Joins.Add(new Join(new Field("C101_AANZICHTEN_2D", "C101_ID"),
                                                                    new Field("C020_AUTOCADBLOCKS", "C101_ID")));

                return m_blockQuery;
            }
        }

        /// <summary>
        /// Reads the port number and the X, Y and Z columns of C187_SYMBOOLCONNECTOREN. There are
        /// no joins, so rows can be narrowed only through the where clauses a caller adds.
        /// </summary>
        protected SqlQuery SymbolConnectorStatement
        {
            get
            {
                if (m_symbolConnectorQuery != null)
                {
                    // Only filters and ordering are reset here. The four selected columns stay as
                    // built.
                    m_symbolConnectorQuery.Wheres.Clear();
                    m_symbolConnectorQuery.OrderByFields.Clear();

                    return m_symbolConnectorQuery;
                }

                m_symbolConnectorQuery = new SqlQuery(QueryType.Select, "C187_SYMBOOLCONNECTOREN");

                m_symbolConnectorQuery.Fields.Add(new Field("C187_SYMBOOLCONNECTOREN", "C187_POORTNR"));
                m_symbolConnectorQuery.Fields.Add(new Field("C187_SYMBOOLCONNECTOREN", "C187_X"));
                m_symbolConnectorQuery.Fields.Add(new Field("C187_SYMBOOLCONNECTOREN", "C187_Y"));
                m_symbolConnectorQuery.Fields.Add(new Field("C187_SYMBOOLCONNECTOREN", "C187_Z"));

                return m_symbolConnectorQuery;
            }
        }

        /// <summary>
        /// Reads the path, code and description of C104_BITMAPS, with no joins, so a caller's where
        /// clauses are all that pick the rows.
        /// </summary>
        protected SqlQuery DisplayImageStatement
        {
            get
            {
                if (m_displayImageQuery != null)
                {
                    m_displayImageQuery.Wheres.Clear();
                    m_displayImageQuery.OrderByFields.Clear();

                    return m_displayImageQuery;
                }

                m_displayImageQuery = new SqlQuery(QueryType.Select, "C104_BITMAPS");

                m_displayImageQuery.Fields.Add(new Field("C104_BITMAPS", "C104_PAD"));
                m_displayImageQuery.Fields.Add(new Field("C104_BITMAPS", "C104_CODE"));
                m_displayImageQuery.Fields.Add(new Field("C104_BITMAPS", "C104_OMSCHRIJVING"));

                return m_displayImageQuery;
            }
        }

        /// <summary>
        /// Reads the C044_BUIGBLOKMATEN measurements (radius, size, diameter and angle) with the
        /// C043_BUIGMACHINES code and the C004_KNOOPUITVOERINGEN code.
        /// </summary>
        protected SqlQuery BendingDimensionStatement
        {
            get
            {
                if (m_bendingDimensionQuery != null)
                {
                    m_bendingDimensionQuery.Wheres.Clear();
                    m_bendingDimensionQuery.OrderByFields.Clear();

                    return m_bendingDimensionQuery;
                }

                m_bendingDimensionQuery = new SqlQuery(QueryType.Select, "C044_BUIGBLOKMATEN");

                m_bendingDimensionQuery.Fields.Add(new Field("C044_BUIGBLOKMATEN", "C044_BUIGSTRAAL"));
                m_bendingDimensionQuery.Fields.Add(new Field("C044_BUIGBLOKMATEN", "C044_BUIGMAAT"));
                m_bendingDimensionQuery.Fields.Add(new Field("C044_BUIGBLOKMATEN", "C044_DIAMETER"));
                m_bendingDimensionQuery.Fields.Add(new Field("C044_BUIGBLOKMATEN", "C044_BUIGHOEK"));
                m_bendingDimensionQuery.Fields.Add(new Field("C043_BUIGMACHINES", "C043_CODE"));
                m_bendingDimensionQuery.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE"));

                // C043 is joined through the C043_ID on each C044 row.
                m_bendingDimensionQuery.Joins.Add(new Join(new Field("C043_BUIGMACHINES", "C043_ID"),
                                                                    new Field("C044_BUIGBLOKMATEN", "C043_ID")));
                // C004 is reached through the C004_ID on C043 rather than on C044, so this join
                // depends on the C043 join above it.
                m_bendingDimensionQuery.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"),
                                                                    new Field("C043_BUIGMACHINES", "C004_ID")));

                return m_bendingDimensionQuery;
            }
        }

        #endregion
    }
}
