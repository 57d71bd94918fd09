/*
 * Holds a property's code, description and parameter type; the code is also the property's string
 * form.
 */
namespace Obsatia.Technics.Catalog
{
	public class PropertyName
	{
		private string m_code = "";
		private string m_description = "";
		private Obsatia.Technics.Catalog.ParameterType m_type;

		public string Code
		{
			get { return this.m_code; }
			set { this.m_code = value; }
		}

		public override string ToString()
		{

            // Code can be set to null, and ToString then returns an empty string rather than null.
            if (m_code == null) return "";
			return m_code;
		}

		public string Description
		{
			get { return this.m_description; }
			set { this.m_description = value; }
		}

		public Obsatia.Technics.Catalog.ParameterType Type
		{
			get { return this.m_type; }
			set { this.m_type = value; }
		}
	}
}
