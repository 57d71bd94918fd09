using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using System.Linq;
using RalneFen.Logging;
using RalneFen.General.Resources;
using System.IO;
using System.Drawing;
using System.Globalization;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.Util;
using RalneFen.CloudServices;
using RalneFen.Revit20xx;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// A helper class for family related functions in Revit.
    /// </summary>
    public class FamilyLoader
    {
        /// <summary>
        /// Captured once in the constructor from the active UI document; every lookup and load
        /// targets this document, even if another document becomes active later.
        /// </summary>
        private Autodesk.Revit.DB.Document m_document;
        private Autodesk.Revit.ApplicationServices.Application m_revit;
        private UIDocument m_uiDocument;
        public bool DoLoadFromContentLab { get; set; }
        /// <summary>
        /// Types loaded or found for the current family. The LoadFamily overloads swap in a fresh
        /// list when the cached family is dropped, and GetSymbolFromFamily(Family, string) replaces
        /// it with every type of the family it searches.
        /// </summary>
        private IList<FamilySymbol> m_loadedSymbols = new List<FamilySymbol>();
        /// <summary>
        /// Type names to load from the .rfa file. FamilyTypes2Add replaces it with the dialog
        /// selection, other paths append the requested symbol name, and
        /// LoadSpecifiedFamilyTypesFromDisk reverses it in place before loading.
        /// </summary>
        private List<string> m_familyTypes2Add;
        /// <summary>
        /// Full paths of family files found to be newer than the copy in the project. Each path is
        /// added at most once and nothing in this class removes entries, so clearing the list is
        /// left to the caller.
        /// </summary>
        private IList<string> m_familiesToReload = new List<string>();
        /// <summary>
        /// Last family found or loaded. FamilyExists, LoadFamilySymbol and LoadFamily(string) all
        /// write it, and a failed LoadFamily(string) sets it to null through the out argument.
        /// </summary>
        private Family m_loadedFamily;
        private bool m_silentFamilyOverwrite;
        /// <summary>
        /// Starts as true. When false, LoadFamily skips the cloud blob comparison for a family
        /// already in the project but still compares against a user-content file or a local content
        /// path.
        /// </summary>
        private bool m_doCheckCloudVersion = true;

        private Document WorkingDocument
        {
            get { return m_document; }
        }
        /// <summary>
        /// Setting this to null makes the next LoadFamily or LoadSimpleFamily call look the family
        /// up again by name through FamilyExists.
        /// </summary>
        public Family LoadedFamily
        {
            get { return m_loadedFamily; }
            set { m_loadedFamily = value; }
        }

        public IList<FamilySymbol> LoadedSymbols
        {
            get { return m_loadedSymbols; }
        }

        /// <summary>
        /// Set when a second family for a family placement is loaded. When set to true no dialog is shown when overwriting the familyname.
        /// </summary>
        public bool SilentFamilyOverwrite
        {
            get { return m_silentFamilyOverwrite; }
            set { m_silentFamilyOverwrite = value; }
        }

        public IList<string> FamiliesToReload
        {
            get { return m_familiesToReload; }
            set { m_familiesToReload = value; }
        }
      
        /// <summary>
        /// Gets or sets the error message from the loading
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets to check cloud version date. If set to false, the check for a new familyversion will not be triggered..
        /// </summary>
        public bool DoCheckCloudVersion
        {
            get { return m_doCheckCloudVersion; }
            set { m_doCheckCloudVersion = value; }
        }

        /// <summary>
        /// Needs an open active UI document, because the document is read from it right away. The
        /// Revit version number is pushed to CloudStore before any download, and
        /// DoLoadFromContentLab starts false, so downloads use the default connection until a
        /// caller sets it.
        /// </summary>
        public FamilyLoader(UIApplication uiApp)
        {
            m_revit = uiApp.Application;
            m_uiDocument = uiApp.ActiveUIDocument;
            m_document = m_uiDocument.Document;
            CloudStore.RevitVersion = m_revit.VersionNumber;
            DoLoadFromContentLab = false;
        }

        /// <summary>
        /// Determines whether the specified family exists in the document.
        /// </summary>
        /// <param name="familyName">Name of the family.</param>
        /// <returns>
        ///   <c>true</c> if the specified family exists; otherwise, <c>false</c>.
        /// </returns>
        public bool FamilyExists(string familyName)
        {
            bool returnValue = false;

            if (string.IsNullOrEmpty(familyName))
            {
                return returnValue;
            }

            // Only a lower-case ".rfa" suffix is stripped, so "Valve.rfa" is compared as "Valve"
            // while "Valve.RFA" is compared unchanged and will not match a family named "Valve".
            if (familyName.EndsWith(".rfa"))
            {
                familyName = Path.GetFileNameWithoutExtension(familyName);
            }

            try
            {
                FilteredElementCollector collector = GetElementsOfType(typeof(Family), m_document);
                ElementClassFilter classFilter = new ElementClassFilter(typeof(Family));
                collector.WherePasses(classFilter);
                // ToList never yields null, so the check below only ever acts on the empty case.
                List<Family> families = collector.Where(element => element.Name == familyName).Cast<Family>().ToList();

                if (families == null || families.Count == 0)
                {
                    return returnValue;
                }

                m_loadedFamily = families.First();
                returnValue = m_loadedFamily != null;
            }
            catch (Exception ex)
            {
                // Any exception from the collector is logged and the method returns false, so
                // callers treat the family as absent and go on to load it from disk or the cloud.
                RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Loads the family.
        /// </summary>
        /// <param name="familyFolder">The family folder.</param>
        /// <param name="familyName">Name of the family.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="standardName">Name of the standard.</param>
        /// <returns></returns>
        public FamilySymbol LoadFamily(string familyFolder, string familyName, string culture, string standardName)
        {
            return LoadFamily(familyFolder, familyName, string.Empty, culture, standardName, true);
        }

        /// <summary>
        /// Loads the family.
        /// </summary>
        /// <param name="blobContainerUrl">Name of the BLOB container URL.</param>
        /// <param name="familyName">Name of the family.</param>
        /// <param name="symbolName">Name of the symbol.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="standardName">Name of the standard.</param>
        /// <param name="useTypeCatalog">if set to <c>true</c> [use type catalog].</param>
        /// <returns></returns>
        public FamilySymbol LoadFamily(string blobContainerUrl, string familyName, string symbolName, string culture, string standardName, bool useTypeCatalog = true)
        {
            FamilySymbol familySymbol = null;
            Family family = null;
            // Example: " Valve " gives familyName "Valve" and completeName "Valve.rfa";
            // "Valve.rfa" gives the same pair, because the suffix is cut only from familyName.
            familyName = familyName.Trim();
            string completeName = familyName.Trim();

            if (familyName.EndsWith(".rfa"))
            {
                familyName = familyName.Substring(0, familyName.Length - 4);
            }
            else
            {
                completeName = completeName + ".rfa";
            }

            // The cached family is kept only while Revit still holds it and its name equals the
            // request; otherwise it is dropped together with its type list. With no cached family
            // the type list is cleared too, so types from an earlier call are never returned for a
            // new family.
            if (m_loadedFamily != null)
            {
                if (!m_loadedFamily.IsValidObject || !m_loadedFamily.Name.Equals(familyName))
                {
                    m_loadedFamily = null;
                    m_loadedSymbols = new List<FamilySymbol>();
                }
            }
            else
            {
                m_loadedSymbols = new List<FamilySymbol>();
            }

            ErrorMessage = string.Empty;

            // The temp folder is the default download target; it is replaced below when the
            // location is an existing file under the user content path.
            string localFolder = Global.tempPath;
            string localFileName = Path.Combine(localFolder, completeName);
            bool localFamilyFileExists = false;
            // An existing file under the user content path is used in place: localFileName becomes
            // that path and localFolder becomes the text before its last backslash.
            // localFamilyFileExists later selects the local file date check over the cloud check.
            if (!string.IsNullOrEmpty(blobContainerUrl) && blobContainerUrl.StartsWith(Global.UserContentPath))
            {
                if (File.Exists(blobContainerUrl))
                {
                    localFamilyFileExists = true;
                    localFileName = blobContainerUrl;
                    localFolder = blobContainerUrl.Substring(0, blobContainerUrl.LastIndexOf(@"\"));
                }
            }

            // An empty location falls back to the default blob container; its placeholders stay in
            // the text until the replacements below.
            string defaultBlobContainerUrl = Global.BlobSettings.MIDENOBlob + "%rvtversion%/" + Global.GetCultureSubPath();
            if (string.IsNullOrEmpty(blobContainerUrl)) blobContainerUrl = defaultBlobContainerUrl;

            // A location ending in .rfa (any case) that contains forward slashes is cut back to
            // its folder, e.g. "a/b/Valve.rfa" becomes "a/b". Backslash paths pass through whole.
            if (blobContainerUrl.EndsWith(".rfa", true, CultureInfo.CurrentCulture) && blobContainerUrl.Contains("/"))
            {
                blobContainerUrl = blobContainerUrl.Substring(0, blobContainerUrl.LastIndexOf('/'));
            }

            if (string.IsNullOrEmpty(culture))
            {
                culture = Global.Language;
            }

            // Placeholders are filled in: %rvtversion%, %culture%, %uobblob% and %contentblob%.
            // %standard% becomes the standard name plus a slash, e.g. "EN" gives "EN/", or
            // disappears when no standard is given.
            string actualUri = Path.Combine(blobContainerUrl, completeName).Replace("%rvtversion%", RvtVersion.RevitVersionNumber).Replace("%culture%", culture)
                .Replace("%uobblob%", Global.BlobSettings.MIDENOBlob).Replace("%contentblob%", Global.BlobSettings.ContentBlob);
            actualUri = actualUri.Replace("%standard%", string.IsNullOrEmpty(standardName) ? "" : standardName + "/");

            // A new CloudStore is created for each call; the content lab connection is set only
            // when DoLoadFromContentLab is true.
            CloudStore cloudStore = new CloudStore();
            if (DoLoadFromContentLab) cloudStore.SetContentLabConnection();

            bool doLoadFilesFromDisk = false;

            // A cached family counts as present without querying the document; otherwise
            // FamilyExists both checks for the family and caches it.
            bool familyExists = (m_loadedFamily != null);
            if (!familyExists) familyExists = FamilyExists(familyName);
            if (!familyExists)
            {
                // Without a copy at localFileName, an "http" location is downloaded into
                // localFolder, and any other location is used directly when it names an existing
                // file.
                if (!File.Exists(localFileName))
                {
                    if (actualUri.ToLower().StartsWith("http"))
                    {
                        Uri cloudUri = new Uri(actualUri);
                        // A failed download ends the call at once with the download error message,
                        // before any load or type selection.
                        if (!cloudStore.GetFileFromCloud(cloudUri , completeName, localFolder))
                        {
                            ErrorMessage = string.Format(RalneFenResourceManager.GetResourceString("ErrorDownloadingFile"), completeName);
                            return familySymbol;
                        }
                    }
                    else if (File.Exists(actualUri))
                    {
                        localFileName = actualUri;
                        localFolder = actualUri.Substring(0, actualUri.LastIndexOf(@"\"));
                    }
                   
                    // Only a family fetched or found in this branch is recorded as
                    // version-checked; one loaded from an existing temp copy is not, so a later
                    // call can still date-check it.
                    if (File.Exists(localFileName))
                    {
                        doLoadFilesFromDisk = true;
                        m_versionCheckedFamilies.Add(familyName);
                    }
                }
                else
                {
                    doLoadFilesFromDisk = true;
                }

                if (doLoadFilesFromDisk)
                {
                    // Empty when localFolder is a URL or when no .txt type catalog with the
                    // family's base name sits next to the file.
                    string loadTypeFile = GetFamilyTypesPath(localFolder, familyName);
                    // Four cases: a catalog and no symbol name shows the dialog (or, without the
                    // catalog, appends the empty name); no catalog loads the whole family; a
                    // catalog plus a symbol name shows the dialog when useTypeCatalog is set;
                    // otherwise only the named type is loaded.
                    if (!string.IsNullOrEmpty(loadTypeFile) && string.IsNullOrEmpty(symbolName))
                    {
                        if (useTypeCatalog)
                        {
                            if (FamilyTypes2Add(loadTypeFile))
                            {
                                familySymbol = LoadSpecifiedFamilyTypesFromDisk(localFolder, familyName);
                                family = m_loadedFamily;
                            }
                        }
                        else
                        {
                            // Appends to any names left from earlier calls instead of replacing
                            // them, so those names are loaded again together with this one.
                            if (m_familyTypes2Add == null) m_familyTypes2Add = new List<string>();
                            m_familyTypes2Add.Add(symbolName);
                            familySymbol = LoadSpecifiedFamilyTypesFromDisk(localFolder, familyName);
                            family = m_loadedFamily;
                        }
                    }
                    else if (string.IsNullOrEmpty(loadTypeFile))
                    {
                        family = LoadFamilyFromDisk(localFolder, familyName);
                    }
                    else if (useTypeCatalog)
                    {
                        if (FamilyTypes2Add(loadTypeFile))
                        {
                            familySymbol = LoadSpecifiedFamilyTypesFromDisk(localFolder, familyName);
                            family = m_loadedFamily;
                            // This case returns straight away and skips the lookup table check and
                            // the type selection below.
                            return familySymbol;
                        }
                    }
                    else
                    {
                        if (m_familyTypes2Add == null) m_familyTypes2Add = new List<string>();
                        m_familyTypes2Add.Add(symbolName);
                        familySymbol = LoadSpecifiedFamilyTypesFromDisk(localFolder, familyName);
                        family = m_loadedFamily;
                    }
                }

                // Lookup tables are fetched only for a family loaded by this call, not for one
                // that was already in the project.
                if (family != null)
                {
                    CheckLookupsExistsInFamily(family);
                }
            }
            else
            {
                // family already exists in project.. Check date and donwload if needed
                family = m_loadedFamily;

                // The static list limits each family name to one date check per process, across
                // all loader instances.
                if (!m_versionCheckedFamilies.Contains(familyName))
                {
                    Uri cloudUri = new Uri(actualUri);

                    // This is the date stamped on the family's first type, or five years before
                    // now when no stamp can be read.
                    DateTime contentModifiedDate = GetContentDateFromFamily(family);

                    // Runs only when the content date is more than a day old, so a family stamped
                    // at load time today is skipped and one with no stamp is checked. Sources are
                    // tried in order: the cloud blob (no user-content file, checks on, blob
                    // present), then the user-content file, then actualUri as a local path.
                    if (DateTime.Now.Subtract(contentModifiedDate).TotalDays > 1) // Don't check every going on and on and on.
                    {
                        // lastDateCheck is older than a day or older than the modified date
                        if (!localFamilyFileExists && m_doCheckCloudVersion && cloudStore.FileExistsInCloud(cloudUri))
                        {
                            DateTime cloudDate = cloudStore.GetBlobModified(cloudUri);
                            m_versionCheckedFamilies.Add(familyName);

                            // A cloud date later than the content date downloads the file into
                            // localFolder and queues its local path; if that path is already
                            // queued, the download is skipped too.
                            if (DateTime.Compare(contentModifiedDate, cloudDate) < 0)
                            {
                                // Cloud Date is newer
                                string familyFullName = Path.Combine(localFolder, completeName);
                                if (!m_familiesToReload.Contains(familyFullName))
                                {
                                    cloudStore.GetFileFromCloud(cloudUri, completeName, localFolder);
                                    m_familiesToReload.Add(familyFullName);
                                }
                            }
                        }
                        else if(localFamilyFileExists)
                        {
                            // The user-content file is already local, so a newer write time only
                            // queues its path for reload without copying anything.
                            string familyFullName = Path.Combine(localFolder, completeName);
                            FileInfo localFamilyFile = new FileInfo(familyFullName);
                            m_versionCheckedFamilies.Add(familyName);

                            if (localFamilyFile.Exists && DateTime.Compare(contentModifiedDate, localFamilyFile.LastWriteTime) < 0)
                            {
                                // local file is newer
                                if(!m_familiesToReload.Contains(familyFullName)) m_familiesToReload.Add(familyFullName);
                            }
                        }
                        else if (!actualUri.ToLower().StartsWith("http") && File.Exists(actualUri))
                        {
                            FileInfo localFamilyFile = new FileInfo(actualUri);
                            m_versionCheckedFamilies.Add(familyName);

                            if (localFamilyFile.Exists && DateTime.Compare(contentModifiedDate, localFamilyFile.LastWriteTime) < 0)
                            {
                                // ContentLocation File is newer
                                if (!m_familiesToReload.Contains(actualUri)) m_familiesToReload.Add(actualUri);
                            }
                        }
                    }
                }
            }

            // When a family is available but no type has been chosen yet, one is picked here.
            // Without a catalog, the named type comes from the cached list or the family, with a
            // fallback to the last cached type or the family's first type; with a catalog, the
            // chosen types are loaded from disk.
            if (family != null && familySymbol == null)
            {
                string familyTypesPath = GetFamilyTypesPath(localFolder, familyName);
                if (string.IsNullOrEmpty(familyTypesPath))
                {
                    if (!string.IsNullOrEmpty(symbolName))
                    {
                        // The cached list is used only when it holds at least as many entries as
                        // the family has types. Example: 2 cached out of 5 forces a search of all
                        // 5, which also refills m_loadedSymbols. The match here is exact, while
                        // GetSymbolFromFamily trims the name and ignores case.
                        FamilySymbol symbol = (m_loadedSymbols != null && m_loadedSymbols.Count >= baseLess.GetFamilySymbolCount(m_loadedFamily)) ? m_loadedSymbols.Where(item => item.Name.Equals(symbolName)).FirstOrDefault() : null;
                        if (symbol == null)
                        {
                            familySymbol = GetSymbolFromFamily(m_loadedFamily, symbolName);
                        }
                        else
                        {
                            familySymbol = symbol;
                        }
                    }

                    // After an unsuccessful named search, m_loadedSymbols holds every type of the
                    // family, so Last() returns the family's last type rather than the type loaded
                    // most recently.
                    if (familySymbol == null)
                    {
                        if (m_loadedSymbols != null && m_loadedSymbols.Count > 0)
                        {
                            familySymbol = m_loadedSymbols.Last();
                        }
                        else
                        {
                            familySymbol = GetSymbolFromFamily(m_loadedFamily);
                        }
                    }
                }
                else
                {
                    // A cancelled dialog or a missing catalog returns null here without setting
                    // ErrorMessage.
                    if (useTypeCatalog)
                    {
                        if (!FamilyTypes2Add(familyTypesPath))
                        {
                            return familySymbol;
                        }
                    }
                    else
                    {
                        if (m_familyTypes2Add == null) m_familyTypes2Add = new List<string>();
                        m_familyTypes2Add.Add(symbolName);
                    }

                    // Returns the first selected type after the reversal in
                    // LoadSpecifiedFamilyTypesFromDisk, or null when that type failed to load.
                    familySymbol = LoadSpecifiedFamilyTypesFromDisk(localFolder, familyName);
                }
            }
            else
            {
                ErrorMessage = string.Format(RalneFenResourceManager.GetResourceString("ErrorLoadingFamily"), completeName);
            }

            return familySymbol;
        }

        /// <summary>
        /// Loads the special simple families for parameters like screws etc
        /// </summary>
        /// <param name="blobContainerUrl"></param>
        /// <param name="familyName"></param>
        /// <param name="symbolName"></param>
        /// <param name="culture"></param>
        /// <param name="standardName"></param>
        /// <returns></returns>
        public FamilySymbol LoadSimpleFamily(string blobContainerUrl, string familyName, string symbolName, string culture, string standardName)
        {
            FamilySymbol familySymbol = null;
            Family family = null;
            familyName = familyName.Trim();
            string completeName = familyName.Trim();

            if (familyName.EndsWith(".rfa"))
            {
                familyName = familyName.Substring(0, familyName.Length - 4);
            }
            else
            {
                completeName = completeName + ".rfa";
            }

            if (m_loadedFamily != null)
            {
                if (!m_loadedFamily.IsValidObject || !m_loadedFamily.Name.Equals(familyName))
                {
                    m_loadedFamily = null;
                    m_loadedSymbols = new List<FamilySymbol>();
                }
            }
            else
            {
                m_loadedSymbols = new List<FamilySymbol>();
            }

            ErrorMessage = string.Empty;

            string localFolder = Global.tempPath;
            string localFileName = Path.Combine(localFolder, completeName);
      
            string defaultBlobContainerUrl = Global.BlobSettings.MIDENOBlob + "%rvtversion%/" + Global.GetCultureSubPath();
            if (string.IsNullOrEmpty(blobContainerUrl)) blobContainerUrl = defaultBlobContainerUrl;

            if (blobContainerUrl.EndsWith(".rfa", true, CultureInfo.CurrentCulture) && blobContainerUrl.Contains("/"))
            {
                blobContainerUrl = blobContainerUrl.Substring(0, blobContainerUrl.LastIndexOf('/'));
            }

            if (string.IsNullOrEmpty(culture))
            {
                culture = Global.Language;
            }

            string actualUri = Path.Combine(blobContainerUrl, completeName).Replace("%rvtversion%", RvtVersion.RevitVersionNumber).Replace("%culture%", culture)
                .Replace("%uobblob%", Global.BlobSettings.MIDENOBlob).Replace("%contentblob%", Global.BlobSettings.ContentBlob);
            actualUri = actualUri.Replace("%standard%", string.IsNullOrEmpty(standardName) ? "" : standardName + "/");

            CloudStore cloudStore = new CloudStore();
            if (DoLoadFromContentLab) cloudStore.SetContentLabConnection();

            bool doLoadFilesFromDisk = false;

            bool familyExists = (m_loadedFamily != null);
            if (!familyExists) familyExists = FamilyExists(familyName);
            if (!familyExists)
            {
                if (!File.Exists(localFileName))
                {
                    if (actualUri.ToLower().StartsWith("http"))
                    {
                        Uri cloudUri = new Uri(actualUri);
                        if (!cloudStore.GetFileFromCloud(cloudUri, completeName, localFolder))
                        {
                            ErrorMessage = string.Format(RalneFenResourceManager.GetResourceString("ErrorDownloadingFile"), completeName);
                            return familySymbol;
                        }
                    }
                    else if (File.Exists(actualUri))
                    {
                        localFileName = actualUri;
                        // Path.GetDirectoryName gives the same folder as cutting at the last
                        // backslash for a Windows path.
                        localFolder = Path.GetDirectoryName(actualUri);
                    }

                    if (File.Exists(localFileName))
                    {
                        doLoadFilesFromDisk = true;
                    }
                }
                else
                {
                    doLoadFilesFromDisk = true;
                }

                if (doLoadFilesFromDisk)
                {
                    family = LoadFamilyFromDisk(localFolder, familyName);
                }
            }
            else
            {
                family = m_loadedFamily;
            }

            if (family != null && familySymbol == null)
            {
                if (!string.IsNullOrEmpty(symbolName))
                {
                    FamilySymbol symbol = (m_loadedSymbols != null && m_loadedSymbols.Count >= baseLess.GetFamilySymbolCount(m_loadedFamily)) ? m_loadedSymbols.Where(item => item.Name.Equals(symbolName)).FirstOrDefault() : null;
                    if (symbol == null)
                    {
                        familySymbol = GetSymbolFromFamily(m_loadedFamily, symbolName);
                    }
                    else
                    {
                        familySymbol = symbol;
                    }
                }

                if (familySymbol == null)
                {
                    if (m_loadedSymbols != null && m_loadedSymbols.Count > 0)
                    {
                        familySymbol = m_loadedSymbols.Last();
                    }
                    else
                    {
                        familySymbol = GetSymbolFromFamily(m_loadedFamily);
                    }
                }

            }
            else
            {
                ErrorMessage = string.Format(RalneFenResourceManager.GetResourceString("ErrorLoadingFamily"), completeName);
            }
            // Activation applies to every path that yields a type, including a family that was
            // already in the project.
            if (familySymbol != null) familySymbol.Activate();
            return familySymbol;
        }

        /// <summary>
        /// Tries three parameter names in order on the family's first type. DMDatePublished is read
        /// as yyyyMMdd from the text before its first space, e.g. "20190301 08:00:00" gives that
        /// day at midnight. The fallback of five years before now makes a family without a readable
        /// stamp look old enough for the date checks to run.
        /// </summary>
        public DateTime GetContentDateFromFamily(Family family)
        {
            DateTime returnValue = DateTime.Now.AddYears(-5); // Turn back time - Antique it a bit..       


            if (family == null)
            {
                return returnValue;
            }

            FamilySymbol symbol = GetSymbolFromFamily(family);

            if (symbol == null)
            {
                return returnValue;
            }

            Parameter dateModified = baseLess.GetParameter(symbol, "content_date_modified");

            if (dateModified == null)
            {
                dateModified = baseLess.GetParameter(symbol, "content_modified_date");
                if (dateModified == null)
                {
                    dateModified = baseLess.GetParameter(symbol, "DMDatePublished");
                    if (dateModified != null && dateModified.HasValue)
                    {
                        // If the exact parse fails, the out argument becomes DateTime.MinValue and
                        // the same string is tried again below with general Dutch-culture parsing.
                        string dmDateValue = dateModified.AsString();
                        if (!string.IsNullOrEmpty(dmDateValue))
                        {
                            // 20210927 12:29:20.504 (20210927 47890)
                            if (DateTime.TryParseExact(dmDateValue.Substring(0, dmDateValue.IndexOf(" ")), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out returnValue))
                            {
                                return returnValue;
                            }
                        }
                    }
                }
            }

            // A failed TryParse leaves DateTime.MinValue, which compares as older than any source
            // date, so the family is queued whenever a source file or blob is found.
            if (dateModified != null && dateModified.HasValue)
            {
                string dateValue = dateModified.AsString();

                if (!string.IsNullOrEmpty(dateValue))
                {
                    if (!dateModified.IsReadOnly)
                    {
                        // Dutch culture reads numeric dates day first, so "03-04-2021" is 3 April;
                        // this matches the dd-MM-yyyy stamp that LoadFamily(string) writes.
                        DateTime.TryParse(dateValue, new CultureInfo("nl-NL", true), DateTimeStyles.AssumeLocal, out returnValue);
                    }
                    else
                    {
                        DateTime.TryParse(dateValue, new CultureInfo("nl-NL", true), DateTimeStyles.AssumeLocal, out returnValue);
                    }
                }
            }

            return returnValue;
        }

        //overloaded method, to check if family already exists if so reload
        public Family LoadFamilyRFA(string familyFolder, string familyName, string culture, string standardName)
        {
            Family family = null;
            m_loadedFamily = null;
            ErrorMessage = string.Empty;

            string defaultBlobContainerUrl = Global.BlobSettings.MIDENOBlob + "%rvtversion%/" + Global.GetCultureSubPath();
            if (string.IsNullOrEmpty(familyFolder)) familyFolder = defaultBlobContainerUrl;

            // Handles both separators: a forward slash after position 0 cuts at the last '/',
            // otherwise a backslash after position 0 cuts at the last '\', e.g. "C:\fam\Valve.rfa"
            // becomes "C:\fam".
            if (familyFolder.EndsWith(".rfa", true, CultureInfo.CurrentCulture))
            {
                if (familyFolder.IndexOf("/") > 0)
                {
                    familyFolder = familyFolder.Substring(0, familyFolder.LastIndexOf('/'));
                }
                else if (familyFolder.IndexOf(@"\") > 0)
                {
                    familyFolder = familyFolder.Substring(0, familyFolder.LastIndexOf(@"\"));
                }
            }

            string completeName = familyName;
            if (familyName.EndsWith(".rfa"))
            {
                familyName = familyName.Substring(0, familyName.Length - 4);
            }
            else
            {
                completeName = completeName + ".rfa";
            }

            if (string.IsNullOrEmpty(culture))
            {
                culture = Global.Language;
            }

            // Only %rvtversion%, %uobblob%, %culture% and %standard% are replaced here.
            string actualUri = Path.Combine(familyFolder, completeName).Replace("%rvtversion%", RvtVersion.RevitVersionNumber).Replace("%uobblob%", Global.BlobSettings.MIDENOBlob).Replace("%culture%", culture);
            actualUri = actualUri.Replace("%standard%", string.IsNullOrEmpty(standardName) ? "" : standardName + "/");
           
            string localFolder = Global.tempPath;
            string localFileName = Path.Combine(localFolder, completeName);
            bool localFamilyFileExists = false;

            // A location under the user content path marks the family as local, which switches off
            // the cloud date check further down.
            if (familyFolder.StartsWith(Global.UserContentPath))
            {
                localFileName = familyFolder;
                localFamilyFileExists = true;
            }

            CloudStore cloudStore = new CloudStore();
            if (DoLoadFromContentLab) cloudStore.SetContentLabConnection();
            if (!FamilyExists(familyName))
            {
                if (!File.Exists(localFileName))
                {
                    if (actualUri.ToLower().StartsWith("http"))
                    {
                        Uri cloudUri = new Uri(actualUri);
                        // After a successful download, actualUri and familyFolder switch to the
                        // temp copy so the existence check and the load below read that file.
                        if (cloudStore.GetFileFromCloud(cloudUri, completeName, localFolder))
                        {
                            if (new FileInfo(localFileName).Exists)
                            {
                                actualUri = localFileName;
                                familyFolder = localFolder;
                            }
                        }
                        else
                        {
                            ErrorMessage = string.Format(RalneFenResourceManager.GetResourceString("ErrorDownloadingFile"), completeName);
                            return family;
                        }
                    }

                    // A non-http location is loaded from familyFolder, the folder left after the
                    // .rfa cut above.
                    if (File.Exists(actualUri))
                    {
                        family = LoadFamilyFromDisk(familyFolder, familyName);
                    }
                }
                else
                {
                    family = LoadFamilyFromDisk(localFolder, familyName);
                }
                if (family != null)
                {
                    // load the lookup tables linked to the family
                    CheckLookupsExistsInFamily(family);
                }
            }
            else
            {
                family = m_loadedFamily;
                if (!localFamilyFileExists)
                {
                    Uri cloudUri = new Uri(actualUri);

                    DateTime cloudDate = cloudStore.GetBlobModified(cloudUri);
                    // A newer blob is downloaded and its temp path queued once, as in LoadFamily.
                    if (DateTime.Compare(GetContentDateFromFamily(family), cloudDate) < 0)
                    {
                        // Cloud Date is newer
                        string familyFullName = Path.Combine(localFolder, completeName);
                        if (!m_familiesToReload.Contains(familyFullName))
                        {
                            cloudStore.GetFileFromCloud(cloudUri, completeName, localFolder);
                            m_familiesToReload.Add(familyFullName);
                        }
                    }
                }
            }

            if (family == null)
            {
                ErrorMessage = string.Format(RalneFenResourceManager.GetResourceString("ErrorLoadingFamily"), completeName);
            }

            return family;
        }

        /// <summary>
        /// Checks whether any of the family symboles has a lookup table linked and if so whether it has been loaded into the project already.
        /// If not will try to load it.
        /// </summary>
        /// <param name="family">Reference to the loaded family</param>
        /// <returns>Returns true if Lookup exists already or when it is loaded from the remote database</returns>
        public static bool CheckLookupsExistsInFamily(Family family)
        {
            bool returnValue = false;
            IList<FamilySymbol> familySymbols = baseLess.GetFamilySymbols(family);
            Parameter functionTableNameParam;

            foreach (FamilySymbol symbol in familySymbols)
            {
                functionTableNameParam = baseLess.GetParameter(symbol, "Lookup Table Name");
                if (functionTableNameParam != null)
                {

                    string functionTableName = functionTableNameParam.AsString();
                    if (!string.IsNullOrEmpty(functionTableName))
                    {
                        if (!RevitHelper.HasLoadedLookuptable(family.Document, family.Id, functionTableName))
                        {
                            // The table is expected under the Pipe subfolder, while
                            // LoadLookUpTable below is given the base lookup location.
                            string localTableName = Path.Combine(Global.LookUpTableLocation, "Pipe", functionTableName);

                            CloudStore cloudStore = new CloudStore();
                            Uri cloudFileLocation = new Uri(Global.BlobSettings.MIDENOBlob + "LookUps/" + functionTableName);

                            cloudStore.GetFileFromCloud(cloudFileLocation, functionTableName, Path.Combine(Global.LookUpTableLocation, "Pipe"));

                            if (File.Exists(localTableName))
                            {
                                // The ".csv" suffix is removed before loading, e.g. "Flanges.csv"
                                // becomes "Flanges".
                                functionTableName = functionTableName.Replace(".csv", "");
                                RevitHelper.LoadLookUpTable(symbol.Document, symbol.Family.Id, functionTableName, Global.LookUpTableLocation, false);
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the firstsymbol from family.
        /// </summary>
        /// <param name="family">The family.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <returns></returns>
        public FamilySymbol GetSymbolFromFamily(Family family, string typeName)
        {
               m_loadedSymbols = baseLess.GetFamilySymbols(family);
                foreach (FamilySymbol symbol in m_loadedSymbols)
                {
                    string familyName = symbol.Name;
                    if (string.IsNullOrEmpty(typeName) || familyName.Equals(typeName.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        baseLess.ActivateFamilySymbol(symbol);
                        return symbol;
                    }
                }

            return null;
        }

        /// <summary>
        /// The type catalog is a .txt file with the family's base name in the same folder, e.g.
        /// "Valve" or "Valve.rfa" gives folder\Valve.txt. Folders starting with "http" return empty
        /// without any file check.
        /// </summary>
        private string GetFamilyTypesPath(string familyFolder, string familyName)
        {
            if (familyFolder.StartsWith("http")) return string.Empty;
            string fullTypeName = familyName;
            if (Path.HasExtension(fullTypeName) && fullTypeName.EndsWith(".rfa"))
            {
                fullTypeName = Path.ChangeExtension(fullTypeName, ".txt");
            }
            else
            {
                fullTypeName = fullTypeName + ".txt";
            }
            string familyTypesPath = Path.Combine(familyFolder, fullTypeName);
            if (!File.Exists(familyTypesPath)) familyTypesPath = string.Empty;
            return familyTypesPath;
        }

        /// <summary>
        /// The list is reset before anything else, so a missing file or a cancelled dialog leaves
        /// it empty. The modal dialog is owned by the Revit main window and is titled with the
        /// catalog's base name. On OK the list becomes the user's selection.
        /// </summary>
        private bool FamilyTypes2Add(string familyTypesPath)
        {
            m_familyTypes2Add = new List<string>();

            if (!File.Exists(familyTypesPath))
            {
                return false;
            }

            using (FamilyTypes2Add addWindow = new FamilyTypes2Add())
            {
                addWindow.Text = Path.GetFileNameWithoutExtension(familyTypesPath);
                addWindow.ucFamilyTypes.CurrentFileFullPath = familyTypesPath;
                if (addWindow.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) != DialogResult.OK)
                {
                    return false;
                }

                m_familyTypes2Add = addWindow.ucFamilyTypes.SelectedTypes;
            }

            return true;
        }

        /// <summary>
        /// Loads each name in m_familyTypes2Add and returns the result of the last load, or null
        /// when the .rfa file is missing.
        /// </summary>
        private FamilySymbol LoadSpecifiedFamilyTypesFromDisk(string familyFolder, string familyName)
        {
            FamilySymbol loadedSymbol = null;
            string fullName = familyName;
            if (!fullName.EndsWith(".rfa")) fullName = fullName + ".rfa";
            string fullFamilyName = Path.Combine(familyFolder, fullName);
            if (!File.Exists(fullFamilyName))
            {
                return null;
            }

            // The in-place reversal makes the originally first name load last, so for a selection
            // [A, B, C] the returned type is A. A second call on the same list reverses it back.
            m_familyTypes2Add.Reverse();
            foreach (var selectItem in m_familyTypes2Add)
            {
                // A type that fails to load leaves a null out value, which is not appended to
                // m_loadedSymbols.
                LoadFamilySymbol(fullFamilyName, selectItem, out loadedSymbol);
                 // loadedSymbol is overwritten on every pass, so if the last name fails the method
                 // returns null even when earlier names loaded.
                 if (loadedSymbol != null) m_loadedSymbols.Add(loadedSymbol);
            }

            // Every type of the loaded family that is not yet in m_loadedSymbols is appended. The
            // list then covers the whole family, which meets the count test LoadFamily uses before
            // it trusts the cached list.
            if (loadedSymbol != null)
            {
                IList<ElementId> symbolIds = loadedSymbol.Family.GetFamilySymbolIds();
                foreach (ElementId symbolId in symbolIds)
                {
                    if (!m_loadedSymbols.Select(item => item.Id).ToList().Contains(symbolId))
                    {
                        m_loadedSymbols.Add(loadedSymbol.Document.GetElement(symbolId) as FamilySymbol);
                    }    
                }
            }

            return loadedSymbol;
        }

        /// <summary>
        /// Loads one named type from an explicit path, appending .rfa when missing. It updates
        /// m_loadedFamily through LoadFamilySymbol, but not m_loadedSymbols.
        /// </summary>
        public FamilySymbol LoadFamilyTypeFromDisk(string filePath, string familyType)
        {
            FamilySymbol familySymbol = null;
            string fullFamilyName = filePath;
            if (!fullFamilyName.EndsWith(".rfa")) fullFamilyName = fullFamilyName + ".rfa";
            if (!File.Exists(fullFamilyName))
            {
                return null;
            }

            LoadFamilySymbol(fullFamilyName, familyType, out familySymbol);

            return familySymbol;
        }

        /// <summary>
        /// The out value and the return value are the same object. On success the type's family
        /// becomes the cached family; on failure the cached family is left as it was.
        /// </summary>
        private FamilySymbol LoadFamilySymbol(string fullName, string familyType, out FamilySymbol returnValue)
        {
            returnValue = null;

            // SilentFamilyOverwrite chooses which load option object Revit consults when the
            // family is already in the document.
            if (!m_silentFamilyOverwrite)
            {
                WorkingDocument.LoadFamilySymbol(fullName, familyType, new FamilyOption(), out returnValue);
            }
            else
            {
                WorkingDocument.LoadFamilySymbol(fullName, familyType, new FamilyOverwriteOption(), out returnValue);
            }

            if (returnValue != null)
            {
                m_loadedFamily = returnValue.Family;
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the file path from the folder and the name with .rfa. After loading, it keeps the
        /// cached family only if its name equals the file's base name, e.g. "Valve.rfa" must yield
        /// a family named "Valve". Otherwise it returns null.
        /// </summary>
        private Family LoadFamilyFromDisk(string familyFolder, string familyName)
        {
            string fullName = familyName;
            if (!fullName.EndsWith(".rfa"))
            {
                fullName = fullName + ".rfa";
            }
            else
            {
                familyName = familyName.Substring(0, familyName.Length - 4);
            }

            string fullFamilyName = Path.Combine(familyFolder, fullName);
            if (!File.Exists(fullFamilyName))
            {
                return null;
            }

            // The load writes m_loadedFamily through its out argument, so a failed load clears the
            // cached family before the name check.
            LoadFamily(fullFamilyName);

            if (m_loadedFamily != null)
            {
                if (!m_loadedFamily.Name.Equals(familyName)) m_loadedFamily = null;
            }

            return m_loadedFamily;
        }

        /// <summary>
        /// Loads the whole file, then writes the file's last write time, or now if the file is
        /// gone, into the first writable string date parameter of each type. The parameter order
        /// matches GetContentDateFromFamily, so later date checks compare against the time of this
        /// file.
        /// </summary>
        private void LoadFamily(string fullName)
        {
            if (!m_silentFamilyOverwrite)
            {
                WorkingDocument.LoadFamily(fullName, new FamilyOption(), out m_loadedFamily);
            }
            else
            {
                WorkingDocument.LoadFamily(fullName, new FamilyOverwriteOption(), out m_loadedFamily);
            }

            if (m_loadedFamily != null)
            {
                DateTime modifiedtime = DateTime.Now;

                FileInfo fileInfo = new FileInfo(fullName);

                if (fileInfo.Exists)
                {
                    modifiedtime = fileInfo.LastWriteTime;
                }

                // Each type is stamped separately, although GetContentDateFromFamily reads only
                // the first type.
                IList<FamilySymbol> symbols = baseLess.GetFamilySymbols(m_loadedFamily);
                foreach (FamilySymbol symbol in symbols)
                {
                    Parameter dateParam = baseLess.GetParameter(symbol, "content_date_modified");
                    if (dateParam != null && !dateParam.IsReadOnly && dateParam.StorageType == StorageType.String)
                    {
                        // The dd-MM-yyyy stamp keeps no time of day, so it reads back as midnight
                        // of the file's day.
                        dateParam.Set(modifiedtime.ToString("dd-MM-yyyy"));
                    }
                    else
                    {
                        dateParam = baseLess.GetParameter(symbol, "content_modified_date");
                        if (dateParam != null && !dateParam.IsReadOnly && dateParam.StorageType == StorageType.String)
                        {
                            dateParam.Set(modifiedtime.ToString("dd-MM-yyyy"));
                        }
                        else
                        {
                            dateParam = baseLess.GetParameter(symbol, "DMDatePublished");
                            if (dateParam != null && !dateParam.IsReadOnly && dateParam.StorageType == StorageType.String)
                            {
                                // HH is the 24-hour hour and the trailing hhh writes the 12-hour
                                // hour as two digits, so 14:07:00 becomes "14070002";
                                // GetContentDateFromFamily reads only the date before the space.
                                dateParam.Set(modifiedtime.ToString("yyyyMMdd HHmmsshhh"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first type in the order given by baseLess.GetFamilySymbols, or null for a
        /// family without types. It neither activates the type nor touches m_loadedSymbols.
        /// </summary>
        private FamilySymbol GetSymbolFromFamily(Family family)
        {
            IList<FamilySymbol> symbols = baseLess.GetFamilySymbols(family);
            foreach (FamilySymbol symbol in symbols)
            {
                return symbol;
            }

            return null;
        }

        /// <summary>
        /// Method to open a Family Document from Disk: Needed for Reference pipes and List Symbols
        /// </summary>
        /// <param name="fullFileName">The complete filename (including path) to the file</param>
        /// <returns>Returns a Document object</returns>
        public Document OpenFamilyFromDisk(string fullFileName)
        {
            Document returnValue = null;

            if (!File.Exists(fullFileName))
            {
                return returnValue;
            }

            // m_uiDocument.Application.Application is the same application object that the
            // constructor stored in m_revit.
            returnValue = m_uiDocument.Application.Application.OpenDocumentFile(fullFileName);

            return returnValue;
        }

        /// <summary>
        /// Loads Revit familly from LocalPath for Revit AddIn Errors
        /// <param name="symbolName"> Whenemptystring last symbol will be returned</param>
        /// </summary>
        public FamilySymbol LoadFamilyFile(string familyFolder, string familyName, string symbolName, bool loadSymbolOnly)
        {
            FamilySymbol familySymbol = null;
            m_loadedFamily = null;
            m_loadedSymbols = new List<FamilySymbol>();
            if ((string.IsNullOrEmpty(familyFolder)) || (string.IsNullOrEmpty(familyName)))
            {
                return familySymbol;
            }

            // The non-short-circuit & evaluates both sides, which gives the same result as && for
            // these two bool operands.
            if (string.IsNullOrEmpty(symbolName) & loadSymbolOnly == true)
            {
                return familySymbol;
            }

            string fullName = familyName;
            if (!fullName.EndsWith(".rfa"))
            {
                fullName += ".rfa";
            }
            string localFolderLocation = Path.Combine(familyFolder, fullName);

            if (!File.Exists(localFolderLocation))
            {
                return familySymbol;
            }

            if (!loadSymbolOnly)
            {
                if (!FamilyExists(familyName))
                {
                    // The return value is not needed, because LoadFamilyFromDisk leaves its result
                    // in m_loadedFamily, and FamilyExists does the same for a family already
                    // present.
                    LoadFamilyFromDisk(familyFolder, familyName);
                }

                if (m_loadedFamily != null)
                {
                    if (!string.IsNullOrEmpty(symbolName))
                    {
                        familySymbol = GetSymbolFromFamily(m_loadedFamily, symbolName);
                    }

                    if (familySymbol == null)
                    {
                        familySymbol = GetSymbolFromFamily(m_loadedFamily);
                    }
                }
            }
            else
            {
                // The list is cleared so that only this one name is loaded, unlike the append
                // paths in LoadFamily.
                if (m_familyTypes2Add == null) m_familyTypes2Add = new List<string>();
                m_familyTypes2Add.Clear();
                m_familyTypes2Add.Add(symbolName);
                familySymbol = LoadSpecifiedFamilyTypesFromDisk(familyFolder, familyName);
            }
            return familySymbol;
        }

        /// <summary>
        /// Queries the whole document on each call and returns every FamilySymbol whose parameter
        /// value equals familyName; nothing is cached.
        /// </summary>
        public List<FamilySymbol> FindFamilySymbols(string familyName)
        {
            ParameterValueProvider pvp = new ParameterValueProvider(new ElementId(-1002002)); // Family Name parameter
            FilterStringRule rule = baseLess.GetFilterStringRule(pvp, new FilterStringEquals(), familyName, false);
            ElementParameterFilter filter = new ElementParameterFilter(rule);
            return (new FilteredElementCollector(m_document)).OfClass(typeof(FamilySymbol)).WherePasses(filter).Cast<FamilySymbol>().ToList<FamilySymbol>();
        }

        /// <summary>
        /// Loads the Revit familly to active document
        /// </summary>
        public void AskInsert(FamilySymbol familySymbol)
        {
            if (familySymbol == null)
            {
                return;
            }
            //validation for Annotation family
            if (familySymbol is AnnotationSymbolType)
            {
                if (m_uiDocument.Document.ActiveView.ViewType == ViewType.ThreeD)
                {
                    System.Windows.Forms.MessageBox.Show("Current annotation familysymbol is not valid in a 3D view", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            try
            {
                // This blocks until the user finishes or cancels placing instances.
                m_uiDocument.PromptForFamilyInstancePlacement(familySymbol);
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                //Exception thrown when clicking Family type cancel button
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                //Exception thrown when clicking Cancel button during insertion
            }
        }

        /// <summary>
        /// Gets the elements of type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private FilteredElementCollector GetElementsOfType(Type type, Autodesk.Revit.DB.Document document)
        {
            return new FilteredElementCollector(document).OfClass(type);
        }

        /// <summary>
        /// Gets the content folder.
        /// </summary>
        /// <returns></returns>
        public string GetContentFolder()
        {
            string contentFolder = Path.Combine("", m_revit.VersionNumber);
            if (!Directory.Exists(contentFolder)) return string.Empty;

            return contentFolder;
        }

        /// <summary>
        /// Gets the content revit_versions.
        /// Obsolete as of July 2025
        /// </summary>
        /// <returns>Null</returns>
        [Obsolete("Returns List<string> = null")]
        public List<string> GetContentRevitVersions()
        {
            return null;
        }

        /// <summary>
        /// Gets the file from cloud.
        /// Gets a file stored on Azure Blob AND places it in (windows)Temp folder.
        /// </summary>
        /// <param name="fileName">Name of the file to get from the cloud.</param>
        /// <param name="subFolder">The (webbased) subfolder.</param>
        /// <returns>File path to the local place or an empty string if failed.</returns>
        public string GetFileFromCloud(string fileName, string subFolder)
        {
            string returnValue = string.Empty;
            if ((string.IsNullOrEmpty(fileName)) || (string.IsNullOrEmpty(subFolder)))
            {
                return returnValue;
            }

            // The local folder comes from the original subFolder before it is expanded, e.g.
            // "Thumbs" gives the temp folder plus "Thumbs".
            string localFolder = Path.Combine(Global.tempPath, subFolder);
            if (!subFolder.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
            {
                // A relative subFolder becomes a content-blob path with %rvtversion% and
                // %standard% still in it, e.g. "Thumbs" becomes the content blob + "%rvtversion%/"
                // + culture sub path + "%standard%Thumbs".
                subFolder = Global.BlobSettings.ContentBlob + "%rvtversion%/" + Global.GetCultureSubPath() + "%standard%" + subFolder;
            }

            try
            {
                // No contentlocation or first attempt; opening Revit API App => must go after cloud thumb...
                if (!File.Exists(Path.Combine(localFolder, fileName)))
                {
                    // Each download uses a new CloudStore on the connection set by
                    // SetRalneFenConnection, independent of DoLoadFromContentLab.
                    CloudStore cloudStore = new CloudStore();
                    cloudStore.SetRalneFenConnection();
                    if (cloudStore.GetFileFromCloud(fileName, subFolder, localFolder))
                    {
                        returnValue = localFolder;
                    }
                }
                else
                {
                    returnValue = localFolder;
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the image from file.
        /// </summary>
        /// <param name="imageName">Name of the image.</param>
        /// <param name="subFolder">The sub folder.</param>
        /// <param name="useCloud">if set to <c>true</c> [use cloud].</param>
        /// <returns></returns>
        public Image GetImageFromFile(string imageName, string subFolder, bool useCloud)
        {
            Image image = null;
            if ((string.IsNullOrEmpty(imageName)) || (string.IsNullOrEmpty(subFolder)))
            {
                return image;
            }

            string contentFolder = GetContentFolder();

            try
            {
                Stream cloudStream = null;
                if (useCloud)
                {
                    CloudStore cloudStore = new CloudStore();
                    cloudStream = cloudStore.GetImageFromCloud(imageName, subFolder);
                }

                // When the content folder is empty, Path.Combine falls back to subFolder or
                // imageName as relative paths.
                if (cloudStream == null)
                {
                    if (!File.Exists(imageName))
                    {
                        if (File.Exists(Path.Combine(Path.Combine(contentFolder, subFolder), imageName)))
                        {
                            imageName = Path.Combine(Path.Combine(contentFolder, subFolder), imageName);
                        }
                        else
                        {
                            imageName = Path.Combine(contentFolder, imageName);
                        }
                    }

                    if (File.Exists(imageName))
                    {
                        image = Image.FromFile(imageName);
                    }
                }

                if (cloudStream != null)
                {
                    // Image.FromStream needs its stream open for the image's lifetime, so the
                    // cloud data is copied into a memory stream that stays with the image, and
                    // only the cloud stream is closed.
                    MemoryStream memoryStream = new MemoryStream();
                    cloudStream.CopyTo(memoryStream);
                    memoryStream.Position = 0;
                    image = Image.FromStream(memoryStream, true);
                    cloudStream.Close();
                    cloudStream.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            return image;
        }

        /// <summary>
        /// Static, so it is shared by every FamilyLoader for the life of the process. Names are
        /// only added, never removed, and duplicates are harmless because the list is only read
        /// with Contains.
        /// </summary>
        private static IList<string> m_versionCheckedFamilies = new List<string>();
    }
}
