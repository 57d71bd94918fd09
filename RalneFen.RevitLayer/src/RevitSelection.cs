/*
 * Wraps a Revit UIDocument to run interactive picks (points, a two-point window, a planar face,
 * elements of a given type) and to read, replace or clear the current element selection. Pick
 * methods turn a user cancel into a null or empty result instead of an exception, so callers test
 * the return value. Two ISelectionFilter implementations constrain the picks: one passes only
 * references that resolve to a PlanarFace, the other passes only elements of a given runtime type.
 * Every member works through the single UIDocument handed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using RalneFen.RevitLayer.properties;

namespace RalneFen.RevitLayer
{
    public class Selection
    {
        /// <summary>
        /// Source of both the selection API and the document; every member reads it, and nothing
        /// replaces it after construction.
        /// </summary>
        private UIDocument _uiDocument;

  
    public Selection(UIDocument uiDocument)
        {
            this._uiDocument = uiDocument;
        }


    /// <summary>
    /// Asks for two points in turn, both snapping to endpoints and intersections, and returns them
    /// as a two-item list in pick order; null means the pick was cancelled or could not start.
    /// </summary>
    public List<XYZ> PickWindow(string message)
        {
            List<XYZ> xyzs = null;
            // A null or empty message falls back to "Select Area", which then prefixes each
            // prompt, e.g. "Select Area: First Point".
            string Message = String.IsNullOrEmpty(message) ? String.Format("Select {0}", "Area") : message;
            try
            {
                XYZ point = _uiDocument.Selection.PickPoint(ObjectSnapTypes.Endpoints | ObjectSnapTypes.Intersections, 
                    Message + ": " + String.Format("First Point"));
                XYZ point2 = _uiDocument.Selection.PickPoint(ObjectSnapTypes.Endpoints | ObjectSnapTypes.Intersections, 
                    Message + ": " + String.Format("Second Point"));
                xyzs = new List<XYZ>();
                xyzs.Add(point);
                xyzs.Add(point2);
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                // The dialog text ties this exception to a view without an active work plane; the
                // caller gets null, just as for a cancel.
                TaskDialog error = new TaskDialog("Error");
                error.MainContent = "View has no active Workplane";
                error.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
                error.Show();
                return null;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {

                return null;
            }

            return xyzs;
        }

     /// <summary>
     /// Lets the user pick one face through PlanarFacesSelectionFilter and returns it as a
     /// PlanarFace, with the clicked location in selectedPoint; both are null on cancel.
     /// </summary>
     public PlanarFace PickFace(string message, out XYZ selectedPoint)
        {
            PlanarFace planarFace = null;
            selectedPoint = null;
            string Message = String.IsNullOrEmpty(message) ? String.Format("Select {0}", "Face") : message;
            ISelectionFilter filter = new PlanarFacesSelectionFilter(_uiDocument.Document);
            try
            {
                Reference reference = _uiDocument.Selection.PickObject(ObjectType.Face, filter, Message);
                if (reference != null)
                {
                    Element element = _uiDocument.Document.GetElement(reference.ElementId);
                    if (element == null)
                    {
                        return planarFace;
                    }

                    // The reference is resolved back to its geometry so the result can be typed;
                    // if that geometry is not a PlanarFace, the method returns null while
                    // selectedPoint is still set from the click.
                    GeometryObject geoObject = element.GetGeometryObjectFromReference(reference);
                    if (geoObject is PlanarFace)
                    {
                        planarFace = geoObject as PlanarFace;
                    }

                    selectedPoint = reference.GlobalPoint;
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException operationCanceledException)
            {

                message = operationCanceledException.Message;
                return null;
            }


            return planarFace;
        }

    /// <summary>
    /// Unlike PickWindow and PickFace, only a null message gets the default prompt; an empty string
    /// is passed through as is.
    /// </summary>
    public XYZ PickPoint(string message)
        {
            XYZ xyz = null;

            try
            {
                if (message == null)
                {
                    message = String.Format("Select {0}", "Point");
                }

                xyz = _uiDocument.Selection.PickPoint(ObjectSnapTypes.Endpoints | ObjectSnapTypes.Midpoints |
                    ObjectSnapTypes.Intersections | ObjectSnapTypes.Centers, message);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }


            return xyz;
        }

    /// <summary>
    /// Before picking, makes sure the active view has a sketch plane, because point picking needs a
    /// work plane; the plane is built from the view direction through the view origin.
    /// </summary>
    public XYZ PickPoint(string message, ObjectSnapTypes snapTypes)
        {
            XYZ xyz = null;

            try
            {
                Document document = _uiDocument.Document;
                View activeView = _uiDocument.Document.ActiveView;

                if (activeView.SketchPlane == null)
                {
                    using (Transaction transaction = new Transaction(document, 
                               "set workPlane for view " + activeView.Name))
                    {
                        // A transaction is started and committed here only when the document is
                        // not already modifiable. When the caller already has one open, the sketch
                        // plane is created inside it instead, and the caller's commit or rollback
                        // decides whether it persists.
                        bool flag = !document.IsModifiable;
                        if (flag)
                        {
                            transaction.Start();
                        }
                        Plane plane = baseLess.CreatePlane(activeView.ViewDirection, activeView.Origin);
                        SketchPlane sketchPlane = SketchPlane.Create(document, plane);
                        activeView.SketchPlane = sketchPlane;
                        if (flag)
                        {
                            transaction.Commit();
                        }
                    }
                }

                if (message == null)
                {
                    message = String.Format("Select {0}", "Point");
                }

                xyz = _uiDocument.Selection.PickPoint(message);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {

                return null;
            }


            return xyz;
        }

    public ElementFilter CreateCategoryFilter(List<BuiltInCategory> categories)
    {
        return new ElementMulticategoryFilter(categories);
    }

    /// <summary>
    /// Resolves each selected id against the document and drops ids that no longer resolve, so the
    /// result can be shorter than Size().
    /// </summary>
    public IList<Element> GetSelectedElements()
    {
        IList<Element> list = new List<Element>();
        IList <ElementId> elementIds = GetSelectedIds();

        foreach (ElementId id in elementIds)
        {
            Element element = _uiDocument.Document.GetElement(id);
            if (element != null)
            {
                list.Add(element);
            }
        }
        return list;
    }

    /// <summary>
    /// Same walk as GetSelectedElements, but keeps only elements that are FamilyInstance; walls,
    /// floors and other system elements are left out.
    /// </summary>
    public IList<FamilyInstance> GetSelectedFamilyInstances()
    {
        IList<FamilyInstance> list = new List<FamilyInstance>();
        IList<ElementId> elementIds = this.GetSelectedIds();
        foreach (ElementId id in elementIds)
        {
            FamilyInstance element = _uiDocument.Document.GetElement(id) as FamilyInstance;
            bool flag = element != null;
            if (flag)
            {
                list.Add(element);
            }
        }
        return list;
    }

    public IList<ElementId> GetSelectedIds()
    {
        ICollection<ElementId> elementRefs = _uiDocument.Selection.GetElementIds();
        return elementRefs.ToList();
    }

    /// <summary>
    /// Each SetSelected overload replaces the whole selection rather than adding to it; the Element
    /// overload maps each element to its Id first.
    /// </summary>
    public void SetSelected(ElementId elementId)
    {
        _uiDocument.Selection.SetElementIds(new List<ElementId> { elementId });
    }

    public void SetSelected(IList<ElementId> elementIds)
    {
        _uiDocument.Selection.SetElementIds(elementIds);
    }

    public void SetSelected(IList<Element> elements)
    {
        IList<ElementId> list = elements.Select(elem => elem.Id).ToList();
        _uiDocument.Selection.SetElementIds(list);
    }

    /// <summary>
    /// Prompts for a multi-element pick limited by TypeSelectionFilter to instances of T. A cancel
    /// is swallowed and yields an empty list, and references whose element no longer resolves are
    /// skipped.
    /// </summary>
    public IList<T> PromptSelectionOfType<T>(string message)
    {
        IList<T> list = new List<T>();

        try
        {
            ISelectionFilter filter = new TypeSelectionFilter(typeof(T));
            foreach (Reference reference in _uiDocument.Selection.PickObjects(ObjectType.Element, filter, message))
            {
                Element element = _uiDocument.Document.GetElement(reference.ElementId);
                if (element != null)
                {
                    // The filter ensures every picked element is an instance of T or a subclass,
                    // so a reference cast is sufficient.
                    list.Add((T)(object)element);
                }
            }
        }
        catch (Autodesk.Revit.Exceptions.OperationCanceledException) { }
        return list;
    }

    public int Size()
    {
        return _uiDocument.Selection.GetElementIds().Count;
    }

    public void Clear()
    {
        // Setting an empty id list is how the selection is emptied.
        _uiDocument.Selection.SetElementIds(new List<ElementId>());
    }
}

    /// <summary>
    /// AllowElement passes everything so the cursor can reach any element; the face-level check in
    /// AllowReference is what limits picks to planar faces.
    /// </summary>
    public class PlanarFacesSelectionFilter : ISelectionFilter
    {
        private Document m_workingDocument;

     public PlanarFacesSelectionFilter(Document document)
        {
            this.m_workingDocument = document;
        }

     public bool AllowElement(Element element)
        {
            return true;
        }

    /// <summary>
    /// Refuses every reference when no document was given or the element cannot be found. Otherwise
    /// it accepts only references whose geometry is a PlanarFace, so curved faces stay unpickable.
    /// </summary>
    public bool AllowReference(Reference refer, XYZ point)
        {
            if (m_workingDocument == null)
            {
                return false;
            }

            Element element = m_workingDocument.GetElement(refer);
            if (element == null)
            {
                return false;
            }

            GeometryObject geoObject = element.GetGeometryObjectFromReference(refer);

            if (geoObject is PlanarFace)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Filters by runtime type with IsInstanceOfType, so subclasses of the given type pass as well;
    /// e.g. typeof(Element) admits every element. AllowReference places no further limit.
    /// </summary>
    public class TypeSelectionFilter : ISelectionFilter
    {
        private Type _type;

    public TypeSelectionFilter(Type type)
        {
            _type = type;
        }

    public bool AllowElement(Element e)
        {
            return _type.IsInstanceOfType(e);
        }

    public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }
}
