/*
 * Contract for EtKlasseCode lookups by id and code or by c022_code, plus a list of all.
 */
using System.Collections.Generic;

namespace Obsatia.Technics.Catalog.Etim
{
    public interface IEtKlasseCodeController
    {
        EtKlasseCode getKlasseCode(int id, string code);
        IList<EtKlasseCode> getKlasseCodeList();
        EtKlasseCode getEtKlasseCode(string c022_code);
    }
}
