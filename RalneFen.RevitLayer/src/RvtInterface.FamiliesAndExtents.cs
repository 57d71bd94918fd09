/*
 * Gathers Revit elements, family symbols, families and ids from a document or a single view, using
 * FilteredElementCollector with category, class and parameter filters. It also merges bounding
 * boxes across nested family instances, finds an element's reference point and copies a family
 * symbol together with its parameter values. Most queries build one collector, narrow it step by
 * step and then materialise it. GetCurrentHighestId and GetElementsAfter can be used as a pair to
 * find elements whose ids are higher than a recorded one. DuplicateSymbolWithParamValues changes
 * the document, so Revit requires an open transaction around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

using RalneFen.Revit20xx;
using RalneFen.ExtensibleStorage;
using RalneFen.Util;

using RevitSunPath = Autodesk.Revit.DB.SunAndShadowSettings;

using RvtApp = Autodesk.Revit.ApplicationServices.Application;
using RvtVersion = Autodesk.Revit.ApplicationServices.ApplicationVersion;
using RvtDivision = Autodesk.Revit.ApplicationServices.Division;
using RvtDocument = Autodesk.Revit.DB.Document;
using Room = Autodesk.Revit.DB.Architecture.Room;
using RevitApplicationVersion = Autodesk.Revit.ApplicationServices.ApplicationVersion;

namespace RalneFen.RevitLayer
{
    // ReSharper disable All

    public static partial class RvtInterface
    {
        /// <summary>
        /// Returns the instances of one family type that the view's collector yields. The type
        /// match is done in LINQ after the class filter, comparing each instance's type id with
        /// familySymbol.Id. A null view gives an empty list.
        /// </summary>
        public static IList<FamilyInstance> GetFamilyInstancesOfTypeInView(View view, FamilySymbol familySymbol)
        {
            IList<FamilyInstance> elements = new List<FamilyInstance>();

            if (view == null)
                return elements;

            elements =
                new FilteredElementCollector(view.Document, view.Id).WhereElementIsNotElementType().OfClass(
                    typeof(FamilyInstance)).Where(element => element.GetTypeId() == familySymbol.Id).Cast<FamilyInstance>()
                    .ToList();

            return elements;
        }

        /// <summary>
        /// Returns the non-type elements of the given categories from the view. When
        /// allowGroupsAndAssemblies is set, the model group and assembly category ids are added to
        /// the passed list itself, so the caller's list keeps them afterwards. The collector is
        /// also narrowed by SetViewCropBoxFilter before the elements are read.
        /// </summary>
        public static IList<Element> GetElementsOfCategoriesInView(View view, IList<ElementId> categoryIds,
            bool allowNestedFamilies, IList<string> familyNamesToFilter = null,
            bool allowGroupsAndAssemblies = false)
        {
            IList<Element> elements = new List<Element>();

            if (view == null)
                return elements;

            if (allowGroupsAndAssemblies)
            {
                categoryIds.Add(new ElementId(BuiltInCategory.OST_IOSModelGroups));
                categoryIds.Add(new ElementId(BuiltInCategory.OST_Assemblies));
            }

            var collector =
                new FilteredElementCollector(view.Document, view.Id).WhereElementIsNotElementType();
            var filter = new ElementMulticategoryFilter(categoryIds);
            collector.WherePasses(filter);
            SetViewCropBoxFilter(view, collector);

            foreach (Element element in collector.ToElements())
            {
                // Always check for Nested Families.. 
                if (element is FamilyInstance)
                {
                    var instance = element as FamilyInstance;
                    // A FamilyInstance is kept only if it is top level (SuperComponent is null) or
                    // nested families are allowed, and its family name is not in
                    // familyNamesToFilter. The name comparison ignores case, so "Door" also
                    // excludes "DOOR". Elements that are not family instances skip both checks and
                    // are always added.
                    if ((allowNestedFamilies || instance.SuperComponent == null) &&
                        (familyNamesToFilter == null ||
                         !familyNamesToFilter.Contains(instance.Symbol.FamilyName,
                             StringComparer.InvariantCultureIgnoreCase)))
                        elements.Add(element);
                }
                else elements.Add(element);
            }

            return elements;
        }

        /// <summary>
        /// Asks Revit whether the element shows up in a collector scoped to the view's id. The
        /// collector is limited to the element's category and to an ID_PARAM equal to its id, so at
        /// most that one element can match. Any() turns the result into the boolean. A null view or
        /// element gives false.
        /// </summary>
        public static bool IsElementVisibleInView(View view, Element element)
        {
            var isShown = false;

            if (view == null || element == null)
                return isShown;

            var rvtDocument = element.Document;

            var elementId = element.Id;

            var filterRule =
                ParameterFilterRuleFactory.CreateEqualsRule(new ElementId((int) BuiltInParameter.ID_PARAM),
                    elementId);

            var paramFilter = new ElementParameterFilter(filterRule);

            var categoryFilter = new ElementCategoryFilter(element.Category.Id);

            isShown = new FilteredElementCollector(rvtDocument, view.Id)
                .WhereElementIsNotElementType()
                .WherePasses(categoryFilter)
                .WherePasses(paramFilter).Any();

            return isShown;
        }

        /// <summary>
        /// Works like GetElementsOfCategoriesInView but returns ids only and applies no
        /// nested-family or family-name checks. A null view or a null category list gives an empty
        /// list. The same in-place addition of the group and assembly ids applies.
        /// </summary>
        public static IList<ElementId> GetElementIdsOfCategoriesInView(View view, IList<ElementId> categoryIds,
            bool allowGroupsAndAssemblies = false)
        {
            var elementIds = new List<ElementId>();

            if (view == null || categoryIds == null)
                return elementIds;

            if (allowGroupsAndAssemblies)
            {
                categoryIds.Add(new ElementId(BuiltInCategory.OST_IOSModelGroups));
                categoryIds.Add(new ElementId(BuiltInCategory.OST_Assemblies));
            }

            var filter = new ElementMulticategoryFilter(categoryIds);

            // Where Element Is Visible In View ...
            var collector =
                new FilteredElementCollector(view.Document, view.Id).WhereElementIsNotElementType();
            collector.WherePasses(filter);

            SetViewCropBoxFilter(view, collector);

            elementIds.AddRange(collector.ToElementIds());

            return elementIds;
        }

        /// <summary>
        /// Returns the family types of one category, optionally only those whose family name equals
        /// familyName. The category id is cast straight to BuiltInCategory, so it must be a
        /// built-in category id. An invalid id returns null rather than an empty list.
        /// </summary>
        public static IList<FamilySymbol> GetFamilySymbolsOfCategoryByName(RvtDocument doc, ElementId categoryID,
            string familyName = "")
        {
            IList<FamilySymbol> familySymbols = null;

            if (categoryID == ElementId.InvalidElementId)
                return familySymbols;

            var builtInCat = (BuiltInCategory) categoryID.IntegerValue;

            var collector = new FilteredElementCollector(doc)
                .OfClass(typeof(FamilySymbol))
                .OfCategory(builtInCat)
                .WhereElementIsElementType();

            if (collector == null)
                return familySymbols;

            if (!string.IsNullOrEmpty(familyName))
            {
                // The equals rule on ALL_MODEL_FAMILY_NAME is built through
                // baseLess.GetFilterStringRule and added as a parameter filter, so the exact-name
                // match runs inside Revit's filtering rather than in LINQ.
                var filterRuleValue =
                    baseLess.GetFilterStringRule(
                        new ParameterValueProvider(new ElementId(BuiltInParameter.ALL_MODEL_FAMILY_NAME)),
                        new FilterStringEquals(), familyName, false);
                var filter = new ElementParameterFilter(filterRuleValue);

                collector.WherePasses(filter);
            }

            familySymbols = collector.Cast<FamilySymbol>().ToList();

            return familySymbols;
        }

        //Gets all FamilySymbols of the passed in Category, optionally only those whose family name starts with filterValue...
        public static IList<FamilySymbol> GetFamilySymbolsOfCategory(RvtDocument doc, ElementId categoryID,
            string filterValue = "")
        {
            IList<FamilySymbol> familySymbols = null;

            if (categoryID == ElementId.InvalidElementId)
            {
                return familySymbols;
            }

            var builtInCat = (BuiltInCategory) categoryID.IntegerValue;
            var collector = new FilteredElementCollector(doc)
                .OfClass(typeof(FamilySymbol))
                .OfCategory(builtInCat)
                .WhereElementIsElementType();

            if (collector == null)
            {
                return familySymbols;
            }
            if (!string.IsNullOrEmpty(filterValue))
            {
                // Unlike GetFamilySymbolsOfCategoryByName, this uses a begins-with rule. For
                // example, filterValue "Pipe" keeps the families "Pipe Tee" and "Pipe Elbow".
                var filterRuleValue = baseLess.GetFilterStringRule(new ParameterValueProvider(new ElementId(BuiltInParameter.ALL_MODEL_FAMILY_NAME)), new FilterStringBeginsWith(), filterValue, false);
                var filter = new ElementParameterFilter(filterRuleValue);

                collector.WherePasses(filter);
            }

            familySymbols = collector.Cast<FamilySymbol>().ToList();

            return familySymbols;
        }

        /// <summary>
        /// Returns the placed family instances of a category, optionally keeping only those whose
        /// family name starts with filterValue. A null document returns null.
        /// </summary>
        public static IList<FamilyInstance> GetFamilyInstanceOfCategory(RvtDocument doc, BuiltInCategory builtInCategory, string filterValue = "")
        {
            IList<FamilyInstance> familyInstances = null;

            if (doc == null)
            {
                return familyInstances;
            }

            var collector = new FilteredElementCollector(doc)
                .OfClass(typeof(FamilyInstance))
                .WhereElementIsNotElementType();

            if (collector == null)
            {
                return familyInstances;
            }

            collector.OfCategory(builtInCategory);

            if (!string.IsNullOrEmpty(filterValue))
            {
                var filterRuleValue = baseLess.GetFilterStringRule(new ParameterValueProvider(new ElementId(BuiltInParameter.ALL_MODEL_FAMILY_NAME)), new FilterStringBeginsWith(), filterValue, false);
                var filter = new ElementParameterFilter(filterRuleValue);

                collector.WherePasses(filter);
            }

            familyInstances = collector.Cast<FamilyInstance>().ToList();

            return familyInstances;
        }

        /// <summary>
        /// Returns families whose part type equals partType, optionally whose name starts with
        /// filterValue, and whose FamilyCategory matches builtInCategory.
        /// </summary>
        public static IList<Family> GetFamiliesOfCategoryandPartType(RvtDocument doc, BuiltInCategory builtInCategory, PartType partType, string filterValue = "")
        {
            IList<Family> families = null;

            if (doc == null)
            {
                return families;
            }

            var collector = new FilteredElementCollector(doc).OfClass(typeof(Family));

            if (collector == null)
            {
                return families;
            }

            // The part type is compared as an integer on FAMILY_CONTENT_PART_TYPE, so the enum's
            // numeric value is what must match the stored parameter.
            var filterRuleValue = new FilterIntegerRule(new ParameterValueProvider(new ElementId(BuiltInParameter.FAMILY_CONTENT_PART_TYPE)), new FilterNumericEquals(), (int)partType);
            var filter = new ElementParameterFilter(filterRuleValue);

            collector.WherePasses(filter);

            if (!string.IsNullOrEmpty(filterValue))
            {
                var filterStringRuleValue = baseLess.GetFilterStringRule(new ParameterValueProvider(new ElementId(BuiltInParameter.ALL_MODEL_FAMILY_NAME)), new FilterStringBeginsWith(), filterValue, false);
                var filter2 = new ElementParameterFilter(filterStringRuleValue);

                collector.WherePasses(filter2);
            }

            // The category is checked in LINQ against Family.FamilyCategory, so families with no
            // FamilyCategory are dropped. The enum is cast to int so that it can be compared with
            // the category id's IntegerValue.
            families = collector.Cast<Family>().Where(f => f.FamilyCategory != null && f.FamilyCategory.Id.IntegerValue == (int)builtInCategory).ToList();

            return families;
        }

        /// <summary>
        /// Matches Family names with string.StartsWith(name), which is case-sensitive. When nothing
        /// matches, it returns an empty list rather than null.
        /// </summary>
        public static IList<Family> GetFamiliesStartingWithName(string name, RvtDocument doc)
        {
            IList<Family> families = new List<Family>();
            var tmp = new FilteredElementCollector(doc).OfClass(typeof(Family)).Where(e => e.Name.StartsWith(name));

            if (tmp == null || tmp.Count() == 0) return families;

            families = tmp.ToList().ConvertAll(item => (Family) item);

            return families;
        }

        /// <summary>
        /// The filter keeps the Family class and the family category is then compared, whatever
        /// the variable is named. Returns null when doc is null.
        /// </summary>
        public static IList<Family> GetFamiliesOfCategory(RvtDocument doc, BuiltInCategory builtInCategory)
        {
            IList<Family> familySymbols = null;

            if (doc == null)
            {
                return familySymbols;
            }

            var orFilter = new ElementClassFilter(typeof(Family));

            var collector = new FilteredElementCollector(doc);
            collector.WherePasses(orFilter);
            familySymbols = collector.Cast<Family>().Where(f => f.FamilyCategory != null && f.FamilyCategory.Id.IntegerValue == (int)builtInCategory).ToList();

            return familySymbols;
        }

        /// <summary>
        /// Returns every family type in the category through an ElementCategoryFilter. No
        /// element-type filter is added, because the class filter already keeps only FamilySymbol
        /// elements. A null document returns null.
        /// </summary>
        public static IList<FamilySymbol> GetFamilySymbolsOfCategory(RvtDocument doc, BuiltInCategory builtInCategory)
        {
            IList<FamilySymbol> familySymbols = null;

            if (doc == null)
            {
                return familySymbols;
            }

            var collector = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol));

            if (collector == null)
            {
                return familySymbols;
            }

            var categoryFilter = new ElementCategoryFilter(builtInCategory);
            collector.WherePasses(categoryFilter);

            familySymbols = collector.Cast<FamilySymbol>().ToList();

            return familySymbols;
        }

        /// <summary>
        /// Filters on the category alone, so the result holds both title block types and placed
        /// title block instances.
        /// </summary>
        public static IList<Element> GetTitleBlocks(RvtDocument doc)
        {
            IList<Element> titleBlocks = null;

            var collector = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_TitleBlocks);

            if (collector == null)
            {
                return titleBlocks;
            }

            titleBlocks = collector.ToElements();

            return titleBlocks;
        }

        /// <summary>
        /// Family types exist only in a family document, so a project document gives null.
        /// </summary>
        public static FamilyTypeSet GetFamilyTypes(RvtDocument doc)
        {
            if (!doc.IsFamilyDocument) return null;

            return doc.FamilyManager.Types;
        }

        /// <summary>
        /// Returns the first family type whose name is equal to name, using an ordinal,
        /// case-sensitive comparison. It returns null when there is no match or when doc is not a
        /// family document.
        /// </summary>
        public static FamilyType GetFamilyTypeByName(string name, RvtDocument doc)
        {
            FamilyType familyType = null;
            if (!doc.IsFamilyDocument) return familyType;

            foreach (FamilyType t in doc.FamilyManager.Types)
            {
                if (t.Name.Equals(name))
                {
                    familyType = t;
                    break;
                }
            }
            return familyType;
        }

        /// <summary>
        /// Duplicates sourceSymbol under newName and, if doCopyESData is set, copies the two
        /// extensible-storage strings across. It then fills every writable internal parameter on
        /// the copy that still has no value from the same parameter on the source. It returns null
        /// for a null source or an empty name.
        /// </summary>
        public static FamilySymbol DuplicateSymbolWithParamValues(FamilySymbol sourceSymbol, string newName, bool doCopyESData)
        {
            if (sourceSymbol == null || string.IsNullOrEmpty(newName))
            {
                return null;
            }

            var duplicateFs = sourceSymbol.Duplicate(newName) as FamilySymbol;

            if (doCopyESData)
            {
                CopyLwPartData(sourceSymbol, duplicateFs);

                CopyEtimData(sourceSymbol, duplicateFs);
            }

            foreach (Parameter p in baseLess.GetParameters(duplicateFs))
            {
                // Only parameters that are unset, not read-only and defined internally are copied.
                // Values already present on the duplicate are left unchanged, and shared
                // parameters are passed over.
                if (p.HasValue == false && !p.IsReadOnly && p.Definition is InternalDefinition)
                {
                    CopyParameterValue(sourceSymbol.get_Parameter(p.Definition), p);
                }
            }

            return duplicateFs;
        }

        /// <summary>
        /// Copies one string field from the RalneFenMEPDataGUID storage entity. It returns false
        /// when either element is null or the source has no value. Otherwise it returns the result
        /// of SetStringData.
        /// </summary>
        static bool CopyLwPartData(Element sourceElement, Element targetElement)
        {
            bool isSuccess = false;

            if (sourceElement == null || targetElement == null)
            {
                return isSuccess;
            }

            string value = eStorageMEP.GetStringData(sourceElement, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart);

            if (string.IsNullOrEmpty(value))
            {
                return isSuccess;
            }

            isSuccess = eStorageMEP.SetStringData(targetElement, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart, value);

            return isSuccess;
        }

        /// <summary>
        /// Same pattern as CopyLwPartData, but for the EtimDataGUID entity and its FieldEtimData
        /// field.
        /// </summary>
        static bool CopyEtimData(Element sourceElement, Element targetElement)
        {
            bool isSuccess = false;

            if (sourceElement == null || targetElement == null)
            {
                return isSuccess;
            }

            string value = eStorageMEP.GetStringData(sourceElement, eStorageMEP.EtimDataGUID, eStorageMEP.FieldEtimData);

            if (string.IsNullOrEmpty(value))
            {
                return isSuccess;
            }

            isSuccess = eStorageMEP.SetStringData(targetElement, eStorageMEP.EtimDataGUID, eStorageMEP.FieldEtimData, value);

            return isSuccess;
        }

        /// <summary>
        /// Every element that is not a type is included, so the result also holds non-geometric
        /// elements such as views, not only model geometry.
        /// </summary>
        public static List<Element> GetAllModelElements(RvtDocument doc)
        {
            var elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements();
            return elements.ToList();
        }

        public static List<ElementId> GetAllModelElementIds(RvtDocument doc)
        {
            var elementIds = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElementIds();
            return elementIds.ToList();
        }

        public static ICollection<Element> GetModelElementsCollection(RvtDocument doc)
        {
            return new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements();
        }

        /// <summary>
        /// Returns the first element of targetType whose Name matches targetName, ignoring case.
        /// Order follows the collector's order, and the result is null when nothing matches.
        /// </summary>
        public static Element findElement(Type targetType, string targetName, RvtDocument doc)
        {
            var collector = new FilteredElementCollector(doc);
            collector.WherePasses(new ElementClassFilter(targetType));
            var rc = collector.Where(element => string.Equals(element.Name, targetName, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (rc.Count > 0) return rc[0];
            return null;
        }

        /// <summary>
        /// Returns the largest integer id among all non-type elements. The id captured here can
        /// later be passed to GetElementsAfter as lastId. Max throws on an empty sequence.
        /// </summary>
        public static ElementId GetCurrentHighestId(RvtDocument doc)
        {
            var fcollector = new FilteredElementCollector(doc);
            fcollector.WhereElementIsNotElementType();
            var id = fcollector.Max(e => e.Id.IntegerValue);
            return new ElementId(id);
        }

        /// <summary>
        /// Adds an ID_PARAM greater-than filter to the given collector and returns that same
        /// collector. For example, lastId 1000 keeps elements with id 1001 and above.
        /// </summary>
        public static FilteredElementCollector GetElementsAfter(FilteredElementCollector input, ElementId lastId)
        {
            var pvp = new ParameterValueProvider(new ElementId((int)BuiltInParameter.ID_PARAM));
            FilterNumericRuleEvaluator fnrv = new FilterNumericGreater();
            var filter = new ElementParameterFilter(new FilterElementIdRule(pvp, fnrv, lastId));
            return input.WherePasses(filter);
        }

        /// <summary>
        /// Returns the element's view-specific bounding box grown to cover all of its
        /// sub-components, recursing through nested instances. It returns null when element or view
        /// is null or the element has no box in that view. The box returned by get_BoundingBox is
        /// itself changed and returned.
        /// </summary>
        public static BoundingBoxXYZ GetTotalExtents(Element element, View view)
        {
            BoundingBoxXYZ totalBoundingBox = null;

            if (element == null || view == null) return totalBoundingBox;

            BoundingBoxXYZ bb = element.get_BoundingBox(view);

            if (bb == null) return null;

            totalBoundingBox = bb;

            if (element is FamilyInstance)
            {
                var fi = element as FamilyInstance;

                var subElementsIds = fi.GetSubComponentIds();

                if (subElementsIds != null && subElementsIds.Count > 0)
                {
                    foreach (ElementId id in subElementsIds)
                    {
                        Element subElement = DocumentClasses.GetElement(element.Document, id);

                        if (subElement != null)
                        {
                            BoundingBoxXYZ nestedElementBB = GetTotalExtents(subElement, view);

                            // A sub-component with no box in the view is skipped and does not
                            // affect the extents.
                            if (nestedElementBB == null) continue;

                            // Min and Max are widened axis by axis. For example, a total box from
                            // (0,0,0) to (2,2,2) and a nested box from (-1,1,0) to (3,1,5) give
                            // (-1,0,0) to (3,2,5). The raw Min and Max are used without applying
                            // either box's Transform.
                            double[] minValues = totalBoundingBox.Min.ToArray();

                            if (nestedElementBB.Min.X < totalBoundingBox.Min.X)
                            {
                                minValues[0] = nestedElementBB.Min.X;
                            }

                            if (nestedElementBB.Min.Y < totalBoundingBox.Min.Y)
                            {
                                minValues[1] = nestedElementBB.Min.Y;
                            }

                            if (nestedElementBB.Min.Z < totalBoundingBox.Min.Z)
                            {
                                minValues[2] = nestedElementBB.Min.Z;
                            }

                            totalBoundingBox.Min = new XYZ(minValues[0], minValues[1], minValues[2]);

                            double[] maxValues = totalBoundingBox.Max.ToArray();

                            if (nestedElementBB.Max.X > totalBoundingBox.Max.X)
                            {
                                maxValues[0] = nestedElementBB.Max.X;
                            }

                            if (nestedElementBB.Max.Y > totalBoundingBox.Max.Y)
                            {
                                maxValues[1] = nestedElementBB.Max.Y;
                            }

                            if (nestedElementBB.Max.Z > totalBoundingBox.Max.Z)
                            {
                                maxValues[2] = nestedElementBB.Max.Z;
                            }

                            totalBoundingBox.Max = new XYZ(maxValues[0], maxValues[1], maxValues[2]);
                        }
                    }
                }
            }

            return totalBoundingBox;
        }

        /// <summary>
        /// Flattens the ids depth-first: each element comes first, followed by its sub-components
        /// and their own sub-components. For example, A with sub-component B that has C gives A, B,
        /// C before the next id. A null or empty collection gives an empty list.
        /// </summary>
        public static List<Element> GetElementsWithSubComponents(RvtDocument doc, ICollection<ElementId> elementIds)
        {
            List<Element> elements = new List<Element>();

            if (elementIds == null || elementIds.Count == 0)
            {
                return elements;
            }

            foreach (ElementId id in elementIds)
            {
                Element element = DocumentClasses.GetElement(doc, id);

                elements.Add(element);

                if (element is FamilyInstance)
                {
                    FamilyInstance superComponent = element as FamilyInstance;

                    elements.AddRange(GetElementsWithSubComponents(doc, superComponent.GetSubComponentIds()));
                }
            }

            return elements;
        }

        /// <summary>
        /// Grows totalBoundingBox to cover elementBoundingBox and returns the same object, which is
        /// changed in place. The element box's Min and Max are first mapped through its Transform.
        /// For example, Min (0,0,0) and Max (1,1,1) under a translation of (5,0,0) become (5,0,0)
        /// and (6,1,1) before the per-axis min and max are taken.
        /// </summary>
        public static BoundingBoxXYZ UpdateBoundingBox(BoundingBoxXYZ totalBoundingBox, BoundingBoxXYZ elementBoundingBox)
        {
            BoundingBoxXYZ newBoundingBox = totalBoundingBox;

            XYZ transformedMin = elementBoundingBox.Transform.OfPoint(elementBoundingBox.Min);
            XYZ transformedMax = elementBoundingBox.Transform.OfPoint(elementBoundingBox.Max);

            newBoundingBox.Min = new XYZ(Math.Min(newBoundingBox.Min.X, transformedMin.X), Math.Min(newBoundingBox.Min.Y, transformedMin.Y), Math.Min(newBoundingBox.Min.Z, transformedMin.Z));
            newBoundingBox.Max = new XYZ(Math.Max(newBoundingBox.Max.X, transformedMax.X), Math.Max(newBoundingBox.Max.Y, transformedMax.Y), Math.Max(newBoundingBox.Max.Z, transformedMax.Z));

            return newBoundingBox;
        }

        /// <summary>
        /// Widens the box in place so that it includes point. For example, a box from (0,0,0) to
        /// (1,1,1) and point (2,-1,0) become (0,-1,0) to (2,1,1).
        /// </summary>
        public static BoundingBoxXYZ UpdateBoundingBox(BoundingBoxXYZ totalBoundingBox, XYZ point)
        {
            BoundingBoxXYZ newBoundingBox = totalBoundingBox;

            newBoundingBox.Min = new XYZ(Math.Min(newBoundingBox.Min.X, point.X), Math.Min(newBoundingBox.Min.Y, point.Y), Math.Min(newBoundingBox.Min.Z, point.Z));
            newBoundingBox.Max = new XYZ(Math.Max(newBoundingBox.Max.X, point.X), Math.Max(newBoundingBox.Max.Y, point.Y), Math.Max(newBoundingBox.Max.Z, point.Z));

            return newBoundingBox;
        }

        /// <summary>
        /// A point-based element gives its location point. A curve-based element gives the point at
        /// normalised parameter 0.5, its middle. Any other element, or null, gives XYZ.Zero.
        /// </summary>
        public static XYZ GetElementOrigin(Element element)
        {
            XYZ origin = XYZ.Zero;

            if (element == null)
            {
                return origin;
            }

            if (element.Location is LocationPoint)
            {
                origin = (element.Location as LocationPoint).Point;
            }
            else if (element.Location is LocationCurve)
            {
                var curve = (element.Location as LocationCurve).Curve;

                // Evaluate with normalised parameters needs a bound curve, so an unbound curve is
                // first bounded to the raw parameter range 0 to 1.
                if (!curve.IsBound)
                {
                    curve.MakeBound(0, 1);
                }

                origin = curve.Evaluate(0.5, true);
            }

            return origin;
        }

        /// <summary>
        /// Adds each category from GetECategories into the set returned by GetWCategories and
        /// returns that set, so the result holds both groups.
        /// </summary>
        public static CategorySet GetMEPCategories(RvtDocument doc)
        {
            var categories = GetWCategories(doc);
            var ecategories = GetECategories(doc);

            foreach (Category c in ecategories)
            {
                categories.Insert(c);
            }

            return categories;
        }
    }
}
