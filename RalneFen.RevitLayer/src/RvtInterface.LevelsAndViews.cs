namespace RalneFen.RevitLayer {
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Drawing;
    using RalneFen.Revit20xx;
    using RalneFen.Definitions;
    using Autodesk.Revit;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.DB.Mechanical;
    using RalneFen.Util;
    using RalneFen.General.Resources;
    
    public static partial class RvtInterface {

        /// <summary>
        /// Retrieves the FIRST element of the specified type in the document.
        /// This is useful for instanceless or system types where only one instance is expected,
        /// such as document settings, system elements, or catalog-type elements.
        /// </summary>
        /// <param name="doc">The Revit document to search in.</param>
        /// <param name="type">The type of element to retrieve.</param>
        /// <returns>The first element of the specified type, or null if none found.</returns>
        public static Element GetFirstTypedElement(Document doc, Type type) {
            Element targetElement = null;
            
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(doc).OfClass(type);
            
            if (filteredElementCollector == null || filteredElementCollector.Count().Equals(0)) {
                return targetElement;
            }
            
            targetElement = filteredElementCollector.First();
            
            return targetElement;
        }
        
        /// <summary>
        /// Gets all the elements of the specified type in the document
        /// </summary>
        /// <returns>List of elements</returns>
        public static List<Element> GetTypedElements(Document doc, Type type) {
            List<Element> elements = new List<Element>();
            FilteredElementIterator iterator = new FilteredElementCollector(doc).OfClass(type).GetElementIterator();
            
            // Get all elements in collection and add them to elements
            iterator.Reset();
            
            while (iterator.MoveNext()) {
                Element element = iterator.Current;
                
                if (element != null) {
                    elements.Add(element);
                }
            }
            
            return elements;
        }
        
        /// <summary>
        /// Gets all the element ids of the specified type in the document
        /// </summary>
        /// <returns>List of element ids</returns>
        public static List<ElementId> GetTypedElementIds(Document doc, Type type) {
            List<ElementId> elementIds = new List<ElementId>();
            
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(doc).OfClass(type);
            
            if (filteredElementCollector == null || filteredElementCollector.Count().Equals(0)) {
                return elementIds;
            }
            
            elementIds = filteredElementCollector.ToElementIds().ToList();
            
            return elementIds;
        }

        /// <summary>
        /// Gets all the elements of the specified type in the document whose name starts with the given prefix
        /// </summary>
        /// <returns>List of elements</returns>
        public static List<Element> GetTypedElementsByNamePrefix(Document doc, Type type, string name) {
            return new FilteredElementCollector(doc).OfClass( type ).Where( e => e.Name.StartsWith( name ) ).ToList();
        }

        /// <summary>
        /// Gets the first ModelTextType named "FontName TextSize".
        /// If none is found, duplicates the first ModelTextType in the document under that name,
        /// then applies the size and font name.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="fontName">Font family name, e.g. "Arial"</param>
        /// <param name="fontSize">Text size</param>
        /// <returns>The matching or newly created ModelTextType, or null on failure</returns>
        public static ModelTextType GetOrCreateModelTextType(Document doc, string fontName, double fontSize) {
            ModelTextType tt = null;
            
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(doc);
            
            filteredElementCollector.OfClass(typeof (ModelTextType));
            
            // The name uses the current culture's default double formatting, so "Arial" and 2.5
            // give "Arial 2.5", and a lookup only matches a type created under the same
            // formatting.
            string name = fontName + " " + fontSize.ToString();
            
            // compare name to Element name
            IEnumerable<Element> elements = from e in filteredElementCollector where e.Name.Equals(name) select e;
            
            if (elements != null && elements.Count() > 0) {
                tt = elements.First() as ModelTextType;
                
                return tt;
            }
            
            // The collector already holds the ModelTextType class filter, so First() returns the
            // first text type in the document; it throws rather than returning null when the
            // document has none.
            ModelTextType defaultTextType = filteredElementCollector.First() as ModelTextType;
            if (defaultTextType == null) {
                return tt;
            }
            
            // Duplicate creates a new element, so this path changes the document and needs an open
            // transaction.
            tt = defaultTextType.Duplicate(name) as ModelTextType;
            if (tt != null) {
                // The size is passed through m2F before being stored, so fontSize is expected in
                // the caller's unit rather than the internal one.
                SetParameterValue(baseLess.GetParameter(tt, RevitBuiltInParameter.TYPE_TEXT_SIZE), RalneFen.Util.Util.m2F(fontSize));
                SetParameterValue(baseLess.GetParameter(tt, RevitBuiltInParameter.TYPE_TEXT_FONT), fontName);
            }
            
            return tt;
        }

        /// <summary>
        /// Levels are keyed by elevation, so when two levels share an elevation only the first one
        /// iterated is kept and the later one is dropped.
        /// </summary>
        public static SortedList GetDocumentLevels(Document document) {
            SortedList sortedList = new SortedList();
            
            FilteredElementIterator levelIterator = new FilteredElementCollector(document).OfClass(typeof (Level)).GetElementIterator();
            
            levelIterator.Reset();
            
            while (levelIterator.MoveNext()) {
                Level level = levelIterator.Current as Level;
                
                if (level != null && !sortedList.ContainsKey(level.Elevation)) {
                    object isElevationValid = GetParameterValue(level, RevitBuiltInParameter.LEVEL_ELEVATION_VALID);
                    
                    // A level is kept when the validity parameter is missing or nonzero; only an
                    // explicit zero excludes it.
                    if (isElevationValid == null || ((int) isElevationValid) != 0) {
                        sortedList.Add(level.Elevation, level);
                    }
                }
            }
            
            return sortedList;
        }

        public static ElementId GetLevelIdForElevation(Document doc, double elevation) {
            ElementId elementId = ElementId.InvalidElementId;
            
            SortedList sortedList = GetDocumentLevels(doc);
            
            // Starting from the lowest level means an elevation below every level still maps to
            // the lowest one; an empty document has no index 0, so this throws.
            elementId = (sortedList.GetByIndex(0) as Level).Id;
            
            foreach (DictionaryEntry levelValue in sortedList) {
                Level level = levelValue.Value as Level;
                
                if (level != null) {
                    // Keys ascend, so the first level above the elevation ends the search and the
                    // result is the highest level at or below it. For example, with levels at 0,
                    // 10 and 20, an elevation of 15 gives the level at 10.
                    if (!(level.Elevation <= elevation)) {
                        break;
                    }
                    
                    elementId = level.Id;
                }
            }
            
            return elementId;
        }

        public static Level GetLevelForElevation(Document doc, double elevation) {
            return GetLevelForElevation(GetDocumentLevels(doc), elevation);
        }

        public static Level GetLevelForElevation(SortedList sortedList, double elevation) {
            Level level = null;
            
            // Same rule as GetLevelIdForElevation: default to the lowest level, then step up while
            // levels stay at or below the elevation.
            level = sortedList.GetByIndex(0) as Level;
            
            foreach (DictionaryEntry levelValue in sortedList) {
                Level lev = levelValue.Value as Level;
                
                if (lev != null) {
                    if (!(lev.Elevation <= elevation)) {
                        break;
                    }
                    
                    level = lev;
                }
            }
            
            return level;
        }

        /// <summary>
        /// Retrieves the level in the Revit document that has a name that matches 
        /// the specified name parameter.
        /// </summary>
        /// <returns>The level in the document that has a name that matches 
        /// the specified name parameter or null if no matching level is found</returns>
        public static Level GetLevel(Document doc, string levelName) {
            foreach (Level level in new FilteredElementCollector(doc).OfClass( typeof( Level ) )) {
                if (level.Name == levelName) {
                    return level;
                }
            }
            
            return null;
        }

        public static Level GetElementLevel(Document doc, Element element) {
            Level level = null;
            
            if (element == null) {
                return level;
            }
            
            ElementId elementId = element.LevelId;
            
            // A valid LevelId takes priority, and the parameter fallbacks below run only when the
            // element reports no level.
            if (elementId != ElementId.InvalidElementId) {
                return DocumentClasses.GetElement(doc, elementId) as Level;
            }
            
            // Each fallback parameter is read only while no id has been found yet, so the first
            // parameter that holds a valid id wins, in this order.
            Parameter parameter = baseLess.GetParameter(element, RevitBuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM);
            
            if (parameter != null && elementId == ElementId.InvalidElementId) {
                elementId = parameter.AsElementId();
            }
            
            if (elementId == ElementId.InvalidElementId) {
                parameter = baseLess.GetParameter(element, RevitBuiltInParameter.FAMILY_LEVEL_PARAM);
                
                if (parameter != null && elementId == ElementId.InvalidElementId) {
                    elementId = parameter.AsElementId();
                }
            }
            
            if (elementId == ElementId.InvalidElementId) {
                parameter = baseLess.GetParameter(element, RevitBuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM);
                
                if (parameter != null && elementId == ElementId.InvalidElementId) {
                    elementId = parameter.AsElementId();
                }
            }
            
            if (elementId == ElementId.InvalidElementId) {
                parameter = baseLess.GetParameter(element, RevitBuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
                
                if (parameter != null && elementId == ElementId.InvalidElementId) {
                    elementId = parameter.AsElementId();
                }
            }
            
            if (elementId == ElementId.InvalidElementId) {
                parameter = baseLess.GetParameter(element, RevitBuiltInParameter.RBS_SYSTEM_REFERENCE_LEVEL_PARAM);
                
                if (parameter != null && elementId == ElementId.InvalidElementId) {
                    elementId = parameter.AsElementId();
                }
            }
            
            // Not in your averge API Documentation
            if (elementId != ElementId.InvalidElementId) {
                // This reads the last parameter fetched, which is the same one that supplied the
                // id because the lookup stops once an id is valid.
                level = DocumentClasses.GetElement(doc, parameter.AsElementId()) as Level;
            }
            
            return level;
        }
        
        /// <summary>
        /// Returns a dictionary of levels AND reference planes where the dictionary key is name and Value is ElementID
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, int> GetLevelsAndReferencePlanes(bool addNone) {
            Dictionary<string, int> retDict = new Dictionary<string, int>();
            Document doc = RevitLayerGlobal.RevObj.Document;
            
            if (addNone) {
                // The placeholder maps to -1 so that callers can tell "none" apart from a real
                // element id.
                retDict.Add(RalneFenResourceManager.GetResourceString("NonePlaceHolder"), -1);
            }
            
            foreach (Level l in RvtInterface.GetDocumentLevels(doc).GetValueList()) {
                // Levels and planes carry a label prefix, so a level and a plane with the same
                // name get different keys; repeated keys keep the first id found.
                string name = RalneFenResourceManager.GetResourceString("LabelLevel") + ": " + l.Name;
                
                if (!retDict.ContainsKey(name)) {
                    // IntegerValue stores the id as an int, so the dictionary holds plain numbers
                    // rather than ElementId objects.
                    retDict.Add(name, l.Id.IntegerValue);
                }
            }
            
            foreach (ReferencePlane refPlane in RvtInterface.GetRefPlanes(doc)) {
                // Planes that still have the default name are skipped, since many of them would
                // share one key and could not be told apart.
                if (!refPlane.Name.Equals("Reference Plane")) {
                    string name = RalneFenResourceManager.GetResourceString("ReferencePlane") + ": " + refPlane.Name;
                    
                    if (!retDict.ContainsKey(name)) {
                        retDict.Add(name, refPlane.Id.IntegerValue);
                    }
                }
            }
            
            return retDict;
        }

        public static FamilySymbol GetSymbolFromFamily(Family family, string symbolName) {
            foreach (FamilySymbol symbol in baseLess.GetFamilySymbols(family)) {
                if (symbol.Name == symbolName) {
                    return symbol;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Returns a list of all Spaces in the Revit project
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<Space> GetSpaces(Document doc) {
            List<Space> spaces = new List<Space>();
            
            var spaceCollection = new FilteredElementCollector(doc).WherePasses(new SpaceFilter());
            
            foreach (Space space in spaceCollection) {
                if (space != null) {
                    spaces.Add(space);
                }
            }
            
            return spaces;
        }

        public static Space GetSpace(Document doc, string spaceName) {
            foreach (Space space in GetSpaces(doc)) {
                if (space.Name == spaceName) {
                    return space;
                }
            }
            
            return null;
        }

        public static ReferencePlane GetRefPlaneByName(string name, Document doc) {
            ReferencePlane plane = null;
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(doc);
            
            filteredElementCollector.OfClass(typeof (ReferencePlane));
            
            IEnumerable<Element> elements = from e in filteredElementCollector where e.Name.Equals(name) select e;
            
            // A LINQ query is never null, so this guard never returns; when nothing matches, the
            // loop ends and null is returned.
            if (elements == null) {
                return plane;
            }
            
            foreach (Element e in elements) {
                plane = e as ReferencePlane;
                if (plane != null && plane.Name.Equals(name)) {
                    return plane;
                }
            }
            
            return plane;
        }

        public static List<ReferencePlane> GetRefPlanes(Document doc) {
            List<ReferencePlane> retList  = new List<ReferencePlane>();
            FilteredElementIterator ReferencePlaneIter = new FilteredElementCollector(doc).OfClass(typeof (ReferencePlane)).GetElementIterator();
            
            ReferencePlaneIter.Reset();
            
            while (ReferencePlaneIter.MoveNext()) {
                ReferencePlane refPlane = ReferencePlaneIter.Current as ReferencePlane;
                
                if ((refPlane != null)) {
                    retList.Add(refPlane);
                }
            }
            
            return retList;
        }

        public static Element GetElementTypeByName(Type type, string name, Document doc) {
            Element element = null;
            // Returns the first element whose name equals the given name exactly (case-sensitive),
            // or null when none matches.
            FilteredElementCollector filter = new FilteredElementCollector(doc).OfClass(type);
            IEnumerable<Element> e = from b in filter where b.Name.Equals(name) select b;
            
            if (e == null || e.Count() == 0) {
                return element;
            }
            
            element = e.First();
            
            return element;
        }
        
        /// <summary>
        /// Retrieves all the element types of the specified type that match a specific name
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="doc"></param>
        /// <returns>List of element types</returns>
        public static IList<Element> GetElementTypesByName(Type type, string name, Document doc) {
            IList<Element> retList = new List<Element>();
            FilteredElementCollector filter = new FilteredElementCollector(doc).OfClass(type);
            IEnumerable<Element> elements = from b in filter where b.Name.Equals(name) select b;
            
            if (elements == null || elements.Count() == 0) {
                return retList;
            }
            
            retList = elements.ToList();
            
            return retList;
        }

        /// <summary>
        /// Returns an element in the document that matches the name specified.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Element GetElementByName(string name, Document doc) {
            Element element = null;
            
            if (string.IsNullOrEmpty(name)) {
                return element;
            }
            
            // The doc argument is not used here; the lookup goes through RevitHelper by name
            // alone.
            element = RevitHelper.GetElement(name);
            
            return element;
        }
        
        /// <summary>
        /// Retrieves the first view of a specified name from the document.
        /// </summary>
        /// <param name="name">The name of the view to find.</param>
        /// <param name="doc">The Revit document to search in.</param>
        /// <returns>The first view matching the name, or null if none found.</returns>
        public static View GetViewByName(string name, Document doc) {
            View view = null;
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(doc);
            
            filteredElementCollector.OfClass(typeof (View));
            
            IEnumerable<Element> elements = from e in filteredElementCollector where e.Name.Equals(name) select e;
            
            // Same pattern as GetRefPlaneByName: with no match, the loop falls through and the
            // result is null.
            if (elements == null) {
                return view;
            }
            
            foreach (Element e in elements) {
                view = e as View;
                
                if (view != null && view.Name.Equals(name)) {
                    return view;
                }
            }
            
            return view;
        }

        /// <summary>
        /// Retrieves all views in the document.
        /// </summary>
        /// <param name="doc">The Revit document to search in.</param>
        /// <returns>A list of all views in the document.</returns>
        public static List<View> GetViews(Document doc) {
            List<View> retList  = new List<View>();
            FilteredElementIterator viewIterator = new FilteredElementCollector(doc).OfClass(typeof (View)).GetElementIterator();
            
            viewIterator.Reset();
            
            while (viewIterator.MoveNext()) {
                View view = viewIterator.Current as View;
                
                if ((view != null)) {
                    retList.Add(view);
                }
            }
            
            return retList;
        }
        
        /// <summary>
        /// Retrieves views from the document filtered by view types.
        /// </summary>
        /// <param name="doc">The Revit document to search in.</param>
        /// <param name="viewTypes">List of view types to filter by (null retrieves all views).</param>
        /// <param name="allowTemplate">Whether to include view templates in the results.</param>
        /// <returns>A list of views matching the specified criteria.</returns>
        public static List<View> GetViews(Document doc, IList<ViewType> viewTypes, bool allowTemplate = true) {
            List<View> retList  = new List<View>();
            FilteredElementIterator viewIterator = new FilteredElementCollector(doc).OfClass(typeof (View)).GetElementIterator();
            
            viewIterator.Reset();
            
            while (viewIterator.MoveNext()) {
                View view = viewIterator.Current as View;
                
                if ((view != null)) {
                    // Templates are dropped only when allowTemplate is false; a null viewTypes
                    // list accepts every view type.
                    if (allowTemplate || !view.IsTemplate) {
                        if (viewTypes == null || viewTypes.Contains(view.ViewType)) {
                            retList.Add(view);
                        }
                    }
                }
            }
            
            return retList;
        }

        public static ViewFamilyType GetViewFamilyType(Document doc, ViewFamily viewFamily) {
            ViewFamilyType retType = null;
            
            IList<Element> viewFamilyList = new FilteredElementCollector(doc).OfClass(typeof (ViewFamilyType)).ToElements();
            
            foreach (ViewFamilyType type in viewFamilyList) {
                if (type.ViewFamily == viewFamily) {
                    retType = type;
                    break;
                }
            }
            
            // When no type matches the family, the first ViewFamilyType of any family is returned,
            // so callers can get a type from a different family; the result is null only when the
            // document has none.
            if (retType == null) {
                retType = viewFamilyList.FirstOrDefault() as ViewFamilyType;
            }
            
            return retType;
        }
        
        /// <summary>
        /// Retrieves all view family types from the document that match any of the specified view families.
        /// </summary>
        /// <param name="doc">The Revit document to search in.</param>
        /// <param name="viewFamilies">List of view families to filter by.</param>
        /// <returns>A list of view family types matching the specified view families.</returns>
        public static IList<ViewFamilyType> GetViewFamilyTypes(Document doc, IList<ViewFamily> viewFamilies) {
            IList<ViewFamilyType> retTypes = new List<ViewFamilyType>();
            IList<Element> viewFamilyList = new FilteredElementCollector(doc).OfClass(typeof (ViewFamilyType)).ToElements();
            
            foreach (ViewFamilyType type in viewFamilyList) {
                // viewFamilies must not be null, because Contains is called on it directly.
                if(viewFamilies.Contains(type.ViewFamily)) {
                    retTypes.Add(type);
                }
            }
            
            return retTypes;
        }

        public static List<ViewSheet> GetSheets(Document doc) {
            List<ViewSheet> retList = new List<ViewSheet>();
            FilteredElementIterator viewIterator = new FilteredElementCollector(doc).OfClass(typeof (ViewSheet)).GetElementIterator();
            
            viewIterator.Reset();
            
            while (viewIterator.MoveNext()) {
                ViewSheet view = viewIterator.Current as ViewSheet;
                
                if ((view != null)) {
                    retList.Add(view);
                }
            }
            
            return retList;
        }

        public static View Get3DView(Document doc) {
            // Returns the first View3D found, which may be a template or any 3D view, or null when
            // there are none.
            return new FilteredElementCollector(doc).OfClass(typeof (View3D)).FirstElement() as View3D;
        }

        /// <summary>
        /// Retrieves the UIView corresponding to the given Revit view.
        /// </summary>
        /// <param name="view">The Revit view to get the UI view for.</param>
        /// <returns>The UIView if found, null otherwise.</returns>
        public static UIView GetUIView(View view) {
            UIView retView = null;
            
            if (view == null) {
                return retView;
            }
            
            // Only views open in the UI have a UIView, so a closed view yields null.
            retView = RevitLayerGlobal.RevObj.UIDocument.GetOpenUIViews().Where(item => item.ViewId.Equals(view.Id)).FirstOrDefault();
            
            return retView;
        }

        /// <summary>
        /// Retrieves elements from the document based on their ElementIds.
        /// </summary>
        /// <param name="document">The Revit document to search in.</param>
        /// <param name="elementIds">List of element IDs to retrieve.</param>
        /// <param name="allowNestedFamilies">Whether to include nested families in the results.</param>
        /// <param name="familyNamesToFilter">Optional list of family names to exclude from results.</param>
        /// <returns>A list of elements matching the specified IDs and filter criteria.</returns>
        public static IList<Element> GetElements(Document document, IList<ElementId> elementIds, bool allowNestedFamilies, IList<string> familyNamesToFilter = null) {
          
            IList<Element> elements = new List<Element>();
            
            if (document == null || elementIds == null) {
                return elements;
            }
            
            // Ids that resolve to no element are skipped silently, so the result can be shorter
            // than the input list.
            foreach (ElementId id in elementIds) {
                Element element = document.GetElement(id);
                
                if (element != null) {
                    if (element is FamilyInstance) {
                        FamilyInstance instance = element as FamilyInstance;
                        
                        // A nested instance (one with a SuperComponent) is kept only when
                        // allowNestedFamilies is true. The family-name exclusion ignores case, and
                        // elements that are not family instances always pass.
                        if ((allowNestedFamilies || instance.SuperComponent == null) && (familyNamesToFilter == null ||
                                                                                         !familyNamesToFilter.Contains((element as FamilyInstance).Symbol.FamilyName, StringComparer.InvariantCultureIgnoreCase))) {
                            elements.Add(element);
                        }
                    } else {
                        elements.Add(element);
                    }
                }
            }
            
            return elements;
        }

        /// <summary>
        /// Retrieves all element ids in a view that are visible.
        /// </summary>
        /// <param name="view">The view from which elements are to be retrieved.</param>
        /// <returns>Collection of ElementId - list of elements in view.</returns>
        public static IList<ElementId> GetElementIdsInView(View view) {
            IList<ElementId> elementIdList = new List<ElementId>();
            
            if (view == null) {
                return elementIdList;
            }
            
            // Create collector in the given view
            FilteredElementCollector collector = new FilteredElementCollector(view.Document, view.Id)
                .WhereElementIsNotElementType();
            
            // With the crop box inactive, no spatial filter is added and every non-type element
            // visible in the view is returned.
            SetViewCropBoxFilter(view, collector);
            
            elementIdList = collector.ToElementIds().ToList();
            
            return elementIdList;
        }
        
        /// <summary>
        /// Retrieves all elements in a view that are visible.
        /// </summary>
        /// <param name="view">The view from which elements are to be retrieved.</param>
        /// <param name="allowNestedFamilies">Boolean on whether nested families should be included in returned list</param>
        /// <param name="familyNamesToFilter">List of family names to exclude from the result. Null for no filtering.</param>
        /// <returns>Collection of Elements - list of elements in view.</returns>
        public static IList<Element> GetElementsInView(View view, bool allowNestedFamilies, IList<string> familyNamesToFilter = null) {
            IList<Element> elementList = new List<Element>();
            
            // Templates hold no elements of their own, so they return an empty list before any
            // collector is built.
            if (view == null || view.IsTemplate) {
                return elementList;
            }
            
            // Create collector in the given view
            FilteredElementCollector collector = new FilteredElementCollector(view.Document, view.Id)
                .WhereElementIsNotElementType();
            
            SetViewCropBoxFilter(view, collector);
            
            foreach (Element el in collector.ToElements()) {
                if (el is FamilyInstance) {
                    FamilyInstance instance = el as FamilyInstance;
                    
                    if ((allowNestedFamilies || instance.SuperComponent == null) && (familyNamesToFilter == null ||
                                                                                     !familyNamesToFilter.Contains((el as FamilyInstance).Symbol.FamilyName, StringComparer.InvariantCultureIgnoreCase))) {
                        elementList.Add(el);
                    }
                } else {
                    elementList.Add(el);
                }
            }
            
            return elementList;
        }

        #region Util
        /// <summary>
        /// Sets a bounding box filter to match elements whose bounding boxes are within the view's crop box bounds. 
        /// </summary>
        /// <param name="view">View to get extents from.</param>
        /// <param name="collector">Collect to add filter to.</param>
        private static void SetViewCropBoxFilter(View view, FilteredElementCollector collector) {
            // Every step below transforms the box corners into model coordinates before combining
            // them, because Outline filters work in model space.
            if (view.CropBoxActive) {
                // Get the Min & Max XYZ of the view bounding box
                BoundingBoxXYZ viewElevation = view.get_BoundingBox(view);
                // Despite the names, viewMax starts from the transformed Min and viewMin from the
                // transformed Max; the reordering step further down sorts the corners either way.
                XYZ viewMax = viewElevation.Transform.OfPoint(viewElevation.Min);
                XYZ viewMin = viewElevation.Transform.OfPoint(viewElevation.Max);
                
                XYZ cropBoxMax = view.CropBox.Transform.OfPoint(view.CropBox.Min);
                XYZ cropBoxMin = view.CropBox.Transform.OfPoint(view.CropBox.Max);
                viewMax = new XYZ(Math.Max(viewMax.X, cropBoxMax.X), Math.Max(viewMax.Y, cropBoxMax.Y),
                    Math.Max(viewMax.Z, cropBoxMax.Z));
                viewMin = new XYZ(Math.Min(viewMin.X, cropBoxMin.X), Math.Min(viewMin.Y, cropBoxMin.Y),
                    Math.Min(viewMin.Z, cropBoxMin.Z));

                // For plan views we need to extend the max in the view direction up to the next level
                if (view is ViewPlan) {
                    Level genLevel = (view as ViewPlan).GenLevel;
                    SortedList levels = GetDocumentLevels(view.Document);
                    // This relies on GenLevel's elevation being a key in the list; a level dropped
                    // as a duplicate or invalid elevation gives -1 here.
                    int index = levels.IndexOfKey(genLevel.Elevation);
                    // 20 is the fallback extension used for the topmost level, when there is no
                    // higher level to measure up to.
                    double offset = 20;
                    if (levels.Count > index + 1) {
                        if (levels.GetByIndex(index+1) is Level lev) {
                            // The offset is the distance to the next level up, so the plan region
                            // extends by one storey. For example, levels at 0 and 12 give an
                            // offset of 12.
                            offset = lev.Elevation - genLevel.Elevation;
                        }
                    }
                    viewMin = viewMin.Add(view.ViewDirection.Multiply(offset));
                }

                // For some reason sending these parameters in out of order sometimes creates an inverted outline which ends the transaction, quick fix to just order them first
                if (viewMax.X > viewMin.X || viewMax.Y > viewMin.Y || viewMax.Z > viewMin.Z) {
                    XYZ viewMaxNew = new XYZ(
                        Math.Min(viewMax.X, viewMin.X),
                        Math.Min(viewMax.Y, viewMin.Y),
                        Math.Min(viewMax.Z, viewMin.Z));
                    XYZ viewMinNew = new XYZ(
                        Math.Max(viewMax.X, viewMin.X),
                        Math.Max(viewMax.Y, viewMin.Y),
                        Math.Max(viewMax.Z, viewMin.Z));
                    viewMax = viewMaxNew;
                    viewMin = viewMinNew;
                }
                
                Outline outline = new Outline(viewMax, viewMin);
                BoundingBoxIsInsideFilter bbif = new BoundingBoxIsInsideFilter(outline);
                BoundingBoxIntersectsFilter bbis = new BoundingBoxIntersectsFilter(outline);
                // The OR keeps elements that are wholly inside the region together with those that
                // only cross its edge.
                LogicalOrFilter logicalOrFilter =
                    new LogicalOrFilter(bbif, bbis); //Elements that are either wholly or partially inside view

                // Apply filter via filtered element collector in given view using constructed outline
                collector.WherePasses(logicalOrFilter);
            }
        }
        #endregion

        /// <summary>
        /// Retrieves all elements of a generic type from a view.
        /// </summary>
        /// <typeparam name="T">The type of elements to retrieve.</typeparam>
        /// <param name="view">The view to search elements in.</param>
        /// <returns>A collection of elements of type T in the view.</returns>
        public static IList<T> GetElementsOfTypeInView<T>(View view) {
            IList<T> elementList = new List<T>();
            
            if (view == null) {
                return elementList;
            }

            // Create collector in the given view
            elementList = new FilteredElementCollector(view.Document, view.Id)
                .WhereElementIsNotElementType()
                .OfClass(typeof(T)).ToElements().Cast<T>().ToList();
            
            return elementList;
        }
    }
}
