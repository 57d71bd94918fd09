/*
 * Returns the window handle of the given host application.
 */
using System.Windows.Forms;

namespace Galritra.Client.Framework.Managers
{
    public interface IGalritraManager
    {
        // Methods
        IWin32Window GetWindowHandle(ClientApplication application);
    }
}
