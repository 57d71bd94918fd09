/*
 * Represents one filter: a field compared by an operator either with its own value or with another
 * field, a must flag, and nested filters in Wheres. Key gives a text form that WhereCollection
 * appends to its key and searches to spot duplicates.
 */
using Obsatia.Technics;

namespace Obsatia.Technics.Data.Database.Query
{
	public class Where
	{
		private Field _field;
		private Field _otherField;
		private bool _must;
		private Operator _operator;

		public Where(Field field, Operator op) : this(field, op, null, true) {}
		public Where(Field field, Operator op, bool must) : this(field, op, null, must) {}
		public readonly WhereCollection Wheres = new WhereCollection();

		public Where(Field field, Operator op, Field otherField, bool must)
		{
			_field = field;
			_otherField = otherField;
			_operator = op;
			_must = must;
		}

		#region Properties
		public Field Field
		{
			get{return _field;}
		}

		public Field OtherField
		{
			get{return _otherField;}
			set{_otherField = value;}
		}

		/// <summary>
		/// Gets the operator this Where uses when comparing values across a database.
		/// </summary>
		public Operator Operator
		{
			get{return _operator;}
		}

		public bool Must
		{
			get{return _must;}
		}
		#endregion

		/// <summary>
		/// For field A of table T against field B of table T, the key is "{.TA" + operator text +
		/// "TB}"; without a second field the value takes that place, and without a field the key is
		/// null.
		/// </summary>
		public string Key
		{
			get
			{
				if(this.Field != null && this.OtherField != null)
				{
					return 
						"{." + 
						this.Field.TableName + this.Field.Name + 
						this.Operator +
						this.OtherField.TableName + this.OtherField.Name + 
						"}";
				}
				else
				{
					if(this.Field != null)
					{
						return 
							"{." + 
							this.Field.TableName + this.Field.Name + 
							this.Operator +
							this.Field.Value + 
							"}";
					}
				}
				return null;
			}
		}
	}
}
