/*
 * Contract for fetching one EtAansluitMethode by grenswaardeCode and code, or the whole
 * collection.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Etim
{
    public interface IEtAansluitMethodeController
    {
		EtAansluitMethode getAansluitMethode(string grenswaardeCode, string code);
        EtAansluitMethodeCollection getAansluitMethodeCollection();
    }
}
