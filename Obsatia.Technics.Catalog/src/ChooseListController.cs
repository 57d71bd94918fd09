using System.Data.OleDb;

namespace Obsatia.Technics.Catalog
{
    public class ChooseListController
    {
        /// <summary>
        /// This function retrives a ChooseList contining a NameValueCollection if possible.
        /// </summary>
        /// <param name="code">Unique where parameter.</param>
        /// <returns>Returns a chooselist with a NameValueCollection, if no records are found in the database, the ChooseList will contain an empty NameValueCollection.</returns>
        public ChooseList getChooseList(string code)
        {
            // The one code is used both as the property name code and as the list code.
            return m_catalogData.GetChooseList(code, code);
        }

        public ChooseList getChooseList(string propertyNameCode, string listCode)
        {
            return m_catalogData.GetChooseList(propertyNameCode, listCode);
        }


        public ChooseList getChooseList(string propertyNameCode, int listId)
        {
            return m_catalogData.GetChooseList(propertyNameCode, listId);
        }

        /// <summary>
        /// Each controller creates its own source, so sources are not shared between controllers.
        /// </summary>
        CatalogDatabaseSource m_catalogData = new CatalogDatabaseSource();
    }
}
