/*
 * Loads pump parts from the catalog database. GetPumps starts from the base class's part
 * statement, joins it to the component and pump tables, adds one filter for each argument
 * supplied, and folds the rows into Part objects with their connectors. getPumpDetails runs a
 * separate query by part id and reads only the pump-specific columns. Each query is built once and
 * kept in a field. Every later call clears its where and order-by lists before adding new
 * conditions, so a call must finish rendering its SQL before another call clears them. The
 * connection and query builder come from the default database connection when the instance is
 * created.
 */
namespace Obsatia.Technics.Catalog
{
	internal class PumpDatabaseSource : CatalogDatabaseSource
	{
		private Obsatia.Technics.Data.Database.IDatabaseConnection m_database;

		private Obsatia.Technics.Data.Database.IQueryBuilder m_queryBuilder;

		/// <summary>
		/// Query for the pump list. GetPumpQuery builds it on first use and clears its conditions
		/// and ordering on each later use.
		/// </summary>
		private Obsatia.Technics.Data.Database.Query.SqlQuery m_pumpQuery;

		/// <summary>
		/// Query for a single pump's details, built and reset in the same way by
		/// GetPumpDetailQuery.
		/// </summary>
		private Obsatia.Technics.Data.Database.Query.SqlQuery m_pumpDetailQuery;

		/// <summary>
		/// The connection is read once here, so a later reassignment of the default connection does
		/// not reach this instance.
		/// </summary>
		internal PumpDatabaseSource()
		{
			this.m_database = Obsatia.Technics.Data.Database.DatabaseConnections.DefaultConnection;
			this.m_queryBuilder = this.m_database.QueryBuilder;
		}

		/// <summary>
		/// A pump with several connectors spans several rows. The rows arrive ordered by part id,
		/// so the loop groups consecutive rows with the same C010_ID. The first row of a group
		/// creates the pump, and every row with a non-null C011_ID adds one connector. For example,
		/// rows with ids 5, 5, 7 yield two pumps, and the first can have up to two connectors. Null
		/// or empty codes and a diameter of 0.0 apply no filter.
		/// </summary>
		internal Obsatia.Technics.Catalog.PartCollection GetPumps(Obsatia.Technics.Catalog.Manufacturer manufacturer, Obsatia.Technics.Catalog.SubType subtype, Obsatia.Technics.Catalog.PressureIncrement pressure, Obsatia.Technics.Catalog.ConnectionMethod connectionMethod, double diameter)
		{
			Obsatia.Technics.Catalog.PartCollection result = new Obsatia.Technics.Catalog.PartCollection();
			string previousId = "";
			Obsatia.Technics.Catalog.Part part = null;
			using (System.Data.Common.DbCommand command = this.GetPumpCommand(manufacturer, subtype, pressure, connectionMethod, diameter))
			{
				Obsatia.Technics.Data.Database.DbDataReaderHelper reader = this.m_database.ExecuteReader(command);
				string currentId = "";
				bool isFirstRow = true;
				while (reader.Read())
				{
					currentId = reader.GetValue("C010_ID").ToString();
					// A new id closes the previous group: the finished part is added to the result
					// before the next pump is created.
					if (currentId != previousId)
					{
						previousId = currentId;
						isFirstRow = true;
						if (part != null)
						{
							result.Add(part);
							part = null;
						}
					}
					// isFirstRow is reset on each id change, so exactly one pump is created per
					// id.
					if (isFirstRow)
					{
						isFirstRow = false;
						part = this.CreatePump(reader);
					}
					// A row whose C011_ID is null carries no connector, so a pump can end up with
					// none.
					if (part != null && !reader.IsDBNull("C011_ID"))
					{
						part.AddConnector(this.CreateConnector(reader));
					}
				}
				// The last group is never followed by an id change, so its part is added after the
				// loop.
				reader.Close();
				if (part != null)
				{
					result.Add(part);
				}
			}
			return result;
		}

		/// <summary>
		/// Adds an equality condition requiring the pump part type, then one more for each filter
		/// supplied. A null object or an empty code skips that filter, and only a diameter of
		/// exactly 0.0 skips the diameter filter.
		/// </summary>
		private System.Data.Common.DbCommand GetPumpCommand(Obsatia.Technics.Catalog.Manufacturer manufacturer, Obsatia.Technics.Catalog.SubType subtype, Obsatia.Technics.Catalog.PressureIncrement pressure, Obsatia.Technics.Catalog.ConnectionMethod connectionMethod, double diameter)
		{
			// This must run first. It builds the query, or clears the conditions left by the
			// previous call, which would otherwise pile up.
			this.GetPumpQuery();
			Obsatia.Technics.Data.Database.Query.Field field = new Obsatia.Technics.Data.Database.Query.Field("C003_TYPE", "C003_CODE", Obsatia.Technics.Data.Database.Query.FieldType.Text, PartType.Pump.Code);
			this.m_pumpQuery.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(field, Obsatia.Technics.Data.Database.Query.Operator.Equal, true));
			if (subtype != null && !string.IsNullOrEmpty(subtype.Code))
			{
				field = new Obsatia.Technics.Data.Database.Query.Field("C022_SUBTYPE", "C022_CODE", Obsatia.Technics.Data.Database.Query.FieldType.Text, subtype.Code);
				this.m_pumpQuery.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(field, Obsatia.Technics.Data.Database.Query.Operator.Equal, true));
			}
			if (pressure != null && !string.IsNullOrEmpty(pressure.Code))
			{
				field = new Obsatia.Technics.Data.Database.Query.Field("C117_DRUKTRAPPEN", "C117_CODE", Obsatia.Technics.Data.Database.Query.FieldType.Text, pressure.Code);
				Obsatia.Technics.Data.Database.Query.Where where = new Obsatia.Technics.Data.Database.Query.Where(field, Obsatia.Technics.Data.Database.Query.Operator.Equal, true);
				this.m_pumpQuery.Wheres.Add(where);
			}
			if (manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code))
			{
				field = new Obsatia.Technics.Data.Database.Query.Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", Obsatia.Technics.Data.Database.Query.FieldType.Text, manufacturer.Code);
				this.m_pumpQuery.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(field, Obsatia.Technics.Data.Database.Query.Operator.Equal, true));
			}
			if (connectionMethod != null && !string.IsNullOrEmpty(connectionMethod.Code))
			{
				field = new Obsatia.Technics.Data.Database.Query.Field("C007_AANSLUITINGSMETHODES", "C007_CODE", Obsatia.Technics.Data.Database.Query.FieldType.Text, connectionMethod.Code);
				this.m_pumpQuery.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(field, Obsatia.Technics.Data.Database.Query.Operator.Equal, true));
			}
			if (diameter != 0.0)
			{
				// The double is turned into text with the current culture's number formatting
				// before it goes into the query.
				field = new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_DIAMETER", Obsatia.Technics.Data.Database.Query.FieldType.Numeric, diameter.ToString());
				this.m_pumpQuery.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(field, Obsatia.Technics.Data.Database.Query.Operator.Equal, true));
			}
			base.WhereDisplayNotIsNull(this.m_pumpQuery);
			// GetPumps relies on this ordering by part id to group rows; without it, one pump's
			// rows could be split into several parts.
			this.m_pumpQuery.OrderByFields.Add(new Obsatia.Technics.Data.Database.Query.OrderByField(true, 0, new Obsatia.Technics.Data.Database.Query.Field("C010_HULPSTUKKEN", "C010_ID")));
			string query = this.m_queryBuilder.RenderSql(this.m_pumpQuery);
			return this.m_database.CreateCommand(query);
		}

		/// <summary>
		/// On the first call it takes the base part statement, adds the join from parts to
		/// components and from components to pumps, and adds the pump columns. Later calls only
		/// clear the wheres and order-by, leaving the joins and fields in place.
		/// </summary>
		private void GetPumpQuery()
		{
			if (this.m_pumpQuery != null)
			{
				this.m_pumpQuery.Wheres.Clear();
				this.m_pumpQuery.OrderByFields.Clear();
				return;
			}
			this.m_pumpQuery = base.PartStatement;
			Obsatia.Technics.Data.Database.Query.Join componentJoin = new Obsatia.Technics.Data.Database.Query.Join(new Obsatia.Technics.Data.Database.Query.Field("C064_COMPONENTEN", "C010_ID"), new Obsatia.Technics.Data.Database.Query.Field("C010_HULPSTUKKEN", "C010_ID"));
			this.m_pumpQuery.Joins.Add(componentJoin);
			Obsatia.Technics.Data.Database.Query.Join pumpJoin = new Obsatia.Technics.Data.Database.Query.Join(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C064_ID"), new Obsatia.Technics.Data.Database.Query.Field("C064_COMPONENTEN", "C064_ID"));
			this.m_pumpQuery.Joins.Add(pumpJoin);
			this.AddPumpFields(this.m_pumpQuery);
		}

		/// <summary>
		/// Works like GetPumpQuery but starts from a plain select on C010_HULPSTUKKEN, so the
		/// result holds only the pump columns added below.
		/// </summary>
		private void GetPumpDetailQuery()
		{
			if (this.m_pumpDetailQuery != null)
			{
				this.m_pumpDetailQuery.Wheres.Clear();
				this.m_pumpDetailQuery.OrderByFields.Clear();
				return;
			}
			this.m_pumpDetailQuery = new Obsatia.Technics.Data.Database.Query.SqlQuery(Obsatia.Technics.Data.Database.Query.QueryType.Select, "C010_HULPSTUKKEN");
			Obsatia.Technics.Data.Database.Query.Join componentJoin = new Obsatia.Technics.Data.Database.Query.Join(new Obsatia.Technics.Data.Database.Query.Field("C064_COMPONENTEN", "C010_ID"), new Obsatia.Technics.Data.Database.Query.Field("C010_HULPSTUKKEN", "C010_ID"));
			this.m_pumpDetailQuery.Joins.Add(componentJoin);
			Obsatia.Technics.Data.Database.Query.Join pumpJoin = new Obsatia.Technics.Data.Database.Query.Join(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C064_ID"), new Obsatia.Technics.Data.Database.Query.Field("C064_COMPONENTEN", "C064_ID"));
			this.m_pumpDetailQuery.Joins.Add(pumpJoin);
			this.AddPumpFields(this.m_pumpDetailQuery);
		}

		/// <summary>
		/// Both queries select the same pump columns, and CreatePump and CreatePumpDetails read
		/// them by name. A column added here must also be read there, and the other way round.
		/// </summary>
		private void AddPumpFields(Obsatia.Technics.Data.Database.Query.SqlQuery pumpQuery)
		{
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_FIGUURNR"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_DIAMETER"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_INBOUWMAAT"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_TYPE"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_DEBIET"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_E_VERMOGEN"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_INOM"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_TOERENTAL"));
			pumpQuery.Fields.Add(new Obsatia.Technics.Data.Database.Query.Field("C072_POMPEN", "C072_OPVOERHOOGTE"));
		}

		/// <summary>
		/// Fills the common part fields through the base class, then the pump-specific ones. The
		/// reader must come from the pump-list query, which selects both sets of columns.
		/// </summary>
		private Obsatia.Technics.Catalog.Pump CreatePump(Obsatia.Technics.Data.Database.DbDataReaderHelper reader)
		{
			Obsatia.Technics.Catalog.Pump pump = new Obsatia.Technics.Catalog.Pump();
			base.UpdatePart(reader, pump);
			pump.FiguurNr = reader.GetString("C072_FIGUURNR");
			pump.Diameter = reader.GetDouble("C072_DIAMETER");
			pump.InBouwMaat = reader.GetDouble("C072_INBOUWMAAT");
			pump.PompType = reader.GetString("C072_TYPE");
			pump.Debiet = reader.GetDouble("C072_DEBIET");
			pump.EVermogen = reader.GetInt("C072_E_VERMOGEN");
			pump.INom = reader.GetDouble("C072_INOM");
			pump.Toerental = reader.GetInt("C072_TOERENTAL");
			pump.Opvoerhoogte = reader.GetInt("C072_OPVOERHOOGTE");
			return pump;
		}

		/// <summary>
		/// Reads only the pump columns and leaves the common part fields unset, to match the detail
		/// query, which selects no part columns.
		/// </summary>
		private Obsatia.Technics.Catalog.Pump CreatePumpDetails(Obsatia.Technics.Data.Database.DbDataReaderHelper reader)
		{
			Obsatia.Technics.Catalog.Pump pump = new Obsatia.Technics.Catalog.Pump();
			pump.FiguurNr = reader.GetString("C072_FIGUURNR");
			pump.Diameter = reader.GetDouble("C072_DIAMETER");
			pump.InBouwMaat = reader.GetDouble("C072_INBOUWMAAT");
			pump.PompType = reader.GetString("C072_TYPE");
			pump.Debiet = reader.GetDouble("C072_DEBIET");
			pump.EVermogen = reader.GetInt("C072_E_VERMOGEN");
			pump.INom = reader.GetDouble("C072_INOM");
			pump.Toerental = reader.GetInt("C072_TOERENTAL");
			pump.Opvoerhoogte = reader.GetInt("C072_OPVOERHOOGTE");
			return pump;
		}

		/// <summary>
		/// Returns null for id 0 or when no row matches; otherwise only the first row is read.
		/// Distinct is set again on the shared query on each call.
		/// </summary>
		public Obsatia.Technics.Catalog.Pump getPumpDetails(int id)
		{
			Obsatia.Technics.Catalog.Pump result = null;
			if (id == 0)
			{
				return result;
			}
			this.GetPumpDetailQuery();
			Obsatia.Technics.Data.Database.Query.SqlQuery pumpDetailQuery = this.m_pumpDetailQuery;
			pumpDetailQuery.Distinct = true;
			pumpDetailQuery.Wheres.Add(new Obsatia.Technics.Data.Database.Query.Where(new Obsatia.Technics.Data.Database.Query.Field("C010_HULPSTUKKEN", "C010_ID", Obsatia.Technics.Data.Database.Query.FieldType.Numeric, id.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Equal, true));
			string query = this.m_queryBuilder.RenderSql(pumpDetailQuery);
			if (result == null)
			{
				// The command is disposed right after the reader opens; the reader itself is
				// closed explicitly below.
				System.Data.Common.DbCommand dbCommand = this.m_database.CreateCommand(query);
				Obsatia.Technics.Data.Database.DbDataReaderHelper reader = this.m_database.ExecuteReader(dbCommand);
				dbCommand.Dispose();
				if (reader.HasRows)
				{
					reader.Read();
					result = this.CreatePumpDetails(reader);
				}
				reader.Close();
			}
			return result;
		}
	}
}
