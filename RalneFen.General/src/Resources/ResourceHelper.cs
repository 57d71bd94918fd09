/*
 * Looks up images by name in the assembly's embedded resource set and hands them back as a WPF
 * BitmapSource, a GDI+ Bitmap or PNG bytes. A name ending in "32" selects a 32-pixel placeholder,
 * and any other name a 16-pixel one. The BitmapSource and byte-array paths first try the embedded
 * resource, then a PNG file under Global.AddinFolder\img, then the placeholder. The Bitmap path
 * skips the file step.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace RalneFen.General.Resources
{
    public static class ResourceHelper
    {
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static BitmapSource GetResourceImage(string ImageName)
        {
            int alloSize;
            // The suffix test picks only the placeholder size. For example, "Open32" falls back to
            // "Unknown32", while "Open" falls back to "Unknown16".
            if (ImageName.EndsWith("32", StringComparison.CurrentCulture))
            {
                alloSize = 32;
            }
            else
            {
                alloSize = 16;
            }

            // A new manager is built on every call. Its base name must match the embedded
            // .resources name exactly, or every lookup returns null.
            ResourceManager temp = new ResourceManager("RalneFen.General.Properties.Resources",
                                                 Assembly.GetExecutingAssembly());

            var obj = temp.GetObject(ImageName);

            // Any exception from FromFile, such as a missing file or an unreadable image, is
            // swallowed. obj then stays null, so the placeholder lookup below takes over.
            try
            {
                if (obj == null)
                {
                    obj = System.Drawing.Image.FromFile($"{Global.AddinFolder}\\img\\{ImageName}.png");
                }
            }
            catch
            {

            }
            // If the placeholder resource is also absent, obj remains null and the GetHbitmap call
            // below throws.
            if (obj == null) obj = temp.GetObject(string.Format(CultureInfo.CurrentCulture, "Unknown{0}", alloSize));

            var btmp = (System.Drawing.Bitmap)obj;
            // GetHbitmap creates a GDI bitmap handle; it is deleted once the BitmapSource has
            // been built.
            var hBitmap = btmp.GetHbitmap();
            try
            {
                // Int32Rect.Empty takes the whole bitmap, and IntPtr.Zero passes no palette. The
                // size options keep the source's pixel width and height.
                var bmpSrc = Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromWidthAndHeight(btmp.Width, btmp.Height));
                return bmpSrc;
            }
            finally
            {
                // Because this runs in finally, the GDI handle is freed even when
                // CreateBitmapSourceFromHBitmap throws.
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// No file fallback happens here. The resource object is returned directly and is null when
        /// the placeholder is missing too.
        /// </summary>
        public static System.Drawing.Bitmap GetResourceImageBitmap(string ImageName)
        {
            int alloSize;
            if (ImageName.EndsWith("32", StringComparison.CurrentCulture))
            {
                alloSize = 32;
            }
            else
            {
                alloSize = 16;
            }

            ResourceManager temp = new ResourceManager("RalneFen.General.Properties.Resources",
                                                 Assembly.GetExecutingAssembly());

            var obj = temp.GetObject(ImageName);
            if (obj == null) obj = temp.GetObject(string.Format(CultureInfo.CurrentCulture, "Unknown{0}", alloSize));
            return (System.Drawing.Bitmap)obj;
        }
        public static byte[] GetResourceImageAsByteArray(string ImageName)
        {
            int alloSize;
            if (ImageName.EndsWith("32", StringComparison.CurrentCulture))
            {
                alloSize = 32;
            }
            else
            {
                alloSize = 16;
            }

            ResourceManager temp = new ResourceManager("RalneFen.General.Properties.Resources",
                                                 Assembly.GetExecutingAssembly());

            var obj = temp.GetObject(ImageName);

            try
            {
                if (obj == null)
                {
                    obj = System.Drawing.Image.FromFile($"{Global.AddinFolder}\\img\\{ImageName}.png");
                }
            }
            catch
            {

            }
            if (obj == null) obj = temp.GetObject(string.Format(CultureInfo.CurrentCulture, "Unknown{0}", alloSize));

            var btmp = (System.Drawing.Bitmap)obj;
            System.IO.Stream stream = new System.IO.MemoryStream();
            btmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            byte[] imageByteArray = new byte[stream.Length];
            // Save leaves the position at the end of the stream, so it is rewound before the PNG
            // bytes are read into the array.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            stream.Read(imageByteArray, 0, int.Parse(stream.Length.ToString()));
            return imageByteArray;
        }
    }
}
