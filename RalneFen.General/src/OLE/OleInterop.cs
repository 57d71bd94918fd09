/*
 * Declares the ole32 structured storage call and the COM interfaces for opening a file's property
 * sets, and wraps one opened set. A caller opens the file with NativeMethods.StgOpenStorageEx to
 * get an IPropertySetStorage, hands it with a format id to PropertyStorage, reads through its
 * Storage interface, and disposes the wrapper to release the COM object. The flag enums and
 * structs mirror the native values and layouts these calls expect.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace RalneFen.General.OLE
{
    // Plain interop declarations of Windows OLE structured storage (ole32), used by the NativeMethods
    // of several parts and by PropertySetStorage. Windows OLE storage itself is not rebuilt: off
    // Windows the ole32 calls fail and the callers' own error handling applies.

    [Flags]
    public enum STGM : int
    {
        /// <summary>
        /// Access, sharing and creation bits are combined with |; DIRECT, READ and FAILIFTHERE are
        /// all 0, so they apply when no other bit of their group is set, and a HasFlag test for
        /// them always succeeds.
        /// </summary>
        STGM_DIRECT = 0x00000000,
        STGM_TRANSACTED = 0x00010000,
        STGM_SIMPLE = 0x08000000,
        STGM_READ = 0x00000000,
        /// <summary>
        /// WRITE and READWRITE are exclusive values in the low bits, not flags to add together:
        /// WRITE | READWRITE gives 3.
        /// </summary>
        STGM_WRITE = 0x00000001,
        STGM_READWRITE = 0x00000002,
        /// <summary>
        /// Sharing modes are values in the 0x10 to 0x40 range, so pick one: DENY_NONE | EXCLUSIVE
        /// gives 0x50, which is none of them.
        /// </summary>
        STGM_SHARE_DENY_NONE = 0x00000040,
        STGM_SHARE_DENY_READ = 0x00000030,
        STGM_SHARE_DENY_WRITE = 0x00000020,
        STGM_SHARE_EXCLUSIVE = 0x00000010,
        STGM_PRIORITY = 0x00040000,
        STGM_DELETEONRELEASE = 0x04000000,
        STGM_NOSCRATCH = 0x00100000,
        STGM_CREATE = 0x00001000,
        STGM_CONVERT = 0x00020000,
        STGM_FAILIFTHERE = 0x00000000,
        STGM_NOSNAPSHOT = 0x00200000,
        STGM_DIRECT_SWMR = 0x00400000
    }

    /// <summary>
    /// STORAGE and DOCUMENT share 0, so a value of 0 reads back as either name.
    /// </summary>
    public enum STGFMT : int
    {
        STGFMT_STORAGE = 0,
        STGFMT_NATIVE = 1,
        STGFMT_FILE = 3,
        STGFMT_ANY = 4,
        STGFMT_DOCFILE = 5,
        STGFMT_DOCUMENT = 0
    }

    /// <summary>
    /// Sequential layout copies the native struct; hMF is a handle, so the struct is 16 bytes in a
    /// 32-bit process and 24 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct METAFILEPICT
    {
        public int mm;
        public int xExt;
        public int yExt;
        public IntPtr hMF;
    }

    /// <summary>
    /// Filled by IPropertyStorage.Stat; field order and types must match the native struct, because
    /// it is copied field by field in sequence.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct STATPROPSETSTG
    {
        public Guid fmtid;
        public Guid clsid;
        public uint grfFlags;
        public System.Runtime.InteropServices.ComTypes.FILETIME mtime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ctime;
        public System.Runtime.InteropServices.ComTypes.FILETIME atime;
        public uint dwOSVersion;
    }

    /// <summary>
    /// Methods are called through the COM vtable in declaration order, so reordering or removing
    /// one shifts every call after it; without PreserveSig, a failing HRESULT comes back as an
    /// exception.
    /// </summary>
    [ComImport, Guid("0000000b-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage
    {
        void CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode, int reserved1, int reserved2, out IStream ppstm);
        void OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, STGM grfMode, int reserved2, out IStream ppstm);
        void CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode, int reserved1, int reserved2, out IStorage ppstg);
        void OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, int reserved, out IStorage ppstg);
        void CopyTo(int ciidExclude, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgiidExclude, IntPtr snbExclude, IStorage pstgDest);
        void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, int grfFlags);
        void Commit(int grfCommitFlags);
        void Revert();
        void EnumElements(int reserved1, IntPtr reserved2, int reserved3, out IntPtr ppenum);
        void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
        void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);
        void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, ref System.Runtime.InteropServices.ComTypes.FILETIME pctime, ref System.Runtime.InteropServices.ComTypes.FILETIME patime, ref System.Runtime.InteropServices.ComTypes.FILETIME pmtime);
        void SetClass(ref Guid clsid);
        void SetStateBits(int grfStateBits, int grfMask);
        void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag);
    }

    [ComImport, Guid("00000138-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPropertyStorage
    {
        /// <summary>
        /// These return the raw HRESULT, which the caller must check; the IntPtr arguments are
        /// arrays the caller marshals itself.
        /// </summary>
        [PreserveSig] int ReadMultiple(uint cpspec, IntPtr rgpspec, IntPtr rgpropvar);
        [PreserveSig] int WriteMultiple(uint cpspec, IntPtr rgpspec, IntPtr rgpropvar, uint propidNameFirst);
        [PreserveSig] int DeleteMultiple(uint cpspec, IntPtr rgpspec);
        [PreserveSig] int ReadPropertyNames(uint cpropid, [MarshalAs(UnmanagedType.LPArray)] uint[] rgpropid, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] rglpwstrName);
        [PreserveSig] int WritePropertyNames(uint cpropid, [MarshalAs(UnmanagedType.LPArray)] uint[] rgpropid, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] rglpwstrName);
        [PreserveSig] int DeletePropertyNames(uint cpropid, [MarshalAs(UnmanagedType.LPArray)] uint[] rgpropid);
        [PreserveSig] int Commit(uint grfCommitFlags);
        [PreserveSig] int Revert();
        [PreserveSig] int Enum(out IntPtr ppenum);
        [PreserveSig] int SetTimes(ref System.Runtime.InteropServices.ComTypes.FILETIME pctime, ref System.Runtime.InteropServices.ComTypes.FILETIME patime, ref System.Runtime.InteropServices.ComTypes.FILETIME pmtime);
        [PreserveSig] int SetClass(ref Guid clsid);
        [PreserveSig] int Stat(out STATPROPSETSTG pstatpsstg);
    }

    [ComImport, Guid("0000013A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPropertySetStorage
    {
        /// <summary>
        /// These also return raw HRESULTs; Open is the one PropertyStorage uses.
        /// </summary>
        [PreserveSig] int Create(ref Guid rfmtid, IntPtr pclsid, uint grfFlags, STGM grfMode, out IPropertyStorage ppprstg);
        [PreserveSig] int Open(ref Guid rfmtid, STGM grfMode, out IPropertyStorage ppprstg);
        [PreserveSig] int Delete(ref Guid rfmtid);
        [PreserveSig] int Enum(out IntPtr ppenum);
    }

    /// <summary>
    /// One property set (fmtid) of a storage file, opened for reading; null when the storage could
    /// not be opened.
    /// </summary>
    public class PropertyStorage : IDisposable
    {
        /// <summary>
        /// Stays null when the constructor gets no property set storage, and again after Dispose.
        /// </summary>
        private IPropertyStorage _propertyStorage;

        public PropertyStorage(IPropertySetStorage propertySetStorage, Guid fmtid)
        {
            if (propertySetStorage != null)
            {
                // Opens the set read-only and exclusive; a failing HRESULT becomes an exception,
                // so with a non-null storage the constructor either yields an opened set or
                // throws.
                int hr = propertySetStorage.Open(ref fmtid, STGM.STGM_READ | STGM.STGM_SHARE_EXCLUSIVE, out _propertyStorage);
                if (hr != 0) Marshal.ThrowExceptionForHR(hr);
            }
        }

        public IPropertyStorage Storage
        {
            get { return _propertyStorage; }
        }

        public void Dispose()
        {
            if (_propertyStorage != null)
            {
                // Releasing the object and then clearing the field makes a second Dispose do
                // nothing.
                Marshal.ReleaseComObject(_propertyStorage);
                _propertyStorage = null;
            }
        }
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// Returns the HRESULT as an int; riid names the interface wanted, which must be
        /// IPropertySetStorage's for the typed out parameter to work. The file name goes as a wide
        /// string despite CharSet.Ansi because of its own MarshalAs.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern int StgOpenStorageEx([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode, STGFMT stgfmt, int grfAttrs, int pStgOptions, IntPtr reserved, ref Guid riid, out IPropertySetStorage ppObjectOpen);
    }
}
