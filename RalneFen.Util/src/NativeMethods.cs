/*
 * Declares Win32 kernel32 bindings for reading and writing values in INI-style profile files,
 * keyed by section name, key name and file path.
 */
using System;
using System.Runtime.InteropServices;

namespace RalneFen.Util
{
    internal static class NativeMethods
    {


        /// <summary>
        /// The caller passes a char buffer of nSize characters, which the call fills; the return
        /// value is the number of characters copied, not counting the terminating null.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern Int32 GetPrivateProfileString(string lpAppName, string lpKeyName
                                    , string lpDefault, [In][Out] Char[] lpReturnString, Int32 nSize, string lpFilename);

        /// <summary>
        /// Returns false if the write fails.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        internal static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName
                                    , string val, string lpFilename);
    }
}
