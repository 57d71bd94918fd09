// Stand-in for the Revit API (RevitAPI.dll): colours, materials and graphic overrides, written from the calls
// the parts make. The older single surface/cut pattern members are the foreground members under their old name.
using System;

namespace Autodesk.Revit.DB
{
    public partial class Color : IDisposable
    {
        private readonly bool m_valid;

        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; m_valid = true; }
        private Color() { }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public bool IsValid => m_valid;

        /// <summary>The "no colour" value; reading its channels is meaningless.</summary>
        public static Color InvalidColorValue => new Color();

        public override bool Equals(object obj) => obj is Color c && c.m_valid == m_valid && c.Red == Red && c.Green == Green && c.Blue == Blue;
        public override int GetHashCode() => m_valid ? (Red << 16) | (Green << 8) | Blue : -1;
        public override string ToString() => m_valid ? string.Format("RGB {0} {1} {2}", Red, Green, Blue) : "invalid colour";
        /// <summary>
        /// Dispose does nothing in this stub, whereas the Revit class releases the native object it
        /// wraps, so a disposed Color stays fully usable here.
        /// </summary>
        public void Dispose() { }
    }

    public partial class Material : Element
    {
        /// <summary>Adds a material of the given name to the document; the name must be unique.</summary>
        public static ElementId Create(Document document, string name)
        {
            document.EnsureModifiable();
            // Both checks here throw System.ArgumentException, while Revit throws
            // Autodesk.Revit.Exceptions.ArgumentException, so a catch written against this stub's
            // type may not match what the host raises.
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("A material needs a name.", nameof(name));
            foreach (Element e in new FilteredElementCollector(document).OfClass(typeof(Material)))
                if (e.Name == name) throw new ArgumentException("A material named '" + name + "' exists.", nameof(name));
            Material material = new Material { Name = name, Category = Categories.Get(BuiltInCategory.OST_Materials) };
            return document.AddElement(material).Id;
        }

        public Color Color { get; set; } = new Color(127, 127, 127);
        public int Shininess { get; set; }
        public int Smoothness { get; set; } = 50;
        public int Transparency { get; set; }
        public bool UseRenderAppearanceForShading { get; set; }
        public string MaterialClass { get; set; } = string.Empty;
        public string MaterialCategory { get; set; } = string.Empty;
        public ElementId AppearanceAssetId { get; set; } = ElementId.InvalidElementId;

        public Color SurfaceForegroundPatternColor { get; set; } = new Color(0, 0, 0);
        public Color SurfaceBackgroundPatternColor { get; set; } = new Color(255, 255, 255);
        public Color CutForegroundPatternColor { get; set; } = new Color(0, 0, 0);
        public Color CutBackgroundPatternColor { get; set; } = new Color(255, 255, 255);
        public ElementId SurfaceForegroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId SurfaceBackgroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId CutForegroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId CutBackgroundPatternId { get; set; } = ElementId.InvalidElementId;

        public Color SurfacePatternColor { get => SurfaceForegroundPatternColor; set => SurfaceForegroundPatternColor = value; }
        public Color CutPatternColor { get => CutForegroundPatternColor; set => CutForegroundPatternColor = value; }
        public ElementId SurfacePatternId { get => SurfaceForegroundPatternId; set => SurfaceForegroundPatternId = value; }
        public ElementId CutPatternId { get => CutForegroundPatternId; set => CutForegroundPatternId = value; }
    }

    /// <summary>Graphic overrides for a view, filter or element; each setter returns the same object.</summary>
    public partial class OverrideGraphicSettings : IDisposable
    {
        public OverrideGraphicSettings() { }
        public OverrideGraphicSettings(OverrideGraphicSettings other)
        {
            SurfaceForegroundPatternColor = other.SurfaceForegroundPatternColor;
            SurfaceForegroundPatternId = other.SurfaceForegroundPatternId;
            IsSurfaceForegroundPatternVisible = other.IsSurfaceForegroundPatternVisible;
            SurfaceBackgroundPatternColor = other.SurfaceBackgroundPatternColor;
            SurfaceBackgroundPatternId = other.SurfaceBackgroundPatternId;
            ProjectionLineColor = other.ProjectionLineColor;
            Halftone = other.Halftone;
            Transparency = other.Transparency;
        }

        public Color SurfaceForegroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId SurfaceForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public bool IsSurfaceForegroundPatternVisible { get; private set; } = true;
        public Color SurfaceBackgroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId SurfaceBackgroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public Color ProjectionLineColor { get; private set; } = Color.InvalidColorValue;
        public bool Halftone { get; private set; }
        public int Transparency { get; private set; }

        /// <summary>
        /// This setter and the other colour and id setters store a null argument without any check,
        /// while Revit throws when one of its setters gets null.
        /// </summary>
        public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) { SurfaceForegroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId fillPatternId) { SurfaceForegroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternVisible(bool fillPatternVisible) { IsSurfaceForegroundPatternVisible = fillPatternVisible; return this; }
        public OverrideGraphicSettings SetSurfaceBackgroundPatternColor(Color color) { SurfaceBackgroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceBackgroundPatternId(ElementId fillPatternId) { SurfaceBackgroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetProjectionLineColor(Color color) { ProjectionLineColor = color; return this; }
        public OverrideGraphicSettings SetHalftone(bool halftone) { Halftone = halftone; return this; }
        /// <summary>
        /// Any int is stored here, while Revit throws for a transparency outside 0 to 100, so
        /// out-of-range values pass silently in this stub.
        /// </summary>
        public OverrideGraphicSettings SetSurfaceTransparency(int transparency) { Transparency = transparency; return this; }

        public Color ProjectionFillColor => SurfaceForegroundPatternColor;
        public ElementId ProjectionFillPatternId => SurfaceForegroundPatternId;
        public bool IsProjectionFillPatternVisible => IsSurfaceForegroundPatternVisible;
        public OverrideGraphicSettings SetProjectionFillColor(Color color) => SetSurfaceForegroundPatternColor(color);
        public OverrideGraphicSettings SetProjectionFillPatternId(ElementId fillPatternId) => SetSurfaceForegroundPatternId(fillPatternId);
        public OverrideGraphicSettings SetProjectionFillPatternVisible(bool fillPatternVisible) => SetSurfaceForegroundPatternVisible(fillPatternVisible);

        /// <summary>
        /// Dispose is an empty body here, while the Revit object releases its native counterpart.
        /// </summary>
        public void Dispose() { }
    }
}
