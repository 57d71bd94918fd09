/*
 * Runs the query builder and database layer against a real SQLite file. The constructor registers
 * a connection under a unique id, makes it the default and creates the MAT and PART tables.
 * Dispose closes the connection, unregisters it and deletes the file, in that order. Rows go in
 * through SqlQuery objects rendered by the QueryBuilder or through raw SQL. They come back through
 * the reader helper, ExecuteScalar or a data adapter, with and without StatementParameters. Each
 * test starts from empty tables, so autoincrement ids start at 1, which several assertions rely
 * on.
 */
using System;
using System.Data;
using System.IO;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsData
{
    public class SqliteDatabaseTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in both the file name and the connection id keeps instances from colliding
        /// on disk and in the shared DatabaseConnections registry.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "t020_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly string _id = "T020_" + Guid.NewGuid().ToString("N");
        private readonly IDatabaseConnection _db;

        public SqliteDatabaseTests()
        {
            // The empty third argument is the schema prefix, so rendered table names match the
            // bare names in the raw SQL of these tests.
            DatabaseConnections.Add(DatabaseType.SQLITE, new DatabaseConnectionInfo("Data Source=" + _file, "Mono.Data.Sqlite", ""), _id);
            // SetDefault returns the connection that every test uses through _db.
            _db = DatabaseConnections.SetDefault(_id);
            _db.ExecuteNonQuery("create table MAT (MAT_ID integer primary key autoincrement, MAT_CODE text)");
            // PART_DIAM is declared float and PART_FLEX boolean. The reads below check how the
            // reader helper converts what SQLite stores back into doubles and booleans.
            _db.ExecuteNonQuery("create table PART (PART_ID integer primary key autoincrement, MAT_ID integer, PART_NAME text, PART_DIAM float, PART_FLEX boolean)");
        }

        public void Dispose()
        {
            // The connection is closed before File.Delete because an open SQLite connection can
            // keep the file locked.
            _db.Close();
            DatabaseConnections.UnRegister(_id);
            File.Delete(_file);
        }

        private int Insert(SqlQuery query)
        {
            // ExecuteInsert returns the new row's id, as the assertions of 1 and then 2 for
            // successive inserts show.
            return _db.ExecuteInsert(_db.CreateCommand(_db.QueryBuilder.RenderSql(query)));
        }

        private int InsertPart(int matId, string name, double diameter, bool flexible)
        {
            SqlQuery insert = new SqlQuery(QueryType.INSERT, "PART");
            insert.Fields.Add(new Field("PART", "MAT_ID", FieldType.Int, matId));
            insert.Fields.Add(new Field("PART", "PART_NAME", FieldType.String, name));
            insert.Fields.Add(new Field("PART", "PART_DIAM", FieldType.FLOAT, diameter));
            // The boolean goes in as its string form, "True" or "False", under a Bool field type,
            // while the reads expect a real boolean back.
            insert.Fields.Add(new Field("PART", "PART_FLEX", FieldType.Bool, flexible.ToString()));
            return Insert(insert);
        }

        [Fact]
        public void InsertedRowsReadBackThroughJoinedQuery()
        {
            SqlQuery mat = new SqlQuery(QueryType.INSERT, "MAT");
            mat.Fields.Add(new Field("MAT", "MAT_CODE", FieldType.String, "PVC"));
            int pvc = Insert(mat);
            Assert.Equal(1, pvc);
            // The apostrophe in the name must come back intact, so the rendered literal has to
            // escape it for SQLite too.
            Assert.Equal(1, InsertPart(pvc, "O'Brien elbow", 22.5, true));
            Assert.Equal(2, InsertPart(pvc, "Tee", 16, false));

            SqlQuery select = new SqlQuery(QueryType.SELECT, "PART");
            select.Fields.Add(new Field("PART", "PART_NAME"));
            select.Fields.Add(new Field("PART", "PART_DIAM"));
            select.Fields.Add(new Field("PART", "PART_FLEX"));
            select.Fields.Add(new Field("MAT", "MAT_CODE"));
            select.Joins.Add(new Join(new Field("MAT", "MAT_ID"), new Field("PART", "MAT_ID")));
            select.Wheres.Add(new Where(new Field("MAT", "MAT_CODE", FieldType.String, "PVC"), Operator.Equal));
            // Descending order by diameter puts 22.5 before 16, the order the reads below expect.
            select.OrderByFields.Add(new OrderByField(false, 0, new Field("PART", "PART_DIAM")));

            DbDataReaderHelper reader = _db.ExecuteReader(_db.QueryBuilder.RenderSql(select));
            Assert.True(reader.Read());
            Assert.Equal("O'Brien elbow", reader.GetString("PART_NAME"));
            Assert.Equal(22.5, reader.GetDouble("PART_DIAM"));
            Assert.True(reader.GetBoolean("PART_FLEX"));
            Assert.Equal("PVC", reader.GetString("MAT_CODE"));
            Assert.True(reader.Read());
            // GetInt reads 16 from the float column; the Tee was inserted with a whole-number
            // diameter.
            Assert.Equal(16, reader.GetInt("PART_DIAM"));
            Assert.False(reader.GetBoolean("PART_FLEX"));
            Assert.False(reader.Read());
            reader.Close();
        }

        [Fact]
        public void ACommandReadsEveryJoinedRowThoughTheyRepeatAKey()
        {
            int pvc = _db.ExecuteInsert(_db.CreateCommand("insert into MAT (MAT_CODE) values ('PVC')"));
            InsertPart(pvc, "Elbow", 22.5, true);
            InsertPart(pvc, "Tee", 16, false);

            // Both result rows have MAT_ID 1. Two successful Read calls show that the reader
            // returns every row and does not stop at a repeated key.
            DbDataReaderHelper reader = _db.ExecuteReader(_db.CreateCommand("select MAT.MAT_ID, PART_NAME from MAT inner join PART on PART.MAT_ID = MAT.MAT_ID"));
            Assert.True(reader.Read());
            Assert.True(reader.Read());
            reader.Close();
        }

        [Fact]
        public void ParameterisedCommandTakesValuesAsParameters()
        {
            StatementParameters parameters = new StatementParameters();
            // The value "it's" is bound to @code with the field's String type, so the apostrophe
            // needs no escaping in the SQL text.
            parameters.Add(new StatementParameter(new Field("MAT", "MAT_CODE", FieldType.String), "code", "it's"));
            Assert.Equal(1, _db.ExecuteNonQuery("insert into MAT (MAT_CODE) values (@code)", parameters));
            Assert.Equal("it's", _db.ExecuteScalar("select MAT_CODE from MAT"));

            SqlQuery select = new SqlQuery(QueryType.SELECT, "MAT");
            select.Fields.Add(new Field("MAT", "MAT_ID"));
            select.Wheres.Add(new Where(new Field("MAT", "MAT_CODE", FieldType.String, "code"), Operator.Equal));
            // RenderSql with true renders the Where value "code" as a parameter name instead of a
            // quoted literal, and CreateCommand attaches the same parameters. The scalar comes
            // back as 1L because the SQLite provider returns integers as 64-bit values.
            Assert.Equal(1L, _db.ExecuteScalar(_db.CreateCommand(_db.QueryBuilder.RenderSql(select, true), false, parameters)));
        }

        [Fact]
        public void AParameterWithoutAFieldTakesItsValueAsGiven()
        {
            StatementParameters parameters = new StatementParameters();
            // With a null field the parameter carries no type, and the value is bound as given.
            parameters.Add(new StatementParameter(null, "code", "PVC"));
            Assert.Equal(1, _db.ExecuteNonQuery("insert into MAT (MAT_CODE) values (@code)", parameters));
            Assert.Equal("PVC", _db.ExecuteScalar("select MAT_CODE from MAT"));
        }

        [Fact]
        public void ADataAdapterFillsFromItsStatement()
        {
            InsertPart(1, "A", 10, true);
            DataTable table = new DataTable();
            // Fill returns the number of rows added to the table, 1 here.
            Assert.Equal(1, _db.CreateDataAdapter("select PART_NAME from PART").Fill(table));
            Assert.Equal("A", table.Rows[0]["PART_NAME"]);
        }

        [Fact]
        public void WhereOnADateWithATimeFindsItsRow()
        {
            _db.ExecuteNonQuery("create table LOG (LOG_ID integer primary key autoincrement, LOG_AT datetime)");
            foreach (string at in new[] { "2024-03-01", "2024-03-01 13:45" })
            {
                SqlQuery insert = new SqlQuery(QueryType.INSERT, "LOG");
                insert.Fields.Add(new Field("LOG", "LOG_AT", FieldType.Datetime, at));
                Insert(insert);
            }

            SqlQuery select = new SqlQuery(QueryType.SELECT, "LOG");
            select.Fields.Add(new Field("LOG", "LOG_ID"));
            select.Wheres.Add(new Where(new Field("LOG", "LOG_AT", FieldType.Datetime, "2024-03-01 13:45"), Operator.Equal));
            // Row id 2 is the row stored with a time part, so the comparison includes the time and
            // does not match on the day alone.
            Assert.Equal(2L, _db.ExecuteScalar(_db.QueryBuilder.RenderSql(select)));

            // With parameters the date is a parameter too.
            StatementParameters parameters = new StatementParameters();
            parameters.Add(new StatementParameter(new Field("LOG", "LOG_AT", FieldType.Datetime), "at", "2024-03-01 13:45"));
            select = new SqlQuery(QueryType.SELECT, "LOG");
            select.Fields.Add(new Field("LOG", "LOG_ID"));
            select.Wheres.Add(new Where(new Field("LOG", "LOG_AT", FieldType.Datetime, "at"), Operator.Equal));
            // The result is 2L again, so binding the value through a Datetime field keeps its time
            // part.
            Assert.Equal(2L, _db.ExecuteScalar(_db.CreateCommand(_db.QueryBuilder.RenderSql(select, true), false, parameters)));
        }

        [Fact]
        public void RawFragmentsStayUnquotedWhateverTheFieldType()
        {
            InsertPart(1, "A", 10, true);
            InsertPart(2, "B", 20, true);
            // A null name lets the IsNotNull condition below exclude the third part.
            InsertPart(3, null, 30, false);

            SqlQuery select = new SqlQuery(QueryType.SELECT, "PART");
            select.Fields.Add(new Field("PART", "PART_ID"));
            // Operator.Dummy pastes the value after the column unchanged, so this String field's "
            // in ('A','B')" is not quoted as a literal.
            select.Wheres.Add(new Where(new Field("PART", "PART_NAME", FieldType.String, " in ('A','B')"), Operator.Dummy));
            select.Wheres.Add(new Where(new Field("PART", "PART_DIAM", FieldType.Number, "15"), Operator.GreaterThenOrEqual));
            select.Wheres.Add(new Where(new Field("PART", "PART_FLEX", FieldType.Boolean, "True"), Operator.EQUAL));
            // The conditions keep parts 1 and 2 by name, 2 and 3 by diameter, and 1 and 2 by flag.
            // Only part 2 is in all three, so the conditions are ANDed and the scalar is its id.
            Assert.Equal(2L, _db.ExecuteScalar(_db.QueryBuilder.RenderSql(select)));

            select = new SqlQuery(QueryType.SELECT, "PART");
            select.Fields.Add(new Field("PART", "PART_ID"));
            select.Wheres.Add(new Where(new Field("PART", "PART_NAME", FieldType.String, ""), Operator.IsNotNull));
            // IsNotNull drops part 3 and the raw IN list keeps parts 2 and 3, which leaves part 2.
            select.Wheres.Add(new Where(new Field("PART", "PART_DIAM", FieldType.Int, " in (20, 30)"), Operator.IN));
            Assert.Equal(2L, _db.ExecuteScalar(_db.QueryBuilder.RenderSql(select)));
            // Parameter rendering must also leave these raw fragments as they are, giving the same
            // row.
            Assert.Equal(2L, _db.ExecuteScalar(_db.QueryBuilder.RenderSql(select, true)));
        }
    }
}
