using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace RalneFen.Content
{
    static partial class IOHelper
    {
        /// <summary>
        /// The parameter columns of a Revit type catalog (the header line after its first, empty cell),
        /// separated by ';'; empty when the file is missing or has no header.
        /// </summary>
        public static string GetColumnsfromtxt(string typeCatalogFile)
        {
            if (!File.Exists(typeCatalogFile))
            {
                return string.Empty;
            }
            string header = File.ReadLines(typeCatalogFile).FirstOrDefault() ?? string.Empty;
            return string.Join(";", header.Split(',').Skip(1).Select(column => column.Trim()).Where(column => column.Length > 0));
        }

        /// <summary>
        /// The type names of a Revit type catalog: the first cell of each line after the header.
        /// </summary>
        public static Collection<string> GetTypesfromtxt(string typeCatalogFile)
        {
            Collection<string> types = new Collection<string>();
            if (!File.Exists(typeCatalogFile))
            {
                return types;
            }
            foreach (string line in File.ReadLines(typeCatalogFile).Skip(1).Where(l => l.Trim().Length > 0))
            {
                types.Add(line.Split(',')[0].Trim().Trim('"'));
            }
            return types;
        }
    }
}
