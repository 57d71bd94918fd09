/*
 * A query item with a name. The name constructor rejects null with a TechnicsException, but the
 * parameterless constructor and the setter allow null.
 */
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Database.Query
{
	public class NamedItem : QueryItem
	{
		private string			name;
	
		public NamedItem() {}

		public NamedItem(string name) : base()
		{
			if(name == null)
			{
				throw new TechnicsException("The name of the field can not be NULL.");
			}
			this.name = name;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set{
				name = value;
			}
		}
	}
}
