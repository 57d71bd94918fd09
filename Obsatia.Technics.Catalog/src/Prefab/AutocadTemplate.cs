namespace Obsatia.Technics.Catalog.Prefab
{
	///<summary></summary>
	public class AutocadTemplate
	{
		/// <summary>Id of template in database</summary>
		public int Id;
		/// <summary>Code of template in database</summary>
		public string Code;
		/// <summary>Description of template in database</summary>
		public string Description;
		/// <summary>Autocad X of template</summary>
		public double X;
		/// <summary>Autocad Y of template</summary>
		public double Y;
		/// <summary>Autocad X2 of template</summary>
		public double X2;
		/// <summary>Autocad Y2 of template</summary>
		public double Y2;
	}
}
