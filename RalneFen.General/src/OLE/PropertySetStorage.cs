using System;
using System.Runtime.InteropServices;

namespace RalneFen.General.OLE
{
    public class PropertySetStorage : IDisposable
    {
        private IPropertySetStorage _propertySetStorage = null;

        public PropertySetStorage(string filename)
        {
            // Check if it file contains any extendedproperties

            try
            {
                var iid = new Guid("{0000013A-0000-0000-C000-000000000046}");
                // The storage is opened with exclusive sharing, so the call fails if another
                // handle has the file open.
                int hr = NativeMethods.StgOpenStorageEx(
                    filename, STGM.STGM_SHARE_EXCLUSIVE, STGFMT.STGFMT_ANY, 0, 0, IntPtr.Zero, ref iid, out _propertySetStorage);
                if (hr != 0) Marshal.ThrowExceptionForHR(hr);
                // Somehow, we need this garbage collecting (as done also in C# AND 
                // Visual Basic samples of the MSDN Library case #SCG0902260135328...)
                GC.Collect();
            }
            catch
            {
                // Any failure leaves the storage null; Open then passes null on, so callers must
                // expect an unusable PropertyStorage.
                _propertySetStorage = null;
            }
        }
        public PropertyStorage Open(Guid fmtid)
        {
            return new PropertyStorage(_propertySetStorage, fmtid);
        }

        #region IDisposable Members

        /// <summary>
        /// Only the explicit interface implements Dispose, so callers must cast to IDisposable or
        /// use a using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_propertySetStorage != null)
            {
                Marshal.ReleaseComObject(_propertySetStorage);
                _propertySetStorage = null;
            }
        }
        #endregion
    }
}
