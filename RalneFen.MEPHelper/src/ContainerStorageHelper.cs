/*
 * Keeps a folder-based library of serialized family containers, with one XML index that maps
 * family name, type name and parameter-derived keys to the JSON file holding each container.
 * AddToStore, IsInStore, GetFromStore and GetMidFamilyFromStore all walk the same index path,
 * Families/Family/Type/FC, and build the FC lookup with the same identifier-based XPath. The
 * cached index in m_indexXML is shared state that every lookup reads and AddToStore changes.
 * Writes go either to disk or, when ToZipFile is set, into one cached in-memory archive; in that
 * mode AddToStore does not write the index, so callers add containers, then call SaveIndexDocument
 * and SaveZipToStream. AddZippedStoreToLocal goes the other way, unpacking such an archive into
 * the store folder and merging its index into the local one.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Globalization;

using Newtonsoft.Json;
using Ionic.Zip;

using RalneFen.Definitions;
using System.Collections.Generic;

namespace RalneFen.MEPHelper
{
    public class ContainerStorageHelper
    {
        /// <summary>
        /// Root folder of the store; container files live under a Store folder below it, or below a
        /// culture or standard prefix folder.
        /// </summary>
        private string m_storeLocation = string.Empty;
        /// <summary>
        /// Index file name, used both in the store root (or prefix folder) on disk and as the root
        /// entry name inside archives.
        /// </summary>
        private const string m_storeIndexFile = "RalneFen.MEP.Library.xml";
        /// <summary>
        /// Fallback culture and standard, replaced by the constructor; used whenever a container or
        /// caller gives an empty value.
        /// </summary>
        private string m_culture = "nl-NL";
        private string m_standardName = "";

        /// <summary>
        /// Cached index; loaded by the constructor, reloaded lazily when null, and reloaded after
        /// an archive is unpacked.
        /// </summary>
        private XmlDocument m_indexXML;

        /// <summary>
        /// When true, containers and the index go into m_zipFile instead of into files.
        /// </summary>
        private bool m_toZipFile;
        public bool ToZipFile { get { return m_toZipFile; } set { m_toZipFile = value; } }

        private MemoryStream m_zipFileStream;
        /// <summary>
        /// Created on first use by CreateZipFile and reused for every later entry, so one archive
        /// gathers entries across calls for the life of this helper.
        /// </summary>
        private ZipFile m_zipFile;

        /// <summary>
        /// Full path of the last container file SaveFamilyContainer aimed at; it is set before the
        /// write, so it is also set when the write is skipped or throws. Zip mode does not set it.
        /// </summary>
        private string m_lastContainerFullName = string.Empty;
        public string LastContainerFullName { get { return m_lastContainerFullName; } }

        public ContainerStorageHelper(string contentFolder, bool toZipFile, string culture, string standardName)
        {
            m_storeLocation = contentFolder;
            m_toZipFile = toZipFile;
            m_culture = culture;
            m_standardName = standardName;

            // GetIndexDocument reads m_culture and m_standardName, so the fields must be assigned
            // before this call.
            m_indexXML = GetIndexDocument();
        }

        /// <summary>
        /// Removes only the root index file and the root Store folder; index and content under a
        /// culture or standard prefix folder stay in place.
        /// </summary>
        public bool ClearStore()
        {
            bool success = false;

            // index document
            string indexPathName = Path.Combine(m_storeLocation, m_storeIndexFile);
            if (File.Exists(indexPathName))
            {
                File.Delete(indexPathName);
            }

            // content
            string contentPathName = Path.Combine(m_storeLocation, "Store");
            if (Directory.Exists(contentPathName))
            {
                // The recursive flag deletes the folder together with every container file and
                // subfolder below it.
                Directory.Delete(contentPathName, true);
            }

            return success;
        }

        /// <summary>
        /// Finds or creates the Family, Type and FC nodes for the container, then writes the
        /// container JSON. With overwrite false and an existing file the write returns false, yet
        /// nodes already added to the in-memory index stay there.
        /// </summary>
        public bool AddToStore(FamilyContainer familyContainer, bool overwrite = true)
        {
            bool success = false;
            // Containers without parameters or type name are refused before the index is touched.
            if (familyContainer == null ||
                familyContainer.ParameterValues == null ||
                String.IsNullOrEmpty(familyContainer.TypeName))
            {
                return success;
            }

            // merge index document
            if (m_indexXML == null)
            {
                m_indexXML = GetIndexDocument();
            }

            // GetIndexDocument builds this path when it creates a new index, so a null here comes
            // only from a loaded file with another layout.
            XmlNode rootNode = m_indexXML.SelectSingleNode("//RalneFen.MEP/Families");
            if (rootNode == null)
            {
                return success;
            }

            // Names go into the XPath as literals quoted to suit their content.
            XmlNode familyNode = rootNode.SelectSingleNode(string.Format("Family[@name={0}]", ToXPathLiteral(familyContainer.FamilyName)));
            if (familyNode == null)
            {
                XmlElement familyElement = m_indexXML.CreateElement("Family");
                familyElement.SetAttribute("name", familyContainer.FamilyName);

                familyNode = rootNode.AppendChild(familyElement);
            }
            if (familyNode == null)
            {
                return success;
            }

            // Missing codes come back as empty strings, so types without codes are matched and
            // stored with empty uitv and drukt attributes.
            var uitvCode = GetParameterValue(familyContainer.ParameterValues, "uitvoering_code");
            var drukCode = GetParameterValue(familyContainer.ParameterValues, "druktrap_code");

            // A Type node is keyed by name plus both codes, so one type name with druktrap_code 10
            // and 16 gets two Type nodes.
            XmlNode typeNode = familyNode.SelectSingleNode(string.Format("Type[(@name={0}) and @uitv='{1}' and @drukt='{2}']",
                ToXPathLiteral(familyContainer.TypeName), uitvCode, drukCode));
            if (typeNode == null)
            {
                XmlElement typeElement = m_indexXML.CreateElement("Type");
                typeElement.SetAttribute("name", familyContainer.TypeName);
                typeElement.SetAttribute("uitv", uitvCode);
                typeElement.SetAttribute("drukt", drukCode);

                typeNode = familyNode.AppendChild(typeElement);
            }
            if (typeNode == null)
            {
                return success;
            }

            var fileName = GetContainerFileName(familyContainer);
            XmlNode fileNameNode = null;

            var identifiers = GetIdentifiers(familyContainer);
            // With no identifiers the type's first child counts as the match; a Type without
            // children gets a new FC element without attributes below.
            if (identifiers == null || identifiers.Count.Equals(0))
            {
                fileNameNode = typeNode.FirstChild;
            }
            else
            {
                // Example: identifiers C1=110, C2=110 and hk=45 give FC[(@C1='110') and
                // (@C2='110') and (@hk='45')].
                var xPath = new StringBuilder("FC[");
                var first = true;
                foreach (var key in identifiers.Keys)
                {
                    if (!first)
                    {
                        xPath.Append(" and ");
                    }
                    xPath.AppendFormat("(@{0}='{1}')", key, identifiers[key]);
                    first = false;
                }
                xPath.Append("]");

                fileNameNode = typeNode.SelectSingleNode(xPath.ToString());
            }

            // An existing matching FC is reused as it stands; its file name text is not rewritten.
            if (fileNameNode == null)
            {
                XmlElement fileNameElement = m_indexXML.CreateElement("FC");
                foreach (string key in identifiers.Keys)
                {
                    fileNameElement.SetAttribute(key, identifiers[key]);
                }

                fileNameElement.InnerText = fileName;
                fileNameNode = typeNode.AppendChild(fileNameElement);
            }

            // family container
            success = SaveFamilyContainer(familyContainer, GetContainerPathName(familyContainer), fileName, overwrite);

            // In zip mode the index is written once by the caller through SaveIndexDocument
            // instead of after each container.
            if (success && !m_toZipFile)
            {
                // index document
                success = SaveIndexDocument();
            }

            return success;
        }

        /// <summary>
        /// Runs the same lookup as AddToStore without creating anything: false as soon as the
        /// family, type or FC node is missing. With no identifiers any first child of the Type node
        /// counts as a match.
        /// </summary>
        public bool IsInStore(FamilyContainer familyContainer)
        {
            bool success = false;
            if (familyContainer == null ||
                familyContainer.ParameterValues == null ||
                String.IsNullOrEmpty(familyContainer.TypeName))
            {
                return success;
            }

            if (m_indexXML == null)
            {
                m_indexXML = GetIndexDocument();
            }

            XmlNode rootNode = m_indexXML.SelectSingleNode("//RalneFen.MEP/Families");
            if (rootNode == null)
            {
                return success;
            }

            XmlNode familyNode = rootNode.SelectSingleNode(string.Format("Family[@name={0}]", ToXPathLiteral(familyContainer.FamilyName)));
            if (familyNode == null)
            {
                return success;
            }

            var uitvCode = GetParameterValue(familyContainer.ParameterValues, "uitvoering_code");
            var drukCode = GetParameterValue(familyContainer.ParameterValues, "druktrap_code");

            XmlNode typeNode = familyNode.SelectSingleNode(string.Format("Type[(@name={0}) and @uitv='{1}' and @drukt='{2}']",
                ToXPathLiteral(familyContainer.TypeName), uitvCode, drukCode));
            if (typeNode == null)
            {
                return success;
            }

            XmlNode fileNameNode = null;

            var identifiers = GetIdentifiers(familyContainer);
            if (identifiers == null || identifiers.Count.Equals(0))
            {
                fileNameNode = typeNode.FirstChild;
            }
            else
            {
                var xPath = new StringBuilder("FC[");
                var first = true;
                foreach (var key in identifiers.Keys)
                {
                    if (!first)
                    {
                        xPath.Append(" and ");
                    }
                    xPath.AppendFormat("(@{0}='{1}')", key, identifiers[key]);
                    first = false;
                }
                xPath.Append("]");

                fileNameNode = typeNode.SelectSingleNode(xPath.ToString());
            }

            success = (fileNameNode != null);

            return success;
        }

        /// <summary>
        /// Looks up by explicit names and codes instead of a container; unlike AddToStore it
        /// requires a nonempty identifier set. Empty culture or standardName fall back to the
        /// helper's own values when the folder is built.
        /// </summary>
        public FamilyContainer GetFromStore(string familyName, string typeName, string uitvoering_code, string druktrap_code, Dictionary<string, string> identifiers, string culture, string standardName)
        {
            FamilyContainer familyContainer = null;
            if (string.IsNullOrEmpty(familyName) ||
                string.IsNullOrEmpty(typeName) ||
                identifiers == null ||
                identifiers.Count.Equals(0))
            {
                return familyContainer;
            }

            if (m_indexXML == null)
            {
                m_indexXML = GetIndexDocument();
            }

            XmlNode rootNode = m_indexXML.SelectSingleNode("//RalneFen.MEP/Families");
            if (rootNode == null)
            {
                return familyContainer;
            }

            XmlNode typeNode = rootNode.SelectSingleNode(string.Format("Family[@name={0}]/Type[@name={1} and @uitv='{2}' and @drukt='{3}']", ToXPathLiteral(familyName), ToXPathLiteral(typeName), uitvoering_code, druktrap_code));
            // When the exact type with druktrap is absent, the lookup retries without drukt,
            // except when the family name (ignoring case) or the type name (case-sensitive)
            // contains "flens".
            if (typeNode == null && !familyName.ToLower().Contains("flens") && !typeName.Contains("flens"))
            {
                typeNode = rootNode.SelectSingleNode(string.Format("Family[@name={0}]/Type[@name={1} and @uitv='{2}']", ToXPathLiteral(familyName), ToXPathLiteral(typeName), uitvoering_code));
            }

            if (typeNode == null)
            {
                return familyContainer;
            }

            var xPath = new StringBuilder("FC[");
            var first = true;
            foreach (var key in identifiers.Keys)
            {
                if (!first)
                {
                    xPath.Append(" and ");
                }
                xPath.AppendFormat("(@{0}='{1}')", key, identifiers[key]);
                first = false;
            }
            xPath.Append("]");

            XmlNode lineNode = typeNode.SelectSingleNode(xPath.ToString());
            // When the first matching Type has no such FC, every Type with the same name and uitv
            // is tried in document order whatever its drukt; the "flens" check does not apply
            // here.
            if (lineNode == null)
            {
                // try same typecode
                XmlNodeList typeNodes = rootNode.SelectNodes(string.Format("Family[@name={0}]/Type[@name={1} and @uitv='{2}']", ToXPathLiteral(familyName), ToXPathLiteral(typeName), uitvoering_code));
                if (typeNodes != null)
                {
                    foreach (XmlNode typeNod in typeNodes)
                    {
                        lineNode = typeNod.SelectSingleNode(xPath.ToString());
                        if (lineNode != null)
                        {
                            break;
                        }
                    }
                }

                if (lineNode == null)
                {
                    return familyContainer;
                }
            }

            string fileName = lineNode.InnerText;
            // The folder is recomputed from the names, so it must come out as GetContainerPathName
            // did when the container was saved.
            familyContainer = ReadFamilyContainer(GetContainerPathName(familyName, typeName, culture, standardName), fileName);

            return familyContainer;
        }

        /// <summary>
        /// Picks a representative container for a type without looking at codes or identifiers: the
        /// middle child of the first Type node with that name.
        /// </summary>
        public FamilyContainer GetMidFamilyFromStore(string familyName, string typeName)
        {
            FamilyContainer familyContainer = null;
            if (string.IsNullOrEmpty(familyName) ||
                string.IsNullOrEmpty(typeName))
            {
                return familyContainer;
            }

            if (m_indexXML == null)
            {
                m_indexXML = GetIndexDocument();
            }

            XmlNode rootNode = m_indexXML.SelectSingleNode("//RalneFen.MEP/Families");
            if (rootNode == null)
            {
                return familyContainer;
            }

            XmlNode typeNode = rootNode.SelectSingleNode(string.Format("Family[@name={0}]/Type[@name={1}]", ToXPathLiteral(familyName), ToXPathLiteral(typeName)));
            if (typeNode == null || !typeNode.HasChildNodes)
            {
                return familyContainer;
            }

            // Example: 5 children give index 2 (the third), 4 give index 1 (the second), 1 gives
            // index 0.
            XmlNode lineNode = typeNode.ChildNodes.Item((typeNode.ChildNodes.Count - 1) / 2);
            if (lineNode == null)
            {
                return familyContainer;
            }

            string fileName = lineNode.InnerText;
            // Uses the helper's own culture and standard for the folder, not per-call values.
            familyContainer = ReadFamilyContainer(GetContainerPathName(familyName, typeName, m_culture, m_standardName), fileName);

            return familyContainer;
        }

        /// <summary>
        /// Serializes the container as indented JSON and writes it to pathName/fileName on disk, or
        /// adds it to the cached archive in zip mode.
        /// </summary>
        protected bool SaveFamilyContainer(FamilyContainer familyContainer, string pathName, string fileName, bool overwrite = true)
        {
            bool success = false;
            if (familyContainer == null)
            {
                return success;
            }

            FamilyContainer familyContainerToSave = null;
            // With a ProductSource set, a value clone with PartJSON cleared is written, so the
            // caller's container keeps its PartJSON.
            if (familyContainer.ProductSource != null)
            {
                familyContainerToSave = familyContainer.CloneValues();
                familyContainerToSave.PartJSON = null;
            }
            else
            {
                familyContainerToSave = familyContainer;
            }

            string familyContainerJSON = JsonConvert.SerializeObject(familyContainerToSave, Newtonsoft.Json.Formatting.Indented);
            if (string.IsNullOrEmpty(familyContainerJSON))
            {
                return success;
            }

            if (!m_toZipFile)
            {
                // create directory if needed
                string fullName = Path.Combine(pathName, fileName);
                // CreateDirectory builds the whole folder chain and does nothing when it already
                // exists.
                Directory.CreateDirectory(pathName);
                m_lastContainerFullName = fullName;

                // create/overwrite
                if (File.Exists(fullName))
                {
                    // With overwrite false an existing file is left untouched and the method
                    // returns false.
                    if (overwrite)
                    {
                        File.Delete(fullName);
                    }
                    else
                    {
                        return success;
                    }
                }

                // Any exception from opening or writing the file leaves success false.
                try
				{
                    StreamWriter sw = new StreamWriter(fullName);
                    sw.Write(familyContainerJSON);
                    sw.Close();

                    success = true;
				}
				catch (Exception)
                {}
            }
            else
            {
                // Zip mode does not consult overwrite; AddFamilyContainerToZip keeps an existing
                // entry of the same name.
                success = AddFamilyContainerToZip(familyContainerJSON, pathName, fileName);
            }

            return success;
        }

        /// <summary>
        /// Returns null when the file is missing or empty; JSON parse errors are not caught and
        /// reach the caller.
        /// </summary>
        private FamilyContainer ReadFamilyContainer(string pathName, string fileName)
        {
            FamilyContainer familyContainer = null;

            string fullName = Path.Combine(pathName, fileName);
            if (!File.Exists(fullName))
            {
                return familyContainer;
            }

            StreamReader sr = new StreamReader(fullName);
            string familyContainerJSON = sr.ReadToEnd();
            sr.Close();
            if (string.IsNullOrEmpty(familyContainerJSON))
            {
                return familyContainer;
            }

            familyContainer = JsonConvert.DeserializeObject<FamilyContainer>(familyContainerJSON);

            return familyContainer;
        }

        /// <summary>
        /// Same reading rules as the path-based overload, for a file the caller already holds as
        /// FileInfo.
        /// </summary>
        public FamilyContainer ReadFamilyContainer(FileInfo fileInfo)
        {
            FamilyContainer familyContainer = null;
            if (fileInfo == null || !fileInfo.Exists)
            {
                return familyContainer;
            }

            StreamReader sr = new StreamReader(fileInfo.FullName);
            string familyContainerJSON = sr.ReadToEnd();
            sr.Close();
            if (string.IsNullOrEmpty(familyContainerJSON))
            {
                return familyContainer;
            }

            familyContainer = JsonConvert.DeserializeObject<FamilyContainer>(familyContainerJSON);

            return familyContainer;
        }

        /// <summary>
        /// Returns the cached archive, or creates one with UTF-8 entry names and the highest
        /// compression level.
        /// </summary>
        private ZipFile CreateZipFile()
        {
            if (m_zipFile != null)
            {
                return m_zipFile;
            }

            m_zipFile = new ZipFile(System.Text.Encoding.UTF8);
            m_zipFile.CompressionLevel = Ionic.Zlib.CompressionLevel.Level9;
            return m_zipFile;
        }

        private bool AddFamilyContainerToZip(string familyContainerJSON, string pathName, string fileName)
        {
            bool success = false;
            if (string.IsNullOrEmpty(familyContainerJSON))
            {
                return success;
            }

            var zipFile = CreateZipFile();

            string fullName = Path.Combine(pathName, fileName);
            // Archive entry names use forward slashes, so separators from Path.Combine become "/".
            // The names carry the full folder from GetContainerPathName, store location included.
            fullName = fullName.Replace("\\", "/");

            // The first entry for a name wins; later containers with the same name are not added.
            if (!zipFile.ContainsEntry(fullName))
            {
                zipFile.AddEntry(fullName, System.Text.Encoding.UTF8.GetBytes(familyContainerJSON));
            }

            success = (zipFile != null);

            return success;
        }

        /// <summary>
        /// Writes every entry of the cached archive to a fresh memory stream and rewinds it to 0 so
        /// the caller reads from the start; with nothing added an empty archive is written. Each
        /// call replaces m_zipFileStream.
        /// </summary>
        public MemoryStream SaveZipToStream()
        {
            var zipFile = CreateZipFile();

            m_zipFileStream = new MemoryStream();
            m_zipFileStream.Seek(0, SeekOrigin.Begin);

            zipFile.Save(m_zipFileStream);

            m_zipFileStream.Seek(0, SeekOrigin.Begin);

            return m_zipFileStream;
        }

        /// <summary>
        /// Unpacks an archive made by this helper into the store folder and merges its index into
        /// the local index. Returns false without extracting when the index entry is missing or
        /// empty, or when any entry would land outside the store folder.
        /// </summary>
        public bool AddZippedStoreToLocal(string zipFileName, bool copyStoreVersion = false)
        {
            bool success = false;

            if (string.IsNullOrEmpty(zipFileName))
            {
                return success;
            }

            if (!File.Exists(zipFileName))
            {
                return success;
            }

            using (var zipFile = new ZipFile(zipFileName))
            {
                MemoryStream zipDocumentStream = new MemoryStream();
                // The index must sit at the archive root under the m_storeIndexFile name.
                if (!zipFile.ContainsEntry(m_storeIndexFile))
                {
                    return success;
                }

                ZipEntry ze = zipFile[m_storeIndexFile];
                ze.Extract(zipDocumentStream);
                if (zipDocumentStream == null || zipDocumentStream.Length.Equals(0))
                {
                    return success;
                }

                // Extract leaves the position at the end; both index loads below read this stream
                // from the start.
                zipDocumentStream.Seek(0, SeekOrigin.Begin);

                // Removing the entry from the open archive object keeps ExtractAll from writing
                // the archived index over the local one; the index arrives through the stream
                // instead.
                zipFile.RemoveEntry(m_storeIndexFile);
                // The trailing separator makes the prefix test exact, so for a root folder "lib" a
                // path in "libX" does not pass.
                string storeRoot = Path.GetFullPath(this.m_storeLocation).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (ZipEntry entry in zipFile.Entries)
                {
                    // GetFullPath resolves ".." segments, so an entry such as "../x.json" resolves
                    // outside the root and the whole import is refused.
                    string entryPath = Path.GetFullPath(Path.Combine(this.m_storeLocation, entry.FileName));
                    if (!entryPath.StartsWith(storeRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        return success;
                    }
                }
                // Existing container files with the same relative path are overwritten without
                // prompting.
                zipFile.ExtractAll(this.m_storeLocation, ExtractExistingFileAction.OverwriteSilently);

                // Reloading picks up the disk index for the current culture and standard; leaving
                // zip mode makes SaveIndexDocument write to disk from here on.
                m_indexXML = GetIndexDocument();
                m_toZipFile = false;

                string indexPathName = Path.Combine(m_storeLocation, m_storeIndexFile);
                // When no index file exists at the root path, the archived index is taken whole
                // instead of merged.
                if (!File.Exists(indexPathName))
                {
                    // de eerste
                    SaveIndexDocument();

                    // Load replaces the whole content of m_indexXML with the archived index, which
                    // is then written to the root path.
                    m_indexXML.Load(zipDocumentStream);
                    m_indexXML.Save(indexPathName);

                    success = true;

                    return success;
                }

                // merge index document
                XmlDocument newIndexXML = new XmlDocument();
                newIndexXML.XmlResolver = null;
                newIndexXML.Load(zipDocumentStream);

                // copyStoreVersion also carries the storeversion attribute across to the local
                // index.
                MergeNewDocument(newIndexXML, copyStoreVersion);

                success = SaveIndexDocument();
            }

            return success;
        }

        /// <summary>
        /// Builds the FC attribute keys from connection sizes: C1, C2 and so on for each numbered
        /// connection until the first number without a size, plus hk for a nonzero angle.
        /// </summary>
        private Dictionary<string, string> GetIdentifiers(FamilyContainer familyContainer)
        {
            Dictionary<string, string> identifiers = new Dictionary<string, string>();
            if (familyContainer == null)
            {
                return null;
            }

            string key, value;
            int counter = 1;
            bool contFound = true;
            do
            {
                // Per connection the first present of con n_DN, con n_DN_Duct, con n_WN_Duct and
                // con n_WN_Cable Tray is used; when none exists the last name is looked up, comes
                // back empty and ends the loop.
                key = string.Format("con {0}_DN", counter);
                if (!familyContainer.ParameterValues.ContainsKey(key))
                {
                    key = string.Format("con {0}_DN_Duct", counter);
                    if (!familyContainer.ParameterValues.ContainsKey(key))
                    {
                        key = string.Format("con {0}_WN_Duct", counter);
                        if (!familyContainer.ParameterValues.ContainsKey(key))
                        {
                            key = string.Format("con {0}_WN_Cable Tray", counter);
                        }
                    }
                }

                value = GetParameterValue(familyContainer.ParameterValues, key);
                if (string.IsNullOrEmpty(value))
                {
                    contFound = false;
                    break;
                }

                // Rectangular sizes join width and height: con 1_WN_Duct 400 and con 1_HN_Duct 200
                // give C1=400x200.
                if (key.Contains("_WN_Duct"))
                {
                    key = string.Format("con {0}_HN_Duct", counter);
                    value += "x" + GetParameterValue(familyContainer.ParameterValues, key);
                }
                else if (key.Contains("_WN_Cable Tray"))
                {
                    key = string.Format("con {0}_HN_Cable Tray", counter);
                    value += "x" + GetParameterValue(familyContainer.ParameterValues, key);
                }

                identifiers.Add("C" + counter.ToString(), value);

                counter++;
            }
            while (contFound);

            // add angle
            value = GetParameterValue(familyContainer.ParameterValues, "hoek");
            // A missing angle or "0" adds no hk key.
            if (!string.IsNullOrEmpty(value) && !value.Equals("0"))
            {
                // Both "." and "," are read as the decimal separator: "22.5" becomes "22,5" and
                // parses with the comma format to 22.5. Text that does not parse throws
                // FormatException.
                double angle = Convert.ToDouble(value.Replace(".", ","), new NumberFormatInfo { NumberDecimalSeparator = "," });
                // Angles above 90 are folded: 135 becomes 45, so 135 and 45 produce the same hk
                // value.
                if (angle > 90)
                {
                    angle = 180 - angle;
                }

                // The angle is formatted with the current culture.
                identifiers.Add("hk", angle.ToString());
            }

            return identifiers;
        }

        /// <summary>
        /// Delegates to the name-based overload with the container's own names, culture and
        /// standard.
        /// </summary>
        private string GetContainerPathName(FamilyContainer familyContainer)
        {
            string pathName = string.Empty;
            if (familyContainer == null)
            {
                return pathName;
            }

            return GetContainerPathName(familyContainer.FamilyName, familyContainer.TypeName, familyContainer.Culture, familyContainer.StandardName);
        }

        /// <summary>
        /// A type name over 50 characters becomes its first 40 characters plus its string hash.
        /// The hash is the one the 64-bit .NET Framework gives, so folder names are the same on
        /// every runtime and match stores saved by the host.
        /// </summary>
        private string GetContainerPathName(string familyName, string typeName, string culture, string standardName)
        {
            string pathName = string.Empty;

            if (string.IsNullOrEmpty(familyName) ||
                string.IsNullOrEmpty(typeName))
            {
                return pathName;
            }

            // Example: a 60-character name becomes its first 40 characters, a space and the signed
            // hash of the full name.
            if (typeName.Length > 50)
            {
                // need to shorten
                typeName = string.Format("{0} {1}", typeName.Substring(0, 40), GetTypeNameHash(typeName).ToString());
            }

            // consider culture
            var prefix = GetPathPrefix(string.IsNullOrEmpty(culture) ? m_culture : culture,
                                       string.IsNullOrEmpty(standardName) ? m_standardName : standardName);

            // Layout is store root, optional prefix, Store, family, type. Double quotes become
            // apostrophes first, and the default illegal-character list, which includes the
            // apostrophe, then turns both into "_".
            pathName = Path.Combine(string.IsNullOrEmpty(prefix) ? m_storeLocation : Path.Combine(m_storeLocation, prefix), Path.Combine("Store", Util.ReplaceIllegalChars(familyName), Util.ReplaceIllegalChars(typeName.Replace("\"", "'"))));

            return pathName;
        }

        /// <summary>
        /// Builds the container file name from type name, sizes, angle and druktrap. Example:
        /// fitting type "Bocht" with con 1_DN 110, con 2_DN 110, hoek 45 and druktrap_code 10 gives
        /// "Bocht 110x110 45° PN10.json"; with dimensionsOnly true the prefix, hash and extension
        /// drop out, giving "110x110 45° PN10".
        /// </summary>
        public string GetContainerFileName(FamilyContainer familyContainer, bool dimensionsOnly = false)
        {
            if (familyContainer == null || string.IsNullOrEmpty(familyContainer.TypeName))
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            // type to start of name
            if (!dimensionsOnly && familyContainer.TypeName.Length <= 50)
            {
                // This list omits the apostrophe, so double quotes turned into apostrophes stay in
                // the file name.
                sb.Append(Util.ReplaceIllegalChars(familyContainer.TypeName.Replace("\"", "'"), "\\<>/?:;*|,=\"") + " ");
            }

            if (familyContainer.IsFitting)
            {
                int dimensionCounter = 1;
                bool hasDimensions = true;
                bool addedDefaultDescr = true;
                // Families whose name starts with "57" read the _Duct size parameters instead.
                string ductType = familyContainer.FamilyName.StartsWith("57") ? "_Duct" : "";
                do
                {
                    string parameterName = string.Format("con {0}_DN{1}", dimensionCounter, ductType);
                    string dimensionValue = GetParameterValue(familyContainer.ParameterValues, parameterName);
                    if (string.IsNullOrEmpty(dimensionValue))
                    {
                        hasDimensions = false;
                        break;
                    }

                    if (dimensionCounter > 1)
                    {
                        sb.Append("x");
                    }

                    sb.Append(dimensionValue);

                    addedDefaultDescr = false;

                    dimensionCounter++;
                }
                while (hasDimensions);

                // afmetingomschrijving is used only when no con 1 size exists; its spaces are
                // removed.
                if (addedDefaultDescr && familyContainer.ParameterValues.ContainsKey("afmetingomschrijving") &&
                    !string.IsNullOrEmpty(familyContainer.ParameterValues["afmetingomschrijving"].Trim()))
                {
                    sb.Append(familyContainer.ParameterValues["afmetingomschrijving"].Replace(" ", "").Replace("\"", "'"));
                }
            }

            // hoek
            if (familyContainer.ParameterValues.ContainsKey("hoek"))
            {
                // The raw hoek value is used, not folded as in GetIdentifiers, so 135 and 45 give
                // different file names; a present "0" still adds " 0°".
                sb.AppendFormat(" {0}°", familyContainer.ParameterValues["hoek"].Replace(" ", ""));
            }

            // druktrap
            var druktrapDescr = GetParameterValue(familyContainer.ParameterValues, "druktrap_code");
            if (!string.IsNullOrEmpty(druktrapDescr))
            {
                sb.AppendFormat(" PN{0}", druktrapDescr);
            }

            // ProductSource.ID is only a fallback when nothing else produced text, which can
            // happen for long type names or dimensionsOnly.
            if (sb.Length.Equals(0) && familyContainer.ProductSource != null)
            {
                sb.Append(familyContainer.ProductSource.ID);
            }

            if (sb.Length > 0)
            {
                if (!dimensionsOnly)
                {
                    if (familyContainer.TypeName.Length > 50)
                    {
                        // need to shorten
                        sb.AppendFormat(" {0}", GetTypeNameHash(familyContainer.TypeName));
                    }

                    sb.Append(".json");
                }
            }
            else
            {
                // An empty string, not null, means no name could be built.
                return "";
            }

            return Util.ReplaceIllegalChars(sb.ToString(), "\\<>/?:;*|,=\"");
        }

        /// <summary>
        /// The 64-bit .NET Framework string hash, computed here because string.GetHashCode differs
        /// between runtimes and processes.
        /// </summary>
        private static int GetTypeNameHash(string typeName)
        {
            // Two accumulators take the characters at even and odd indices in turn; unchecked lets
            // shifts and the multiply wrap, and a NUL character ends the scan. The result can be
            // negative, giving a leading "-" in names.
            int hash1 = 5381, hash2 = 5381;
            for (int i = 0; i < typeName.Length && typeName[i] != '\0'; i++)
            {
                if (i % 2 == 0) hash1 = unchecked(((hash1 << 5) + hash1) ^ typeName[i]);
                else hash2 = unchecked(((hash2 << 5) + hash2) ^ typeName[i]);
            }

            return unchecked(hash1 + hash2 * 1566083941);
        }

        /// <summary>
        /// Returns an empty string for an empty name or a missing key, so callers can test the
        /// result with IsNullOrEmpty.
        /// </summary>
        private string GetParameterValue(Dictionary<string, string> parameterValues, string parameterName)
        {
            string parameterValue = string.Empty;
            if (string.IsNullOrEmpty(parameterName))
            {
                return parameterValue;
            }

            if (!parameterValues.ContainsKey(parameterName))
            {
                return parameterValue;
            }

            parameterValue = parameterValues[parameterName];
            return parameterValue;
        }

        /// <summary>
        /// Quotes a value as an XPath 1.0 literal, which has no escape syntax: single quotes when
        /// it has no apostrophe, double quotes when it has no double quote, else concat. Example:
        /// a'b"c gives concat('a', "'", 'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null) return "''";
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// nl and en cultures and the ralnefen and galritra standards use the root store; any other
        /// value adds a subfolder, for example "de-DE\\" (with the platform's separator).
        /// </summary>
        private string GetPathPrefix(string culture, string standardName)
        {
            // Both parts can apply: culture "de-DE" with standard "x" gives "de-DE", a separator,
            // "x" and a separator. The prefix tests are case-sensitive.
            var prefix = string.Empty;
            if (!string.IsNullOrEmpty(culture) && !culture.StartsWith("nl") && !culture.StartsWith("en"))
            {
                prefix += culture + Path.DirectorySeparatorChar;
            }

            if (!string.IsNullOrEmpty(standardName) && !standardName.StartsWith("ralnefen") && !standardName.StartsWith("galritra"))
            {
                prefix += standardName + Path.DirectorySeparatorChar;
            }

            return prefix;
        }

        /// <summary>
        /// Loads the prefixed index, otherwise the root index, otherwise builds an empty
        /// RalneFen.MEP/Families skeleton, so later XPath lookups find a root.
        /// </summary>
        private XmlDocument GetIndexDocument()
        {
            XmlDocument indexDocument = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities.
            indexDocument.XmlResolver = null;

            // Uses the helper's own culture and standard, never a container's.
            var prefix = GetPathPrefix(m_culture, m_standardName);

            var indexPath = string.IsNullOrEmpty(prefix) ? Path.Combine(m_storeLocation, m_storeIndexFile) : Path.Combine(m_storeLocation, prefix, m_storeIndexFile);
            if (File.Exists(indexPath))
            {
                indexDocument.Load(indexPath);
            }
            else if (!string.IsNullOrEmpty(prefix))
            {
                // try standard store
                indexPath = Path.Combine(m_storeLocation, m_storeIndexFile);
                if (File.Exists(indexPath))
                {
                    indexDocument.Load(indexPath);
                }
            }

            // When neither file exists the document is still empty and gets the skeleton.
            if (!indexDocument.HasChildNodes)
            {
                XmlElement ralnefenElement = indexDocument.CreateElement("RalneFen.MEP");
                ralnefenElement.SetAttribute("version", "1.0");
                XmlElement familiesElement = indexDocument.CreateElement("Families");
                ralnefenElement.AppendChild(familiesElement);

                indexDocument.AppendChild(ralnefenElement);
            }

            return indexDocument;
        }

        /// <summary>
        /// Writes the index to the prefixed or root path on disk, or in zip mode adds it as the
        /// root entry of the cached archive.
        /// </summary>
        public bool SaveIndexDocument()
        {
            bool success = false;

            if (m_indexXML == null)
            {
                return success;
            }

            var prefix = GetPathPrefix(m_culture, m_standardName);

            if (!m_toZipFile)
            {
                string fullName = string.IsNullOrEmpty(prefix) ? Path.Combine(m_storeLocation, m_storeIndexFile) : Path.Combine(m_storeLocation, prefix, m_storeIndexFile);

                // Creates the prefix folder when the first index for it is saved.
                Directory.CreateDirectory(Path.GetDirectoryName(fullName));

                m_indexXML.Save(fullName);
            }
            else
            {
                var zipFile = CreateZipFile();

                MemoryStream ms = new MemoryStream();
                m_indexXML.Save(ms);
                string zipPathName = m_storeIndexFile;
                // Rewound so the entry content starts at the beginning of the written index.
                ms.Seek(0, SeekOrigin.Begin);
                zipFile.AddEntry(zipPathName, ms);
            }

            return true;
        }

        /// <summary>
        /// Reads storeversion from the index root element; the fixed default applies when it is
        /// absent or empty, and malformed text throws from the Version constructor.
        /// </summary>
        public System.Version GetStoreBaseVersion()
        {
            Version version = new Version("5.2.1.0");

            if (m_indexXML == null)
            {
                m_indexXML = GetIndexDocument();
            }

            XmlAttribute storeVersionAttribute = m_indexXML.SelectSingleNode("//RalneFen.MEP").Attributes["storeversion"];
            if (storeVersionAttribute == null)
            {
                return version;
            }

            string versionString = storeVersionAttribute.Value;
            if (string.IsNullOrEmpty(versionString))
            {
                return version;
            }

            version = new Version(versionString);

            return version;
        }

        /// <summary>
        /// Downloads the version text; network errors reach the caller, and an empty body keeps the
        /// fixed default.
        /// </summary>
        public System.Version GetOnlineVersion()
        {
            Version version = new Version("5.2.0.0");

            var webClient = new System.Net.WebClient();

            // The store container sits beside the base blob's container (by default
            // https://contentstore.example/store/ContentStore.ver).
            string versionURL = new Uri(new Uri(RalneFen.General.Global.BlobSettings.BaseBlob), "../store/ContentStore.ver").ToString();
            string versionString = "";
            versionString = webClient.DownloadString(versionURL);
            if (!string.IsNullOrEmpty(versionString))
            {
                version = new Version(versionString);
            }

            return version;
        }

        private bool MergeNewDocument(XmlDocument xmlToMerge, bool copyStoreVersion = false)
        {
            bool success = false;
            if (xmlToMerge == null)
            {
                return success;
            }

            XmlNode targetNode = m_indexXML.SelectSingleNode("//RalneFen.MEP");
            XmlNode sourceNode = xmlToMerge.SelectSingleNode("//RalneFen.MEP");

            // A source index without storeversion falls back to GetOnlineVersion, so copying can
            // need network access.
            if (copyStoreVersion)
            {
                XmlAttribute storeVersionAttribute = sourceNode.Attributes["storeversion"];
                string storeVersion = string.Empty;
                if (storeVersionAttribute == null)
                {
                    storeVersion = GetOnlineVersion().ToString();
                }
                else
                {
                    storeVersion = storeVersionAttribute.Value;
                }

                XmlAttribute storeVersionAttr = targetNode.Attributes["storeversion"];
                if (storeVersionAttr != null)
                {
                    storeVersionAttr.Value = storeVersion;
                }
                else
                {
                    storeVersionAttr = m_indexXML.CreateAttribute("storeversion");
                    storeVersionAttr.Value = storeVersion;
                    targetNode.Attributes.Append(storeVersionAttr);
                }
            }

            XmlNode targetFamilyNode = m_indexXML.SelectSingleNode("//RalneFen.MEP/Families");
            XmlNode sourceFamilyNode = xmlToMerge.SelectSingleNode("//RalneFen.MEP/Families");
            if (sourceFamilyNode == null)
            {
                return success;
            }

            // The whole Families subtree of the incoming index is merged into the local Families
            // node.
            success = DeepCloneNode(sourceFamilyNode, targetFamilyNode);

            return success;
        }

        /// <summary>
        /// Merges source children into the target recursively; returns true when any node was added
        /// or any text copied.
        /// </summary>
        private bool DeepCloneNode(XmlNode sourceNode, XmlNode targetNode)
        {
            bool success = false;
            if (sourceNode == null || targetNode == null)
            {
                return success;
            }

            // childnodes
            foreach (XmlNode childNode in sourceNode.ChildNodes)
            {
                // A text child replaces the target's text, so for a matching FC the incoming file
                // name wins.
                if (childNode.NodeType == XmlNodeType.Text)
                {
                    targetNode.InnerText = childNode.Value;
                    success = true;
                    continue;
                }

                // named node
                StringBuilder attrList = new StringBuilder("[");
                // Each element is matched by name and all its attributes, e.g. Type[@name='X' and
                // @uitv='A' and @drukt='B']; a target with extra attributes still matches.
                foreach (XmlAttribute attr in childNode.Attributes)
                {
                    if (attrList.Length > 1)
                    {
                        attrList.Append(" and ");
                    }
                    attrList.AppendFormat("@{0}={1}", attr.Name, ToXPathLiteral(attr.Value));
                }
                attrList.Append("]");

                string xpath = childNode.Name;
                // A length over 2 means at least one attribute sits between "[" and "]"; otherwise
                // the name alone matches the first element of that name.
                if (attrList.Length > 2)
                {
                    xpath += attrList.ToString();
                }

                XmlNode newTarget = targetNode.SelectSingleNode(xpath);
                if (newTarget == null)
                {
                    // Unmatched elements are imported with their whole subtree; ImportNode is
                    // needed because nodes of another XmlDocument cannot be appended directly.
                    newTarget = m_indexXML.ImportNode(childNode, true);
                    targetNode.AppendChild(newTarget);
                    success = true;
                }
                else
                {
                    // The OR keeps a true from earlier siblings.
                    success = DeepCloneNode(childNode, newTarget) | success;
                }
            }

            return success;
        }
    }
}
