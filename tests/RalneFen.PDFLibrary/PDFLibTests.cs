/*
 * Exercises PDFLib.CombinePDFs with small PDFs that PdfSharp writes into a new random temp folder
 * for each test. MakePdf gives each page its own width in points, so the page order in the merged
 * file can be read back from the widths.
 */
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using RalneFen.PDFLibrary;
using Xunit;

namespace RalneFen.Tests.RalneFenPDFLibrary
{
    public class PDFLibTests
    {
        static string MakePdf(string folder, string name, params double[] pageWidths)
        {
            string path = Path.Combine(folder, name);
            using (var document = new PdfDocument())
            {
                // One page per width given, in order; the widths identify the pages after merging.
                foreach (double width in pageWidths)
                    document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(width);
                document.Save(path);
            }
            return path;
        }

        [Fact]
        public void PagesOfTheSecondFileAreAppendedToTheFirst()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p016_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // main has two pages (300, 310) and add has one (400), so the merged file must hold
            // three pages.
            string main = MakePdf(folder, "main.pdf", 300, 310);
            string add = MakePdf(folder, "add.pdf", 400);
            string destination = Path.Combine(folder, "all.pdf");

            Assert.True(PDFLib.CombinePDFs(main, add, destination));
            // Import mode opens the merged file so its page count and page widths can be read.
            using (PdfDocument combined = PdfReader.Open(destination, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(3, combined.PageCount);
                // The widths must read 300, 310, 400, which means every page of the first file
                // comes before those of the second.
                Assert.Equal(new[] { 300.0, 310.0, 400.0 }, new[] { combined.Pages[0].Width.Point, combined.Pages[1].Width.Point, combined.Pages[2].Width.Point });
            }
        }

        [Fact]
        public void AMissingInputCopiesTheOtherAndTwoMissingGiveFalse()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p016_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string add = MakePdf(folder, "add.pdf", 400);
            string missing = Path.Combine(folder, "none.pdf");
            string destination = Path.Combine(folder, "all.pdf");

            // With the first input absent, the destination is expected to be a byte-for-byte copy
            // of the other input.
            Assert.True(PDFLib.CombinePDFs(missing, add, destination));
            Assert.Equal(File.ReadAllBytes(add), File.ReadAllBytes(destination));
            // With both inputs absent, the call returns false and must not create the destination
            // file.
            Assert.False(PDFLib.CombinePDFs(missing, missing, Path.Combine(folder, "x.pdf")));
            Assert.False(File.Exists(Path.Combine(folder, "x.pdf")));
        }
    }
}
