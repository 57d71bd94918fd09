// Stand-in for the Revit API (RevitAPIUI.dll): the user's selection and the pickers. There is no user, so each
// picker hands out what the host was given beforehand (Selection.GivePicks / GivePoints); when nothing is left,
// or nothing given passes the filter, the pick ends as a cancelled one does in the host.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        private Selection.Selection m_selection;
        internal readonly List<ElementId> SelectedIds = new List<ElementId>();
        public Selection.Selection Selection => m_selection ?? (m_selection = new Selection.Selection(this));

        /// <summary>The elements the view was last zoomed to.</summary>
        public IList<ElementId> ShownElementIds { get; private set; } = new List<ElementId>();
        public void ShowElements(ICollection<ElementId> elementIds) => ShownElementIds = elementIds.ToList();
        public void ShowElements(ElementId elementId) => ShowElements(new List<ElementId> { elementId });
        public void ShowElements(Element element) => ShowElements(element.Id);
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Nothing = 0,
        Element = 1,
        PointOnElement = 2,
        Edge = 3,
        Face = 4,
        LinkedElement = 5,
        Subelement = 6,
    }

    [Flags]
    public enum ObjectSnapTypes
    {
        None = 0,
        Endpoints = 1,
        Midpoints = 2,
        Nearest = 4,
        WorkPlaneGrid = 8,
        Intersections = 16,
        Centers = 32,
        Perpendicular = 64,
        Tangents = 128,
        Quadrants = 256,
        Points = 512,
        CodePoints = 1024,
    }

    public partial interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public partial class Selection
    {
        private readonly Document m_document;
        private readonly List<ElementId> m_selected;
        private readonly Queue<IList<KeyValuePair<ElementId, XYZ>>> m_picks = new Queue<IList<KeyValuePair<ElementId, XYZ>>>();
        private readonly Queue<XYZ> m_points = new Queue<XYZ>();

        internal Selection(UIDocument document)
        {
            m_document = document.Document;
            m_selected = document.SelectedIds;
        }

        /// <summary>Stand-in host: the elements the "user" will pick next, one call per pick.</summary>
        public void GivePicks(params ICollection<ElementId>[] picks)
        {
            foreach (var pick in picks) m_picks.Enqueue(pick.Select(id => new KeyValuePair<ElementId, XYZ>(id, null)).ToList());
        }

        /// <summary>Stand-in host: the next pick is the element clicked at the point (its reference's GlobalPoint).</summary>
        public void GivePickAt(ElementId elementId, XYZ point)
        {
            m_picks.Enqueue(new List<KeyValuePair<ElementId, XYZ>> { new KeyValuePair<ElementId, XYZ>(elementId, point) });
        }

        /// <summary>Stand-in host: the points the "user" will pick next.</summary>
        public void GivePoints(params XYZ[] points)
        {
            foreach (XYZ point in points) m_points.Enqueue(point);
        }

        public ICollection<ElementId> GetElementIds() => m_selected.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            m_selected.Clear();
            m_selected.AddRange(elementIds);
        }

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, null);
        public Reference PickObject(ObjectType objectType, string statusPrompt) => PickObject(objectType, null, statusPrompt);
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) => PickObject(objectType, selectionFilter, null);
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            IList<Reference> picked = NextPick(selectionFilter);
            if (picked.Count == 0) throw new Autodesk.Revit.Exceptions.OperationCanceledException("The pick was cancelled.");
            return picked[0];
        }

        public IList<Reference> PickObjects(ObjectType objectType) => PickObjects(objectType, null, null);
        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt) => PickObjects(objectType, null, statusPrompt);
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter) => PickObjects(objectType, selectionFilter, null);
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            if (m_picks.Count == 0) throw new Autodesk.Revit.Exceptions.OperationCanceledException("The pick was cancelled.");
            return NextPick(selectionFilter);
        }

        public XYZ PickPoint() => PickPoint(ObjectSnapTypes.None, null);
        public XYZ PickPoint(string statusPrompt) => PickPoint(ObjectSnapTypes.None, statusPrompt);
        public XYZ PickPoint(ObjectSnapTypes snapSettings) => PickPoint(snapSettings, null);
        public XYZ PickPoint(ObjectSnapTypes snapSettings, string statusPrompt)
        {
            if (m_points.Count == 0) throw new Autodesk.Revit.Exceptions.OperationCanceledException("The pick was cancelled.");
            return m_points.Dequeue();
        }

        /// <summary>The next given pick, keeping the elements the filter allows.</summary>
        private IList<Reference> NextPick(ISelectionFilter filter)
        {
            if (m_picks.Count == 0) return new List<Reference>();
            return m_picks.Dequeue()
                .Select(pick => new { Element = m_document.GetElement(pick.Key), Point = pick.Value })
                .Where(p => p.Element != null && (filter == null || filter.AllowElement(p.Element)))
                .Select(p => new Reference(p.Element) { GlobalPoint = p.Point })
                .ToList();
        }
    }
}
