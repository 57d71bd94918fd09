// Stand-in for the Revit API (RevitAPI.dll): creating MEP curves, connectors and systems, and the connector
// details the parts read, written from the calls the parts make.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.DB
{
    /// <summary>System classes; the numbers are the stand-in's own and shared with PipeSystemType and DuctSystemType.</summary>
    public enum MEPSystemClassification
    {
        Undefined = 0,
        SupplyAir = 1,
        ReturnAir = 2,
        ExhaustAir = 3,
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
        OtherAir = 15,
        Fitting = 16,
        Global = 17,
        PowerCircuit = 18,
        DataCircuit = 19,
    }

    public enum ConnectorType
    {
        Undefined = 0,
        End = 1,
        Curve = 2,
        Physical = 3,
        Reference = 4,
        Logical = 8,
        Node = 16,
    }

    public enum RiseDropSymbol
    {
        NoSymbol = 0,
    }

    /// <summary>Which port of the family a connector is.</summary>
    public partial class MEPConnectorInfo : IDisposable
    {
        internal MEPConnectorInfo(bool isPrimary, bool isSecondary) { IsPrimary = isPrimary; IsSecondary = isSecondary; }
        public bool IsPrimary { get; }
        public bool IsSecondary { get; }
        public void Dispose() { }
    }

    public partial class Connector
    {
        public ConnectorType ConnectorType { get; set; } = ConnectorType.End;
        public ConnectorProfileType Shape { get; set; } = ConnectorProfileType.Round;
        public double Radius { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public bool IsValidObject => Owner?.Document != null;
        public PipeSystemType PipeSystemType { get; set; }
        public DuctSystemType DuctSystemType { get; set; }
        public ElectricalSystemType ElectricalSystemType { get; set; }
        public MEPSystem MEPSystem { get; internal set; }

        /// <summary>The first connector of an element is its primary port, the second its secondary.</summary>
        public MEPConnectorInfo GetMEPConnectorInfo() => new MEPConnectorInfo(Id == 0, Id == 1);
    }

    public partial class MEPSystem
    {
        /// <summary>Adds the connectors' owners to the system.</summary>
        public void Add(ConnectorSet connectors)
        {
            Document.EnsureModifiable();
            foreach (Connector c in connectors)
            {
                AddMember(c.Owner.Id);
                c.MEPSystem = this;
            }
        }

        internal static T Create<T>(Document document, Connector baseEquipmentConnector, ConnectorSet connectors, Func<T> make) where T : MEPSystem
        {
            document.EnsureModifiable();
            T system = document.AddElement(make());
            system.Name = system.GetType().Name + " " + system.Id;
            if (baseEquipmentConnector != null) system.Add(new ConnectorSet(new[] { baseEquipmentConnector }));
            if (connectors != null) system.Add(connectors);
            return system;
        }
    }

    public partial class MEPSystemType
    {
        /// <summary>A new system type in the document, with the type parameters the host's system types carry.</summary>
        internal static T Add<T>(Document document, T type) where T : MEPSystemType
        {
            document.EnsureModifiable();
            document.AddElement(type).AddParameter(new Parameter(new InternalDefinition("Type Description", SpecTypeId.String.Text, BuiltInParameter.ALL_MODEL_TYPE_DESCRIPTION)));
            return type;
        }
    }

    public partial class MEPCurve
    {
        private double m_diameter;

        /// <summary>The diameter (feet); one value with the curve's diameter parameter, which a pipe's outer diameter follows, as in Revit.</summary>
        public double Diameter
        {
            get => m_diameter;
            set
            {
                m_diameter = value;
                (get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM) ?? get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM))?.CopyValueFrom(value);
                if (this is Pipe pipe) get_Parameter(BuiltInParameter.RBS_PIPE_OUTER_DIAMETER)?.CopyValueFrom(pipe.OuterDiameter);
            }
        }

        internal override void ParameterSet(Parameter parameter)
        {
            BuiltInParameter id = (parameter.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;
            if (id == BuiltInParameter.RBS_PIPE_DIAMETER_PARAM || id == BuiltInParameter.RBS_CURVE_DIAMETER_PARAM) Diameter = parameter.AsDouble();
        }

        /// <summary>Adds a built-in parameter Revit gives a new curve, holding the value.</summary>
        internal Parameter AddBuiltInParameter(string name, ForgeTypeId spec, BuiltInParameter id, object value)
        {
            Parameter parameter = AddParameter(new Parameter(new InternalDefinition(name, spec, id)));
            parameter.CopyValueFrom(value);
            return parameter;
        }

        /// <summary>A curve of the given type between two points, with a connector at each end facing outwards.</summary>
        internal static T Create<T>(Document document, ElementId typeId, ElementId levelId, XYZ start, XYZ end, Domain domain, Func<T> make) where T : MEPCurve
        {
            document.EnsureModifiable();
            if (!(document.GetElement(typeId) is ElementType type)) throw new Autodesk.Revit.Exceptions.ArgumentException("The type is not in the document.");
            T curve = make();
            curve.TypeId = typeId;
            curve.Name = type.Name;
            curve.LevelId = levelId ?? ElementId.InvalidElementId;
            curve.Location = new LocationCurve(Line.CreateBound(start, end));
            document.AddElement(curve);
            XYZ direction = (end - start).Normalize();
            curve.ConnectorManager.Add(new Connector(curve, domain, Frame(start, direction.Negate())));
            curve.ConnectorManager.Add(new Connector(curve, domain, Frame(end, direction)));
            return curve;
        }

        private static Transform Frame(XYZ origin, XYZ facing)
        {
            Plane plane = Plane.CreateByNormalAndOrigin(facing, origin);
            Transform t = Transform.CreateTranslation(origin);
            t.BasisX = plane.XVec; t.BasisY = plane.YVec; t.BasisZ = plane.Normal;
            return t;
        }
    }

    public partial class MEPCurveType
    {
        public RoutingPreferenceManager RoutingPreferenceManager { get; internal set; } = new RoutingPreferenceManager();
    }

    /// <summary>The routing rules of a curve type: per group, an ordered list of fittings or segments.</summary>
    public partial class RoutingPreferenceManager
    {
        private readonly Dictionary<RoutingPreferenceRuleGroupType, List<RoutingPreferenceRule>> m_rules = new Dictionary<RoutingPreferenceRuleGroupType, List<RoutingPreferenceRule>>();

        public PreferredJunctionType PreferredJunctionType { get; set; } = PreferredJunctionType.Tee;

        private List<RoutingPreferenceRule> Group(RoutingPreferenceRuleGroupType group) =>
            m_rules.TryGetValue(group, out var list) ? list : (m_rules[group] = new List<RoutingPreferenceRule>());

        public int GetNumberOfRules(RoutingPreferenceRuleGroupType groupType) => Group(groupType).Count;
        public RoutingPreferenceRule GetRule(RoutingPreferenceRuleGroupType groupType, int index) => Group(groupType)[index];
        public void AddRule(RoutingPreferenceRuleGroupType groupType, RoutingPreferenceRule rule) => Group(groupType).Add(rule);
        public void AddRule(RoutingPreferenceRuleGroupType groupType, RoutingPreferenceRule rule, int index) => Group(groupType).Insert(Math.Min(index, Group(groupType).Count), rule);
        public void RemoveRule(RoutingPreferenceRuleGroupType groupType, int index) => Group(groupType).RemoveAt(index);

        /// <summary>A copy with rules of its own, for a duplicated type.</summary>
        internal RoutingPreferenceManager Copy()
        {
            RoutingPreferenceManager copy = new RoutingPreferenceManager { PreferredJunctionType = PreferredJunctionType };
            foreach (var group in m_rules) copy.m_rules[group.Key] = group.Value.Select(rule => rule.Copy()).ToList();
            return copy;
        }
    }

    public partial class RoutingPreferenceRule
    {
        public RoutingPreferenceRule(ElementId partId, string description) { MEPPartId = partId; Description = description; }
        public ElementId MEPPartId { get; set; }
        public string Description { get; set; }
    }

    public partial class ConnectorElement
    {
        public bool IsPipeConnector() => Domain == Domain.DomainPiping;
        public bool IsDuctConnector() => Domain == Domain.DomainHvac;
        public int GetConnectorShapeValue() => (int)Shape;
        public ConnectorElement GetLinkedConnectorElement() => Document?.GetElement(LinkedConnectorId) as ConnectorElement;
        public ElementId LinkedConnectorId { get; set; } = ElementId.InvalidElementId;
        public Reference Reference { get; private set; }

        /// <summary>
        /// These factories ignore the system type they are given, unlike Revit, which gives the new
        /// connector that system classification.
        /// </summary>
        public static ConnectorElement CreatePipeConnector(Document document, PipeSystemType pipeSystemType, Reference planarFace) =>
            Add(document, Domain.DomainPiping, ConnectorProfileType.Round, planarFace);
        public static ConnectorElement CreateDuctConnector(Document document, DuctSystemType ductSystemType, ConnectorProfileType profileType, Reference planarFace) =>
            Add(document, Domain.DomainHvac, profileType, planarFace);
        public static ConnectorElement CreateElectricalConnector(Document document, ElectricalSystemType electricalSystemType, Reference planarFace) =>
            Add(document, Domain.DomainElectrical, ConnectorProfileType.Invalid, planarFace);
        public static ConnectorElement CreateCableTrayConnector(Document document, Reference planarFace) =>
            Add(document, Domain.DomainCableTrayConduit, ConnectorProfileType.Rectangular, planarFace);
        public static ConnectorElement CreateConduitConnector(Document document, Reference planarFace) =>
            Add(document, Domain.DomainCableTrayConduit, ConnectorProfileType.Round, planarFace);

        /// <summary>Connectors are added to family documents only.</summary>
        private static ConnectorElement Add(Document document, Domain domain, ConnectorProfileType shape, Reference planarFace)
        {
            document.EnsureModifiable();
            if (!document.IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Connectors are created in family documents.");
            return document.AddElement(new ConnectorElement { Domain = domain, Shape = shape, Reference = planarFace });
        }
    }

    public partial class FabricationPart : Element
    {
    }

    public partial class Level
    {
        public static Level Create(Document document, double elevation)
        {
            document.EnsureModifiable();
            Level level = new Level { Elevation = elevation, Category = Categories.Get(BuiltInCategory.OST_Levels) };
            document.AddElement(level);
            level.Name = "Level " + level.Id;
            return level;
        }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class Pipe
    {
        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, pipeTypeId, levelId, startPoint, endPoint, Domain.DomainPiping, () => new Pipe { Category = Categories.Get(BuiltInCategory.OST_PipeCurves) }).WithParameters(systemTypeId);

        public static Pipe CreatePlaceholder(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, pipeTypeId, levelId, startPoint, endPoint, Domain.DomainPiping, () => new Pipe { Category = Categories.Get(BuiltInCategory.OST_PlaceHolderPipes), IsPlaceholder = true }).WithParameters(systemTypeId);

        public bool IsPlaceholder { get; private set; }

        /// <summary>The outer diameter of its segment's size for the diameter; the diameter where the segment has none.</summary>
        internal double OuterDiameter => PipeSegment?.GetSizes().FirstOrDefault(s => Math.Abs(s.NominalDiameter - Diameter) < 1e-9)?.OuterDiameter ?? Diameter;

        /// <summary>The built-in parameters Revit gives a new pipe: diameter, outer diameter, system type and slope (rise over run).</summary>
        private Pipe WithParameters(ElementId systemTypeId)
        {
            AddBuiltInParameter("Diameter", SpecTypeId.PipeSize, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM, Diameter);
            AddBuiltInParameter("Outside Diameter", SpecTypeId.PipeSize, BuiltInParameter.RBS_PIPE_OUTER_DIAMETER, OuterDiameter).IsReadOnly = true;
            AddBuiltInParameter("System Type", new ForgeTypeId("revit.spec.reference:ElementId"), BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM, systemTypeId);
            Curve curve = ((LocationCurve)Location).Curve;
            XYZ run = curve.GetEndPoint(1) - curve.GetEndPoint(0);
            double horizontal = Math.Sqrt(run.X * run.X + run.Y * run.Y);
            AddBuiltInParameter("Slope", SpecTypeId.PipingSlope, BuiltInParameter.RBS_PIPE_SLOPE, horizontal > 0 ? Math.Abs(run.Z) / horizontal : 0.0);
            return this;
        }
    }

    public partial class FlexPipe
    {
        public static FlexPipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, IList<XYZ> points)
        {
            FlexPipe pipe = Create(document, pipeTypeId, levelId, points[0], points[points.Count - 1], Domain.DomainPiping, () => new FlexPipe { Category = Categories.Get(BuiltInCategory.OST_FlexPipeCurves) });
            pipe.Points = points.ToList();
            return pipe;
        }

        public IList<XYZ> Points { get; private set; } = new List<XYZ>();
        public FlexPipeType FlexPipeType => Document?.GetElement(TypeId) as FlexPipeType;
        public XYZ StartTangent { get; set; }
        public XYZ EndTangent { get; set; }
    }

    public partial class PipingSystemType
    {
        public static PipingSystemType Create(Document document, MEPSystemClassification systemClassification, string name)
        {
            return Add(document, new PipingSystemType { Name = name, SystemClassification = systemClassification });
        }

        public string Abbreviation { get; set; } = string.Empty;
        public RiseDropSymbol SingleLineBendDropType { get; set; }
        public RiseDropSymbol SingleLineBendRiseType { get; set; }
        public RiseDropSymbol SingleLineJunctionDropType { get; set; }
        public RiseDropSymbol SingleLineJunctionRiseType { get; set; }
        public RiseDropSymbol TwoLineDropType { get; set; }
        public RiseDropSymbol TwoLineRiseType { get; set; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Duct
    {
        public static Duct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, ductTypeId, levelId, startPoint, endPoint, Domain.DomainHvac, () => new Duct { Category = Categories.Get(BuiltInCategory.OST_DuctCurves) }).WithParameters(systemTypeId);

        public static Duct CreatePlaceholder(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, ductTypeId, levelId, startPoint, endPoint, Domain.DomainHvac, () => new Duct { Category = Categories.Get(BuiltInCategory.OST_PlaceHolderDucts) }).WithParameters(systemTypeId);

        /// <summary>The built-in parameters Revit gives a new duct: its diameter, or width and height, by its type's shape, and its system type.</summary>
        private Duct WithParameters(ElementId systemTypeId)
        {
            if (DuctType?.Shape == ConnectorProfileType.Round) AddBuiltInParameter("Diameter", SpecTypeId.DuctSize, BuiltInParameter.RBS_CURVE_DIAMETER_PARAM, Diameter);
            else
            {
                AddBuiltInParameter("Width", SpecTypeId.DuctSize, BuiltInParameter.RBS_CURVE_WIDTH_PARAM, Width);
                AddBuiltInParameter("Height", SpecTypeId.DuctSize, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, Height);
            }
            AddBuiltInParameter("System Type", new ForgeTypeId("revit.spec.reference:ElementId"), BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM, systemTypeId);
            return this;
        }
    }

    public partial class FlexDuct
    {
        public static FlexDuct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, IList<XYZ> points)
        {
            FlexDuct duct = Create(document, ductTypeId, levelId, points[0], points[points.Count - 1], Domain.DomainHvac, () => new FlexDuct { Category = Categories.Get(BuiltInCategory.OST_FlexDuctCurves) });
            duct.Points = points.ToList();
            return duct;
        }

        public IList<XYZ> Points { get; private set; } = new List<XYZ>();
        public FlexDuctType FlexDuctType => Document?.GetElement(TypeId) as FlexDuctType;
        public XYZ StartTangent { get; set; }
        public XYZ EndTangent { get; set; }
    }

    public partial class MechanicalSystemType
    {
        public static MechanicalSystemType Create(Document document, MEPSystemClassification systemClassification, string name)
        {
            return Add(document, new MechanicalSystemType { Name = name, SystemClassification = systemClassification });
        }

        public string Abbreviation { get; set; } = string.Empty;
        public RiseDropSymbol RiseDropSettings { get; set; }
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTray
    {
        public static CableTray Create(Document document, ElementId cableTrayType, XYZ startPoint, XYZ endPoint, ElementId levelId) =>
            Create(document, cableTrayType, levelId, startPoint, endPoint, Domain.DomainCableTrayConduit, () => new CableTray { Category = Categories.Get(BuiltInCategory.OST_CableTray) });
    }

    public partial class Wire
    {
        /// <summary>A wire in the view through the vertices, joined to the connectors given (either may be null).</summary>
        public static Wire Create(Document document, ElementId wireTypeId, ElementId viewId, WiringType wiringType, IList<XYZ> vertexPoints, Connector startConnectorTo, Connector endConnectorTo)
        {
            Wire wire = Create(document, wireTypeId, ElementId.InvalidElementId, vertexPoints[0], vertexPoints[vertexPoints.Count - 1], Domain.DomainElectrical, () => new Wire { WiringType = wiringType, OwnerViewId = viewId });
            if (startConnectorTo != null) wire.ConnectorManager.Lookup(0).ConnectTo(startConnectorTo);
            if (endConnectorTo != null) wire.ConnectorManager.Lookup(1).ConnectTo(endConnectorTo);
            return wire;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        public MechanicalSystem NewMechanicalSystem(Connector baseEquipmentConnector, ConnectorSet connectors, DuctSystemType ductSystemType) =>
            MEPSystem.Create(base.Document, baseEquipmentConnector, connectors, () => new MechanicalSystem { SystemType = ductSystemType });

        public PipingSystem NewPipingSystem(Connector baseEquipmentConnector, ConnectorSet connectors, PipeSystemType pipingSystemType) =>
            MEPSystem.Create(base.Document, baseEquipmentConnector, connectors, () => new PipingSystem { SystemType = pipingSystemType });
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class MechanicalSystem
    {
        public DuctSystemType SystemType { get; internal set; }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipingSystem
    {
        public PipeSystemType SystemType { get; internal set; }
    }
}
