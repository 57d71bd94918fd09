/*
 * Checks ZipLib, which writes streams as entries into a container file and reads them back, with
 * an optional password. Each test works in its own random temporary folder. Entries are added with
 * DoZipFile under a folder name, checked with HasFile, read back as streams through UnzipFile, or
 * extracted to a folder with UnzipFile or UnZipFiles.
 */
using System.IO;
using System.Text;
using Obsatia.Technics.ZipLibrary;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsZipLibrary
{
    public class ZipLibTests
    {
        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "z028_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// UnzipFile returns null for a missing entry, and the helper passes that null on without
        /// reading.
        /// </summary>
        static string ReadEntry(ZipLib zip, string container, string name)
        {
            using (Stream stream = zip.UnzipFile(container, name))
                return stream == null ? null : new StreamReader(stream).ReadToEnd();
        }

        [Fact]
        public void PasswordProtectedEntryIsWrittenAndReadBack()
        {
            string folder = NewFolder();
            // The container sits in a parts subfolder that does not exist yet, so DoZipFile has to
            // create it.
            string container = Path.Combine(folder, "parts", "parts.aeclib");
            var zip = new ZipLib("s3cret");

            Assert.True(zip.DoZipFile(container, new MemoryStream(Encoding.UTF8.GetBytes("<part id=\"1\"/>")), "part.xml", "data"));
            // Writing the same entry name a second time replaces its content, so reading back
            // gives the id 2 text.
            Assert.True(zip.DoZipFile(container, new MemoryStream(Encoding.UTF8.GetBytes("<part id=\"2\"/>")), "part.xml", "data"));
            // The entry name joins the folder argument and the file name with the platform path
            // separator.
            string entry = Path.Combine("data", "part.xml");

            Assert.True(zip.HasFile(container, entry));
            Assert.Equal("<part id=\"2\"/>", ReadEntry(zip, container, entry));
            // A ZipLib with a different password throws the library's BadPasswordException when
            // reading, rather than returning null.
            Assert.Throws<Ionic.Zip.BadPasswordException>(() => ReadEntry(new ZipLib("wrong"), container, entry));
            Assert.Null(ReadEntry(zip, container, "missing.xml"));

            zip.ContainerName = container;
            // With ContainerName set, ContainerExists is true for a path in the outer folder,
            // though the container file lies in its parts subfolder.
            Assert.True(zip.ContainerExists(Path.Combine(folder, "other.txt")));
            // The extracted file lands at out/part.xml, without the data folder of the entry.
            Assert.True(zip.UnzipFile(container, entry, Path.Combine(folder, "out"), false));
            Assert.Equal("<part id=\"2\"/>", File.ReadAllText(Path.Combine(folder, "out", "part.xml")));
        }

        [Fact]
        public void FlattenedEntryFromASubfolderIsReportedExtracted()
        {
            string folder = NewFolder();
            string container = Path.Combine(folder, "parts.aeclib");
            // With FlattenFoldersOnExtract, data/part.xml is written straight into the target, and
            // UnzipFile must still report success for it.
            var zip = new ZipLib { FlattenFoldersOnExtract = true };
            Assert.True(zip.DoZipFile(container, new MemoryStream(new byte[] { 1 }), "part.xml", "data"));

            string target = Path.Combine(folder, "out");
            Assert.True(zip.UnzipFile(container, Path.Combine("data", "part.xml"), target, true));
            Assert.True(File.Exists(Path.Combine(target, "part.xml")));
        }

        [Fact]
        public void ContainerNameFollowsTheFolderAndEntriesStayInsideTheTarget()
        {
            string folder = NewFolder();
            var zip = new ZipLib();
            // In a new folder with no container, ContainerExists is false.
            Assert.False(zip.ContainerExists(Path.Combine(folder, "a.txt")));
            // The container is named after its folder. Once it is written, ContainerExists finds
            // it from a file path in that folder.
            string container = Path.Combine(folder, Path.GetFileName(folder) + ".aeclib");
            Assert.True(zip.DoZipFile(container, new MemoryStream(new byte[] { 1 }), "a.txt", ""));
            Assert.True(zip.ContainerExists(Path.Combine(folder, "a.txt")));

            // Ionic.Zip is used directly to add an entry whose name begins with ../.
            using (var raw = new Ionic.Zip.ZipFile(container))
            {
                raw.AddEntry("../evil.txt", "x");
                raw.Save();
            }
            string target = Path.Combine(folder, "out");
            Directory.CreateDirectory(target);
            // The *.txt mask matches both entries, but the ../ entry must not be written to the
            // folder above the target.
            Assert.True(zip.UnZipFiles(container, "*.txt", null, target));
            Assert.True(File.Exists(Path.Combine(target, "a.txt")));
            Assert.False(File.Exists(Path.Combine(folder, "evil.txt")));
        }
    }
}
