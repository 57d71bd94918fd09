/*
 * Contract for EtFabrikant lookups by id and code or by c012_code, or the full collection.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Etim
{
    public interface IEtFabrikantController
    {
        EtFabrikant getFabrikant(int id, string code);
        EtFabrikantCollection getFabrikantCollection();
		EtFabrikant getEtFabrikant(string c012_code);
    }
}
