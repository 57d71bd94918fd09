/*
 * Reads, inserts, updates and deletes user-defined parts and their connectors in the
 * U001_USERCOMPONENTEN and U002_USERVERBINDINGEN tables of the "USER" database connection. Reads
 * take one of two reusable select queries, which are reset on each access, add filters, render the
 * query to SQL and look up the cache under a prefix plus that SQL text before going to the
 * database. Each row becomes a UserPart through CreateUserPart, which also loads the connectors of
 * non-composite parts. Writes build insert, update or delete queries field by field, run them in a
 * transaction (save and update skip it on SQLite) and then flush the whole cache, so the next read
 * goes back to the database.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Catalog.Preferences;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Controller for user parts; the base class supplies the Cache that this class shares for
	/// parts, part lists and connector lists.
	/// </summary>
	public class UserPartController : Controller, IUserPartController
	{// class UserPartController : begin
		/// <summary>
		/// Connection registered under "USER"; all SQL in this class is rendered and executed
		/// through it.
		/// </summary>
		private IDatabaseConnection m_database;
		/// <summary>
		/// Same object as base.Cache, so FlushCache and m_userPartCache.Flush() clear the same
		/// entries.
		/// </summary>
		private Cache m_userPartCache;

		/// <summary>
		/// Renders SqlQuery objects into SQL strings for the USER database; the rendered text also
		/// serves as the cache key suffix.
		/// </summary>
		private IQueryBuilder m_queryBuilder;
		/// <summary>
		/// Built once on first access of UserPartQuery and then reused with its filters cleared.
		/// </summary>
		private SqlQuery m_userPartQuery;
		/// <summary>
		/// Built once on first access of UserConnectorQuery and then reused with its filters
		/// cleared.
		/// </summary>
		private SqlQuery m_userConnectorQuery;

		/// <summary>
		/// The "USER" entry must exist in DatabaseConnections.Collection before construction,
		/// because its QueryBuilder is read straight away.
		/// </summary>
		public UserPartController()
			: base()
		{
			// Every query in this controller goes to this connection.
			this.m_database = DatabaseConnections.Collection["USER"];
			this.m_queryBuilder = m_database.QueryBuilder;
			// Kept in a field so the read and write paths below can use the base cache without
			// going through base each time.
			this.m_userPartCache = base.Cache;
		}

		/// <summary>
		/// Always reports false and ignores assignments, so nothing can switch this controller into
		/// read-all mode.
		/// </summary>
		protected override bool ReadAll
		{
			get { return false; }
			set { }
		}

		/// <summary>
		/// Returns the shared select on U001_USERCOMPONENTEN with its where and order-by lists
		/// emptied, so each caller starts unfiltered. Because one instance is shared, a caller must
		/// finish adding clauses and render it before anything else reads this property.
		/// </summary>
		protected SqlQuery UserPartQuery
		{
			get
			{
				// Reuse path: clearing here removes the filters and sort order left by the
				// previous caller.
				if (m_userPartQuery != null)
				{
					m_userPartQuery.Wheres.Clear();
					m_userPartQuery.OrderByFields.Clear();
					return m_userPartQuery;
				}

				// Only reached on first use; the twelve selected columns are the ones
				// CreateUserPart reads by name, so a column used there must also be listed here.
				if (m_userPartQuery == null)
				{
					m_userPartQuery = new SqlQuery(QueryType.Select, "U001_USERCOMPONENTEN");
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_ID"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_ARTIKELNR"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "C012_ID"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "C012_CODE"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U003_ID"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_SYMBOOLNAAM"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_OMSCHRIJVING"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_PLAATJE"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "C117_ID"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "C117_CODE"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_SAMENSTELLING"));
					m_userPartQuery.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_INSERTCONNECTOR"));
				}
				return m_userPartQuery;
			}
		}

		/// <summary>
		/// Same reuse pattern as UserPartQuery, for U002_USERVERBINDINGEN. It is a separate
		/// instance, so CreateUserPart can fetch connectors through it without touching the part
		/// query that is being read.
		/// </summary>
		protected SqlQuery UserConnectorQuery
		{
			get
			{
				// Clears the part-id filter and port ordering that getUserConnectorCollection
				// added last time.
				if (m_userConnectorQuery != null)
				{
					m_userConnectorQuery.Wheres.Clear();
					m_userConnectorQuery.OrderByFields.Clear();
					return m_userConnectorQuery;
				}

				if (m_userConnectorQuery == null)
				{
					// The columns listed here are the ones CreateUserConnector reads by name; the
					// geometry columns feed the Position, Direction and WidthDirection arrays.
					m_userConnectorQuery = new SqlQuery(QueryType.Select, "U002_USERVERBINDINGEN");
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_ID"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_POORTNR"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_POORTCODE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_OMSCHRIJVING"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U001_ID"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C007_ID"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C007_CODE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C038_ID"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C038_CODE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C024_CODE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C120_ID"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C120_CODE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C121_ID"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "C121_CODE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_VORM"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_DIAMETER"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_BREEDTE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_HOOGTE"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_X"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_Y"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_Z"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_XAFTAKX"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_XAFTAKY"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_XAFTAKZ"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_YAFTAKX"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_YAFTAKY"));
					m_userConnectorQuery.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_YAFTAKZ"));
				}
				return m_userConnectorQuery;

			}
		}

		/// <summary>
		/// Passing a null collection makes the overload below add no classification filter, so
		/// every user part is returned.
		/// </summary>
		public UserPartCollection getUserPartCollection()
		{
			ClassificationCollection classificationCollection = null;
			// no classificationCollection so no classification is used
			return getUserPartCollection(classificationCollection);
		}

		/// <summary>
		/// Wraps a single classification in a collection so it goes through the same IN-filter path
		/// as a list.
		/// </summary>
		public UserPartCollection getUserPartCollection(Classification classification)
		{
			ClassificationCollection classificationCollection = new ClassificationCollection();
			classificationCollection.Add(classification);
			return getUserPartCollection(classificationCollection);
		}

		/// <summary>
		/// Loads user parts, filtered to the given classification ids when a collection is passed,
		/// sorted by article number descending. A cached list is returned when present under
		/// "UserPartCollection:" plus the rendered SQL; otherwise the database is read. Any failure
		/// is rethrown as TechnicsException carrying the full exception text.
		/// </summary>
		public UserPartCollection getUserPartCollection(ClassificationCollection classificationCollection)
		{
			UserPartCollection userPartCollection = null;
			try
			{
				SqlQuery query = this.UserPartQuery;
				if (classificationCollection != null)
				{
					// Build the where clause
					Field field;
					// The id list goes into the field value as raw text; for classifications with
					// ids 3 and 7 the loop below builds " in (3,7)".
					string classIdList = " in (";
					bool addComma = false;
					foreach (Classification classification in classificationCollection)
					{
						// addComma is false only for the first id, so commas go between ids and
						// never before the first one.
						if (addComma)
						{
							classIdList += ",";
						}
						classIdList += classification.Id.ToString();
						addComma = true;
					}
					classIdList += ")";
					field = new Field("U001_USERCOMPONENTEN", "U003_ID", FieldType.INT, classIdList);
					// Filters on U003_ID, the classification column of the part table.
					query.Wheres.Add(new Where(field, Operator.IN, true));
				}
				// Added after the filters; the reused query had its previous ordering cleared by
				// UserPartQuery.
				query.OrderByFields.Add(new OrderByField(true, SortOrderDirection.Descending, new Field("U001_USERCOMPONENTEN", "U001_ARTIKELNR")));

				//Execute query
				string strQuery = m_queryBuilder.RenderSql(query);
				//Check the Cache
				if (m_userPartCache.Contains("UserPartCollection:" + strQuery))
				{
					// The key holds the full SQL text, so a different filter or ordering gives a
					// different cache entry.
					userPartCollection = (UserPartCollection)m_userPartCache["UserPartCollection:" + strQuery];
				}
				if (userPartCollection == null)
				{
					userPartCollection = new UserPartCollection();
					// Cache miss: run the rendered SQL directly.
					DbCommand cmd = this.m_database.CreateCommand(strQuery);

					// The command is disposed once the reader exists; the reader is closed after
					// all rows are read.
					DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
					cmd.Dispose();
					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							UserPart userPart = CreateUserPart(dataReader);
							// The collection holds the result of CloneValues, not the object built
							// from the reader.
							userPartCollection.Add(userPart.CloneValues());
						}
					}
					dataReader.Close();
					if (userPartCollection != null)
					{
						// Empty results are not cached, so a search that finds nothing goes to the
						// database again on every call.
						if (userPartCollection.Count > 0)
						{
							m_userPartCache.Set("UserPartCollection:" + strQuery, userPartCollection, CacheType.User);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return userPartCollection;
		}

		/// <summary>
		/// Free-text search: when searchText is given, adds a LIKE filter on both description and
		/// article number with the text wrapped in %...%, e.g. "valve" becomes "%valve%". A null or
		/// empty text gives all parts. Caching and row handling match the classification overload.
		/// </summary>
		public UserPartCollection getUserPartCollection(string searchText)
		{
			UserPartCollection userPartCollection = null;
			try
			{
				SqlQuery query = this.UserPartQuery;
				if (!string.IsNullOrEmpty(searchText))
				{
					// Wildcards on both sides match the text anywhere in the description.
					Field field = new Field("U001_USERCOMPONENTEN", "U001_OMSCHRIJVING", FieldType.STRING, "%" + searchText + "%");
					query.Wheres.Add(new Where(field, Operator.LIKE, false));
					// Same pattern applied to the article number.
					field = new Field("U001_USERCOMPONENTEN", "U001_ARTIKELNR", FieldType.STRING, "%" + searchText + "%");
					query.Wheres.Add(new Where(field, Operator.LIKE, false));
				}
				query.OrderByFields.Add(new OrderByField(true, SortOrderDirection.Descending, new Field("U001_USERCOMPONENTEN", "U001_ARTIKELNR")));

				//Execute query
				string strQuery = m_queryBuilder.RenderSql(query);
				//Check the Cache
				if (m_userPartCache.Contains("UserPartCollection:" + strQuery))
				{
					userPartCollection = (UserPartCollection)m_userPartCache["UserPartCollection:" + strQuery];
				}
				// Cache miss, or the key was absent: query the database and build a fresh list.
				if (userPartCollection == null)
				{
					userPartCollection = new UserPartCollection();
					DbCommand cmd = this.m_database.CreateCommand(strQuery);

					DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
					cmd.Dispose();
					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							UserPart userPart = CreateUserPart(dataReader);
							userPartCollection.Add(userPart.CloneValues());
						}
					}
					dataReader.Close();
					if (userPartCollection != null)
					{
						if (userPartCollection.Count > 0)
						{
							// Only non-empty results are stored, under the same
							// "UserPartCollection:" prefix as the classification overload; the SQL
							// text keeps the keys apart.
							m_userPartCache.Set("UserPartCollection:" + strQuery, userPartCollection, CacheType.User);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return userPartCollection;
		}

		/// <summary>
		/// Finds one part. A non-zero id filters on U001_ID alone; otherwise the article number and
		/// classificationID are both required to match. With id 0 and an empty article number it
		/// returns null without querying. Only the first returned row is used, and the result is
		/// cached under "UserPart:" plus the SQL when found.
		/// </summary>
		public UserPart getUserPart(int id, string articlenumber, int classificationID)
		{
			UserPart userPart = null;

			//No parameters ? then return null 
			if (id == 0 && string.IsNullOrEmpty(articlenumber))
				return userPart;

			try
			{
				SqlQuery query = this.UserPartQuery;
				Field field;
				// The id takes precedence: articlenumber and classificationID are ignored whenever
				// id is non-zero.
				if (id != 0)
				{
					field = new Field("U001_USERCOMPONENTEN", "U001_ID", FieldType.INT, id.ToString());
				}
				else
				{
					// The article number where is added here, and the classification where is
					// added by the shared line below.
					field = new Field("U001_USERCOMPONENTEN", "U001_ARTIKELNR", FieldType.STRING, articlenumber);
					query.Wheres.Add(new Where(field, Operator.EQUAL, true));
					field = new Field("U001_USERCOMPONENTEN", "U003_ID", FieldType.INT, classificationID.ToString());
				}
				// Adds whichever field the branch left in field: the id, or the classification id.
				query.Wheres.Add(new Where(field, Operator.EQUAL, true));

				//Execute query
				string strQuery = m_queryBuilder.RenderSql(query);
				//Check the Cache
				if (m_userPartCache.Contains("UserPart:" + strQuery))
				{
					userPart = (UserPart)m_userPartCache["UserPart:" + strQuery];
				}
				if (userPart == null)
				{
					DbCommand cmd = this.m_database.CreateCommand(strQuery);

					DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
					cmd.Dispose();
					if (dataReader.HasRows)
					{
						// Reads only the first row even if several match.
						dataReader.Read();
						userPart = CreateUserPart(dataReader);
					}
					dataReader.Close();
					// A miss leaves userPart null, and nothing is cached, so the next call queries
					// again.
					if (userPart != null)
					{
						m_userPartCache.Set("UserPart:" + strQuery, userPart, CacheType.User);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return userPart;
		}

		/// <summary>
		/// Maps the current reader row to a UserPart. Manufacturer, pressure increment and
		/// classification are resolved through their own controllers from the id and code columns.
		/// For non-composite parts, another query loads the connectors while this reader is still
		/// on the row. Errors come back wrapped in TechnicsException.
		/// </summary>
		private UserPart CreateUserPart(DbDataReaderHelper dataReader)
		{
			UserPart userPart = new UserPart();
			try
			{
				userPart.Id = dataReader.GetInt("U001_ID");
				userPart.ArticleNr = dataReader.GetString("U001_ARTIKELNR");
				userPart.Description = dataReader.GetString("U001_OMSCHRIJVING");
				userPart.SymbolName = dataReader.GetString("U001_SYMBOOLNAAM");
				userPart.ImageName = dataReader.GetString("U001_PLAATJE");
				// Any non-zero value in U001_SAMENSTELLING marks the part as a composition.
				userPart.IsComposition = (dataReader.GetInt("U001_SAMENSTELLING") != 0);
				userPart.InsertPort = dataReader.GetInt("U001_INSERTCONNECTOR");

				ManufacturerController manufacturerController = new ManufacturerController();
				userPart.Manufacturer = manufacturerController.getManufacturer(dataReader.GetInt("C012_ID"), dataReader.GetString("C012_CODE"));

				PressureIncrementController pressureIncrementController = new PressureIncrementController();
				userPart.PressureIncrement = pressureIncrementController.getPressureIncrement(dataReader.GetInt("C117_ID"), dataReader.GetString("C117_CODE"));

				ClassificationController classificationController = new ClassificationController();
				// The classification is looked up by U003_ID only, with no code.
				userPart.Classification = classificationController.getClassification(dataReader.GetInt("U003_ID"), null);

				// Compositions get no connectors; only simple parts have rows in
				// U002_USERVERBINDINGEN.
				if (!userPart.IsComposition)
				{
					ConnectorCollection connectorCollection = new ConnectorCollection();
					// Goes through the connector cache as well, keyed on this part's U001_ID.
					connectorCollection = this.getUserConnectorCollection(dataReader.GetInt("U001_ID"));
					userPart.AddConnectors(connectorCollection);
				}

			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return userPart;
		}

		/// <summary>
		/// Builds the shared column list for inserting or updating a part row; the caller adds the
		/// where for updates. With a null part the query has a table but no fields. Manufacturer,
		/// Classification and SymbolName must be non-null, because they are read without checks.
		/// Manufacturer and pressure increment are stored by code.
		/// </summary>
		private SqlQuery MakeUserPartInsert_UpdateQuery(QueryType queryType, UserPart userPart)
		{
			SqlQuery query = new SqlQuery(queryType, "U001_USERCOMPONENTEN");

			if (userPart == null)
				return query;

			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_ARTIKELNR", FieldType.STRING, userPart.ArticleNr));
			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "C012_CODE", FieldType.STRING, userPart.Manufacturer.Code));
			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U003_ID", FieldType.INT, userPart.Classification.Id.ToString()));

			// A trailing ".dwg" in any letter case is cut before saving, e.g. "Pump.DWG" becomes
			// "Pump". Remove cuts at the first ".dwg" found, so "a.dwg.dwg" becomes "a".
			string symbolName = userPart.SymbolName;
			// dwg extensie niet meenemen in database
			if (symbolName.ToLower().EndsWith(".dwg"))
			{
				symbolName = symbolName.Remove(symbolName.ToLower().IndexOf(".dwg"));
			}

			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_SYMBOOLNAAM", FieldType.STRING, symbolName));


			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_OMSCHRIJVING", FieldType.STRING, userPart.Description));
			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_PLAATJE", FieldType.STRING, userPart.ImageName));
			// The boolean is passed as its ToString text ("True"/"False") with FieldType.BOOL; the
			// query builder handles the conversion.
			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_SAMENSTELLING", FieldType.BOOL, userPart.IsComposition.ToString()));
			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_INSERTCONNECTOR", FieldType.INT, userPart.InsertPort.ToString()));
      string pid = "";
			// A part without a pressure increment is saved with an empty C117_CODE.
			if (userPart.PressureIncrement != null)
			{
				pid = userPart.PressureIncrement.Code;
			}
			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "C117_CODE", FieldType.STRING, pid));

			return query;
		}

		/// <summary>
		/// Delete query for one part row, filtered on its U001_ID. With a null part it returns a
		/// query with no fields and no where.
		/// </summary>
		private SqlQuery MakeUserPartDeleteQuery(QueryType queryType, UserPart userPart)
		{
			SqlQuery query = new SqlQuery(queryType, "U001_USERCOMPONENTEN");

			if (userPart == null)
				return query;

			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_ID", FieldType.INT));
			Field field = new Field("U001_USERCOMPONENTEN", "U001_ID", FieldType.INT, userPart.Id.ToString());
			query.Wheres.Add(new Where(field, Operator.EQUAL, true));

			return query;
		}

		/// <summary>
		/// Deletes connector rows of the part parentID. A null connector deletes all of that part's
		/// connectors; otherwise only the row with the connector's port number. Rows are matched by
		/// port, not by U002_ID.
		/// </summary>
		private SqlQuery MakeConnectorDeleteQuery(QueryType queryType, Connector connector, int parentID)
		{
			SqlQuery query = new SqlQuery(queryType, "U002_USERVERBINDINGEN");

			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_ID", FieldType.INT));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_ID", FieldType.INT));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_POORTNR", FieldType.INT));

			Field field = new Field("U002_USERVERBINDINGEN", "U001_ID", FieldType.INT, parentID.ToString());
			query.Wheres.Add(new Where(field, Operator.EQUAL, true));

			if (connector != null)
			{
				// delete alleen de gespecificeerde connector
				field = new Field("U002_USERVERBINDINGEN", "U002_POORTNR", FieldType.INT, connector.Port.ToString());
				query.Wheres.Add(new Where(field, Operator.EQUAL, true));
			}

			return query;
		}

		/// <summary>
		/// Deletes the connector rows of parentID whose port number is above maxPortNr. For
		/// example, with maxPortNr 3, ports 4 and 5 go and 1 to 3 stay. When maxPortNr is 0 or
		/// less, no port filter is added and every connector of the part is deleted.
		/// </summary>
		private SqlQuery MakeSurplusConnectorDeleteQuery(QueryType queryType, int maxPortNr, int parentID)
		{
			SqlQuery query = new SqlQuery(queryType, "U002_USERVERBINDINGEN");

			query.Fields.Add(new Field("U001_USERCOMPONENTEN", "U001_ID", FieldType.INT));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_ID", FieldType.INT));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_POORTNR", FieldType.INT));

			Field field = new Field("U002_USERVERBINDINGEN", "U001_ID", FieldType.INT, parentID.ToString());
			query.Wheres.Add(new Where(field, Operator.EQUAL, true));

			// Only a positive maximum limits the delete to the ports above it.
			if (maxPortNr > 0)
			{
				// delete alleen de overtollige connectoren
				field = new Field("U002_USERVERBINDINGEN", "U002_POORTNR", FieldType.INT, maxPortNr.ToString());
				query.Wheres.Add(new Where(field, Operator.GREATH, true));
			}

			return query;
		}

		#region Hierin komen functies te vallen die door de gebruiker worden aangemaakt
		/// <summary>
		/// Inserts a new part row and, for non-compositions, one row per connector linked to the
		/// new id. All of this runs in one transaction except on SQLite. Afterwards the shared
		/// cache and the classification cache are flushed. Returns true on completion; failures
		/// propagate as exceptions, and the uncommitted transaction is disposed by the using block.
		/// </summary>
		public bool SaveUserPart(UserPart userPart)
		{
			bool blnReturn = false;
			SqlQuery query = MakeUserPartInsert_UpdateQuery(QueryType.Insert, userPart);

			DbTransaction dbta = null;
			// On SQLite dbta stays null; using accepts null, and each command then runs on its
			// own.
			if (m_database.Type != DatabaseType.SQLITE)
			{
				dbta = m_database.BeginTransaction();
			}
			using (dbta)
			{
				string strQuery = m_queryBuilder.RenderSql(query);
				DbCommand cmd = this.m_database.CreateCommand(strQuery);
				if (dbta != null)
					cmd.Transaction = dbta;
				// ExecuteInsert returns the new part's id; that id becomes the U001_ID of every
				// connector row.
				int newID = m_database.ExecuteInsert(cmd);
				// A zero id skips the connector inserts, and so do compositions, which never have
				// connectors.
				if (newID != 0 && !userPart.IsComposition)
				{
					foreach (Connector connector in userPart.GetConnectors())
					{
						SaveUserConnector(dbta, connector, newID);
					}
				}

				// Commit comes before the cache flush, so readers only reload data that has been
				// written.
				if (dbta != null)
					dbta.Commit();
				// now flush the cache on userparts and on connectors on this partid

				m_userPartCache.Flush();
				// The classification cache is cleared too, since it is kept apart from this
				// controller's cache.
				new ClassificationController().Flush();
				blnReturn = true;
			}
			return blnReturn;
		}

		/// <summary>
		/// Builds the connector column list for insert or update, with the part id written as
		/// U001_ID. A null connector gives an empty query. Related entities are stored by code: the
		/// NL-SfB code is added only when present and non-empty, and the flange type only when a
		/// connection method with a flange type exists. Position, Direction and WidthDirection must
		/// each have at least three elements, and Shape must be non-null.
		/// </summary>
		private SqlQuery MakeConnectorInsert_UpdateQuery(QueryType queryType, Connector connector, int parentID)
		{
			SqlQuery query = new SqlQuery(queryType, "U002_USERVERBINDINGEN");

			if (connector == null)
				return query;

			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_POORTNR", FieldType.INT, connector.Port.ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_POORTCODE", FieldType.INT, connector.PortCode.ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_OMSCHRIJVING", FieldType.STRING, connector.Description));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U001_ID", FieldType.INT, parentID.ToString()));
			if (connector.NlSfb != null && !string.IsNullOrEmpty(connector.NlSfb.Code))
			{
				query.Fields.Add(new Field("U002_USERVERBINDINGEN", "C024_CODE", FieldType.STRING, connector.NlSfb.Code));
			}
			if (connector.ConnectionMethod != null)
			{
				query.Fields.Add(new Field("U002_USERVERBINDINGEN", "C007_CODE", FieldType.STRING, connector.ConnectionMethod.Code));
				if (connector.ConnectionMethod.FlangeType != null)
				{
					query.Fields.Add(new Field("U002_USERVERBINDINGEN", "C120_CODE", FieldType.STRING, connector.ConnectionMethod.FlangeType.Code));
				}
			}
			// The shape is stored as its integer Value, which CreateUserConnector turns back into
			// a Shape.
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_VORM", FieldType.INT, connector.Shape.Value.ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_DIAMETER", FieldType.INT, connector.Diameter.ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_BREEDTE", FieldType.INT, connector.Width.ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_HOOGTE", FieldType.INT, connector.Height.ToString()));
			// Index 0, 1 and 2 map to the X, Y and Z columns; the same order is used when reading
			// back.
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_X", FieldType.FLOAT, connector.Position[0].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_Y", FieldType.FLOAT, connector.Position[1].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_Z", FieldType.FLOAT, connector.Position[2].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_XAFTAKX", FieldType.FLOAT, connector.Direction[0].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_XAFTAKY", FieldType.FLOAT, connector.Direction[1].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_XAFTAKZ", FieldType.FLOAT, connector.Direction[2].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_YAFTAKX", FieldType.FLOAT, connector.WidthDirection[0].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_YAFTAKY", FieldType.FLOAT, connector.WidthDirection[1].ToString()));
			query.Fields.Add(new Field("U002_USERVERBINDINGEN", "U002_YAFTAKZ", FieldType.FLOAT, connector.WidthDirection[2].ToString()));

			return query;
		}

		/// <summary>
		/// Inserts one connector row for parentID, joining the transaction when one is given.
		/// </summary>
		private void SaveUserConnector(DbTransaction dbta, Connector connector, int parentID)
		{
			SqlQuery query = MakeConnectorInsert_UpdateQuery(QueryType.Insert, connector, parentID);
			string strQuery = m_queryBuilder.RenderSql(query);
			DbCommand cmd = this.m_database.CreateCommand(strQuery);
			if (dbta != null)
				cmd.Transaction = dbta;
			this.m_database.ExecuteNonQuery(cmd);
		}

		/// <summary>
		/// Updates the part row by id and replaces its connectors. Each new connector is updated by
		/// port, or inserted if no row has that port. Ports above the highest new port, and lower
		/// old ports that are no longer used, are then deleted. The connectors loaded before the
		/// transaction serve as the list of old ports. Caches are flushed after commit.
		/// </summary>
		public bool UpdateUserPart(UserPart userPart)
		{
			bool blnReturn = false;
			SqlQuery query = MakeUserPartInsert_UpdateQuery(QueryType.Update, userPart);
			Field field = new Field("U001_USERCOMPONENTEN", "U001_ID", FieldType.INT, userPart.Id.ToString());
			query.Wheres.Add(new Where(field, Operator.EQUAL, true));

			// reload the old component
			getUserPart(userPart.Id, null, 0);
			// Loaded before any write, so this list reflects the ports stored before the update.
			ConnectorCollection oldConnectors = getUserConnectorCollection(userPart.Id);

			DbTransaction dbta = null;
			if (m_database.Type != DatabaseType.SQLITE)
			{
				dbta = m_database.BeginTransaction();
			}
			using (dbta)
			{
				string strQuery = m_queryBuilder.RenderSql(query);
				DbCommand cmd = this.m_database.CreateCommand(strQuery);
				cmd.Transaction = dbta;
				int Count = m_database.ExecuteNonQuery(cmd);

				if (!userPart.IsComposition)
				{
					// Starts at 1, so a part with no connectors left still has its port-1 row kept
					// out of the surplus delete; the old-port loop below removes it if it is
					// unused.
					int maxPort = 1;
					foreach (Connector connector in userPart.GetConnectors())
					{
						// Connector rows are matched by parent id and port number, not by
						// connector id, so renumbering a port writes a new row and leaves the old
						// one to be deleted below.
						UpdateUserConnector(dbta, connector, userPart.Id);
						// ontthoud het hoogste portnummer
						maxPort = Math.Max(connector.Port, maxPort);
					}
					// delete connectoren die niet meer gebruikt worden
					DeleteSurplusConnectors(dbta, maxPort, userPart.Id);
					// Worked example: old ports 1–5, new ports 1, 2, 4, so maxPort is 4.
					// DeleteSurplusConnectors removed port 5; this loop removes port 3, the only
					// old port at or below 4 that no new connector uses.
					if (oldConnectors != null)
					{
						foreach (Connector oldConnector in oldConnectors)
						{
							bool portUsed = false;
							foreach (Connector connector in userPart.GetConnectors())
							{
								if (connector.Port == oldConnector.Port)
									portUsed = true;
							}
							// The limit to maxPort skips ports that DeleteSurplusConnectors has
							// already removed.
							if (!portUsed && oldConnector.Port <= maxPort)
								DeleteUserConnector(dbta, oldConnector, userPart.Id);
						}
					}
				}

				if (dbta != null)
					dbta.Commit();

				// now flush the cache on componenten and on parts on this componentid
				m_userPartCache.Flush();
				// The classification cache is flushed as well as this controller's.
				new ClassificationController().Flush();
				blnReturn = true;
			}
			return blnReturn;
		}

		/// <summary>
		/// Deletes a part and, for non-compositions, all its connectors first. Both run in one
		/// transaction that is started on every database type. Only this controller's cache is
		/// flushed afterwards.
		/// </summary>
		public bool DeleteUserPart(UserPart userPart)
		{
			bool blnReturn = false;

			SqlQuery query = MakeUserPartDeleteQuery(QueryType.Delete, userPart);

			// Unlike save and update, this path does not check for SQLite before starting the
			// transaction.
			DbTransaction dbta = m_database.BeginTransaction();
			using (dbta)
			{
				string strQuery = m_queryBuilder.RenderSql(query);
				DbCommand cmd = this.m_database.CreateCommand(strQuery);
				cmd.Transaction = dbta;
				// Connector rows are removed before the part row, within the same transaction.
				if (!userPart.IsComposition)
				{
					// delete ook alle connectoren
					DeleteUserConnector(dbta, null, userPart.Id);
				}
				m_database.ExecuteNonQuery(cmd);
				dbta.Commit();
				m_userPartCache.Flush();
				blnReturn = true;
			}
			return blnReturn;
		}

		/// <summary>
		/// Runs the connector delete built by MakeConnectorDeleteQuery; always returns true, and
		/// failures surface as exceptions.
		/// </summary>
		private bool DeleteUserConnector(DbTransaction dbta, Connector connector, int parentID)
		{
			SqlQuery query = MakeConnectorDeleteQuery(QueryType.Delete, connector, parentID);

			string strQuery = m_queryBuilder.RenderSql(query);
			DbCommand cmd = this.m_database.CreateCommand(strQuery);
			if (dbta != null)
				cmd.Transaction = dbta;
			this.m_database.ExecuteNonQuery(cmd);
			return true;
		}

		/// <summary>
		/// Runs the above-maxPortNr delete; always returns true, and failures surface as
		/// exceptions.
		/// </summary>
		private bool DeleteSurplusConnectors(DbTransaction dbta, int maxPortNr, int parentID)
		{
			SqlQuery query = MakeSurplusConnectorDeleteQuery(QueryType.Delete, maxPortNr, parentID);

			string strQuery = m_queryBuilder.RenderSql(query);
			DbCommand cmd = this.m_database.CreateCommand(strQuery);
			if (dbta != null)
				cmd.Transaction = dbta;
			this.m_database.ExecuteNonQuery(cmd);
			return true;
		}

		/// <summary>
		/// Update-or-insert for one connector: updates the row with this part id and port number,
		/// and inserts a new row when the update changed no rows.
		/// </summary>
		private void UpdateUserConnector(DbTransaction dbta, Connector connector, int parentID)
		{
			// proberen te updaten
			// create query
			SqlQuery query = MakeConnectorInsert_UpdateQuery(QueryType.Update, connector, parentID);
			// Both wheres are needed; the port number alone is not unique across parts.
			Field field = new Field("U002_USERVERBINDINGEN", "U001_ID", FieldType.INT, parentID.ToString());
			query.Wheres.Add(new Where(field, Operator.EQUAL, true));
			field = new Field("U002_USERVERBINDINGEN", "U002_POORTNR", FieldType.INT, connector.Port.ToString());
			query.Wheres.Add(new Where(field, Operator.EQUAL, true));

			string strQuery = m_queryBuilder.RenderSql(query);
			DbCommand cmd = this.m_database.CreateCommand(strQuery);
			if (dbta != null)
				cmd.Transaction = dbta;
			// If nothing to update, then create it again
			if (this.m_database.ExecuteNonQuery(cmd) == 0)
			{
				SaveUserConnector(dbta, connector, parentID);
			}
		}

		/// <summary>
		/// Loads the connectors of one part, sorted by port number descending, through the cache
		/// under "UserConnectorCollection:" plus the SQL. Returns null for part id 0, and an empty,
		/// uncached collection when the part has no connectors.
		/// </summary>
		private ConnectorCollection getUserConnectorCollection(int partId)
		{
			ConnectorCollection connectorCollection = null;
			if (partId == 0)
				return connectorCollection;
			try
			{
				SqlQuery query = this.UserConnectorQuery;
				Field field;
				field = new Field("U002_USERVERBINDINGEN", "U001_ID", FieldType.INT, partId.ToString());
				query.Wheres.Add(new Where(field, Operator.EQUAL, true));
				// Sorting by port number descending gives the same order on every call, so equal
				// queries render the same SQL and hit the same cache entry.
				query.OrderByFields.Add(new OrderByField(true, SortOrderDirection.Descending, new Field("U002_USERVERBINDINGEN", "U002_POORTNR")));
				//Execute query
				string strQuery = m_queryBuilder.RenderSql(query);
				//Check the Cache
				if (m_userPartCache.Contains("UserConnectorCollection:" + strQuery))
				{
					connectorCollection = (ConnectorCollection)m_userPartCache["UserConnectorCollection:" + strQuery];
				}
				if (connectorCollection == null)
				{
					connectorCollection = new ConnectorCollection();
					DbCommand cmd = this.m_database.CreateCommand(strQuery);

					DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
					cmd.Dispose();
					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							Connector connector = CreateUserConnector(dataReader);
							connectorCollection.Add(connector);
						}
					}
					dataReader.Close();
					if (connectorCollection != null)
					{
						if (connectorCollection.Count > 0)
						{
							// Only non-empty lists are cached, so parts without connectors are
							// queried every time.
							m_userPartCache.Set("UserConnectorCollection:" + strQuery, connectorCollection, CacheType.User);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return connectorCollection;
		}

		/// <summary>
		/// Maps a connector row. Related entities are resolved by id and code through their
		/// controllers, and the flange type is set on the returned connection method. Round shapes
		/// take their size from the standard diameter lookup; other shapes take width and height.
		/// The position and two direction vectors are each read as three doubles.
		/// </summary>
		private Connector CreateUserConnector(DbDataReaderHelper dataReader)
		{
			Connector connector = new Connector();
			try
			{
				connector.Id = dataReader.GetInt("U002_ID");
				connector.Port = dataReader.GetInt("U002_POORTNR");
				connector.PortCode = dataReader.GetInt("U002_POORTCODE");
				connector.Description = dataReader.GetString("U002_OMSCHRIJVING");
				Shape shape = new Shape();
				shape.Value = dataReader.GetInt("U002_VORM");
				connector.Shape = shape;

				ConnectionMethodController connectionMethodController = new ConnectionMethodController();
				// The code below writes FlangeType and DisplayModule on this object, so
				// getConnectionMethod must return a non-null method.
				connector.ConnectionMethod = connectionMethodController.getConnectionMethod(dataReader.GetInt("C007_ID"), dataReader.GetString("C007_CODE"), true);
				FlangeTypeController flangeTypeController = new FlangeTypeController();
				// bron voor connector.ConnectionMethod.FlangeType
				connector.ConnectionMethod.FlangeType = flangeTypeController.getFlangeType(dataReader.GetInt("C120_ID"), dataReader.GetString("C120_CODE"));
				NlSfbController nlSfbController = new NlSfbController();
				// NL-SfB is looked up by code only; id 0 is passed.
				connector.NlSfb = nlSfbController.getNlSfb(0, dataReader.GetString("C024_CODE"));
				connector.ConnectionMethod.DisplayModule = null;

				// Round connectors get a ShapeDimension and leave Height and Width unset; other
				// shapes set Height and Width and leave Dimension unset.
				if (connector.Shape.Value == Shape.RoundValue)
				{
					double diameter = dataReader.GetDouble("U002_DIAMETER");
					MaterialSizesController sectionSizesController = new MaterialSizesController();
					// Looks up the stored diameter among the standard sizes to get its inner and
					// outer values as well.
					Diameter valueList = sectionSizesController.GetDiameter(0, "", diameter);
					if (valueList == null)
					{
						// With no standard size found, a Diameter is built holding only the stored
						// value; its inner and outer values are whatever a new Diameter starts
						// with.
						valueList = new Diameter();
						valueList.Value = diameter;
					}
					connector.Dimension = new ShapeDimension(valueList.Value, valueList.ValueInner, valueList.ValueOuter, 0, 0, connector.Shape);
				}
				else
				{
					double height = dataReader.GetDouble("U002_HOOGTE");
					double width = dataReader.GetDouble("U002_BREEDTE");
					connector.Height = height;
					connector.Width = width;
				}
				connector.Position = new double[] {
		       	dataReader.GetDouble("U002_X"),
		       	dataReader.GetDouble("U002_Y"),
		       	dataReader.GetDouble("U002_Z")
		      };
				// The XAFTAK columns fill Direction and the YAFTAK columns fill WidthDirection,
				// matching the order used when saving.
				connector.Direction = new double[] {
		       	dataReader.GetDouble("U002_XAFTAKX"),
		       	dataReader.GetDouble("U002_XAFTAKY"),
		       	dataReader.GetDouble("U002_XAFTAKZ")
		      };
				connector.WidthDirection = new double[] {
		       	dataReader.GetDouble("U002_YAFTAKX"),
		       	dataReader.GetDouble("U002_YAFTAKY"),
		       	dataReader.GetDouble("U002_YAFTAKZ")
		      };

			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return connector;
		}
		#endregion

		/// <summary>
		/// Clears the base cache, which is the same object as m_userPartCache, dropping cached
		/// parts, part lists and connector lists together.
		/// </summary>
		public void FlushCache()
		{
			base.Cache.Flush();
		}
	}// class UserPartController : end
}
