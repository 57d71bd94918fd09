/*
 * Looks up ET01_VERTAALKLASSE class-code rows and their ET09_VERTAALKLASSEKENMERKEN filter rows,
 * and turns them into EtKlasseCode and EtimKenmerk objects. Each lookup reads one of two reused
 * SqlQuery objects, adds its own Wheres and OrderByFields, and renders the query to SQL. The SQL
 * text, with a prefix, is the key into the controller's shared Cache, and the database is only
 * read on a miss. getKlasseCode(EtimObject) chains these lookups: it narrows candidates in SQL,
 * screens each one in memory against its filter kenmerken, the product description and a GLN code,
 * and then picks the candidate with the most filter kenmerken.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Exceptions;


namespace Obsatia.Technics.Catalog.Etim
{
	/// <summary>
	/// Holds one connection, one query builder and two query objects per instance, and every lookup
	/// method rebuilds a query object's filters from scratch.
	/// </summary>
	public class EtKlasseCodeController : Controller, IEtKlasseCodeController
	{
		#region Members

		/// <summary>
		/// Every command in this class is created and executed on this connection, and its readers
		/// are read through DbDataReaderHelper.
		/// </summary>
		private IDatabaseConnection m_database;
		/// <summary>
		/// Same object as the base controller's Cache. All lookups store results here, keyed by a
		/// prefix plus the rendered SQL.
		/// </summary>
		private Cache m_klasseCodeCache;

		/// <summary>
		/// Comes from the same connection. It renders each SqlQuery to the text that is both
		/// executed and used as the cache key.
		/// </summary>
		private IQueryBuilder m_queryBuilder;
		/// <summary>
		/// Built on the first read of KlasseCodeQuery and reused by every later lookup on
		/// ET01_VERTAALKLASSE.
		/// </summary>
		private SqlQuery m_klasseCodeQuery;
		private SqlQuery m_klasseKenmerkenQuery;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EtKlasseCodeController"/> class.
		/// </summary>
		public EtKlasseCodeController()
		{
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;

			m_klasseCodeCache = base.Cache;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Always reports false, and the empty setter ignores any assignment, so the value cannot
		/// be switched on.
		/// </summary>
		protected override bool ReadAll
		{
			get { return false; }
			set { }
		}

		/// <summary>
		/// On every read after the first, the same query object comes back with its Wheres and
		/// OrderByFields cleared and its field list kept. Callers must read it once and then add
		/// their filters, because a second read wipes the filters already added.
		/// </summary>
		protected SqlQuery KlasseCodeQuery
		{
			get
			{
				if (m_klasseCodeQuery != null)
				{
					m_klasseCodeQuery.Wheres.Clear();
					m_klasseCodeQuery.OrderByFields.Clear();
					return m_klasseCodeQuery;
				}

				if (m_klasseCodeQuery == null)
				{
					// The selected columns must cover every column CreateKlasseCode reads.
					// ET01_MCCODE is not selected and is only used in Wheres and OrderByFields.
					m_klasseCodeQuery = new SqlQuery(QueryType.Select, "ET01_VERTAALKLASSE");
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "ET01_ID"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "ET01_KLASSECODE"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "ET01_ECKLASSECODE"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "ET01_GROEPNR"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "ET01_KLASSEVOLGNR"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "C022_CODE"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "C004_CODE"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "C042_CODE"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "ET01_PRODUCTSERIE"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "ET01_ETIMTYPE"));
					m_klasseCodeQuery.Fields.Add(new Field("ET01_VERTAALKLASSE", "R188_ID"));
				}
				return m_klasseCodeQuery;
			}
		}

		/// <summary>
		/// Follows the same reuse-and-clear pattern as KlasseCodeQuery, for the
		/// ET09_VERTAALKLASSEKENMERKEN table.
		/// </summary>
		protected SqlQuery KlasseKenmerkenQuery
		{
			get
			{
				if (m_klasseKenmerkenQuery != null)
				{
					m_klasseKenmerkenQuery.Wheres.Clear();
					m_klasseKenmerkenQuery.OrderByFields.Clear();
					return m_klasseKenmerkenQuery;
				}

				if (m_klasseKenmerkenQuery == null)
				{
					// These columns are the ones CreateEtimKenmerk and GetGLNFilterForKlasse read
					// back.
					m_klasseKenmerkenQuery = new SqlQuery(QueryType.Select, "ET09_VERTAALKLASSEKENMERKEN");
					m_klasseKenmerkenQuery.Fields.Add(new Field("ET09_VERTAALKLASSEKENMERKEN", "ET01_ID"));
					m_klasseKenmerkenQuery.Fields.Add(new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_FEATUREID"));
					m_klasseKenmerkenQuery.Fields.Add(new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_KENMERKNR"));
					m_klasseKenmerkenQuery.Fields.Add(new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_GRENSWAARDE"));
					m_klasseKenmerkenQuery.Fields.Add(new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_BOOLWAARDE"));
					m_klasseKenmerkenQuery.Fields.Add(new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_GLNCODE"));
				}
				return m_klasseKenmerkenQuery;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Passes only empty strings, so the overload below adds no Where and returns all class
		/// codes in its standard sort order.
		/// </summary>
		public IList<EtKlasseCode> getKlasseCodeList()
		{
			return getKlasseCodeList(string.Empty, string.Empty, string.Empty, string.Empty);
		}

		/// <summary>
		/// Builds one Where per non-empty argument. ecKlasseCode must match exactly. Product serie,
		/// model code and etim type each get a nested Where that pairs the value test with an OR on
		/// that column being null, so generic rows without a value also come back. Only non-empty
		/// results are cached.
		/// </summary>
		public IList<EtKlasseCode> getKlasseCodeList(string ecKlasseCode, string productSerie, string productModelCode, string etimType)
		{
			IList<EtKlasseCode> klasseCodeList = null;

			try
			{
				// Reading the property here clears filters left over from an earlier lookup on
				// this instance.
				SqlQuery klasseCodeQuery = this.KlasseCodeQuery;

				Field filter = null;
				if (!string.IsNullOrEmpty(ecKlasseCode))
				{
					filter = new Field("ET01_VERTAALKLASSE", "ET01_ECKLASSECODE", FieldType.StringValue, ecKlasseCode);
				}
				if (filter != null)
				{
					klasseCodeQuery.Wheres.Add(new Where(filter, Operator.AND, true));
				}

				filter = null;
				if (!string.IsNullOrEmpty(productSerie))
				{
					filter = new Field("ET01_VERTAALKLASSE", "ET01_PRODUCTSERIE", FieldType.StringValue, productSerie);
				}
				if (filter != null)
				{
					// The GeneratedCode field type carries " is null" as raw SQL text instead of a
					// quoted string value.
					Where whereAdd1 = new Where(new Field("ET01_VERTAALKLASSE", "ET01_PRODUCTSERIE",
															FieldType.GeneratedCode, " is null"), Operator.OR, false);
					Where whereAdd = new Where(filter, Operator.AND, true);
					whereAdd.Wheres.Add(whereAdd1);
					klasseCodeQuery.Wheres.Add(whereAdd);
				}

				filter = null;
				if (!string.IsNullOrEmpty(productModelCode))
				{
					filter = new Field("ET01_VERTAALKLASSE", "ET01_MCCODE", FieldType.StringValue, productModelCode);
				}
				if (filter != null)
				{
					Where whereAdd1 = new Where(new Field("ET01_VERTAALKLASSE", "ET01_MCCODE",
															FieldType.GeneratedCode, " is null"), Operator.OR, false);
					Where whereAdd = new Where(filter, Operator.AND, true);
					whereAdd.Wheres.Add(whereAdd1);
					klasseCodeQuery.Wheres.Add(whereAdd);
				}

				Field filter1 = null;
				if (!string.IsNullOrEmpty(etimType))
				{
					filter1 = new Field("ET01_VERTAALKLASSE", "ET01_ETIMTYPE", FieldType.StringValue, etimType);
				}
				if (filter1 != null)
				{
					Where whereAdd1 = new Where(new Field("ET01_VERTAALKLASSE", "ET01_ETIMTYPE",
															FieldType.GeneratedCode, " is null"), Operator.OR, false);
					Where whereAdd = new Where(filter1, Operator.AND, true);
					whereAdd.Wheres.Add(whereAdd1);
					klasseCodeQuery.Wheres.Add(whereAdd);
				}

				// getKlasseCode walks this list in order and stops at the first candidate that has
				// no filter kenmerken, so this sort order decides which row wins. Model code only
				// joins the sort when it was given as a filter.
				klasseCodeQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("ET01_VERTAALKLASSE", "ET01_ECKLASSECODE")));
				if (!string.IsNullOrEmpty(productModelCode))
				{
					klasseCodeQuery.OrderByFields.Add(new OrderByField(false, 1, new Field("ET01_VERTAALKLASSE", "ET01_MCCODE")));
				}
				klasseCodeQuery.OrderByFields.Add(new OrderByField(false, 2, new Field("ET01_VERTAALKLASSE", "ET01_PRODUCTSERIE")));
				klasseCodeQuery.OrderByFields.Add(new OrderByField(false, 3, new Field("ET01_VERTAALKLASSE", "ET01_ETIMTYPE")));

				// Rendering happens after all Wheres and OrderByFields are added, so the cache key
				// reflects the complete query.
				string strSql = m_queryBuilder.RenderSql(klasseCodeQuery);
				// The cache key is the full SQL text, so the key changes whenever any filter value
				// or order changes. Most methods in this class share the "KlasseCodeCollection:"
				// prefix, and the cast below assumes each SQL text is only ever cached with one
				// result type under that prefix.
				if (m_klasseCodeCache.Contains("KlasseCodeCollection:" + strSql))
				{
					klasseCodeList = (List<EtKlasseCode>)m_klasseCodeCache["KlasseCodeCollection:" + strSql];
				}

				if (klasseCodeList == null)
				{
					klasseCodeList = new List<EtKlasseCode>();

					// The command is disposed straight after ExecuteReader, while the reader is
					// still used until Close below.
					var command = m_database.CreateCommand(strSql);
					var reader = m_database.ExecuteReader(command);
					command.Dispose();
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							EtKlasseCode klasseCode = this.CreateKlasseCode(reader);
							if (klasseCode != null)
							{
								klasseCodeList.Add(klasseCode);
							}
						}
					}
					reader.Close();

					// An empty result is not cached, so a query that matches nothing goes to the
					// database again on every call.
					if (klasseCodeList != null && klasseCodeList.Count > 0)
					{
						m_klasseCodeCache.Set("KlasseCodeCollection:" + strSql, klasseCodeList, CacheType.Read);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a cache entry of another type that fails the cast, is
				// rethrown as a TechnicsException whose message is the full text of the original
				// exception.
				throw new TechnicsException(ex.ToString());
			}
			return klasseCodeList;
		}
		
		/// <summary>
		/// Works in three stages: fetch candidates through getKlasseCodeList, screen each candidate
		/// against its filter kenmerken and its GLN filter, then pick from the candidates that
		/// survive. Returns null when nothing is found or nothing passes.
		/// </summary>
		public EtKlasseCode getKlasseCode(EtimObject etimObject)
		{
			EtKlasseCode klasseCodeFiltered = null;

			//Lees lijst met klassecodes
			IList<EtKlasseCode> klasseCodeList = this.getKlasseCodeList(etimObject.EcKlasseCode, etimObject.Serie, etimObject.ProductModelCode, etimObject.Type);
			// A null or empty list means no class matched in SQL, so no class code is returned.
			if (klasseCodeList == null || klasseCodeList.Count.Equals(0))
			{
				return klasseCodeFiltered;
			}

			//Verzamelde klassecodes, toegewezen kenmerken (gebaseerd op filter)
			Dictionary<EtKlasseCode, EtimKenmerkCollection> collectedKlasseCodes = new Dictionary<EtKlasseCode, EtimKenmerkCollection>();

			//Doorloop alle klassecodes
			foreach (EtKlasseCode klasseCode in klasseCodeList)
			{
				//Controleer of de serie matched met de opgegeven serie uit het product
				if (!string.IsNullOrEmpty(klasseCode.ProductSerie) && !string.IsNullOrEmpty(etimObject.Serie) &&
					!etimObject.Serie.Equals(klasseCode.ProductSerie, StringComparison.InvariantCultureIgnoreCase))
				{
					// The SQL already admits rows whose serie is null, and this check also lets
					// through empty series. It compares case-insensitively, unlike the database
					// comparison.
					continue;
				}

				//Controleer of het etimType matched met het opgegeven type uit het product
				if (!string.IsNullOrEmpty(klasseCode.EtimType) && !string.IsNullOrEmpty(etimObject.Type) &&
					!etimObject.Type.Equals(klasseCode.EtimType, StringComparison.InvariantCultureIgnoreCase))
				{
					continue;
				}

				//Lees alle filter kenmerken per klassecode
				EtimKenmerkCollection filterKenmerkList = this.GetFilterKenmerkenForKlasse(klasseCode);
				// GetFilterKenmerkenForKlasse returns null only for a class with Id 0. The break
				// ends screening, but the selection loop below still runs and can replace this
				// choice. Example: A has 2 filters and passes, then B has none and has an empty
				// EtimType; A's count 2 beats 0, so A is returned.
				if (filterKenmerkList == null || filterKenmerkList.Count.Equals(0))
				{
					//Geen filter karakteristieken aanwezig -> gebruiken
					klasseCodeFiltered = klasseCode;
					break;
				}

				//Controleer of de kenmerken van het product matchen met de kenmerkfilter
				EtimKenmerkCollection customFilterList = new EtimKenmerkCollection(etimObject.Kenmerken);

				bool filterAllowed = true;
				IList<EtimKenmerk> customFilterListAdd = new List<EtimKenmerk>();
				// Every filter kenmerk of the class must be satisfied. filterAllowed only ever
				// moves from true to false, and the loop keeps going after a rejection without
				// undoing it.
				foreach (EtimKenmerk filterKenmerk in filterKenmerkList)
				{
					bool filterFound = false;
					// Picks product kenmerken with the same Eccode, plus any "A"-typed product
					// kenmerk whose GrenswaardeCode equals the filter's. Because of the second
					// clause, the "L" branch below only ever sees kenmerken whose Eccode matches.
					foreach (EtimKenmerk kenmerk in etimObject.Kenmerken.Where(item => item.Eccode.Equals(filterKenmerk.Eccode) ||
						(item.DataType.Equals("A") && item.GrenswaardeCode != null && item.GrenswaardeCode.Equals(filterKenmerk.GrenswaardeCode))))
					{
						//Karakteristiek "classificatieklasse" controle uitvoeren
						if (kenmerk.DataType.Equals("A"))
						{
							//Controle "classificatieklasse" -> karakteristieknr
							if (kenmerk.Eccode.Equals(filterKenmerk.Eccode))
							{
								//Controle "classificatieklasse" -> grenswaardecode
								if (string.Equals(kenmerk.GrenswaardeCode, filterKenmerk.GrenswaardeCode))
								{
									//Karakteristieknr gevonden -> filter toestaan
									filterFound = true;
									break;
								}
								else
								{
									//Karakteristieknr gevonden -> grenswaardecode anders -> filter keihard buitenlaten
									filterAllowed = false;
									break;
								}
							}
							//Controle "classificatieklasse" -> grenswaardecode
							else if (!string.IsNullOrEmpty(kenmerk.GrenswaardeCode) && kenmerk.GrenswaardeCode.Equals(filterKenmerk.GrenswaardeCode))
							{
								//Grenswaardecode gevonden -> filter toestaan
								filterFound = true;
								break;
							}
						}
						//Karakteristiek "ja-nee-veld" controle uitvoeren
						else if (kenmerk.DataType.Equals("L"))
						{
							//Controle "ja-nee-veld" -> Karakteristieknr
							if (kenmerk.Eccode.Equals(filterKenmerk.Eccode))
							{
								//Controle "ja-nee-veld" -> Waarde
								if (kenmerk.BoolValue.Equals(filterKenmerk.BoolValue))
								{
									filterFound = true;
									break;
								}
								//Karakteristikenr gevonden, waarde niet gelijk -> filter keihard buitenlaten
								else
								{
									filterAllowed = false;
									break;
								}
							}
						}
					}

					//Karakteristiek controle -> gebruiken voor alle andere filters (omdat het gevonden moet worden)
					if (!filterFound && filterAllowed)
					{
						// The two listed ja/nee codes test the lower-cased description for the
						// substring "gas", in opposite directions. Example: EF020074 with
						// BoolValue true and the description "Gas kraan" gives "gas kraan", which
						// is allowed. Any other missing ja/nee filter passes only when its
						// BoolValue is false.
						if (filterKenmerk.DataType.Equals("L"))
						{
							//Ja/nee-kenmerk EF020074 -> productomschrijving moet "gas" bevatten bij Ja, en niet bij Nee
							if (filterKenmerk.Eccode.Equals("EF020074"))
							{
								if (filterKenmerk.BoolValue)
								{
									if (!etimObject.ProductOmschrijving.ToLower().Contains("gas"))
									{
										filterAllowed = false;
									}
								}
								else
								{
									if (etimObject.ProductOmschrijving.ToLower().Contains("gas"))
									{
										filterAllowed = false;
									}
								}
							}
							//Ja/nee-kenmerk EF020075 -> omgekeerd
							else if (filterKenmerk.Eccode.Equals("EF020075"))
							{
								if (filterKenmerk.BoolValue)
								{
									if (etimObject.ProductOmschrijving.ToLower().Contains("gas"))
									{
										filterAllowed = false;
									}
								}
								else
								{
									if (!etimObject.ProductOmschrijving.ToLower().Contains("gas"))
									{
										filterAllowed = false;
									}
								}
							}
							else
							{
								//Overige ja/nee-filters die niet gevonden zijn -> alleen toestaan bij Nee
								if (filterKenmerk.BoolValue)
								{
									filterAllowed = false;
								}
							}
						}
						//Controle klasse -> gebruiken voor subtype 'rechte koppeling'
						else if (filterKenmerk.Eccode.Equals("EF000051") && klasseCode.SubType != null)
						{
							//SubType ParentCode moet V zijn, omdat subType code EC001044 valt onder EV (Verloop-/overgangskoppeing)
							//SubType Code is PUNT -> Verloop-/Overgangskoppeling: EV020310 (Punt koppeling)
							if (klasseCode.SubType.Parent.Code.Equals("V") && !klasseCode.SubType.Code.Equals("PUNT"))
							{
								//Omschrijving bevat Verloop -> Verloop-/overgangskoppeling: EV020022 (Verloopkoppeling)
								if (etimObject.ProductOmschrijving.ToLower().Contains("verloop"))
								{
									customFilterListAdd.Add(new EtimKenmerk("EF000051", "EV020022"));
								}
								//Omschrijving bevat Overgang -> Verloop-/overgangskoppeling: EV020051 (Overgangskoppeling (GN))
								else if (etimObject.ProductOmschrijving.ToLower().Contains("overgang"))
								{
									customFilterListAdd.Add(new EtimKenmerk("EF000051", "EV020051"));
								}
								//Niet toegestaan
								else
								{
									filterAllowed = false;
								}
							}
							//SubType ParentCode moet RK zijn, omdat het een subType is van Rechte koppeling (RK)
							//Omschrijving bevat rechte koppeling -> Rechte koppeling: EV020019 (Rechte koppeling (T[ussen]))
							else if (klasseCode.SubType.Parent.Code.Equals("RK"))
							{
								if (etimObject.ProductOmschrijving.ToLower().Contains("rechte koppeling"))
								{
									customFilterListAdd.Add(new EtimKenmerk("EF000051", "EV020019"));
								}
								else
								{
									filterAllowed = false;
								}
							}
							//SubType Code is PUNT -> Verloop-/Overgangskoppeling: EV020310 (Punt koppeling)
							else if (klasseCode.SubType.Code.Equals("PUNT"))
							{
								//Omschrijving bevat koppeling -> Verloop-/overgangskoppeling: EV020310 (Punt koppeling)
								if (etimObject.ProductOmschrijving.ToLower().Contains("koppeling"))
								{
									customFilterListAdd.Add(new EtimKenmerk("EF000051", "EV020310"));
								}
								else
								{
									filterAllowed = false;
								}
							}
							else
							{
								filterAllowed = false;
							}
						}
						else
						{
							//Controle of filter bij de klasse mag
							filterAllowed = false;
						}
					}
				}

				//Filter bij de klasse mag -> GLN controle uitvoeren 
				if (filterAllowed)
				{
					if (!string.IsNullOrEmpty(etimObject.GLNFabrikant))
					{
						string glnCodeFilter = this.GetGLNFilterForKlasse(klasseCode);
						if (string.IsNullOrEmpty(glnCodeFilter))
						{
							//Geen GLN-Filter bekend? - overige op voorkeur product GLN (geen karakteristiek bekend)
							collectedKlasseCodes.Add(klasseCode, filterKenmerkList);
						}
						else if (etimObject.GLNFabrikant.Equals(glnCodeFilter))
						{
							//GLN-Filter product == GLN-Filter klasse
							collectedKlasseCodes.Add(klasseCode, filterKenmerkList);
						}
					}
					else
					{
						collectedKlasseCodes.Add(klasseCode, filterKenmerkList);
					}
				}
			}

			//Check default & filters
			int collectedFilters = 0;
			foreach (KeyValuePair<EtKlasseCode, EtimKenmerkCollection> item in collectedKlasseCodes)
			{
				if (item.Value.Count > collectedFilters)
				{
					if (klasseCodeFiltered == null || string.IsNullOrEmpty(klasseCodeFiltered.EtimType))
					{
						klasseCodeFiltered = item.Key;
						collectedFilters = item.Value.Count;
					}
					else if (!string.IsNullOrEmpty(item.Key.EtimType) && item.Key.EtimType.Equals(etimObject.Type))
					{
						klasseCodeFiltered = item.Key;
						collectedFilters = item.Value.Count;
					}
				}
			}

			//Return KlasseCode
			return klasseCodeFiltered;
		}
		
		/// <summary>
		/// Returns 0 when no class code is found, and otherwise the FamilyID read from R188_ID.
		/// </summary>
		public int getFamilyID(EtimObject etimObject)
		{
			int familyID = 0;
			var klasseCode = getKlasseCode(etimObject);
			if (klasseCode != null)
			{
				familyID = klasseCode.FamilyID;
			}
			return familyID;
		}

		/// <summary>
		/// When both id and code are given, id wins. The id is inserted as raw number text through
		/// GeneratedCode, and the code as a string value. Only the first row is read, and a miss is
		/// not cached.
		/// </summary>
		public EtKlasseCode getKlasseCode(int id, string code)
		{
			EtKlasseCode klasseCode = null;
			// With neither an id nor a code there is nothing to filter on, so null is returned
			// without querying.
			if(id == 0 && string.IsNullOrEmpty(code))
			{
				return klasseCode;
			}

			try
			{
				SqlQuery klasseCodeQuery = this.KlasseCodeQuery;

				Field filter;
				if (id != 0)
				{
					filter = new Field("ET01_VERTAALKLASSE", "ET01_ID", FieldType.GeneratedCode, id.ToString());
				}
				else
				{
					filter = new Field("ET01_VERTAALKLASSE", "ET01_ECKLASSECODE", FieldType.StringValue, code);
				}
				if (filter != null)
				{
					klasseCodeQuery.Wheres.Add(new Where(filter, Operator.AND, true));
				}

				string strSql = m_queryBuilder.RenderSql(klasseCodeQuery);
				if (m_klasseCodeCache.Contains("KlasseCodeCollection:" + strSql))
				{
					klasseCode = (EtKlasseCode)m_klasseCodeCache["KlasseCodeCollection:" + strSql];
				}

				if (klasseCode == null)
				{
					var command = m_database.CreateCommand(strSql);
					var reader = m_database.ExecuteReader(command);
					command.Dispose();
					if (reader.Read())
					{
						klasseCode = CreateKlasseCode(reader);
					}
					reader.Close();

					if (klasseCode != null)
					{
						m_klasseCodeCache.Set("KlasseCodeCollection:" + strSql, klasseCode, CacheType.Read);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return klasseCode;
		}
		
		/// <summary>
		/// Looks a class code up by C022_CODE and reads only the first row. When no row matches,
		/// the blank EtKlasseCode created below is returned and cached, so callers get a non-null
		/// object holding default values.
		/// </summary>
		public EtKlasseCode getEtKlasseCode(string c022_code)
		{
			EtKlasseCode klasseCode = null;
			if (string.IsNullOrEmpty(c022_code))
			{
				return klasseCode;
			}

			try
			{
				SqlQuery klasseCodeQuery = this.KlasseCodeQuery;

				Field filter = new Field("ET01_VERTAALKLASSE", "C022_CODE", FieldType.StringValue, c022_code);
				if (filter != null)
				{
					klasseCodeQuery.Wheres.Add(new Where(filter, Operator.AND, true));
				}

				string strSql = m_queryBuilder.RenderSql(klasseCodeQuery);
				if (m_klasseCodeCache.Contains("KlasseCodeCollection:" + strSql))
				{
					klasseCode = (EtKlasseCode)m_klasseCodeCache["KlasseCodeCollection:" + strSql];
				}

				if (klasseCode == null)
				{
					klasseCode = new EtKlasseCode();

					var command = m_database.CreateCommand(strSql);
					var reader = m_database.ExecuteReader(command);
					command.Dispose();
					if (reader.Read())
					{
						klasseCode = CreateKlasseCode(reader);
					}
					reader.Close();

					if (klasseCode != null)
					{
						m_klasseCodeCache.Set("KlasseCodeCollection:" + strSql, klasseCode, CacheType.Read);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return klasseCode;
		}
		
		/// <summary>
		/// Turns each class row of a node implementation into an EtimObject that carries only
		/// EcKlasseCode and the class's filter kenmerken. Its SQL matches
		/// getEtKlasseCodes4NodeImplementation, and the separate "EtimFilterCollection:" prefix
		/// keeps the two result types apart in the cache.
		/// </summary>
		public IList<EtimObject> getEtimFilterObjects4NodeImplementation(string c004_code)
		{
			IList<EtimObject> etimfilterList = null;
			if (string.IsNullOrEmpty(c004_code))
			{
				return etimfilterList;
			}

			try
			{
				SqlQuery klasseCodeQuery = this.KlasseCodeQuery;

				Field filter = new Field("ET01_VERTAALKLASSE", "C004_CODE", FieldType.StringValue, c004_code);
				if (filter != null)
				{
					klasseCodeQuery.Wheres.Add(new Where(filter, Operator.AND, true));
				}

				string strSql = m_queryBuilder.RenderSql(klasseCodeQuery);
				if (m_klasseCodeCache.Contains("EtimFilterCollection:" + strSql))
				{
					etimfilterList = (IList<EtimObject>)m_klasseCodeCache["EtimFilterCollection:" + strSql];
				}

				if (etimfilterList == null)
				{
					etimfilterList = new List<EtimObject>();

					var command = m_database.CreateCommand(strSql);
					var reader = m_database.ExecuteReader(command);
					command.Dispose();
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							EtKlasseCode klasseCode = this.CreateKlasseCode(reader);
							if (klasseCode != null)
							{
								//Lees alle filter kenmerken per klassecode
								EtimKenmerkCollection filterKenmerkList = this.GetFilterKenmerkenForKlasse(klasseCode);

								EtimObject klasseCodeFilter = new EtimObject();
								klasseCodeFilter.EcKlasseCode = klasseCode.EcKlasseCode;
								klasseCodeFilter.Kenmerken = filterKenmerkList.ToKenmerkArray();
								etimfilterList.Add(klasseCodeFilter);
							}
						}
					}
					reader.Close();

					// Unlike getKlasseCodeList, this method also caches an empty list.
					if (etimfilterList != null)
					{
						m_klasseCodeCache.Set("EtimFilterCollection:" + strSql, etimfilterList, CacheType.Read);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return etimfilterList;
		}

		/// <summary>
		/// Same query as getEtimFilterObjects4NodeImplementation but returns the class codes
		/// themselves, cached under "KlasseCodeCollection:". Empty lists are cached as well.
		/// </summary>
		public IList<EtKlasseCode> getEtKlasseCodes4NodeImplementation(string c004_code)
		{
			IList<EtKlasseCode> etklassecodeList = null;
			if (string.IsNullOrEmpty(c004_code))
			{
				return etklassecodeList;
			}

			try
			{
				SqlQuery klasseCodeQuery = this.KlasseCodeQuery;

				Field filter = new Field("ET01_VERTAALKLASSE", "C004_CODE", FieldType.StringValue, c004_code);
				if (filter != null)
				{
					klasseCodeQuery.Wheres.Add(new Where(filter, Operator.AND, true));
				}

				string strSql = m_queryBuilder.RenderSql(klasseCodeQuery);
				if (m_klasseCodeCache.Contains("KlasseCodeCollection:" + strSql))
				{
					etklassecodeList = (List<EtKlasseCode>)m_klasseCodeCache["KlasseCodeCollection:" + strSql];
				}

				if (etklassecodeList == null)
				{
					etklassecodeList = new List<EtKlasseCode>();

					var command = m_database.CreateCommand(strSql);
					var reader = m_database.ExecuteReader(command);
					command.Dispose();
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							EtKlasseCode klasseCode = this.CreateKlasseCode(reader);
							if (klasseCode != null)
							{
								etklassecodeList.Add(klasseCode);
							}
						}
					}
					reader.Close();

					if (etklassecodeList != null)
					{
						m_klasseCodeCache.Set("KlasseCodeCollection:" + strSql, etklassecodeList, CacheType.Read);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return etklassecodeList;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Maps the current row. Each row also triggers a SubType lookup and, when C004_CODE is
		/// set, a NodeImplementation lookup through new controller instances.
		/// </summary>
		private EtKlasseCode CreateKlasseCode(DbDataReaderHelper reader)
		{
			int etId = reader.GetInt("ET01_ID");
			string klasseCode = reader.GetString("ET01_KLASSECODE");
			string groepNr = reader.GetString("ET01_GROEPNR");
			string klasseVolgnNr = reader.GetString("ET01_KLASSEVOLGNR");
			string subtypeCode = reader.GetString("C022_CODE");

			EtKlasseCode classification = new EtKlasseCode();
			classification.Id = etId;
			classification.KlasseCode = klasseCode;
			classification.EcKlasseCode = reader.GetString("ET01_ECKLASSECODE");
			classification.GroepNr = groepNr;
			classification.KlasseVolgNr = klasseVolgnNr;

			SubType subtype = new SubTypeController().getSubType(0, subtypeCode);
			classification.SubType = subtype;

			classification.ProductSerie = reader.GetString("ET01_PRODUCTSERIE");
			// A null EtimType becomes "", which is the state the empty-checks and the Equals call
			// in getKlasseCode work with.
			classification.EtimType = reader.GetString("ET01_ETIMTYPE") ?? "";
			classification.FamilyID = reader.GetInt("R188_ID");

			//Nodeimplementation
			string c004Code = reader.GetString("C004_CODE");
			if (!string.IsNullOrEmpty(c004Code))
			{
				classification.NodeImplementation = new NodeImplementationController().getNodeImplementation(0, c004Code);
			}

			//Partfamily
			string c042Code = reader.GetString("C042_CODE");
			// HulpstukFamilyCode falls back to the node implementation's part family code.
			// Example: C042_CODE is null and C004_CODE "N1" resolves to a part family with code
			// "PF", so the result is "PF".
			if (string.IsNullOrEmpty(c042Code) && classification.NodeImplementation != null && classification.NodeImplementation.PartFamily != null)
			{
				c042Code = classification.NodeImplementation.PartFamily.Code;
			}
			classification.HulpstukFamilyCode = c042Code;

			return classification;
		}

		/// <summary>
		/// Returns null for a null class or Id 0, and otherwise a collection sorted by feature id
		/// without entries that Contains already reports. Only non-empty collections are cached, so
		/// classes without filter rows query again on each call.
		/// </summary>
		private EtimKenmerkCollection GetFilterKenmerkenForKlasse(EtKlasseCode etKlasseCode)
		{
			EtimKenmerkCollection kenmerkList = null;
			if (etKlasseCode == null || etKlasseCode.Id.Equals(0))
			{
				return kenmerkList;
			}

			try
			{
				SqlQuery klasseKenmerkenQuery = this.KlasseKenmerkenQuery;

				//ET01_ID
				Field filter = new Field("ET09_VERTAALKLASSEKENMERKEN", "ET01_ID", FieldType.GeneratedCode, etKlasseCode.Id.ToString());
				if (filter != null)
				{
					klasseKenmerkenQuery.Wheres.Add(new Where(filter, Operator.AND, true));
				}

				klasseKenmerkenQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_FEATUREID")));

				string strSql = m_queryBuilder.RenderSql(klasseKenmerkenQuery);
				if (m_klasseCodeCache.Contains("KlasseCodeCollection:" + strSql))
				{
					kenmerkList = (EtimKenmerkCollection)m_klasseCodeCache["KlasseCodeCollection:" + strSql];
				}

				if (kenmerkList == null)
				{
					kenmerkList = new EtimKenmerkCollection();

					var command = m_database.CreateCommand(strSql);
					var reader = m_database.ExecuteReader(command);
					command.Dispose();
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							EtimKenmerk kenmerk = this.CreateEtimKenmerk(reader);
							// Duplicate rows for the same class are dropped here, so the count
							// used to rank candidates in getKlasseCode counts each kenmerk once.
							if (!kenmerkList.Contains(kenmerk))
							{
								kenmerkList.Add(kenmerk);
							}
						}
					}
					reader.Close();

					if (kenmerkList != null && kenmerkList.Count > 0)
					{
						m_klasseCodeCache.Set("KlasseCodeCollection:" + strSql, kenmerkList, CacheType.Read);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return kenmerkList;
		}

		/// <summary>
		/// Returns the ET09_GLNCODE of the first row for the class, or null when there are no rows
		/// or the class has Id 0. Null or empty results are not cached.
		/// </summary>
		private string GetGLNFilterForKlasse(EtKlasseCode etKlasseCode)
		{
			string glnCode = null;
			if (etKlasseCode == null || etKlasseCode.Id.Equals(0))
			{
				return glnCode;
			}

			try
			{
				SqlQuery klasseKenmerkenQuery = this.KlasseKenmerkenQuery;

				//ET01_ID
				Field filter = new Field("ET09_VERTAALKLASSEKENMERKEN", "ET01_ID", FieldType.GeneratedCode, etKlasseCode.Id.ToString());
				if (filter != null)
				{
					klasseKenmerkenQuery.Wheres.Add(new Where(filter, Operator.AND, true));
				}

				//ET09_GLNCODE
				klasseKenmerkenQuery.Wheres.Add(new Where(new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_GLNCODE", FieldType.GeneratedCode, "is not null"), Operator.OR, true));

				klasseKenmerkenQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("ET09_VERTAALKLASSEKENMERKEN", "ET09_FEATUREID")));

				string strSql = m_queryBuilder.RenderSql(klasseKenmerkenQuery);
				if (m_klasseCodeCache.Contains("KlasseCodeCollection:" + strSql))
				{
					glnCode = (string)m_klasseCodeCache["KlasseCodeCollection:" + strSql];
				}

				if (glnCode == null)
				{
					var command = m_database.CreateCommand(strSql);
					var reader = m_database.ExecuteReader(command);
					command.Dispose();
					if (reader.HasRows)
					{
						// Only the first row is read, so with several rows the feature-id ordering
						// decides which GLN code is returned.
						reader.Read();
						glnCode = reader.GetString("ET09_GLNCODE");
					}
					reader.Close();

					if (!string.IsNullOrEmpty(glnCode))
					{
						m_klasseCodeCache.Set("KlasseCodeCollection:" + strSql, glnCode, CacheType.Read);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}

			return glnCode;
		}

		/// <summary>
		/// Returns null when ET09_FEATUREID is empty. An empty GRENSWAARDE with a non-null
		/// BOOLWAARDE gives a bool kenmerk that is true only for 1. Example: GRENSWAARDE null and
		/// BOOLWAARDE 0 gives false. Any non-empty GRENSWAARDE gives a value kenmerk, whatever
		/// BOOLWAARDE holds.
		/// </summary>
		private EtimKenmerk CreateEtimKenmerk(DbDataReaderHelper reader)
		{
			EtimKenmerk etimKenmerk = null;
			string featureid = reader.GetString("ET09_FEATUREID");
			if (string.IsNullOrEmpty(featureid))
			{
				return etimKenmerk;
			}

			//A=String / L=Long (bool)
			string grenswaardecode = reader.GetString("ET09_GRENSWAARDE");
			if (string.IsNullOrEmpty(grenswaardecode) && !reader.IsDBNull("ET09_BOOLWAARDE"))
			{
				var boolwaarde = reader.GetInt("ET09_BOOLWAARDE");
				etimKenmerk = new EtimKenmerk(0, featureid, boolwaarde == 1);
			}
			else
			{
				// Also reached when both columns are empty, so the value kenmerk can carry a null
				// or empty grenswaarde.
				etimKenmerk = new EtimKenmerk(0, featureid, grenswaardecode);
			}

			return etimKenmerk;
		}

		#endregion
	}
}
