/*
 * Looks up a single pipe type by code or id, reading only the id and code columns. Results are
 * cached under "id;code". ReadAll is fixed at false. PipeTypeCollection indexes pipe types by
 * Code.
 */
using System;
using System.Data;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System.Data.SqlClient;
using System.Text;

using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Preferences
{
	public class PipeTypeController : Controller, IPipeTypeController
	{
		#region Instance Variables

		private IDatabaseConnection m_database;
		private IQueryBuilder m_queryBuilder;

		#endregion

		#region Constructors

		public PipeTypeController()
		{
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Always false, and assignments are ignored.
		/// </summary>
		protected override bool ReadAll
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// The cache key joins the id and code: id 5 with code "PVC" gives "5;PVC", while id 5 with
		/// a null code gives "5;". A null code and an empty code produce the same key. Any non-null
		/// code, even "", filters by code instead of id. Only the first row is used. A miss returns
		/// null and is not cached, so the next call queries the database again.
		/// </summary>
		public PipeType GetPipeType(int id, string code)
		{
			string a_Key = id.ToString() + ";" + ((code!=null) ? code : "");
			
			if (this.Cache.Contains(a_Key))
				return (PipeType)this.Cache[a_Key];

			SqlQuery query = new SqlQuery(QueryType.Select, "C116_LEIDINGTYPE");
			query.Fields.Add(new Field("C116_LEIDINGTYPE", "C116_ID"));
			query.Fields.Add(new Field("C116_LEIDINGTYPE", "C116_CODE"));
            
			if (code != null)
				query.Wheres.Add(new Where(new Field("C116_LEIDINGTYPE", "C116_CODE", FieldType.String, code), Operator.Equal));
			else
				query.Wheres.Add(new Where(new Field("C116_LEIDINGTYPE", "C116_ID", FieldType.Numeric, id.ToString()), Operator.Equal));
			
			string sql = m_queryBuilder.RenderSql(query);
			DbCommand command = m_database.CreateCommand(sql);
			DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
			command.Dispose();
			PipeType pipeType = null;
			if(dataReader.Read())
			{
				pipeType = new PipeType();
				pipeType.Id = dataReader.GetInt("C116_ID");
				pipeType.Code = dataReader.GetString("C116_CODE");
				this.Cache.Set(a_Key, pipeType, CacheType.CatalogFile);
			}
			dataReader.Close();
			return pipeType;
		}
        
		#endregion

		#region Private Methods


	
		#endregion


	}

	public class PipeTypeCollection : System.Collections.ObjectModel.KeyedCollection<string, PipeType>  
	{

        /// <summary>
        /// Pipe types are looked up by Code.
        /// </summary>
        protected override string GetKeyForItem(PipeType item)
        
			{

			return item.Code;                //return the key for the item

			}
	}
	
}
