using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

using RalneFen.ExtensibleStorage;
using Galritra.Revit.Resources;

using RalneFen.Definitions;
using RalneFen.Revit20xx;

namespace Galritra.Revit
{
    public class TreeRepository
    {
        private readonly Document m_document;

        private readonly Font m_defaultRootFont = new Font("Microsoft Sans Serif", (float)8.0, FontStyle.Bold);


        public TreeRepository(object document)
        {
            this.m_document = (Document)document;
        }


        public TreeRepository(object document, string language)
        {
            this.m_document = (Document)document;
            GalritraResourceManager.Language = language;
        }


        /// <summary>
        /// Retrieves the Revit elements data tree
        /// </summary>
        /// <returns>Revit elements tree</returns>
        public List<TreeNode> GetElementsTree(Selection selection)
        {
            List<TreeNode> returnValues = new List<TreeNode>();
            TreeNode rootTreeNode = null;

            switch (selection)
            {
                case Selection.RevitAssembly:
                    {
                        Dictionary<string, string> assemblyDictionary = this.GetAssemblies();
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitAssemblies")) { Name = "Assemblies" };

                        foreach (KeyValuePair<string, string> row in assemblyDictionary)
                        {
                            rootTreeNode.Nodes.Add(new TreeNode($"{row.Value}_{row.Key}") { Name = row.Key, Tag = row });
                        }
                        break;
                    }

                case Selection.RevitGroup:
                    {
                        var groupDictionary = this.GetRevitGroups();
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitGroups")) { Name = "RevitGroups" };

                        foreach (KeyValuePair<string, string> row in groupDictionary)
                        {
                            rootTreeNode.Nodes.Add(new TreeNode($"{row.Value}_{row.Key}") { Name = row.Key, Tag = row });
                        }
                        break;
                    }

                case Selection.RevitProject:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitProject")) { Name = "RevitProject" };
                        rootTreeNode.Nodes.Add(new TreeNode(string.IsNullOrEmpty(this.m_document.ProjectInformation.Name) ? GalritraResourceManager.GetResourceString("NonePlaceHolder") : this.m_document.ProjectInformation.Name)
                        {
                            Name = this.m_document.ProjectInformation.Id.IntegerValue.ToString(),
                            Tag = new KeyValuePair<string, string>(this.m_document.ProjectInformation.Id.IntegerValue.ToString(), "ProjectInformation")
                        });
                        break;
                    }

                case Selection.RevitScopebox:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitScopebox")) { Name = "RevitScopeBox" };
                        using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document))
                        using (ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_VolumeOfInterest))

                            foreach (Element element in collector.WherePasses(filter).WhereElementIsNotElementType().ToElements())
                                rootTreeNode.Nodes.Add(new TreeNode(element.Name) { Name = element.Id.IntegerValue.ToString(), Tag = element });
                        break;
                    }

                case Selection.RalneFenGroup:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRalneFenGroup")) { Name = "RalneFenGroup" };
                        string dataStrings = StorageHelper.GeteData(this.m_document);

                        var entries = dataStrings.Split('#');
                        for (int i = 0; i < entries.Length; i++)
                        {
                            string[] elements = entries[i].Split(':');

                            if (elements.Length > 1 && !string.IsNullOrEmpty(elements[0]))
                                rootTreeNode.Nodes.Add(new TreeNode(elements[0]) { Name = elements[1], Tag = new KeyValuePair<string, string>(elements[0], elements[1]) });
                        }

                        break;
                    }

                case Selection.RalneFenProjectGroup:
                case Selection.RalneFenProjectGroupDependencies:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRalneFenProjectGroup")) { Name = "RalneFenProjectGroup" };

                        foreach (var psGroupData in StorageHelper.GetPSGroupData(this.m_document))
                        {
                            string[] familyArr = psGroupData.SelectionFamily.Split('_');
                            rootTreeNode.Nodes.Add(new TreeNode(psGroupData.SelectionFamily)
                            {
                                Name = familyArr[familyArr.Count() - 1],
                                Tag = new KeyValuePair<string, string>(psGroupData.SelectionFamily, familyArr[familyArr.Count() - 1])
                            });
                        }

                        break;
                    }

                case Selection.RevitScopeboxDependencies:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitScopebox")) { Name = "RevitScopeBox" };
                        using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document))
                        using (ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_VolumeOfInterest))

                            foreach (Element element in collector.WherePasses(filter).WhereElementIsNotElementType().ToElements())
                                rootTreeNode.Nodes.Add(new TreeNode(element.Name) { Name = element.Id.IntegerValue.ToString(), Tag = element });
                        break;
                    }

                case Selection.RevitProjectDependencies:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitProject")) { Name = "RevitProject" };
                        rootTreeNode.Nodes.Add(new TreeNode(string.IsNullOrEmpty(this.m_document.ProjectInformation.Name) ? GalritraResourceManager.GetResourceString("NonePlaceHolder") : this.m_document.ProjectInformation.Name)
                        {
                            Name = this.m_document.ProjectInformation.Id.IntegerValue.ToString(),
                            Tag = new KeyValuePair<string, string>(this.m_document.ProjectInformation.Id.IntegerValue.ToString(), "ProjectInformation")
                        });
                        break;
                    }

                case Selection.RalneFenGroupDetailOnly:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRalneFenGroup")) { Name = "RalneFenGroup" };

                        string[] entries = StorageHelper.GeteData(this.m_document).Split('#');
                        for (int i = 0; i < entries.Length; i++)
                        {
                            string[] elements = entries[i].Split(':');

                            if (elements.Length > 1 && !string.IsNullOrEmpty(elements[0]))
                                rootTreeNode.Nodes.Add(new TreeNode(elements[0]) { Name = elements[1], Tag = new KeyValuePair<string, string>(elements[0], elements[1]) });
                        }

                        break;
                    }

                case Selection.RalneFenGroupPrimary:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRalneFenGroup")) { Name = "RalneFenGroup" };

                        string[] entries = StorageHelper.GeteData(this.m_document).Split('#');
                        for (int i = 0; i < entries.Length; i++)
                        {
                            string[] elements = entries[i].Split(':');

                            if (elements.Length > 1 && !string.IsNullOrEmpty(elements[0]))
                                rootTreeNode.Nodes.Add(new TreeNode(elements[0]) { Name = elements[1], Tag = new KeyValuePair<string, string>(elements[0], elements[1]) });
                        }

                        break;
                    }

                case Selection.RalneFenGroupDetail:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRalneFenGroup")) { Name = "RalneFenGroup" };

                        string[] entries = StorageHelper.GeteData(this.m_document).Split('#');
                        for (int i = 0; i < entries.Length; i++)
                        {
                            string[] elements = entries[i].Split(':');

                            if (elements.Length > 1 && !string.IsNullOrEmpty(elements[0]))
                                rootTreeNode.Nodes.Add(new TreeNode(elements[0]) { Name = elements[1], Tag = new KeyValuePair<string, string>(elements[0], elements[1]) });
                        }

                        break;
                    }

                case Selection.RevitSpaces:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitSpaces")) { Name = "RevitSpaces" };

                        TreeNode rootNodeRoom = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitRooms")) { Name = "RevitRooms" };

                        CollectionRepository collectionRepository = new CollectionRepository(this.m_document);
                        SortedList documentLevels = collectionRepository.GetDocumentLevels();
                        double largesteLevelNumValue = Math.Round((double)documentLevels.GetKey(documentLevels.Keys.Count - 1) * ScheduleRepository.FEET_TO_MM, 0);
                        int levelPaddingLength = largesteLevelNumValue.ToString().Length;

                        using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document).OfClass(typeof(SpatialElement)))
                        {
                            foreach (Element element in collector.ToElements())
                            {
                                SpatialElement spatialElement = element as SpatialElement;
                                Level level = spatialElement.Level;
                                string spaceDescription = $"{spatialElement.Name} {spatialElement.Id.IntegerValue}";
                                TreeNode rootNodeCat = null;

                                if (element is Space)
                                    rootNodeCat = rootTreeNode;

                                else if (element is Room)
                                    rootNodeCat = rootNodeRoom;

                                if (level != null && rootNodeCat != null)
                                {
                                    if (rootNodeCat.Nodes.Find(level.Id.IntegerValue.ToString(), false).Count() == 0)
                                    {
                                        double tmpElevation = Math.Round(level.Elevation * ScheduleRepository.FEET_TO_MM, 0);

                                        string levelDescNumValue = string.Format($"{{0:{string.Concat(Enumerable.Repeat("0", levelPaddingLength))}}}", tmpElevation);

                                        string nodeName = $"{levelDescNumValue} - {level.Name}";
                                        rootNodeCat.Nodes.Add(new TreeNode(nodeName) { Name = level.Id.IntegerValue.ToString(), Tag = level });
                                    }

                                    TreeNode levelNode = rootNodeCat.Nodes.Find(level.Id.IntegerValue.ToString(), false).FirstOrDefault();

                                    if (levelNode.Nodes.Find(spatialElement.Id.IntegerValue.ToString(), false).Count() == 0)
                                    {
                                        TreeNode node = new TreeNode(spaceDescription) { Name = spaceDescription, Tag = spatialElement };
                                        levelNode.Nodes.Add(node);
                                    }
                                }
                            }
                        }

                        if (rootNodeRoom.Nodes != null && rootNodeRoom.Nodes.Count > 0)
                            returnValues.Add(rootNodeRoom);

                        break;
                    }

                default:
                    {
                        rootTreeNode = new TreeNode(GalritraResourceManager.GetResourceString("DTRevitElements")) { Name = "RevitElements" };

                        string ignoreCategoryNames = "Views;Sheets;Project Information;Materials;Levels;Grids;Assemblies;HVAC Zones;Piping Systems;Duct Systems;Rooms;Spaces";

                        using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document))
                        {
                            foreach (Element element in collector.WhereElementIsNotElementType().ToElements())
                            {
                                if (element.Category != null)
                                {
                                    Element elementType = this.m_document.GetElement(element.GetTypeId());
                                    string familyName = this.GetFamilyName(element, elementType);

                                    if (element.Category.AllowsBoundParameters && !ignoreCategoryNames.Contains(element.Category.Name) && !string.IsNullOrEmpty(familyName))
                                    {
                                        if (rootTreeNode.Nodes.Find(element.Category.Id.IntegerValue.ToString(), false).Count() == 0)
                                        {
                                            rootTreeNode.Nodes.Add(new TreeNode(element.Category.Name) { Name = element.Category.Id.IntegerValue.ToString(), Tag = element.Category });
                                        }

                                        TreeNode catNode = rootTreeNode.Nodes.Find(element.Category.Id.IntegerValue.ToString(), false).FirstOrDefault();
                                        string famNodeName = familyName;
                                        TreeNode famNode = null;

                                        if ("Rooms;Spaces;Parts".Contains(element.Category.Name))
                                        {
                                            famNodeName = $"{famNodeName}_";
                                            famNodeName = famNodeName + $"{element.Id}";
                                            familyName = famNodeName;
                                        }

                                        if (element is FamilyInstance)
                                            //access to family defines if it is a system family
                                            famNodeName = (element as FamilyInstance).Symbol.Family.Id.IntegerValue.ToString();

                                        if (catNode.Nodes.Find(famNodeName, false).Count() == 0)
                                        {
                                            famNode = new TreeNode(familyName) { Name = famNodeName, Tag = element };
                                            catNode.Nodes.Add(famNode);
                                        }
                                        famNode = catNode.Nodes.Find(famNodeName, false).FirstOrDefault();

                                        if (elementType != null)
                                        {
                                            if (famNode.Nodes.Find(elementType.Id.IntegerValue.ToString(), false).Count() == 0)
                                            {
                                                TreeNode typeNode = new TreeNode(elementType.Name) { Name = elementType.Id.IntegerValue.ToString(), Tag = elementType };
                                                famNode.Nodes.Add(typeNode);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
            }

            returnValues.Add(rootTreeNode);

            return returnValues;
        }


        /// <summary>
        /// Retrieves the Revit levels data tree
        /// </summary>
        /// <returns>Revit elements tree</returns>
        public List<TreeNode> GetLevelsTree()
        {
            List<TreeNode> returnValues = new List<TreeNode>();

            List<Tuple<object, string, double, Element>> levels = new List<Tuple<object, string, double, Element>>();

            using (ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Levels))
            using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document))
            {
                var getElevation = new Func<Element, double>(e =>
                {
                    try
                    {
                        Parameter ePara = e.GetParameters("Elevation").FirstOrDefault();
                        if (ePara == null)
                        {
                            return 0;
                        }
                        string sValue = ePara.AsValueString();
                        if (string.IsNullOrEmpty(sValue))
                        {
                            return 0;
                        }
                        return Helpers.ConvertValue(sValue);
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                });

                foreach (Element element in collector.WherePasses(filter).WhereElementIsNotElementType().ToElements())
                {
                    foreach (Autodesk.Revit.DB.Parameter p in (element as Level).Parameters)
                    {
                        if (levels.Where(o => o.Item2 == element.Name).Count() == 0)
                        {
                            if (p.Definition.Name == "DALRIVIK Level Primary" && p.HasValue && p.AsInteger() != 0)
                                levels.Add(new Tuple<object, string, double, Element>(element.Id, element.Name, getElevation(element), element));

                            if (p.Definition.Name == "Building Story" && p.HasValue && p.AsInteger() != 0)
                                levels.Add(new Tuple<object, string, double, Element>(element.Id, element.Name, getElevation(element), element));
                        }
                    }
                }
            }

            List<Tuple<object, string, double, Element>> orderLevels = levels.OrderBy(i => i.Item3).ToList();
            TreeNode rootNodeLevel = new TreeNode(GalritraResourceManager.GetResourceString("TNLevels")) { Name = "Levels" };
            foreach (Tuple<object, string, double, Element> ca in orderLevels)
            {
                rootNodeLevel.Nodes.Add(new TreeNode(ca.Item2) { Name = ((ElementId)ca.Item1).IntegerValue.ToString(), Tag = ca.Item4 as Level });
            }
            returnValues.Add(rootNodeLevel);

            return returnValues;
        }


        /// <summary>
        /// Retrieves main views data tree (not templates or placeholders)
        /// </summary>
        public List<TreeNode> GetMainViewsTree()
        {
            List<TreeNode> returnValues = new List<TreeNode>();

            TreeNode rootNodeRoom = new TreeNode(GalritraResourceManager.GetResourceString("TNViews")) { Name = "Views" };

            using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document))
            {
                foreach (Element element in collector.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements())
                {
                    Autodesk.Revit.DB.View view = element as Autodesk.Revit.DB.View;

                    if (!view.IsTemplate &&
                        (view.ViewType == ViewType.FloorPlan || view.ViewType == ViewType.CeilingPlan ||
                        view.ViewType == ViewType.Elevation || view.ViewType == ViewType.Section || view.ViewType == ViewType.ThreeD))
                    {
                        //SubDiscipline
                        IList<Parameter> paras = view.GetParameters("Sub-Discipline");
                        if (paras.Count > 0)
                        {
                            Parameter sd = paras.FirstOrDefault();
                            string sdName = sd.AsString();

                            if (!string.IsNullOrEmpty(sdName))
                            {
                                if (rootNodeRoom.Nodes.Find(sdName, false).Count() == 0)
                                {
                                    TreeNode sdNode = new TreeNode(sdName) { Name = sdName, Tag = sdName };
                                    rootNodeRoom.Nodes.Add(sdNode);
                                }
                                TreeNode sdNo = rootNodeRoom.Nodes.Find(sdName, false).FirstOrDefault();

                                //ViewType
                                if (sdNo.Nodes.Find(view.ViewType.ToString(), false).Count() == 0)
                                {
                                    TreeNode spaceNodeViewType = new TreeNode(view.ViewType.ToString()) { Name = view.ViewType.ToString(), Tag = view.ViewType };
                                    sdNo.Nodes.Add(spaceNodeViewType);
                                }
                                TreeNode spaceNodeViewType2 = sdNo.Nodes.Find(view.ViewType.ToString(), false).FirstOrDefault();

                                //View
                                if (spaceNodeViewType2.Nodes.Find(view.Id.IntegerValue.ToString(), false).Count() == 0)
                                {
                                    TreeNode viewNode = new TreeNode(view.Name) { Name = view.Id.IntegerValue.ToString(), Tag = view };
                                    spaceNodeViewType2.Nodes.Add(viewNode);
                                }
                            }
                        }
                    }
                }
            }
            returnValues.Add(rootNodeRoom);

            return returnValues;
        }


        /// <summary>
        /// Retrieves the Revit projection element tree
        /// </summary>
        /// <param name="procedureType">procedure type</param>
        /// <param name="viewFamily">view family name</param>
        /// <param name="placeholders">placeholder flag</param>
        /// <returns>Revit projection element tree</returns>
        public List<TreeNode> GetProjectionsTree(DocumentationProcedureType procedureType, ViewFamily viewFamily, bool placeholders)
        {
            List<TreeNode> returnValues = new List<TreeNode>();

            switch (viewFamily)
            {
                case ViewFamily.Detail:
                    {
                        if (!placeholders)
                        {
                            TreeNode rootTreeNodeDetailedPlanViews = new TreeNode(GalritraResourceManager.GetResourceString("PRDetailedPlanViews")) { Name = "DetailedPlanViews", Tag = viewFamily };
                            rootTreeNodeDetailedPlanViews.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRCutDown")) { Name = Projections.CutDownCut.ToString(), Tag = Projections.CutDownCut });
                            rootTreeNodeDetailedPlanViews.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRTopDown")) { Name = Projections.TopDown.ToString(), Tag = Projections.TopDown });

                            TreeNode rootTreeNodeDetailedCeilingPlan = new TreeNode(GalritraResourceManager.GetResourceString("PRDetailedCeilingPlan")) { Name = "DetailedCeilingPlan", Tag = viewFamily };
                            rootTreeNodeDetailedCeilingPlan.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRCutUp")) { Name = Projections.CutUpCut.ToString(), Tag = Projections.CutUpCut });
                            rootTreeNodeDetailedCeilingPlan.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRBottomUp")) { Name = Projections.BottomUp.ToString(), Tag = Projections.BottomUp });

                            TreeNode rootTreeNodeDetailedElevations = new TreeNode(GalritraResourceManager.GetResourceString("PRDetailedElevations")) { Name = "DetailedElevations", Tag = viewFamily };
                            rootTreeNodeDetailedElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationFront")) { Name = Projections.ElevationFront.ToString(), Tag = Projections.ElevationFront });
                            rootTreeNodeDetailedElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationBack")) { Name = Projections.ElevationBack.ToString(), Tag = Projections.ElevationBack });
                            rootTreeNodeDetailedElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationLeft")) { Name = Projections.ElevationLeft.ToString(), Tag = Projections.ElevationLeft });
                            rootTreeNodeDetailedElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationRight")) { Name = Projections.ElevationRight.ToString(), Tag = Projections.ElevationRight });

                            TreeNode rootTreeNodeDetailedSection = new TreeNode(GalritraResourceManager.GetResourceString("PRDetailedSection")) { Name = "DetailedSection", Tag = viewFamily };
                            rootTreeNodeDetailedSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionFront")) { Name = Projections.SectionFront.ToString(), Tag = Projections.SectionFront });
                            rootTreeNodeDetailedSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionBack")) { Name = Projections.SectionBack.ToString(), Tag = Projections.SectionBack });
                            rootTreeNodeDetailedSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionLeft")) { Name = Projections.SectionLeft.ToString(), Tag = Projections.SectionLeft });
                            rootTreeNodeDetailedSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionRight")) { Name = Projections.SectionRight.ToString(), Tag = Projections.SectionRight });

                            returnValues.Add(rootTreeNodeDetailedPlanViews);
                            returnValues.Add(rootTreeNodeDetailedCeilingPlan);
                            returnValues.Add(rootTreeNodeDetailedElevations);
                            returnValues.Add(rootTreeNodeDetailedSection);
                        }
                        break;
                    }

                case ViewFamily.CeilingPlan:
                    {
                        TreeNode rootTreeNodeCeilingPlan = new TreeNode(GalritraResourceManager.GetResourceString("PRCeilingPlan")) { Name = "CeilingPlan", Tag = viewFamily };

                        if (placeholders)
                        {
                            rootTreeNodeCeilingPlan.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("CeilingPlaceholder")) { Name = "CP" + Projections.FloorPlaceholder.ToString(), Tag = Projections.FloorPlaceholder });
                        }
                        else
                        {
                            foreach (TreeNode levelNode in this.GetLevelsTree().FirstOrDefault().Nodes)
                            {
                                rootTreeNodeCeilingPlan.Nodes.Add(levelNode);
                            }
                        }

                        returnValues.Add(rootTreeNodeCeilingPlan);
                        break;
                    }

                case ViewFamily.StructuralPlan:
                    {
                        TreeNode rootTreeNodeStructuralPlan = new TreeNode(GalritraResourceManager.GetResourceString("PRStructuralPlan")) { Name = "StructuralPlan", Tag = viewFamily };

                        if (placeholders)
                        {
                            rootTreeNodeStructuralPlan.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("StructuralPlaceholder")) { Name = "SP" + Projections.FloorPlaceholder.ToString(), Tag = Projections.FloorPlaceholder });
                        }
                        else
                        {
                            foreach (TreeNode levelNode in this.GetLevelsTree().FirstOrDefault().Nodes)
                            {
                                rootTreeNodeStructuralPlan.Nodes.Add(levelNode);
                            }
                        }

                        returnValues.Add(rootTreeNodeStructuralPlan);
                        break;
                    }

                case ViewFamily.FloorPlan:
                    {
                        TreeNode rootTreeNodeFloorPlan = new TreeNode(GalritraResourceManager.GetResourceString("PRFloorPlan")) { Name = "FloorPlan", Tag = viewFamily };

                        if (placeholders)
                        {
                            rootTreeNodeFloorPlan.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("FloorPlaceholder")) { Name = "FP" + Projections.FloorPlaceholder.ToString(), Tag = Projections.FloorPlaceholder });
                            if (procedureType == DocumentationProcedureType.UCC)
                            {
                                rootTreeNodeFloorPlan.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("MultiFloorPlaceholder")) { Name = "FP" + Projections.MultiFloorPlaceholder.ToString(), Tag = Projections.MultiFloorPlaceholder });
                            }
                        }
                        else
                        {
                            foreach (TreeNode levelNode in this.GetLevelsTree().FirstOrDefault().Nodes)
                            {
                                rootTreeNodeFloorPlan.Nodes.Add(levelNode);
                            }
                        }

                        returnValues.Add(rootTreeNodeFloorPlan);
                    }
                    break;

                case ViewFamily.Elevation:
                    {
                        if (!placeholders)
                        {
                            TreeNode rootTreeNodeElevations = new TreeNode(GalritraResourceManager.GetResourceString("PRElevations")) { Name = "Elevations", Tag = viewFamily };
                            rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationFront")) { Name = Projections.ElevationFront.ToString(), Tag = Projections.ElevationFront });
                            rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationBack")) { Name = Projections.ElevationBack.ToString(), Tag = Projections.ElevationBack });
                            rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationLeft")) { Name = Projections.ElevationLeft.ToString(), Tag = Projections.ElevationLeft });
                            rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationRight")) { Name = Projections.ElevationRight.ToString(), Tag = Projections.ElevationRight });

                            returnValues.Add(rootTreeNodeElevations);
                        }
                        break;
                    }

                case ViewFamily.Section:
                    {
                        if (!placeholders && procedureType != DocumentationProcedureType.Exterior)
                        {
                            TreeNode rootTreeNodeSection = new TreeNode(GalritraResourceManager.GetResourceString("PRSection")) { Name = "Section", Tag = viewFamily };
                            rootTreeNodeSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionFront")) { Name = Projections.SectionFront.ToString(), Tag = Projections.SectionFront });
                            rootTreeNodeSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionBack")) { Name = Projections.SectionBack.ToString(), Tag = Projections.SectionBack });
                            rootTreeNodeSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionLeft")) { Name = Projections.SectionLeft.ToString(), Tag = Projections.SectionLeft });
                            rootTreeNodeSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRSectionRight")) { Name = Projections.SectionRight.ToString(), Tag = Projections.SectionRight });
                            returnValues.Add(rootTreeNodeSection);

                            if (procedureType != DocumentationProcedureType.LandscapeGarden)
                            {
                                TreeNode rootTreeNodeElevations = new TreeNode(GalritraResourceManager.GetResourceString("PRElevations")) { Name = "Elevations", Tag = viewFamily };
                                rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationFront")) { Name = Projections.ElevationFront.ToString(), Tag = Projections.ElevationFront });
                                rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationBack")) { Name = Projections.ElevationBack.ToString(), Tag = Projections.ElevationBack });
                                rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationLeft")) { Name = Projections.ElevationLeft.ToString(), Tag = Projections.ElevationLeft });
                                rootTreeNodeElevations.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PRElevationRight")) { Name = Projections.ElevationRight.ToString(), Tag = Projections.ElevationRight });
                                returnValues.Add(rootTreeNodeElevations);
                            }
                        }
                        else if (placeholders)
                        {
                            TreeNode rootTreeNodeSection = new TreeNode(GalritraResourceManager.GetResourceString("PRSection")) { Name = "Section", Tag = viewFamily };
                            rootTreeNodeSection.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("SectionPlaceholder")) { Name = "FP" + Projections.FloorPlaceholder.ToString(), Tag = Projections.FloorPlaceholder });
                            returnValues.Add(rootTreeNodeSection);
                        }
                        break;
                    }

                case ViewFamily.ThreeDimensional:
                    {
                        if (!placeholders)
                        {
                            TreeNode rootTreeNodeThreeD = new TreeNode(GalritraResourceManager.GetResourceString("PR3DViews")) { Name = "3DViews", Tag = viewFamily };
                            rootTreeNodeThreeD.Nodes.Add(new TreeNode(GalritraResourceManager.GetResourceString("PR3D")) { Name = Projections.ThreeDimensional.ToString(), Tag = Projections.ThreeDimensional });

                            returnValues.Add(rootTreeNodeThreeD);
                        }
                        break;
                    }

                case ViewFamily.Drafting:
                    {
                        break;
                    }
            }
            return returnValues;
        }


        /// <summary>
        /// Retrieves the document view family types
        /// </summary>
        /// <returns>List of trees</returns>
        public List<TreeNode> GetViewFamilyTypeTree(DocumentationProcedureType procedureType)
        {
            CollectionRepository collection = new CollectionRepository(this.m_document);

            List<TreeNode> nodes = new List<TreeNode>();

            foreach (ViewFamilyTypeInfo item in collection.GetViewFamilyTypes(false, false, false))
            {
                ViewFamily viewFamily = item.ViewFamilyType.ViewFamily;
                switch (viewFamily)
                {
                    case ViewFamily.Drafting:
                    case ViewFamily.Elevation:
                        continue; // remove not supported viewfamilies

                    default: break;
                }

                // procedure filter
                if (procedureType == DocumentationProcedureType.Exterior)
                {
                    if (viewFamily != ViewFamily.Detail && viewFamily != ViewFamily.ThreeDimensional)
                    {
                        continue;
                    }
                }
                else if (procedureType == DocumentationProcedureType.Accessibility)
                {
                    if (!(viewFamily == ViewFamily.ThreeDimensional || viewFamily == ViewFamily.Section || viewFamily == ViewFamily.CeilingPlan || viewFamily == ViewFamily.StructuralPlan || viewFamily == ViewFamily.FloorPlan))
                    {
                        continue;
                    }
                }
                else if (procedureType == DocumentationProcedureType.LandscapeGarden)
                {
                    switch (viewFamily)
                    {
                        case ViewFamily.FloorPlan:
                        case ViewFamily.CeilingPlan:
                        case ViewFamily.StructuralPlan:
                            break;

                        default: continue;
                    }
                }
                else if (procedureType == DocumentationProcedureType.UCC)
                {
                    if (viewFamily != ViewFamily.ThreeDimensional && viewFamily != ViewFamily.Section && viewFamily != ViewFamily.CeilingPlan && viewFamily != ViewFamily.StructuralPlan && viewFamily != ViewFamily.FloorPlan)
                    {
                        continue;
                    }
                }

                foreach (DisciplineInfo info in item.DisciplineInfo)
                {
                    TreeNode treeNode = nodes.FirstOrDefault((TreeNode n) => n.Text.Equals(info.Discipline));
                    if (treeNode == null)
                    {
                        treeNode = new TreeNode(info.Discipline) { Name = info.Discipline };
                        nodes.Add(treeNode);
                    }
                    TreeNode treeNode2 = treeNode.Nodes.Find(info.Subdiscipline, searchAllChildren: false).FirstOrDefault();
                    if (treeNode2 == null)
                    {
                        treeNode2 = new TreeNode(info.Subdiscipline) { Name = info.Subdiscipline };
                        treeNode.Nodes.Add(treeNode2);
                    }
                    if (treeNode2.Nodes.Find(item.ViewFamilyTypeId.ToString(), searchAllChildren: false).FirstOrDefault() == null)
                    {
                        treeNode2.Nodes.Add(new TreeNode(item.ViewFamilyTypeName) { Name = item.ViewFamilyTypeId.ToString(), Tag = item.ViewFamilyType });
                    }
                }
            }
            return nodes;
        }


        /// <summary>
        /// Retrieves a dictionary of all assemblies in document
        /// </summary>
        /// <returns>dictionary of assemblies</returns>
        private Dictionary<string, string> GetAssemblies()
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();
            using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document).OfClass(typeof(AssemblyInstance)))
            {
                foreach (Element element in collector.ToElements())
                {
                    AssemblyInstance assembly = (AssemblyInstance)element;
                    KeyValuePair<string, string> groupKey = retVal.FirstOrDefault(a => a.Value.StartsWith($"{element.Name} ("));

                    if (!string.IsNullOrEmpty(groupKey.Key))
                    {
                        string newValue = groupKey.Value;
                        if (newValue.EndsWith("x)"))
                        {
                            string[] valueSplitArr = newValue.Split('(');
                            int number = int.Parse(valueSplitArr[valueSplitArr.Length - 1].Replace("x)", "")) + 1;
                            retVal[groupKey.Key] = $"{element.Name} ({number.ToString()}x)";
                        }
                        else
                            retVal[groupKey.Key] = $"{element.Name} (2x)";
                    }
                    else
                        retVal.Add(element.Id.IntegerValue.ToString(), $"{element.Name} (1x)");
                }
            }
            return retVal;
        }


        /// <summary>
        /// Retrieves a dictionary of all elements in document
        /// </summary>
        /// <returns>dictionary of all revit groups in document</returns>
        private Dictionary<string, string> GetRevitGroups()
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();
            using (FilteredElementCollector collector = new FilteredElementCollector(this.m_document).OfClass(typeof(Group)))
            {
                foreach (Element element in collector.ToElements())
                {
                    Group group = (Group)element;
                    KeyValuePair<string, string> groupKey = retVal.FirstOrDefault(a => a.Value.StartsWith($"{element.Name} ("));

                    if (!string.IsNullOrEmpty(groupKey.Key))
                    {
                        string newValue = groupKey.Value;
                        if (newValue.EndsWith("x)"))
                        {
                            string[] valueSplitArr = newValue.Split('(');
                            int number = int.Parse(valueSplitArr[valueSplitArr.Length - 1].Replace("x)", "")) + 1;
                            retVal[groupKey.Key] = $"{element.Name} ({number.ToString()}x)";
                        }
                        else
                            retVal[groupKey.Key] = $"{element.Name} (2x)";
                    }
                    else
                        retVal.Add(element.Id.IntegerValue.ToString(), $"{element.Name} (1x)");
                }
            }
            return retVal;
        }


        /// <summary>
        /// Figures family name for element
        /// </summary>
        /// <returns>family name</returns>
        private string GetFamilyName(Element el, Element elementType)
        {
            string retVal = "";
            Category cat = el.Category;

            if (elementType != null)
            {
                Parameter p = baseLess.GetParameter(elementType, RevitBuiltInParameter.SYMBOL_FAMILY_NAME_PARAM);
                if (p != null)
                {
                    retVal = p.AsString();
                }
                else if (cat != null)
                {
                    retVal = el.Name;
                }
            }
            else if (cat != null)
            {
                retVal = el.Name;
            }

            return retVal;
        }
    }
}
