/*
 * Wraps the DotNetZip library to read and write password-protected zip containers, named by
 * default with the ".aeclib" extension. A container is either named explicitly or derived from the
 * folder that holds a file. Each read or write call opens the archive with the chosen entry-name
 * encoding and applies the stored password when one is set. Extraction calls check every entry's
 * resolved path with IsInsideFolder before writing it to disk. Only the DoZipFile overloads catch
 * exceptions and keep the text in ErrorMessage; the other methods let library and IO exceptions
 * reach the caller.
 */
using System;
using System.IO;

using System.Text;
using Ionic.Zip;

namespace Obsatia.Technics.ZipLibrary
{
	public class ZipLib
	{
		/// <summary>
		/// Set only through the ContainerName setter, and only to a path that exists when assigned;
		/// getContainerFileName checks m_containerNameSet together with it.
		/// </summary>
		private string m_containerName = "";
		private bool m_containerNameSet;
		private string m_password = "";
		private string m_zipExtension = ".aeclib";
		private string m_errorMessage = "";
		private bool m_flattenFoldersOnExtract;
		/// <summary>
		/// Default encoding for entry names when archives are read or created.
		/// </summary>
		private Encoding m_enCoding = Encoding.GetEncoding("IBM00858");

		public ZipLib()
		{
		}

		public ZipLib( string zipPassword )
		{
			m_password = zipPassword;
		}

		public string ContainerName
		{
			get{ return m_containerName; }
			set
			{
				// Null, empty or missing paths are ignored without an error, so the previous
				// container stays in effect.
				if( string.IsNullOrEmpty( value ) )
					return;

				if( File.Exists( value ) == false )
					return;

				m_containerName = value;
				m_containerNameSet = true;
			}
		}

		public string Password
		{
			get{ return m_password; }
			set{ m_password = value; }
		}

		public string ZipExtension
		{
			get{ return m_zipExtension; }
			set{ m_zipExtension = value; }
		}

		public string ErrorMessage
		{
			get{ return m_errorMessage; }
		}

		public bool FlattenFoldersOnExtract
		{
			get{ return m_flattenFoldersOnExtract; }
			set{ m_flattenFoldersOnExtract = value; }
		}

		public Encoding EnCoding
		{
			get{ return m_enCoding; }
			set{ m_enCoding = value; }
		}

		private bool FileExists( string fileName )
		{
			if( string.IsNullOrEmpty( fileName ) )
				return false;

			return File.Exists( fileName );
		}

		/// <summary>
		/// Returns whether an entry would be written inside baseFolder. Separators are normalised,
		/// and with flatten only the last name part is kept, so "a/b/c.txt" becomes "c.txt". For
		/// example, base "C:\out" and entry "../x.txt" resolve to "C:\x.txt", which does not start
		/// with "C:\out\", so the result is false.
		/// </summary>
		private static bool IsInsideFolder( string baseFolder, string entryName, bool flatten )
		{
			if( string.IsNullOrEmpty( entryName ) )
				return false;

			string name = entryName.Replace( '/', Path.DirectorySeparatorChar ).Replace( '\\', Path.DirectorySeparatorChar );
			if( flatten )
				name = Path.GetFileName( name.TrimEnd( Path.DirectorySeparatorChar ) );

			// An empty base means the current directory; the trailing separator keeps "C:\out"
			// from matching "C:\outer".
			string basePath = Path.GetFullPath( string.IsNullOrEmpty( baseFolder ) ? "." : baseFolder );
			if( basePath.EndsWith( Path.DirectorySeparatorChar.ToString() ) == false )
				basePath += Path.DirectorySeparatorChar;

			string targetPath = Path.GetFullPath( Path.Combine( basePath, name ) );
			// A target that resolves to the base folder itself, has no trailing separator and
			// names no existing directory still counts as inside.
			if( targetPath.EndsWith( Path.DirectorySeparatorChar.ToString() ) == false && Directory.Exists( targetPath ) == false && string.Equals( targetPath + Path.DirectorySeparatorChar, basePath, StringComparison.OrdinalIgnoreCase ) )
				return true;

			return targetPath.StartsWith( basePath, StringComparison.OrdinalIgnoreCase );
		}

		/// <summary>
		/// An explicitly set container that still exists takes priority. Otherwise the name is
		/// built from fileName's folder, so "C:\data\proj\item.xml" gives
		/// "C:\data\proj\proj.aeclib". If fileName exists on disk, or is empty, the result is an
		/// empty string.
		/// </summary>
		private string getContainerFileName( string fileName )
		{
			string zipName = "";

			if( m_containerNameSet && FileExists( m_containerName ) )
			{
				zipName = m_containerName;
			}
			else
			{
				if( string.IsNullOrEmpty( fileName ) )
					return zipName;

				if( File.Exists( fileName ) == true ) return zipName;

				FileInfo fileInfo = new FileInfo( fileName );
				DirectoryInfo dirInfo = new DirectoryInfo( fileInfo.DirectoryName );

				zipName = Path.Combine( fileInfo.DirectoryName, dirInfo.Name + ZipExtension );
			}

			return zipName;
		}

		public bool ContainerExists( string fileName )
		{
			string zipFileName = getContainerFileName( fileName );

			if( string.IsNullOrEmpty( zipFileName ) )
				return false;

			return File.Exists( zipFileName );

		}

		public bool ContainerExists( DirectoryInfo dirInfo )
		{
			// The container is looked for inside the folder and named after it. On success
			// m_containerName is updated, but m_containerNameSet is not.
			string zipFileName = Path.Combine( dirInfo.FullName, dirInfo.Name + ZipExtension );

			bool exists = File.Exists( zipFileName );
			if( exists ) m_containerName = zipFileName;

			return exists;
		}

		/// <summary>
		/// fileName serves both to derive the container path and as the entry name looked up inside
		/// it.
		/// </summary>
		public Stream UnzipFile( string fileName )
		{
			return UnzipFile( getContainerFileName( fileName ), fileName );
		}

		/// <summary>
		/// Returns null when the container is missing, is not a zip archive, or has no entry with
		/// that name. Otherwise the entry is copied into memory and the stream is rewound for the
		/// caller.
		/// </summary>
		public Stream UnzipFile( string zipContainer, string fileName )
		{
			Stream outStream = new MemoryStream();

			if( FileExists( zipContainer ) == false ) return null;
			if( ZipFile.IsZipFile( zipContainer ) == false ) return null;

			using( ZipFile zipFile = ZipFile.Read( zipContainer, new ReadOptions { Encoding = m_enCoding } ) )
			{
				if( string.IsNullOrEmpty( m_password ) == false ) zipFile.Password = m_password;

				ZipEntry entry = zipFile[ fileName ];

				if( entry == null ) return null;
				
				entry.Extract( outStream );
				outStream.Position = 0;
			}

			return outStream;
		}
		
		/// <summary>
		/// Extracts the entries picked by the DotNetZip selection criteria within folderInZip,
		/// overwriting existing files. Entries that would land outside extractionPath are skipped
		/// without notice. The result is true whenever the archive could be opened, even if nothing
		/// matched.
		/// </summary>
		public bool UnZipFiles( string zipContainer, string selectionCriteria, string folderInZip, string extractionPath )
		{
			bool returnCode = false;
			if( FileExists( zipContainer ) == false ) return returnCode;
			if( ZipFile.IsZipFile( zipContainer ) == false ) return returnCode;

			using( ZipFile zipFile = ZipFile.Read( zipContainer, new ReadOptions { Encoding = m_enCoding } ) )
			{
				zipFile.FlattenFoldersOnExtract = m_flattenFoldersOnExtract;
				// Temporary files are placed in the extraction folder.
				zipFile.TempFileFolder = extractionPath;
				if( string.IsNullOrEmpty( m_password ) == false ) 
					zipFile.Password = m_password;

				foreach( ZipEntry entry in zipFile.SelectEntries( selectionCriteria, folderInZip ) )
				{
					if( IsInsideFolder( extractionPath, entry.FileName, m_flattenFoldersOnExtract ) == false )
						continue;

					if( string.IsNullOrEmpty( m_password ) == false )
						entry.Password = m_password;

					entry.Extract( extractionPath, ExtractExistingFileAction.OverwriteSilently );
				}
				returnCode = true;
			}

			return returnCode;
		}
		public bool HasFile( string zipContainer, string fileName )
		{
			bool returnCode = false;

			if( FileExists( zipContainer ) == false ) return returnCode;
			if( ZipFile.IsZipFile( zipContainer ) == false ) return returnCode;

			using( ZipFile zipFile = ZipFile.Read( zipContainer, new ReadOptions { Encoding = m_enCoding } ) )
			{
				if( string.IsNullOrEmpty( m_password ) == false ) zipFile.Password = m_password;
				
				if( zipFile[ fileName ] == null )
					return false; 

				returnCode = true;
				
			}

			return returnCode;
		}

		/// <summary>
		/// Creates targetDirectory if needed. With extractFullPath false the entry is renamed to
		/// its bare file name before extraction, so no subfolders are created. Success is confirmed
		/// by checking that the expected output file exists afterwards.
		/// </summary>
		public bool UnzipFile( string zipContainer, string fileName, string targetDirectory, bool extractFullPath )
		{
			bool returnCode = false;

			if( FileExists( zipContainer ) == false ) return returnCode;
			if( ZipFile.IsZipFile( zipContainer ) == false ) return returnCode;
			
			DirectoryInfo dirInfo = new DirectoryInfo( targetDirectory );
			if( dirInfo.Exists == false ) dirInfo.Create();

			using( ZipFile zipFile = ZipFile.Read( zipContainer, new ReadOptions { Encoding = m_enCoding } ) )
			{
				if( string.IsNullOrEmpty( m_password ) == false ) zipFile.Password = m_password;
				zipFile.FlattenFoldersOnExtract = m_flattenFoldersOnExtract;
				
				ZipEntry entry = zipFile[ fileName ];

				if( entry == null )
					return returnCode;

				if( extractFullPath == false )
				{
					FileInfo fi = new FileInfo( entry.FileName );
					entry.FileName = fi.Name;
				}

				if( IsInsideFolder( targetDirectory, entry.FileName, m_flattenFoldersOnExtract ) == false )
					return returnCode;

				entry.Extract( targetDirectory, ExtractExistingFileAction.OverwriteSilently );
				// The expected path mirrors how extraction names the file: only the last name part
				// when flattening, otherwise the full entry name.
				returnCode = File.Exists( Path.Combine( targetDirectory, m_flattenFoldersOnExtract ? Path.GetFileName( entry.FileName ) : entry.FileName ) );
			}

			return returnCode;
		}


		public bool isZipContainer( string fileName )
		{
			return ZipFile.IsZipFile( fileName );
		}

		/// <summary>
		/// Save data to a compressed file
		/// </summary>
		/// <param name="zipContainerName">Name of the file compressed</param>
		/// <param name="stream">Stream to compress</param>
		/// <param name="fileName">File object name</param>
		/// <returns>true if compression has been performed successfully, false otherwise</returns>
		public bool DoZipFile( string zipContainerName, Stream stream, string fileName, string subFolder )
		{
			// Creates the container's folder and the archive when they are missing. The entry
			// named subFolder plus fileName is added, or replaced if it already exists, and the
			// archive is saved. Any exception is caught and its text stored in ErrorMessage, and
			// false is returned.
			bool returnOK = false;

			try
			{
				ZipFile zipFile = null;

				FileInfo containerInfo = new FileInfo( zipContainerName );
				if( containerInfo.Directory.Exists == false )
					containerInfo.Directory.Create();
				
				if( FileExists( zipContainerName ) == false )
					zipFile = new ZipFile( zipContainerName, m_enCoding );
				else
					zipFile = ZipFile.Read( zipContainerName, new ReadOptions { Encoding = m_enCoding } );

				using( zipFile )
				{
					// Entry names that need it are stored as Unicode instead of in the chosen code
					// page.
					zipFile.UseUnicodeAsNecessary = true;
					if( string.IsNullOrEmpty( m_password ) == false ) zipFile.Password = m_password;

					string fileToUpdate = Path.Combine( subFolder, fileName ); 

					if( zipFile[ fileToUpdate ] == null )
						zipFile.AddEntry( fileToUpdate, stream );
					else
						zipFile.UpdateEntry( fileToUpdate, stream );

					zipFile.Save();

					returnOK = true;
				}
			}
			catch( Exception ex )
			{
				m_errorMessage = ex.ToString();
			}

			return returnOK;
		}

		/// <summary>
		/// Compress file to a compressed file
		/// </summary>
		/// <param name="zipContainerName">Name of the file compressed</param>
		/// <param name="sourcePath">Source path</param>
		/// <param name="fileName">File to be compressed</param>
		/// <param name="subFolder">Subfolder destination</param>
		/// <returns>true if compression has been performed successfully, false otherwise</returns>
		public bool DoZipFile( string zipContainerName, string sourcePath, string fileName, string subFolder )
		{
			// Returns false at once if the source file is missing, without touching ErrorMessage.
			// The file is stored under subFolder inside the archive and replaces an existing entry
			// with the same path.
			bool returnOK = false;

			if( File.Exists( Path.Combine( sourcePath, fileName ) ) == false )
				return returnOK;

			try
			{
				ZipFile zipFile = null;

				FileInfo containerInfo = new FileInfo( zipContainerName );
				if( containerInfo.Directory.Exists == false )
					containerInfo.Directory.Create();

				if( FileExists( zipContainerName ) == false )
					zipFile = new ZipFile( zipContainerName, m_enCoding );
				else
					zipFile = ZipFile.Read( zipContainerName, new ReadOptions { Encoding = m_enCoding } );

				using( zipFile )
				{
					if( string.IsNullOrEmpty( m_password ) == false ) zipFile.Password = m_password;

					// The lookup key must match the name AddFile produces from the subFolder
					// directory and the file name; otherwise an existing entry would not be found
					// and a duplicate add would be attempted.
					string fileToUpdate = Path.Combine( subFolder, fileName ); 

					if( zipFile[ fileToUpdate ] == null )
						zipFile.AddFile( Path.Combine( sourcePath, fileName ), subFolder );
					else
						zipFile.UpdateFile( Path.Combine( sourcePath, fileName ), subFolder );
				
					zipFile.Save();

					returnOK = true;
				}
			}
			catch( Exception ex )
			{
				m_errorMessage = ex.ToString();
			}

			return returnOK;
		}
	}
}
