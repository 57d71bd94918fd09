/*
 * Holds a rise/drop symbol's X position, direction flag and type; CloneValues returns a shallow
 * copy.
 */
namespace Obsatia.Technics.Catalog
{
	public class RiseDropSymbol
	{
		public double X;

		public bool Forwarts;

		public Obsatia.Technics.Catalog.RiseDropSymbolType Type;

		public Obsatia.Technics.Catalog.RiseDropSymbol CloneValues()
		{
			return (Obsatia.Technics.Catalog.RiseDropSymbol)base.MemberwiseClone();
		}
	}
}
