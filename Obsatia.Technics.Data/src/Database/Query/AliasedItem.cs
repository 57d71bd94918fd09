/*
 * A named query item with an optional alias, which stays null unless passed to the constructor or
 * set.
 */
namespace Obsatia.Technics.Data.Database.Query
{
	public class AliasedItem : NamedItem
	{
		private string alias; 
		
		public AliasedItem() : base()
		{
			
		}
		
		public AliasedItem(string name) : base(name)
		{

		}

		public AliasedItem(string name, string alias) : base(name)
		{
			this.alias = alias;
		}

		public string Alias
		{
			get
			{
				return alias;
			}
			set
			{
				alias = value;
			}
		}
	}
}
