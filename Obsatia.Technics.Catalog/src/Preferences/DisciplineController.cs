/*
 * Loads disciplines joined to their VakGebied rows and turns each reader row into a Discipline
 * through CreateDiscipline. Every public reader starts from the shared DisciplineQuery, adds its
 * own filters, and renders the query to SQL. That SQL text serves both as the command and, with
 * the "DisciplineCollection:" prefix, as the cache key. The family and NLSFB lookups add joins and
 * then null the shared field, so the altered query is not reused by later calls. Database and
 * cache errors come back as TechnicsException.
 */
using System;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System.Windows.Forms;
using SmartAssembly.Attributes;
using ICSharpCode.SharpZipLib.Zip;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Preferences
{
	public class DisciplineController : Controller, IDisciplineController
	{
		#region Instance Variables

		private IDatabaseConnection m_database;
		private IQueryBuilder m_queryBuilder;
		private SqlQuery m_disciplineQuery;
		/// <summary>
		/// Set once in the constructor to the base controller's Cache, so both names refer to the
		/// same store.
		/// </summary>
		private Cache     disciplineCache;
		

		#endregion

		#region Constructors

		public DisciplineController()
		{
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			this.disciplineCache  =this.Cache;
		}

		#endregion

		#region Properties

		#endregion

		#region Public Methods
    
		/// <summary>
		/// Reuses one query instance across calls. On each read it clears only Wheres and
		/// OrderByFields. Joins and Distinct keep whatever earlier callers set, so a caller that
		/// adds a join must detach the instance by setting m_disciplineQuery to null.
		/// </summary>
		protected SqlQuery DisciplineQuery
		{
			get
			{
				if (m_disciplineQuery != null)
				{
					m_disciplineQuery.Wheres.Clear();
					m_disciplineQuery.OrderByFields.Clear();
					return m_disciplineQuery;
				}
				
				
				// Reached only on the first read or after the field has been detached. It builds
				// the base select of discipline and VakGebied columns.
				if(m_disciplineQuery == null)
				{
					

					m_disciplineQuery = new SqlQuery(QueryType.Select, "C105_DISCIPLINES");
					m_disciplineQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_ID"));
					m_disciplineQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_CODE"));
					m_disciplineQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_OMSCHRIJVING"));
					m_disciplineQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_CODE"));
					m_disciplineQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_OMSCHRIJVING"));

					// Pairs each discipline with its VakGebied through the discipline's C106_ID
					// column.
					m_disciplineQuery.Joins.Add(new Join(new Field("C106_VAKGEBIEDEN", "C106_ID"), new Field("C105_DISCIPLINES", "C106_ID")));
				}
				return m_disciplineQuery;
			}
		}

		/// <summary>
		/// Always reports false, and the setter ignores any value assigned to it.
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
		/// Binds the given collection to the combo, using Code as the value and Description as the
		/// display text. A null, empty or unknown cSelected leaves the default selection. Errors
		/// are swallowed.
		/// </summary>
		public void DisciplineCollection2Combo(ComboBox cmbBox, DisciplineCollection disciplineCollection, string cSelected)
		{
			try
			{
				cmbBox.ValueMember="Code";
				cmbBox.DisplayMember="Description";
				
				
				cmbBox.DataSource=disciplineCollection;
				if(cSelected != null && cSelected.Length > 0 && disciplineCollection.Contains(cSelected))
				{
					cmbBox.SelectedIndex=cmbBox.Items.IndexOf(disciplineCollection[cSelected]);
				}
			}
			catch
			{}
		}
		/// <summary>
		/// A null or empty list adds no filter, so all disciplines are returned. Otherwise one
		/// condition is added for each VakGebied code. Results are sorted by description and made
		/// distinct.
		/// </summary>
		public DisciplineCollection getDisciplineCollection(List<VakGebied> vakgebieden)
		{
			DisciplineCollection disciplineCollection = new DisciplineCollection();
			
			try
			{
				SqlQuery query = DisciplineQuery;
				if(vakgebieden != null && vakgebieden.Count > 0)
				{
					foreach(VakGebied vg in vakgebieden)
					{
						query.Wheres.Add(new Where(new Field("C106_VAKGEBIEDEN", "C106_CODE", FieldType.String, vg.Code), Operator.Equal, false));
					}
				}   
				query.OrderByFields.Add(new OrderByField(true, 0, new Field("C105_DISCIPLINES", "C105_OMSCHRIJVING")));
                
				query.Distinct = true;

				// Identical filters render the same SQL, so a repeated call with the same codes is
				// served from the cache without querying.
				string key = m_queryBuilder.RenderSql(query);
				
				// The as cast gives null when the key is missing or holds another type, and null
				// triggers the database read.
				disciplineCollection = this.disciplineCache["DisciplineCollection:" + key] as DisciplineCollection;
				if(disciplineCollection == null)
				{
					disciplineCollection = new DisciplineCollection();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while(dataReader.Read())
					{
						Discipline discipline = CreateDiscipline(dataReader);
						// Keeps the first row for each Code and drops any later rows with the same
						// code, so Add never sees a duplicate key.
						if(!disciplineCollection.Contains(discipline.Code))
						{
							disciplineCollection.Add(discipline);
						}
					}
					dataReader.Close();
					
					// Empty results are not cached, so the next call with the same filter queries
					// the database again.
					if(disciplineCollection != null && disciplineCollection.Count > 0)
					{
						this.disciplineCache.Set("DisciplineCollection:" + key, disciplineCollection, CacheType.CatalogFile);
					}
				}
			}
			catch(Exception ex)
			{
                // The new exception carries the original's full text and its inner exception, not
                // the original exception itself.
                throw new TechnicsException(ex.ToString(), ex.InnerException);
			}
			return disciplineCollection;

		}
		/// <summary>
		/// Same flow as the list overload, with one optional VakGebied code. A null or empty code
		/// returns every discipline.
		/// </summary>
		public DisciplineCollection getDisciplineCollection(string vakGebied)
		{

			DisciplineCollection disciplineCollection = new DisciplineCollection();
			
			try
			{
				SqlQuery query = DisciplineQuery;
				if(!String.IsNullOrEmpty(vakGebied))
				{
					query.Wheres.Add(new Where(new Field("C106_VAKGEBIEDEN", "C106_CODE", FieldType.String, vakGebied), Operator.Equal));
				}
				query.OrderByFields.Add(new OrderByField(true, 0, new Field("C105_DISCIPLINES", "C105_OMSCHRIJVING")));
                
				query.Distinct = true;

				string key = m_queryBuilder.RenderSql(query);
				
				disciplineCollection = this.disciplineCache["DisciplineCollection:" + key] as DisciplineCollection;
				if(disciplineCollection == null)
				{
					disciplineCollection = new DisciplineCollection();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while(dataReader.Read())
					{
						Discipline discipline = CreateDiscipline(dataReader);
						if(!disciplineCollection.Contains(discipline.Code))
						{
							disciplineCollection.Add(discipline);
						}
					}
					dataReader.Close();
					
					if(disciplineCollection != null && disciplineCollection.Count > 0)
					{
						this.disciplineCache.Set("DisciplineCollection:" + key, disciplineCollection, CacheType.CatalogFile);
					}
				}
			}
			catch(Exception ex)
			{
                throw new TechnicsException(ex.ToString(), ex.InnerException);
			}
			return disciplineCollection;
		}

		public DisciplineCollection getFamilyDisciplineCollection(string vakGebied)
		{

			DisciplineCollection disciplineCollection = new DisciplineCollection();
			
			try
			{
				SqlQuery query = DisciplineQuery;
				// Detaching here makes the next DisciplineQuery read build a fresh query without
				// the families join.
				m_disciplineQuery = null;
				if(!String.IsNullOrEmpty(vakGebied))
				{
					query.Wheres.Add(new Where(new Field("C106_VAKGEBIEDEN", "C106_CODE", FieldType.String, vakGebied), Operator.Equal));
				}
				// This query is detached from the shared field, so the join does not reach
				// later calls.
				query.Joins.Add(new Join(new Field("R140_FAMILIES", "C105_ID"), new Field("C105_DISCIPLINES", "C105_ID")));
				query.Wheres.Add(new Where(new Field("R140_FAMILIES", "R140_ID", FieldType.Numeric, " is not null"), Operator.IsNot));


				query.OrderByFields.Add(new OrderByField(true, 0, new Field("C105_DISCIPLINES", "C105_OMSCHRIJVING")));
                
				query.Distinct = true;

				string key = m_queryBuilder.RenderSql(query);
				
				disciplineCollection = this.disciplineCache["DisciplineCollection:" + key] as DisciplineCollection;
				if(disciplineCollection == null)
				{
					disciplineCollection = new DisciplineCollection();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while(dataReader.Read())
					{
						Discipline discipline = CreateDiscipline(dataReader);
						if(!disciplineCollection.Contains(discipline.Code))
						{
							disciplineCollection.Add(discipline);
						}
					}
					dataReader.Close();
					
					if(disciplineCollection != null && disciplineCollection.Count > 0)
					{
						this.disciplineCache.Set("DisciplineCollection:" + key, disciplineCollection, CacheType.CatalogFile);
					}
				}
			}
			catch(Exception ex)
			{
                throw new TechnicsException(ex.ToString(), ex.InnerException);
			}
			return disciplineCollection;
		}
		/// <summary>
		/// Reads the discipline's id, code and description, plus the VakGebied code and
		/// description, by column name. The VakGebied's Id is not selected and stays at its
		/// default, and PipeCollection stays null.
		/// </summary>
		private Discipline CreateDiscipline(DbDataReaderHelper dataReader)
		{
			Discipline discipline = new Discipline();
			discipline.Id = dataReader.GetInt("C105_ID");
			discipline.Code = dataReader.GetString("C105_CODE");
			discipline.Description = dataReader.GetString("C105_OMSCHRIJVING");
			discipline.VakGebied = new VakGebied();
			discipline.VakGebied.Code = dataReader.GetString("C106_CODE");
			discipline.VakGebied.Description = dataReader.GetString("C106_OMSCHRIJVING");				

			return discipline;
		}
		/// <summary>
		/// An id of 0 together with a null or empty code returns null without querying. A non-zero
		/// id takes precedence over the code. Only the first row is read. A missing discipline
		/// gives null and is not cached. The single result shares the "DisciplineCollection:"
		/// prefix with the lists, but its SQL differs, so the keys stay apart.
		/// </summary>
		public Discipline getDiscipline(int id, string code)
		{
			Discipline discipline = null;
			
			if(id == 0 && String.IsNullOrEmpty(code))
			{
				return discipline;
			}
			
			try
			{
				SqlQuery query = DisciplineQuery;
				if(id != 0)
				{
					query.Wheres.Add(new Where(new Field("C105_DISCIPLINES", "C105_ID", FieldType.Numeric, id.ToString()), Operator.Equal));
				}
				else if(!String.IsNullOrEmpty(code))
				{
					query.Wheres.Add(new Where(new Field("C105_DISCIPLINES", "C105_CODE", FieldType.String, code), Operator.Equal));
				}
				
				string key = m_queryBuilder.RenderSql(query);
				
				discipline = this.disciplineCache["DisciplineCollection:" + key] as Discipline;
				if(discipline == null)
				{
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					if(dataReader.HasRows)
					{
						dataReader.Read();
						discipline = CreateDiscipline(dataReader);
					}
					dataReader.Close();
					
					if(discipline != null)
					{
						this.disciplineCache.Set("DisciplineCollection:" + key, discipline, CacheType.CatalogFile);
					}
				}
			}
			catch(Exception ex)
			{
                throw new TechnicsException(ex.ToString(), ex.InnerException);
			}
			return discipline;
		}
		/// <summary>
		/// Finds a discipline through its NLSFB code row. A non-zero nlsfb_id takes precedence over
		/// nlsfb_code, and both empty return null. The first row wins, and a miss is not cached.
		/// </summary>
		public Discipline getDisciplineByNlSfb(int nlsfb_id, string nlsfb_code)
		{
			Discipline discipline = null;
			
			if(nlsfb_id == 0 && String.IsNullOrEmpty(nlsfb_code))
			{
				return discipline;
			}
			
			try
			{
				
				SqlQuery query = DisciplineQuery;
				m_disciplineQuery = null;
				// This query is detached from the shared field, so the join does not reach
				// later calls.
				query.Joins.Add(new Join(new Field("C024_NLSFBCODES", "C105_ID"), new Field("C105_DISCIPLINES", "C105_ID")));
								
				if(nlsfb_id != 0)
				{
					query.Wheres.Add(new Where(new Field("C024_NLSFBCODES", "C024_ID", FieldType.Numeric, nlsfb_id.ToString()), Operator.Equal));
				}
				else if(!String.IsNullOrEmpty(nlsfb_code))
				{
					query.Wheres.Add(new Where(new Field("C024_NLSFBCODES", "C024_CODE", FieldType.String, nlsfb_code), Operator.Equal));
				}
				
				string key = m_queryBuilder.RenderSql(query);
				discipline = this.disciplineCache["DisciplineCollection:" + key] as Discipline;
				if(discipline == null)
				{
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					if(dataReader.HasRows)
					{
						dataReader.Read();
						discipline = CreateDiscipline(dataReader);
					}
					dataReader.Close();
					
					if(discipline != null)
					{
						this.disciplineCache.Set("DisciplineCollection:" + key, discipline, CacheType.CatalogFile);
					}
				}
			}
			catch(Exception ex)
			{
                throw new TechnicsException(ex.ToString(), ex.InnerException);
			}
			return discipline;
		}
		#endregion

	}
}
