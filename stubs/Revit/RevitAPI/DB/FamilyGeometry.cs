// Stand-in for the Revit API (RevitAPI.dll): family-editor geometry types (symbolic and model curves, sweep
// profiles, model text, element visibility, combinable elements) and event argument types, from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum FlowDirectionType
    {
        Bidirectional = 0,
        In = 1,
        Out = 2,
    }

    public enum HorizontalAlign
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    public enum FamilyElementVisibilityType
    {
        Model = 0,
        ViewSpecific = 1,
    }

    public partial class FamilyElementVisibility : IDisposable
    {
        public FamilyElementVisibility(FamilyElementVisibilityType type) { VisibilityType = type; }
        public FamilyElementVisibilityType VisibilityType { get; }
        public bool IsShownInTopBottom { get; set; } = true;
        public bool IsShownInFrontBack { get; set; } = true;
        public bool IsShownInLeftRight { get; set; } = true;
        public bool IsShownInPlanRCPCut { get; set; }
        public bool IsShownInCoarse { get; set; } = true;
        public bool IsShownInMedium { get; set; } = true;
        public bool IsShownInFine { get; set; } = true;
        /// <summary>
        /// Dispose does nothing in this stub, whereas in Revit it releases the native object behind
        /// the wrapper.
        /// </summary>
        public void Dispose() { }
    }

    public partial class CurveArrArray : IEnumerable
    {
        private readonly List<CurveArray> m_items = new List<CurveArray>();
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public void Append(CurveArray curveArray) => m_items.Add(curveArray);
        public CurveArray get_Item(int index) => m_items[index];
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public CurveArray this[int index] => get_Item(index);
        public void Clear() => m_items.Clear();
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class SymbolicCurve : CurveElement
    {
        public FamilyElementVisibility Visibility { get; private set; } = new FamilyElementVisibility(FamilyElementVisibilityType.ViewSpecific);
        public void SetVisibility(FamilyElementVisibility visibility) => Visibility = visibility;
    }

    public partial class SymbolicCurveArray : IEnumerable
    {
        private readonly List<SymbolicCurve> m_items = new List<SymbolicCurve>();
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public void Append(SymbolicCurve curve) => m_items.Add(curve);
        public SymbolicCurve get_Item(int index) => m_items[index];
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class ModelCurveArray : IEnumerable
    {
        private readonly List<ModelCurve> m_items = new List<ModelCurve>();
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public void Append(ModelCurve curve) => m_items.Add(curve);
        public ModelCurve get_Item(int index) => m_items[index];
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>A sweep profile made of closed curve loops.</summary>
    public partial class SweepProfile : APIObject
    {
    }

    public partial class CurveLoopsProfile : SweepProfile
    {
        internal CurveLoopsProfile(CurveArrArray profile) { Profile = profile; }
        public CurveArrArray Profile { get; set; }
    }

    public partial class GenericForm : CombinableElement
    {
    }

    public partial class ModelText : GenericForm
    {
        public string Text { get; set; } = string.Empty;
        public HorizontalAlign HorizontalAlign { get; set; }
        public double Depth { get; set; }
    }

    /// <summary>An element that can be joined with others into one geometry (forms).</summary>
    public partial class CombinableElement : Element
    {
    }

    public partial class CombinableElementArray : IEnumerable
    {
        private readonly List<CombinableElement> m_items = new List<CombinableElement>();
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public void Append(CombinableElement element) => m_items.Add(element);
        public CombinableElement get_Item(int index) => m_items[index];
        public void Clear() => m_items.Clear();
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctFlowConfigurationType
    {
        Calculated = 0,
        Preset = 1,
        System = 2,
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public enum PipeFlowConfigurationType
    {
        Calculated = 0,
        Preset = 1,
        System = 2,
    }
}

namespace Autodesk.Revit.DB.Events
{
    /// <summary>What a committed transaction changed in a document.</summary>
    public partial class DocumentChangedEventArgs : EventArgs
    {
        public DocumentChangedEventArgs(Document document, ICollection<ElementId> added, ICollection<ElementId> modified, ICollection<ElementId> deleted)
        {
            m_document = document; m_added = added; m_modified = modified; m_deleted = deleted;
        }

        private readonly Document m_document;
        private readonly ICollection<ElementId> m_added, m_modified, m_deleted;
        public Document GetDocument() => m_document;
        public ICollection<ElementId> GetAddedElementIds() => m_added.ToList();
        public ICollection<ElementId> GetModifiedElementIds() => m_modified.ToList();
        public ICollection<ElementId> GetDeletedElementIds() => m_deleted.ToList();
    }
}

namespace Autodesk.Revit.DB.DirectContext3D
{
    internal static class NamespaceAnchor { }
}
