/*
 * Holds two process-wide folder paths in static fields that any code can read or replace; both
 * start as empty strings until assigned.
 */
namespace Obsatia.Technics.Catalog {
    public static class AppSettings {
        #region attributes
        private static string m_appFolder = "";
        private static string m_userFolder = "";
        #endregion

        #region getters and setters
        public static string AppFolder {
            get { return m_appFolder; }
            set { m_appFolder = value; }
        }

        public static string UserFolder {
            get { return m_userFolder; }
            set { m_userFolder = value; }
        }
        #endregion
    }
}
