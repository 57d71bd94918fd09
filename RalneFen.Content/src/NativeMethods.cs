/*
 * Wraps native Windows calls for the add-in: OLE structured-storage and metafile imports, window
 * helpers that bring a matching browser window to the front or write text into the host's status
 * bar, and a certificate check for HTTPS. It also exposes the current process's main window as an
 * IWin32Window for use as a dialog owner. The helpers don't depend on each other. The certificate
 * check applies only after SetCertificatePolicy has been called.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using RalneFen.General.OLE;
using RalneFen.RevitLayer;

namespace RalneFen.Content
{
	internal static class NativeMethods
	{
		[DllImport("ole32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern Int32 StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] String pwcsName);

		[DllImport("ole32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern Int32 StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] String pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, Int32 reserved, out IStorage ppstgOpen);

		[DllImport("ole32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern Int32 StgOpenStorageEx([MarshalAs(UnmanagedType.LPWStr)] String pwcsName, STGM grfMode, STGFMT stgfmt, Int32 grfAttrs, Int32 pStgOptions, IntPtr reserved, ref Guid riid, out IPropertySetStorage ppObjectOpen);

		[DllImport("gdi32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern IntPtr SetEnhMetaFileBits(Int32 cbBuffer, IntPtr lpData);

		[DllImport("gdi32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern IntPtr SetMetaFileBitsEx(Int32 nSize, IntPtr lpData);

		[DllImport("gdi32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern IntPtr SetWinMetaFileBits(Int32 cbBuffer, IntPtr lpbBuffer, IntPtr hdcRef, ref METAFILEPICT lpmfp);

		[DllImport("USER32.DLL")]
		internal static extern Boolean SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		internal static extern int SetWindowText(IntPtr hWnd, string lpString);

		[DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		/// <summary>
		/// Walks every running process and looks for a main window title that contains name, using
		/// a case-sensitive match. A process counts only if it is one of three browsers. The first
		/// match is brought to the front and true is returned. For example, a Chrome window titled
		/// "Help - Docs" matches the name "Help".
		/// </summary>
		internal static bool IsProcessOpen(string name)
		{
			foreach (Process process in Process.GetProcesses())
			{
				if (process.MainWindowTitle.Contains(name))
				{
					// Upper-casing makes the process-name test case-insensitive, unlike the title
					// test above.
					if (process.ProcessName.ToUpperInvariant().Contains("IEXPLORE") ||
						process.ProcessName.ToUpperInvariant().Contains("CHROME") ||
						process.ProcessName.ToUpperInvariant().Contains("FIREFOX"))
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
			// Searches only the direct children of the host's main window for the common status
			// bar control. If none is found, the text is dropped without error.
			IntPtr hwnd = FindWindowEx(RevitLayer.baseLess.GetMainWindowHandle(RevitLayerGlobal.RevObj.UIApplication), IntPtr.Zero, "msctls_statusbar32", "");
			if (hwnd != IntPtr.Zero)
			{
				_ = SetWindowText(hwnd, text);
			}
		}

		public static void SetCertificatePolicy()
		{
			// Because this uses +=, each call adds another handler to the process-wide callback,
			// and the handler affects later HTTPS requests made through ServicePointManager.
			ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
		}

		/// <summary>
		/// Accepts a server certificate only when there are no policy errors. Any error is logged
		/// to the console and the certificate is rejected.
		/// </summary>
		private static bool RemoteCertificateValidate(
			 object sender, X509Certificate cert,
			X509Chain chain, SslPolicyErrors error)
		{
			if (error != SslPolicyErrors.None)
			{
				Console.WriteLine("Warning, certificate rejected: " + error);
			}
			return error == SslPolicyErrors.None;
		}

		/// <summary>
		/// Gets the main window handle of the process
		/// </summary>
		/// <returns>Main window handle</returns>
		public static IntPtr GetMainWindowHandle()
		{
			// This is zero when the current process has no main window.
			return Process.GetCurrentProcess().MainWindowHandle;
		}

		/// <summary>
		/// Gets the main window as IWin32Window
		/// </summary>
		/// <returns>The IWin32Window representing the process's main window</returns>
		public static IWin32Window GetMainWindow()
		{
			return new WindowWrapper(GetMainWindowHandle());
		}

		/// <summary>
		/// Adapts a raw window handle to IWin32Window so it can be passed as the owner of a
		/// WinForms dialog.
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
