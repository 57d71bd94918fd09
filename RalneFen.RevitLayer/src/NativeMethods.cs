/*
 * Collects Win32 and OLE platform-invoke declarations together with small helpers built on them.
 * The helpers bring a browser window to the front, write Revit's status bar text, register an
 * HTTPS certificate callback, and wrap the process's main window handle as a WinForms owner. The
 * structured storage imports open compound files and property sets, and the gdi32 imports create
 * metafile handles from raw byte buffers. The status bar helper reads Revit's main window handle
 * through RevitLayerGlobal, so that global must be set up first.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using RalneFen.General.OLE;
using RalneFen.Revit20xx;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Provides access to functions obtained from un-managed code.
    /// </summary>
    internal static class NativeMethods
    {

        #region Unmanaged Code Windows

        /// <summary>
        /// Returns an HRESULT; the string is marshalled as a wide string despite the Ansi charset,
        /// as the ole32 entry points expect.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] String pwcsName);

        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern int StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] String pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, Int32 reserved, out IStorage ppstgOpen);

        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern int StgOpenStorageEx([MarshalAs(UnmanagedType.LPWStr)] String pwcsName, STGM grfMode, STGFMT stgfmt, Int32 grfAttrs, Int32 pStgOptions, IntPtr reserved, ref Guid riid, out IPropertySetStorage ppObjectOpen);

        /// <summary>
        /// Each of these returns a metafile handle, zero on failure, built from the given byte
        /// count at the given pointer.
        /// </summary>
        [DllImport("gdi32", CharSet = CharSet.Ansi, ExactSpelling = true, PreserveSig = true, SetLastError = true)]
        internal static extern IntPtr SetEnhMetaFileBits(Int32 cbBuffer, IntPtr lpData);

        [DllImport("gdi32", CharSet = CharSet.Ansi, ExactSpelling = true, PreserveSig = true, SetLastError = true)]
        internal static extern IntPtr SetMetaFileBitsEx(Int32 nSize,    IntPtr lpData);

        [DllImport("gdi32", CharSet = CharSet.Ansi, ExactSpelling = true, PreserveSig = true, SetLastError = true)]
        internal static extern IntPtr SetWinMetaFileBits(int cbBuffer, IntPtr lpbBuffer, IntPtr hdcRef, ref METAFILEPICT lpmfp);

        #endregion

        #region Support Methods

        [DllImport("USER32.DLL")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        /// Set the text for a specified window
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int SetWindowText(IntPtr hWnd, string lpString);

        /// Find a handle of a window
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Returns true for the first process whose main window title contains the name and whose
        /// uppercased process name contains one of three browser names, and brings that window to
        /// the front. A title match in any other program is ignored.
        /// </summary>
        internal static bool IsProcessOpen(string name)
        {
            foreach (Process v_Process in Process.GetProcesses())
            {
                if (v_Process.MainWindowTitle.Contains(name))
                {
                    if (  v_Process.ProcessName.ToUpperInvariant().Contains("IEXPLORE") 
                        || v_Process.ProcessName.ToUpperInvariant().Contains("CHROME")
                        || v_Process.ProcessName.ToUpperInvariant().Contains("FIREFOX"))
                    {
                        SetForegroundWindow(v_Process.MainWindowHandle);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Set the statis bar text for the current Revit session
        /// </summary>
        /// <param name="text">Text to display on the status bar</param>
        internal static void SetStatusBarText(string text)
        {
            // Searches the direct children of Revit's main window for the common-control status
            // bar class with an empty title; if none is found, nothing changes.
            var handle = FindWindowEx(baseLess.GetMainWindowHandle(RevitLayerGlobal.RevObj.UIApplication), IntPtr.Zero, "msctls_statusbar32", "");

            if (handle != IntPtr.Zero)
            {
                SetWindowText(handle, text);
            }
        }

        public static void SetCertificatePolicy()
        {
            // Adds to, rather than replaces, the process-wide callback, so each call registers the
            // handler again.
            ServicePointManager.ServerCertificateValidationCallback
                += RemoteCertificateValidate;
        }

        private static bool RemoteCertificateValidate(
           object sender, X509Certificate cert,
            X509Chain chain, SslPolicyErrors error)
        {
            // Accepts a server certificate only when SslPolicyErrors reports no error at all.
            return error == SslPolicyErrors.None;
        }


        /// Get the handle of the Main window of this process.
        public static IntPtr GetMainWindowHandle()
        {
            // Returns the current process's main window handle, which is zero when the process has
            // no main window.
            Process p = Process.GetCurrentProcess();
            return p.MainWindowHandle;
        }


        /// convert IntPtr to IWin32Window
        public static IWin32Window GetMainWindow()
        {
            return new WindowWrapper(GetMainWindowHandle());
        }

        /// <summary>
        /// Lets a raw handle act as an IWin32Window owner, for example for dialogs shown over the
        /// main window; the setter is protected, so only subclasses can change it.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }

            public IntPtr Handle
            {
                get { return _hwnd; }
                protected set{ _hwnd = value; }
            }
            private IntPtr _hwnd;
        }

        #endregion // Support Methods
    }
}
