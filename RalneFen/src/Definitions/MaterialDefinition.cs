/*
 * Describes a material's appearance: identifiers, texture name, numeric appearance settings and
 * three colors stored as "r,g,b" text. Every Get…Color method parses through the private
 * StringToColor. The surface and cut pattern colors fall back to RGBColor when their own field is
 * null or empty. Shininess, smoothness and transparency are clamped in their setters, and their
 * defaults lie inside those ranges, so stored values always stay in range. CreateFromRGB builds a
 * complete definition from one color, deriving the name, code, description and every color string
 * from the three channel values.
 */
using System;
using System.Drawing;
using RalneFen.Technical;

namespace RalneFen.Definitions
{
    public class MaterialDefinition
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        private string m_code = "";

        /// <summary>
        /// Returns the code, or an empty string when Code has been set to null, so the result is
        /// never null.
        /// </summary>
        public override string ToString()
        {
            if (m_code == null)
            {
                return "";
            }
            return m_code;
        }

        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        private string m_description = "";

        public string TextureName
        {
            get { return m_textureName; }
            set { m_textureName = value; }
        }

        private string m_textureName = "";

        /// <summary>
        /// Base color text, "0,0,0" by default. GetColor reads it, and GetSurfaceColor and
        /// GetCutPatternColor use it as their fallback.
        /// </summary>
        public string RGBColor
        {
            get { return m_rgbColor; }
            set { m_rgbColor = value; }
        }

        private string m_rgbColor = "0,0,0";

        /// <summary>
        /// Returns the color calculated from RGBColor property.
        /// </summary>
        public Color GetColor()
        {
            return StringToColor(m_rgbColor);
        }

        /// <summary>
        /// Splits on commas, drops empty pieces and parses only the first three; fewer than three
        /// pieces give black. A piece that int.TryParse rejects counts as 0, and surrounding spaces
        /// are accepted, so "12, 34, 56" gives (12,34,56), while "12,,34" leaves two pieces and
        /// yields black. Values outside 0 to 255 make Color.FromArgb throw ArgumentException.
        /// </summary>
        private Color StringToColor(string colorString)
        {
            //convert string of style r,g,b into color
            var colorValues = colorString.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var redValue = 0;
            var greenValue = 0;
            var blueValue = 0;

            if (colorValues.Length >= 3)
            {
                int.TryParse(colorValues[0], out redValue);
                int.TryParse(colorValues[1], out greenValue);
                int.TryParse(colorValues[2], out blueValue);
            }

            return Color.FromArgb(redValue, greenValue, blueValue);
        }

        private string m_surfaceColor = "";

        /// <summary>
        /// An empty or null value is read as "0,0,0"; the field itself stays unset.
        /// </summary>
        public string SurfaceColor
        {
            get
            {
                if (string.IsNullOrEmpty(m_surfaceColor))
                {
                    return "0,0,0";
                }
                return m_surfaceColor;
            }
            set { m_surfaceColor = value; }
        }

        /// <summary>
        /// Returns the surface color calculated from RGBColor or SurfaceColor property.
        /// Method returns the color based on RGBColor string if SurfaceColor is not set (for compatibility issues).
        /// </summary>
        public Color GetSurfaceColor()
        {
            // Tests the field, not the property, because the getter would turn an empty value into
            // "0,0,0" and hide the fallback. With RGBColor "255,0,0" and no surface color, the
            // result is red while SurfaceColor reads "0,0,0".
            if (string.IsNullOrEmpty(m_surfaceColor)) 
                return StringToColor(m_rgbColor);
            return StringToColor(m_surfaceColor);
        }

        private string m_cutPatternColor = "";

        /// <summary>
        /// A null or empty value reads back as "0,0,0" but the field stays empty, which
        /// GetCutPatternColor relies on to detect that the color is unset.
        /// </summary>
        public string CutPatternColor
        {
            get
            {
                if (string.IsNullOrEmpty(m_cutPatternColor))
                {
                    return "0,0,0";
                }
                return m_cutPatternColor;
            }
            set { m_cutPatternColor = value; }
        }

        /// <summary>
        /// Returns the cut pattern color calculated from RGBColor or SurfaceColor property.
        /// Method returns the color based on RGBColor string if SurfaceColor is not set (for compatibility issues).
        /// </summary>
        public Color GetCutPatternColor()
        {
            // Keyed on the cut pattern field: an unset cut pattern color yields the RGBColor
            // color, not the "0,0,0" that the CutPatternColor getter reports.
            if (string.IsNullOrEmpty(m_cutPatternColor))
                return StringToColor(m_rgbColor);
            return StringToColor(m_cutPatternColor);
        }


        private int m_shininess = 64;

        public int Shininess
        {
            get { return m_shininess; }
            // Clamps to 0..128, e.g. 200 stores 128 and -5 stores 0.
            set { m_shininess = Math.Min(Math.Max(value, 0), 128); }
        }

        private int m_smoothness = 50;

        public int Smoothness
        {
            get { return m_smoothness; }
            // Clamps to 0..100.
            set { m_smoothness = Math.Min(Math.Max(value, 0), 100); }
        }

        private int m_transparency;
        public int Transparency
        {
            get { return m_transparency; }
            set { m_transparency = Math.Min(Math.Max(value, 0), 100); }
        }

        private bool m_glow;
        public bool Glow
        {
            get { return m_glow; }
            set { m_glow = value; }
        }

        private string m_materialName = "";

        public string MaterialName
        {
            get { return m_materialName; }
            set { m_materialName = value; }
        }

        public static MaterialDefinition CreateFromColor(Color color)
        {
            return CreateFromRGB(color.R, color.G, color.B);
        }

        /// <summary>
        /// Pads each channel to three digits for the name, so (5, 120, 0) gives MaterialName, Code
        /// and Description "zz_005_120_000", while RGBColor, SurfaceColor and CutPatternColor all
        /// get the unpadded "5,120,0". Shininess is forced to 0 instead of the default 64;
        /// Smoothness keeps 50.
        /// </summary>
        public static MaterialDefinition CreateFromRGB(byte red, byte green, byte blue)
        {
            var materialDefinition = new MaterialDefinition();
            var redValue = red.ToString();
            while (redValue.Length < 3)
            {
                redValue = string.Format("0{0}", redValue);
            }
            var greenValue = green.ToString();
            while (greenValue.Length < 3)
            {
                greenValue = string.Format("0{0}", greenValue);
            }
            var blueValue = blue.ToString();
            while (blueValue.Length < 3)
            {
                blueValue = string.Format("0{0}", blueValue);
            }

            materialDefinition.MaterialName = "zz_" + redValue + "_" + greenValue + "_" + blueValue;
            materialDefinition.Code = materialDefinition.MaterialName;
            materialDefinition.Description = materialDefinition.Code;
            materialDefinition.RGBColor = red + "," + green + "," + blue;
            materialDefinition.CutPatternColor = materialDefinition.RGBColor;
            materialDefinition.SurfaceColor = materialDefinition.RGBColor;
            materialDefinition.Shininess = 0;
            materialDefinition.Transparency = 0;
            materialDefinition.Glow = false;
            return materialDefinition;
        }
    }
}
