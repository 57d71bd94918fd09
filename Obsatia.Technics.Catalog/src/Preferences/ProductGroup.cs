using System.Collections.ObjectModel;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Preferences
{
	///<summary>
	///Represents a productgroup
	///@DoNotObfuscateType and @DoNotPruneType properties are for smartassembly obfuscation purpose! This declarations assure that the class is accessible from export dll for Integration control and BusinessProcessControl customization.
	///</summary>
	[DoNotPruneType, DoNotObfuscateType]
	public class ProductGroup
	{
		private string m_code = "";
		private string m_description = "";
		private int m_id = 0;
		private PartFamily m_partFamily = null;
		private PipeSystem m_pipeSystem = null;

		/// <summary></summary>
		public int Id
		{
			get{return m_id;}
			set{m_id = value;}
		}
		/// <summary></summary>
		public string Code
		{
			get{return m_code;}
			set{m_code = value;}
		}
		/// <summary></summary>
		public override string ToString()
		{
			// A null code yields an empty string, so a list shows a blank entry instead of
			// failing.
			if (m_code==null)
				return "";
			return m_code;
		}
		/// <summary></summary>
		public string Description
		{
			get{return m_description;}
			set{m_description=value;}
		}
		/// <summary></summary>
		public PartFamily PartFamily
		{
			get{ return m_partFamily;}
			set{ m_partFamily = value;}
		}
		/// <summary></summary>
		internal PipeSystem Parent
		{
			// Kept internal so only this assembly sets the owning pipe system.
			get{ return m_pipeSystem;}
			set{ m_pipeSystem = value;}
		}
	}

	///<summary>
	///Collection van productgroepen
	///</summary>
	public class ProductGroupCollection : KeyedCollection<string, ProductGroup>
	{
		///<summary></summary>
		protected override string GetKeyForItem(ProductGroup item)
		{
			// The code is the key, so two groups with the same code cannot share one collection;
			// adding the second throws.
			return item.Code;
		}
	}
}
