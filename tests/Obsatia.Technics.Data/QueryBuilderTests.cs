/*
 * Checks the SQL text that the MSSQL query builder renders from SqlQuery objects, plus two parsing
 * helpers. Each rendering test builds a query from Field and Where objects and passes it to
 * Render, which sets up an MSSQLDatabase with a connection info carrying the "dbo." prefix and
 * runs the builder output through the database's QueryParser. The expected strings fix exact
 * spacing, so any change to whitespace in the builder breaks them. The last two tests read server
 * and database names out of a connection string and build a sort field from key=value text.
 */
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Databases.MSSQL;
using Obsatia.Technics.Data.Database.Query;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsData
{
    public class QueryBuilderTests
    {
        /// <summary>
        /// DatabaseConnection must be set before RenderSql, because its third argument is the
        /// prefix that appears before every table and column in the expected SQL. No query is
        /// executed here.
        /// </summary>
        private static string Render(SqlQuery query)
        {
            MSSQLDatabase db = new MSSQLDatabase("T020_MSSQL", DatabaseType.MSSQL);
            db.DatabaseConnection = new DatabaseConnectionInfo("Server=none", "System.Data.SqlClient", "dbo.");
            // The builder output passes through QueryParser.Parse before comparison, so each
            // expected string is the parsed form.
            return db.QueryParser.Parse(db.QueryBuilder.RenderSql(query));
        }

        [Fact]
        public void MssqlEscapesQuotesOnceAndWritesLogicAsBits()
        {
            SqlQuery update = new SqlQuery(QueryType.UPDATE, "T");
            // The single quote in O'B is doubled once, and the value gets the N prefix of a
            // Unicode literal.
            update.Fields.Add(new Field("T", "NAME", FieldType.String, "O'B"));
            // A Logical field given "True" renders as the bit 1.
            update.Fields.Add(new Field("T", "FLAG", FieldType.Logical, "True"));
            update.Wheres.Add(new Where(new Field("T", "ID", FieldType.Integer, 7), Operator.Eq));
            Assert.Equal("update dbo.T set NAME =  N'O''B' , FLAG =  1  where  ( dbo.T.ID =  7  ) ", Render(update));
        }

        [Fact]
        public void FiltersAddedToAClonedQueryLeaveTheOriginalAlone()
        {
            SqlQuery select = new SqlQuery(QueryType.SELECT, "T");
            select.Wheres.Add(new Where(new Field("T", "ID", FieldType.Integer, 7), Operator.Eq));
            // The test adds a Where only to the clone and then checks that the original still has
            // one Where and unchanged SQL, so the two must not share a Wheres list.
            SqlQuery clone = select.CloneValues(QueryType.SELECT, true);
            clone.Wheres.Add(new Where(new Field("T", "NAME", FieldType.String, "X"), Operator.Eq));
            Assert.Equal(1, select.Wheres.Count);
            Assert.Equal("select  *  from dbo.T where  ( dbo.T.ID =  7  ) ", Render(select));
        }

        [Fact]
        public void NestedWheresJoinWithTheirOwnMustFlag()
        {
            SqlQuery select = new SqlQuery(QueryType.SELECT, "T");
            Where where = new Where(new Field("T", "SERIE", FieldType.StringValue, "X"), Operator.AND, true);
            where.Wheres.Add(new Where(new Field("T", "SERIE", FieldType.GeneratedCode, " is null"), Operator.OR, false));
            select.Wheres.Add(where);
            // The expected text shows the outer StringValue field compared with =, and the nested
            // condition joined with OR inside the same parentheses. The GeneratedCode value " is
            // null" is pasted after the column as written.
            Assert.Equal("select  *  from dbo.T where  ( dbo.T.SERIE =  N'X'  OR  ( dbo.T.SERIE    is null  )  ) ", Render(select));
        }

        [Fact]
        public void AWrappedFieldTakesItsAliasOnlyInTheFieldListAndKeepsItsWrapper()
        {
            SqlQuery select = new SqlQuery(QueryType.SELECT, "T");
            // Percent signs mark the column inside a wrapper: %UPPER(%NAME%)% renders as
            // UPPER(dbo.T.NAME), with "as NAME" added only in the select list and not in the where
            // clause.
            select.Fields.Add(new Field("T", "%UPPER(%NAME%)%"));
            select.Wheres.Add(new Where(new Field("T", "%UPPER(%NAME%)%", FieldType.String, "X"), Operator.Eq));
            string expected = "select UPPER(dbo.T.NAME) as NAME from dbo.T where  ( UPPER(dbo.T.NAME) =  N'X'  ) ";
            Assert.Equal(expected, Render(select));
            // A second render must give the same text, so rendering must not alter the query's
            // fields.
            Assert.Equal(expected, Render(select));
        }

        [Fact]
        public void ADataSourceBesideACatalogNamesTheServer()
        {
            // When both Initial Catalog and Data Source are present, Data Source is the server and
            // the catalog is the database. With Data Source alone, as in the SQLite string, that
            // value is the database name.
            DatabaseConnectionInfo info = new DatabaseConnectionInfo("Initial Catalog=CAT;Data Source=HOST;Integrated Security=SSPI", "System.Data.SqlClient", "dbo.");
            Assert.Equal("HOST", info.GetServerName());
            Assert.Equal("CAT", info.GetDatabaseName());
            Assert.Equal("x.db", new DatabaseConnectionInfo("Data Source=x.db", "Mono.Data.Sqlite", "").GetDatabaseName());
        }

        [Fact]
        public void NewFieldTextAddsASortFieldOnItsRoute()
        {
            OrderByFieldCollection orderBy = new OrderByFieldCollection();
            // Setting NewField parses the semicolon-separated pairs and appends one OrderByField.
            // Order=1 becomes OrderBy, Route becomes the route value, and IsAscending=False gives
            // a descending sort.
            orderBy.NewField = "Order=1;Route=T.NAME;IsAscending=False;";
            Assert.Equal("T.NAME", Assert.Single(orderBy).Route.Value);
            Assert.False(orderBy[0].IsAscending);
            Assert.Equal(1, orderBy[0].OrderBy);
        }
    }
}
