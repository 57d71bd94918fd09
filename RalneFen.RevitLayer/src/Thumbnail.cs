/*
 * Opens the file as OLE structured storage, reads the whole preview stream into memory, finds the
 * first PNG signature in it and writes everything from there to the end into a .png of the same
 * name. The COM storage and stream are released with Marshal.ReleaseComObject. Any exception is
 * logged under the "RalneFen" app and turns into a null result, as do a storage that will not open
 * and a stream with no signature.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using RalneFen.General.OLE;
using STGM = RalneFen.General.OLE.STGM;

namespace RalneFen.RevitLayer
{
    using Logging = RalneFen.Logging.Logging;

    /// <summary>
    /// Saves the preview picture Revit keeps in a saved .rfa/.rvt (the PNG inside the "RevitPreview4.0"
    /// stream of the file's OLE structured storage) as a .png beside the file. Windows' ole32 opens the
    /// storage; where it cannot, nothing is written and the failure is logged.
    /// </summary>
    public static class Thumbnail
    {
        private const string PreviewStreamName = "RevitPreview4.0";
        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        /// <summary>
        /// Forwards to ExtractPNG, so it too returns the .png path or null.
        /// </summary>
        public static string Extract(string fileName)
        {
            return ExtractPNG(fileName);
        }

        /// <summary>Returns the path of the written .png, or null.</summary>
        public static string ExtractPNG(string fileName)
        {
            IStorage storage = null;
            try
            {
                // A nonzero HRESULT or a null storage object ends the method with null and no log
                // entry. STGM_SHARE_DENY_WRITE still lets other readers keep the file open.
                if (NativeMethods.StgOpenStorage(fileName, null, STGM.STGM_READ | STGM.STGM_SHARE_DENY_WRITE, IntPtr.Zero, 0, out storage) != 0 || storage == null)
                {
                    return null;
                }

                IStream stream;
                storage.OpenStream(PreviewStreamName, IntPtr.Zero, STGM.STGM_READ | STGM.STGM_SHARE_EXCLUSIVE, 0, out stream);
                byte[] data = ReadAll(stream);
                Marshal.ReleaseComObject(stream);

                int start = IndexOf(data, PngSignature);
                if (start < 0)
                {
                    return null;
                }

                // The .png goes beside the source with only the extension changed, e.g. Door.rfa
                // becomes Door.png. File.Create overwrites an existing file of that name.
                string pngName = Path.ChangeExtension(fileName, ".png");
                using (FileStream fileStream = File.Create(pngName))
                {
                    fileStream.Write(data, start, data.Length - start);
                }
                return pngName;
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                return null;
            }
            finally
            {
                // Runs on every path, including the early null returns, so the storage is released
                // whichever way the method leaves.
                if (storage != null)
                {
                    Marshal.ReleaseComObject(storage);
                }
            }
        }

        private static byte[] ReadAll(IStream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                byte[] buffer = new byte[4096];
                // IStream.Read reports the byte count through a pointer, so four bytes of
                // unmanaged memory hold it; they are freed in finally.
                IntPtr readPointer = Marshal.AllocHGlobal(sizeof(int));
                try
                {
                    while (true)
                    {
                        stream.Read(buffer, buffer.Length, readPointer);
                        int read = Marshal.ReadInt32(readPointer);
                        // A read of zero bytes marks the end of the stream.
                        if (read <= 0)
                        {
                            break;
                        }
                        memoryStream.Write(buffer, 0, read);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(readPointer);
                }
                return memoryStream.ToArray();
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern)
        {
            // A plain scan, one position at a time. When data is shorter than the pattern the loop
            // never runs and -1 comes back.
            for (int i = 0; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
