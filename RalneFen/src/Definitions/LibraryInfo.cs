using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Converts Bitmap values to and from Base64 encoded PNG strings in Json
    /// </summary>
    public class JsonImageConverter : JsonConverter
    {
        /// <summary>
        /// Only exactly Bitmap matches. Image and other subclasses are not handled by this
        /// converter.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Bitmap);
        }
        /// <summary>
        /// Read from Json to typified Bitmap
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="objectType"></param>
        /// <param name="existingValue"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The token must be a Base64 string. A null or non-string token throws here.
            System.Byte[] bytes = Convert.FromBase64String((String)reader.Value);

            // The stream is not disposed, because GDI+ needs it kept alive for as long as the
            // image exists.
            return (Bitmap)(Image.FromStream(new System.IO.MemoryStream(bytes)));
        }
        /// <summary>
        /// Write typified Bitmap field to Json
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var image = (Bitmap)value;
            // The image is saved as PNG, whatever its original format was. A round trip therefore
            // returns a PNG-encoded bitmap.
            var ms = new System.IO.MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            writer.WriteValue(Convert.ToBase64String(ms.ToArray()));
        }
    }
    /// <summary>
    /// Wrapper for a list of libraries. The list starts empty.
    /// </summary>
    public class LibraryObject
    {
        public List<LibraryInfo> Libraries { get; set; }
        public LibraryObject()
        {
            this.Libraries = new List<LibraryInfo>();
        }
    }
    /// <summary>
    /// Used to contain Library Information (from Backoffice)
    /// </summary>
    public class LibraryInfo
    {
        /// <summary>
        /// Library Identifier in GUID format
        /// </summary>
        public string LibraryID { get; set; }        
        /// <summary>
        /// Library Human Readble Name to show to the user
        /// </summary>
        public string LibraryName { get; set; }
        /// <summary>
        /// External link to Library Logo on webserver
        /// </summary>
        public Uri LogoUri { get; set; }
    }
}
