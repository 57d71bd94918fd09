// Stand-in for the Revit API (RevitAPI.dll): add-in ids, dynamic model updaters and their registry, failure
// definitions and the attributes Revit reads on add-in classes, written from the calls the parts make.
// UpdaterRegistry records what is registered; the host fires the registered updaters for added elements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class AddInId
    {
        /// <summary>
        /// GetAddInName here returns the id's GUID as text, unlike Revit, which returns the name of
        /// the add-in that the id belongs to.
        /// </summary>
        private readonly Guid m_guid;
        public AddInId(Guid val) { m_guid = val; }
        public Guid GetGUID() => m_guid;
        public string GetAddInName() => m_guid.ToString();
    }

    public partial class UpdaterId
    {
        private readonly AddInId m_addInId;
        private readonly Guid m_guid;
        public UpdaterId(AddInId addInId, Guid guid) { m_addInId = addInId; m_guid = guid; }
        public AddInId GetAddInId() => m_addInId;
        public Guid GetGUID() => m_guid;
        public override bool Equals(object obj) => obj is UpdaterId other && other.m_guid == m_guid && other.m_addInId?.GetGUID() == m_addInId?.GetGUID();
        public override int GetHashCode() => m_guid.GetHashCode();
    }

    public enum ChangePriority
    {
        FloorsRoofsStructuralWalls = 0,
        GridsLevelsReferencePlanes = 1,
        MEPAccessoriesFittingsSegmentsWires = 2,
        MEPFixtures = 3,
        MEPSystems = 4,
        RoomsSpacesZones = 5,
        Structure = 6,
        Views = 7,
        Annotations = 8,
        DoorsOpeningsWindows = 9,
        FreeStandingComponents = 10,
        MassingAndSite = 11,
        Rebar = 12,
        Links = 13,
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    /// <summary>The kind of change a trigger waits for.</summary>
    public partial class ChangeType
    {
        internal string Kind { get; }
        internal ChangeType(string kind) { Kind = kind; }
        public static ChangeType ConcatenateChangeTypes(ChangeType a, ChangeType b) => new ChangeType(a.Kind + "|" + b.Kind);
        internal bool Includes(ChangeType other) => Kind.Split('|').Contains(other.Kind);
    }

    public partial class Element
    {
        public static ChangeType GetChangeTypeElementAddition() => new ChangeType("Addition");
        public static ChangeType GetChangeTypeElementDeletion() => new ChangeType("Deletion");
        public static ChangeType GetChangeTypeGeometry() => new ChangeType("Geometry");
        public static ChangeType GetChangeTypeAny() => new ChangeType("Any");
    }

    /// <summary>What an updater is told: the document and the added, modified and deleted ids that met its triggers.</summary>
    public partial class UpdaterData
    {
        private readonly Document m_document;
        private readonly Dictionary<ElementId, ChangeType> m_changes;

        public UpdaterData(Document document, IDictionary<ElementId, ChangeType> changes)
        {
            m_document = document;
            m_changes = new Dictionary<ElementId, ChangeType>(changes);
        }

        public Document GetDocument() => m_document;
        public ICollection<ElementId> GetAddedElementIds() => IdsOf("Addition");
        /// <summary>
        /// Only ids fired with the Geometry kind count as modified in this stub, whereas Revit
        /// reports elements changed under any matching non-addition, non-deletion change type here.
        /// </summary>
        public ICollection<ElementId> GetModifiedElementIds() => IdsOf("Geometry");
        public ICollection<ElementId> GetDeletedElementIds() => IdsOf("Deletion");
        public bool IsChangeTriggered(ElementId id, ChangeType type) => m_changes.TryGetValue(id, out ChangeType change) && (change.Kind == type.Kind || type.Kind == "Any");

        private ICollection<ElementId> IdsOf(string kind) => m_changes.Where(c => c.Value.Kind == kind).Select(c => c.Key).ToList();
    }

    public partial class UpdaterInfo
    {
        public string UpdaterName { get; internal set; }
        public string AdditionalInformation { get; internal set; }
        public string ApplicationName { get; internal set; }
        public bool IsOptional { get; internal set; }
    }

    /// <summary>The host's registry of updaters and their triggers (element filter + change type).</summary>
    public static partial class UpdaterRegistry
    {
        private class Registration
        {
            public IUpdater Updater;
            public bool IsOptional;
            public List<KeyValuePair<ElementFilter, ChangeType>> Triggers = new List<KeyValuePair<ElementFilter, ChangeType>>();
        }

        private static readonly List<Registration> m_registrations = new List<Registration>();

        public static void RegisterUpdater(IUpdater updater) => RegisterUpdater(updater, false);

        public static void RegisterUpdater(IUpdater updater, bool isOptional)
        {
            if (IsUpdaterRegistered(updater.GetUpdaterId()))
            {
                throw new Exceptions.ArgumentException("The updater is already registered.");
            }
            m_registrations.Add(new Registration { Updater = updater, IsOptional = isOptional });
        }

        public static void UnregisterUpdater(UpdaterId id) => m_registrations.Remove(Find(id));
        public static bool IsUpdaterRegistered(UpdaterId id) => m_registrations.Any(r => r.Updater.GetUpdaterId().Equals(id));
        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change) => Find(id).Triggers.Add(new KeyValuePair<ElementFilter, ChangeType>(filter, change));
        public static void RemoveAllTriggers(UpdaterId id) => Find(id).Triggers.Clear();

        public static IList<UpdaterInfo> GetRegisteredUpdaterInfos() => m_registrations.Select(r => new UpdaterInfo
        {
            UpdaterName = r.Updater.GetUpdaterName(),
            AdditionalInformation = r.Updater.GetAdditionalInformation(),
            ApplicationName = r.Updater.GetUpdaterId().GetAddInId()?.GetAddInName(),
            IsOptional = r.IsOptional,
        }).ToList();

        /// <summary>
        /// The host's part: after a change of the document, runs each registered updater whose triggers
        /// match the changed elements; returns the names of the updaters that ran.
        /// </summary>
        public static IList<string> FireChanges(Document document, ICollection<ElementId> ids, ChangeType change)
        {
            List<string> ran = new List<string>();
            foreach (Registration registration in m_registrations.ToList())
            {
                Dictionary<ElementId, ChangeType> matched = ids.Where(id => registration.Triggers.Any(t => t.Value.Includes(change) || t.Value.Kind == "Any")
                        && registration.Triggers.Any(t => (t.Value.Includes(change) || t.Value.Kind == "Any") && t.Key.PassesFilter(document, id)))
                    .ToDictionary(id => id, id => change);
                if (matched.Count > 0)
                {
                    registration.Updater.Execute(new UpdaterData(document, matched));
                    ran.Add(registration.Updater.GetUpdaterName());
                }
            }
            return ran;
        }

        private static Registration Find(UpdaterId id) => m_registrations.FirstOrDefault(r => r.Updater.GetUpdaterId().Equals(id))
            ?? throw new Exceptions.ArgumentException("The updater is not registered.");
    }

    public enum FailureSeverity
    {
        None = 0,
        Warning = 1,
        Error = 2,
        DocumentCorruption = 3,
    }

    public partial class FailureDefinitionId
    {
        private readonly Guid m_guid;
        public FailureDefinitionId(Guid guid) { m_guid = guid; }
        public Guid Guid => m_guid;
        public override bool Equals(object obj) => obj is FailureDefinitionId other && other.m_guid == m_guid;
        public override int GetHashCode() => m_guid.GetHashCode();
    }

    /// <summary>Failure definitions are registered once, at start-up, as the host requires.</summary>
    public partial class FailureDefinition
    {
        private static readonly Dictionary<FailureDefinitionId, FailureDefinition> m_registry = new Dictionary<FailureDefinitionId, FailureDefinition>();

        public FailureDefinitionId GetFailureDefinitionId() { return m_id; }
        public FailureSeverity GetSeverity() { return m_severity; }
        public string GetDescriptionText() { return m_description; }

        private readonly FailureDefinitionId m_id;
        private readonly FailureSeverity m_severity;
        private readonly string m_description;

        private FailureDefinition(FailureDefinitionId id, FailureSeverity severity, string description)
        {
            m_id = id;
            m_severity = severity;
            m_description = description;
        }

        /// <summary>
        /// This stub accepts a definition at any time, unlike Revit, which throws if failure
        /// definitions are created outside application start-up; only duplicate ids are refused
        /// here.
        /// </summary>
        public static FailureDefinition CreateFailureDefinition(FailureDefinitionId id, FailureSeverity severity, string messageString)
        {
            if (m_registry.ContainsKey(id))
            {
                throw new Exceptions.ArgumentException("A failure definition with this id is already registered.");
            }
            FailureDefinition definition = new FailureDefinition(id, severity, messageString);
            m_registry.Add(id, definition);
            return definition;
        }

        internal static FailureDefinition Find(FailureDefinitionId id) => id != null && m_registry.TryGetValue(id, out FailureDefinition definition) ? definition : null;
    }

    public partial class FailureMessage
    {
        private readonly List<ElementId> m_failingElements = new List<ElementId>();

        public FailureMessage(FailureDefinitionId id)
        {
            FailureDefinitionId = id;
        }

        public FailureDefinitionId FailureDefinitionId { get; }
        public string Description => FailureDefinition.Find(FailureDefinitionId)?.GetDescriptionText();
        public ICollection<ElementId> GetFailingElements() => m_failingElements.ToList();
        public FailureMessage SetFailingElement(ElementId id) { m_failingElements.Clear(); m_failingElements.Add(id); return this; }
        public FailureMessage SetFailingElements(ICollection<ElementId> ids) { m_failingElements.Clear(); m_failingElements.AddRange(ids); return this; }
    }

    public partial class FailureMessageKey
    {
    }

    public partial class Document
    {
        /// <summary>The failures posted to this document, in order (the host shows them as warnings).</summary>
        public IList<FailureMessage> PostedFailures { get; } = new List<FailureMessage>();

        /// <summary>
        /// This stub only appends the message and returns a fresh empty key; it does not require an
        /// open transaction, unlike Revit, which throws when the document is not modifiable.
        /// </summary>
        public FailureMessageKey PostFailure(FailureMessage message)
        {
            PostedFailures.Add(message);
            return new FailureMessageKey();
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic = 0, Manual = 1, ReadOnly = 2 }
    public enum RegenerationOption { Automatic = 0, Manual = 1 }
    public enum JournalingMode { UsingCommandData = 0, NoCommandData = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { Mode = mode; }
        public JournalingMode Mode { get; }
    }
}
