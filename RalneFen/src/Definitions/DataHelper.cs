/*
 * Static helpers that convert between images and byte arrays and build a DataColumn. Outgoing
 * image bytes are GIF, and incoming bytes are decoded by whatever format the stream holds. A
 * private routine wraps raw 24-bit pixel data in a bitmap and encodes it as JPEG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace RalneFen.Definitions
{
    public static class DataHelper
    {
        //Convert to Gif image
        public static Image ByteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);
            // Image.FromStream needs its stream kept open while the image lives, so the stream
            // is not disposed here and stays open for the returned image.
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Null input returns null; otherwise the image is encoded as GIF whatever its source
        /// format.
        /// </summary>
        public static byte[] ImageToByteArray(System.Drawing.Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                if (imageIn == null)
                { return null; }
                imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                return ms.ToArray();
            }
        }
        private static byte[] ConvertBytestoJpegBytes(byte[] pixels24bpp, int W, int H)
        {
            GCHandle GCH = GCHandle.Alloc(pixels24bpp, GCHandleType.Pinned);
            IntPtr ptrPixels = GCH.AddrOfPinnedObject();
            // Each row is padded to a multiple of 4 bytes. For W = 10, (240 + 31) / 32 = 8, and 8
            // * 4 gives a 32-byte stride against 30 bytes of pixels, so pixels24bpp must hold at
            // least ImgStride * H bytes.
            int ImgStride = ((24 * W + 31) / 32) * 4;
            Bitmap bmp24bpp = new Bitmap(W, H, ImgStride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, ptrPixels);
            MemoryStream ms = new MemoryStream();
            bmp24bpp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            GCH.Free();
            return ms.ToArray();
        }




        /// <summary>
        /// MaxLength is applied only to string columns; columns of other types keep the DataColumn
        /// default.
        /// </summary>
        internal static System.Data.DataColumn newDataColumn(string columnName, Type type, int maxLength, Boolean allowNullValue)
        {
            using (System.Data.DataColumn dataColumn = new System.Data.DataColumn(columnName, type))
            {
                dataColumn.AllowDBNull = allowNullValue;
                if (type == typeof(string))
                {
                    dataColumn.MaxLength = maxLength;
                }
                return dataColumn;
            }
        }
    }
}
