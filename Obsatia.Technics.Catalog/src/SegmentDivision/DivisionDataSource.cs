/*
 * Builds one Division for each registry subkey found under a pipe system and shape, reading
 * through cgaRegistry below its root key. Each call reads the registry again, and failures produce
 * an empty or partly filled result instead of an error.
 */
using System.Collections.Specialized;
using Obsatia.Technics.W32;

namespace Obsatia.Technics.Catalog.SegmentDivision
{
    /// <summary>
    /// Reads the divisions stored for a pipe system: the registry key
    /// Divisions\&lt;shape description&gt;\&lt;pipe system code&gt;\&lt;description&gt; holds the
    /// MinimumLength value and a StandardLengths subkey, as DivisionController saves them.
    /// </summary>
    public class DivisionDataSource
    {
        public DivisionCollection GetDivisions(string pipeSystemCode, int shapeValue)
        {
            DivisionCollection divisions = new DivisionCollection();
            // An empty or null code returns an empty collection without reading the registry.
            if (string.IsNullOrEmpty(pipeSystemCode))
                return divisions;

            ShapeDimension dimension = new ShapeDimension { ShapeValue = shapeValue };
            // The shape's Description is a key segment, so every shapeValue with the same shape
            // reads the same key.
            string codeKey = "Divisions\\" + dimension.GetShape().Description + "\\" + pipeSystemCode;
            string[] descriptions = cgaRegistry.GetSubKeys(codeKey);
            // GetSubKeys gives null when the key is missing, and this becomes an empty collection.
            if (descriptions == null)
                return divisions;

            foreach (string description in descriptions)
            {
                string mainKey = codeKey + "\\" + description;
                Division division = new Division();
                division.Code = pipeSystemCode;
                division.Description = description;
                division.Dimension = dimension;

                double minimumLength;
                // Because of the default "0", a missing value gives a MinimumLength of 0; only
                // text that does not parse leaves MinimumLength null.
                if (double.TryParse(cgaRegistry.GetRegValue(mainKey, "MinimumLength", "0"), out minimumLength))
                    division.MinimumLength = new StandardLength(minimumLength);

                division.StandardLengths = new StandardLengthCollection();
                // GetRegEnumKey returns an empty collection for a missing key, so StandardLengths
                // may stay empty but is never null.
                System.Collections.Specialized.NameValueCollection values = cgaRegistry.GetRegEnumKey(mainKey + "\\StandardLengths");
                for (int i = 0; i < values.Count; i++)
                {
                    double standardLength;
                    // Values are parsed with the current culture; entries that do not parse are
                    // skipped without notice.
                    if (double.TryParse(values[i], out standardLength))
                        division.StandardLengths.Add(standardLength);
                }
                divisions.Add(division);
            }
            return divisions;
        }
    }
}
