// Stand-in for the Revit API (RevitAPI.dll): connectors, MEP models and electrical systems, written from the
// calls the parts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.DB
{
    public enum Domain
    {
        DomainUndefined = 0,
        DomainHvac = 1,
        DomainElectrical = 2,
        DomainPiping = 3,
        DomainCableTrayConduit = 4,
    }

    public partial class Connector : IConnector
    {
        /// <summary>Stand-in host: a connector of owner at the coordinate system's origin, facing its BasisZ.</summary>
        public Connector(Element owner, Domain domain, Transform coordinateSystem)
        {
            Owner = owner; Domain = domain; CoordinateSystem = coordinateSystem;
        }

        public Element Owner { get; }
        public Domain Domain { get; }
        public Transform CoordinateSystem { get; set; }
        public XYZ Origin { get => CoordinateSystem.Origin; set => CoordinateSystem.Origin = value; }
        public int Id { get; set; }
        public string Description { get; set; } = string.Empty;
    }

    public partial interface IConnector
    {
        Domain Domain { get; }
        XYZ Origin { get; }
        Transform CoordinateSystem { get; }
    }

    public partial class MEPModel
    {
        private readonly HashSet<ElectricalSystem> m_electricalSystems = new HashSet<ElectricalSystem>();

        internal void AddElectricalSystem(ElectricalSystem system) => m_electricalSystems.Add(system);

        /// <summary>Null when the model is in no electrical system, as the host returns.</summary>
        public ISet<ElectricalSystem> GetElectricalSystems() => m_electricalSystems.Count == 0 ? null : new HashSet<ElectricalSystem>(m_electricalSystems);
        public ElectricalSystemSet ElectricalSystems => new ElectricalSystemSet(m_electricalSystems);
    }

    public partial class MEPSystem : Element
    {
        private readonly List<ElementId> m_members = new List<ElementId>();
        internal void AddMember(ElementId id) { if (!m_members.Contains(id)) m_members.Add(id); }
        internal IList<ElementId> MemberIds => m_members;
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum ElectricalSystemType
    {
        UndefinedSystemType = 0,
        Data = 1,
        PowerCircuit = 2,
        Telephone = 3,
        Security = 4,
        FireAlarm = 5,
        NurseCall = 6,
        Controls = 7,
        Communication = 8,
        PowerBalanced = 9,
        PowerUnBalanced = 10,
    }

    public partial class ElectricalSystem : MEPSystem
    {
        public ElectricalSystemType SystemType { get; private set; }
        public ElementSet Elements => new ElementSet(MemberIds.Select(id => Document.GetElement(id)));

        /// <summary>A system of the connector's owner, added to the owner's document.</summary>
        public static ElectricalSystem Create(Connector connector, ElectricalSystemType electricalSystemType)
        {
            // Only the owner and its document are checked here. The connector's Domain is never
            // looked at, while Revit requires an electrical connector for this overload.
            if (connector?.Owner?.Document == null) throw new ArgumentException("The connector has no owner in a document.", nameof(connector));
            return Create(connector.Owner.Document, new List<ElementId> { connector.Owner.Id }, electricalSystemType);
        }

        public static ElectricalSystem Create(Document document, IList<ElementId> electricalComponents, ElectricalSystemType electricalSystemType)
        {
            document.EnsureModifiable();
            // Both this check and the missing-element check below throw System.ArgumentException.
            // Revit throws Autodesk.Revit.Exceptions.ArgumentException, so handlers that catch the
            // host's type would not see these.
            if (electricalComponents == null || electricalComponents.Count == 0) throw new ArgumentException("A system needs components.", nameof(electricalComponents));
            ElectricalSystem system = new ElectricalSystem { SystemType = electricalSystemType, Category = Categories.Get(BuiltInCategory.OST_ElectricalCircuit) };
            document.AddElement(system);
            system.Name = system.Id.ToString();
            foreach (ElementId id in electricalComponents)
            {
                Element member = document.GetElement(id) ?? throw new ArgumentException("No element " + id + " in the document.", nameof(electricalComponents));
                system.AddMember(id);
                (member as FamilyInstance)?.MEPModel?.AddElectricalSystem(system);
            }
            return system;
        }
    }

    public partial class ElectricalSystemSet : IEnumerable
    {
        private readonly List<ElectricalSystem> m_items;
        internal ElectricalSystemSet(IEnumerable<ElectricalSystem> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class CorrectionFactor
    {
        internal CorrectionFactor(double temperature, double value) { Temperature = temperature; Value = value; }
        public double Temperature { get; }
        public double Value { get; }
        public double GetTemperature() => Temperature;
        public double GetValue() => Value;
    }

    /// <summary>A temperature rating of a wire material with its correction factors by temperature.</summary>
    public partial class TemperatureRatingType : ElementType
    {
        private readonly List<CorrectionFactor> m_factors = new List<CorrectionFactor>();

        /// <summary>A copy of the factors, so callers may remove while they enumerate.</summary>
        public IList<CorrectionFactor> CorrectionFactors => m_factors.ToList();

        public void AddCorrectionFactor(double temperature, double value)
        {
            if (m_factors.Any(f => f.Temperature == temperature)) throw new ArgumentException("A correction factor for this temperature exists.", nameof(temperature));
            m_factors.Add(new CorrectionFactor(temperature, value));
        }

        public void RemoveCorrectionFactor(CorrectionFactor correctionFactor) => m_factors.Remove(correctionFactor);
    }
}

namespace Autodesk.Revit.DB
{
    public partial class ElementSet : IEnumerable
    {
        private readonly List<Element> m_items;
        public ElementSet() { m_items = new List<Element>(); }
        internal ElementSet(IEnumerable<Element> items) { m_items = items.Where(e => e != null).ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public bool Insert(Element element) { if (m_items.Contains(element)) return false; m_items.Add(element); return true; }
        public bool Erase(Element element) => m_items.Remove(element);
        public bool Contains(Element element) => m_items.Contains(element);
        public void Clear() => m_items.Clear();
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }
}
