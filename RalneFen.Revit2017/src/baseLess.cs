/*
 * Static helpers that wrap Revit creation calls: tagging an element in a view, reading the project
 * position at a point, creating electrical systems, and building a material from a
 * MaterialDefinition. Most forward directly to the document's Create factory, while the material
 * helper also copies colors and surface settings onto the new element.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using System.Collections.Generic;
using RalneFen.Definitions;

namespace RalneFen.Revit2017
{
    public static class baseLess
    {
        public static IndependentTag CreateIndependentTag(View view, Element element, bool addLeader, TagMode tagMode, TagOrientation tagOrientation, XYZ point)
        {
            // Returns null instead of throwing when either input is missing; the tag is created
            // through the element's own document.
            if (view == null || element == null) { return null; }
            return element.Document.Create.NewTag(view, element, addLeader, tagMode, tagOrientation, point);
        }

        public static ProjectPosition GetProjectPosition(ProjectLocation projectLocation, XYZ point)
        {
            return projectLocation.get_ProjectPosition(point);
        }

        public static ElectricalSystem CreateElectricalSystem(Document document, Connector connector, ElectricalSystemType electricalSystemType)
        {
            return document.Create.NewElectricalSystem(connector, electricalSystemType);
        }

        public static ElectricalSystem CreateElectricalSystem(Document document, IList<ElementId> elementIds, ElectricalSystemType electricalSystemType)
        {
            return document.Create.NewElectricalSystem(elementIds, electricalSystemType);
        }

        public static Material CreateMaterial(Document document, MaterialDefinition materialDefinition)
        {
            Material result = null;
            // A null definition creates nothing and yields null.
            if (materialDefinition == null) { return result; }

            // Material.Create returns an ElementId, so GetElement resolves it to the Material
            // whose properties are set below.
            result = document.GetElement(Material.Create(document, materialDefinition.MaterialName)) as Material;

            result.Color = ToRvtColor(materialDefinition.GetColor());
            result.SurfacePatternColor = ToRvtColor(materialDefinition.GetSurfaceColor());
            result.CutPatternColor = ToRvtColor(materialDefinition.GetCutPatternColor());

            result.Shininess = materialDefinition.Shininess;
            result.Smoothness = materialDefinition.Smoothness;
            result.Transparency = materialDefinition.Transparency;
            // Shading then uses the Color set above, not the render appearance.
            result.UseRenderAppearanceForShading = false;

            return result;
        }

        private static Color ToRvtColor(System.Drawing.Color color)
        {
            // Only red, green and blue are carried over; alpha is dropped.
            return new Color(color.R, color.G, color.B);
        }
    }
}
