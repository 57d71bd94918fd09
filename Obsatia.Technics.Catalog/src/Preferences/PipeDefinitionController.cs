/*
 * Loads pipe definitions from the qLeidingMateriaal view through the default database connection,
 * turns each row into a PipeDefinition, and binds collections of them to combo boxes. Both loading
 * methods take the shared PipeDefinitionQuery, add their own filter, and render it to SQL. That
 * SQL, together with a flexibility flag, is the key into the base controller's cache, so a
 * repeated request returns the cached object instead of querying again. CreatePipeDefinition maps
 * one reader row and chooses between the regular and the _FLEX NL/SfB and application code
 * columns. Database errors are caught and shown in a message box unless the connection string
 * contains "=tcp:", and the method then returns whatever result it had reached.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Data.Common;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog.Preferences
{
	public class PipeDefinitionController : Obsatia.Technics.Data.Controller, IPipeDefinitionController
	{
		private Obsatia.Technics.Data.Database.IDatabaseConnection m_database;
		private Obsatia.Technics.Data.Database.IQueryBuilder m_queryBuilder;
		private Obsatia.Technics.Data.Database.Query.SqlQuery m_pipeDefinitionQuery;
		private Obsatia.Technics.Data.Cache.Cache pipeCache;
		/// <summary>
		/// Used by getPipeCollection both for mapping rows and as part of its cache key.
		/// getPipeDefinition ignores it and takes its own flexible argument.
		/// </summary>
		private bool m_flexible;

		public bool Flexible
		{
			set
			{
				m_flexible = value;
			}
			get
			{ return m_flexible;}
		}

		/// <summary>
		/// Binds to whatever DatabaseConnections.DefaultConnection is at construction time and
		/// keeps that connection's query builder. It also uses the cache supplied by the base
		/// Controller.
		/// </summary>
		public PipeDefinitionController()
		{
			this.m_database = Obsatia.Technics.Data.Database.DatabaseConnections.DefaultConnection;
			this.m_queryBuilder = m_database.QueryBuilder;
			this.pipeCache = base.Cache;
		}

		/// <summary>
		/// Builds the select query once per controller and then reuses it. Each read clears its
		/// Wheres and OrderByFields, so a caller must read this property first and add its filters
		/// afterwards. Distinct is not reset here, and every caller shown sets it to true itself.
		/// </summary>
		protected SqlQuery PipeDefinitionQuery
		{
			get
			{
				if (m_pipeDefinitionQuery != null)
				{
					m_pipeDefinitionQuery.Wheres.Clear();
					m_pipeDefinitionQuery.OrderByFields.Clear();
					return m_pipeDefinitionQuery;
				}

				if (m_pipeDefinitionQuery == null)
				{
					m_pipeDefinitionQuery = new SqlQuery(QueryType.Select, "qLeidingMateriaal");
					
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C038_ID"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C038_CODE"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C038_OMSCHRIJVING"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C038_LEIDINGCODERING"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C116_CODE"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C038_FLEXIBEL"));
					
					// Discipline
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C105_ID"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C105_CODE"));

					// ToepassingsCode
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C107_ID"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C107_CODE"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C107_OMSCHRIJVING"));

					// NaarSfB
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C024_ID"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C024_CODE"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C024_NLSFB"));

					// ToepassingsCode
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C107_ID_FLEX"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C107_CODE_FLEX"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C107_OMSCHRIJVING_FLEX"));

					// NaarSfB
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C024_ID_FLEX"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C024_CODE_FLEX"));
					m_pipeDefinitionQuery.Fields.Add(new Field("qLeidingMateriaal", "C024_NLSFB_FLEX"));

				}

				return m_pipeDefinitionQuery;
			}
		}

		/// <summary>
		/// Always reports false, and any value assigned to it is discarded.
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

		public PipeDefinitionCollection getPipeCollection(int[] id)
		{
			// An empty discipline array fails the discipline test in the core overload, so the id
			// filter is the one that gets applied.
			string[] codes = new string[0];
			return this.getPipeCollection(codes, id);
		}
        public PipeDefinitionCollection getPipeCollection(string disciplineCode)
		{
			return this.getPipeCollection(disciplineCode, null);
		}
        public PipeDefinitionCollection getPipeCollection(string[] disciplineCodes)
		{
			return this.getPipeCollection(disciplineCodes, null);
		}
        protected PipeDefinitionCollection getPipeCollection(string disciplineCode, int[] id)
		{
			string[] discCodes = new string[] { disciplineCode };
			return getPipeCollection(discCodes, id);
		}

		/// <summary>
		/// Discipline codes take precedence over ids: when the first code is non-empty, the ids are
		/// ignored. When neither filter applies, no where clause is added and every row of the view
		/// is loaded.
		/// </summary>
		protected PipeDefinitionCollection getPipeCollection(string[] disciplineCodes, int[] id)
		{
			PipeDefinitionCollection pipeCollection = null;
			try
			{
		
				SqlQuery sqlQuery = this.PipeDefinitionQuery;
				sqlQuery.Distinct = true;
				
				// Only the first element is checked for emptiness. Later null entries become ''
				// through the null-coalescing operator.
				if (disciplineCodes != null && disciplineCodes.Length > 0 && !String.IsNullOrEmpty(disciplineCodes[0]))
				{
					if (disciplineCodes.Length > 0)
					{
						string disciplinesString = " in (";
						bool commaNeeded = false;
						for (int i = 0; i < disciplineCodes.Length; i++)
						{
							if (commaNeeded)
								disciplinesString += ",";
							// Doubles single quotes so that a code can't end the SQL literal
							// early. For example, codes {"W","E"} give " in ('W','E')".
							disciplinesString += "'" + (disciplineCodes[i] ?? "").Replace("'", "''") + "'";
							commaNeeded = true;
						}
						disciplinesString += ")";
						sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C105_CODE", FieldType.Number, disciplinesString), Operator.ComposedBy, true));
					}
				}
				else if (id != null && id.Length > 0)
				{
					string idsString = " in (";
					bool commaNeeded = false;
					for (int i = 0; i < id.Length; i++)
					{
						if (commaNeeded)
							idsString += ",";
						// For example, ids {3,7} give " in (3,7)". The values are ints, so they
						// need no quoting.
						idsString += id[i].ToString();
						commaNeeded = true;
					}
					idsString += ")";
					sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C038_ID", FieldType.Number, idsString), Operator.ComposedBy, true));
				}

				// Orders the results by description, which is the text PipeCollection2Combo
				// displays.
				sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("qLeidingMateriaal", "C038_OMSCHRIJVING")));
            
				string sqlString = m_queryBuilder.RenderSql(sqlQuery);

				// The rendered SQL is the cache key, so each filter combination is cached
				// separately. The controller's Flexible flag is part of this key.
				if (pipeCache.Contains("PipeCollection:" + sqlString + ";flexible=" + m_flexible.ToString()))
                {
					// The object stored under a key is the collection built from that same SQL, so
					// it is returned as is. Later changes made to it by callers will show up in
					// later cache hits.
					pipeCollection = (PipeDefinitionCollection)pipeCache["PipeCollection:" + sqlString + ";flexible=" + m_flexible.ToString()];
				}
            
				if (pipeCollection == null)
				{
					pipeCollection = new PipeDefinitionCollection();
                
					DbCommand command = m_database.CreateCommand(sqlString);
					Obsatia.Technics.Data.Database.DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                
					command.Dispose();

					while (dataReader.Read())
					{
						pipeCollection.Add(this.CreatePipeDefinition(dataReader, m_flexible));
					}
					dataReader.Close();

					// Only non-empty results are cached, so a filter that matches no rows runs
					// against the database again on every call.
					if (pipeCollection != null && pipeCollection.Count > 0)
					{
						pipeCache.Set ("PipeCollection:" + sqlString + ";flexible=" + m_flexible.ToString(), pipeCollection, Obsatia.Technics.Data.Cache.CacheType.ForFirstRequest);
					}
				}
			}
			catch (Exception exception)
			{
				// If the failure happens after the collection was created, the caller gets a
				// partly filled collection. If it happens earlier, the caller gets null.
				if (! m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
					MessageBox.Show(exception.ToString());
			}

			return pipeCollection;
		}

		/// <summary>
		/// Retourneert een PipeDefinition voor de gegeven ID of Code
		/// </summary>
		/// <param name="id">Id</param>
		/// <param name="code">Code</param>
		/// <returns></returns>
		public PipeDefinition getPipeDefinition(int id, string code, bool flexible)
		{
			PipeDefinition objReturn = null;
			// With no id and no code, the method returns null without querying the database.
			if (id == 0 && String.IsNullOrEmpty(code)) return objReturn;

			try
			{
				SqlQuery sqlQuery = this.PipeDefinitionQuery;
				sqlQuery.Distinct = true;
				// A non-zero id takes precedence, and in that case the code is not used as a
				// filter.
				if (id != 0)
				{
					sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C038_ID", FieldType.Number, id.ToString()), Operator.Equals, true));
				}
				else if (!String.IsNullOrEmpty(code))
				{
					sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C038_CODE", FieldType.String, code), Operator.Equals, true));
				}
				
				
				string strSQL = m_queryBuilder.RenderSql(sqlQuery);
				// Uses the same "PipeCollection:" prefix as getPipeCollection, but the key holds
				// this method's flexible argument and SQL filtered by id or code.
				if (pipeCache.Contains("PipeCollection:" + strSQL + ";flexible=" + flexible.ToString()))
				{
					objReturn = (PipeDefinition)pipeCache["PipeCollection:" + strSQL + ";flexible=" + flexible.ToString()];
				}
            
				if (objReturn == null)
				{
					// When no row matches, this empty PipeDefinition is what gets returned and
					// cached, rather than null.
					objReturn = new PipeDefinition();

					DbCommand command = m_database.CreateCommand(strSQL);
					Obsatia.Technics.Data.Database.DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					if (dataReader.HasRows)
					{
						// Only the first matching row is mapped.
						dataReader.Read();
						objReturn = this.CreatePipeDefinition(dataReader, flexible);
					}
					dataReader.Close();

					if (objReturn != null)
					{
						pipeCache.Set("PipeCollection:" + strSQL + ";flexible=" + flexible.ToString(), objReturn, Obsatia.Technics.Data.Cache.CacheType.ForFirstRequest);
					}
				}

			}
			catch (Exception exception)
			{
				if (! m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
					MessageBox.Show(exception.ToString());
			}

			return objReturn;
		}

		/// <param name="flexible">True als flexibele eigenschappen gebruikt moeten worden, anders false.</param>
		private PipeDefinition CreatePipeDefinition(Obsatia.Technics.Data.Database.DbDataReaderHelper dataReader, bool flexible)
		{
			// The Flexible property comes from whether the row has a non-zero C024_ID_FLEX. The
			// _FLEX columns are used only when the caller asks for flexible values and the row is
			// flexible; otherwise the regular columns are used.
			PipeDefinition pipeDefinition = new PipeDefinition();
			pipeDefinition.Id = dataReader.GetInt("C038_ID");
			pipeDefinition.Code = dataReader.GetString("C038_CODE");
			pipeDefinition.Description = dataReader.GetString("C038_OMSCHRIJVING");
			pipeDefinition.PipeType = dataReader.GetString("C116_CODE");
			// Stores the raw LEIDINGCODERING value. If that value is empty, the CodeToDisplay
			// getter falls back to Code.
			pipeDefinition.CodeToDisplay = dataReader.GetString("C038_LEIDINGCODERING");
			
			// Moeten we flexibele of inflexibele waarden hebben?
			Int32 id_flex = dataReader.GetInt("C024_ID_FLEX");
			pipeDefinition.Flexible = (id_flex != 0);

			// Looks up the discipline through a new DisciplineController for every row that is
			// mapped.
			pipeDefinition.Parent = new DisciplineController().getDiscipline(dataReader.GetInt("C105_ID"), dataReader.GetString("C105_CODE"));
			
            if (flexible && pipeDefinition.Flexible)
			{
                NlSfb nlSfb = new NlSfb();
				nlSfb.Id = dataReader.GetInt("C024_ID_FLEX");
				if (nlSfb.Id != 0)
				{
					nlSfb.Code = dataReader.GetString("C024_CODE_FLEX");
					nlSfb.NlSfbCode = dataReader.GetString("C024_NLSFB_FLEX");
					// When the flex NL/SfB id is 0, NlSFB is left unset, and the PipeDefinition
					// getter then hands out an empty NlSfb.
					pipeDefinition.NlSFB = nlSfb;
				}
				
                ApplicationCode applicationCode = new ApplicationCode();
                applicationCode.Id = dataReader.GetInt("C107_ID_FLEX");
                
                if (applicationCode.Id != 0)
                {
					applicationCode.Code = dataReader.GetString("C107_CODE_FLEX");
					applicationCode.Description = dataReader.GetString("C107_OMSCHRIJVING_FLEX");
                    pipeDefinition.ApplicationCode = applicationCode;
                }
            }
            else
            {
                NlSfb nlSfb = new NlSfb();
				nlSfb.Id = dataReader.GetInt("C024_ID");
				nlSfb.Code = dataReader.GetString("C024_CODE");
				nlSfb.NlSfbCode = dataReader.GetString("C024_NLSFB");
                // In this branch the NL/SfB is always assigned, even when its id is 0.
                pipeDefinition.NlSFB = nlSfb;

                ApplicationCode applicationCode = new ApplicationCode();
                applicationCode.Id = dataReader.GetInt("C107_ID");
                // When the application code id is 0, ApplicationCode is left unset, and the
                // PipeDefinition getter then creates an empty one.
                if (applicationCode.Id != 0)
                {
					applicationCode.Code = dataReader.GetString("C107_CODE");
					applicationCode.Description = dataReader.GetString("C107_OMSCHRIJVING");
                    pipeDefinition.ApplicationCode = applicationCode;
                }
            }
			
            return pipeDefinition;
		}



		/// <summary>
		/// Shows each pipe's Description and uses its Code as the value. It preselects the item
		/// whose key equals cSelected, and any exception during binding or selection is ignored.
		/// </summary>
		public void PipeCollection2Combo(ComboBox cmbBox, PipeDefinitionCollection pipeCollection, string cSelected)
		{
			try
			{
				cmbBox.ValueMember = "Code";
				cmbBox.DisplayMember = "Description";
			
				cmbBox.DataSource = pipeCollection;
				if(cSelected != null && cSelected.Length > 0 && pipeCollection.Contains(cSelected))
				{
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf((PipeDefinition) pipeCollection[cSelected]);
				}
			}
			catch
			{ 
			}
		}

        public void PipeCollection2Combo(ComboBox cmbBox, PipeDefinitionCollection pipeCollection, NlSfb nlsfb)
        {
            try
            {
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";

                cmbBox.DataSource = pipeCollection;
				if (nlsfb != null && !String.IsNullOrEmpty(nlsfb.NlSfbCode))
                {
                    foreach (PipeDefinition pipe in pipeCollection)
                    {
						// Selects the first pipe whose NL/SfB code equals the given one. Unlike
						// GetPipe4NLSFB on the collection, there is no fallback to another code.
						if (pipe.NlSFB.NlSfbCode == nlsfb.NlSfbCode)
                        {
                            cmbBox.SelectedIndex = cmbBox.Items.IndexOf((PipeDefinition)pipeCollection[pipe.Code]);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

		// Converts a description to a code
		public string GetCodeFromDescription(PipeDefinitionCollection pipeCollection, string description)
		{
			// Because the loop does not stop at a match, a description shared by several pipes
			// yields the code of the last one. A null or unmatched description gives "".
			string code = "";
			if (description != null)
			{
				foreach(PipeDefinition pipe in pipeCollection)
				{
					if (pipe.Description == description)
						code = pipe.Code;
				}
			}
			return code;
		}
	}
}
