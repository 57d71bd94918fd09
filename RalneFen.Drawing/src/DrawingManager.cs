using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Builds the working set of drawing objects from the Revit selection: the pre-selection, or elements the
    /// user picks. A cancelled pick leaves the working set as it was and returns false.
    /// </summary>
    public class DrawingManager
    {
        private readonly UIDocument m_uiDocument;

        public DrawingManager(UIDocument uiDocument)
        {
            m_uiDocument = uiDocument;
            WorkingSet = new ObjectFilter();
        }

        public ObjectFilter WorkingSet { get; private set; }

        /// <summary>
        /// Passed on with every id added to the working set.
        /// </summary>
        public bool CheckXData { get; set; }

        /// <summary>
        /// The element of the working set's selected item, null when nothing was picked.
        /// </summary>
        public Element SelectedElement
        {
            get { return WorkingSet.SelectedItem?.Element; }
        }

        /// <summary>
        /// Replaces the working set by the elements selected in the document.
        /// </summary>
        public void SetPreSelected()
        {
            WorkingSet = new ObjectFilter();
            foreach (ElementId id in m_uiDocument.Selection.GetElementIds())
            {
                if (!WorkingSet.Contains(id))
                {
                    WorkingSet.Add(id, CheckXData);
                }
            }
        }

        /// <summary>
        /// Lets the user pick one element; the picked point becomes the working set's selected point.
        /// </summary>
        public bool SelectObject(string prompt, bool checkXData)
        {
            return Pick(prompt, checkXData, null);
        }

        /// <summary>
        /// As SelectObject; with mepCurveOnly only pipes, ducts and cable trays can be picked.
        /// </summary>
        public bool SelectSingle(string prompt, bool checkXData, bool mepCurveOnly)
        {
            return Pick(prompt, checkXData, mepCurveOnly ? new MepCurveFilter() : null);
        }

        /// <summary>
        /// Lets the user pick several elements and adds them to the working set.
        /// </summary>
        public bool SelectSet(string prompt, bool checkXData)
        {
            IList<Reference> references;
            try
            {
                references = m_uiDocument.Selection.PickObjects(ObjectType.Element, prompt);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return false;
            }

            if (references == null || references.Count.Equals(0))
            {
                return false;
            }

            foreach (Reference reference in references)
            {
                if (!WorkingSet.Contains(reference.ElementId))
                {
                    WorkingSet.Add(reference.ElementId, checkXData);
                }
            }

            return true;
        }

        private bool Pick(string prompt, bool checkXData, ISelectionFilter filter)
        {
            Reference reference;
            try
            {
                reference = filter == null
                    ? m_uiDocument.Selection.PickObject(ObjectType.Element, prompt)
                    : m_uiDocument.Selection.PickObject(ObjectType.Element, filter, prompt);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return false;
            }

            if (reference == null)
            {
                return false;
            }

            if (!WorkingSet.Contains(reference.ElementId))
            {
                WorkingSet.Add(reference.ElementId, checkXData);
            }

            WorkingSet.SelectedPoint = reference.GlobalPoint;
            return true;
        }

        private class MepCurveFilter : ISelectionFilter
        {
            public bool AllowElement(Element elem)
            {
                return elem is MEPCurve;
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return true;
            }
        }
    }
}
