using Obsatia.Technics.Catalog;
using Obsatia.Technics.Util.UnitConversion;
using System;

namespace GARDENIA.Flexline.XData
{
    public static class LWPartHelper
    {
        /// <summary>
        /// Deserialize the string to return a LWPart object
        /// </summary>
        /// <param name="lwPartJSON">The JSON to be deserialized.</param>
        /// <returns>The populated LWPart object.</returns>
        public static LWPart GetLWPartForJSON(string lwPartJSON)
        {
            LWPart part = null;
            if (String.IsNullOrEmpty(lwPartJSON))
                return part;

            // Malformed JSON throws a Newtonsoft exception here; it is not caught.
            part = Newtonsoft.Json.JsonConvert.DeserializeObject<LWPart>(lwPartJSON);
            return part;
        }

        /// <summary>
        /// Deserializes the JSON to LWPart, converts to Part and returns the converted object
        /// </summary>
        /// <param name="lwPartJSON">The JSON to be deserialized</param>
        /// <returns>a populated Part object</returns>
        public static Part GetPartForLWPartJSON(string lwPartJSON)
        {
            // Returns null for null or empty input and when the JSON deserializes to null, such as
            // the literal "null".
            Part part = null;
            LWPart lwPart = GetLWPartForJSON(lwPartJSON);
            if (lwPart == null)
                return part;
            part = lwPart.ToPart();
            return part;
        }
    }
}
