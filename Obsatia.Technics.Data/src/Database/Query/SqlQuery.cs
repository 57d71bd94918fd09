/*
 * Describes one SQL statement to be built: a query type and table name fixed at construction, plus
 * select fields, filters, joins, sort fields and a distinct flag. The collections are never null,
 * because the constructor creates them and the setters reject null. CreateParameters moves filter
 * values, and on request field values, into numbered statement parameters. CloneValues builds a
 * new query of a chosen type from this one's parts.
 */
using System;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Database.Query
{
	public class SqlQuery
	{
		private string _tableName;
		
		#region Fields of the class
		private QueryType			_queryType;
		private WhereCollection		_wheres;
		private FieldCollection		_fields;
		/// <summary>
		/// readonly only fixes the collection instance; its contents are still changed, for example
		/// by CloneValues filling the clone's joins.
		/// </summary>
		public readonly JoinCollection	Joins = new JoinCollection();
		private OrderByFieldCollection	_orderByFields;
		private Boolean				_distinct;
		#endregion

		#region Constructors
		public SqlQuery(QueryType queryType, string tableName)
		{
			if (tableName == null)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException("The Name of the table of the SqlQuery can not be NULL");
			}
			_queryType		= queryType;
			_tableName		= tableName;
			_wheres			= new WhereCollection();
			_fields			= new FieldCollection();
			_orderByFields	= new OrderByFieldCollection();
			_distinct		= false;
		}
		#endregion

		#region Properties of the class
		public QueryType QueryType
		{
			get{return _queryType;}
		}

		public string TableName
		{
			get{return _tableName;}
		}

		public FieldCollection Fields
		{
			get
			{
				return _fields;
			}
			set
			{
				if(value == null)
				{
					throw new Obsatia.Technics.Exceptions.TechnicsException("The Fields of the SqlQuery can not be NULL");
				}
				_fields = value;
			}
		}

		public WhereCollection Wheres
		{
			get
			{
				return _wheres;
			}
			set
			{
				if(value == null)
				{
					throw new Obsatia.Technics.Exceptions.TechnicsException("The Wheres of the SqlQuery can not be NULL");
				}
				_wheres = value;
			}
		}


		public OrderByFieldCollection OrderByFields
		{
			get
			{
				return _orderByFields;
			}
			set{
				if(value == null)
				{
					throw new Obsatia.Technics.Exceptions.TechnicsException("The OrderByFields of the SqlQuery can not be NULL");
				}
				_orderByFields = value;
			}
		}
		#endregion

		public Obsatia.Technics.Data.Database.StatementParameters CreateParameters()
		{
			return CreateParameters(false);
		}

		/// <summary>
		/// This method returns a list with StatementParameter objects from the query.
		/// before calling to this method the SqlQuery should be filled or else there's
		/// no reason to call this method
		/// </summary>
		public Obsatia.Technics.Data.Database.StatementParameters CreateParameters(bool selectStatement)
		{
			Obsatia.Technics.Data.Database.StatementParameters result = new Obsatia.Technics.Data.Database.StatementParameters();
			Obsatia.Technics.Data.Database.StatementParameter param;
			// Names run param1, param2 and so on. With two filters and three fields for a select,
			// the filters get param1 and param2 and the fields get param3 to param5.
			int counter = 1;
			string paramName = "param";
			foreach(Obsatia.Technics.Data.Database.Query.Where w in Wheres)
			{
				param = new Obsatia.Technics.Data.Database.StatementParameter(w.Field, paramName + counter.ToString(), w.Field.Value);
				counter++;
				result.Add(param);
				// The value moves into the parameter and the field keeps only the parameter name,
				// so after this call the query holds names, not the original values.
				w.Field.Value = param.Name;
			}
			// Without selectStatement, only the filters become parameters.
			if ( ! selectStatement )
			{
				return result;
			}
			foreach(Obsatia.Technics.Data.Database.Query.Field f in Fields)
			{
				param = new Obsatia.Technics.Data.Database.StatementParameter(f, paramName + counter.ToString(), f.Value);
				counter++;
				result.Add(param);
				f.Value = param.Name;
			}
			return result;
		}

		/// <summary>
		/// Returns or Sets if must use distinct
		/// </summary>
		public bool Distinct
		{
			get{return _distinct;}
			set{_distinct = value;}
		}

		/// <summary>
		/// Clones the current SqlQuery using the received QueryType.
		/// </summary>
		/// <param name="queryType"></param>
		/// <param name="doCloneWhere"></param>
		/// <returns></returns>
		public SqlQuery CloneValues(QueryType queryType, bool doCloneWhere)
		{

			SqlQuery query		= new SqlQuery(queryType, this.TableName);
			query.Distinct		= this.Distinct;
			query.Fields		= this.Fields.CloneValues();
			query.Joins.Clear();
			foreach (Join join in this.Joins)
			{
				query.Joins.Add(join.CloneValues());
			}
			// OrderByFieldCollection.CloneValues is a memberwise clone, so the clone shares the
			// same underlying list of sort fields with this query.
			query.OrderByFields	= this.OrderByFields.CloneValues();
			// When doCloneWhere is false, the clone keeps the empty filter collection its
			// constructor created.
			if (doCloneWhere )
			{
				query.Wheres		= this.Wheres.CloneValues();
			}
			return query;
		}
	}
}
