using Autodesk.Revit.DB;
using RalneFen.ExtensibleStorage;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Provides methods to work with extensible storage helpers
    /// </summary>
    public static class ESDataHelper
    {
        /// <summary>
        /// sets the data container data
        /// </summary>
        /// <param name="element">the element</param>
        /// <param name="fieldValue">the filed value</param>
        /// <returns>the success</returns>
        public static bool SetDataContainerData(Element element, string fieldValue)
        {
            // Writes the string to the data-container field of the eStorageMEP schema; the caller
            // needs an open transaction for this model change.
            return eStorageMEP.SetStringData(element, eStorageMEP.DataContainerGuid, eStorageMEP.FieldDataContainer, fieldValue);
        }

        /// <summary>
        /// gets the data container data
        /// </summary>
        /// <param name="element">the element</param>
        /// <returns>the data</returns>
        public static string GetDataContainerData(Element element)
        {
            // Reads the same schema and field that SetDataContainerData writes to.
            return eStorageMEP.GetStringData(element, eStorageMEP.DataContainerGuid, eStorageMEP.FieldDataContainer);
        }
    }
}
