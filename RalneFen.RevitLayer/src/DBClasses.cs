/*
 * Wraps one Revit Document behind instance helpers, and adds static helpers that need no stored
 * document. Material requests check names first: GetOrCreateMaterial and GetOrCreateEtimMaterial
 * call GetMaterialId, which calls GetMaterial, and build a new material only when that yields
 * InvalidElementId. The ETIM path copies the first material whose name starts with a base name,
 * then sets its color, its surface patterns and its surface and cut colors. Other helpers create
 * connector elements, plan and 3D views and view family types, place views on sheets, change
 * element visibility, and read levels and boundary data. Calls that create or change elements act
 * on the document directly, so the caller must have a Revit transaction open.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using System;
using System.Collections.Generic;
using System.Linq;
using RalneFen.Revit20xx;
using RalneFen.Definitions;
using Autodesk.Revit.DB.Mechanical;
using Duct = Autodesk.Revit.DB.Mechanical.Duct;
using Space = Autodesk.Revit.DB.Mechanical.Space;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.ApplicationServices;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Every instance method reads m_workingDocument. The static methods take all their inputs as
    /// arguments and never touch the stored document.
    /// </summary>
    public class DBClasses
    {
        /// <summary>
        /// Document that every instance method works on. It must be non-null before any instance
        /// method is called.
        /// </summary>
        Document m_workingDocument = null;
        Autodesk.Revit.ApplicationServices.Application m_revit = null;

        /// <summary>
        /// Stores the document and, when it is not null, its Application. A null document leaves
        /// both fields null.
        /// </summary>
        public DBClasses(Document document)
        {
            m_workingDocument = document;
            if (document != null)
                m_revit = document.Application;
        }        

        /// <summary>
        /// Looks up a shared-parameter definition by group and name, then falls back to a search
        /// across every group. The fallback compares names ignoring case, so "Flow" is still found
        /// when groupName names another group or no group at all. Returns null when the file is
        /// null or nothing matches.
        /// </summary>
        public static ExternalDefinition GetExternalDefinition(DefinitionFile spDefinitionFile, string groupName, string paramName)
        {
            ExternalDefinition externalDefinition = null;

            if (spDefinitionFile == null)
                return externalDefinition;

            DefinitionGroup definitionGroup = spDefinitionFile.Groups.get_Item(groupName);
            if (definitionGroup != null)
            {
                externalDefinition = definitionGroup.Definitions.get_Item(paramName) as ExternalDefinition;
                if (externalDefinition != null)
                    return externalDefinition;
            }

            // In the fallback, the first definition in group order whose name matches wins. If
            // that match is not an ExternalDefinition, the cast gives null and the search moves on
            // to the next group.
            foreach (DefinitionGroup dg in spDefinitionFile.Groups)
            {
                foreach (Definition d in dg.Definitions)
                {
                    if (d.Name.Equals(paramName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        externalDefinition = d as ExternalDefinition;
                        break;
                    }
                }
                if (externalDefinition != null)
                    break;
            }
            return externalDefinition;
        }

        /// <summary>
        /// Finds a definition by GUID by scanning the groups in order and stopping at the first
        /// match. A null file or Guid.Empty returns null without scanning.
        /// </summary>
        public static ExternalDefinition GetExternalDefinition(DefinitionFile spDefinitionFile, Guid parameterGuid)
        {
            ExternalDefinition ed = null;
            if (spDefinitionFile == null || parameterGuid == Guid.Empty)
                return ed;

            foreach (DefinitionGroup g in spDefinitionFile.Groups)
            {
                foreach (ExternalDefinition d in g.Definitions)
                {
                    if (d.GUID.Equals(parameterGuid))
                    {
                        ed = d;
                        break;
                    }
                }
                if (ed != null)
                    break;
            }
            return ed;
        }

        /// <summary>
        /// Returns the id of an existing material whose name matches MaterialName ignoring case,
        /// and otherwise creates one through CreateMaterial. InvalidElementId comes back for a null
        /// definition or when creation yields null.
        /// </summary>
        public ElementId GetOrCreateMaterial(MaterialDefinition materialDefinition)
        {
            ElementId materialId = ElementId.InvalidElementId;
            if (materialDefinition == null)
                return materialId;

            materialId = GetMaterialId(materialDefinition.MaterialName);
            if (materialId == ElementId.InvalidElementId)
            {
                Material cm = CreateMaterial(materialDefinition);
                if (cm != null)
                    materialId = cm.Id;
            }
            return materialId;
        }

        /// <summary>
        /// Creation is delegated to baseLess, working on this document.
        /// </summary>
        public Material CreateMaterial(MaterialDefinition materialDefinition)
        {
            return baseLess.CreateMaterial(m_workingDocument, materialDefinition);
        }

        /// <summary>
        /// Creates a blank material with the given name and fetches the element for the returned
        /// id. Returns null when that id is invalid.
        /// </summary>
        public Material CreateMaterial(string materialName)
        {
            Material newMaterial = null;

            var materialElemId = Material.Create(m_workingDocument, materialName);
            if (materialElemId != ElementId.InvalidElementId)
            {
                newMaterial = (Material)m_workingDocument.GetElement(materialElemId);
            }

            return newMaterial;
        }

        /// <summary>
        /// Collects every Material in the document. Reset puts the iterator at the start before the
        /// MoveNext loop.
        /// </summary>
        public IList<Material> GetMaterials()
        {
            IList<Material> materials = new List<Material>();

            FilteredElementIterator iterator = new FilteredElementCollector(m_workingDocument).OfClass(typeof(Material)).GetElementIterator();
            iterator.Reset();

            while (iterator.MoveNext())
            {
                var m = iterator.Current as Material;
                if (m != null)
                    materials.Add(m);
            }

            return materials;
        }

        /// <summary>
        /// True when GetMaterial finds a name match, ignoring case.
        /// </summary>
        public bool HasMaterial(string materialName)
        {
            return GetMaterial(materialName) != null;
        }

        public ElementId GetMaterialId(string materialName)
        {
            ElementId materialId = ElementId.InvalidElementId;
            Material mat = GetMaterial(materialName);
            if (mat != null)
                materialId = mat.Id;

            return materialId;
        }

        /// <summary>
        /// The collector is already filtered to names equal ignoring case, so the loop returns the
        /// first such Material. When nothing matches, the loop does not run and null comes back.
        /// </summary>
        public Material GetMaterial(string materialName)
        {
            Material material = null;

            var collector = new FilteredElementCollector(m_workingDocument).OfClass(typeof(Material)).Where(e => e.Name.Equals(materialName, StringComparison.InvariantCultureIgnoreCase));

            if (collector == null)
                return material;

            foreach (Element elm in collector)
            {
                material = elm as Material;
                if (material != null && material.Name.Equals(materialName, StringComparison.InvariantCultureIgnoreCase))
                    return material;
            }

            return material;
        }

        /// <summary>
        /// Gathers every Material element in the document as a plain Element. It applies no
        /// pipe-specific filter.
        /// </summary>
        public List<Element> GetAllPipeMaterials()
        {
            List<Element> pipeMaterialIDs = new List<Element>();
            FilteredElementIterator iterator = new FilteredElementCollector(m_workingDocument).OfClass(typeof(Material)).GetElementIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                Element e = iterator.Current;
                if (e != null)
                    pipeMaterialIDs.Add(e);
            }
            return pipeMaterialIDs;
        }

        /// <summary>
        /// Takes the id of the first material the collector yields as a default, then looks for a
        /// name match. The Where filter compares case-sensitively, so "Copper" matches only
        /// "Copper", even though the inner check ignores case. A null or empty name, or no match,
        /// returns the default id.
        /// </summary>
        public ElementId GetPipeMaterialId(string name)
        {
            ElementId returnId = null;
            FilteredElementCollector collector = new FilteredElementCollector(m_workingDocument);
            collector.OfClass(typeof(Material));
            returnId = collector.FirstElement().Id;
            if (!string.IsNullOrEmpty(name))
            {
                var pipeMaterials = collector.Where(e => e.Name.Equals(name));
                if (pipeMaterials != null)
                {
                    foreach (Element elm in pipeMaterials)
                    {
                        Material pipeMaterial = elm as Material;
                        if (pipeMaterial != null)
                        {
                            if (pipeMaterial.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                                return pipeMaterial.Id;
                        }
                    }
                }
            }
            return returnId;
        }

        /// <summary>
        /// Reads the pipe's material parameter through baseLess. Returns InvalidElementId when the
        /// pipe is null or the parameter is missing or has no value.
        /// </summary>
        public ElementId GetPipeMaterialId(Pipe pipe)
        {
            ElementId pipeMatId = ElementId.InvalidElementId;
            if (pipe == null)
                return pipeMatId;

            Parameter pipeMatParam = baseLess.GetParameter(pipe, RevitBuiltInParameter.RBS_PIPE_MATERIAL_PARAM);
            if (pipeMatParam != null && pipeMatParam.HasValue)
            {
                pipeMatId = pipeMatParam.AsElementId();
            }
            return pipeMatId;
        }

        /// <summary>
        /// Same lookup-then-create flow as GetOrCreateMaterial, but new materials are built through
        /// the ETIM path.
        /// </summary>
        public ElementId GetOrCreateEtimMaterial(EtimMaterialDefinition materialDefinition)
        {
            ElementId materialId = ElementId.InvalidElementId;
            if (materialDefinition == null)
                return materialId;

            materialId = GetMaterialId(materialDefinition.MaterialName);
            if (materialId == ElementId.InvalidElementId)
            {
                Material newMaterial = CreateMaterialFromEtim(materialDefinition);
                if (newMaterial != null)
                    materialId = newMaterial.Id;
            }
            return materialId;
        }

        /// <summary>
        /// Builds a material for an ETIM definition. It copies the first material whose name starts
        /// with BaseMaterialName, or creates a blank one when none does, then applies the
        /// definition's color and texture. For example, with BaseMaterialName "Steel" and an
        /// existing "Steel S235", the result is a duplicate of "Steel S235" renamed to
        /// MaterialName.
        /// </summary>
        public Material CreateMaterialFromEtim(EtimMaterialDefinition materialDefinition)
        {
            Material newMaterial = null;
            if (materialDefinition == null)
                return newMaterial;

            string baseMaterialName = materialDefinition.BaseMaterialName;
            // firstOnly makes GetMaterials stop after the first prefix match, so at most one
            // candidate is collected.
            IList<Material> materials = GetMaterials(baseMaterialName, true);
            if (materials.Count.Equals(0))
                newMaterial = m_workingDocument.GetElement(Material.Create(m_workingDocument, materialDefinition.MaterialName)) as Material;
            else
                newMaterial = materials.First().Duplicate(materialDefinition.MaterialName);

            // An empty RGBColor is replaced by a fixed default and written back into the
            // definition. This changes the caller's object before GetColor reads it.
            if (string.IsNullOrEmpty(materialDefinition.RGBColor))
                materialDefinition.RGBColor = "155,155,155";

            // Shading then uses the material's Color instead of its render appearance, so the
            // color set next is what shaded views show.
            newMaterial.UseRenderAppearanceForShading = false;
            newMaterial.Color = ToRvtColor(materialDefinition.GetColor());
            // A texture name that matches a fill pattern sets that pattern as both surface
            // foreground and background. An unknown name, or no name, clears both to
            // InvalidElementId, so patterns from a duplicated base material do not carry over.
            if (!string.IsNullOrEmpty(materialDefinition.TextureName))
            {
                FillPatternElement pattern = GetSurfacePattern(materialDefinition.TextureName);
                if (pattern != null)
                {
                    baseLess.SetMaterialSurfaceForegroundId(newMaterial, pattern.Id);
                    baseLess.SetMaterialSurfaceBackgroundId(newMaterial, pattern.Id);
                }
                else
                {
                    baseLess.SetMaterialSurfaceForegroundId(newMaterial, ElementId.InvalidElementId);
                    baseLess.SetMaterialSurfaceBackgroundId(newMaterial, ElementId.InvalidElementId);
                }
            }
            else
            {
                baseLess.SetMaterialSurfaceForegroundId(newMaterial, ElementId.InvalidElementId);
                baseLess.SetMaterialSurfaceBackgroundId(newMaterial, ElementId.InvalidElementId);
            }
            // All four surface and cut colors take the material's own Color, so every graphic
            // layer shows the one ETIM color.
            baseLess.SetMaterialSurfaceBackgroundColor(newMaterial, newMaterial.Color);
            baseLess.SetMaterialSurfaceForegroundColor(newMaterial, newMaterial.Color);
            baseLess.SetMaterialCutBackgroundColor(newMaterial, newMaterial.Color);
            baseLess.SetMaterialCutForegroundColor(newMaterial, newMaterial.Color);

            return newMaterial;
        }

        /// <summary>
        /// Returns materials whose names start with the prefix, ignoring case, in collector order.
        /// With firstOnly set, the list holds at most one entry; with no match, it is empty.
        /// </summary>
        public IList<Material> GetMaterials(string materialPrefix, bool firstOnly)
        {
            IList<Material> materials = new List<Material>();

            var collector = new FilteredElementCollector(m_workingDocument).OfClass(typeof(Material)).Where(e => e.Name.StartsWith(materialPrefix, StringComparison.InvariantCultureIgnoreCase));

            if (collector == null)
                return materials;

            foreach (Element elm in collector)
            {
                Material material = elm as Material;
                if (material != null && material.Name.StartsWith(materialPrefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    materials.Add(material);
                    if (firstOnly)
                        break;
                }
            }

            return materials;
        }

        /// <summary>
        /// Returns the first fill pattern whose name equals patternName ignoring case, or null if
        /// none does. The collector filters by class only, so drafting and model patterns are both
        /// searched.
        /// </summary>
        public FillPatternElement GetSurfacePattern(string patternName)
        {
            FillPatternElement pattern = null;

            var collector = new FilteredElementCollector(m_workingDocument).OfClass(typeof(FillPatternElement)).Where(e => e.Name.Equals(patternName, StringComparison.InvariantCultureIgnoreCase));

            if (collector == null)
                return pattern;

            foreach (Element elm in collector)
            {
                pattern = elm as FillPatternElement;
                if (pattern != null && pattern.Name.Equals(patternName, StringComparison.InvariantCultureIgnoreCase))
                    return pattern;
            }

            return pattern;
        }

        /// <summary>
        /// Copies red, green and blue into a Revit color. Alpha is dropped.
        /// </summary>
        private Autodesk.Revit.DB.Color ToRvtColor(System.Drawing.Color color)
        {
            return new Autodesk.Revit.DB.Color(color.R, color.G, color.B);
        }

        /// <summary>
        /// Each Create*Connector method adds a connector element of its own domain on the
        /// referenced geometry in this document.
        /// </summary>
        public ConnectorElement CreatePipeConnector(Autodesk.Revit.DB.Reference reference, PipeSystemType systemType)
        {
            return ConnectorElement.CreatePipeConnector(m_workingDocument, systemType, reference);
        }

        /// <summary>
        /// The integer is cast directly to ConnectorProfileType. It is the numeric form that
        /// GetConnectorShapeValue produces, so a shape read from one connector can be passed back
        /// here.
        /// </summary>
        public ConnectorElement CreateDuctConnector(Reference reference, DuctSystemType systemType, int connectorProfileTypeValue)
        {
            ConnectorProfileType connectorProfileType = (ConnectorProfileType)connectorProfileTypeValue;
            return ConnectorElement.CreateDuctConnector(m_workingDocument, systemType, connectorProfileType, reference);
        }

        public ConnectorElement CreateElectricalConnector(Reference reference, ElectricalSystemType systemType)
        {
            return ConnectorElement.CreateElectricalConnector(m_workingDocument, systemType, reference);
        }

        public ConnectorElement CreateCableTrayConnector(Reference reference)
        {
            return ConnectorElement.CreateCableTrayConnector(m_workingDocument, reference);
        }

        public ConnectorElement CreateConduitConnector(Reference reference)
        {
            return ConnectorElement.CreateConduitConnector(m_workingDocument, reference);
        }

        public static void SetLinkedConnector(ConnectorElement baseConnector, ConnectorElement targetConnector)
        {
            if (baseConnector == null)
                return;

            var linkedConnector = baseConnector.GetLinkedConnectorElement();
        }

        /// <summary>
        /// The domain checks read Domain directly, so a null connector throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsDuctConnector(ConnectorElement connectorElement)
        {
            return connectorElement.Domain == Domain.DomainHvac;
        }

        public static bool IsPipeConnector(ConnectorElement connectorElement)
        {
            return connectorElement.Domain == Domain.DomainPiping;
        }

        public static bool IsElectricalConnector(ConnectorElement connectorElement)
        {
            return connectorElement.Domain == Domain.DomainElectrical;
        }

        /// <summary>
        /// Cable tray and conduit share one domain, so this also returns true for cable tray
        /// connectors.
        /// </summary>
        public static bool IsConduitConnector(ConnectorElement connectorElement)
        {
            return connectorElement.Domain == Domain.DomainCableTrayConduit;
        }

        /// <summary>
        /// Returns the connector's ConnectorProfileType as an integer, the form CreateDuctConnector
        /// accepts.
        /// </summary>
        public static int GetConnectorShapeValue(ConnectorElement connectorElement)
        {
            return (int)connectorElement.Shape;
        }

        /// <summary>
        /// Aligns a connector's local X axis with the reversed width direction when the connector's
        /// direction has a vertical part. A direction whose Z component is under 0.001 in size,
        /// meaning nearly horizontal, returns with no change.
        /// </summary>
        public static void CheckRotationConnectorElement(Document document, ConnectorElement connectorElement, XYZ direction, XYZ widthDirection)
        {
            if (Math.Abs(direction.Z) < 0.001)
                return;
            // Measures the angle between the connector's local X axis and the reversed width
            // direction, then spins the connector about its own Z axis through its origin by that
            // angle. AngleOnPlaneTo measures counterclockwise about the Z axis, so the rotation
            // turns the way the geometry needs.
            double angle = connectorElement.CoordinateSystem.BasisX.AngleOnPlaneTo(widthDirection.Negate(), connectorElement.CoordinateSystem.BasisZ);
            // Angles within 0.001 radians are skipped, so a connector that is already aligned is
            // not rotated. For example, with BasisX (1,0,0), width direction (0,-1,0) reversed to
            // (0,1,0) and BasisZ (0,0,1), the angle is π/2 and the connector turns a quarter turn.
            if (Math.Abs(angle) > 0.001)
                ElementTransformUtils.RotateElement(document, connectorElement.Id, Autodesk.Revit.DB.Line.CreateUnbound(connectorElement.CoordinateSystem.Origin, connectorElement.CoordinateSystem.BasisZ), angle);
        }

        /// <summary>
        /// Saves the view's current orientation and locks it. Returns true once the call completes;
        /// any failure surfaces as an exception instead.
        /// </summary>
        public bool Lock3DView(View3D view3D)
        {
            view3D.SaveOrientationAndLock();
            return true;
        }

        /// <summary>
        /// Applies a template only when both views exist and defTemplate is flagged as a template;
        /// otherwise nothing changes and false is returned. Linking sets ViewTemplateId, so the
        /// view follows later edits to the template. Otherwise the template's parameters are copied
        /// once and the view stays unlinked.
        /// </summary>
        public bool ApplyTemplateToView(View view, View defTemplate, bool linkViewToTemplate)
        {
            bool result = false;

            if (view != null && defTemplate != null && defTemplate.IsTemplate)
            {
                if (linkViewToTemplate)
                {
                    view.ViewTemplateId = defTemplate.Id;
                }
                else
                {
                    view.ApplyViewTemplateParameters(defTemplate);
                }
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Changes visibility of the listed elements in this one view only.
        /// </summary>
        public void UnhideInView(View view, ICollection<ElementId> elementIds)
        {
            view.UnhideElements(elementIds);
        }

        public void HideinView(View view, ICollection<ElementId> elementIds)
        {
            view.HideElements(elementIds);
        }

        /// <summary>
        /// Lifts the sheet location to 3D with Z set to 0. For example, UV (1.5, 0.75) places the
        /// viewport center at (1.5, 0.75, 0).
        /// </summary>
        public void CreateViewOnSheet(ViewSheet sheet, View view, UV location2D)
        {
            Viewport.Create(m_workingDocument, sheet.Id, view.Id, new XYZ(location2D.U, location2D.V, 0));
        }

        /// <summary>
        /// Creates a floor plan, ceiling plan or isometric 3D view from the first matching
        /// ViewFamilyType, then names it. Any other ViewType falls through to FloorPlan, so a
        /// Section request yields a floor plan. Plan views need a level; the 3D branch ignores it.
        /// </summary>
        public View CreateView(string viewName, Level level, ViewType viewType)
        {
            View createdView = null;

            var viewFamily = ViewFamily.FloorPlan;
            switch (viewType)
            {
                case ViewType.FloorPlan:
                    {
                        viewFamily = ViewFamily.FloorPlan;
                        break;
                    }
                case ViewType.CeilingPlan:
                    {
                        viewFamily = ViewFamily.CeilingPlan;
                        break;
                    }
                case ViewType.ThreeD:
                    {
                        viewFamily = ViewFamily.ThreeDimensional;
                        break;
                    }
            }

            // This query is lazy and runs when First() is called. First() throws
            // InvalidOperationException if the document has no type of that family.
            var viewFamilyType = from elem in new FilteredElementCollector(m_workingDocument).OfClass(typeof(ViewFamilyType))
                                 let type = elem as ViewFamilyType
                                 where type.ViewFamily == viewFamily
                                 select type;

            if (viewType != ViewType.ThreeD)
            {
                createdView = ViewPlan.Create(m_workingDocument, viewFamilyType.First().Id, level.Id);
                createdView.Name = viewName;
            }
            else
            {
                createdView = View3D.CreateIsometric(m_workingDocument, viewFamilyType.First().Id);
                createdView.Name = viewName;
            }

            // Clears any template the new view took from its type's default, so it starts
            // unlinked.
            createdView.ViewTemplateId = ElementId.InvalidElementId;

            return createdView;
        }

        /// <summary>
        /// Duplicates the first ViewFamilyType of the matching family under the new name and, when
        /// a template is given, sets it as the type's default. Views created later from the type
        /// then start with that template. View types not listed fall back to FloorPlan, and First()
        /// throws if no type of the family exists.
        /// </summary>
        public ElementType CreateViewFamilyType(string viewFamilyTypeName, ViewType viewType, View defaultTemplate)
        {
            var viewFamily = ViewFamily.FloorPlan;
            switch (viewType)
            {
                case ViewType.FloorPlan:
                    {
                        viewFamily = ViewFamily.FloorPlan;
                        break;
                    }
                case ViewType.CeilingPlan:
                    {
                        viewFamily = ViewFamily.CeilingPlan;
                        break;
                    }
                case ViewType.ThreeD:
                    {
                        viewFamily = ViewFamily.ThreeDimensional;
                        break;
                    }
                case ViewType.Section:
                    {
                        viewFamily = ViewFamily.Section;
                        break;
                    }
                case ViewType.Elevation:
                    {
                        viewFamily = ViewFamily.Elevation;
                        break;
                    }
                case ViewType.Detail:
                    {
                        viewFamily = ViewFamily.Detail;
                        break;
                    }
            }

            ViewFamilyType vft = new FilteredElementCollector(m_workingDocument).OfClass(typeof(ViewFamilyType))
                   .Select(elem => new { elem, type = elem as ViewFamilyType })
                   .Where(c => c.type.ViewFamily == viewFamily)
                   .Select(c => c.type)
                   .First().Duplicate(viewFamilyTypeName) as ViewFamilyType;

            vft.Name = viewFamilyTypeName;

            if (defaultTemplate != null)
            {
                vft.DefaultTemplateId = defaultTemplate.Id;
            }

            return vft;
        }

        /// <summary>
        /// Copies the top-level objects of a geometry element into a list, in enumeration order;
        /// nested instance geometry is not expanded. Null input gives null, not an empty list.
        /// </summary>
        public IList<GeometryObject> GetGeometryObjects(GeometryElement geoElement)
        {
            IList<GeometryObject> geoObjects = null;
            if (geoElement == null)
                return null;

            geoObjects = new List<GeometryObject>();

            IEnumerator<GeometryObject> goIterator = geoElement.GetEnumerator();
            while (goIterator.MoveNext())
            {
                geoObjects.Add(goIterator.Current);
            }

            return geoObjects;
        }

        /// <summary>
        /// Resolves the space's level id to a Level. Returns null for a null space, or when the id
        /// does not name a Level.
        /// </summary>
        public Level GetSpaceLevel(Space space)
        {
            Level level = null;

            if (space == null)
                return level;

            level = m_workingDocument.GetElement(space.LevelId) as Level;
            return level;
        }

        /// <summary>
        /// Same as GetSpaceLevel for any element. An element with no level, whose LevelId is
        /// InvalidElementId, yields null.
        /// </summary>
        public Level GetElementLevel(Element element)
        {
            Level level = null;

            if (element == null)
                return level;

            level = m_workingDocument.GetElement(element.LevelId) as Level;
            return level;
        }

        /// <summary>
        /// Returns the element that forms this boundary segment, found by the segment's ElementId
        /// in this document. A null segment gives null.
        /// </summary>
        public Element GetBoundarySegmentElement(BoundarySegment boundarySegment)
        {
            if (boundarySegment == null)
                return null;

            return m_workingDocument.GetElement(boundarySegment.ElementId);
        }

        /// <summary>
        /// Returns the segment's curve, or null for a null segment.
        /// </summary>
        public Curve GetBoundarySegmentCurve(BoundarySegment boundarySegment)
        {
            if (boundarySegment == null)
                return null;

            return boundarySegment.GetCurve();
        }
    }
}
