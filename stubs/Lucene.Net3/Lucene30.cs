// Stand-in for the Lucene.Net 3.0.3 API (the members RalneFen.UserContent calls), handing each call on to the
// served Lucene.Net 4.8.0-beta00018 package (referenced under the extern alias L48).
extern alias L48;

using System;
using System.Collections.Generic;
using System.Linq;
using L = L48::Lucene.Net;

namespace Lucene.Net.Util
{
    public enum Version
    {
        LUCENE_30
    }

    internal static class Versions
    {
        public const L.Util.LuceneVersion Current = L.Util.LuceneVersion.LUCENE_48;
    }
}

namespace Lucene.Net.Store
{
    public abstract class Directory : IDisposable
    {
        internal L.Store.Directory Inner;
        public void Dispose() => Inner.Dispose();
    }

    public class FSDirectory : Directory
    {
        private FSDirectory(L.Store.Directory inner) { Inner = inner; }
        public static FSDirectory Open(string path) => new FSDirectory(L.Store.FSDirectory.Open(path));
        public static FSDirectory Open(System.IO.DirectoryInfo path) => new FSDirectory(L.Store.FSDirectory.Open(path));
    }
}

namespace Lucene.Net.Analysis
{
    public abstract class Analyzer : IDisposable
    {
        internal L.Analysis.Analyzer Inner;
        public void Dispose() => Inner.Dispose();
    }
}

namespace Lucene.Net.Analysis.Standard
{
    /// <summary>English stop words, lower case, standard tokens (as in 3.0).</summary>
    public class StandardAnalyzer : Lucene.Net.Analysis.Analyzer
    {
        public StandardAnalyzer(Lucene.Net.Util.Version version)
        {
            // The version argument is ignored, so stop words, lower-casing and tokens come from
            // the 4.8 StandardAnalyzer. Its tokenizer follows Unicode word-break rules rather than
            // the 3.0 grammar, so some text can split into different terms.
            Inner = new L.Analysis.Standard.StandardAnalyzer(Lucene.Net.Util.Versions.Current);
        }
    }
}

namespace Lucene.Net.Documents
{
    public sealed class Document
    {
        internal readonly L.Documents.Document Inner;
        public Document() { Inner = new L.Documents.Document(); }
        internal Document(L.Documents.Document inner) { Inner = inner; }
        public void Add(Field field) => Inner.Add(field.Inner);
        public string Get(string name) => Inner.Get(name);
    }

    public sealed class Field
    {
        public enum Store { YES, NO }
        public enum Index { NO, ANALYZED, NOT_ANALYZED, NOT_ANALYZED_NO_NORMS, ANALYZED_NO_NORMS }

        internal readonly L.Documents.Field Inner;

        /// <summary>ANALYZED becomes a text field, NOT_ANALYZED a single-term string field, NO a stored-only field.</summary>
        public Field(string name, string value, Store store, Index index)
        {
            L.Documents.Field.Store stored = store == Store.YES ? L.Documents.Field.Store.YES : L.Documents.Field.Store.NO;
            // A null value becomes an empty string here, whereas the 3.0 Field constructor throws
            // on null.
            value = value ?? string.Empty;
            switch (index)
            {
                case Index.ANALYZED:
                case Index.ANALYZED_NO_NORMS:
                    // ANALYZED_NO_NORMS still gets norms here, because TextField keeps them,
                    // unlike 3.0.
                    Inner = new L.Documents.TextField(name, value, stored);
                    break;
                case Index.NOT_ANALYZED:
                case Index.NOT_ANALYZED_NO_NORMS:
                    // StringField omits norms, so NOT_ANALYZED loses the norms that 3.0 keeps for
                    // it.
                    Inner = new L.Documents.StringField(name, value, stored);
                    break;
                default:
                    // Index.NO always stores the value, even with Store.NO, whereas 3.0 rejects a
                    // field that is neither stored nor indexed.
                    Inner = new L.Documents.StoredField(name, value);
                    break;
            }
        }
    }
}

namespace Lucene.Net.Index
{
    using Lucene.Net.Analysis;
    using Lucene.Net.Documents;
    using Lucene.Net.Store;

    public sealed class Term
    {
        public Term(string field, string text) { Field = field; Text = text; }
        public Term(string field) : this(field, string.Empty) { }
        public string Field { get; }
        public string Text { get; }
        internal L.Index.Term ToInner() => new L.Index.Term(Field, Text);
    }

    public class IndexWriter : IDisposable
    {
        public sealed class MaxFieldLength
        {
            public static readonly MaxFieldLength UNLIMITED = new MaxFieldLength();
            public static readonly MaxFieldLength LIMITED = new MaxFieldLength();
        }

        private readonly L.Index.IndexWriter m_inner;

        /// <summary>create starts a new index; without it the index must exist (as in 3.0).</summary>
        public IndexWriter(Directory directory, Analyzer analyzer, bool create, MaxFieldLength maxFieldLength)
        {
            // MaxFieldLength is ignored, so LIMITED does not cut fields at the 10,000 terms that
            // 3.0 indexes at most.
            var config = new L.Index.IndexWriterConfig(Lucene.Net.Util.Versions.Current, analyzer.Inner)
            {
                OpenMode = create ? L.Index.OpenMode.CREATE : L.Index.OpenMode.APPEND
            };
            m_inner = new L.Index.IndexWriter(directory.Inner, config);
        }

        public void AddDocument(Document document) => m_inner.AddDocument(document.Inner);
        public void DeleteDocuments(Term term) => m_inner.DeleteDocuments(term.ToInner());
        public void Optimize() => m_inner.ForceMerge(1);
        public void Commit() => m_inner.Commit();
        public void Dispose() => m_inner.Dispose();
        public void Close() => Dispose();
    }

    /// <summary>A reader of the index; one opened for writing deletes through a 4.8 writer, committed by Commit.</summary>
    public class IndexReader : IDisposable
    {
        internal readonly L.Index.DirectoryReader Inner;
        private readonly Directory m_directory;
        private L.Index.IndexWriter m_writer;

        private IndexReader(Directory directory)
        {
            m_directory = directory;
            Inner = L.Index.DirectoryReader.Open(directory.Inner);
        }

        /// <summary>
        /// readOnly is ignored, so DeleteDocuments still works on a reader opened read-only, where
        /// 3.0 throws.
        /// </summary>
        public static IndexReader Open(Directory directory, bool readOnly) => new IndexReader(directory);

        public int MaxDoc => Inner.MaxDoc;
        public int NumDocs() => Inner.NumDocs;

        /// <summary>Deletes the documents holding the term; the number of them.</summary>
        public int DeleteDocuments(Term term)
        {
            int count = new L.Search.IndexSearcher(Inner).Search(new L.Search.TermQuery(term.ToInner()), Math.Max(1, Inner.MaxDoc)).TotalHits;
            if (count > 0)
            {
                if (m_writer == null)
                {
                    var config = new L.Index.IndexWriterConfig(Lucene.Net.Util.Versions.Current, new L.Analysis.Core.KeywordAnalyzer()) { OpenMode = L.Index.OpenMode.APPEND };
                    m_writer = new L.Index.IndexWriter(m_directory.Inner, config);
                }

                // The deletion goes through a separate writer and Inner is never reopened. This
                // reader's NumDocs, MaxDoc and searches therefore still count the deleted
                // documents, unlike a 3.0 reader, which sees its own deletions at once.
                m_writer.DeleteDocuments(term.ToInner());
            }

            return count;
        }

        public void Commit() => m_writer?.Commit();

        /// <summary>The terms in (field, text) order from the given one on.</summary>
        public TermEnum Terms(Term start)
        {
            var terms = new List<Term>();
            var fields = L.Index.MultiFields.GetFields(Inner);
            if (fields != null)
            {
                foreach (string field in fields.OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (string.CompareOrdinal(field, start.Field) < 0) continue;
                    var termsEnum = fields.GetTerms(field)?.GetEnumerator();
                    if (termsEnum == null) continue;
                    while (termsEnum.MoveNext())
                    {
                        string text = termsEnum.Term.Utf8ToString();
                        if (field == start.Field && string.CompareOrdinal(text, start.Text) < 0) continue;
                        terms.Add(new Term(field, text));
                    }
                }
            }

            return new TermEnum(terms);
        }

        public void Dispose()
        {
            m_writer?.Dispose();
            m_writer = null;
            Inner.Dispose();
        }

        public void Close() => Dispose();
    }

    public class TermEnum : IDisposable
    {
        private readonly IList<Term> m_terms;
        private int m_index;
        internal TermEnum(IList<Term> terms) { m_terms = terms; }

        /// <summary>The current term; an empty one (no field) past the end.</summary>
        public Term Term => m_index < m_terms.Count ? m_terms[m_index] : new Term(string.Empty, string.Empty);
        public bool Next() => ++m_index < m_terms.Count;
        public void Dispose() { }
        public void Close() { }
    }
}

namespace Lucene.Net.Search
{
    using Lucene.Net.Documents;
    using Lucene.Net.Index;

    public enum Occur { MUST, SHOULD, MUST_NOT }

    public abstract class Query
    {
        internal L.Search.Query Inner;
        public override string ToString() => Inner.ToString();
    }

    internal sealed class WrappedQuery : Query
    {
        public WrappedQuery(L.Search.Query inner) { Inner = inner; }
    }

    public class TermQuery : Query
    {
        public TermQuery(Term term) { Inner = new L.Search.TermQuery(term.ToInner()); }
    }

    public class BooleanClause
    {
        public BooleanClause(Query query, Occur occur) { Query = query; Occur = occur; }
        public Query Query { get; }
        public Occur Occur { get; }
    }

    public class BooleanQuery : Query
    {
        private readonly List<BooleanClause> m_clauses = new List<BooleanClause>();
        public BooleanQuery() { Inner = new L.Search.BooleanQuery(); }

        public void Add(Query query, Occur occur)
        {
            ((L.Search.BooleanQuery)Inner).Add(query.Inner,
                occur == Occur.MUST ? L.Search.Occur.MUST : occur == Occur.SHOULD ? L.Search.Occur.SHOULD : L.Search.Occur.MUST_NOT);
            m_clauses.Add(new BooleanClause(query, occur));
        }

        public IList<BooleanClause> Clauses => m_clauses;
    }

    public abstract class Filter
    {
        internal L.Search.Filter Inner;
    }

    public class QueryWrapperFilter : Filter
    {
        public QueryWrapperFilter(Query query) { Inner = new L.Search.QueryWrapperFilter(query.Inner); }
    }

    public class SortField
    {
        public const int SCORE = 0;
        public const int DOC = 1;
        public const int STRING = 3;
        public const int INT = 4;
        public const int FLOAT = 5;
        public const int LONG = 6;
        public const int DOUBLE = 7;

        internal readonly L.Search.SortField Inner;

        public SortField(string field, int type, bool reverse)
        {
            L.Search.SortFieldType sortType;
            switch (type)
            {
                case SCORE: sortType = L.Search.SortFieldType.SCORE; break;
                case DOC: sortType = L.Search.SortFieldType.DOC; break;
                case INT: sortType = L.Search.SortFieldType.INT32; break;
                case FLOAT: sortType = L.Search.SortFieldType.SINGLE; break;
                case LONG: sortType = L.Search.SortFieldType.INT64; break;
                case DOUBLE: sortType = L.Search.SortFieldType.DOUBLE; break;
                default: sortType = L.Search.SortFieldType.STRING; break;
            }

            Inner = new L.Search.SortField(field, sortType, reverse);
        }
    }

    public class Sort
    {
        internal readonly L.Search.Sort Inner;
        public Sort(params SortField[] fields) { Inner = new L.Search.Sort(fields.Select(f => f.Inner).ToArray()); }
    }

    public class ScoreDoc
    {
        public ScoreDoc(int doc, float score) { Doc = doc; Score = score; }
        public int Doc { get; set; }
        public float Score { get; set; }
    }

    public class TopDocs
    {
        internal TopDocs(L.Search.TopDocs inner)
        {
            TotalHits = inner.TotalHits;
            ScoreDocs = inner.ScoreDocs.Select(d => new ScoreDoc(d.Doc, d.Score)).ToArray();
        }

        public int TotalHits { get; }
        public ScoreDoc[] ScoreDocs { get; }
    }

    public abstract class Collector
    {
        internal L.Search.ICollector Inner;
    }

    public sealed class TopScoreDocCollector : Collector
    {
        private TopScoreDocCollector(L.Search.TopScoreDocCollector inner) { Inner = inner; }
        public static TopScoreDocCollector Create(int numHits, bool docsScoredInOrder) => new TopScoreDocCollector(L.Search.TopScoreDocCollector.Create(numHits, docsScoredInOrder));
        public TopDocs TopDocs() => new TopDocs(((L.Search.TopScoreDocCollector)Inner).GetTopDocs());
    }

    public abstract class Searcher : IDisposable
    {
        internal L.Search.IndexSearcher Inner;

        public TopDocs Search(Query query, Filter filter, int n, Sort sort) => new TopDocs(Inner.Search(query.Inner, filter?.Inner, n, sort.Inner));
        public TopDocs Search(Query query, Filter filter, int n) => new TopDocs(Inner.Search(query.Inner, filter?.Inner, n));
        public TopDocs Search(Query query, int n) => new TopDocs(Inner.Search(query.Inner, n));
        public void Search(Query query, Collector collector) => Inner.Search(query.Inner, collector.Inner);
        public Document Doc(int docId) => new Document(Inner.Doc(docId));
        public virtual void Dispose() { }
        public void Close() => Dispose();
    }

    public class IndexSearcher : Searcher
    {
        public IndexSearcher(IndexReader reader) { Inner = new L.Search.IndexSearcher(reader.Inner); }
    }
}

namespace Lucene.Net.QueryParsers
{
    using Lucene.Net.Analysis;
    using Lucene.Net.Search;

    public class ParseException : Exception
    {
        public ParseException(string message, Exception inner) : base(message, inner) { }
    }

    public class QueryParser
    {
        private readonly L.QueryParsers.Classic.QueryParser m_inner;

        public QueryParser(Lucene.Net.Util.Version version, string field, Analyzer analyzer)
        {
            m_inner = new L.QueryParsers.Classic.QueryParser(Lucene.Net.Util.Versions.Current, field, analyzer.Inner);
        }

        public bool AllowLeadingWildcard
        {
            get => m_inner.AllowLeadingWildcard;
            set => m_inner.AllowLeadingWildcard = value;
        }

        public Query Parse(string query)
        {
            try
            {
                return new WrappedQuery(m_inner.Parse(query));
            }
            catch (L.QueryParsers.Classic.ParseException ex)
            {
                throw new ParseException(ex.Message, ex);
            }
        }

        public static string Escape(string s) => L.QueryParsers.Classic.QueryParserBase.Escape(s);
    }
}
