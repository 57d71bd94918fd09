// Stand-in for the Revit API (RevitAPI.dll): MEP curves (pipes, ducts, cable trays, wires), their types and
// system types, connector managers and connector elements, written from the calls the parts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ConnectorProfileType
    {
        Invalid = -1,
        Round = 0,
        Rectangular = 1,
        Oval = 2,
    }

    /// <summary>Kinds of MEP family part. The numbers are the stand-in's own, clear of those the product casts (4, 22, 28, 52).</summary>
    public enum PartType
    {
        Undefined = 0,
        Elbow = 101,
        Tee = 102,
        Cross = 103,
        Transition = 104,
        Union = 105,
        Cap = 106,
        TapPerpendicular = 107,
        TapAdjustable = 108,
        SpudPerpendicular = 109,
        SpudAdjustable = 110,
        Offset = 111,
        LateralCross = 112,
        MultiPort = 113,
        PipeMechanicalCoupling = 114,
        ValveBreaksInto = 115,
        Actuator = 116,
    }

    public enum PreferredJunctionType
    {
        Tee = 0,
        Tap = 1,
    }

    public partial class ConnectorSet : IEnumerable
    {
        private readonly List<Connector> m_items;
        public ConnectorSet() { m_items = new List<Connector>(); }
        internal ConnectorSet(IEnumerable<Connector> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public bool Contains(Connector item) => m_items.Contains(item);
        public bool Insert(Connector item) { if (m_items.Contains(item)) return false; m_items.Add(item); return true; }
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
        public ConnectorSetIterator ForwardIterator() => new ConnectorSetIterator(m_items);
    }

    public partial class ConnectorSetIterator : IEnumerator
    {
        private readonly IList<Connector> m_items;
        private int m_index = -1;
        internal ConnectorSetIterator(IList<Connector> items) { m_items = items; }
        public object Current => m_items[m_index];
        public bool MoveNext() => ++m_index < m_items.Count;
        public void Reset() => m_index = -1;
    }

    /// <summary>The connectors of one element.</summary>
    public partial class ConnectorManager
    {
        private readonly List<Connector> m_connectors = new List<Connector>();

        /// <summary>
        /// Public in this stub; Revit's ConnectorManager has no public constructor, and an element
        /// hands out its own manager.
        /// </summary>
        public ConnectorManager(Element owner) { Owner = owner; }

        public Element Owner { get; }
        public ConnectorSet Connectors => new ConnectorSet(m_connectors);
        public ConnectorSet UnusedConnectors => new ConnectorSet(m_connectors.Where(c => !c.IsConnected));
        public Connector Lookup(int index) => m_connectors.FirstOrDefault(c => c.Id == index);

        /// <summary>Stand-in host: adds a connector, numbered from 0 in the order added.</summary>
        public Connector Add(Connector connector)
        {
            connector.Id = m_connectors.Count;
            m_connectors.Add(connector);
            return connector;
        }

        /// <summary>The connectors of a copy of the owner: its own, where these are, connected to nothing.</summary>
        internal ConnectorManager CopyFor(Element copy)
        {
            ConnectorManager manager = new ConnectorManager(copy);
            foreach (Connector c in m_connectors)
            {
                manager.m_connectors.Add(new Connector(copy, c.Domain, Transform.Identity.Multiply(c.CoordinateSystem))
                {
                    Id = c.Id, Description = c.Description, ConnectorType = c.ConnectorType, Shape = c.Shape, Radius = c.Radius, Width = c.Width, Height = c.Height,
                    PipeSystemType = c.PipeSystemType, DuctSystemType = c.DuctSystemType, ElectricalSystemType = c.ElectricalSystemType,
                });
            }
            return manager;
        }
    }

    public partial class Element
    {
        /// <summary>The connectors an MEP curve or an MEP family instance has; null for other elements.</summary>
        internal ConnectorManager OwnConnectorManager => (this as MEPCurve)?.ConnectorManager ?? (this as FamilyInstance)?.MEPModel?.ConnectorManager;

        /// <summary>Called when one of the element's parameters is set, for a value the element holds in step with it.</summary>
        internal virtual void ParameterSet(Parameter parameter) { }

        /// <summary>Moves the element's connectors by the transform its location moved by, so they stay where they are on it.</summary>
        internal bool CarryConnectors(Transform transform)
        {
            foreach (Connector c in OwnConnectorManager?.Connectors ?? new ConnectorSet()) c.CoordinateSystem = transform.Multiply(c.CoordinateSystem);
            return true;
        }
    }

    public partial class Connector
    {
        private readonly List<Connector> m_connected = new List<Connector>();

        public ConnectorManager ConnectorManager => Owner?.OwnConnectorManager;
        public bool IsConnected => m_connected.Count > 0;
        public ConnectorSet AllRefs => new ConnectorSet(m_connected);
        public bool IsConnectedTo(Connector connector) => m_connected.Contains(connector);

        public void ConnectTo(Connector connector)
        {
            if (connector == this || m_connected.Contains(connector)) return;
            m_connected.Add(connector);
            connector.m_connected.Add(this);
        }

        public void DisconnectFrom(Connector connector)
        {
            m_connected.Remove(connector);
            connector.m_connected.Remove(this);
        }
    }

    public partial class MEPModel
    {
        private ConnectorManager m_connectorManager;
        public ConnectorManager ConnectorManager { get => m_connectorManager; set => m_connectorManager = value; }
    }

    /// <summary>A pipe, duct, cable tray or wire: a curve-driven element with connectors at its ends.</summary>
    public partial class MEPCurve : Element
    {
        /// <summary>
        /// Public in this stub, so a curve can be built with its own empty connector manager;
        /// Revit's MEPCurve has no public constructor, and pipes, ducts and trays come from their
        /// own Create methods.
        /// </summary>
        public MEPCurve() { ConnectorManager = new ConnectorManager(this); }

        /// <summary>Puts the end connectors (0 at the start, 1 at the end) on the curve's ends, facing outwards along it.</summary>
        internal void PutEndConnectorsOn(Curve curve)
        {
            for (int end = 0; end < 2; end++)
            {
                Connector connector = ConnectorManager.Lookup(end);
                XYZ tangent = curve.ComputeDerivatives(end, true).BasisX.Normalize();
                if (connector != null) connector.CoordinateSystem = Frame(curve.GetEndPoint(end), end == 0 ? tangent.Negate() : tangent);
            }
        }

        public ConnectorManager ConnectorManager { get; internal set; }
        public MEPCurveType MEPType => Document?.GetElement(TypeId) as MEPCurveType;
        /// <summary>
        /// Settable in this stub; in Revit the curve's system is read-only and follows from what
        /// the curve is connected to.
        /// </summary>
        public MEPSystem MEPSystem { get; set; }
        public Level ReferenceLevel { get; set; }
    }

    public partial class MEPCurveType : ElementType
    {
        private ConnectorProfileType m_shape = ConnectorProfileType.Round;

        /// <summary>A curve type carries Assembly Description, as Revit's types do.</summary>
        public MEPCurveType() { AddParameter(new Parameter(new InternalDefinition("Assembly Description", SpecTypeId.String.Text, BuiltInParameter.UNIFORMAT_DESCRIPTION))); }

        /// <summary>A duct type shows its shape also in DUCT_SHAPE_PARAM, by the name of its system family.</summary>
        public ConnectorProfileType Shape
        {
            get => m_shape;
            set { m_shape = value; get_Parameter(BuiltInParameter.DUCT_SHAPE_PARAM)?.CopyValueFrom(ShapeName()); }
        }

        internal virtual string ShapeName() => null;

        protected void AddShapeParameter() =>
            AddParameter(new Parameter(new InternalDefinition("Shape", SpecTypeId.String.Text, BuiltInParameter.DUCT_SHAPE_PARAM)) { IsReadOnly = true }).CopyValueFrom(ShapeName());
    }

    public partial class MEPSystemType : ElementType
    {
        public MEPSystemClassification SystemClassification { get; set; }
    }

    public partial class ConnectorElement : Element
    {
        public Domain Domain { get; set; }
        public XYZ Origin { get; set; } = XYZ.Zero;
        public Transform CoordinateSystem { get; set; } = Transform.Identity;
        public ConnectorProfileType Shape { get; set; }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    /// <summary>Numbers as MEPSystemClassification's (the stand-in's own), so the two convert by number.</summary>
    public enum PipeSystemType
    {
        UndefinedSystemType = 0,
        SupplyHydronic = 4,
        ReturnHydronic = 5,
        DomesticHotWater = 6,
        DomesticColdWater = 7,
        Sanitary = 8,
        Vent = 9,
        FireProtectWet = 10,
        FireProtectDry = 11,
        FireProtectPreaction = 12,
        FireProtectOther = 13,
        OtherPipe = 14,
        Fitting = 16,
        Global = 17,
    }

    public partial class Pipe : MEPCurve
    {
        public PipeType PipeType => Document?.GetElement(TypeId) as PipeType;
    }

    public partial class PipeType : MEPCurveType
    {
    }

    public partial class FlexPipe : MEPCurve
    {
    }

    public partial class FlexPipeType : MEPCurveType
    {
    }

    public partial class PipingSystem : MEPSystem
    {
    }

    public partial class PipingSystemType : MEPSystemType
    {
    }

    public partial class PipeScheduleType : ElementType
    {
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    /// <summary>Numbers as MEPSystemClassification's (the stand-in's own), so the two convert by number.</summary>
    public enum DuctSystemType
    {
        UndefinedSystemType = 0,
        SupplyAir = 1,
        ReturnAir = 2,
        ExhaustAir = 3,
        OtherAir = 15,
        Fitting = 16,
        Global = 17,
    }

    public enum DuctShape
    {
        Round = 0,
        Rectangular = 1,
        Oval = 2,
    }

    public partial class Duct : MEPCurve
    {
        public DuctType DuctType => Document?.GetElement(TypeId) as DuctType;
    }

    public partial class DuctType : MEPCurveType
    {
        public DuctType() { AddShapeParameter(); }
        internal override string ShapeName() => Shape + " Duct";
    }

    public partial class FlexDuct : MEPCurve
    {
    }

    public partial class FlexDuctType : MEPCurveType
    {
        public FlexDuctType() { AddShapeParameter(); }
        internal override string ShapeName() => "Flex Duct " + Shape;
    }

    public partial class MechanicalSystem : MEPSystem
    {
    }

    public partial class MechanicalSystemType : MEPSystemType
    {
    }

    public partial class DuctSizes : IEnumerable
    {
        private readonly List<MEPSize> m_sizes = new List<MEPSize>();
        public int Count => m_sizes.Count;
        internal void Add(MEPSize size)
        {
            m_sizes.RemoveAll(s => Math.Abs(s.NominalDiameter - size.NominalDiameter) < 1e-9);
            m_sizes.Add(size);
            m_sizes.Sort((a, b) => a.NominalDiameter.CompareTo(b.NominalDiameter));
        }
        public IEnumerator GetEnumerator() => m_sizes.GetEnumerator();
    }

    /// <summary>The document's duct sizes per shape.</summary>
    public partial class DuctSizeSettings
    {
        private static readonly Dictionary<Document, DuctSizeSettings> s_settings = new Dictionary<Document, DuctSizeSettings>();
        private readonly Dictionary<DuctShape, DuctSizes> m_sizes = new Dictionary<DuctShape, DuctSizes>();

        public static DuctSizeSettings GetDuctSizeSettings(Document document)
        {
            lock (s_settings)
            {
                if (!s_settings.TryGetValue(document, out DuctSizeSettings settings)) s_settings[document] = settings = new DuctSizeSettings();
                return settings;
            }
        }

        public void AddSize(DuctShape shape, MEPSize size) => get_Item(shape).Add(size);
        public DuctSizes get_Item(DuctShape shape) => m_sizes.TryGetValue(shape, out DuctSizes sizes) ? sizes : (m_sizes[shape] = new DuctSizes());
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum WiringType
    {
        Arc = 0,
        Chamfer = 1,
    }

    public partial class CableTray : MEPCurve
    {
    }

    public partial class CableTrayType : MEPCurveType
    {
    }

    public partial class Wire : MEPCurve
    {
        public WiringType WiringType { get; set; }
    }

    public partial class WireType : ElementType
    {
    }
}
