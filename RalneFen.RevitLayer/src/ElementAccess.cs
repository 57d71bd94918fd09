using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Provides alle services to acces revit elements
    /// </summary>
    public class ElementAccess
    {
        private Document m_workingDocument;
        /// <summary>
        /// Taken from the document, so both always refer to the same application session.
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application m_revit;

        /// <summary>
        /// Initializes a new instance of the ElementAccess class
        /// </summary>
        /// <param name="document">the working document</param>
        public ElementAccess(Document document)
        {
            m_workingDocument = document;
            m_revit = document.Application;
        }

        /// <summary>
        /// sets the pinned permission for an element
        /// </summary>
        /// <param name="element">the element</param>
        /// <param name="pinned">the new pinned value</param>
        public void SetPinned(Element element, bool pinned)
        {
            // A null element is ignored without error, so callers need not check.
            if (element == null)
            {
                return;
            }

            element.Pinned = pinned;
        }

        /// <summary>
        /// Mirror an element at a given plain
        /// </summary>
        /// <param name="elementId">the element id</param>
        /// <param name="plane">the axis of mirroring</param>
        /// <returns>the id of the mirrored element</returns>
        public ElementId MirrorElement(ElementId elementId, Autodesk.Revit.DB.Plane plane)
        {
            ICollection<ElementId> toMirror = new List<ElementId>();
            toMirror.Add(elementId);

            // False means the source is deleted and the mirrored copy takes its place.
            bool leaveSourceElement = false;

            ICollection<ElementId> ids = ElementTransformUtils.MirrorElements(this.m_workingDocument, toMirror, plane, leaveSourceElement);

            // With the source deleted, the input id list is returned in place of the ids Revit
            // returned; the result therefore holds the original id, not the new one.
            if (!leaveSourceElement)
            {
                ids = toMirror.ToList();
            }

            if (ids != null)
            {
                // Only the first id is returned; with one input element the list holds one entry.
                return ids.FirstOrDefault();
            }

            return ElementId.InvalidElementId;
        }

        /// <summary>
        /// Mirror an element at a given plain
        /// </summary>
        /// <param name="element">the element</param>
        /// <param name="plane">the axis of mirroring</param>
        /// <returns>the id of the mirrored element</returns>
        public ElementId MirrorElement(Element element, Autodesk.Revit.DB.Plane plane)
        {
            ElementId returnValue = ElementId.InvalidElementId;
            // Null or invalid elements return InvalidElementId before any model change.
            if ((element == null) || (element.Id == ElementId.InvalidElementId))
            {
                return returnValue;
            }

            return this.MirrorElement(element.Id, plane);
        }

        /// <summary>
        /// Mirrors a Set of elements in the model using the symmetry plane.
        /// </summary>
        /// <param name="elementIds">The ids of the elements in modification.</param>
        /// <param name="plane">The symmetry plane.</param>
        /// <param name="leaveSourceElement">Set true if the source elements need to be per- served; false if they need to be deleted.</param>
        /// <returns>Returns an id of new mirrored elements if the mirroring operation was successful. </returns>  
        public ICollection<ElementId> MirrorElements(ICollection<ElementId> elementIds, Autodesk.Revit.DB.Plane plane, bool leaveSourceElement)
        {
            ICollection<ElementId> returnValue = null;
            // Null or empty input returns null, not an empty list, so callers must check for null.
            if ((elementIds == null) || (elementIds.Count.Equals(0)))
            {
                return returnValue;
            }

            returnValue = ElementTransformUtils.MirrorElements(this.m_workingDocument, elementIds, plane, leaveSourceElement);

            // As in the single-element version, when the sources are deleted the input ids are
            // returned instead of the new ids.
            if (!leaveSourceElement)
            {
                returnValue = elementIds.ToList();
            }

            return returnValue;
        }

        /// <summary>
        /// Rotates an element in the model using the axis and rotation angle.
        /// </summary>
        /// <param name="element">The elements in modification.</param>
        /// <param name="line">The rotation axis.</param>
        /// <param name="angle">The rotation angle in radian.</param>
        public void RotateElement(Element element, Autodesk.Revit.DB.Line line, double angle)
        {
            // Rotate, move and their set versions skip null, invalid or empty input silently, and
            // all need an open transaction in the caller.
            if ((element == null) || (element.Id == ElementId.InvalidElementId))
            {
                return;
            }

            // The angle is in radians; for example a quarter turn is Math.PI / 2, about 1.5708.
            ElementTransformUtils.RotateElement(this.m_workingDocument, element.Id, line, angle);
        }

        /// <summary>
        /// Rotates a Set of elements in the model using the Autodesk.Revit.DB.Line.axis and rotation angle.
        /// </summary>
        /// <param name="elementIds">The ids of the elements in modification.</param>
        /// <param name="line">The rotation axis.</param>
        /// <param name="angle">The rotation angle in radian.</param>
        public void RotateElements(ICollection<ElementId> elementIds, Autodesk.Revit.DB.Line line, double angle)
        {
            if ((elementIds == null) || (elementIds.Count == 0))
            {
                return;
            }

            ElementTransformUtils.RotateElements(this.m_workingDocument, elementIds, line, angle);
        }

        /// <summary>
        /// Moves an element in the model using the translation vector.
        /// </summary>
        /// <param name="element">The elements in modification.</param>
        /// <param name="translation">The translation vector.</param>  
        public void MoveElement(Element element, XYZ translation)
        {
            if ((element == null) || (element.Id == ElementId.InvalidElementId))
            {
                return;
            }

            ElementTransformUtils.MoveElement(this.m_workingDocument, element.Id, translation);
        }

        /// <summary>
        /// Moves a Set of elements in the model using the translation vector.
        /// </summary>
        /// <param name="elementIds">The ids of the elements in modification.</param>
        /// <param name="translation">The translation vector.</param>

        public void MoveElements(ICollection<ElementId> elementIds, XYZ translation)
        {
            if ((elementIds == null) || (elementIds.Count == 0))
            {
                return;
            }

            ElementTransformUtils.MoveElements(this.m_workingDocument, elementIds, translation);
        }
    }
}
