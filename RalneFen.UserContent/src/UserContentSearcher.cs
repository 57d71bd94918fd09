/*
 * Searches and loads items from a user content library kept in a folder on disk, and turns found
 * items into Revit family containers or group types. Each query is passed to a ContentStore built
 * over the same folder, and most entry points first check for a segments.gen file there, returning
 * an empty result when it is absent. Search hits come back as a dictionary of item keys to
 * relative file paths, and GetPagedResult loads only one page of them into ContentItem objects.
 * GetFamilyContainers and GetGroupTypes resolve each item's linked files against the library
 * folder; the JSON-based family path also re-roots nested family paths and copies lookup CSV
 * files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using RalneFen.Definitions;
using RalneFen.RevitLayer;
using Autodesk.Revit.DB;
using RalneFen.General;

namespace RalneFen.UserContent
{
    using Logging = RalneFen.Logging.Logging;
    using LogEntryType = RalneFen.Logging.LogEntryType;
    /// <summary>
    /// Helper calss for (user) Content
    /// </summary>
    public class UserContentSearcher
    {
        /// <summary>
        /// Store that runs the actual queries and file operations; it is created once in the
        /// constructor over m_contentPath and never replaced.
        /// </summary>
        ContentStore m_contentStore;
        /// <summary>
        /// Library root; every relative path held by a content item is combined with it before a
        /// file is read.
        /// </summary>
        string m_contentPath = string.Empty;

        /// <summary>
        /// Both sort properties only forward to the store; this class keeps no copy of them.
        /// </summary>
        public string SortingField
        {
            get { return m_contentStore.SortingField; }
            set { m_contentStore.SortingField = value; }
        }
        public bool SortReverse
        {
            get { return m_contentStore.SortReverse; }
            set { m_contentStore.SortReverse = value; }
        }

        public UserContentSearcher(string contentPath)
        {
            m_contentPath = contentPath;
            m_contentStore = new ContentStore(m_contentPath);
        }

        /// <summary>
        /// A library counts as present only when segments.gen exists directly in the content
        /// folder; a folder holding content files but no such file is treated as empty.
        /// </summary>
        bool DoesLibraryExist()
        {
            return File.Exists(Path.Combine(m_contentPath, "segments.gen"));
        }

        /// <summary>
        /// Searches all loaded, linked Family Containers (All types, uncategorized)
        /// </summary>
        /// <param name="criteria">Search string</param>
        /// <param name="standardName">RalneFenStandard name: Content can be seperated by standard</param>
        /// <param name="revitCategory">Revit Category (Pipe, Terminal, etc)</param>
        /// <param name="revitVersion">Revit version that is used for this search</param>
        /// <returns>List of found content items</returns>
        public IList<ContentItem> SearchItems(string criteria, string standardName, string revitCategory, string revitVersion, RalneFenContentType contentType)
        {
            // Check if the library exists
            if (!DoesLibraryExist())
            {
                return new List<ContentItem>();
            }

            return m_contentStore.SearchItems(criteria, standardName, revitCategory, revitVersion, contentType);
        }

        /// <summary>
        /// Method to search a user library
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="standardName"></param>
        /// <param name="revitCategory"></param>
        /// <param name="revitVersion"></param>
        /// <param name="contentType"></param>
        /// <param name="pageNr"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public Dictionary<string, string> SearchItems(string criteria, string standardName, string revitCategory, string revitVersion, RalneFenContentType contentType, int pageNr, int pageSize, out IList<ContentItem> result)
        {
            // allHits starts empty and result starts as an empty list, so a missing library still
            // gives non-null values for both.
            Dictionary<string, string> allHits = new Dictionary<string, string>();
            result = new List<ContentItem>();
            if (!DoesLibraryExist())
            {
                return allHits;
            }

            allHits = m_contentStore.GetSearchItems(criteria, standardName, revitCategory, revitVersion, contentType);
            // The dictionary of all hits is returned whole, so the caller can count pages, while
            // result holds only the requested page as loaded items.
            result = GetPagedResult(allHits, pageNr, pageSize);
            return allHits;
        }

        /// <summary>
        /// Get a paged result set
        /// </summary>
        /// <param name="searchItems">Dictionary of items to select from</param>
        /// <param name="pageNr">Number of the current page</param>
        /// <param name="pageSize">Size of the the page</param>
        /// <returns>list of search results</returns>
        public IList<ContentItem> GetPagedResult(Dictionary<string, string> searchItems, int pageNr, int pageSize)
        {
            IList<ContentItem> results = new List<ContentItem>();
            if (searchItems == null || searchItems.Count.Equals(0))
            {
                return results;
            }

            // Pages are numbered from 1. For pageNr 3 and pageSize 20, startIndex is 40; with 45
            // hits the entries at positions 40 to 44 are loaded, giving five items.
            int startIndex = (pageNr - 1) * pageSize;
            // When the start lies at or past the end, no items are loaded. A pageNr of 0 or less
            // gives a negative start, which Skip treats as zero, so the first page is returned.
            if (searchItems.Count >= startIndex)
            {
                foreach (var item in searchItems.Skip(startIndex).Take(pageSize))
                {
                    // Dictionary is ContentItem->Path
                    string itemPath = Path.Combine(m_contentPath, item.Value);
                    // Each key is passed to the store together with the full file path. Items the
                    // store cannot load come back null and are dropped, so a page can hold fewer
                    // than pageSize items.
                    ContentItem loadedItem = m_contentStore.LoadItemFromFile(item.Key, itemPath);
                    if (loadedItem != null)
                    {
                        results.Add(loadedItem);
                    }
                }
            }

            return results;
        }

        public IList<ContentItem> GetUpdateableItems()
        {
            return m_contentStore.GetUpdateableItems();
        }

        /// <summary>
        /// Delete given items from the libraries
        /// </summary>
        /// <param name="contentItems">The items to be deleted</param>
        /// <returns>True on success</returns>
        public bool DeleteItems(IList<ContentItem> contentItems)
        {
            return m_contentStore.DeleteItems(contentItems, true);
        }

        /// <summary>
        /// Update content item
        /// </summary>
        /// <param name="contentItem">ContentItem to be updated</param>
        /// <returns>True on succes</returns>
        public bool UpdateItem(ContentItem contentItem)
        {
            return m_contentStore.UpdateItem(contentItem);
        }

        /// <summary>
        /// Gets the standard names of the User content library
        /// </summary>
        /// <returns>List of standard names</returns>
        public IList<string> GetStandardNames()
        {
            if (!DoesLibraryExist())
            {
                return new List<string>();
            }

            return m_contentStore.GetExistingStandardNames();
        }

        /// <summary>
        /// Gets the categories of the User content library
        /// </summary>
        /// <returns>List of categories</returns>
        public IList<string> GetCategories()
        {
            if (!DoesLibraryExist())
            {
                return new List<string>();
            }

            return m_contentStore.GetExistingCategories();
        }

        /// <summary>
        /// Get the versions of the User content library
        /// </summary>
        /// <returns>List of versions</returns>
        public IList<string> GetVersions()
        {
            if (!DoesLibraryExist())
            {
                return new List<string>();
            }

            return m_contentStore.GetExistingVersions();
        }

        /// <summary>
        /// Converts the given ContentItems to FamilyContainers
        /// </summary>
        /// <param name="contentItems">ContentItems to convert</param>
        /// <returns>List of FamilyContainers</returns>
        public IList<FamilyContainer> GetFamilyContainers(IList<ContentItem> contentItems)
        {
            // Create output list
            IList<FamilyContainer> retval = new List<FamilyContainer>();

            // A null list gives an empty result rather than an exception.
            if (contentItems == null)
            {
                return retval;
            }

            // Loop over ContentItems
            foreach (ContentItem item in contentItems)
            {
                // MIDENO and Model items are built from their metadata and linked .rfa file, and
                // FamilyContainer items from their stored JSON. Items of any other type, such as
                // Revit groups, are skipped without logging.
                if (item.ContentType == RalneFenContentType.MIDENO
                    || item.ContentType == RalneFenContentType.Model)
                {
                    FamilyContainer fc = GetFamilyContainerFromSymbolData(item);
                    if (fc != null)
                    {
                        retval.Add(fc);
                        continue;
                    }
                    else
                    {
                        // No linked .rfa matched the item's name; the item is logged and left out,
                        // so the remaining items are still converted.
                        Logging.ForApp("RalneFen").LogText(LogEntryType.Information, "Customer library", string.Format("Unable to get familycontainer for contentitem {0}", item.Id));
                        continue;
                    }
                }
                else if (item.ContentType == RalneFenContentType.FamilyContainer)
                {
                    FamilyContainer fc = GetFamilyContainerFromFC(item);
                    if (fc != null)
                    {
                        retval.Add(fc);
                        continue;
                    }
                    else
                    {
                        // Null here means a family path in the JSON tree matched no linked .rfa. A
                        // missing or empty JSON file instead yields an empty container, which is
                        // added.
                        Logging.ForApp("RalneFen").LogText(LogEntryType.Information, "Customer library", string.Format("Unable to get familycontainer for contentitem {0}", item.Id));
                        continue;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Converts the given ContentItems to GroupTypes
        /// </summary>
        /// <param name="contentItems">ContentItems to convert</param>
        /// <returns>List of GroupTypes</returns>
        public IList<GroupType> GetGroupTypes(IList<ContentItem> contentItems)
        {
            IList<GroupType> retval = new List<GroupType>();
            if (contentItems == null)
            {
                return retval;
            }
            //Create transaction
            var doc = RevitLayerGlobal.RevObj.Document;
            // All groups load in one transaction; any exception rolls back every group loaded so
            // far and returns an empty list.
            using (Transaction transaction = new Transaction(doc, "Load groups"))
            {
                transaction.Start();
                try
                {
                    // Only RevitGroup items are loaded; each is matched to the first linked file
                    // ending in its own name plus .rvt, ignoring case.
                    foreach (var contentItem in contentItems.Where(item => item.ContentType == RalneFenContentType.RevitGroup))
                    {
                        var groupName = contentItem.Name;
                        string castObjectPath = contentItem.LinkedFiles.Where(item => item.EndsWith(contentItem.Name + ".rvt", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                        if (string.IsNullOrEmpty(castObjectPath))
                        {
                            // A group item without such a link makes the method return null rather
                            // than the list, before Commit is reached.
                            return null;
                        }
                        var fullPath = Path.Combine(m_contentPath, castObjectPath);
                        // Groups that come back null are left out of the result but do not stop
                        // the loop.
                        var g = GroupHelper.LoadProjectAsGroup(doc, fullPath, groupName, true);
                        if (g != null)
                        {
                            retval.Add(g);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    Logging.ForApp("RalneFen").LogException(ex);
                    transaction.RollBack();
                    retval.Clear();
                }
            }
            return retval;
        }

        /// <summary>
        /// Builds a container only from the item's own fields and its linked files. The family file
        /// is the first link ending in Name + ".rfa" (case ignored), and without it the result is
        /// null. For Name "Valve", a link "Families\Valve.rfa" gives Path
        /// &lt;contentPath&gt;\Families\Valve.rfa.
        /// </summary>
        FamilyContainer GetFamilyContainerFromSymbolData(ContentItem contentItem)
        {
            var fc = new FamilyContainer();
            if (contentItem == null)
            {
                return fc;
            }
            fc.FamilyName = contentItem.Name;
            string castObjectPath = contentItem.LinkedFiles.Where(item => item.EndsWith(contentItem.Name + ".rfa", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if (string.IsNullOrEmpty(castObjectPath))
            {
                return null;
            }
            fc.Path = Path.Combine(m_contentPath, castObjectPath);
            fc.Description = contentItem.Description;
            fc.TypeName = contentItem.TypeName;

            // A linked .txt file with the same name marks the family as having a type catalog;
            // only its presence is recorded, not its path.
            var typeCatalog = contentItem.LinkedFiles.Where(item => item.EndsWith(contentItem.Name + ".txt", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            fc.HasTypeCatalog = !string.IsNullOrEmpty(typeCatalog);
            fc.IsMIDENO = false;

            //No need to continue reading, as MIDENO's do not host other MIDENO's (yet)
            return fc;
        }

        /// <summary>
        /// Loads a serialized FamilyContainer from the item's JSON file under the library folder,
        /// re-roots every family path inside it and copies its lookup CSVs into the shared lookup
        /// folder. A missing or empty JSON file gives an empty container rather than null; null is
        /// returned only when a family path cannot be resolved.
        /// </summary>
        internal FamilyContainer GetFamilyContainerFromFC(ContentItem contentItem)
        {
            if (contentItem == null)
            {
                return new FamilyContainer();
            }
            FamilyContainer result = new FamilyContainer();
            //Extract Json from file
            FileInfo fi = new FileInfo(Path.Combine(m_contentPath, contentItem.FamilyContainerPath));
            if (!fi.Exists)
            {
                return result;
            }
            // The whole file is read into memory before it is deserialized with Json.NET.
            var sr = new StreamReader(fi.FullName);
            var json = sr.ReadToEnd();
            sr.Close();
            //If the json is empty, return
            if (string.IsNullOrEmpty(json))
            {
                return result;
            }
            //Deserialize json
            result = Newtonsoft.Json.JsonConvert.DeserializeObject<FamilyContainer>(json);
            //Point all familypaths to the rght place
            try
            {
                // Path.Combine throws ArgumentNullException when no linked .rfa matches a family
                // name in the tree, so that case is reported to the caller as null.
                SetFamilyPath(result, contentItem);
            }
            catch (ArgumentNullException)
            {
                return null;
            }

            var typeCatalog = contentItem.LinkedFiles.Where(item => item.EndsWith(contentItem.Name + ".txt", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            result.HasTypeCatalog = !string.IsNullOrEmpty(typeCatalog);
            result.UseLocalLookupFiles = true;
            //Copy lookup files
            foreach (string csv in contentItem.LinkedFiles.Where(item => item.EndsWith(".csv")))
            {
                // Each linked .csv that exists on disk is copied by file name into the Pipe folder
                // under the global lookup table location, overwriting any file of the same name.
                // The .csv suffix match here is case-sensitive.
                var csvFile = Path.Combine(m_contentPath, csv);
                if (File.Exists(csvFile))
                {
                    // The file name is the part after the last backslash; a path with no backslash
                    // gives LastIndexOf -1, so the whole string is used.
                    var filename = csv.Substring(csv.LastIndexOf("\\") + 1);
                    var newPath = Path.Combine(General.Global.LookUpTableLocation, "Pipe", filename);
                    File.Copy(csvFile, newPath, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the container tree depth-first, setting each node's Path to the library-rooted
        /// link whose name ends in that node's own FamilyName + ".rfa". FamilyContainer nodes
        /// recurse into FamilyConnections and NestedFamilies, and NestedFamily nodes into their
        /// NestedFamilies. Any other FamilyContainerBase gets only its own path.
        /// </summary>
        private void SetFamilyPath(FamilyContainerBase familyContainerBase, ContentItem contentItem)
        {
            // Null inputs end the walk for this branch without changing anything.
            if (familyContainerBase == null || contentItem == null || contentItem.LinkedFiles == null)
            {
                return;
            }
            var familyPath = contentItem.LinkedFiles.Where(item => item.EndsWith(familyContainerBase.FamilyName + ".rfa", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            // With no matching link, familyPath is null and Path.Combine throws
            // ArgumentNullException. That aborts the whole walk, and GetFamilyContainerFromFC
            // catches it.
            familyContainerBase.Path = Path.Combine(m_contentPath, familyPath);
            if (familyContainerBase is FamilyContainer)
            {
                var fc = familyContainerBase as FamilyContainer;
                if (fc.FamilyConnections != null)
                {
                    foreach (var child in fc.FamilyConnections)
                    {
                        SetFamilyPath(child, contentItem);
                    }
                }
                if (fc.NestedFamilies != null)
                {
                    foreach (var child in fc.NestedFamilies)
                    {
                        SetFamilyPath(child, contentItem);
                    }
                }
                if (fc.FamilyUIConfiguration != null)
                {
                    // The image URL is turned into a local path by swapping the blob base address
                    // for the library folder and forward slashes for backslashes. For example,
                    // BaseBlob + "/img/a.png" becomes <contentPath>\img\a.png.
                    fc.FamilyUIConfiguration.ImageURL = fc.FamilyUIConfiguration.ImageURL.Replace(General.Global.BlobSettings.BaseBlob, m_contentPath).Replace("/", "\\");
                }
            }
            else if (familyContainerBase is NestedFamily)
            {
                var nf = familyContainerBase as NestedFamily;
                if (nf.NestedFamilies != null)
                {
                    foreach (var child in nf.NestedFamilies)
                    {
                        SetFamilyPath(child, contentItem);
                    }
                }
            }
        }
    }
}
