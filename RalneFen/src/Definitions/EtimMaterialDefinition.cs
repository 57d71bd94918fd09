using System;
using System.Drawing;

namespace RalneFen.Definitions
{
    /// <summary>
    /// A material given by ETIM values: base material, RAL number and decor (texture). The Revit
    /// material made from it is named after these values, for example "Steel RAL 9010".
    /// </summary>
    public class EtimMaterialDefinition
    {
        public string BaseMaterialName { get; set; }

        public int RALNumber { get; set; }

        public string TextureName { get; set; }

        /// <summary>
        /// "r,g,b"; empty until looked up from the RAL number.
        /// </summary>
        public string RGBColor { get; set; }

        public string MaterialName
        {
            get
            {
                if (string.IsNullOrEmpty(BaseMaterialName))
                {
                    return "";
                }
                string name = BaseMaterialName;
                if (RALNumber > 0)
                {
                    name += " RAL " + RALNumber;
                }
                if (!string.IsNullOrEmpty(TextureName))
                {
                    name += " " + TextureName;
                }
                return name;
            }
        }

        public Color GetColor()
        {
            var colorValues = (RGBColor ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int red = 0, green = 0, blue = 0;
            if (colorValues.Length >= 3)
            {
                int.TryParse(colorValues[0], out red);
                int.TryParse(colorValues[1], out green);
                int.TryParse(colorValues[2], out blue);
            }
            return Color.FromArgb(red, green, blue);
        }
    }
}
