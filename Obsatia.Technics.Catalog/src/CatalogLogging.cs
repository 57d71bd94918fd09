using System.Data.OleDb;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Static hook that catalogue code calls when it is not null; a host assigns it to receive log
    /// entries.
    /// </summary>
    public class CatalogLogging
    {
        /// <summary>
        /// <param name="loggingType">0 = Info, 1 = Warning, 2 = Error </param>
        /// </summary>
        public delegate void WriteLogDef(string clientId, string userName, string info, string message, int loggingType);
        public static WriteLogDef WriteLog = null;
    }
}
