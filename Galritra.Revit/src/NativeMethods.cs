using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Galritra.Revit
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern int SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Writes the text into the first status bar of the host's main window; without a main window
        /// or status bar the text is dropped.
        /// </summary>
        internal static void SetStatusBarText(string text)
        {
            IntPtr mainWindow = Process.GetCurrentProcess().MainWindowHandle;
            if (mainWindow == IntPtr.Zero)
            {
                return;
            }
            IntPtr statusBar = FindWindowEx(mainWindow, IntPtr.Zero, "msctls_statusbar32", "");
            if (statusBar != IntPtr.Zero)
            {
                SetWindowText(statusBar, text);
            }
        }
    }
}
