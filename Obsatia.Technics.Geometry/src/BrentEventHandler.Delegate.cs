/*
 * Declares the handler signature for events carrying BrentEventArgs.
 */
namespace Obsatia.Technics.Geometry
	{
	public delegate void BrentEventHandler(object sender, BrentEventArgs e);
	}
