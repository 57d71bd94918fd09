/*
 * Collects the Win32 entry points and small window helpers that the user-content module calls
 * directly. The ole32 declarations open structured-storage files and their property sets. The
 * gdi32 ones turn raw byte buffers into metafile handles, and the user32 ones act on other
 * windows. IsProcessOpen and SetStatusBarText are managed helpers built on those user32 calls, and
 * GetMainWindow wraps the current process's main window as an IWin32Window. SetCertificatePolicy
 * hooks a validation callback into the process-wide HTTPS settings.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Autodesk.Revit.DB.ExtensibleStorage;
using RalneFen.General.OLE;
using RalneFen.RevitLayer;

namespace RalneFen.UserContent
{
    internal static class NativeMethods
    {
        /// <summary>
        /// The ole32 functions return HRESULT values as int, so callers must test the number rather
        /// than catch exceptions. The STGM, STGFMT and interface types come from
        /// RalneFen.General.OLE.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern int StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, int reserved, out IStorage ppstgOpen);

        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern int StgOpenStorageEx([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode, STGFMT stgfmt, int grfAttrs, int pStgOptions, IntPtr reserved, [In] ref Guid riid, out IPropertySetStorage ppObjectOpen);

        /// <summary>
        /// Each gdi32 call builds a metafile handle from the given count of bytes at the unmanaged
        /// pointer and returns IntPtr.Zero when it fails.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr SetEnhMetaFileBits(int cbBuffer, IntPtr lpData);

        [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr SetMetaFileBitsEx(int nSize, IntPtr lpData);

        [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr SetWinMetaFileBits(int cbBuffer, IntPtr lpbBuffer, IntPtr hdcRef, ref METAFILEPICT lpmfp);

        [DllImport("USER32.DLL")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern int SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Scans every running process and reports whether a browser window whose title contains
        /// the given text is open. Title matching is case-sensitive, and the first match is brought
        /// to the front.
        /// </summary>
        internal static bool IsProcessOpen(string name)
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                if (process.MainWindowTitle.Contains(name))
                {
                    // Only processes whose name contains IEXPLORE, CHROME or FIREFOX count. The
                    // name is upper-cased before the check, so any casing of the process name
                    // matches.
                    if ((process.ProcessName.ToUpperInvariant().Contains("IEXPLORE")
                        || process.ProcessName.ToUpperInvariant().Contains("CHROME")
                        || process.ProcessName.ToUpperInvariant().Contains("FIREFOX")))
                    {
                        SetForegroundWindow(process.MainWindowHandle);
                        return true;
                    }
                }
            }
            return false;
        }

        internal static void SetStatusBarText(string text)
        {
            IntPtr mainWindowHandle = RevitLayer.baseLess.GetMainWindowHandle(RevitLayerGlobal.RevObj.UIApplication);
            // Looks for the first child of the Revit main window with the common-controls status
            // bar class; when none is found, the text is not shown and nothing is reported.
            IntPtr ptr2 = FindWindowEx(mainWindowHandle, IntPtr.Zero, "msctls_statusbar32", "");
            if (ptr2 != IntPtr.Zero)
            {
                SetWindowText(ptr2, text);
            }
        }

        #region certificate
        /// <summary>
        /// Registers a certificate validation callback for https connections
        /// </summary>
        public static void SetCertificatePolicy()
        {
            // The handler is added to the process-wide ServicePointManager callback, so it affects
            // every HTTPS request made through that stack, and each call adds it once more.
            ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
        }

        /// <summary>
        /// Remote Certificate Validate Function
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="cert">X509Certificate</param>
        /// <param name="chain">X509Chain</param>
        /// <param name="error">SslPolicyErrors</param>
        /// <returns>boolean</returns>
        private static bool RemoteCertificateValidate(object sender, X509Certificate cert,
        X509Chain chain, SslPolicyErrors error)
        {
            // Accepts the server certificate only when the platform reported no SSL policy error
            // of any kind.
            return error == SslPolicyErrors.None;
        }
        #endregion certificate

        /// <summary>
        /// Main won object
        /// </summary>
        /// <returns></returns>
        public static IntPtr GetMainWindowHandle()
        {
            // Returns IntPtr.Zero when the current process has no main window.
            return Process.GetCurrentProcess().MainWindowHandle;
        }

        /// <summary>
        /// Main Window (HWND) as an IWin32Window object
        /// </summary>
        /// <returns></returns>
        public static IWin32Window GetMainWindow()
        {
            return (new WindowWrapper(GetMainWindowHandle()));
        }
        /// <summary>
        /// Adapts a raw window handle to IWin32Window so it can be passed as the owner of WinForms
        /// dialogs and message boxes.
        /// </summary>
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
}
