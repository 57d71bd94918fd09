/*
 * Holds a drawing layer's display settings and an optional link to another Layer, and can copy
 * itself with that link copied too.
 */
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Specifies a layer
	/// </summary>
	[SmartAssembly.Attributes.DoNotPruneType]
	public class Layer	
	{

		#region loacal variables
		private string m_name="";
		private int m_color = 0;
		/// <summary>
		/// Defaults: continuous line type from the ACAD line file, color 0, zero weight, plotted
		/// and switched on.
		/// </summary>
		private string m_lineType = "CONTINUOUS";
		private string m_lin_file = "ACAD";
		private double m_lineWeight = 0.0;
		private bool m_plot = true;
		private bool m_isOff = false;
		private Layer m_layer_1L = null;	// reference to a layer or null
		#endregion local variables

		#region properties
		public string Name
		{
			get{return m_name;}
			set{m_name = value;}
		}
		public int Color
		{
			get{return m_color;}
			set{m_color = value;}
		}
		public string LineType
		{
			get{return m_lineType;}
			set{m_lineType = value;}
		}
		public string Lin_file
		{
			get{return m_lin_file;}
			set{m_lin_file = value;}
		}
		public double LineWeight
		{
			get{return m_lineWeight;}
			set{m_lineWeight = value;}
		}
		public bool Plot
		{
			get{return m_plot;}
			set{m_plot = value;}
		}
		public bool IsOff
		{
			get{return m_isOff;}
			set{m_isOff = value;}
		}

		public Layer Layer_1L
		{
			get
			{
				return m_layer_1L;
			}
			set
			{
				m_layer_1L = value;
			}
		}
		//! Redefinition of ToString
		public override string ToString()
		{
			if (m_name == null)
				return "";
			return m_name;
		}
		#endregion properties

		#region methods
		public Layer CloneValues()
		{
			// MemberwiseClone copies all fields shallowly. The linked Layer_1L is then cloned
			// recursively, so the copy shares no linked layer with the original anywhere down the
			// chain.
			Layer clone = this.MemberwiseClone() as Layer;
			if (this.m_layer_1L != null)
				clone.Layer_1L = this.m_layer_1L.CloneValues();
			return clone;
		}
		#endregion methods
	}
}
