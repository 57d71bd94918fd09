/*
 * Adapts a raw window handle to IWin32Window so it can serve as a dialog owner. Subclasses may
 * replace the handle through the protected setter.
 */
using System;
using System.Windows.Forms;


namespace Obsatia.Technics.Exceptions
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
            protected set { _hwnd = value; }
        }
    }
}
