/*
 * Gathers Win32 imports for OLE structured storage, metafile conversion and window handling, plus
 * small helpers built on them. The helpers bring a matching browser window to the front, write to
 * the host's status bar, reject TLS certificates with any policy error, and wrap the process's
 * main window handle as a WinForms owner. The helpers are independent of each other; the only
 * shared state is the callback added to the process-wide ServicePointManager.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using RalneFen.General.OLE;
using RalneFen.RevitLayer;

namespace RalneFen.CADConversion;

internal static class NativeMethods
{
    #region DLLImport

    [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
    internal static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

    [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
    internal static extern int StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority,
        STGM grfMode, IntPtr snbExclude, int reserved, out IStorage ppstgOpen);

    [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
    internal static extern int StgOpenStorageEx([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode,
        STGFMT stgfmt, int grfAttrs, int pStgOptions, IntPtr reserved, ref Guid riid,
        out IPropertySetStorage ppObjectOpen);

    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
    internal static extern IntPtr SetEnhMetaFileBits(int cbBuffer, IntPtr lpData);

    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
    internal static extern IntPtr SetMetaFileBitsEx(int nSize, IntPtr lpData);

    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
    internal static extern IntPtr SetWinMetaFileBits(int cbBuffer, IntPtr lpbBuffer, IntPtr hdcRef, ref METAFILEPICT lpmfp);

    [DllImport("USER32.DLL", 
        CallingConvention = CallingConvention.StdCall)]
    internal static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    internal static extern int SetWindowText(IntPtr hWnd, string lpString);

    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

    #endregion

    /// <summary>
    /// Scans every running process for a main window title containing name. It only counts one
    /// whose process name contains IEXPLORE, CHROME or FIREFOX, compared in upper case. The first
    /// such process is brought to the foreground and true is returned; otherwise false.
    /// </summary>
    internal static bool IsProcessOpen(string name)
    {
        foreach (Process clsProcess in Process.GetProcesses())
        {
            if (clsProcess.MainWindowTitle.Contains(name))
            {
                if (clsProcess.ProcessName.ToUpperInvariant().Contains("IEXPLORE") ||
                    clsProcess.ProcessName.ToUpperInvariant().Contains("CHROME") ||
                    clsProcess.ProcessName.ToUpperInvariant().Contains("FIREFOX"))
                {
                    NativeMethods.SetForegroundWindow(clsProcess.MainWindowHandle);
                    return true;
                }
            }
        }
        return false;
    }

    internal static void SetStatusBarText(string text)
    {
        // Looks under the Revit main window for the first child of class msctls_statusbar32 with
        // an empty title; if none is found the text is silently not shown.
        IntPtr hwnd = FindWindowEx(baseLess.GetMainWindowHandle(RevitLayerGlobal.RevObj.UIApplication), IntPtr.Zero, "msctls_statusbar32", "");
        if (hwnd != IntPtr.Zero)
        {
            SetWindowText(hwnd, text);
        }

    }

    public static void SetCertificatePolicy()
    {
        // The callback is added to a process-wide delegate, so it applies to every later HTTPS
        // request in the process, and each call adds it once more.
        ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
    }
    /// <summary>
    /// Accepts a server certificate only when there are no policy errors; otherwise it writes the
    /// error to the console and rejects it.
    /// </summary>
    static bool RemoteCertificateValidate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
    {
        if (error != SslPolicyErrors.None)
        {
            System.Console.WriteLine("Warning, certificate rejected: " + error);
            return false;
        }
        return true;
    }

    public static IntPtr GetMainWindowHandle()
    {
        // This is the current process's main window handle, which is IntPtr.Zero when the process
        // has no main window.
        return System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
    }

    public static IWin32Window GetMainWindow()
    {
        return new WindowWrapper(NativeMethods.GetMainWindowHandle());
    }

    /// <summary>
    /// Minimal IWin32Window over a raw handle, so a native window can be passed as owner to
    /// WinForms dialogs.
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
