/*
 * Merges two PDF files into a destination file with PdfSharp: when both inputs exist, the second
 * file's pages are appended after the first's; when only one exists, that file is copied
 * unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using PdfSharp.Pdf ;
using PdfSharp.Pdf.IO;


namespace RalneFen.PDFLibrary
{
    public class PDFLib
    {
        /// <summary>
        /// Returns false only when neither input file exists, writing nothing; otherwise returns
        /// true once the destination is written, and any exception from copying, opening or saving
        /// is rethrown to the caller.
        /// </summary>
        public static bool CombinePDFs(string fileMain, string file2Add, string fileDestination)
        {
            
            bool boolresult = false;
            try
            {
                bool boolFile1Exists = System.IO.File.Exists(fileMain);
                bool boolFile2Exists = System.IO.File.Exists(file2Add);

                if (boolFile1Exists == false && boolFile2Exists == false)
                {

                    return  boolresult;
                }

                if (boolFile1Exists == true && boolFile2Exists == false)
                {
                    System.IO.File.Copy(fileMain, fileDestination, true);
                }
                else
                    if (boolFile1Exists == false && boolFile2Exists == true)
                    {
                        System.IO.File.Copy(file2Add, fileDestination, true);
                    }
                    else
                    {
             
                // The main file opens in Modify mode so pages can be added to it, while the second
                // opens in Import mode, which PdfSharp requires for pages copied into another
                // document.
                PdfDocument outPDFDocument1 = PdfReader.Open(fileMain, PdfDocumentOpenMode.Modify);
                PdfDocument inPDFDocument1 = PdfReader.Open(file2Add, PdfDocumentOpenMode.Import);
                outPDFDocument1.PageLayout = PdfPageLayout.SinglePage;
                //Copy all the pages from input doc1 one by one to output doc1 
                foreach (PdfPage pg in inPDFDocument1.Pages)
                {
                    outPDFDocument1.AddPage(pg);
                }
                outPDFDocument1.Save(fileDestination);
                }
		        boolresult = true;
            }
            catch (Exception)
            {
                throw;
            }
             
            return boolresult;
        }

    }
}
