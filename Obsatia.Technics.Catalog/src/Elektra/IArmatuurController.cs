/*
 * Contract for looking up Armatuur items: one by id and ManufacturerArticle, or a collection
 * filtered by manufacturer, subtype and min/max length, height and width.
 */
using System.Windows.Forms;
using Obsatia.Technics.Catalog.Elektra;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.Catalog.Elektra
{
	public interface IArmatuurController
	{
		Armatuur getArmatuur(int id, ManufacturerArticle manufacturerArticle);
		ArmatuurCollection getArmatuurCollection(Manufacturer manufacturer, SubType subtype, double minLength, double maxLength, double minHeight, double maxHeight, double minWidth, double maxWidth);
	}
}
