using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace RalneFen.IO
{
    public class IniEditor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="path">Path to the inifile</param>
        public IniEditor(string path)
        {
            // The path must exist up front, because the profile write calls would otherwise create
            // the file.
            if (!File.Exists(path))
                throw new FileNotFoundException(path + " does not exist", path);
            m_path = path;
        }

        /// <summary>
        /// Get the value associated with a section and key in the selected inifile
        /// </summary>
        /// <param name="appName">Name of the section to get the value for</param>
        /// <param name="keyName">Key within the section to get the value for</param>
        /// <param name="defaultValue">Default value to return</param>
        /// <returns>The value associated with appName and keyName</returns>
        public string GetValue(string appName, string keyName, string defaultValue)
        {
            var sb = new StringBuilder(m_BufferSize);
            // The value is cut to 511 characters, since the 512 buffer includes the terminator;
            // defaultValue comes back when the key is missing.
            NativeMethods.GetPrivateProfileString(appName, keyName, defaultValue, sb, (uint)m_BufferSize, m_path);
            return sb.ToString();
        }
        
        public bool GetSection(string appName, out string[] section)
        {
            var success = false;
            section = null;

            // Allocate some unmanaged RAM large enough for string values.
            var ptr = Marshal.AllocCoTaskMem(m_MaxBufferSize * 2);

            var nReturn = NativeMethods.GetPrivateProfileSection(appName, ptr, m_MaxBufferSize, m_path);
            // 32765, two less than the buffer size, is what the call returns when the section did
            // not fit; 0 means the section is missing or empty.
            if (nReturn != 32765 && nReturn != 0)
            {
                // Copy the unmanaged into managed memory, then split along null characters.
                var buffer = Marshal.PtrToStringUni(ptr, (int)nReturn - 1);
                section = buffer.Split('\0');
                success = true;
            }
            // Release the unmanaged memory.
            Marshal.FreeCoTaskMem(ptr);
            
            return success;
        }

        /// <summary>
        /// Write a value to the selected inifile
        /// </summary>
        /// <param name="appName">Name of the section to make change in</param>
        /// <param name="keyName">Name of the key to change the value for</param>
        /// <param name="value">Value to be stored</param>
        /// <returns>True if success, false if not</returns>
        public bool WriteValue(string appName, string keyName, string value)
        {            
           return NativeMethods.WritePrivateProfileString(appName, keyName, value, m_path);
        }

        public bool WriteSection(string appName, string[] value)
        {
            if (value == null || value.Length == 0)
                return false;

            // Each entry ends in a null and marshalling adds one more, giving the double-null
            // terminated block the call expects; null or empty input writes nothing.
            return WriteSection(appName, string.Join("\0", value) + "\0");
        }


        public bool WriteSection(string appName, string value)
        {
            return NativeMethods.WritePrivateProfileSection(appName, value, m_path);
            
        }

        internal static class NativeMethods
        {
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            internal static extern uint GetPrivateProfileString(string lpAppName,
                                                                string lpKeyName,
                                                                string lpDefault,
                                                                StringBuilder lpReturnedString,
                                                                uint nSize,
                                                                string lpFileName);
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection", CharSet = CharSet.Unicode)]
            [return: MarshalAs(UnmanagedType.U4)]
            internal static extern uint GetPrivateProfileSection(
                [In, MarshalAs(UnmanagedType.LPTStr)] string lpAppName,
                [In] IntPtr lpReturnedString,
                [In, MarshalAs(UnmanagedType.U4)] uint nSize,
                [In, MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            internal static extern bool WritePrivateProfileString(string lpAppName,
                                                                  string lpKeyName,
                                                                  string lpString,
                                                                  string lpFileName);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            internal static extern bool WritePrivateProfileSection(
                [MarshalAs(UnmanagedType.LPTStr)] string lpAppName,
                [MarshalAs(UnmanagedType.LPWStr)] string lpString,
                [MarshalAs(UnmanagedType.LPTStr)] string lpFileName);
        }

        private string m_path;
        private const int m_BufferSize = 512;
        private const int m_MaxBufferSize = 32767;
    }
}
