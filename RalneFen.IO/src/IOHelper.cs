using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Obsatia.Technics.ZipLibrary;
using Ionic.Zip;
using ZipFile = Ionic.Zip.ZipFile;

namespace RalneFen.IO
{
    public class IOHelper
    {
        private static Encoding m_enCoding = Encoding.GetEncoding("IBM00858");
        private static string m_zipPassword = "";

        public static string ZipPassword
        {
            get { return m_zipPassword; }
            set { m_zipPassword = value; }
        }

        public static bool FileExists(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;

            return File.Exists(fileName);
        }

        public static bool FileExists(string fileName, string fileExt)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;

            string tempFileName = fileName;
            if (!string.IsNullOrEmpty(fileExt) && !FileExtension(fileName).Equals(fileExt, StringComparison.InvariantCultureIgnoreCase))
                tempFileName += fileExt;

            return File.Exists(tempFileName);
        }

        /// <summary>
        /// returns the first found filename found in the path and subpath
        /// </summary>
        /// <param name="rootPath">the path to start searching from</param>
        /// <param name="fileName">wildcard filename to search for</param>
        /// <returns>fullpath to the file found</returns>
        public static string FindFileInPath(string rootPath, string fileName, bool doSearchSubs)
        {
            string retVal = string.Empty;
            if (string.IsNullOrEmpty(rootPath) || string.IsNullOrEmpty(fileName))
                return retVal;

            var root = new DirectoryInfo(rootPath);


            var so = (doSearchSubs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            try
            {
                FileInfo[] results = root.GetFiles(fileName, so);
                if(results != null && results.Length > 0)
                    return results[0].FullName;
            }
            catch (UnauthorizedAccessException)
            {
                if (doSearchSubs)
                    return FindFileInPath(rootPath, fileName, false);
            }

            return retVal;
        }

        /// <summary>
        /// check if the directory is stored locally or across the network
        /// </summary>
        /// <param name="dir">any directory</param>
        /// <returns>true if local false otherwise</returns>
        public static bool IsLocal(DirectoryInfo dir)
        {
            foreach (var d in DriveInfo.GetDrives())
            {
                if (dir.Root.FullName.Equals(d.Name))
                {
                    if (d.DriveType == DriveType.Network)
                        return false;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// method to create a directory on disk.
        /// </summary>
        /// <param name="fullPath">Full path including current directory to be created</param>
        public static void CheckOrCreatePath(string fullPath)
        {
            CheckOrCreatePath(new FileInfo(fullPath));
        }

        /// <summary>
        /// method to create a directory on disk.
        /// </summary>
        /// <param name="fileInfo">Full path including current directory to be created</param>
        public static void CheckOrCreatePath(FileInfo fileInfo)
        {
            CheckOrCreatePath(new DirectoryInfo(fileInfo.DirectoryName));
        }

        /// <summary>
        /// method to create a directory on disk.
        /// In-depth create as we want full permission for security purposes.
        /// </summary>
        /// <param name="dirInfo">Full path including current directory to be created</param>
        public static void CheckOrCreatePath(DirectoryInfo dirInfo)
        {
            if (!dirInfo.Exists)
            {
                // create the parent if needed
                if (!dirInfo.Parent.Exists)
                    CheckOrCreatePath(dirInfo.Parent);

                if (Permission.CanCreateFolder(dirInfo.Parent))
                {
                    if (IsLocal(dirInfo.Parent))
                    {
                        try
                        {
                            dirInfo.Create(Permission.GetWriteAccessSecurity(dirInfo.Parent));
                        }
                        catch (IOException)
                        {
                            dirInfo.Create();
                        }
                    }
                    else
                    {
                        dirInfo.Create();
                    }
                }
            }
        }

        /// <summary>
        /// checks if the filename has an extension and set it if needed.
        /// </summary>
        /// <param name="fileName">full filename</param>
        /// <param name="fileExt">extension to use if none is given</param>
        /// <returns>filename with extension</returns>
        public static string FileNameWithExtension(string fileName, string fileExt)
        {
            return FileNameWithExtension(fileName, fileExt, false);
        }

        /// <summary>
        /// checks if the filename has an extension and set it if needed.
        /// </summary>
        /// <param name="fileName">full filename</param>
        /// <param name="fileExt">extension to use if none is given</param>
        /// <param name="mustMatch">is the extension necessary or not</param>
        public static string FileNameWithExtension(string fileName, string fileExt, bool mustMatch)
        {
            var file = new FileInfo(fileName);
            if (string.IsNullOrEmpty(file.Extension))
            {
                return fileName + (fileName.EndsWith(fileExt, StringComparison.InvariantCultureIgnoreCase) ? "" : fileExt);
            }

            if (mustMatch)
                return Path.ChangeExtension(fileName, fileExt);

            return fileName;
        }

        /// <summary>
        /// Returns the title of a file without the extension.
        /// </summary>
        /// <param name="fileName">filename with or without extension or the full path.</param>
        /// <returns>the filename without the extension</returns>
        public static string FileTitle(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return "";

            var file = new FileInfo(fileName);
            var extension = file.Extension;
            var fname = fileName;
            if (!string.IsNullOrEmpty(extension))
                fname = fname.Substring(0, fname.Length - extension.Length);

            return fname;
        }

        /// <summary>
        /// Adds a backslash to the end of a path.
        /// </summary>
        /// <param name="path">any path</param>
        /// <returns>with added Bashslash</returns>
        public static string CheckBashSlash(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            return path + (path.EndsWith(@"\") ? "" : @"\");
        }

        /// <summary>
        /// method to return the extension of a file.
        /// </summary>
        /// <param name="fileName">filename with or without full path</param>
        public static string FileExtension(string fileName)
        {
            var file = new FileInfo(fileName);
            return file.Extension;
        }

        /// <summary>
        /// method to check if a file exixts in a list of paths.
        /// </summary>
        /// <param name="fileName">the filename</param>
        /// <param name="filePaths">paths where the file should be present</param>
        /// <returns>the first path containing the file or an empty string</returns>
        public static string GetFirstValidPath(string fileName, string[] filePaths)
        {
            foreach (var path in filePaths)
            {
                if (File.Exists(Path.Combine(path, fileName)))
                    return path;
            }

            return "";
        }

        /// <summary>
        /// method to get an image format from the extension 
        /// </summary>
        /// <param name="imageFileName">the filename of any kind</param>
        /// <returns>ImageFormat</returns>
        public static ImageFormat GetImageFormatFromExtension(string imageFileName)
        {
            var file = new FileInfo(imageFileName);
            string extension = file.Extension.ToLower();
            switch (extension)
            {
                case ".png":
                    return ImageFormat.Png;
                case ".jpg":
                case ".jpeg":
                    return ImageFormat.Jpeg;
                case ".tif":
                case ".tiff":
                    return ImageFormat.Tiff;
                case ".gif":
                    return ImageFormat.Gif;
                default:
                    return ImageFormat.Png;
            }
        }

        /// <summary>
        /// Method to delete a file
        /// </summary>
        public static void KillFile(string fileName)
        {
            try
            {
                var file = new FileInfo(fileName);
                if (file.Exists)
                    file.Delete();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }

        public static void MoveFile(string sourceName, string targetName)
        {
            File.Move(sourceName, targetName);
        }

        public static void CopyFile(string sourceName, string targetName, bool overWrite)
        {
            File.Copy(sourceName, targetName, overWrite);
        }

        /// <summary>
        /// Returns an Image from a file.
        /// </summary>
        /// <param name="imageName">filename with or without extension, no path</param>
        /// <returns>the image</returns>
        public static Image ImageFromFileName(string appBaseFolder, string imageName)
        {
            Image image = null;
            if (string.IsNullOrEmpty(imageName))
                return image;


            var tempFolder = appBaseFolder;

            try
            {
                Stream ISt = getImageFromZip(tempFolder, imageName);
                if (ISt == null)
                {
                    // if not found, check the specifed location
                    if (!File.Exists(imageName))
                    {
                        if (File.Exists(Path.Combine(tempFolder, imageName)))
                            imageName = Path.Combine(tempFolder, imageName);
                        else
                            imageName = Path.Combine(tempFolder, @"images\" + imageName);
                    }

                    if (File.Exists(imageName))
                        ISt = new FileStream(imageName, FileMode.Open);
                }

                if (ISt != null)
                {
                    using (var loadedImage = Image.FromStream(ISt, true))
                        image = new Bitmap(loadedImage);
                    ISt.Close();
                    ISt.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return image;
        }

        /// <summary>
        /// crops an image to only the object the image containes with a minimum border and stripping away any background.
        /// </summary>
        /// <param name="sourceBitmap">Bitmap</param>
        /// <returns>cropped bitmap opbject</returns>
        public static Bitmap CropImage(Bitmap sourceBitmap)
        {
            int y;
            int x;

            Color sampleColor = sourceBitmap.GetPixel(0, 0);
            Color imageColor;

            int iWidth = sourceBitmap.Width;
            int iHeight = sourceBitmap.Height;

            int R = iWidth;
            int D = -1;
            int L = -1;
            int U = iHeight;

            y = 0;
            do
            {
                x = 0;
                do
                {
                    imageColor = sourceBitmap.GetPixel(x, y);
                    if ((imageColor.R != sampleColor.R) || (imageColor.G != sampleColor.G) || (imageColor.B != sampleColor.B))
                    {
                        if (R > x)
                            R = x;
                        if (D < x)
                            D = x;
                        if (U > y)
                        {
                            U = y;
                            break;
                        }
                    }

                    x++;
                } while (x < iWidth);
                y += 2;
            } while (y < iHeight);

            y = iHeight - 1;
            do
            {
                x = 0;
                do
                {
                    imageColor = sourceBitmap.GetPixel(x, y);
                    if ((imageColor.R != sampleColor.R) || (imageColor.G != sampleColor.G) || (imageColor.B != sampleColor.B))
                    {
                        if (R > x)
                            R = x;
                        if (D < x)
                            D = x;
                        if (L < y)
                        {
                            L = y;
                            break;
                        }
                    }
                    x++;
                } while (x < iWidth);
                y -= 2;
            } while (y > U);

            y = Math.Min(U, iHeight - 1);
            do
            {
                x = 0;
                do
                {
                    imageColor = sourceBitmap.GetPixel(x, y);
                    if ((imageColor.R != sampleColor.R) || (imageColor.G != sampleColor.G) || (imageColor.B != sampleColor.B))
                    {
                        if (R > x)
                            R = x;
                        if (D < x)
                            D = x;
                    }
                    x++;
                    if (x > R && x < D)
                        x = D + 1;
                } while (x < iWidth);
                y += 2;
            } while (y < L);

            if (D < 0)
                return sourceBitmap.Clone(new Rectangle(0, 0, iWidth, iHeight), sourceBitmap.PixelFormat);
            if (L < U)
                L = U;

            int nBorder = 4;
            R = Math.Max(0, R - nBorder);
            D = Math.Min(iWidth, D + nBorder);
            U = Math.Max(0, U - nBorder);
            L = Math.Min(iHeight, L + nBorder);

            var cropArea = new Rectangle(R, U, D - R, L - U);

            return sourceBitmap.Clone(cropArea, sourceBitmap.PixelFormat);
        }

        /// <summary>
        /// Returns a resized bitmap.
        /// </summary>
        /// <param name="bitmapToResize">this is the original bitmap</param>
        /// <param name="size">the new size is either x times bigger or smaller</param>
        /// <returns>new Bitmap</returns>
        public static Bitmap ResizeBitmap(Bitmap bitmapToResize, Size size)
        {
            var originalWidth = bitmapToResize.Width;
            var originalHeight = bitmapToResize.Height;
            float percentage = 0;
            float percentageWidth = 0;
            float percentageHeight = 0;

            percentageWidth = (float)size.Width / (float)originalWidth;
            percentageHeight = (float)size.Height / (float)originalHeight;

            if (percentageHeight < percentageWidth)
                percentage = percentageHeight;
            else
                percentage = percentageWidth;

            return ResizeBitmap(bitmapToResize, percentage);
        }


        /// <summary>
        /// Returns a resized bitmap.
        /// </summary>
        /// <param name="bitmapToResize">this is the original bitmap</param>
        /// <param name="nPercent">the new size is either times bigger or smaller</param>
        /// <returns>new Bitmap</returns>
        public static Bitmap ResizeBitmap(Bitmap bitmapToResize, double nPercent)
        {
            int originalWidth = bitmapToResize.Width;
            int originalHeight = bitmapToResize.Height;
            var newWidth = (int)(originalWidth * nPercent);
            var newHeight = (int)(originalHeight * nPercent);
            var result = new Bitmap(newWidth, newHeight);

            Graphics gfx = Graphics.FromImage(result);
            gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            gfx.DrawImage(bitmapToResize, 0, 0, newWidth, newHeight);
            gfx.Dispose();

            return result;
        }

        /// <summary>
        /// get an image from a zipfile.
        /// </summary>
        /// <param name="baseFolder">the folder to look for containers in.</param>
        /// <param name="imageName">filename without path</param>
        /// <returns>Stream containing image</returns>
        protected static Stream getImageFromZip(string baseFolder, string imageName)
        {
            Stream ImageST = null;
            var zl = new ZipLib(ZipPassword);
            var subPath = string.Empty;
            var fullImageName = imageName;

            if (imageName.Contains("\\"))
            {
                subPath = imageName.Substring(0, imageName.IndexOf("\\"));
                zl.ContainerName = Path.Combine(baseFolder, subPath + zl.ZipExtension);
                if (string.IsNullOrEmpty(zl.ContainerName))
                    zl.ContainerName = Path.Combine(baseFolder, subPath + "\\" + subPath + zl.ZipExtension);
                
                fullImageName = imageName.Substring(subPath.Length + 1, imageName.Length - subPath.Length - 1);
            }

            if (zl.ContainerExists(Path.Combine(baseFolder, imageName)))
            {
                if (string.IsNullOrEmpty(zl.ContainerName))
                    ImageST = zl.UnzipFile(Path.Combine(baseFolder, imageName));
                else
                    ImageST = zl.UnzipFile(zl.ContainerName, fullImageName);
            }
            else if (zl.ContainerExists(imageName))
            {
                ImageST = zl.UnzipFile(imageName);
            }
            else if (!string.IsNullOrEmpty(baseFolder) &&  zl.ContainerExists(Path.Combine(baseFolder, @"images\" + imageName)))
            {
                ImageST = zl.UnzipFile(Path.Combine(baseFolder, @"images\" + imageName));
            }

            return ImageST;
        }

        /// <summary>
        /// Checks if a file is stored in a specific zip.
        /// </summary>
        /// <param name="container">full path to zip</param>
        /// <param name="fileName">full filename of a file that might exist.</param>
        /// <returns>true if the file exists in the container</returns>
        public static bool IsFileInZip(string container, string fileName)
        {
            var zl = new ZipLib(ZipPassword);
            return zl.HasFile(container, fileName);
        }

        /// <summary>
        /// Adds a file to a zip archive.
        /// </summary>
        /// <param name="zipContainerName">zipfile</param>
        /// <param name="xmlDoc">a xml document to be embedded</param>
        /// <param name="fileName">the filename to store the document in. It should match the document type.</param>
        /// <param name="subFolder">a subdirectory in the zip-layout the file should be stored in.</param>
        public static bool AddFileToZip(string zipContainerName, XmlDocument xmlDoc, string fileName, string subFolder)
        {
            var zp = new ZipLib(ZipPassword);

            var fi = new FileInfo(zipContainerName);
            if (!string.IsNullOrEmpty(fi.Extension))
            {
                // use the extension given
                zp.ZipExtension = fi.Extension;
            }
            else
                zipContainerName += zp.ZipExtension;

            Stream input = new MemoryStream();
            xmlDoc.Save(input);
            // Allows us to read the file from the first byte.
            input.Position = 0;

            return zp.DoZipFile(zipContainerName, input, fileName, subFolder);
        }

        public static bool AddStringContentToZip(string zipContainerName, string stringValue, string fileName, string subFolder)
        {
            var zp = new ZipLib(ZipPassword);
            
            var fi = new FileInfo(zipContainerName);
            if (!string.IsNullOrEmpty(fi.Extension))
            {
                // use the extension given
                zp.ZipExtension = fi.Extension;
            }
            else
                zipContainerName += zp.ZipExtension;

            var ms = new MemoryStream(Encoding.UTF8.GetBytes(stringValue));
            ms.Seek(0, SeekOrigin.Begin);

            var retVal = zp.DoZipFile(zipContainerName, ms, fileName, subFolder);
            ms.Close();

            return retVal;
        }

        public static bool AddStreamToZip(string zipContainerName, Stream stream, string fileName, string subFolder)
        {
            var zp = new ZipLib(ZipPassword);
            var fi = new FileInfo(zipContainerName);
            if (!string.IsNullOrEmpty(fi.Extension))
            {
                // use the extension given
                zp.ZipExtension = fi.Extension;
            }
            else
                zipContainerName += zp.ZipExtension;

            stream.Seek(0, SeekOrigin.Begin);
            return zp.DoZipFile(zipContainerName, stream, fileName, subFolder);
        }

        /// <summary>
        /// adds a file on disk to a zip container
        /// </summary>
        /// <param name="zipContainerName">the container name</param>
        /// <param name="fullPath">path and filename</param>
        /// <param name="subFolder">subfolder inside the zip</param>
        public static bool AddFileToZip(string zipContainerName, string fullPath, string subFolder)
        {
            var zp = new ZipLib(ZipPassword);
            var fi = new FileInfo(zipContainerName);
            if (!string.IsNullOrEmpty(fi.Extension))
            {
                // use the extension given
                zp.ZipExtension = fi.Extension;
            }
            else
                zipContainerName += zp.ZipExtension;

            var fileInfo = new FileInfo(fullPath);
            if (!fileInfo.Exists)
                return false;

            return zp.DoZipFile(zipContainerName, fileInfo.OpenRead(), fileInfo.Name, subFolder);
        }

        /// <summary>
        /// Extracts a file from a zip container.
        /// </summary>
        /// <param name="zipContainerName">zip container filename</param>
        /// <param name="fileName">the file that need extracting</param>
        /// <param name="subFolder">a subfolder that the file could be stored in</param>
        /// <param name="targetPath">the destination path for the extraction. Created if missing.</param>
        public static bool GetFileFromZip(string zipContainerName, string fileName, string subFolder, string targetPath, bool extractFullPath)
        {
            var zp = new ZipLib(ZipPassword);
            var fi = new FileInfo(zipContainerName);
            if (!string.IsNullOrEmpty(fi.Extension))
            {
                // use the extension given
                zp.ZipExtension = fi.Extension;
            }
            else
                zipContainerName += zp.ZipExtension;


            var targetDir = new DirectoryInfo(targetPath);
            if (!targetDir.Exists)
                targetDir.Create();

            return zp.UnzipFile(zipContainerName, Path.Combine(subFolder, fileName), targetPath, extractFullPath);
        }

        /// <summary>
        /// extracts a file from a container and creats a xml doc of its contents.
        /// </summary>
        /// <param name="zipContainerName">full path to the zip container</param>
        /// <param name="fileName">the filename in this zip container</param>
        /// <param name="subFolder">an alternate subfolder</param>
        /// <returns>a xml document of the contents</returns>
        public static XmlDocument GetXMLdocFromZip(string zipContainerName, string fileName, string subFolder)
        {
            XmlDocument xmlDoc = new XmlDocument();
            var zp = new ZipLib(ZipPassword);

            FileInfo fi = new FileInfo(zipContainerName);
            if (!string.IsNullOrEmpty(fi.Extension))
            {
                // use the extension given
                zp.ZipExtension = fi.Extension;
            }
            else
                zipContainerName += zp.ZipExtension;

            Stream input = zp.UnzipFile(zipContainerName, Path.Combine(subFolder, fileName));

            if (input == null)
                return null;


            try
            {
                // try reading the file
                xmlDoc.Load(input);
            }
            catch (Exception ex)
            {
                // we are unable to open it
                throw new Exception(ex.ToString());
            }

            return xmlDoc;
        }

        /// <summary>
        /// Extracts a file from a zip and returns it as a stream
        /// </summary>
        public static Stream GetStreamFromZip(string zipContainerName, string fileName, string subFolder)
        {
            var zp = new ZipLib(ZipPassword);
            var fi = new FileInfo(zipContainerName);
            if (!string.IsNullOrEmpty(fi.Extension))
            {
                // use the extension given
                zp.ZipExtension = fi.Extension;
            }
            else
                zipContainerName += zp.ZipExtension;

            return zp.UnzipFile(zipContainerName, Path.Combine(subFolder, fileName));
        }

        public static bool IsZipContainer(string containerName)
        {
            var zl = new ZipLib();
            return zl.isZipContainer(containerName);
        }

        /// <summary>
        /// Unzips a .zip archive and deletes the zip file if selected.
        /// </summary>
        /// <param name="zipFile">The full path to the .zip file</param>
        /// <param name="destination">The full path to the folder you wish to unzip to</param>
        /// <param name="deleteZip">Delete the zip once unzip is complete</param>
        public static void Unzip(string zipFile, string destination, bool deleteZip)
        {
            try
            {
                ICollection<ZipEntry> entries = new List<ZipEntry>();

                using (var zip = new ZipFile(zipFile))
                {
                    entries = zip.Entries;
                    zip.ExtractAll(destination, ExtractExistingFileAction.OverwriteSilently);
                }

                if (deleteZip)
                {
                    foreach (var entry in entries)
                    {
                        if (!entry.IsDirectory && !File.Exists(Path.Combine(destination, entry.FileName)))
                        {
                            Thread.Sleep(500);
                        }
                    }

                    File.Delete(zipFile);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unzips selecteed parts of a zip stream.
        /// </summary>
        /// <param name="zipStream">The stream containing the zip</param>
        /// <param name="selectionCriteria">The file selection criteria (wildcards) for files to be extractract from the zip.</param>
        /// <param name="folderInZip">The specific folder in the zip to extract from </param>
        /// <param name="flattenOnExtract">Indicates if folder structure in the zip should be flatteened on extraction</param>
        /// <param name="extractionPath">The full path to the folder you wish to unzip to</param>
        public static bool Unzip(Stream zipStream, string selectionCriteria, string folderInZip, bool flattenOnExtract, string extractionPath)
        {
            var extracted = false;
            if (zipStream == null || zipStream.Length.Equals(0))
                return extracted;

            zipStream.Seek(0, SeekOrigin.Begin);
            using (var zip = ZipFile.Read(zipStream, new ReadOptions { Encoding = m_enCoding }))
            {
                zip.FlattenFoldersOnExtract = flattenOnExtract;
                zip.TempFileFolder = extractionPath;

                if (!string.IsNullOrEmpty(m_zipPassword))
                    zip.Password = m_zipPassword;

                zip.ExtractSelectedEntries(selectionCriteria, folderInZip, extractionPath, ExtractExistingFileAction.OverwriteSilently);
                extracted = true;
            }

            return extracted;
        }

        /// <summary>
        /// Iteration of the unzip function to ensure it does work
        /// </summary>
        public static void UnzipIterate(string zipFile, string destination, bool deleteZip)
        {
            try
            {
                using (var zip = new ZipFile(zipFile))
                {
                    foreach (var entry in zip.Entries)
                    {
                        entry.Extract(destination, ExtractExistingFileAction.OverwriteSilently);

                        if (!entry.IsDirectory && !File.Exists(Path.Combine(destination, entry.FileName)))
                        {
                            Thread.Sleep(500);
                        }
                    }
                }

                if (deleteZip)
                {
                    File.Delete(zipFile);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static bool HasInternetConnection()
        {
            var retval = false;

            if (!NetworkInterface.GetIsNetworkAvailable())
                return retval;

            try
            {
                Dns.GetHostEntry("www.vendor.example");
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
