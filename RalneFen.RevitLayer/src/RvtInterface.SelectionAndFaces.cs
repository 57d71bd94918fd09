/*
 * Wraps Revit selection prompts and geometry queries in one static partial class. Most Select
 * helpers first look at the current on-screen selection through the Selection wrapper and fall
 * back to interactive PickObject or PickObjects prompts. Every Select helper turns a user cancel
 * into a null or empty result, while the Ask helpers let the cancel exception reach the caller.
 * The face helpers read an element's geometry with non-visible objects and references included,
 * collect its planar faces, and pick faces by a point or by the active view's direction.
 * GetBoundingBoxForView uses the top and bottom face lookups to size a spatial element's box in
 * view coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using RalneFen.Revit20xx;
using RalneFen.Util;
using OperationCanceledException = Autodesk.Revit.Exceptions.OperationCanceledException;

namespace RalneFen.RevitLayer
{
    public static partial class RvtInterface
    {
        /// <summary>
        /// Narrows the given collector in place and returns that same collector to instances whose
        /// category is any of bics and whose family name equals any of familyNames. For example,
        /// bics {Doors, Windows} and names {"A", "B"} let a Door of family "B" pass, but reject a
        /// Door of family "C" and a Wall of family "A".
        /// </summary>
        public static FilteredElementCollector FilterBics(FilteredElementCollector filteredElementCollector,
            BuiltInCategory[] bics, string[] familyNames)
        {
            // Type elements are dropped first, so only placed instances can match the category and
            // family-name filters below.
            filteredElementCollector.WhereElementIsNotElementType();
            var elementFilters = new List<ElementFilter>();
            foreach (var bic in bics)
            {
                elementFilters.Add(new ElementCategoryFilter(bic));
            }

            var orFilter = new LogicalOrFilter(elementFilters);

            var familyNameFilters = new List<ElementFilter>();
            foreach (var familyName in familyNames)
            {
                // Builds one equality rule per family name on the ALL_MODEL_FAMILY_NAME parameter,
                // and the rules are OR-ed together below.
                var paramFilter =
                    new ElementParameterFilter(
                        baseLess.GetFilterStringRule(new ParameterValueProvider(new ElementId((int) BuiltInParameter.ALL_MODEL_FAMILY_NAME)),
                            new FilterStringEquals(), familyName, false));
                familyNameFilters.Add(paramFilter);
            }

            var familyNameFilter = new LogicalOrFilter(familyNameFilters);

            // The AND joins the two OR groups, so an element must match both a category and a
            // family name.
            var filter = new LogicalAndFilter(orFilter, familyNameFilter);
            filteredElementCollector.WherePasses(filter);
            return filteredElementCollector;
        }

        /// <summary>
        /// Prompts for a single reference of the given ObjectType, with picks restricted by
        /// TypeSelectionFilter for selectionType. Cancelling the prompt throws
        /// OperationCanceledException, which is swallowed, so the caller gets null.
        /// </summary>
        public static Reference SelectReference(UIDocument UIDoc, ObjectType objectType, Type selectionType,
            string message)
        {
            Reference reference = null;
            try
            {
                ISelectionFilter filter = new TypeSelectionFilter(selectionType);
                reference = UIDoc.Selection.PickObject(objectType, filter, message);
            }
            catch (OperationCanceledException ex)
            {
            }

            return reference;
        }

        /// <summary>
        /// Returns one element of exactly selectionType, taking it from the preselection when
        /// possible and otherwise asking the user to pick. If skipPreselection is true, the
        /// existing selection is ignored and the pick prompt is always shown. A cancel yields null.
        /// </summary>
        public static Element SelectElement(UIDocument UIDoc, Type selectionType, string message,
            bool skipPreselection = false)
        {
            Element element = null;
            try
            {
                var onScreenSelection = new Selection(UIDoc);
                // An empty list stands in for the preselection when skipPreselection is set, which
                // routes control into the pick branch.
                var activeSelection = !skipPreselection ? onScreenSelection.GetSelectedElements() : new List<Element>();
                if (activeSelection == null || activeSelection.Count == 0)
                {
                    ISelectionFilter filter = new TypeSelectionFilter(selectionType);
                    var reference = UIDoc.Selection.PickObject(ObjectType.Element, filter, message);
                    if (null == reference) return element;
                    element = UIDoc.Document.GetElement(reference);
                }
                else
                {
                    foreach (var el in activeSelection)
                    {
                        // Type.Equals compares exact runtime types, so an element of a subclass of
                        // selectionType is not accepted here.
                        if (el.GetType().Equals(selectionType))
                        {
                            element = el;
                            break;
                        }
                    }

                    // No preselected element matched. The selection is cleared before recursing so
                    // the recursive call re-reads the selection, which sends it to the pick prompt
                    // when the selection is empty.
                    if (null == element)
                    {
                        onScreenSelection.Clear();
                        element = SelectElement(UIDoc, selectionType, message);
                    }
                }
            }
            catch (OperationCanceledException ex)
            {
            }

            return element;
        }

        /// <summary>
        /// Always clears the current selection and prompts for one element, with picks limited by
        /// MepBuiltInCategoriesSelectionFilter over bics. Any preselection is ignored. A cancel
        /// yields null.
        /// </summary>
        public static Element SelectElement(UIDocument UIDoc, BuiltInCategory[] bics, string message)
        {
            Element element = null;
            try
            {
                var selection = new Selection(UIDoc);
                selection.Clear();

                var reference = UIDoc.Selection.PickObject(ObjectType.Element, new MepBuiltInCategoriesSelectionFilter(bics),
                    message);
                if (null == reference) return element;
                element = UIDoc.Document.GetElement(reference);
            }
            catch (OperationCanceledException ex)
            {
            }

            return element;
        }

        /// <summary>
        /// Returns the ids of the current selection, or prompts for several elements when nothing
        /// is selected. On cancel the list is cleared, so the caller gets an empty list rather than
        /// a partial one.
        /// </summary>
        public static IList<ElementId> SelectElements(UIDocument UIDoc, string statusPrompt)
        {
            IList<ElementId> selectedIds = new List<ElementId>();
            try
            {
                var selector = new Selection(UIDoc);

                if (selector.Size() == 0)
                {
                    var selElements = UIDoc.Selection.PickObjects(ObjectType.Element, statusPrompt);

                    foreach (var s in selElements)
                    {
                        var element = UIDoc.Document.GetElement(s);
                        // References that no longer resolve to an element are skipped rather than
                        // added as null ids.
                        if (null == element) continue;
                        selectedIds.Add(element.Id);
                    }
                }
                else
                {
                    // Replaces the local list with the selection's own id list, so the returned
                    // list comes from the Selection wrapper rather than from this method.
                    selectedIds = selector.GetSelectedIds();
                }
            }
            catch (OperationCanceledException ex)
            {
                selectedIds.Clear();
            }

            return selectedIds;
        }

        /// <summary>
        /// Returns elements in the bics categories, either chosen by the user or found by a
        /// collector query when something is already selected. A cancel yields an empty list.
        /// </summary>
        public static List<Element> SelectElements(UIDocument UIDoc, BuiltInCategory[] bics, string message,
            bool skipPreselection = false)
        {
            var elements = new List<Element>();
            try
            {
                var selection = new Selection(UIDoc);
                // A null activeSelection forces the pick path, the same as an empty selection.
                var activeSelection = skipPreselection ? null : selection.GetSelectedElements();
                if (activeSelection == null || activeSelection.Count == 0)
                {
                    // This inner catch handles a cancel of the multi-pick itself. At that point
                    // the list is still empty, because PickObjects throws before any reference is
                    // returned.
                    try
                    {
                        var selReferences = UIDoc.Selection.PickObjects(ObjectType.Element, new MepBuiltInCategoriesSelectionFilter(bics),
                            message);

                        foreach (var s in selReferences)
                        {
                            var element = UIDoc.Document.GetElement(s);
                            if (null == element) continue;
                            elements.Add(element);
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                    }
                }
                else
                {
                    // With a preselection present, the result comes from a FilterBics query over
                    // the collector from CreateFilteredElementCollector, not from the selected
                    // elements themselves.
                    elements = FilterBics(CreateFilteredElementCollector(UIDoc), bics).ToList();
                    // If the query finds nothing, the selection is cleared and the method
                    // recurses. The recursive call then takes the pick branch once the selection
                    // reads as empty.
                    if (elements.Count == 0)
                    {
                        selection.Clear();
                        elements = SelectElements(UIDoc, bics, message);
                    }
                }
            }
            catch (OperationCanceledException ex)
            {
                elements.Clear();
            }

            return elements;
        }

        /// <summary>
        /// Works like the category-only overload, but both the pick filter and the collector query
        /// also require one of the given family names. A cancel yields an empty list.
        /// </summary>
        public static List<Element> SelectElements(UIDocument UIDoc, BuiltInCategory[] bics, string[] familyNames, string message)
        {
            var elements = new List<Element>();
            try
            {
                var selection = new Selection(UIDoc);
                if (selection.Size() == 0)
                {
                    var selElement = UIDoc.Selection.PickObjects(ObjectType.Element, new BuiltInCategoriesFamilyNamesSelectionFilter(bics, familyNames), message);
                    foreach (var s in selElement)
                    {
                        var element = UIDoc.Document.GetElement(s);
                        if (null == element) continue;
                        elements.Add(element);
                    }
                }
                else
                {
                    // Uses the three-argument FilterBics above, so results must match both a
                    // category in bics and a family name in familyNames.
                    elements = FilterBics(CreateFilteredElementCollector(UIDoc), bics, familyNames).ToList();
                    if (elements.Count == 0)
                    {
                        selection.Clear();
                        elements = SelectElements(UIDoc, bics, familyNames, message);
                    }
                }
            }
            catch (OperationCanceledException ex)
            {
                elements.Clear();
            }

            return elements;
        }

        /// <summary>
        /// Prompts for several elements and returns their ids straight from the references. There
        /// is no try/catch here, so a cancel propagates as OperationCanceledException to the
        /// caller.
        /// </summary>
        public static IList<ElementId> AskSelectedElementIds(UIDocument uiDocument,
            CategorySelectionFilter selectionFilter, string message)
        {
            IList<ElementId> selectedIds = new List<ElementId>();

            var references = uiDocument.Selection.PickObjects(ObjectType.Element, selectionFilter, message);
            foreach (var reference in references)
            {
                selectedIds.Add(reference.ElementId);
            }

            return selectedIds;
        }

        /// <summary>
        /// Same prompt as AskSelectedElementIds, but it resolves each reference to its element and
        /// drops any that resolve to null. A cancel also propagates to the caller.
        /// </summary>
        public static IList<Element> AskSelectedElements(UIDocument uiDocument,
            CategorySelectionFilter selectionFilter, string message)
        {
            IList<Element> selectedElements = new List<Element>();

            var references = uiDocument.Selection.PickObjects(ObjectType.Element, selectionFilter, message);
            foreach (var reference in references)
            {
                var element = uiDocument.Document.GetElement(reference);
                if (null != element) selectedElements.Add(element);
            }

            return selectedElements;
        }

        /// <summary>
        /// Convenience overload that passes the identity transform, so faces are compared in the
        /// element's own geometry coordinates unless the FamilyInstance branch replaces the
        /// transform.
        /// </summary>
        public static Face GetFaceAtPoint(Element element, XYZ point, bool doRegenerate)
        {
            return GetFaceAtPoint(element, point, doRegenerate, Transform.Identity);
        }
        /// <summary>
        /// Finds a planar face of the element that lies within a tolerance of point. The tolerance
        /// is Util.Util.m2F(0.5) between the point and its projection onto the face. Returns null
        /// when no face qualifies.
        /// </summary>
        public static Face GetFaceAtPoint(Element element, XYZ point, bool doRegenerate, Transform transform)
        {
            Face lookedUpFace = null;

            // When doRegenerate is set, the element is moved out along X and back by the same
            // vector, so its net location is unchanged.
            if (doRegenerate)
            {
                var testXYZ = new XYZ(Util.Util.m2F(10.0), 0, 0);
                
                element.Location.Move(testXYZ);
                element.Location.Move(testXYZ.Negate());
            }

            List<PlanarFace> faces = null;
            if (element is FamilyInstance)
            {
                var familyInstance = element as FamilyInstance;
                // A FamilyInstance with modified geometry, or an element that is not a
                // FamilyInstance, is read from its own geometry. Only an unmodified instance reads
                // its symbol's geometry.
                if (familyInstance.HasModifiedGeometry())
                {
                    // This call uses the overload without a transform, so the transform argument
                    // is not applied in this branch.
                    faces = GetPlanarFaces(element.Document, element, false);
                }
                else
                {
                    var familySymbol = familyInstance.Symbol;
                    // The caller's transform is overwritten here with the instance's total
                    // transform, so the symbol faces are placed where the instance sits.
                    transform = familyInstance.GetTotalTransform();
                    faces = GetPlanarFaces(element.Document, familySymbol, false, transform);
                }
            }
            else
            {
                faces = GetPlanarFaces(element.Document, element, false, transform);
            }

            if (null != faces)
            {
                foreach (var planarFace in faces)
                {
                    // Face.Project returns null when the point cannot be projected onto the face,
                    // and such faces are skipped.
                    var intersectionResult = planarFace.Project(point);
                    if (null != intersectionResult && (intersectionResult.XYZPoint.DistanceTo(point) < Util.Util.m2F(0.5)))
                    {
                        // There is no break, so when several faces are within tolerance, the last
                        // one in list order is returned.
                        lookedUpFace = planarFace;
                    }
                }
            }
            return lookedUpFace;
        }

        /// <summary>
        /// Returns the first planar face whose normal is codirectional with the reverse of the view
        /// direction, as decided by Util.Util.IsCodirectionalTo. In a plan view looking down, that
        /// is a face pointing against the view direction. Returns null for null inputs or when no
        /// face matches.
        /// </summary>
        public static Face GetBottomFace(Element element, View activeView)
        {
            Face bottomFace = null;

            if (null == element || null == activeView) return bottomFace;

            var possibleFaces = GetPlanarFaces(element.Document, element, false);
            var bottomNormal = activeView.ViewDirection.Negate();
            foreach (var possibleFace in possibleFaces)
            {
                if (Util.Util.IsCodirectionalTo(possibleFace.FaceNormal, bottomNormal))
                {
                    bottomFace = possibleFace;
                    break;
                }
            }

            return bottomFace;
        }

        /// <summary>
        /// Mirror of GetBottomFace: it takes the first planar face whose normal points along the
        /// view direction itself.
        /// </summary>
        public static Face GetTopFace(Element element, View activeView)
        {
            Face topFace = null;

            if (null == element || null == activeView) return topFace;

            var possibleFaces = GetPlanarFaces(element.Document, element, false);
            var topNormal = activeView.ViewDirection;
            foreach (var possibleFace in possibleFaces)
            {
                if (Util.Util.IsCodirectionalTo(possibleFace.FaceNormal, topNormal))
                {
                    topFace = possibleFace;
                    break;
                }
            }

            return topFace;
        }

        /// <summary>
        /// Collects every planar face in the element's geometry. It returns null for a null
        /// element, missing geometry, or a null object list, and an empty list when there are no
        /// planar faces.
        /// </summary>
        public static List<PlanarFace> GetPlanarFaces(Document document, Element element, bool doRegenerate)
        {
            if (null == element) return null;

            if (doRegenerate)
            {
                // The move and move back leave the element's location unchanged and happen only
                // when doRegenerate is true.
                var testXYZ = new XYZ(1.0, 0, 0);

                element.Location.Move(testXYZ);
                element.Location.Move(testXYZ.Negate());
            }

            var geomOptions = document.Application.Create.NewGeometryOptions();

            // Non-visible objects are included and references computed so that the returned faces
            // carry references and hidden solids also contribute.
            geomOptions.IncludeNonVisibleObjects = true;
            geomOptions.ComputeReferences = true;

            var faces = new List<PlanarFace>();
            var geoElement = element.get_Geometry(geomOptions);
            if (geoElement == null) return null;
            var geometryObjects = RevitHelper.GetGeometryObjects(geoElement);
            if (geometryObjects == null) return null;
            foreach (var geometryObject in geometryObjects)
            {
                //Create PlanarFace list
                faces.AddRange(GetPlanarFaces(geometryObject));
            }

            return faces;
        }

        /// <summary>
        /// Recursively gathers planar faces. A GeometryInstance is expanded through
        /// GetInstanceGeometry with its own Transform and its children are searched. A Solid
        /// contributes its PlanarFace faces. Any other object adds nothing.
        /// </summary>
        private static List<PlanarFace> GetPlanarFaces(GeometryObject geometryObject)
        {
            var ret = new List<PlanarFace>();
            if (geometryObject is GeometryInstance)
            {
                var geometryObjects =
                    RevitHelper.GetGeometryObjects((geometryObject as GeometryInstance).GetInstanceGeometry(
                        (geometryObject as GeometryInstance).Transform));
                foreach (var g in geometryObjects)
                {
                    ret.AddRange(GetPlanarFaces(g));
                }
            }

            // A GeometryInstance is not a Solid, so it returns here with only the faces found in
            // its children.
            var solid = geometryObject as Solid;
            if (null == solid) return ret;
            foreach (var face in solid.Faces)
            {
                if (face is PlanarFace)
                {
                    ret.Add(face as PlanarFace);
                }
            }

            return ret;
        }

        /// <summary>
        /// Like the three-argument overload, but the geometry is first moved by transform with
        /// GetTransformed, and objects are listed through DBClasses. Only objects that are Solid
        /// are searched, so non-solid objects are skipped without recursion.
        /// </summary>
        public static List<PlanarFace> GetPlanarFaces(Document document, Element element, bool doRegenerate, Transform transform)
        {
            if (null == element) return null;

            if (doRegenerate)
            {
                var testXYZ = new XYZ(1.0, 0, 0);

                element.Location.Move(testXYZ);
                element.Location.Move(testXYZ.Negate());
            }

            var geomOptions = document.Application.Create.NewGeometryOptions();

            geomOptions.IncludeNonVisibleObjects = true;
            geomOptions.ComputeReferences = true;

            var faces = new List<PlanarFace>();
            var geoElement = element.get_Geometry(geomOptions);
            if (geoElement == null) return null;
            geoElement = geoElement.GetTransformed(transform);

            if (geoElement == null) return null;


            var dbClasses = new DBClasses(document);

            var geometryObjects = dbClasses.GetGeometryObjects(geoElement);
            if (geometryObjects == null) return null;

            foreach (var geometryObject in geometryObjects)
            {
                var solid = geometryObject as Solid;
                if (null == solid) continue;
                foreach (var face in solid.Faces)
                {
                    if (face is PlanarFace)
                    {
                        faces.Add(face as PlanarFace);
                    }
                }
            }

            return faces;
        }

        /// <summary>
        /// Gathers planar faces of a family instance. Top-level solids give their faces directly.
        /// Each GeometryInstance contributes faces from its SymbolGeometry, which is the symbol's
        /// geometry without the instance transform applied. Returns null for a null instance or
        /// missing geometry.
        /// </summary>
        public static List<PlanarFace> GetInstancePlanarFaces(Document document, FamilyInstance familyInstance, bool doRegenerate)
        {
            if (null == familyInstance) return null;

            if (doRegenerate)
            {
                var testXYZ = new XYZ(1.0, 0, 0);

                familyInstance.Location.Move(testXYZ);
                familyInstance.Location.Move(testXYZ.Negate());
            }

            var geomOptions = document.Application.Create.NewGeometryOptions();

            geomOptions.IncludeNonVisibleObjects = true;
            geomOptions.ComputeReferences = true;

            var faces = new List<PlanarFace>();
            var geoElement = familyInstance.get_Geometry(geomOptions);
            if (geoElement == null) return null;
            
            foreach (var o in geoElement)
            {
                // Top-level objects that are not a GeometryInstance, such as solids of cut or
                // joined instances, give their faces directly.
                var geometryInstance = o as GeometryInstance;
                if (null == geometryInstance)
                {
                    faces.AddRange(GetPlanarFaces(o));
                    continue;
                }
                foreach (var geometryObject in geometryInstance.SymbolGeometry)
                {
                    //Create PlanarFace list
                    faces.AddRange(GetPlanarFaces(geometryObject));
                }
            }
            
            return faces;
        }

        /// <summary>
        /// Builds a bounding box for a room or space relative to the view. Returns null for a null
        /// or invalid element, a null view, or when the needed box or bottom face is missing.
        /// </summary>
        public static BoundingBoxXYZ GetBoundingBoxForView(SpatialElement element, View activeView)
        {
            BoundingBoxXYZ ret = null;

            if (null == element || !element.IsValidObject || null == activeView) return ret;

            // A view whose right direction is +X and whose view direction is +Z takes this branch.
            // Here the model box from get_BoundingBox is used, with its Z range widened below.
            if (activeView.RightDirection.IsAlmostEqualTo(XYZ.BasisX) &&
                activeView.ViewDirection.IsAlmostEqualTo(XYZ.BasisZ))
            {
                ret = element.get_BoundingBox(activeView);
                if (null == ret) return ret;
                var bboxUpUV = ret.Min;
                var bboxLoUV = ret.Max;
                var bottomElevation = bboxUpUV.Z;
                var topElevation = bboxLoUV.Z;

                if (null != element)
                {
                    // The location is read as a LocationPoint, so the element is expected to have
                    // point placement.
                    var insertLocationElev =
                        (element.Location as LocationPoint).Point.Z;

                    if (element is Room)
                    {
                        var room = element as Room;
                        // Z is widened to cover the base and limit offsets measured from the
                        // insertion elevation. For example, with insertion Z 10, BaseOffset -1,
                        // LimitOffset 9 and a box spanning Z 10 to 18, the result spans Z 9 to 19.
                        // An offset that falls inside the box changes nothing.
                        if (insertLocationElev + room.BaseOffset < bottomElevation)
                        {
                            bottomElevation = insertLocationElev +
                                              room.BaseOffset;
                        }

                        if (insertLocationElev + room.LimitOffset > topElevation)
                        {
                            topElevation = insertLocationElev +
                                           room.LimitOffset;
                        }
                    }
                    else if (element is Space)
                    {
                        var space = element as Space;
                        if (insertLocationElev + space.BaseOffset < bottomElevation)
                        {
                            bottomElevation = insertLocationElev +
                                              space.BaseOffset;
                        }

                        if (insertLocationElev + space.LimitOffset > topElevation)
                        {
                            topElevation = insertLocationElev +
                                           space.LimitOffset;
                        }
                    }
                }

                // Only Z is changed; X and Y keep the view bounding box values.
                ret.Min = new XYZ(bboxUpUV.X, bboxUpUV.Y,
                    bottomElevation);
                ret.Max = new XYZ(bboxLoUV.X, bboxLoUV.Y,
                    topElevation);
                return ret;
            }

            var ibottomFace = GetBottomFace(element, activeView);

            if (null == ibottomFace)
            {
                return ret;
            }

            // For any other view, points are mapped into the view's own frame by the inverse of
            // the transform from the view's bounding box. The returned box keeps that transform,
            // so its Min and Max are in view coordinates.
            var transform0 = activeView.get_BoundingBox(activeView).Transform;
            var inverseTransform = transform0.Inverse;

            var facePoints = new List<XYZ>();
            var invertedPoints = new List<XYZ>();
            // The min values start at double.MaxValue and the max values at double.MinValue, so
            // the first point read sets all six bounds.
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double minZ = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            double maxZ = double.MinValue;

            var ebl = ibottomFace.EdgeLoops;
            foreach(var arr in ebl)
            {
                foreach (var edge in (EdgeArray)arr)
                {
                    // Only the first tessellated point of each edge is taken, which gives each
                    // edge's start vertex. For straight-edged loops these vertices span the face.
                    var xyz = ((Edge)edge).Tessellate().FirstOrDefault();
                    facePoints.Add(xyz);
                    var invertedPoint = inverseTransform.OfPoint(xyz);
                    invertedPoints.Add(invertedPoint);
                    if (invertedPoint.X < minX)
                    {
                        minX = invertedPoint.X;
                    }

                    if (invertedPoint.Y < minY)
                    {
                        minY = invertedPoint.Y;
                    }

                    if (invertedPoint.Z < minZ)
                    {
                        minZ = invertedPoint.Z;
                    }

                    if (invertedPoint.X > maxX)
                    {
                        maxX = invertedPoint.X;
                    }

                    if (invertedPoint.Y > maxY)
                    {
                        maxY = invertedPoint.Y;
                    }

                    if (invertedPoint.Z > maxZ)
                    {
                        maxZ = invertedPoint.Z;
                    }
                }
            }

            // The top face can only widen the Z range, because X and Y come from the bottom face
            // alone. If no top face is found, the Z range is that of the bottom face's points.
            var itopFace = GetTopFace(element, activeView);
            if (null != itopFace)
            {
                foreach (var arr in itopFace.EdgeLoops)
                {
                    foreach (var edge in (EdgeArray) arr)
                    {
                        var xyz = ((Edge) edge).Tessellate().FirstOrDefault();
                        var invertedPoint = inverseTransform.OfPoint(xyz);
                        if (invertedPoint.Z < minZ)
                        {
                            minZ = invertedPoint.Z;
                        }

                        if (invertedPoint.Z > maxZ)
                        {
                            maxZ = invertedPoint.Z;
                        }
                    }
                }
            }

            ret = new BoundingBoxXYZ();
            ret.Transform = transform0;
            ret.Min = new XYZ(minX, minY, minZ);
            ret.Max = new XYZ(maxX, maxY, maxZ);
            return ret;
        }
    }
}
