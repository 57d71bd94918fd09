using System;
using System.Windows.Forms;

namespace Galritra.Client.Framework
{
    /// <summary>
    /// A native window handle as an owner for dialogs.
    /// </summary>
    public class WindowHandle : IWin32Window
    {
        public WindowHandle(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
