/*
 * Translates a grenswaarde code or a grenswaarde description into a diameter from
 * ET10_VERTAALDIAMETER. Both lookups take one lazily built select, whose conditions and ordering
 * are cleared on each access, then add their own conditions and render the SQL. Results go into
 * the controller's Cache under the SQL text with a Diameter: prefix.
 */
using System;
using System.Data.Common;

using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog.Etim
{
	public class EtDiameterController : Controller
	{
		IDatabaseConnection m_database = null;
		Cache m_diameterCache = null;
		IQueryBuilder m_queryBuilder = null;

		SqlQuery m_diameterQuery = null;

		public EtDiameterController()
        {
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			
			// Both lookups share this one store.
			m_diameterCache = Cache;
		}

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
		/// Each lookup must render its SQL before the next access, because every access clears the
		/// conditions left by the previous one.
		/// </summary>
		protected SqlQuery DiameterQuery
        {
			get
            {
				if (m_diameterQuery != null)
                {
					m_diameterQuery.Wheres.Clear();
					m_diameterQuery.OrderByFields.Clear();
					return m_diameterQuery;
				}
				
				if (m_diameterQuery == null)
                {
					m_diameterQuery = new SqlQuery(QueryType.Select, "ET10_VERTAALDIAMETER");
					
					m_diameterQuery.Fields.Add(new Field("ET10_VERTAALDIAMETER", "ET10_GRENSWAARDE"));
					m_diameterQuery.Fields.Add(new Field("ET10_VERTAALDIAMETER", "ET10_GRENSWAARDE_OMS"));
					m_diameterQuery.Fields.Add(new Field("ET10_VERTAALDIAMETER", "ET10_DIAMETER"));
				}
				return m_diameterQuery;
			}
		}

        /// <summary>
        /// Returns the table diameter for the code, or diam_uitwendig when the code is empty, no
        /// row matches, or the diameter is null or cannot be converted. Example: code with
        /// diam_uitwendig 22 and a matching row holding 20 returns 20. With no matching row it
        /// returns 22, and that fallback is cached too because it is above zero.
        /// </summary>
        public double getDiameter(string grenswaardeCode, double diam_uitwendig)
        {
			double diameter = diam_uitwendig;
			if (string.IsNullOrEmpty(grenswaardeCode))
			    return diameter;
            
			try
            {
				SqlQuery query = DiameterQuery;
				Field field = null;
				if (!string.IsNullOrEmpty(grenswaardeCode))
                {
					field =	new Field("ET10_VERTAALDIAMETER", "ET10_GRENSWAARDE", FieldType.Text, grenswaardeCode);
			        query.Wheres.Add(new Where(field, Operator.Equal, true));
				}
				
				// A positive diam_uitwendig adds a condition on ET10_DIAM_UITW for that value and
				// orders by the column; otherwise only the IsNot condition on ET10_DIAM_UITW is
				// added.
				if (diam_uitwendig > 0)
                {
					diameter = diam_uitwendig;
					Where tempWhere2 = new Where(new Field("ET10_VERTAALDIAMETER", "ET10_DIAM_UITW", FieldType.Number, diam_uitwendig.ToString()), Operator.Equal, true);
					tempWhere2.Wheres.Add(new Where(new Field("ET10_VERTAALDIAMETER", "ET10_DIAM_UITW", FieldType.Number, "is null"), Operator.IsNot, false));
					query.Wheres.Add(tempWhere2);
					query.OrderByFields.Add(new OrderByField(false, 0, new Field("ET10_VERTAALDIAMETER", "ET10_DIAM_UITW", FieldType.Number)));
				}
                else
                {
					field = new Field("ET10_VERTAALDIAMETER", "ET10_DIAM_UITW", FieldType.Number, "is null");
					
					query.Wheres.Add(new Where(field, Operator.IsNot, true));
				}
				
				string sql = m_queryBuilder.RenderSql(query);
				bool foundDiameter = false;
				if (m_diameterCache.Contains("Diameter:" + sql))
                {
					diameter = ((double)(m_diameterCache["Diameter:" + sql]));
					foundDiameter = true;
				}
				
				// A cached zero is treated as a miss and read again; this method itself stores
				// only positive values.
				if ((foundDiameter && diameter.Equals(0)) || (!foundDiameter))
                {
					DbCommand command = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					if (dataReader.Read())
                    {
						try
                        {
							if (!dataReader.IsDBNull("ET10_DIAMETER"))
                            {
								diameter = Convert.ToDouble(dataReader.GetValue("ET10_DIAMETER"));
							}
						}
                        catch { diameter = diam_uitwendig; }
					}
					
					dataReader.Close();
					
					if (diameter > 0)
                    {
						m_diameterCache.Set("Diameter:" + sql, diameter, CacheType.Medium);
					}
				}
			}
            catch (Exception e)
            {
				TechnicsException te =  new TechnicsException(e.ToString());
				throw te;
			}

			return diameter;
		}
		
		public double getDiameterFromDescription(string grenswaardeDescription)
        {
			double diameter = 0;
            if (string.IsNullOrEmpty(grenswaardeDescription))
                return diameter;
            
			try
            {
				SqlQuery query = DiameterQuery;
				Field field =	new Field("ET10_VERTAALDIAMETER", "ET10_GRENSWAARDE_OMS", FieldType.Text, grenswaardeDescription);
				query.Wheres.Add(new Where(field, Operator.Equal, true));
				
				string sql = m_queryBuilder.RenderSql(query);
				if (m_diameterCache.Contains("Diameter:" + sql))
                {
					diameter = ((double)(m_diameterCache["Diameter:" + sql]));
				}

				// Zero, whether cached or the start value, triggers a read, and zero is stored
				// when no row matches, so an unknown description queries the database on every
				// call.
				if (diameter.Equals(0))
                {
					DbCommand command = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					if (dataReader.Read())
                    {
						diameter = dataReader.GetDouble("ET10_DIAMETER");
					}
					dataReader.Close();
					
					m_diameterCache.Set("Diameter:" + sql, diameter, CacheType.Medium);
				}
			}
            catch (Exception e)
            {
				TechnicsException te = new TechnicsException(e.ToString());
				throw te;
			}

			return diameter;
		}
	}
}
