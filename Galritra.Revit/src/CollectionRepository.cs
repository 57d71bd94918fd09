/*
 * Queries a Revit document and returns what it finds in simple shapes: lookup tables keyed by the
 * element id as text, lists of ids, or semicolon-joined id strings. A CollectionRepository wraps
 * one document, which it receives as object and casts to Document at construction. Every method
 * reads that document through its own collector pass and starts no transaction. Many methods build
 * RvtReference values through Helpers.CreateRvtRefence, and some replace the Description with a
 * "family - type" label. GetAssemblyElements relies on GetPartElement to climb from parts to the
 * elements they were cut from, and GetSubElements recurses into nested family components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.Revit20xx;

namespace Galritra.Revit
{
    public class CollectionRepository
    {
        /// <summary>
        /// The document that every query reads. It is set once by either constructor and never
        /// replaced.
        /// </summary>
        private readonly Document m_document;
        /// <summary>
        /// The cast throws InvalidCastException if the argument is not a Revit Document, so a bad
        /// argument fails here and not later inside a query.
        /// </summary>
        public CollectionRepository(object document)
        {
            m_document = (Document)document;
        }

        /// <summary>
        /// Same as the other constructor, but it also sets the language on the resource manager.
        /// Resource strings fetched afterwards, such as the labels from GetDocumentationTypes, come
        /// back in that language.
        /// </summary>
        public CollectionRepository(object document, string language)
        {
            m_document = (Document)document;
            Resources.GalritraResourceManager.Language = language;
        }


        /// <summary>
        /// Maps each fixed documentation-type key to a localized label. Each label comes from a
        /// resource named "DT" plus the key, so a new entry needs a matching resource string.
        /// </summary>
        public Dictionary<string, string> GetDocumentationTypes()
        {
            return new Dictionary<string, string>
            {
                {"RevitAssemblies", Resources.GalritraResourceManager.GetResourceString("DTRevitAssemblies") },
                {"RevitElements", Resources.GalritraResourceManager.GetResourceString("DTRevitElements") },
                {"RevitGroups", Resources.GalritraResourceManager.GetResourceString("DTRevitGroups") },
                {"RalneFenGroup", Resources.GalritraResourceManager.GetResourceString("DTRalneFenGroup") },
                {"RalneFenGroupDetail", Resources.GalritraResourceManager.GetResourceString("DTRalneFenGroupDetail") },
                {"RalneFenGroupDetailOnly", Resources.GalritraResourceManager.GetResourceString("DTRalneFenGroupDetailOnly") },
                {"RalneFenGroupPrimary", Resources.GalritraResourceManager.GetResourceString("DTRalneFenGroupPrimary") },
                {"RevitProject", Resources.GalritraResourceManager.GetResourceString("DTRevitProject") },
                {"RevitProjectDependencies", Resources.GalritraResourceManager.GetResourceString("DTRevitProjectDependencies") },
                {"RevitScopebox", Resources.GalritraResourceManager.GetResourceString("DTRevitScopebox") },
                {"RevitScopeboxDependencies", Resources.GalritraResourceManager.GetResourceString("DTRevitScopeboxDependencies") },
                {"RevitSpaces", Resources.GalritraResourceManager.GetResourceString("DTRevitSpaces") },
                {"RalneFenProjectGroup", Resources.GalritraResourceManager.GetResourceString("DTRalneFenProjectGroup") },
                {"RalneFenProjectGroupDependencies", Resources.GalritraResourceManager.GetResourceString("DTRalneFenProjectGroupDependencies") },
            };
        }

        /// <summary>
        /// Scans every non-type element in the document and keeps the ids whose type id equals
        /// elementTypeId. An id that matches no type gives an empty list.
        /// </summary>
        public List<int> GetInstancesByType(int elementTypeId)
        {
            List<int> results = new List<int>();
            using (FilteredElementCollector collector = new FilteredElementCollector(m_document))
            {
                foreach (Element element in collector.WhereElementIsNotElementType().ToElements())
                {
                    ElementType type = m_document.GetElement(element.GetTypeId()) as ElementType;

                    if (element.GetTypeId().IntegerValue.Equals(elementTypeId))
                    {
                        results.Add(element.Id.IntegerValue);
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Without flags, it returns one entry per view family type whose default template has a
        /// Discipline parameter and a non-empty Sub-Discipline string. Each flag stops the scan at
        /// the first view family type that reaches its stage, so the result then holds at most one
        /// entry, which acts as an existence check.
        /// </summary>
        public List<ViewFamilyTypeInfo> GetViewFamilyTypes(bool checkViewFamilyTypes = false, bool checkSubdisciplineParameter = false, bool checkSubdisciplineFilled = false)
        {
            List<ViewFamilyTypeInfo> results = new List<ViewFamilyTypeInfo>();

            foreach (ViewFamilyType vft in new FilteredElementCollector(m_document).OfClass(typeof(ViewFamilyType)).Select(elem => elem))
            {
                // An id of -1 means the view family type has no default template, so there are no
                // discipline values to read.
                if (vft.DefaultTemplateId.IntegerValue == -1)
                {
                    continue;
                }

                View drawing = m_document.GetElement(vft.DefaultTemplateId) as View;

                // Existence check for any view family type that has a default template. It returns
                // that type alone, with an empty DisciplineInfo list.
                if (checkViewFamilyTypes)
                {
                    results.Add(new ViewFamilyTypeInfo()
                    {
                        ViewFamilyTypeId = vft.Id.IntegerValue,
                        ViewFamilyTypeName = vft.Name,
                        DisciplineInfo = new List<DisciplineInfo>(),
                        ViewFamilyType = vft
                    });
                    break;
                }

                // Discipline is read as display text through AsValueString, while Sub-Discipline
                // below is read as its stored string through AsString.
                Parameter p = drawing.GetParameters("Discipline").FirstOrDefault();
                if (p == null)
                {
                    continue;
                }
                string discipline = p.AsValueString();
                p = drawing.GetParameters("Sub-Discipline").FirstOrDefault();
                if (p == null)
                {
                    continue;
                }
                // Existence check for a template that carries both parameters. This entry leaves
                // ViewFamilyType unset, unlike the other two kinds of entry.
                if (checkSubdisciplineParameter)
                {
                    results.Add(new ViewFamilyTypeInfo()
                    {
                        ViewFamilyTypeId = vft.Id.IntegerValue,
                        ViewFamilyTypeName = vft.Name,
                        DisciplineInfo = new List<DisciplineInfo>()
                    });
                    break;
                }
                string subDiscipline = p.AsString();

                if (string.IsNullOrEmpty(subDiscipline))
                {
                    continue;
                }

                // The collector yields each view family type once, so this adds its entry, and the
                // lookup below finds that same entry to attach the discipline pair.
                if (results.FirstOrDefault(v => v.ViewFamilyTypeId.Equals(vft.Id.IntegerValue)) == null)
                {
                    results.Add(new ViewFamilyTypeInfo()
                    {
                        ViewFamilyTypeId = vft.Id.IntegerValue,
                        ViewFamilyTypeName = vft.Name,
                        DisciplineInfo = new List<DisciplineInfo>(),
                        ViewFamilyType = vft
                    });
                }

                results.FirstOrDefault(v => v.ViewFamilyTypeId.Equals(vft.Id.IntegerValue)).DisciplineInfo.Add(new DisciplineInfo()
                {
                    Discipline = discipline,
                    Subdiscipline = subDiscipline
                });
                // With this flag, the scan stops after the first complete discipline pair, so the
                // result holds one filled entry.
                if (checkSubdisciplineFilled)
                {
                    break;
                }
            }
            return results;
        }

        /// <summary>
        /// Collects legend views keyed by id text. View templates are skipped first because a
        /// template is not a placed legend.
        /// </summary>
        public Dictionary<string, RvtReference> GetLegends()
        {
            Dictionary<string, RvtReference> results = new Dictionary<string, RvtReference>();
            using (FilteredElementCollector collector = new FilteredElementCollector(m_document))
            {
                foreach (Autodesk.Revit.DB.View view in collector.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements())
                {
                    if (view.IsTemplate)
                    {
                        continue;
                    }

                    if (view.ViewType == ViewType.Legend)
                    {
                        results.Add(view.Id.IntegerValue.ToString(), Helpers.CreateRvtRefence(view));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Collects schedule views keyed by id text, keeping only those that Revit reports it can
        /// duplicate with the plain Duplicate option.
        /// </summary>
        public Dictionary<string, RvtReference> GetSchedules()
        {
            Dictionary<string, RvtReference> results = new Dictionary<string, RvtReference>();
            using (FilteredElementCollector collector = new FilteredElementCollector(m_document))
            {
                foreach (View view in collector.OfClass(typeof(View)).ToElements())
                {
                    if ((view.ViewType != ViewType.Schedule) || (!view.CanViewBeDuplicated(ViewDuplicateOption.Duplicate)))
                    {
                        continue;
                    }
                    results.Add(view.Id.IntegerValue.ToString(), Helpers.CreateRvtRefence(view));
                }
            }
            return results;
        }

        /// <summary>
        /// Collects title block types. Each Description becomes "family - type", for example "A1
        /// Sheet - Landscape", because type names alone can repeat across families.
        /// </summary>
        public Dictionary<string, RvtReference> GetTitleblocks()
        {
            Dictionary<string, RvtReference> results = new Dictionary<string, RvtReference>();
            using (FilteredElementCollector collector = new FilteredElementCollector(m_document))
            {
                foreach (FamilySymbol symbol in collector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_TitleBlocks).ToElements())
                {
                    RvtReference reference = Helpers.CreateRvtRefence(symbol);
                    reference.Description = $"{symbol.Family.Name} - {symbol.Name}";
                    results.Add(symbol.Id.IntegerValue.ToString(), reference);
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the document's phases in Revit's phase order. With addEmpty set, an empty
        /// RvtReference under key "-1" comes first to stand for no phase.
        /// </summary>
        public Dictionary<string, RvtReference> GetViewPhases(bool addEmpty = false)
        {
            Dictionary<string, RvtReference> results = new Dictionary<string, RvtReference>();

            if (addEmpty)
            {
                results.Add("-1", new RvtReference());
            }

            foreach (Phase p in m_document.Phases)
            {
                results.Add(p.Id.IntegerValue.ToString(), Helpers.CreateRvtRefence(p));
            }
            return results;
        }

        /// <summary>
        /// Collects every level keyed by its id text, in collector order.
        /// </summary>
        public Dictionary<string, RvtReference> GetLevels()
        {
            Dictionary<string, RvtReference> results = new Dictionary<string, RvtReference>();
            using (FilteredElementCollector collector = new FilteredElementCollector(m_document))
            {
                foreach (Level level in collector.OfClass(typeof(Level)))
                {
                    results.Add(level.Id.IntegerValue.ToString(), Helpers.CreateRvtRefence(level));
                }
            }
            return results;
        }

        /// <summary>
        /// Returns levels sorted by elevation, with the elevation as the key. When two levels share
        /// an elevation, the one the iterator reaches first is kept and the other is dropped,
        /// because SortedList keys must be unique.
        /// </summary>
        public SortedList GetDocumentLevels()
        {
            SortedList documentLevels = new SortedList();
            FilteredElementIterator it = new FilteredElementCollector(m_document).OfClass(typeof(Level)).GetElementIterator();
            it.Reset();
            while (it.MoveNext())
            {
                if (!(it.Current is Level level) || documentLevels.ContainsKey(level.Elevation)) continue;
                documentLevels.Add(level.Elevation, level);
            }

            return documentLevels;
        }

        /// <summary>
        /// Collects element types whose family name is exactly "Viewport", which are the viewport
        /// types that control how views appear on sheets.
        /// </summary>
        public Dictionary<string, RvtReference> GetViewports()
        {
            Dictionary<string, RvtReference> results = new Dictionary<string, RvtReference>();

            using (FilteredElementCollector collector = new FilteredElementCollector(m_document))
            {
                foreach (ElementType x in new FilteredElementCollector(m_document).WhereElementIsElementType().ToElements().Cast<ElementType>().Where(x => x.FamilyName == "Viewport").ToList())
                {
                    results.Add(x.Id.IntegerValue.ToString(), Helpers.CreateRvtRefence(x));
                }
            }
            return results;
        }

        /// <summary>
        /// Collects linear dimension types whose distance setting reads "Continuous" or "Ordinate".
        /// If dimTypeFilterValue is given, it narrows the result to one of those, ignoring case, so
        /// "ordinate" matches "Ordinate". A filter such as "Baseline" returns nothing, because
        /// those types are already dropped by the check below.
        /// </summary>
        public Dictionary<string, RvtReference> GetLinearDimensions(string dimTypeFilterValue = "")
        {
            Dictionary<string, RvtReference> results = new Dictionary<string, RvtReference>();
            using (FilteredElementCollector collector = new FilteredElementCollector(m_document))
            {
                foreach (DimensionType dt in collector.OfClass(typeof(DimensionType)).ToElements())
                {
                    if (dt.StyleType != DimensionStyleType.Linear)
                    {
                        continue;
                    }

                    // A dimension type without this parameter, or with no value in it, cannot be
                    // classified and is skipped.
                    Parameter distanceDimensionType = baseLess.GetParameter(dt, RevitBuiltInParameter.DIM_TYPE_DISTANCE_PARAM);

                    if (distanceDimensionType == null || !distanceDimensionType.HasValue)
                    {
                        continue;
                    }

                    string value = distanceDimensionType.AsValueString();

                    // The comparison is on display text and is case-sensitive.
                    if (!value.Equals("Continuous") && !value.Equals("Ordinate"))
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(dimTypeFilterValue) && !value.Equals(dimTypeFilterValue, StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    RvtReference reference = Helpers.CreateRvtRefence(dt);
                    reference.Description = $"{dt.FamilyName} - {dt.Name}";
                    results.Add(dt.Id.IntegerValue.ToString(), reference);
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the group's member ids joined by semicolons, for example "101;205;330". The
        /// result is an empty string when the id is not a group.
        /// </summary>
        public string GetGroupElements(int elementId)
        {
            string elements = "";
            if (!(m_document.GetElement(new ElementId(elementId)) is Group group))
            {
                return elements;
            }
            List<ElementId> groupIds = group.GetMemberIds().ToList();
            foreach (ElementId id in groupIds)
            {
                // A separator goes before every id except the first, so the string has no leading
                // or trailing semicolon.
                elements += string.IsNullOrEmpty(elements) ? "" : ";";
                elements += id.IntegerValue.ToString();
            }
            return elements;
        }


        /// <summary>
        /// Lists an assembly's member ids. For each member that is a Part, it also adds the element
        /// that part came from, resolved by GetPartElement. If that element is itself a Part, it
        /// adds that part's origin too. The checks below skip any origin already in the list, so
        /// several parts cut from one wall add the wall once.
        /// </summary>
        public List<ElementId> GetAssemblyElements(Element element)
        {
            List<ElementId> elements = new List<ElementId>();

            AssemblyInstance assembly = element as AssemblyInstance;

            foreach (ElementId id in assembly.GetMemberIds())
            {
                elements.Add(id);
                if (!(m_document.GetElement(id) is Part part))
                {
                    continue;
                }

                // GetPartElement is called again at each use, and each call repeats the walk
                // through the document.
                if (elements.Where(e => e.IntegerValue == GetPartElement(part).Id.IntegerValue).FirstOrDefault() != null)
                {
                    continue;
                }

                elements.Add(GetPartElement(part).Id);

                Part divisionpart = m_document.GetElement(GetPartElement(part).Id) as Part;

                if (divisionpart == null)
                {
                    continue;
                }

                if (elements.Where(e => e.IntegerValue == GetPartElement(divisionpart).Id.IntegerValue).FirstOrDefault() != null)
                {
                    continue;
                }


                elements.Add(GetPartElement(divisionpart).Id);
            }


            return elements;
        }
        /// <summary>
        /// Same joined-string format as GetGroupElements, for assembly members. The result is empty
        /// when the id is not an assembly instance, and parts are not expanded here.
        /// </summary>
        public string GetAssemblyElementsAsString(int elementId)
        {
            string elements = "";
            if (!(m_document.GetElement(new ElementId(elementId)) is AssemblyInstance assembly))
            {
                return elements;
            }

            List<ElementId> assemblyIds = assembly.GetMemberIds().ToList();
            foreach (ElementId id in assemblyIds)
            {
                elements += string.IsNullOrEmpty(elements) ? "" : ";";
                elements += id.IntegerValue.ToString();
            }
            return elements;
        }

        /// <summary>
        /// Maps each scope box instance id to its name. Scope boxes are the OST_VolumeOfInterest
        /// category, and WhereElementIsNotElementType keeps only placed boxes.
        /// </summary>
        public Dictionary<int, string> GetScopeBoxes()
        {
            using (var collector = new FilteredElementCollector(m_document))
            {
                using (var filter = new ElementCategoryFilter(BuiltInCategory.OST_VolumeOfInterest))
                {
                    return collector.WherePasses(filter).WhereElementIsNotElementType().ToElements().Select(i => new KeyValuePair<int, string>(i.Id.IntegerValue, i.Name)).ToDictionary(k => k.Key, k => k.Value);
                }
            }
        }

        /// <summary>
        /// Follows the first source id of a Part to its host element. If the host is another Part,
        /// it repeats this up to two more times. For example, P3 made from P2, from P1, from a wall
        /// W returns W. A fourth level of parts would return a Part.
        /// </summary>
        public Element GetPartElement(Element element)
        {
            Element hostElement = element.Document.GetElement((element as Part).GetSourceElementIds().FirstOrDefault().HostElementId);

            if (hostElement is Part parentPart)
            {
                hostElement = element.Document.GetElement(parentPart.GetSourceElementIds().FirstOrDefault().HostElementId);
            }

            if (hostElement is Part parentPartPart)
            {
                hostElement = element.Document.GetElement(parentPartPart.GetSourceElementIds().FirstOrDefault().HostElementId);
            }
            return hostElement;
        }

        /// <summary>
        /// Returns the element's id, then its level id when that id resolves to a Level, then the
        /// same list for each nested sub-component, depth first. A level shared by several
        /// components appears once for each of them.
        /// </summary>
        public System.Collections.ObjectModel.Collection<ElementId> GetSubElements(Element element)
        {
            var result = new System.Collections.ObjectModel.Collection<ElementId>() { element.Id };
            if (m_document.GetElement(element.LevelId) is Level)
            {
                result.Add(element.LevelId);
            }
            if (element is FamilyInstance fi)
            {
                var subIds = fi.GetSubComponentIds().ToList();
                if (subIds.Count > 0)
                {
                    foreach (ElementId id in subIds)
                    {
                        foreach (ElementId item in GetSubElements(m_document.GetElement(id)))
                        {
                            result.Add(item);
                        }
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// Collects placed instances of the category. Its id integer is reinterpreted as a
        /// BuiltInCategory to build the collector, and a null category gives an empty list.
        /// </summary>
        public IList<RvtReference> GetElementInstancesByCategory(Category category)
        {
            IList<RvtReference> elementInstances = new List<RvtReference>();

            if (category == null)
            {
                return elementInstances;
            }

            foreach (Element element in new FilteredElementCollector(m_document).OfCategory((BuiltInCategory)category.Id.IntegerValue).WhereElementIsNotElementType().ToElements())
            {
                elementInstances.Add(new RvtReference(element.Id.IntegerValue, element.UniqueId, element.Name, element));
            }
            return elementInstances;
        }


        public IList<RvtReference> GetElementInstancesByType(ElementType elementType)
        {
            IList<RvtReference> elementInstances = new List<RvtReference>();

            if (elementType == null)
            {
                return elementInstances;
            }

            // Builds a parameter filter on the element's type id (ELEM_TYPE_PARAM), so Revit
            // narrows the candidates before any elements are returned to this code.
            ParameterValueProvider typeIdProvider = new ParameterValueProvider(new ElementId(BuiltInParameter.ELEM_TYPE_PARAM));

            FilterNumericRuleEvaluator typeRuleEvaluator = new FilterNumericEquals();

            FilterRule rule = new FilterElementIdRule(typeIdProvider, typeRuleEvaluator, elementType.Id);
            ElementParameterFilter filter = new ElementParameterFilter(rule);

            foreach (Element element in new FilteredElementCollector(m_document).WhereElementIsNotElementType()
                .WherePasses(filter).ToElements())
            {
                // A direct check on the type id after the parameter filter, so only exact matches
                // for elementType are kept.
                if (element.GetTypeId() != elementType.Id)
                {
                    continue;
                }
                elementInstances.Add(new RvtReference(element.Id.IntegerValue, element.UniqueId, element.Name, element));
            }
            return elementInstances;
        }
    }
}
