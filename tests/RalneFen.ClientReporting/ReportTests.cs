/*
 * Checks report definitions, which turn drawing objects or a source DataTable into a DataTable
 * through a column collection; tests filter the rows with DataTable.Select and the definition's
 * filter expression. The Pipes helper builds a document with an active view, registers it through
 * RevitLayerGlobal, and draws one pipe per type and length inside a transaction. That shared
 * global is why the class runs in the RevitLayerGlobal collection. CreateFromList takes three
 * semicolon-separated strings: headers with letter flags before colons, property names or
 * expressions, and filter pairs of column and condition. Headers and properties line up by
 * position.
 */
using System;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.ClientReporting;
using RalneFen.Drawing;
using RalneFen.RevitLayer;
using Xunit;
using View = Autodesk.Revit.DB.View;
using U = RalneFen.Util.Util;

namespace RalneFen.Tests.RalneFenClientReporting
{
    /// <summary>A report definition over drawing objects turned into a DataTable and filtered.</summary>
    [Collection("RevitLayerGlobal")]
    public class ReportTests
    {
        /// <summary>
        /// Pipe types are looked up by name before one is added, so the two Steel pipes share a
        /// type. Each length goes through U.m2F to become the x of the pipe's end point, and reads
        /// back as the given number.
        /// </summary>
        private static DrawingObjectCollection Pipes(params (string type, double length)[] pipes)
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            PipingSystemType system = doc.AddElement(new PipingSystemType { Name = "Heating" });
            DrawingObjectCollection objects = new DrawingObjectCollection();
            // Pipe.Create runs inside the started transaction, and the pipes are committed before
            // the collection is returned.
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                foreach (var (type, length) in pipes)
                {
                    PipeType pipeType = new FilteredElementCollector(doc).OfClass(typeof(PipeType)).Cast<PipeType>().FirstOrDefault(p => p.Name == type)
                                        ?? doc.AddElement(new PipeType { Name = type });
                    objects.Add(new DrawingObject(Pipe.Create(doc, system.Id, pipeType.Id, ElementId.InvalidElementId, XYZ.Zero, new XYZ(U.m2F(length), 0, 0))));
                }
                t.Commit();
            }
            return objects;
        }

        [Fact]
        public void TurnsADefinitionIntoAFilteredTable()
        {
            // G: marks Type as the grouping column, as GetGroupByString confirms. The third
            // property, "=Length*2", is an expression, and the filter keeps lengths over 1000.
            ReportDefinition report = new ReportDefinition
            {
                DrawingObjects = Pipes(("Steel", 2000), ("Steel", 500), ("Copper", 3000)),
                ReportColumnCollection = new ReportColumnCollection().CreateFromList("G:Type;T:Length;Double", "PipeTypeName;Length;=Length*2", "Length;> 1000")
            };

            Assert.True(report.IsValid());
            DataTable table = report.CreateDataTable();
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal(typeof(double), table.Columns["Length"].DataType);
            // Row 0 is the 2000 pipe, so its Double column is 2000 × 2 = 4000, compared to three
            // decimals.
            Assert.Equal(4000.0, (double)table.Rows[0]["Double"], 3);
            Assert.Equal("Type", report.GetGroupByString());

            // Length > 1000 leaves the 2000 Steel and 3000 Copper pipes. The row order is not
            // relied on, hence the OrderBy.
            DataRow[] rows = table.Select(report.GetFilterExpression());
            Assert.Equal(new[] { "Copper", "Steel" }, rows.Select(r => (string)r["Type"]).OrderBy(s => s));
        }

        [Fact]
        public void AnOrConditionOnOneColumnStaysWithinThatColumn()
        {
            // A condition starting with || is ORed with the previous condition on the same column.
            // The Type condition is ANDed with that group.
            ReportDefinition report = new ReportDefinition
            {
                DrawingObjects = Pipes(("Steel", 2000), ("Steel", 500), ("Copper", 3000)),
                ReportColumnCollection = new ReportColumnCollection().CreateFromList("Type;Length", "PipeTypeName;Length", "Length;> 2500;Length;||< 1000;Type;= 'Steel'")
            };

            DataRow[] rows = report.CreateDataTable().Select(report.GetFilterExpression());

            // Steel and (longer than 2.5 m or shorter than 1 m): only the 500 mm steel pipe.
            Assert.Equal(new[] { 500.0 }, rows.Select(r => (double)r["Length"]));
        }

        [Fact]
        public void CopiesADatabaseTableWithSchemaQualifiedNames()
        {
            DataTable source = new DataTable("articles");
            source.Columns.Add("Code", typeof(string));
            source.Columns.Add("Width", typeof(double));
            source.Rows.Add("A1", 12.34567);
            source.Rows.Add("B2", 0.0001);
            // dbo%Code names the source column Code with a schema part before the percent sign.
            // The headers rename the copied columns to Article and Width.
            DatabaseReportDefinition report = new DatabaseReportDefinition
            {
                DataTable = source,
                ReportColumnCollection = new ReportColumnCollection().CreateFromList("Article;Width", "dbo%Code;dbo%Width", "Width;> 1")
            };

            DataTable table = report.CreateDataTable();

            Assert.Equal(typeof(double), table.Columns["Width"].DataType);
            Assert.Equal(12.346, (double)table.Rows[0]["Width"], 3);
            // A value that rounds to 0 is left empty.
            Assert.Equal(DBNull.Value, table.Rows[1]["Width"]);
            // Width > 1 keeps only A1, because the emptied Width of B2 does not match.
            Assert.Equal("A1", Assert.Single(table.Select(report.GetFilterExpression()))["Article"]);
        }

        [Fact]
        public void AnUnknownPropertyMakesTheDefinitionInvalid()
        {
            ReportDefinition report = new ReportDefinition
            {
                ReportColumnCollection = new ReportColumnCollection().CreateFromList("Colour", "NoSuchProperty", null)
            };

            // The unknown property fails IsValid and leaves a message in ErrorString.
            Assert.False(report.IsValid());
            Assert.False(string.IsNullOrEmpty(report.ErrorString));
            // Two headers against one property do not line up, and CreateFromList returns null.
            Assert.Null(new ReportColumnCollection().CreateFromList("A;B", "Length", null));
        }

        [Fact]
        public void TheHeaderStringKeepsEveryFlag()
        {
            ReportColumnCollection columns = new ReportColumnCollection().CreateFromList("H:T:G:A:E:Length", "Length", null);
            // GetHeaderString writes every flag back in a form that CreateFromList reads again, so
            // the round trip keeps them.
            ReportColumn column = new ReportColumnCollection().CreateFromList(columns.GetHeaderString(), "Length", null)["Length"];

            Assert.False(column.Visible);
            Assert.True(column.Totaled && column.Grouped && column.Editable);
            Assert.Equal(SortMethod.Ascending, column.SortMethod);
        }

        [Fact]
        public void AnEmptyColumnKeepsThePropertyListAligned()
        {
            // The property list starts with an empty entry for Note, which keeps Length in second
            // place. GetPropertyString must write that empty entry back so the positions still
            // match when read.
            ReportColumnCollection columns = new ReportColumnCollection().CreateFromList("Note;Length", ";Length", null);
            ReportColumnCollection read = new ReportColumnCollection().CreateFromList(columns.GetHeaderString(), columns.GetPropertyString(), null);

            Assert.Equal("Length", read["Length"].PropertyName);
            // The empty column gets neither a property name nor an expression.
            Assert.Equal("", read["Note"].PropertyName + read["Note"].Expression);
        }
    }
}
