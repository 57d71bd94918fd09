/*
 * Contract for EtMateriaal lookups by grenswaardeCode, code and Manufacturer, by c009_code, or as
 * the whole collection.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Etim
{
    public interface IEtMateriaalController
    {
		EtMateriaal getMateriaal(string grenswaardeCode, string code, Catalog.Manufacturer manufacturer);
        EtMateriaalCollection getMateriaalCollection();
		EtMateriaal getEtMateriaal(string c009_code);
    }
}
