/*
 * Builds and caches the select queries that read connector-related rows from the catalog database.
 * These are a wide connector query over C011 with its joined tables, a distinct part-id query, a
 * port description query and a node implementation query. Each query property builds its SqlQuery
 * once and stores it in a field. Later reads clear that same object's where clauses and ordering
 * and hand it back, so callers add their own filters after every get. Because the object is
 * shared, one use of a query must be finished before the property is read again, or the second
 * read wipes the first caller's filters.
 */
using System.Data;
using System.Data.SqlClient;
using Obsatia.Technics.Utilities;

using Obsatia.Technics.Data.Database.Project;
using Obsatia.Technics.Data.Database.Query;

using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog
{
    public partial class  CatalogDatabaseSource
    {
        #region Database statements
        #region Query definition

        /// <summary>
        /// Adds the full column list of the connector query to the given SqlQuery;
        /// ConnectorStatement calls it once, when it first builds the query. Every table named here
        /// is joined or selected from in ConnectorStatement, so adding a column from another table
        /// also needs a matching join there.
        /// </summary>
        private void AddConnectorFields(SqlQuery connectorQuery)
        {


            // C008 columns, reached through the join on C011_VERBINDINGEN.C008_ID.
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_VORM"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTCODE"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_FORMULEHOOGTE"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_FORMULEBREEDTE"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_PAKKING"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_XDIRCONNECTOR"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_YDIRCONNECTOR"));
            connectorQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ZDIRCONNECTOR"));

            // C015 and C023 are each joined from C008 through its C015_ID and C023_ID, so one
            // value of each comes along per C008 row.
            connectorQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
            connectorQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_OMSCHRIJVING"));

            // C007 is joined from C008 through C008.C007_ID. C007_ID is selected as well, which
            // gives readers the method key next to its other columns.
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_OMSCHRIJVING"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_IDCONTRA"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_PASTOPLEIDING"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_AANTAL"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_BOREN"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_UITHALEN"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_UITSNIJDEN"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_STEUNPUNT"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_ISBEDIENING"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_OVERNEMENOPLEIDING"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_PASTOPZICHZELF"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_KOPPELISSTANDAARD"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_KANPREFKOPZIJN"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_VOORLASOPENING"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_SPIEVERLENGBAAR"));
            connectorQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_SMELTLAS"));


            // C100 is two joins away from the base table: C011 to C008 to C007, then C007.C100_ID
            // to C100.
            connectorQuery.Fields.Add(new Field("C100_AANSLUITWEERGAVES", "C100_CODE"));
            connectorQuery.Fields.Add(new Field("C100_AANSLUITWEERGAVES", "C100_OMSCHRIJVING"));
            connectorQuery.Fields.Add(new Field("C100_AANSLUITWEERGAVES", "C100_MODULE"));



            // C024 is joined from C008 through C008.C024_ID.
            connectorQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_NLSFB"));
            connectorQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_CODE"));
            connectorQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_OMSCHRIJVING"));


            // C011_VERBINDINGEN is the query's base table, so these columns come straight from the
            // row being read and need no join.
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_ID"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMETER"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMINW"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMUITW"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_HOOGTE"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_BREEDTE"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_X"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_Y"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_Z"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XAFTAKX"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XAFTAKY"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XAFTAKZ"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YAFTAKX"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YAFTAKY"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YAFTAKZ"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_ZAAGMAAT"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_INSTEEKMAAT"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULE"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULEXYZ"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULEXAFTAK"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULEYAFTAK"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_MAXXVERLENGING"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_MAXYVERLENGING"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DRAAIBAAR"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XDRAAIPUNT"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YDRAAIPUNT"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_ZDRAAIPUNT"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_STAPGROOTTE"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_SYMMETRIEHOEK"));
            connectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C011_OVERSCHUIFMAAT"));
        }

        #endregion



        #region Query-objecten

        /// <summary>
        /// Returns the shared connector select over C011 with the columns from AddConnectorFields.
        /// It is built on the first read and reused after that, so repeated reads do not rebuild
        /// the field and join lists.
        /// </summary>
        protected SqlQuery ConnectorStatement
        {
            get
            {
                // Reuse path: the fields and joins stay as built, and only the parts callers
                // change per use are reset.
                if (m_connectorQuery != null)
                {
                    // Clearing wheres and ordering stops filters from a previous caller from
                    // leaking into the next query on the same object.
                    m_connectorQuery.Wheres.Clear();
                    m_connectorQuery.OrderByFields.Clear();

                    return m_connectorQuery;
                }

                // C011 is the FROM table, and every join below hangs off it directly or through
                // C008.
                m_connectorQuery = new SqlQuery(QueryType.Select, "C011_VERBINDINGEN");

                // Columns are added before the joins, which matches the order the other properties
                // in this class use.
                AddConnectorFields(m_connectorQuery);

                // No C010 column is selected, so this join only makes C010_HULPSTUKKEN available
                // to the where clauses that callers add.
                m_connectorQuery.Joins.Add(new Join(new Field("C010_HULPSTUKKEN", "C010_ID"), new Field("C011_VERBINDINGEN", "C010_ID")));
                // The joins to C024, C007 and C023 start from C008, so C008 is joined here first.
                // C100 is joined after C007 because its key comes from C007.
                m_connectorQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID"), new Field("C011_VERBINDINGEN", "C008_ID")));
                m_connectorQuery.Joins.Add(new Join(new Field("C024_NLSFBCODES", "C024_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C024_ID")));
                m_connectorQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID")));
                m_connectorQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                m_connectorQuery.Joins.Add(new Join(new Field("C023_POORTOMSCHRIJVINGEN", "C023_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C023_ID")));
                m_connectorQuery.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C015_ID")));

                return m_connectorQuery;
            }
        }

        /// <summary>
        /// Returns a shared select of distinct C010_ID values from C011. Callers can filter on C008
        /// and C007 through the joins without getting any of their columns. For example, a part
        /// with three C011 rows matching the filter yields one id, not three.
        /// </summary>
        protected SqlQuery PartIdConnectorStatement
        {
            get
            {
                if (m_partIdConnectorQuery != null)
                {
                    m_partIdConnectorQuery.Wheres.Clear();
                    m_partIdConnectorQuery.OrderByFields.Clear();

                    return m_partIdConnectorQuery;
                }

                m_partIdConnectorQuery = new SqlQuery(QueryType.Select, "C011_VERBINDINGEN");
                // Distinct collapses the many C011 rows of one part into a single id.
                m_partIdConnectorQuery.Distinct = true;

                m_partIdConnectorQuery.Fields.Add(new Field("C011_VERBINDINGEN", "C010_ID"));

                // C008 and C007 are joined for filtering only, because the select list holds just
                // C011.C010_ID.
                m_partIdConnectorQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID"), new Field("C011_VERBINDINGEN", "C008_ID")));
                m_partIdConnectorQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID")));

                return m_partIdConnectorQuery;
            }
        }

        /// <summary>
        /// Returns a shared select over C023_POORTOMSCHRIJVINGEN with port number, code,
        /// description, two sets of direction components and the formula column. It follows the
        /// same build-once, clear-on-reuse pattern as the other properties.
        /// </summary>
        protected SqlQuery PortDescriptionStatement
        {
            get
            {
                if ( m_portDescriptionQuery != null)
                {
                    m_portDescriptionQuery.Wheres.Clear();
                    m_portDescriptionQuery.OrderByFields.Clear();

                    return m_portDescriptionQuery;
                }

                m_portDescriptionQuery = new SqlQuery(QueryType.Select, "C023_POORTOMSCHRIJVINGEN");

                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_POORTNR"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_CODE"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_OMSCHRIJVING"));
                // Two direction triplets are read, the plain C023_*DIRCONNECTOR columns and the
                // *HKS variants. Readers choose between them, since this query returns both.
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_XDIRCONNECTOR"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_YDIRCONNECTOR"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_ZDIRCONNECTOR"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_XDIRCONNECTORHKS"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_YDIRCONNECTORHKS"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_ZDIRCONNECTORHKS"));
                m_portDescriptionQuery.Fields.Add(new Field("C023_POORTOMSCHRIJVINGEN", "C023_FORMULEXYZ"));

                // C002_INTERPRETATIES adds no columns, and its join lets callers filter port
                // descriptions on C002 fields.
                m_portDescriptionQuery.Joins.Add(new Join(new Field("C002_INTERPRETATIES", "C002_ID"), new Field("C023_POORTOMSCHRIJVINGEN", "C002_ID")));

                return m_portDescriptionQuery;
            }
        }


        /// <summary>
        /// Returns a shared select over C097_VOORKEURUITVOERINGEN whose columns come from
        /// AddNodeImplementationFields. It follows the same cached, clear-on-reuse pattern as the
        /// other properties.
        /// </summary>
        protected SqlQuery NodeImplementationStatement
        {
            get
            {
                if (m_nodeImplementationQuery != null)
                {
                    m_nodeImplementationQuery.Wheres.Clear();
                    m_nodeImplementationQuery.OrderByFields.Clear();

                    return m_nodeImplementationQuery;
                }

                m_nodeImplementationQuery = new SqlQuery(QueryType.Select, "C097_VOORKEURUITVOERINGEN");

                AddNodeImplementationFields(m_nodeImplementationQuery);

                // C026 and C004 are joined from C097 through their ids in C097. C042 is joined
                // last because its key C042_ID is read from C004, which has to be joined before
                // it.
                m_nodeImplementationQuery.Joins.Add(new Join(new Field("C026_LEIDINGSYSTEMEN", "C026_ID"), new Field("C097_VOORKEURUITVOERINGEN", "C026_ID")));
                m_nodeImplementationQuery.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"), new Field("C097_VOORKEURUITVOERINGEN", "C004_ID")));
                m_nodeImplementationQuery.Joins.Add(new Join(new Field("C042_HULPSTUKFAMILIES", "C042_ID"), new Field("C004_KNOOPUITVOERINGEN", "C042_ID")));

                return m_nodeImplementationQuery;
            }
        }
        #endregion
        #endregion
    }
}
