using System;
using System.Linq;
using System.Drawing;
using SmartAssembly.Attributes;
using Obsatia.Technics.Data;

namespace Obsatia.Technics.Catalog
{
	[DoNotPruneType]
	[DoNotObfuscateType]
	[Serializable]
	public class RvtMaterial
	{
		private int id = default(int);
		/// <summary>Auto generated property comment</summary>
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
		private string m_description = "";
		private string m_textureName = "";
		/// <summary>
		/// Colours are stored as "R,G,B" decimal strings, for example "255,128,0".
		/// </summary>
		private string m_rgbColor = "0,0,0";
		private string m_surfaceColor = "0,0,0";
		private string m_cutPatternColor = "0,0,0";
		/// <summary>
		/// Defaults stay within the ranges the setters clamp to: shininess 0 to 128, smoothness and
		/// transparency 0 to 100.
		/// </summary>
		private int m_shininess = 64;
		private int m_smoothness = 50;
		private int m_transparency = 0;
		private bool m_glow = false;
		private string m_rvtMaterialName = "";
		/// <summary>Auto generated property comment</summary>
		public virtual  string Code
		{
			get
			{
				return m_code;
			}
			set
			{
				m_code = value;
			}
		}

		/// <summary>Returns a string that represents the current object.</summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			if (m_code == null) return "";
			return m_code;
		}
		/// <summary>Auto generated property comment</summary>
		public virtual string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}
		/// <summary>Auto generated property comment</summary>
		public string TextureName
		{
			get
			{
				return m_textureName;
			}
			set
			{
				m_textureName = value;
			}
		}
		/// <summary>Auto generated property comment</summary>
		public string RGBColor
		{
			get
			{
				return this.m_rgbColor;
			}
			set
			{
				this.m_rgbColor = value;
			}
		}

		/// <summary>Returns the <see cref="RGBColor">color</see> of this Abacus material.</summary>
		public Color GetColor()
		{
			return this.StringToColor(this.m_rgbColor);
		}

		private Color StringToColor(string colorString)
		{
			if (string.IsNullOrEmpty(colorString)) return Color.FromArgb(0, 0, 0);
			// Empty entries are dropped, so "255,,0" yields only two parts and falls back to
			// black.
			string[] elements = colorString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			int red = 0;
			int green = 0;
			int blue = 0;
			// With fewer than three parts the colour is black; any extra parts are ignored.
			if (elements.Length >= 3)
			{
				// A part that does not parse leaves that component at 0.
				int.TryParse(elements[0], out red);
				int.TryParse(elements[1], out green);
				int.TryParse(elements[2], out blue);
			}
			// Color.FromArgb throws for a component outside 0 to 255, for example "300,0,0".
			return Color.FromArgb(red, green, blue);
		}

		/// <summary>Auto generated property comment</summary>
		public string SurfaceColor
		{
			get
			{
				return this.m_surfaceColor;
			}
			set
			{
				this.m_surfaceColor = value;
			}
		}

		/// <summary>Returns the <see cref="SurfaceColor">color</see> of this Abacus material.
		/// </summary>
		public Color GetSurfaceColor()
		{
			return this.StringToColor(this.m_surfaceColor);
		}

		/// <summary>Auto generated property comment</summary>
		public string CutPatternColor
		{
			get
			{
				return this.m_cutPatternColor;
			}
			set
			{
				this.m_cutPatternColor = value;
			}
		}

		/// <summary>Returns the <see cref="CutPatternColor">color</see> of this Abacus material.
		/// </summary>
		public Color GetCutPatternColor()
		{
			return this.StringToColor(this.m_cutPatternColor);
		}

		/// <summary>Auto generated property comment.</summary>
		/// <remarks>The shininess is an integer value between 0 and 128.</remarks>
		public int Shininess
		{
			get
			{
				return this.m_shininess;
			}
			set
			{
				// Out-of-range values are clamped, not rejected: 200 becomes 128 and -5 becomes 0.
				this.m_shininess = Math.Min(Math.Max(value, 0), 128);
			}
		}
		/// <summary>Auto generated property comment</summary>
		public int Smoothness
		{
			get
			{
				return this.m_smoothness;
			}
			set
			{
				// Clamped to 0..100, so 150 is stored as 100.
				this.m_smoothness = Math.Min(Math.Max(value, 0), 100);
			}
		}
		/// <summary>Auto generated property comment</summary>
		/// <remarks>The transparency is an integer value between 0 and 100.</remarks>
		public int Transparency
		{
			get
			{
				return this.m_transparency;
			}
			set
			{
				// Clamped to 0..100, so -1 is stored as 0.
				this.m_transparency = Math.Min(Math.Max(value, 0), 100);
			}
		}
		/// <summary>Auto generated property comment</summary>
		public bool Glow
		{
			get
			{
				return this.m_glow;
			}
			set
			{
				this.m_glow = value;
			}
		}
		/// <summary>Auto generated property comment</summary>
		public string RvtMaterialName
		{
			get
			{
				return this.m_rvtMaterialName;
			}
			set
			{
				this.m_rvtMaterialName = value;
			}
		}

		#region Public Methods

		/// <summary>Creates a new Revit material from the specified color.</summary>
		/// <param name="color">The color for the new material.</param>
		/// <returns>Returns a new <c>RvtMaterial</c> with the specified color settings.</returns>
		/// <remarks>This method can be used when a specified color can not be found in Hulpstukken
		/// database. In that case a new material can be created from that color.</remarks>
		public static RvtMaterial CreateFromColor(Color color)
		{
			return RvtMaterial.CreateFromRGB(color.R, color.G, color.B);
		}

		/// <summary>Creates a new Revit material from the specified color.</summary>
		/// <param name="red">The red component of the color.</param>
		/// <param name="green">The green component of the color.</param>
		/// <param name="blue">The blue component of the color.</param>
		/// <returns>Returns a new <c>RvtMaterial</c> with the specified color settings.</returns>
		/// <remarks>This method can be used when a specified color can not be found in Hulpstukken
		/// database. In that case a new material can be created from that color.</remarks>
		public static RvtMaterial CreateFromRGB(byte red, byte green, byte blue)
		{
			RvtMaterial material = new RvtMaterial();
			string sRed = red.ToString();
			while (sRed.Length < 3) sRed = "0" + sRed;
			string sGreen = green.ToString();
			while (sGreen.Length < 3) sGreen = "0" + sGreen;
			string sBlue = blue.ToString();
			while (sBlue.Length < 3) sBlue = "0" + sBlue;
			material.RvtMaterialName = "zz_" + sRed + "_" + sGreen + "_" + sBlue;
			// Code repeats the generated name, so two materials made from the same colour share
			// one collection key.
			material.Code = material.RvtMaterialName;
			material.Description = material.Code;
			// The stored colour string is not padded: 5,64,200 becomes "5,64,200".
			material.RGBColor = red.ToString() + "," + green.ToString() + "," + blue.ToString();
			material.CutPatternColor = material.RGBColor;
			material.SurfaceColor = material.RGBColor;
			// Smoothness is not set here and keeps its default of 50.
			material.Shininess = 0;
			material.Transparency = 0;
			material.Glow = false;
			return material;
		}

		#endregion
	}
}
