/*
 * Holds a pipe type's code and numeric ID, with no behavior.
 */
using Obsatia.Technics.Data;

namespace Obsatia.Technics.Catalog.Preferences
{
    public class PipeType
    {
        #region Public fields
        public string Code;
        public int Id;
        #endregion
    }
}
