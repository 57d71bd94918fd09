using System;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Newtonsoft.Json;
using Obsatia.Technics.Catalog;
using RalneFen.ExtensibleStorage;
using RalneFen.RevitLayer;
using Connector = Autodesk.Revit.DB.Connector;
using Part = Obsatia.Technics.Catalog.Part;

namespace RalneFen.Drawing
{
    /// <summary>
    /// A Revit element of the working set, looked up by id in the active document when built from an id.
    /// </summary>
    public class DrawingObject
    {
        private Element m_element;

        /// <summary>
        /// An object of no element yet.
        /// </summary>
        public DrawingObject()
            : this(ElementId.InvalidElementId)
        {
        }

        public DrawingObject(Element element)
        {
            m_element = element;
            ElementId = element.Id;
        }

        public DrawingObject(ElementId elementId)
        {
            ElementId = elementId;
        }

        public ElementId ElementId { get; private set; }

        private string m_pipeTypeName;

        /// <summary>
        /// The type name of a pipe, duct or cable tray; set by the caller for other elements.
        /// </summary>
        public string PipeTypeName
        {
            get
            {
                if (m_pipeTypeName == null && Element is MEPCurve)
                {
                    m_pipeTypeName = (Element as MEPCurve).MEPType?.Name;
                }

                return m_pipeTypeName;
            }
            set { m_pipeTypeName = value; }
        }

        public FamilySymbol FamilySymbol
        {
            get { return (Element as FamilyInstance)?.Symbol; }
        }

        /// <summary>
        /// The name of the block the element is drawn with: its family's name, or its type name.
        /// </summary>
        public string BlockName
        {
            get
            {
                if (FamilySymbol != null)
                {
                    return FamilySymbol.Family.Name;
                }

                return Element is MEPCurve ? PipeTypeName ?? string.Empty : Element?.Name ?? string.Empty;
            }
        }

        /// <summary>
        /// Length (mm) of a pipe, duct or cable tray; 0 for other elements.
        /// </summary>
        public double Length
        {
            get
            {
                LocationCurve location = Element?.Location as LocationCurve;
                return Element is MEPCurve && location != null ? Util.Util.F2m(location.Curve.Length) : 0;
            }
        }

        /// <summary>
        /// The catalogue part (light) stored on the element, null when it has none.
        /// </summary>
        public LWPart LWPart
        {
            get { return GetLWPart(); }
        }

        /// <summary>
        /// Code of the part type of the element's catalogue part; empty when it has no part.
        /// </summary>
        public string PartTypeCode
        {
            get
            {
                Part part = GetPart();
                return part != null && part.Type != null && part.Type.Code != null ? part.Type.Code : string.Empty;
            }
        }

        public LWPart GetLWPart()
        {
            if (Element == null)
            {
                return null;
            }

            string json = eStorageMEP.GetStringData(Element, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart);
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<LWPart>(json);
        }

        public bool HasLWPart()
        {
            return GetLWPart() != null;
        }

        /// <summary>
        /// Stores the part JSON on the element; an empty JSON stores nothing. False when nothing was stored.
        /// </summary>
        public bool SetLWPart(bool isFitting, string lwPartJson)
        {
            if (Element == null || string.IsNullOrEmpty(lwPartJson))
            {
                return false;
            }

            return eStorageMEP.SetStringData(Element, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart, lwPartJson);
        }

        /// <summary>
        /// The element's catalogue part: from its stored part, else for a pipe, duct or cable tray the part
        /// its type stands for; null otherwise.
        /// </summary>
        public Part GetPart()
        {
            LWPart lwPart = GetLWPart();
            if (lwPart != null)
            {
                return lwPart.ToPart();
            }

            return GetPartForGeneric(null);
        }

        public bool HasPart()
        {
            return GetPart() != null;
        }

        /// <summary>
        /// The part of an element without stored part data: a pipe, duct or cable tray by its type; null for others.
        /// </summary>
        public Part GetPartForGeneric(Transform transform)
        {
            if (!(Element is MEPCurve))
            {
                return null;
            }

            Obsatia.Technics.Catalog.Preferences.PipeSystem pipeSystem;
            return RvtInterface.MepCurve2Part(Element.Document, ElementId, out pipeSystem, PipeTypeController.GetInstance(Element.Document));
        }

        /// <summary>
        /// Content the user designed himself (a user item), not a catalogue article.
        /// </summary>
        public bool IsDesignContent()
        {
            return IsDesignContent(GetLWPart(), null);
        }

        public bool IsDesignContent(LWPart lwPart, Part part)
        {
            return (lwPart != null && lwPart.IsUserItem) || (part != null && part.IsUserItem);
        }

        public bool IsFitting()
        {
            if (!(Element is FamilyInstance) || Element.Category == null)
            {
                return false;
            }

            int category = Element.Category.Id.IntegerValue;
            return category == (int)BuiltInCategory.OST_PipeFitting || category == (int)BuiltInCategory.OST_DuctFitting ||
                   category == (int)BuiltInCategory.OST_CableTrayFitting || category == (int)BuiltInCategory.OST_ConduitFitting;
        }

        public bool IsFlexible()
        {
            return Element is FlexPipe || Element is FlexDuct;
        }

        /// <summary>
        /// The system type of a pipe or duct, or of the system a family instance's first connector is in.
        /// </summary>
        public MEPSystemType GetMepSystemType()
        {
            if (Element is MEPCurve)
            {
                return RvtInterface.GetMepSystemType(Element.Document, Element as MEPCurve);
            }

            foreach (Connector connector in GetConnectors())
            {
                if (connector.MEPSystem != null)
                {
                    return Element.Document.GetElement(connector.MEPSystem.GetTypeId()) as MEPSystemType;
                }
            }

            return null;
        }

        /// <summary>
        /// The pipe system code of the element's type name and first connector's dimension.
        /// </summary>
        public string GetPipeSystemCode()
        {
            if (Element == null || string.IsNullOrEmpty(PipeTypeName))
            {
                return string.Empty;
            }

            return PipeTypeController.GetInstance(Element.Document).GetPipeSystemCodeForPipeType(PipeTypeName, GetDimension(1));
        }

        /// <summary>
        /// The total transform of a family instance (identity for others).
        /// </summary>
        public Transform GetTransformNoPreRotations()
        {
            return Element is FamilyInstance ? (Element as FamilyInstance).GetTotalTransform() : Transform.Identity;
        }

        public Transform GetTotalTransform()
        {
            return GetTransformNoPreRotations();
        }

        /// <summary>
        /// The total transform with the pre-rotations stored on the element (degrees about X, Y, Z) taken
        /// off; usedPreRotation tells whether any were stored.
        /// </summary>
        public Transform GetTransform(ref bool usedPreRotation)
        {
            Transform transform = GetTransformNoPreRotations();
            double[] rotations = Element != null ? eStorageMEP.GetPreRotations(Element) : null;
            usedPreRotation = rotations != null;
            if (rotations == null)
            {
                return transform;
            }

            Transform preRotation = Transform.CreateRotation(XYZ.BasisX, Util.Util.G2R(rotations[0]))
                .Multiply(Transform.CreateRotation(XYZ.BasisY, Util.Util.G2R(rotations[1])))
                .Multiply(Transform.CreateRotation(XYZ.BasisZ, Util.Util.G2R(rotations[2])));
            return transform.Multiply(preRotation.Inverse);
        }

        public Element Element
        {
            get
            {
                if (m_element == null && RevitLayerGlobal.RevObj != null && RevitLayerGlobal.RevObj.Document != null)
                {
                    m_element = RevitLayerGlobal.RevObj.Document.GetElement(ElementId);
                }

                return m_element;
            }
        }

        /// <summary>
        /// The element id as text (the report's handle).
        /// </summary>
        public string GetElementId()
        {
            return ElementId.IntegerValue.ToString();
        }

        public Element GetElement()
        {
            return Element;
        }

        public bool IsMepCurve()
        {
            return Element is MEPCurve;
        }

        public bool IsFamilyInstance()
        {
            return Element is FamilyInstance;
        }

        /// <summary>
        /// All connectors of the element: a MEP curve's or a family instance's MEP model's; none for others.
        /// </summary>
        public Collection<Connector> GetConnectors()
        {
            Collection<Connector> connectors = new Collection<Connector>();
            ConnectorManager manager = null;
            if (Element is MEPCurve)
            {
                manager = (Element as MEPCurve).ConnectorManager;
            }
            else if (Element is FamilyInstance && (Element as FamilyInstance).MEPModel != null)
            {
                manager = (Element as FamilyInstance).MEPModel.ConnectorManager;
            }

            if (manager != null)
            {
                foreach (Connector connector in manager.Connectors)
                {
                    connectors.Add(connector);
                }
            }

            return connectors;
        }

        /// <summary>
        /// The connector whose origin lies nearest the point; the first connector when no point is given.
        /// </summary>
        public Connector GetClosestConnector(XYZ point)
        {
            Connector closest = null;
            double distance = double.MaxValue;
            foreach (Connector connector in GetConnectors())
            {
                if (point == null)
                {
                    return connector;
                }

                double d = connector.Origin.DistanceTo(point);
                if (d < distance)
                {
                    distance = d;
                    closest = connector;
                }
            }

            return closest;
        }

        /// <summary>
        /// The dimension (mm) of the connector nearest the point.
        /// </summary>
        public ShapeDimension GetClosestDimension(XYZ point)
        {
            return GetDimension(GetClosestConnector(point));
        }

        /// <summary>
        /// The dimension (mm) of connector <paramref name="port"/> (1-based, in connector order).
        /// </summary>
        public ShapeDimension GetDimension(int port)
        {
            Collection<Connector> connectors = GetConnectors();
            if (port < 1 || port > connectors.Count)
            {
                return ShapeDimension.Null;
            }

            return GetDimension(connectors[port - 1]);
        }

        private static ShapeDimension GetDimension(Connector connector)
        {
            if (connector == null)
            {
                return ShapeDimension.Null;
            }

            if (connector.Shape == ConnectorProfileType.Round)
            {
                return new ShapeDimension(Util.Util.F2m(2 * connector.Radius), 0, 0, Shape.RoundValue);
            }

            int shape = connector.Shape == ConnectorProfileType.Oval ? Shape.OvalValue : Shape.RectangularValue;
            return new ShapeDimension(0, Util.Util.F2m(connector.Height), Util.Util.F2m(connector.Width), shape);
        }
    }
}
