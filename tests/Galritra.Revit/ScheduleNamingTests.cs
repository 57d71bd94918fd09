/*
 * Tests ScheduleRepository: making a schedule from a template with a free name and given column
 * widths, and replacing filters. It also tests the numbering and character-replacement helpers.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Galritra.Revit;
using Xunit;

namespace RalneFen.Tests.GalritraRevit
{
    public class ScheduleNamingTests
    {
        [Fact]
        public void AScheduleIsMadeFromATemplateWithAFreeNameAndTheGivenColumnWidths()
        {
            var document = new Document();
            using (var transaction = new Transaction(document, "schedule"))
            {
                transaction.Start();
                var template = document.AddElement(new ViewSchedule { Name = "Pipe template" });
                template.Definition.AddField("Mark");
                template.Definition.AddField("Id").IsHidden = true;
                template.Definition.AddField("Size");
                template.Definition.AddField("Length").SheetColumnWidth = 0.5;
                document.AddElement(new ViewSchedule { Name = "Pipes" });

                // "20;;30,5" gives one entry per field in field order. An empty entry keeps the
                // default 1/12 ft (25.4 mm), and "30,5" with a comma reads as 30.5 mm. The fourth
                // field has no entry, so it keeps the template's 0.5 ft (152.4 mm). The hidden Id
                // field still takes the second slot.
                var schedule = (ViewSchedule)new ScheduleRepository(document).CreateSchedulesFromTemplate(template, "Pipes", "20;;30,5");
                transaction.Commit();

                // "Pipes" is taken, so the last character is stepped to the next higher value,
                // giving "Pipet".
                Assert.Equal("Pipet", schedule.Name);
                Assert.NotSame(template, schedule);
                var widths = Enumerable.Range(0, 4).Select(i => System.Math.Round(schedule.Definition.GetField(i).SheetColumnWidth * ScheduleRepository.FEET_TO_MM, 3)).ToArray();
                Assert.Equal(new[] { 20.0, 25.4, 30.5, 152.4 }, widths);
                // The template's own first column is still at the default 1/12 ft, so only the new
                // schedule got the widths.
                Assert.Equal(1.0 / 12, template.Definition.GetField(0).SheetColumnWidth);
            }
        }

        [Fact]
        public void AScheduleWithAWidthThatDoesNotParseIsNotReturned()
        {
            var document = new Document();
            using (var transaction = new Transaction(document, "schedule"))
            {
                transaction.Start();
                var template = document.AddElement(new ViewSchedule { Name = "Pipe template" });
                template.Definition.AddField("Mark");

                // "20 mm" does not parse as a width, so no schedule is returned.
                Assert.Null(new ScheduleRepository(document).CreateSchedulesFromTemplate(template, "Pipes", "20 mm"));
                transaction.Commit();
            }
        }

        [Fact]
        public void ScheduleFiltersReplaceTheSameTestOnTheField()
        {
            var document = new Document();
            using (var transaction = new Transaction(document, "filter"))
            {
                transaction.Start();
                var schedule = document.AddElement(new ViewSchedule { Name = "Pipes" });
                schedule.Definition.AddField("Mark");
                var repository = new ScheduleRepository(document);

                // The second BeginsWith filter on Mark replaces the first, leaving the single
                // filter "B". A filter on a field the schedule lacks is refused.
                Assert.True(repository.SetCreateSchedulesFilter(schedule, "Mark", "BeginsWith", "A", "String"));
                Assert.True(repository.SetCreateSchedulesFilter(schedule, "Mark", "BeginsWith", "B", "String"));
                Assert.False(repository.SetCreateSchedulesFilter(schedule, "Size", "BeginsWith", "B", "String"));
                transaction.Commit();

                Assert.Equal("B", schedule.Definition.GetFilters().Single().GetStringValue());
            }
        }

        /// <summary>
        /// Trailing digits are incremented with their width kept (009 → 010). Letters carry with an
        /// extra place when all overflow (ZZ → AAA), and mixed values carry from letter to digit
        /// (9Z → 10A). A trailing non-alphanumeric character is kept (A- → B-), an empty string
        /// becomes "1", and only the last number after a dot changes.
        /// </summary>
        [Theory]
        [InlineData("", "1")]
        [InlineData("009", "010")]
        [InlineData("A", "B")]
        [InlineData("B12", "B13")]
        [InlineData("AZ", "BA")]
        [InlineData("ZZ", "AAA")]
        [InlineData("9Z", "10A")]
        [InlineData("A-", "B-")]
        [InlineData("Rev2.10", "Rev2.11")]
        public void NumberingGoesToTheNextHigherValue(string current, string next)
        {
            Assert.Equal(next, current.GetNextHigherValue());
        }

        [Fact]
        public void IllegalCharactersAreReplaced()
        {
            // Each character found in the given set becomes '_'. Without a set, '/' is replaced as
            // well.
            Assert.Equal("A_B__C", "A:B{}C".ReplaceIllegalChars(":\\{}[]|;<>?`~"));
            Assert.Equal("a_b", Helpers.ReplaceIllegalChars("a/b"));
        }
    }
}
