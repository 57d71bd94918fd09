/*
 * Pairs a query Field with a parameter name and a value. The public constructors allow only a
 * string or an Image as the value. Both store it through Init as an object, and
 * StatementParameters uses Name as the lookup key.
 */
using System;
using System.Drawing;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Data.Database
{
    public class StatementParameter
    {
        #region Variables
        private Field _field;
        private object _value = null;
        private string _name = null;
        #endregion

        #region Constructors
        public StatementParameter(Field field, string name, Image value)
        {
            Init(field, name, value);
        }

        public StatementParameter(Field field, string name, string value)
        {
            Init(field, name, value);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Both constructors share this method. The value is stored untyped, so callers read Value
        /// and cast it.
        /// </summary>
        private void Init(Field field, string name, Object value)
        {
            _field = field;
            _value = value;
            _name = name;
        }
        #endregion

        #region Properties
        public Field Field
        {
            get { return _field; }
        }
        public string Name
        {
            get { return _name; }
        }
        public Object Value
        {
            get { return _value; }
        }
        #endregion
    }
}
