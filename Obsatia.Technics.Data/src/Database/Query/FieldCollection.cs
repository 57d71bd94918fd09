/*
 * Holds fields that can be looked up by their Key, meaning name plus table.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Data.Database.Query
{
    public class FieldCollection : KeyedCollection<string, Field>
    {
        #region Abstracts super
        protected override string GetKeyForItem(Field field)
        {
            return field.Key;
        }
        #endregion

        /// <summary>
        /// MemberwiseClone makes a shallow copy that refers to the same Field instances.
        /// </summary>
        public FieldCollection CloneValues()
        {
            return this.MemberwiseClone() as FieldCollection;
        }
    }
}
