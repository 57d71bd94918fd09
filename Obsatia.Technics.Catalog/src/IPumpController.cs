/*
 * Contract returning pumps as a PartCollection filtered by manufacturer, subtype, pressure,
 * connection method and diameter.
 */
using System.Windows.Forms;


namespace Obsatia.Technics.Catalog
{
	public interface IPumpController
	{
		PartCollection GetPumps(Manufacturer manufacturer, SubType subtype, PressureIncrement pressure, ConnectionMethod connectionMethod, double diameter);
	}
}
