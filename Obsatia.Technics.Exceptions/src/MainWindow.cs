/*
 * Gives the current process's main window handle as an IWin32Window owner for dialogs.
 */
using System;
using System.Windows.Forms;

namespace Obsatia.Technics.Exceptions
{
    public class MainWindow : WindowWrapper
    {
        public MainWindow()
            : base(IntPtr.Zero)
        {
            this.Handle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
        }

    }
}
