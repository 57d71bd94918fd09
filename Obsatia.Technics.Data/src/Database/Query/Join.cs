/*
 * Links a field to a related field so that two tables can be joined. It also has an optional
 * alias, an Inner flag that is false unless it is set, and a collection of further joins. Table is
 * read from the main field, so the field given to the constructor must not be null when Table is
 * read.
 */
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Database.Query
{
    public class Join
	{
		#region Variables
		private Field _field;
		private Field _relatedField;

		private bool _inner;
        private string _alias;
        #endregion


		public Join(Field field) : this(field, null, null) {}
		public Join(Field field, Field relatedField) : this(field, relatedField, null) {}
        /// <summary>
        /// Created with every Join, so ExtraJoinFields is never null.
        /// </summary>
        private JoinCollection _extraJoinFields = new JoinCollection();
        public Join(Field field, Field relatedField, string alias)
		{
			this._field = field;
			this._relatedField = relatedField;
            _alias = alias;
		}

        public Field Field
        {
            get
            {
                return this._field;
            }
        }

        /// <summary>
        /// Reads Field.TableName, so a Join built with a null field throws here.
        /// </summary>
        public string Table
        {
            get
            {
                return this._field.TableName;
            }
        }

        public Field RelatedField
        {
            get
            {
                return this._relatedField;
            }
            set
            {
                this._relatedField = value;
            }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        public bool Inner
		{
			get
			{
				return this._inner;
			}
			set
			{
				this._inner = value;
			}
		}

        public JoinCollection ExtraJoinFields
        {
            get { return _extraJoinFields; }
        }
        
        /// <summary>
        /// Makes a shallow copy. The copy shares its Field objects and its ExtraJoinFields
        /// collection with the original.
        /// </summary>
        public Join CloneValues()
        {
            return this.MemberwiseClone() as Join;
        }
	}
}
