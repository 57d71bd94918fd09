/*
 * Wraps a few Win32 and OLE storage functions and adds window, process and TLS helpers for the
 * add-in. SetStatusBarText takes the main window handle from baseLess, finds the status bar child
 * window and rewrites its text. GetMainWindow and WindowWrapper turn a raw handle into an
 * IWin32Window that WinForms can use as an owner. SetCertificatePolicy hooks a process-wide
 * certificate check into ServicePointManager.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using Autodesk.Revit.UI;

using RalneFen.General.OLE;

namespace RalneFen.Revit20xx
{           
    internal static class NativeMethods
    {

        #region External

        /// <summary>
        /// Names reach ole32 as UTF-16 through the explicit LPWStr marshalling despite
        /// CharSet.Ansi, and the HRESULT comes back as Int32.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern Int32 StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] String pwcsName);
        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern Int32 StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] String pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, Int32 reserved, out IStorage ppstgOpen);
        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern Int32 StgOpenStorageEx([MarshalAs(UnmanagedType.LPWStr)] String pwcsName, STGM grfMode, STGFMT stgfmt, Int32 grfAttrs, Int32 pStgOptions, IntPtr reserved, ref Guid riid, out IPropertySetStorage ppObjectOpen);
        /// <summary>
        /// Returns a metafile handle built from an unmanaged buffer, or IntPtr.Zero on failure,
        /// with the cause available from Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr SetEnhMetaFileBits(Int32 cbBuffer, IntPtr lpData);
        [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr SetMetaFileBitsEx(Int32 nSize, IntPtr lpData);
        [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr SetWinMetaFileBits(Int32 cbBuffer, IntPtr lpbBuffer, IntPtr hdcRef, ref METAFILEPICT lpmfp);

        [DllImport("USER32.DLL")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
      
        #endregion

        #region Methods

        /// <summary>
        /// True only when a window title contains name and the process name contains one of the
        /// three browser names; that window is raised first. Contains is case-sensitive, so an
        /// empty name matches the first browser process found and a null name throws.
        /// </summary>
        internal static bool IsProcessOpen(String name)
        {
            foreach (Process process in Process.GetProcesses())
            {
                if (process.MainWindowTitle.Contains(name))
                {
                    if (process.ProcessName.ToUpperInvariant().Contains("IEXPLORE") || process.ProcessName.ToUpperInvariant().Contains("CHROME") || process.ProcessName.ToUpperInvariant().Contains("FIREFOX"))
                    {
                        NativeMethods.SetForegroundWindow(process.MainWindowHandle);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// FindWindowEx searches only direct children of the main window; if no status bar is found
        /// the handle is zero and the text is dropped.
        /// </summary>
        internal static void SetStatusBarText(string text, UIApplication uiApplication)
        {
            IntPtr statusbar = NativeMethods.FindWindowEx(baseLess.GetMainWindowHandle(uiApplication), IntPtr.Zero, "msctls_statusbar32", "");
            
            
            if (statusbar != IntPtr.Zero)
            {
                SetWindowText(statusbar, text);
            }
        }

        public static void SetCertificatePolicy()
        {
            // Each call adds one more handler; with several attached, the multicast delegate
            // returns the last handler's result.
            ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
        }

        /// <summary>
        /// Rejects on any SslPolicyErrors flag, such as a name mismatch or a chain problem, and
        /// writes the flags to the console.
        /// </summary>
        private static bool RemoteCertificateValidate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            if (error == SslPolicyErrors.None)
            {
                return true;
            }

            System.Console.WriteLine("Warning, certificate rejected: " + error);
            return false;
        }

        #endregion
        /// <summary>
        /// Returns IntPtr.Zero when the current process has no main window at the time of the call.
        /// </summary>
        public static IntPtr GetMainWindowHandle()
        {
            return Process.GetCurrentProcess().MainWindowHandle;
        }

        public static IWin32Window GetMainWindow()
        {
            return new WindowWrapper(NativeMethods.GetMainWindowHandle());
        }

        /// <summary>
        /// Stores the handle without checking it; only subclasses can replace it through the
        /// protected setter.
        /// </summary>
        public class WindowWrapper : System.Windows.Forms.IWin32Window
        {
            #region Fields

            private IntPtr _hwnd;
            #endregion

            #region Constructors

            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }

            #endregion
            #region IWin32Window Members

            public IntPtr Handle
            {
                get { return _hwnd; }
                protected set { _hwnd = value; }
            }
            #endregion
        }
    }

}
