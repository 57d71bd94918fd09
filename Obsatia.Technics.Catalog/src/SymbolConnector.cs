/*
 * A symbol connector's port number and its X, Y, Z position.
 */
namespace Obsatia.Technics.Catalog
{
	public class SymbolConnector
	{
		public int Port;

		public double X;

		public double Y;

		public double Z;
	}
}
