// Stand-in for the Revit API (RevitAPI.dll): the Document, an in-memory store of elements, and the element
// collector and filters that query it, written from the calls the parts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    public partial class Document : IDisposable
    {
        /// <summary>
        /// Collectors go through elements in ascending id order because this store is sorted by id.
        /// Revit does not promise any order.
        /// </summary>
        private readonly SortedDictionary<int, Element> m_elements = new SortedDictionary<int, Element>();
        private int m_nextId = 1;
        private ProjectInfo m_projectInfo;

        /// <summary>Stand-in host: a new empty project, or family document when isFamilyDocument is true.</summary>
        public Document(string title = "Project1", bool isFamilyDocument = false, ApplicationServices.Application application = null)
        {
            Title = title;
            IsFamilyDocument = isFamilyDocument;
            Application = application ?? new ApplicationServices.Application();
            ParameterBindings = new BindingMap(this);
            Create = new Creation.Document(this);
            FamilyCreate = new Creation.FamilyItemFactory(this);
            if (isFamilyDocument) FamilyManager = new FamilyManager(this);
            ActiveProjectLocation = new ProjectLocation();
            Settings = new Settings();
        }

        public string Title { get; set; }
        public string PathName { get; set; } = string.Empty;
        public bool IsFamilyDocument { get; }
        public bool IsLinked { get; set; }
        public bool IsWorkshared { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsModified { get; internal set; }
        public bool IsValidObject => !IsClosed;
        /// <summary>Set by Close, cleared when the path is opened again; a closed document's elements are no longer valid.</summary>
        internal bool IsClosed { get; set; }
        public ApplicationServices.Application Application { get; }
        public Creation.Document Create { get; }
        public Creation.FamilyItemFactory FamilyCreate { get; }
        public FamilyManager FamilyManager { get; }
        public Family OwnerFamily { get; set; }
        public BindingMap ParameterBindings { get; }
        public ProjectLocation ActiveProjectLocation { get; set; }
        public Settings Settings { get; }
        public View ActiveView { get; set; }

        /// <summary>True while a transaction is open.</summary>
        public bool IsModifiable => OpenTransaction != null;
        internal Transaction OpenTransaction { get; set; }

        public ProjectInfo ProjectInformation
        {
            get
            {
                if (m_projectInfo == null && !IsFamilyDocument)
                {
                    m_projectInfo = new ProjectInfo { Name = "Project Information", Category = Categories.Get(BuiltInCategory.OST_ProjectInformation) };
                    AddElement(m_projectInfo);
                }
                return m_projectInfo;
            }
        }

        /// <summary>Stand-in host: puts an element into the store, gives it the next id and binds the bound parameters.</summary>
        public T AddElement<T>(T element) where T : Element
        {
            if (element.Document != null && element.Document != this) throw new InvalidOperationException("The element belongs to another document.");
            if (element.Id == ElementId.InvalidElementId) element.Id = new ElementId(m_nextId++);
            else m_nextId = Math.Max(m_nextId, element.Id.IntegerValue + 1);
            element.Document = this;
            m_elements[element.Id.IntegerValue] = element;
            if (element is FamilySymbol symbol && symbol.Family != null) symbol.Family.AddSymbolId(symbol.Id);
            ParameterBindings.ApplyAll(element);
            IsModified = true;
            return element;
        }

        internal bool Contains(ElementId id) => !IsClosed && id != null && m_elements.ContainsKey(id.IntegerValue);
        internal IEnumerable<Element> AllElements() => m_elements.Values.ToList();

        public Element GetElement(ElementId id) => id != null && m_elements.TryGetValue(id.IntegerValue, out Element e) ? e : null;
        public Element GetElement(string uniqueId) => m_elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);
        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        /// <summary>Deletes the element; a group takes its members with it.</summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            var deleted = new List<ElementId>();
            // Only the members of a group are deleted along with it, and no open transaction is
            // needed. Revit also deletes an element's other dependents, such as tags of it, and
            // throws when no transaction is open.
            if (m_elements.TryGetValue(elementId.IntegerValue, out Element element) && m_elements.Remove(elementId.IntegerValue)) deleted.Add(elementId);
            if (element is Group group) foreach (ElementId member in group.GetMemberIds().Where(id => GetElement(id)?.GroupId == group.Id)) deleted.AddRange(Delete(member));
            IsModified |= deleted.Count > 0;
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds) => elementIds.SelectMany(Delete).ToList();

        /// <summary>
        /// The document as it is now, for a roll-back to put back: the elements it holds and the fields of each, of its
        /// location, parameters and connectors (of lists and dictionaries, their contents).
        /// </summary>
        internal Action KeepState()
        {
            var restore = new List<Action>();
            KeepContents(m_elements, restore);
            foreach (Element e in m_elements.Values)
            {
                ConnectorManager connectors = e.OwnConnectorManager;
                foreach (object part in new object[] { e, e.Location, connectors }.Concat(e.GetOrderedParameters()).Concat(connectors?.Connectors.Cast<object>() ?? new object[0]))
                    KeepFields(part, restore);
            }
            return () => restore.ForEach(undo => undo());
        }

        private static void KeepFields(object owner, List<Action> restore)
        {
            for (Type type = owner?.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(owner);
                    KeepContents(value, restore);
                    if (!field.IsInitOnly) restore.Add(() => field.SetValue(owner, value));
                }
            }
        }

        private static void KeepContents(object value, List<Action> restore)
        {
            if (value is IList list && !list.IsFixedSize && !list.IsReadOnly)
            {
                var items = list.Cast<object>().ToList();
                restore.Add(() => { list.Clear(); items.ForEach(item => list.Add(item)); });
            }
            else if (value is IDictionary map && !map.IsFixedSize && !map.IsReadOnly)
            {
                var entries = new List<DictionaryEntry>();
                foreach (DictionaryEntry entry in map) entries.Add(entry);
                restore.Add(() => { map.Clear(); entries.ForEach(entry => map[entry.Key] = entry.Value); });
            }
        }

        /// <summary>
        /// Does nothing in this stub. In Revit, Regenerate updates the model's elements after
        /// changes.
        /// </summary>
        public void Regenerate() { }
        public bool Close() => Close(false);
        /// <summary>
        /// saveModified is ignored. Nothing is written, and the document stays in the application's
        /// Documents set; the stub only marks it closed and returns true. Revit saves a modified
        /// document first when saveModified is true, and removes it from the open documents.
        /// </summary>
        public bool Close(bool saveModified) => IsClosed = true;
        public void Dispose() { }
    }

    public partial class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public abstract partial class ElementFilter : IDisposable
    {
        protected ElementFilter(bool inverted = false) { Inverted = inverted; }
        public bool Inverted { get; }

        public bool PassesFilter(Element element) => element != null && Matches(element) != Inverted;
        public bool PassesFilter(Document document, ElementId elementId) => PassesFilter(document.GetElement(elementId));
        internal abstract bool Matches(Element element);
        public void Dispose() { }
    }

    public partial class ElementClassFilter : ElementFilter
    {
        private readonly Type m_type;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) : base(inverted) { m_type = type; }
        internal override bool Matches(Element element) => m_type.IsInstanceOfType(element);
    }

    public partial class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId m_categoryId;
        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId(category), false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) : base(inverted) { m_categoryId = categoryId; }
        internal override bool Matches(Element element) => element.Category != null && element.Category.Id == m_categoryId;
    }

    public partial class ElementMulticategoryFilter : ElementFilter
    {
        private readonly HashSet<ElementId> m_ids;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted) : base(inverted) { m_ids = new HashSet<ElementId>(categories.Select(c => new ElementId(c))); }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds) : this(categoryIds, false) { }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted) : base(inverted) { m_ids = new HashSet<ElementId>(categoryIds); }
        internal override bool Matches(Element element) => element.Category != null && m_ids.Contains(element.Category.Id);
    }

    public partial class ElementIsElementTypeFilter : ElementFilter
    {
        public ElementIsElementTypeFilter() : this(false) { }
        public ElementIsElementTypeFilter(bool inverted) : base(inverted) { }
        internal override bool Matches(Element element) => element is ElementType;
    }

    public partial class ElementIdSetFilter : ElementFilter
    {
        private readonly HashSet<ElementId> m_ids;
        public ElementIdSetFilter(ICollection<ElementId> ids) : base(false) { m_ids = new HashSet<ElementId>(ids); }
        internal override bool Matches(Element element) => m_ids.Contains(element.Id);
    }

    public partial class ExclusionFilter : ElementFilter
    {
        private readonly HashSet<ElementId> m_ids;
        public ExclusionFilter(ICollection<ElementId> ids) : base(false) { m_ids = new HashSet<ElementId>(ids); }
        internal override bool Matches(Element element) => !m_ids.Contains(element.Id);
    }

    public partial class LogicalAndFilter : ElementFilter
    {
        private readonly IList<ElementFilter> m_filters;
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) : this(new List<ElementFilter> { filter1, filter2 }) { }
        public LogicalAndFilter(IList<ElementFilter> filters) : base(false) { m_filters = filters; }
        internal override bool Matches(Element element) => m_filters.All(f => f.PassesFilter(element));
    }

    public partial class LogicalOrFilter : ElementFilter
    {
        private readonly IList<ElementFilter> m_filters;
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) : this(new List<ElementFilter> { filter1, filter2 }) { }
        public LogicalOrFilter(IList<ElementFilter> filters) : base(false) { m_filters = filters; }
        internal override bool Matches(Element element) => m_filters.Any(f => f.PassesFilter(element));
    }

    /// <summary>Filters the document's store; every call narrows the same collector, as the host's does.</summary>
    public partial class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private readonly Document m_document;
        private readonly List<Func<Element, bool>> m_conditions = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document)
        {
            m_document = document ?? throw new ArgumentNullException(nameof(document));
        }

        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            // Elements visible in the view: those owned by it and every model element.
            m_conditions.Add(e => !(e is ElementType) && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == viewId));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) : this(document)
        {
            var ids = new HashSet<ElementId>(elementIds);
            m_conditions.Add(e => ids.Contains(e.Id));
        }

        private FilteredElementCollector Where(Func<Element, bool> condition) { m_conditions.Add(condition); return this; }

        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => WherePasses(new ElementCategoryFilter(categoryId));
        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsViewIndependent() => Where(e => e.OwnerViewId == ElementId.InvalidElementId);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesFilter);
        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude) => WherePasses(new ExclusionFilter(idsToExclude));

        public FilteredElementCollector UnionWith(FilteredElementCollector other)
        {
            var mine = new HashSet<ElementId>(ToElementIds());
            var theirs = new HashSet<ElementId>(other.ToElementIds());
            m_conditions.Clear();
            return Where(e => mine.Contains(e.Id) || theirs.Contains(e.Id));
        }

        public FilteredElementCollector IntersectWith(FilteredElementCollector other)
        {
            var theirs = new HashSet<ElementId>(other.ToElementIds());
            return Where(e => theirs.Contains(e.Id));
        }

        /// <summary>
        /// No filter has to be applied before running, so a bare collector gives every element of
        /// the document. Revit throws an InvalidOperationException when elements are taken from a
        /// collector with no filter applied.
        /// </summary>
        private IEnumerable<Element> Run() => m_document.AllElements().Where(e => m_conditions.All(c => c(e)));

        public IList<Element> ToElements() => Run().ToList();
        public ICollection<ElementId> ToElementIds() => Run().Select(e => e.Id).ToList();
        public Element FirstElement() => Run().FirstOrDefault();
        public ElementId FirstElementId() => FirstElement()?.Id ?? ElementId.InvalidElementId;
        public int GetElementCount() => Run().Count();
        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(Run().ToList());
        public FilteredElementIdIterator GetElementIdIterator() => new FilteredElementIdIterator(Run().Select(e => e.Id).ToList());

        public IEnumerator<Element> GetEnumerator() => Run().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public partial class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly IList<Element> m_items;
        private int m_index = -1;
        internal FilteredElementIterator(IList<Element> items) { m_items = items; }
        public Element Current => m_items[m_index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++m_index < m_items.Count;
        public void Reset() => m_index = -1;
        public void Dispose() { }
    }

    public partial class FilteredElementIdIterator : IEnumerator<ElementId>
    {
        private readonly IList<ElementId> m_items;
        private int m_index = -1;
        internal FilteredElementIdIterator(IList<ElementId> items) { m_items = items; }
        public ElementId Current => m_items[m_index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++m_index < m_items.Count;
        public void Reset() => m_index = -1;
        public void Dispose() { }
    }

    public enum TransactionStatus
    {
        Uninitialized = 0,
        Started = 1,
        RolledBack = 2,
        Committed = 3,
        Pending = 4,
        Error = 5,
        Proceed = 6,
    }

    /// <summary>
    /// A named change to a document. One may be open per document at a time; starting a second throws, as
    /// the host does. A roll-back puts the document back as it was at the start.
    /// </summary>
    public partial class Transaction : IDisposable
    {
        private readonly Document m_document;
        private string m_name;
        private TransactionStatus m_status = TransactionStatus.Uninitialized;
        private Action m_undo;

        public Transaction(Document document) : this(document, null) { }
        public Transaction(Document document, string name)
        {
            m_document = document ?? throw new ArgumentNullException(nameof(document));
            m_name = name;
        }

        public bool IsValidObject => true;
        public string GetName() => m_name;
        public void SetName(string name) => m_name = name;
        public TransactionStatus GetStatus() => m_status;
        public bool HasStarted() => m_status != TransactionStatus.Uninitialized;
        public bool HasEnded() => m_status == TransactionStatus.Committed || m_status == TransactionStatus.RolledBack;

        public TransactionStatus Start(string name) { m_name = name; return Start(); }

        public TransactionStatus Start()
        {
            if (string.IsNullOrEmpty(m_name)) throw new InvalidOperationException("A transaction needs a name to start.");
            if (m_status == TransactionStatus.Started) throw new InvalidOperationException("The transaction has already started.");
            if (m_document.OpenTransaction != null) throw new InvalidOperationException("Starting a new transaction is not permitted while another is open in the document.");
            if (m_document.IsReadOnly) throw new InvalidOperationException("The document is read-only.");
            m_undo = m_document.KeepState();
            m_document.OpenTransaction = this;
            m_status = TransactionStatus.Started;
            return m_status;
        }

        public TransactionStatus Commit()
        {
            // No failure handling or regeneration runs here, so Commit always ends as Committed.
            // In Revit a commit can also end as RolledBack or another status when failures are
            // handled.
            End();
            m_document.IsModified = true;
            return m_status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            End();
            m_undo();
            return m_status = TransactionStatus.RolledBack;
        }

        private void End()
        {
            if (m_status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not started.");
            if (SubTransaction.HasOpen(m_document)) throw new InvalidOperationException("A sub-transaction is still open.");
            m_document.OpenTransaction = null;
        }

        public void Dispose()
        {
            if (m_status == TransactionStatus.Started) RollBack();
        }
    }

    public partial class SubTransaction : IDisposable
    {
        private static readonly Dictionary<Document, int> s_open = new Dictionary<Document, int>();
        private readonly Document m_document;
        private TransactionStatus m_status = TransactionStatus.Uninitialized;
        private Action m_undo;

        public SubTransaction(Document document) { m_document = document; }

        internal static bool HasOpen(Document document) { lock (s_open) return s_open.TryGetValue(document, out int n) && n > 0; }

        public TransactionStatus GetStatus() => m_status;
        public bool HasStarted() => m_status != TransactionStatus.Uninitialized;
        public bool HasEnded() => m_status == TransactionStatus.Committed || m_status == TransactionStatus.RolledBack;

        public TransactionStatus Start()
        {
            if (!m_document.IsModifiable) throw new InvalidOperationException("A sub-transaction needs an open transaction.");
            lock (s_open) s_open[m_document] = (s_open.TryGetValue(m_document, out int n) ? n : 0) + 1;
            m_undo = m_document.KeepState();
            return m_status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() { End(); return m_status = TransactionStatus.Committed; }
        public TransactionStatus RollBack() { End(); m_undo(); return m_status = TransactionStatus.RolledBack; }

        private void End()
        {
            if (m_status != TransactionStatus.Started) throw new InvalidOperationException("The sub-transaction has not started.");
            lock (s_open) s_open[m_document]--;
        }

        public void Dispose() { if (m_status == TransactionStatus.Started) RollBack(); }
    }

    /// <summary>Transactions made one; a roll-back puts the document back as it was at the group's start.</summary>
    public partial class TransactionGroup : IDisposable
    {
        private TransactionStatus m_status = TransactionStatus.Uninitialized;
        private Action m_undo;

        public TransactionGroup(Document document) : this(document, null) { }
        public TransactionGroup(Document document, string name) { Document = document; Name = name; }

        internal Document Document { get; }
        public string Name { get; set; }
        public bool IsValidObject => true;
        public TransactionStatus GetStatus() => m_status;
        public bool HasStarted() => m_status != TransactionStatus.Uninitialized;
        public bool HasEnded() => m_status == TransactionStatus.Committed || m_status == TransactionStatus.RolledBack;

        public TransactionStatus Start() { m_undo = Document.KeepState(); return m_status = TransactionStatus.Started; }
        public TransactionStatus Start(string name) { Name = name; return Start(); }
        public TransactionStatus Commit() => Close(TransactionStatus.Committed);
        /// <summary>
        /// Assimilate is the same as Commit here, since the stub keeps no undo history. In Revit,
        /// Assimilate merges the group's transactions into one undo item, while Commit keeps them
        /// as separate items.
        /// </summary>
        public TransactionStatus Assimilate() => Close(TransactionStatus.Committed);
        public TransactionStatus RollBack() => Close(TransactionStatus.RolledBack);

        private TransactionStatus Close(TransactionStatus status)
        {
            if (m_status != TransactionStatus.Started) throw new InvalidOperationException("The transaction group has not started.");
            if (Document.IsModifiable) throw new InvalidOperationException("A transaction in the group is still open.");
            if (status == TransactionStatus.RolledBack) m_undo();
            return m_status = status;
        }

        public void Dispose() { if (m_status == TransactionStatus.Started) { m_undo(); m_status = TransactionStatus.RolledBack; } }
    }
}
