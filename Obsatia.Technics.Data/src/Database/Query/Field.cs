/*
 * Describes one column reference in a query: the field name, the table it belongs to, an optional
 * alias, a value type and a value held as text. The name and alias go to the AliasedItem base,
 * while the table, type and value are kept here. The public constructors all chain to the
 * six-argument one, which requires a table name. The Key property combines name and table and is
 * used by FieldCollection for lookups.
 */
using System;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Database.Query
{
    public class Field : AliasedItem 
    {
        #region Variables
        private string _value;
        private string _tableName;
        private FieldType _type;
        private bool _tableIsAlias;
        #endregion

        #region Private Methods
        /// <summary>
        /// Splits a dotted name on '.': "Orders.Id" gives table "Orders" and Name "Id", while "Id"
        /// alone sets only Name and leaves the table null. A name with two or more dots, such as
        /// "a.b.c", throws.
        /// </summary>
        protected Field(string fieldName)
        {
            string[] items = fieldName.Split(new char[] { '.' });
            if (items.Length == 1)
            {
                this.Name = items[0];
                return;
            }
            if (items.Length == 2)
            {
                this._tableName = items[0];
                this.Name = items[1];
                return;
            }

            throw new TechnicsException("FieldName can only contain at most one '.' as a separator between table and fieldName.");
        } 
        #endregion

        #region Constructors
        public Field(string tableName, string fieldName) : this( tableName, fieldName, null, FieldType.Unknown, null, false) {}
        public Field(string tableName, string fieldName, string fieldAlias) : this(tableName, fieldName, fieldAlias, FieldType.Unknown, null, false) { }
        public Field(string tableName, string fieldName, FieldType type) : this(tableName, fieldName, null, type, null, false) { }
        public Field(string tableName, string fieldName, FieldType type, string value) : this(tableName, fieldName, null, type, value, false) { }
        /// <summary>
        /// Stores the value as invariant-culture text, so a double 1.5 becomes "1.5" whatever the
        /// thread culture is.
        /// </summary>
        public Field(string tableName, string fieldName, FieldType type, object value) : this(tableName, fieldName, null, type, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), false) { }

        public Field(string tableName, string fieldName, string fieldAlias, FieldType type, string value): this(tableName, fieldName, fieldAlias, type, value, false) {}
        /// <summary>
        /// A null table name throws before anything is stored. The alias, type, value and
        /// tableIsAlias flag are kept exactly as passed.
        /// </summary>
        public Field(string tableName, string fieldName, string fieldAlias, FieldType type, string value, bool tableIsAlias) : base(fieldName, fieldAlias)
        {
            if (tableName == null)
                throw new TechnicsException("The name of the table can not be NULL for a field.");
            
            this._tableName = tableName;
            this._type = type;
            this._value = value;
            _tableIsAlias = tableIsAlias;
        } 
        #endregion

        public string TableName
        {
            get
            {
                return this._tableName;
            }
        }

        /// <summary>
        /// The field name comes first, so a field "Id" in table "Orders" has the key "Id.Orders".
        /// Two fields with the same name and table get the same key.
        /// </summary>
        public string Key
        {
            get
            {
                return this.Name + "." + this._tableName;
            }
        }

        public FieldType Type
        {
            get
            {
                return this._type;
            }
        }

        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        public bool TableIsAlias
        {
            get
            {
                return _tableIsAlias;
            }
        }
    }
}
