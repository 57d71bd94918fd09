/*
 * Keeps a Lucene.Net index of content items together with one JSON data file per item under the
 * same root folder, and joins the two when reading. Searches only read the stored Id and SubPath
 * of each hit; LoadItemFromFile then combines them with the root into a path ending in Id plus the
 * item extension and deserializes that file. Adding goes through an IndexWriter, deleting goes
 * through a writable IndexReader by Id term, and an update is a delete, then a re-add, then a
 * rewrite of the JSON file. The sort field and direction set through the properties are shared
 * state that every search reads. Each call opens and disposes its own writer, reader or searcher,
 * so no index handle stays open between calls.
 */
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Store;
using System;
using Lucene.Net.Analysis.Standard;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using RalneFen.Definitions;
using RalneFen.IO;
using RalneFen.Logging;
using RalneFen.RevitLayer;

namespace RalneFen.UserContent
{
    using Logging = RalneFen.Logging.Logging;
    /// <summary>
    /// Between calls an instance keeps only the opened directory, the analyzer and the sort
    /// settings.
    /// </summary>
    internal class ContentStore
    {
        #region Class members

        /// <summary>
        /// This root is both the index directory and the base for each stored SubPath, ImageName
        /// and LinkedFiles entry.
        /// </summary>
        private string m_contentPath = string.Empty;    //Path to the root of the content storage
        /// <summary>
        /// It is opened once in the constructor from m_contentPath, so the index files and the item
        /// folders share one root.
        /// </summary>
        private Lucene.Net.Store.Directory m_storeDirectory;             //Directory for search index
        /// <summary>
        /// The same analyzer tokenizes SearchKeys at indexing time and parses query text, so query
        /// terms are split and lowercased the same way as the indexed terms. NOT_ANALYZED fields
        /// bypass it, so term queries on them must match case and spacing exactly.
        /// </summary>
        private Analyzer m_analyzer;                    //General text analyzer based on the English language
        /// <summary>
        /// Hits beyond this count are dropped, in relevance order or in sort order.
        /// </summary>
        private int m_maxReturnItems = 5000;            //Defines the maximal amount of search hits we like to get
        /// <summary>
        /// Appended to an item Id to form its data file name, both when saving and when loading.
        /// </summary>
        private string m_itemExt = ".tmci";             //File extension for Revit Library Manager data files
        /// <summary>
        /// A name is only used for sorting when it is a non-empty key of m_sortOptions; any other
        /// value falls back to relevance order.
        /// </summary>
        private string m_sortingField = "";             //Field on which we could sort search results, leave empty for relevance
        private bool m_sortReverse = false;             //Value to indicate that we should apply inverse sorting
        /// <summary>
        /// Each value is a SortField type constant passed straight into new SortField.
        /// </summary>
        private Dictionary<string, int> m_sortOptions = new Dictionary<string, int>();  //Possible sorting options, key=property, value=sortFieldLookup

        /// <summary>
        /// An unknown field name is accepted here without error, and searches then return results
        /// in relevance order.
        /// </summary>
        public string SortingField { get { return m_sortingField; } set { m_sortingField = value; } }
        public bool SortReverse { get { return m_sortReverse; } set { m_sortReverse = value; } }
        /// <summary>
        /// The live dictionary is returned, so changes made by a caller affect later sort lookups.
        /// </summary>
        public Dictionary<string, int> SortOptions { get { return m_sortOptions; } }

        #endregion
        #region Constructor

        public ContentStore(string contentPath)
        {
            m_contentPath = contentPath;
            // Opening the directory does not create an index; AddItemsToStore creates one on first
            // use when LibraryExists is false.
            m_storeDirectory = FSDirectory.Open(m_contentPath);
            // Same LUCENE_30 version as the QueryParser instances in the search methods.
            m_analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_30);
            FillSortingDict();
        }

        /// <summary>
        /// The keys match the NOT_ANALYZED field names written by CreateLuceneDoc, so a sort
        /// compares the exact stored strings.
        /// </summary>
        private void FillSortingDict()
        {
            m_sortOptions = new Dictionary<string, int>();
            // The empty key never produces a sort, because searches reject an empty m_sortingField
            // before the lookup; choosing "" therefore means relevance.
            m_sortOptions.Add("", SortField.STRING);
            m_sortOptions.Add("Family", SortField.STRING);
            m_sortOptions.Add("TypeName", SortField.STRING);
            m_sortOptions.Add("Standard", SortField.STRING);
            m_sortOptions.Add("Category", SortField.STRING);
        }

        #endregion
        #region Public functions (-> Lucene.Net interface)

        /// <summary>
        /// Lucene writes segments.gen when an index is committed, so its presence is the test for
        /// an index under the root.
        /// </summary>
        public bool LibraryExists()
        {
            return (File.Exists(Path.Combine(m_contentPath, "segments.gen")));
        }

        public bool AddItemToStore(ContentItem contentItem)
        {
            bool created = false;

            //Check if item is valid
            if (contentItem == null || string.IsNullOrEmpty(contentItem.Name)) { return created; ; }

            // create is false, so this appends to an existing index; unlike AddItemsToStore it
            // does not check LibraryExists first.
            using (var writer = new IndexWriter(m_storeDirectory, m_analyzer, false, IndexWriter.MaxFieldLength.UNLIMITED))
            {
                Document doc = CreateLuceneDoc(contentItem);
                if (doc != null)
                {
                    writer.AddDocument(doc); //add new index entry               
                    // Runs after every single add here, so each call merges the index segments.
                    writer.Optimize(); //improves performance
                    created = true;
                }
                writer.Dispose(); //close handles
            }
            return created;
        }

        /// <summary>
        /// Returns the number of documents actually added. Items with a null or empty Name are
        /// skipped and not counted; for example, three items with one empty Name return 2.
        /// </summary>
        public int AddItemsToStore(IList<ContentItem> contentItems)
        {
            int created = 0;

            //Check if item is valid
            if (contentItems == null || contentItems.Count.Equals(0)) { return created; }

            // With no index yet, create is true and the writer builds a new one; otherwise it
            // appends to the existing index.
            bool createIndex = !LibraryExists();
            using (var writer = new IndexWriter(m_storeDirectory, m_analyzer, createIndex, IndexWriter.MaxFieldLength.UNLIMITED))
            {
                foreach (var item in contentItems)
                {
                    Document doc = CreateLuceneDoc(item);
                    if (doc != null)
                    {
                        writer.AddDocument(doc); //add new index entry               
                        created += 1;
                    }
                }

                // Optimized once for the whole batch rather than once per item.
                writer.Optimize(); //improves performance
                writer.Dispose(); //close handles
            }
            return created;
        }

        /// <summary>
        /// Returns null for an item without a Name, which both add methods treat as "skip this
        /// item".
        /// </summary>
        private Document CreateLuceneDoc(ContentItem contentItem)
        {
            if (contentItem == null || string.IsNullOrEmpty(contentItem.Name)) { return null; }

            // make a new, empty document
            Document doc = new Document();

            // Store data needed to refer to the actual content
            doc.Add(new Field("Id", contentItem.Id, Field.Store.YES, Field.Index.NOT_ANALYZED)); //not used for search, but needed for data save
            // Standard, Category, Family and TypeName are stored as exact strings. This makes them
            // usable for TermQuery filters and as sort keys, but a filter must match the stored
            // value exactly, including case.
            doc.Add(new Field("Standard", contentItem.StandardName, Field.Store.YES, Field.Index.NOT_ANALYZED)); //our group names
            doc.Add(new Field("Category", contentItem.RevitCategory, Field.Store.YES, Field.Index.NOT_ANALYZED)); //revit categories
            doc.Add(new Field("Family", contentItem.Name, Field.Store.YES, Field.Index.NOT_ANALYZED)); //revit group or family names
            doc.Add(new Field("TypeName", contentItem.TypeName, Field.Store.YES, Field.Index.NOT_ANALYZED)); //revit type name
            // The enum name is indexed as text, and GetUpdateableItems queries it with the same
            // ToString values.
            doc.Add(new Field("ContentType", contentItem.ContentType.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
            // Boolean flag stored as the text "-1" or "0".
            doc.Add(new Field("IsUser", contentItem.IsUserDefined ? "-1" : "0" , Field.Store.YES, Field.Index.NOT_ANALYZED));

            //Store a combined field for flexible search
            string searchKeys = contentItem.Classification + " " + contentItem.Description.Replace("_", " ") + " " + contentItem.Name + " " + contentItem.TypeName.Replace("_", " ") + " " + contentItem.SearchKeys + " " + contentItem.UserSearchKeys;

            // Extract and modifiy dimension data
            string dimensionData = contentItem.TypeName.IndexOf(" ") > 0 ? contentItem.TypeName.Substring(contentItem.TypeName.LastIndexOf(" ")) : "";
            // Only the last space-separated part of TypeName is taken, including its leading
            // space. For example, "Beam 200x300" gives " 200x300", which contains an x and is
            // appended as " 200 300", so 200 and 300 become separate search tokens. A TypeName
            // without a space yields "" and adds nothing.
            if (!string.IsNullOrEmpty(dimensionData) && dimensionData.IndexOf("x", StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                searchKeys = searchKeys + " " + dimensionData.ToLower().Replace("x", " ");
            }

            // This is the only analyzed field, and the only one that free-text queries can match
            // by word.
            doc.Add(new Field("SearchKeys", searchKeys, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field("RvtVersion", contentItem.RevitVersion, Field.Store.YES, Field.Index.NOT_ANALYZED));
            // Index.NO stores the value without indexing it. The value cannot be searched, and
            // searches only read it back to find the folder that holds the data file.
            doc.Add(new Field("SubPath", contentItem.GetTCMISubPath(), Field.Store.YES, Field.Index.NO));

            return doc;
        }

        /// <summary>
        /// Builds exact-match MUST clauses from the non-empty filter arguments, adds an optional
        /// free-text clause, and loads the data file for every hit. A returned list can be shorter
        /// than the hit list when a hit has no file.
        /// </summary>
        public IList<ContentItem> SearchItems(string criteria, string standardName, string revitCategory, string revitVersion, RalneFenContentType contentType)
        {
            IList<ContentItem> foundItems = new List<ContentItem>();

            //Setup dynamic search filter
            BooleanQuery filters = new BooleanQuery();
            // Each filter argument that is null or empty adds no clause, so it does not restrict
            // the results.
            if (!String.IsNullOrEmpty(standardName))
            {
                Query standardQuery = new TermQuery(new Term("Standard", standardName));
                filters.Add(standardQuery, Occur.MUST);
            }
            if (!String.IsNullOrEmpty(revitCategory))
            {
                Query categoryQuery = new TermQuery(new Term("Category", revitCategory));
                filters.Add(categoryQuery, Occur.MUST);
            }
            if (!String.IsNullOrEmpty(revitVersion))
            {
                Query versionQuery = new TermQuery(new Term("RvtVersion", revitVersion));
                filters.Add(versionQuery, Occur.MUST);
            }

            //Setup search query
            BooleanQuery query = new BooleanQuery();
            // Example: "beam (steel)*" becomes "beam \(steel\)*". The brackets are matched as
            // literal text, while the trailing star stays a prefix wildcard.
            if (!String.IsNullOrEmpty(criteria))
            {
                // Query syntax in the typed text is escaped, as in GetSearchItems; only a typed "*"
                // stays a wildcard.
                criteria = QueryParser.Escape(criteria).Replace("\\*", "*");
                // Two parsers over different default fields, each added as SHOULD, so a document
                // matches when either field matches the text.
                Query nameQuery = new QueryParser(Lucene.Net.Util.Version.LUCENE_30, "SearchKeys", m_analyzer).Parse(criteria);
                Query nameQueryUser = new QueryParser(Lucene.Net.Util.Version.LUCENE_30, "UserSearchKeys", m_analyzer).Parse(criteria);
                query.Add(nameQuery, Occur.SHOULD);
                query.Add(nameQueryUser, Occur.SHOULD);
            }
            // The text query is nested as one MUST clause, so it is ANDed with the filters. With
            // every argument empty, filters has no clauses and matches no documents.
            if (query.Clauses.Count > 0) { filters.Add(query, Occur.MUST); }

            //Apply query on directory and store the items in a list
            using (IndexReader indexReader = IndexReader.Open(m_storeDirectory, true))
            using (Searcher searcher = new IndexSearcher(indexReader))
            {
            // The same query serves both as a filter, which restricts the documents, and as the
            // query, which provides scoring.
            QueryWrapperFilter queriesFilter = new QueryWrapperFilter(filters);

            // Create sorting field if we use a dedicated sorting property
            Sort sortFilter = null;
            // A sort object is built only for a known, non-empty field name, with the direction
            // taken from m_sortReverse.
            if (!String.IsNullOrEmpty(m_sortingField) && m_sortOptions.ContainsKey(m_sortingField))
            {
                sortFilter = new Sort(new SortField(m_sortingField, m_sortOptions[m_sortingField], m_sortReverse));
            }

            ScoreDoc[] hits = null;
            if (sortFilter != null)
            {
                // With a sort, hits come ordered by the stored field value instead of by score.
                TopDocs topDocs = searcher.Search(filters, queriesFilter, m_maxReturnItems, sortFilter);
                hits = topDocs.ScoreDocs;
            }
            else
            {
                // Without a sort, the collector keeps the top m_maxReturnItems hits by descending
                // relevance.
                TopScoreDocCollector collector = TopScoreDocCollector.Create(m_maxReturnItems, true);
                searcher.Search(filters, collector);
                hits = collector.TopDocs().ScoreDocs;
            }

            for (int i = 0; i < hits.Length; i++)
            {
                int docId = hits[i].Doc;
                float score = hits[i].Score;
                Document doc = searcher.Doc(docId);

                string rvtVersion = doc.Get("RvtVersion");
                string categoryName = doc.Get("Category");

                string id = doc.Get("Id");
                string subPath = doc.Get("SubPath");

                // Documents lacking a stored Id or SubPath are skipped instead of failing.
                if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(subPath))
                {
                    // SubPath is relative to the content root, so the data file is looked up under
                    // root\SubPath\Id.tmci.
                    string searchBasePath = Path.Combine(m_contentPath, subPath);
                    ContentItem contentItem = LoadItemFromFile(id, searchBasePath);
                    if (contentItem != null) { foundItems.Add(contentItem); }
                }
            }

            }

            return foundItems;
        }

        /// <summary>
        /// Runs the same filters as SearchItems, but the text becomes a prefix search where every
        /// word must match. It returns an Id-to-SubPath map without loading any data file.
        /// </summary>
        public Dictionary<string, string> GetSearchItems(string criteria, string standardName, string revitCategory, string revitVersion, RalneFenContentType contentType)
        {
            Dictionary<string, string> foundItems = new Dictionary<string, string>();

            //Setup dynamic search filter
            BooleanQuery filters = new BooleanQuery();
            if (!String.IsNullOrEmpty(standardName))
            {
                Query standardQuery = new TermQuery(new Term("Standard", standardName));
                filters.Add(standardQuery, Occur.MUST);
            }
            if (!String.IsNullOrEmpty(revitCategory))
            {
                Query categoryQuery = new TermQuery(new Term("Category", revitCategory));
                filters.Add(categoryQuery, Occur.MUST);
            }
            if (!String.IsNullOrEmpty(revitVersion))
            {
                Query versionQuery = new TermQuery(new Term("RvtVersion", revitVersion));
                filters.Add(versionQuery, Occur.MUST);
            }

            // Create the search criteria
            if (!string.IsNullOrEmpty(criteria)) 
            {
                // Example: "steel beam" is escaped unchanged, then becomes "steel* AND beam" and
                // finally "steel* AND beam*". A star typed by the user is escaped to \* and turned
                // back into a wildcard.
                criteria = QueryParser.Escape(criteria);
                criteria = criteria.Replace("  ", " ").Replace(" ","* AND ").Replace("\\*", "*");
                // A trailing star is added only when one is missing, so "beam*" is not turned into
                // "beam**".
                if (!criteria.EndsWith("*")) { criteria += "*"; }

                // Leading wildcards allow input such as "*300". QueryParser lowercases wildcard
                // terms by default, which matches the lowercased tokens the StandardAnalyzer
                // indexed.
                QueryParser nameParser = new QueryParser(Lucene.Net.Util.Version.LUCENE_30, "SearchKeys", m_analyzer)
                {
                    AllowLeadingWildcard = true
                };

                Query nameQuery = nameParser.Parse(criteria);
                // The text clause is ANDed with the filters, so matches are limited to the chosen
                // Standard, Category and RvtVersion.
                filters.Add(nameQuery, Occur.MUST);
            }

            return GetDocumentItems(filters);
        }

        /// <summary>
        /// Shared search routine for the lookup methods. It applies the current sort settings and
        /// returns Id to SubPath for each hit, without reading any data file.
        /// </summary>
        private Dictionary<string, string> GetDocumentItems(Query searchQuery)
        {
            Dictionary<string, string> foundItems = new Dictionary<string, string>();

            //Apply query on directory and store the items in a list
            using (IndexReader indexReader = IndexReader.Open(m_storeDirectory, true))
            using (Searcher searcher = new IndexSearcher(indexReader))
            {
            QueryWrapperFilter queriesFilter = new QueryWrapperFilter(searchQuery);

            // Create sorting field if we use a dedicated sorting property
            Sort sortFilter = null;
            if (!String.IsNullOrEmpty(m_sortingField) && m_sortOptions.ContainsKey(m_sortingField))
            {
                sortFilter = new Sort(new SortField(m_sortingField, m_sortOptions[m_sortingField], m_sortReverse));
            }

            ScoreDoc[] hits = null;
            if (sortFilter != null)
            {
                // With a sort, the query acts as both filter and scorer, and hits are ordered by
                // the field value.
                TopDocs topDocs = searcher.Search(searchQuery, queriesFilter, m_maxReturnItems, sortFilter);
                hits = topDocs.ScoreDocs;
            }
            else
            {
                TopScoreDocCollector collector = TopScoreDocCollector.Create(m_maxReturnItems, true);
                searcher.Search(searchQuery, collector);
                hits = collector.TopDocs().ScoreDocs;

                // Without a sort field, m_sortReverse still applies here by reversing the
                // relevance order, so the least relevant hit comes first.
                if (m_sortReverse) { Array.Reverse(hits); }
            }

            for (int i = 0; i < hits.Length; i++)
            {
                int docId = hits[i].Doc;
                float score = hits[i].Score;
                Document doc = searcher.Doc(docId);

                string id = doc.Get("Id");
                string subPath = doc.Get("SubPath");

                if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(subPath))
                {
                    // Only the first document for an Id is kept; each later duplicate shows an
                    // error and is ignored.
                    if (!foundItems.ContainsKey(id))
                    {
                        foundItems.Add(id, subPath);
                    }
                    else
                    {
                        ErrorHandling.ShowDefaultError("Duplicate key in search documents");
                    }
                }
            }

            }

            return foundItems;
        }

        /// <summary>
        /// Both clauses are SHOULD with no MUST, so a document matches when its ContentType is
        /// either user or rlm.
        /// </summary>
        internal IList<ContentItem> GetUpdateableItems()
        {
            IList<ContentItem> foundItems = new List<ContentItem>();
            BooleanQuery typeFilter = new BooleanQuery();
            // The term must equal the enum name exactly as CreateLuceneDoc wrote it with ToString.
            Query user = new TermQuery(new Term("ContentType", RalneFenContentType.user.ToString()));
            typeFilter.Add(user, Occur.SHOULD);
            Query rlm = new TermQuery(new Term("ContentType", RalneFenContentType.rlm.ToString()));
            typeFilter.Add(rlm, Occur.SHOULD);

            //Get the dictionary from search -> which contains all items, not just groups
            Dictionary<string, string> foundIdPaths = GetDocumentItems(typeFilter);

            foreach (var item in foundIdPaths)
            {
                // Hits whose data file is missing or empty are left out of the result.
                ContentItem contentItem = LoadItemFromFile(item.Key, Path.Combine(m_contentPath, item.Value));
                if (contentItem != null) { foundItems.Add(contentItem); }
            }

            return foundItems;
        }

        /// <summary>
        /// Exact match on Family, and also on TypeName and Standard when they are given. An empty
        /// familyName returns an empty list without searching.
        /// </summary>
        public IList<ContentItem> GetExistingItems(string familyName, string typeName, string standardName)
        {
            IList<ContentItem> foundItems = new List<ContentItem>();
            if (String.IsNullOrEmpty(familyName)) { return foundItems; }

            //Setup dynamic search filter
            BooleanQuery filters = new BooleanQuery();
            if (!String.IsNullOrEmpty(familyName))
            {
                // Exact NOT_ANALYZED match, so "beam" does not find "Beam".
                Query nameQuery = new TermQuery(new Term("Family", familyName));
                filters.Add(nameQuery, Occur.MUST);
            }
            if (!String.IsNullOrEmpty(typeName))
            {
                Query typeQuery = new TermQuery(new Term("TypeName", typeName));
                filters.Add(typeQuery, Occur.MUST);
            }
            if (!String.IsNullOrEmpty(standardName))
            {
                Query standardQuery = new TermQuery(new Term("Standard", standardName));
                filters.Add(standardQuery, Occur.MUST);
            }

            //Get the dictionary from search -> which contains all items, not just groups
            Dictionary<string, string> foundIdPaths = GetDocumentItems(filters);

            foreach (var item in foundIdPaths)
            {
                ContentItem contentItem = LoadItemFromFile(item.Key, Path.Combine(m_contentPath, item.Value));
                if (contentItem != null) { foundItems.Add(contentItem); }
            }

            return foundItems;
        }

        /// <summary>
        /// This function search for existing content items by name and standard name -> only groups are returned
        /// Used for content item group classification and detail values
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="standardName"></param>
        /// <returns></returns>
        public IList<ContentItem> GetExistingGroupItems(string groupName, string standardName)
        {
            // The search matches any content type. The group check happens after loading, against
            // the ContentType read from the data file rather than the indexed one.
            IList<ContentItem> foundItems = new List<ContentItem>();
            if (String.IsNullOrEmpty(groupName)) { return foundItems; }

            //Setup dynamic search filter
            BooleanQuery filters = new BooleanQuery();
            if (!String.IsNullOrEmpty(groupName))
            {
                Query nameQuery = new TermQuery(new Term("Family", groupName));
                filters.Add(nameQuery, Occur.MUST);
            }
            if (!String.IsNullOrEmpty(standardName))
            {
                Query standardQuery = new TermQuery(new Term("Standard", standardName));
                filters.Add(standardQuery, Occur.MUST);
            }

            //Get the dictionary from search -> which contains all items, not just groups
            Dictionary<string, string> foundIdPaths = GetDocumentItems(filters);

            foreach (var item in foundIdPaths)
            {
                ContentItem contentItem = LoadItemFromFile(item.Key, Path.Combine(m_contentPath, item.Value));
                if (contentItem != null) 
                {
                    // Items of any other type are dropped even though the search matched them.
                    if (contentItem.ContentType == RalneFenContentType.group) 
                    { 
                        foundItems.Add(contentItem); 
                    }
                }
            }

            return foundItems;
        }

        /// <summary>
        /// This function takes ItemId and base search folder and loads the data file which contains the content item
        /// </summary>
        /// <param name="itemId">Id of item to load from file</param>
        /// <param name="basePath">Path to search for tmci file called &lt;itemId&gt;.tmci</param>
        /// <returns></returns>
        internal ContentItem LoadItemFromFile(string itemId, string basePath)
        {
            // Returns null when the file is missing or empty, and callers treat null as "no item".
            ContentItem contentItem = null;
            string filePath = Path.Combine(basePath, itemId + m_itemExt);
            if (!File.Exists(filePath)) { return contentItem; }

            // JSON is read as a ContentItem; Newtonsoft returns null for content such as "null",
            // which the check below allows for.
            using (StreamReader sr = new StreamReader(filePath))
            {
                string jsonContent = sr.ReadToEnd();
                if (string.IsNullOrEmpty(jsonContent)) { return contentItem; }
                contentItem = JsonConvert.DeserializeObject<ContentItem>(jsonContent);

                //Remove temporarily copied leading backslash
                if (contentItem != null && !string.IsNullOrEmpty(contentItem.FamilyContainerPath) && contentItem.FamilyContainerPath.StartsWith("\\"))
                {
                    // The first character of ImageName and of every LinkedFiles entry is removed
                    // too, whenever FamilyContainerPath starts with a backslash.
                    contentItem.ImageName = contentItem.ImageName.Substring(1);
                    contentItem.FamilyContainerPath = contentItem.FamilyContainerPath.Substring(1);

                    for (int i=0; i< contentItem.LinkedFiles.Count; i++)
                    {
                        contentItem.LinkedFiles[i] = contentItem.LinkedFiles[i].Substring(1);
                    }
                }
            }

            return contentItem;
        }

        /// <summary>
        /// Wraps the item in a one-element list so that single and batch deletes share one path.
        /// </summary>
        public bool DeleteItem(ContentItem contentItem, bool deleteFilesOnDisk = true)
        {
            bool deleted = false;
            if (contentItem == null) { return deleted; }
            return DeleteItems(new List<ContentItem>() { contentItem }, deleteFilesOnDisk);
        }

        public bool DeleteItems(IList<ContentItem> contentItems, bool deleteFilesOnDisk = true)
        {
            bool deleted = false;
            if (contentItems == null) { return deleted; }

            // With no index there is nothing to remove, and the call reports success.
            if (!LibraryExists()) { return true; }

            try
            {
                //Code taken from http://stackoverflow.com/questions/8870720/removing-document-from-lucene-nets-directory-or-indexreader
                using (IndexReader reader = IndexReader.Open(m_storeDirectory, false))
                {
                    IndexSearcher searcher = new IndexSearcher(reader);
                    foreach (ContentItem item in contentItems)
                    {
                        // delete an individual document, without the need for a new search
                        if (reader.DeleteDocuments(new Term("Id", item.Id)) > 0)
                        {
                            if (deleteFilesOnDisk)
                            {
                                // Item has been removed fro the Library, now let's delete the files
                                FileInfo metaDatafile = new FileInfo(Path.Combine(m_contentPath, item.GetTCMISubPath(), item.Id + m_itemExt));
                                if (metaDatafile.Exists) { metaDatafile.Delete(); }

                                //Content item is user defined or we have local install versions
                                if (item.IsUserDefined || String.IsNullOrEmpty(item.FamilyContainerPath))
                                {
                                    if (item.ContentType == RalneFenContentType.group)
                                    {
                                        // Is user is true, RLM group item, content item are not physical files. Instead all items exist here, bit we have many copies
                                        DeleteContentItemFiles(item);
                                    }
                                }
                            }
                            // The result is true when at least one of the items was found and
                            // removed.
                            deleted = true;
                        }
                    }

                    //Finalize search update
                    reader.Commit();
                    reader.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false, even if some items were already
                // removed.
                Logging.ForApp("RalneFen").LogException(ex);
                deleted = false;
            }

            return deleted;
        }

        /// <summary>
        /// Delete, re-add, then save. The index deletion keeps files on disk so the JSON file can
        /// be overwritten afterwards.
        /// </summary>
        public bool UpdateItem(ContentItem contentItem)
        {
            bool updated = false;

            //Check if item is valid
            if (contentItem == null || !LibraryExists()) { return updated; }

            try
            {
                // If the item is not in the index, the delete returns false and nothing is added,
                // so only indexed items can be updated.
                if (DeleteItem(contentItem, false))
                {
                    // AddItemsToStore is used instead of AddItemToStore because it creates the
                    // index when none exists.
                    if (AddItemsToStore(new List<ContentItem>() { contentItem }) > 0)
                    {
                        updated = true;
                        SaveItemToDisk(contentItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                updated = false;
            }

            return updated;
        }

        /// <summary>
        /// Returns true only when the deletions succeeded and every item was re-added. For example,
        /// three items with one unnamed gives 2, which is not 3, so the result is false.
        /// </summary>
        public bool UpdateItems(IList<ContentItem> contentItems)
        {
            bool updated = false;

            //Check if item is valid
            if (contentItems == null || contentItems.Count.Equals(0) || !LibraryExists()) { return updated; }

            try
            {
                if (DeleteItems(contentItems, false))
                {
                    updated = AddItemsToStore(contentItems).Equals(contentItems.Count);
                    // Runs whenever the deletions succeeded, including when some items were not
                    // re-added.
                    SaveItemsToDisk(contentItems);
                }
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                updated = false;
            }

            return updated;
        }

        /// <summary>
        /// The returned flag reflects only LinkedFiles: it is true when that list is not null, even
        /// if it is empty. Deleting the image does not change the result.
        /// </summary>
        private bool DeleteContentItemFiles(ContentItem contentItem)
        {
            bool deleted = false;
            if (contentItem == null) { return deleted; }

            //Remove common linked files -> can be shared among group versions
            if (contentItem.LinkedFiles != null)
            {
                foreach (string s in contentItem.LinkedFiles)
                {
                    // LinkedFiles entries are relative to the content root, after the backslash
                    // trimming done in LoadItemFromFile.
                    FileInfo file = new FileInfo(Path.Combine(this.m_contentPath, s));
                    if (file.Exists) { file.Delete(); }
                }
                deleted = true;
            }

            //Remove dedicated image file
            if (!string.IsNullOrEmpty(contentItem.ImageName))
            {
                FileInfo imgFile = new FileInfo(Path.Combine(this.m_contentPath, contentItem.ImageName));
                if (imgFile.Exists) { imgFile.Delete(); }
            }

            return deleted;
        }

        /// <summary>
        /// Returns the distinct indexed values, sorted in term order.
        /// </summary>
        public IList<string> GetExistingStandardNames()
        {
            return GetUniqueFieldValues("Standard").ToList();
        }

        public IList<string> GetExistingCategories()
        {
            return GetUniqueFieldValues("Category").ToList();
        }

        public IList<string> GetExistingVersions()
        {
            return GetUniqueFieldValues("RvtVersion").ToList();
        }

        /// <summary>
        /// Because this is an iterator, the reader opens on the first MoveNext, and finally closes
        /// it when enumeration ends or is abandoned. Each caller's ToList enumerates fully, so the
        /// reader is closed before the caller returns.
        /// </summary>
        private IEnumerable<string> GetUniqueFieldValues(string fieldName)
        {
            IndexReader indexReader = IndexReader.Open(m_storeDirectory, true);
            // The enumeration starts at the first term of fieldName. Terms are ordered by field
            // and then by text, so each value appears once and in sorted order.
            TermEnum terms = indexReader.Terms(new Term(fieldName));
            try
            {
                do
                {
                    Term term = terms.Term;
                    // The first term from another field marks the end of this field's values.
                    if (term.Field != fieldName)
                    {
                        yield break;
                    }
                    yield return term.Text;

                } while (terms.Next());
            }
            finally
            {
                terms.Dispose();
                indexReader.Dispose();
            }
        }

        public void SaveItemsToDisk(IList<ContentItem> contentItems)
        {
            // A null or empty list writes nothing.
            if (contentItems == null || contentItems.Count.Equals(0)) { return; }
            foreach (var item in contentItems)
            {
                SaveItemToDisk(item);
            }
        }

        /// <summary>
        /// Writes to root\SubPath\Id.tmci, the same path LoadItemFromFile reads, and overwrites any
        /// existing file because append is false.
        /// </summary>
        public void SaveItemToDisk(ContentItem contentItem)
        {
            // Indented JSON of the whole item, which LoadItemFromFile reads back with JsonConvert.
            string output = JsonConvert.SerializeObject(contentItem, Formatting.Indented);
            string dataFile = Path.Combine(Path.Combine(m_contentPath, contentItem.GetTCMISubPath()), contentItem.Id + m_itemExt);
            IOHelper.CheckOrCreatePath(dataFile);
            using (StreamWriter sw = new StreamWriter(dataFile, false))
            {
                sw.Write(output);
                sw.Close();
            }
        }

        #endregion

    }
}
