/*
 * Contract for Radiator lookup by id and article, or collections filtered by manufacturer,
 * subtype, size ranges, nfactor and afgifte.
 */
using System.Windows.Forms;


namespace Obsatia.Technics.Catalog
{
	public interface IRadiatorController
	{
		Radiator getRadiator(int id, ManufacturerArticle manufacturerArticle);
		RadiatorCollection getRadiatorCollection(Manufacturer manufacturer, SubType subtype, double minLength, double maxLength, double minHeight, double maxHeight, double nfactor, double afgifte);
	}
}
