/*
 * Contract for RvtHostType data: the full collection, one item by id and code, and ComboBox
 * filling.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface IRvtHostTypeController
    {
        RvtHostTypeCollection getHostTypeCollection();
        RvtHostType getHostType(int id, string code);
        void HostTypeCollection2Combo(ComboBox cmbBox, RvtHostTypeCollection hostTypeCollection, string cSelected);
    }
}
