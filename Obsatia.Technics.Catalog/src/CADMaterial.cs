/*
 * Describes a CAD material (code, description, texture, main and ambient colours, opacity,
 * reflectivity and CAD material name) and a collection of materials keyed by Code. Colours are
 * stored as comma-separated red, green and blue strings. GetColor and GetAmbientColor both turn
 * them into System.Drawing.Color through StringToColor.
 */
using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class CADMaterial
    {
        private int id;

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        private string m_code = "";
        public virtual string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public override string ToString()
        {
            return m_code == null ? "" : m_code;
        }

        private string m_description = "";
        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        } 

        private string m_textureName = "";
        public string TextureName
        {
            get { return m_textureName; }
            set { m_textureName = value; }
        }


        /// <summary>
        /// Both colour strings start as "0,0,0", which GetColor and GetAmbientColor turn into
        /// black.
        /// </summary>
        private string m_rgbColor ="0,0,0";
        public string RGBColor
        {
            get { return m_rgbColor; }
            set { m_rgbColor = value; }
        }

        public System.Drawing.Color GetColor()
        {
            return StringToColor (m_rgbColor);
        }

        private string m_rgbAmbientColor = "0,0,0";
        public string RGBAmbientColor
        {
            get { return m_rgbAmbientColor; }
            set { m_rgbAmbientColor = value; }
        }

        public System.Drawing.Color  GetAmbientColor()
        {
            return StringToColor (m_rgbAmbientColor);
        }


        private System.Drawing.Color StringToColor (string colorString)
        {
            // Null is treated as empty and empty entries are dropped, so "255,,0,0" reads as 255,
            // 0, 0. Fewer than three entries gives black, and entries past the third are ignored.
            // An entry that isn't an integer becomes 0 because TryParse outputs 0 on failure.
            string[] colors = (colorString ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int r = 0;
            int g = 0;
            int b= 0;
            if (colors.Length >=3)
            {
                int.TryParse(colors[0], out r);
                int.TryParse(colors[1], out g);
                int.TryParse(colors[2], out b);
            }

            // Alpha is always 255; FromArgb throws ArgumentException when a part lies outside 0 to
            // 255, for example "300,0,0".
            return System.Drawing.Color.FromArgb(r,g,b);
        }

        /// <summary>
        /// Opacity and reflectivity start at 1.0 and accept any value.
        /// </summary>
        private double m_opacity = 1.0;
        public double Opacity
        {
            get { return m_opacity; }
            set { m_opacity = value; }
        }

        private double m_reflectivity = 1.0;
        public double Reflectivity
        {
            get { return m_reflectivity; }
            set { m_reflectivity = value; }
        }

        private string m_cadMaterialName = "";
        public string CadMaterialName
        {
            get { return m_cadMaterialName; }
            set { m_cadMaterialName = value; }
        }        
    }

    /// <summary>
    /// Adding a second material with the same Code throws ArgumentException.
    /// </summary>
    public class CADMaterialCollection : System.Collections.ObjectModel.KeyedCollection<string, CADMaterial> 
    {
        protected override string GetKeyForItem(CADMaterial item)
        {
            return item.Code;
        }
    }
}
