/*
 * Exercises the RalneFen.IO helpers on files in fresh temp folders: INI values and sections read
 * and written, a Revit lookup-table CSV parsed into a DataTable, XML stored in and read from a
 * password-protected container, unzipping, and loading, resizing and cropping an image.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml;
using RalneFen.IO;
using Xunit;

namespace RalneFen.Tests.RalneFenIO
{
    public class IOTests
    {
        static string NewFolder()
        {
            // A random name on each call gives every test its own folder, so no test sees
            // another's files; the folders are left in place afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "io024_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void IniValuesAndSectionsAreReadAndWritten()
        {
            string ini = Path.Combine(NewFolder(), "settings.ini");
            // The INI holds a comment line, a value with spaces around it and a quoted value, so
            // trimming and unquoting are both tested.
            File.WriteAllText(ini, "; settings\r\n[General]\r\nName = Pump A \r\nSize=\"40\"\r\n\r\n[Paths]\r\nContent=C:\\Content\r\n");
            var editor = new IniEditor(ini);
            Assert.True(editor.WriteSection("Sizes", new[] { "DN15=15", "DN200=200" })); // first INI call: "kernel32.dll" found on its own

            // Section and key match whatever their case, and " Pump A " comes back trimmed; the
            // quotes around "40" are dropped on the next line.
            Assert.Equal("Pump A", editor.GetValue("general", "NAME", "none"));
            Assert.Equal("40", editor.GetValue("General", "Size", "none"));
            // Content lives under [Paths], so looking it up under [General] falls back to the
            // default.
            Assert.Equal("none", editor.GetValue("General", "Content", "none"));
            string[] section;
            Assert.True(editor.GetSection("General", out section));
            // GetSection returns the section's raw lines with their spacing and quotes kept, and
            // without the blank line that ends it.
            Assert.Equal(new[] { "Name = Pump A", "Size=\"40\"" }, section);
            Assert.False(editor.GetSection("Missing", out section));
            Assert.True(editor.GetSection("Sizes", out section));
            Assert.Equal(new[] { "DN15=15", "DN200=200" }, section);

            // WriteValue overwrites an existing key, and for a missing section ("New") creates it
            // with its key.
            Assert.True(editor.WriteValue("General", "Size", "50"));
            Assert.True(editor.WriteValue("New", "Key", "v"));
            Assert.Equal("50", editor.GetValue("General", "Size", "none"));
            Assert.Equal("v", editor.GetValue("New", "Key", "none"));
            Assert.Equal("C:\\Content", editor.GetValue("Paths", "Content", "none"));
            Assert.Throws<FileNotFoundException>(() => new IniEditor(ini + ".missing"));
        }

        [Fact]
        public void RevitLookupTableBecomesNamedColumns()
        {
            string csv = Path.Combine(NewFolder(), "Elbow.txt");
            // In the header an empty first cell becomes "Type", and "name##kind##unit" becomes
            // "name - kind [unit]", without brackets when the unit is empty; quoted cells keep
            // their ';', doubled quotes unescape, and the trailing blank line adds no row.
            File.WriteAllText(csv, ",ND##length##millimeters,Code##other##\r\n\"DN15\",15,\"A;1\"\r\nDN20,20,\"say \"\"hi\"\"\"\r\n\r\n");

            DataTable table = new CsvReaderRevit(csv, true).Parse();

            Assert.Equal(new[] { "Type", "ND - length [millimeters]", "Code - other" },
                new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
            // Caption keeps the raw header text while ColumnName holds the readable form.
            Assert.Equal("ND##length##millimeters", table.Columns[1].Caption);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("A;1", table.Select("Type = 'DN15'")[0][2]);
            Assert.Equal("say \"hi\"", table.Rows[1][2]);
        }

        [Fact]
        public void XmlIsStoredInAPasswordProtectedContainerAndReadBack()
        {
            string folder = NewFolder();
            string container = Path.Combine(folder, "lib", "content");
            IOHelper.CheckOrCreatePath(new DirectoryInfo(Path.Combine(folder, "lib", "sub")));
            Assert.True(Directory.Exists(Path.Combine(folder, "lib", "sub")));
            // ZipPassword is static, so the finally block resets it to keep it from reaching other
            // tests.
            IOHelper.ZipPassword = "pw";
            try
            {
                var xml = new XmlDocument();
                xml.LoadXml("<family name=\"Elbow\"/>");
                // The container path is given without an extension; the file is written as
                // container + ".aeclib", with the XML under "data" inside it.
                Assert.True(IOHelper.AddFileToZip(container, xml, "family.xml", "data"));
                Assert.True(IOHelper.IsZipContainer(container + ".aeclib"));
                Assert.True(IOHelper.IsFileInZip(container + ".aeclib", Path.Combine("data", "family.xml")));
                Assert.Equal("Elbow", IOHelper.GetXMLdocFromZip(container, "family.xml", "data").DocumentElement.GetAttribute("name"));
                // An entry that is not in the container gives null rather than an exception.
                Assert.Null(IOHelper.GetXMLdocFromZip(container, "other.xml", "data"));

                string target = Path.Combine(folder, "out");
                Directory.CreateDirectory(target);
                using (Stream zip = File.OpenRead(container + ".aeclib"))
                    Assert.True(IOHelper.Unzip(zip, "*.xml", "data", true, target));
                Assert.True(File.Exists(Path.Combine(target, "family.xml")));
            }
            finally
            {
                IOHelper.ZipPassword = "";
            }
        }

        [Fact]
        public void UnzipIterateReportsAFileThatIsNoZip()
        {
            string zip = Path.Combine(NewFolder(), "download.zip");
            File.WriteAllText(zip, "not a zip");
            // A plain text file named .zip makes UnzipIterate throw; any exception type is
            // accepted.
            Assert.ThrowsAny<System.Exception>(() => IOHelper.UnzipIterate(zip, NewFolder(), true));
        }

        [Fact]
        public void ImageIsFoundInTheFolderResizedAndCroppedToItsObject()
        {
            string folder = NewFolder();
            using (var drawn = new Bitmap(100, 50))
            {
                using (Graphics g = Graphics.FromImage(drawn))
                {
                    g.Clear(Color.White);
                    // A 20x10 black rectangle at (40,20) on a 100x50 white image gives a known
                    // object to crop to.
                    g.FillRectangle(Brushes.Black, 40, 20, 20, 10);
                }
                // The format comes from an upper-case extension, so the lookup must not depend on
                // case.
                drawn.Save(Path.Combine(folder, "pump.png"), IOHelper.GetImageFormatFromExtension("pump.PNG"));
            }

            using (var image = (Bitmap)IOHelper.ImageFromFileName(folder, "pump.png"))
            {
                Assert.Equal(new Size(100, 50), image.Size);
                // Resizing keeps the aspect ratio: the scale is min(60/100, 25/50) = 0.5, so
                // 100x50 becomes 50x25.
                Assert.Equal(new Size(50, 25), IOHelper.ResizeBitmap(image, new Size(60, 25)).Size);
                // The 20x10 object crops to 27x17, so the crop keeps some margin around it.
                using (Bitmap cropped = IOHelper.CropImage(image))
                    Assert.Equal(new Size(27, 17), cropped.Size);
            }
            Assert.Null(IOHelper.ImageFromFileName(folder, ""));
        }

        [Fact]
        public void ARedObjectOnWhiteIsCroppedToItsObject()
        {
            using (var drawn = new Bitmap(100, 50))
            {
                using (Graphics g = Graphics.FromImage(drawn))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Red, 40, 20, 20, 10);
                }
                // A red object crops to the same 27x17 as the black one, so the crop does not
                // depend on the object being black.
                using (Bitmap cropped = IOHelper.CropImage(drawn))
                    Assert.Equal(new Size(27, 17), cropped.Size);
            }
        }
    }
}
