/*
 * Loads catalog images by name, trying zip containers before loose files. ImageFromFileName asks
 * getImageFromZip for a stream. Failing that, it probes the name as given, then under the base
 * folder, then under its images subfolder, and decodes the stream it finds. Both methods read the
 * static ZipPassword, so set it before requesting images from protected containers.
 */
using System;
using System.IO;
using System.Drawing;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.ZipLibrary;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Summary description for CatalogIOHelper.
	/// </summary>
	internal class CatalogIOHelper
	{
		private static string m_zipPassword = "";

		public static string ZipPassword
		{
			get {return m_zipPassword;}
			set {m_zipPassword = value;}
		}

		public static Image ImageFromFileName(string appBaseFolder, string imageName)
		{
			Image bmp = null;
			if (string.IsNullOrEmpty(imageName) == true)
				return bmp;
			string baseFolder = appBaseFolder;
			try 
			{
				Stream stream = getImageFromZip(baseFolder, imageName);
				if (stream == null) 
				{
					if (!File.Exists(imageName)) 
					{
						if (File.Exists(Path.Combine(baseFolder, imageName)))
							imageName = Path.Combine(baseFolder, imageName);
						else
							imageName = Path.Combine(baseFolder ,"images\\"+imageName);
					}
					if (File.Exists(imageName))
						stream = new FileStream(imageName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
				if (stream != null)
				{
					// Create resource based on stream
					MemoryStream memStream = new MemoryStream();
					// Image.FromStream needs its stream open for the image's lifetime. Decoding
					// from a memory copy lets the source stream be closed. CopyTo leaves the
					// position at the end, hence the rewind.
					stream.CopyTo(memStream);
					memStream.Position = 0;
					bmp = Image.FromStream(memStream, true);
					// Clean objects
					stream.Close();
					stream.Dispose();
				}
			}
			catch (Exception m)
			{
				// I/O or decode errors become a TechnicsException carrying only the original
				// message; a name matching nothing yields null instead.
				throw new TechnicsException(m.Message);
			}
			return bmp;
		}

		protected static Stream getImageFromZip(string baseFolder, string imageName)
		{
			Stream stream = null;
			ZipLib zip = new ZipLib(ZipPassword);
			string containerName = string.Empty;
			string searchString = imageName;
			// For "pumps\\p1.png", the container is "pumps" plus the zip extension in the base
			// folder, and "p1.png" is the entry searched inside it.
			if (imageName.Contains("\\"))
			{
				containerName = imageName.Substring(0,imageName.IndexOf("\\"));
				zip.ContainerName = Path.Combine(baseFolder, containerName+zip.ZipExtension);
				// If ContainerName reads back empty, a nested layout is tried instead:
				// baseFolder\pumps\pumps plus the zip extension.
				if (string.IsNullOrEmpty(zip.ContainerName))
					zip.ContainerName = Path.Combine(baseFolder, containerName + "\\" + containerName + zip.ZipExtension);
				searchString = imageName.Substring(containerName.Length+1,imageName.Length-containerName.Length-1);
			}
			// Probed in order: base folder plus name, name as given, images subfolder; null when
			// none exists.
			if(zip.ContainerExists(Path.Combine(baseFolder, imageName)))
			{
				if (string.IsNullOrEmpty(zip.ContainerName))
				{
					stream = zip.UnzipFile(Path.Combine(baseFolder, imageName));
				}
				else
				{
					stream = zip.UnzipFile(zip.ContainerName, searchString);
				}
			}
			else if (zip.ContainerExists(imageName))
			{
				stream= zip.UnzipFile(imageName);
			}
			else if (!string.IsNullOrEmpty(baseFolder) && zip.ContainerExists(Path.Combine(baseFolder,"images\\"+imageName)))
			{
				stream= zip.UnzipFile(Path.Combine(baseFolder,"images\\"+imageName));
			}
			return stream;
		}
	}
}
