using System.Collections.Generic;
using Autodesk.Revit.DB;
using Obsatia.Technics.Catalog;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Builds a name/id list of pipe materials, keeping the first element for each name.
    /// </summary>
    public class MaterialController
    {
        /// <summary>
        /// Get the available pipe material types in the document.
        /// </summary>
        /// <param name="document">The document being worked on.</param>
        /// <returns>NameValueCollection with all material types.</returns>
        public static NameValueCollection GetAvailablePipeMaterialTypes(Document document)
        {
            NameValueCollection materialTypes = new NameValueCollection();

            DBClasses dbClasses = new DBClasses(document);
            List<Element> materials = dbClasses.GetAllPipeMaterials();

            foreach (Element materialType in materials)
            {
                // Duplicate names are skipped, so a later material with the same name never
                // appears in the list.
                if (!materialTypes.Contains(materialType.Name))
                {
                    // The id is kept as its integer value, so callers must turn it back into an
                    // ElementId to use it.
                    NameValue item = new NameValue(materialType.Name, materialType.Id.IntegerValue);
                    materialTypes.Add(item);
                }
            }

            return materialTypes;
        }
    }
}
