/*
 * Holds parameters keyed by Name, so adding two parameters with the same name throws.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Data.Database
{
    public class StatementParameters : KeyedCollection<string, StatementParameter>
    {
        #region Abstracts super
        protected override string GetKeyForItem(StatementParameter item)
        {
            return item.Name;
        }
        #endregion
    }

}
