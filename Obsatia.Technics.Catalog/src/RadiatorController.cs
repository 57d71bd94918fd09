/*
 * Loads radiators from the catalog database. It builds SELECT queries, renders them to SQL, runs
 * them on the controller's connection and maps each row to a Radiator. Each controller lazily
 * builds two query templates and reuses them. A template's getter clears the previous caller's
 * where and order-by clauses and returns the same object, so a method fetches the template first,
 * then adds its filters and renders. The rendered SQL serves as both command text and cache key,
 * so getRadiatorCollection and getRadiator return cached results for repeated identical filters,
 * while getRadiatorDetails always queries the database. Every failure is rethrown as a
 * TechnicsException carrying the original exception's text.
 */
using System;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Database;


namespace Obsatia.Technics.Catalog 
{
    /// <summary>
    /// Result caching uses the Cache inherited from Controller, and ReadAll is pinned to false.
    /// </summary>
    public class RadiatorController: Controller, IRadiatorController
    {

        #region [ Regions ] 

        #region [ variables ]

        /// <summary>
        /// Chosen once in a constructor; every command is created and executed through it.
        /// </summary>
        private IDatabaseConnection m_database;
        /// <summary>
        /// Taken from the same connection, so the SQL this controller renders comes from the
        /// connection it runs on.
        /// </summary>
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Built on first use by RadiatorQuery and then reused, with its fields, joins and Distinct
        /// flag kept across calls.
        /// </summary>
        private SqlQuery m_radiatorQuery;
        /// <summary>
        /// Built on first use by RadiatorDetailQuery; it has the same reuse rules as the main
        /// template.
        /// </summary>
        private SqlQuery m_radiatorDetailQuery;
        private Cache m_radiatorCache;
        /// <summary>
        /// Set to "RC: " followed by a new GUID in each constructor, so each instance gets a
        /// distinct value.
        /// </summary>
        private string _identifier;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Uses DatabaseConnections.DefaultConnection for both querying and SQL rendering.
        /// </summary>
        public RadiatorController()
        {
            _identifier = "RC: " + System.Guid.NewGuid().ToString();
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            // Result caching goes through the base Controller's Cache, not a cache owned by this
            // class.
            m_radiatorCache = base.Cache;
        }

        public RadiatorController(Obsatia.Technics.Data.Database.IDatabaseConnection databaseConnection)
        {
            _identifier = "RC: " + System.Guid.NewGuid().ToString();
            
            // A null connection falls back to the default one, so m_database is assigned in either
            // case.
            if (databaseConnection != null)
            {
                m_database = databaseConnection;
            }
            else
            {
                m_database = DatabaseConnections.DefaultConnection;
            }
            m_queryBuilder = m_database.QueryBuilder;
            m_radiatorCache = base.Cache;
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Returns the shared full radiator SELECT, which joins part, material, manufacturer,
        /// component and radiator data.
        /// </summary>
        protected SqlQuery RadiatorQuery
        {
            get
            {
                // When the template is reused, only the wheres and order-bys are reset. Distinct
                // keeps whatever the last caller set, so each caller sets it explicitly.
                if (m_radiatorQuery != null)
                {
                    m_radiatorQuery.Wheres.Clear();
                    m_radiatorQuery.OrderByFields.Clear();
                    return m_radiatorQuery;
                }

                // Runs only on the first access, because the reuse path above returns early.
                if (m_radiatorQuery == null)
                {
                    //General fields
                    m_radiatorQuery = new SqlQuery(QueryType.Select, "C010_HULPSTUKKEN");

                    //Add all custom mapped fields
                    CatalogDatabaseSource.AddNodeImplementationFields(m_radiatorQuery);
                    // These helpers add columns that CreateRadiator and the CatalogDatabaseSource
                    // factories read back by name. The subtype filter and the C005_ID read name
                    // tables and columns that this getter does not add explicitly.
                    CatalogDatabaseSource.AddSimplePartBaseFields(m_radiatorQuery);
                    CatalogDatabaseSource.AddDisplayFields(m_radiatorQuery);
                    CatalogDatabaseSource.AddBitmapCodeField(m_radiatorQuery);
                    CatalogDatabaseSource.AddSubTypeFields(m_radiatorQuery);
                    CatalogDatabaseSource.AddTypeFields(m_radiatorQuery);
                    CatalogDatabaseSource.AddInterpretationFields(m_radiatorQuery);
                    CatalogDatabaseSource.AddAutocadSymbolFields(m_radiatorQuery);
                    CatalogDatabaseSource.AddDomainFields(m_radiatorQuery);

                    //Add other fields
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ID"));
                    // Each column added here is read back by name in CreateRadiator, so removing
                    // one breaks the row mapping.
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR"));
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_VERKORT"));
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_EANNUMMER"));
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSAFMETING"));
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSCHRIJVING"));
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_FORMULEARTNR"));
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_GEWICHT"));
                    m_radiatorQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_IS_USERCONTENT"));
                    m_radiatorQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE")); // friendly id material
                    m_radiatorQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING"));
                    m_radiatorQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE")); // friendly id fabrikant
                    m_radiatorQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING"));
                    m_radiatorQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_TIJDELIJK"));
                    m_radiatorQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_GLN"));
                    m_radiatorQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_IS_USERCONTENT"));
                    m_radiatorQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_APPENDAGES"));
                    m_radiatorQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_CODE"));
                    // C064_BREEDTE is the column the length filters compare against and
                    // CreateRadiator maps to Length.
                    m_radiatorQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_BREEDTE")); // half_afm
                    m_radiatorQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_HOOGTE")); // afm
                    m_radiatorQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_DIEPTE")); // hart_afm
                    m_radiatorQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_MODEL"));
                    m_radiatorQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_TYPE"));
                    // This output value is what the afgifte window in getRadiatorCollection
                    // filters on.
                    m_radiatorQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_AFGIFTE442"));
                    m_radiatorQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_INHOUD"));

                    //Join fields
                    m_radiatorQuery.Joins.Add(
                        new Join(
                        new Field("C009_HULPSTUKMATERIALEN", "C009_ID"),
                        new Field("C010_HULPSTUKKEN", "C009_ID")
                        )
                    );
                    // Joins manufacturer data by C012_ID, which the manufacturer-code filters in
                    // both lookups rely on.
                    m_radiatorQuery.Joins.Add(
                        new Join(
                        new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"),
                        new Field("C010_HULPSTUKKEN", "C012_ID")
                        )
                    );
                    // The shared part-base joins come from CatalogDatabaseSource, so the query's
                    // table set also depends on those helpers.
                    CatalogDatabaseSource.AddPartBaseJoin(m_radiatorQuery);
                    CatalogDatabaseSource.AddPartBaseJoins(m_radiatorQuery);

                    // The chain runs from part to component on C010_ID, then from component to
                    // radiator on C064_ID.
                    m_radiatorQuery.Joins.Add(
                        new Join(
                        new Field("C064_COMPONENTEN", "C010_ID"),
                        new Field("C010_HULPSTUKKEN", "C010_ID")
                        )
                    );
                    m_radiatorQuery.Joins.Add(
                        new Join(
                        new Field("C075_RADIATOREN", "C064_ID"),
                        new Field("C064_COMPONENTEN", "C064_ID")
                        )
                    );

                }
                return m_radiatorQuery;
            }

        }

        /// <summary>
        /// Returns a smaller shared template holding only the part id plus component dimensions and
        /// radiator values, matching what CreateRadiatorDetails reads.
        /// </summary>
        protected SqlQuery RadiatorDetailQuery
        {
            get
            {
                // Reset the same way as RadiatorQuery: filters and orderings are cleared, while
                // fields, joins and Distinct are kept.
                if (m_radiatorDetailQuery != null)
                {
                    m_radiatorDetailQuery.Wheres.Clear();
                    m_radiatorDetailQuery.OrderByFields.Clear();
                    return m_radiatorDetailQuery;
                }

                if (m_radiatorDetailQuery == null)
                {
                    //General fields
                    m_radiatorDetailQuery = new SqlQuery(QueryType.Select, "C010_HULPSTUKKEN");

                    //Add other fields
                    m_radiatorDetailQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ID"));
                    m_radiatorDetailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_CODE"));
                    m_radiatorDetailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_BREEDTE")); // half_afm
                    m_radiatorDetailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_HOOGTE")); // afm
                    m_radiatorDetailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_DIEPTE")); // hart_afm
                    m_radiatorDetailQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_MODEL"));
                    m_radiatorDetailQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_TYPE"));
                    m_radiatorDetailQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_AFGIFTE442"));
                    m_radiatorDetailQuery.Fields.Add(new Field("C075_RADIATOREN", "C075_INHOUD"));

                    //Join fields
                    m_radiatorDetailQuery.Joins.Add(
                        new Join(
                        new Field("C064_COMPONENTEN", "C010_ID"),
                        new Field("C010_HULPSTUKKEN", "C010_ID")
                        )
                    );
                    m_radiatorDetailQuery.Joins.Add(
                        new Join(
                        new Field("C075_RADIATOREN", "C064_ID"),
                        new Field("C064_COMPONENTEN", "C064_ID")
                        )
                    );
                }
                return m_radiatorDetailQuery;
            }

        }

        /// <summary>
        /// Always reports false, and the empty setter discards any assignment.
        /// </summary>
        protected override bool ReadAll
        {
			get {return false;}
			set {}
        }

        #endregion

        #region [ Catalog Methods ]

        /// <summary>
        /// Finds radiators matching optional filters. A null or empty code adds no manufacturer or
        /// subtype filter, and a bound of 0 or less leaves that side open. Rows without an article
        /// number are skipped. Non-empty results are cached under the rendered SQL.
        /// </summary>
        public RadiatorCollection getRadiatorCollection(Manufacturer manufacturer, SubType subtype, double minLength, double maxLength, double minHeight, double maxHeight, double nfactor, double afgifte)
        {
            RadiatorCollection radiators = null;

            try
            {
                // The template must be fetched before filters are added, because fetching it
                // clears any earlier filters.
                SqlQuery radiatorQuery = RadiatorQuery;
                if (manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code))
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.Text, manufacturer.Code), Operator.Equals, true));
                }

                if (subtype != null && !string.IsNullOrEmpty(subtype.Code))
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, subtype.Code), Operator.Equals, true));
                }

                // Length bounds compare against C064_BREEDTE. For example, minLength 600 with
                // maxLength 0 keeps rows whose C064_BREEDTE is at least 600, with no upper limit.
                if (minLength > 0)
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C064_COMPONENTEN", "C064_BREEDTE", FieldType.Numeric, minLength.ToString()), Operator.GreaterThanOrEquals, true));
                }

                if (maxLength > 0)
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C064_COMPONENTEN", "C064_BREEDTE", FieldType.Numeric, maxLength.ToString()), Operator.LessThanOrEquals, true));
                }

                if (minHeight > 0)
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C064_COMPONENTEN", "C064_HOOGTE", FieldType.Numeric, minHeight.ToString()), Operator.GreaterThanOrEquals, true));
                }

                if (maxHeight > 0)
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C064_COMPONENTEN", "C064_HOOGTE", FieldType.Numeric, maxHeight.ToString()), Operator.LessThanOrEquals, true));
                }

                // nfactor only matters when afgifte is positive. A non-positive afgifte adds no
                // output filter at all.
                if (afgifte > 0)
                {
                    // Accepts output within 5% of nfactor times afgifte. For example, nfactor 1.0
                    // and afgifte 1000 keeps rows with C075_AFGIFTE442 from 950 to 1050.
                    double nafgifte = nfactor * afgifte * 0.95;
                    radiatorQuery.Wheres.Add(new Where(new Field("C075_RADIATOREN", "C075_AFGIFTE442", FieldType.Numeric, nafgifte.ToString()), Operator.GreaterThanOrEquals, true));
                    nafgifte = nfactor * afgifte * 1.05;
                    radiatorQuery.Wheres.Add(new Where(new Field("C075_RADIATOREN", "C075_AFGIFTE442", FieldType.Numeric, nafgifte.ToString()), Operator.LessThanOrEquals, true));
                }

                // Set explicitly because the shared template keeps Distinct from the previous
                // caller.
                radiatorQuery.Distinct = true;

                // Results are sorted by model, then length, height and type, at positions 1 to 4.
                radiatorQuery.OrderByFields.Add(new OrderByField(true, 1, new Field("C075_RADIATOREN", "C075_MODEL")));
                radiatorQuery.OrderByFields.Add(new OrderByField(true, 2, new Field("C064_COMPONENTEN", "C064_BREEDTE")));
                radiatorQuery.OrderByFields.Add(new OrderByField(true, 3, new Field("C064_COMPONENTEN", "C064_HOOGTE")));
                radiatorQuery.OrderByFields.Add(new OrderByField(true, 4, new Field("C075_RADIATOREN", "C075_TYPE")));

                // The SQL is rendered after every filter and ordering is added, so different
                // filters give different keys.
                string cacheKey = m_queryBuilder.RenderSql(radiatorQuery);
                // The "RadiatorCollection:" prefix keeps list entries apart from single-radiator
                // entries cached under "Radiator:" for the same SQL.
                if (m_radiatorCache.Contains("RadiatorCollection:" + cacheKey))
                {
                    radiators = (RadiatorCollection)m_radiatorCache["RadiatorCollection:" + cacheKey];
                }

                if (radiators == null)
                {
                    // On a miss, the caller gets a new collection even when the query returns no
                    // rows, not null.
                    radiators = new RadiatorCollection();

                    // The rendered SQL is executed as is, so the cache key and the executed text
                    // are always the same string.
                    System.Data.Common.DbCommand command = m_database.CreateCommand(cacheKey);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            Radiator r = CreateRadiator(dataReader);
                            // A row mapped without an article number is dropped from the list
                            // rather than failing the call.
                            if (r != null && !string.IsNullOrEmpty(r.ArticleNr))
                            {
                                radiators.Add(r);
                            }
                        }
                        // The reader is closed here when it has rows; an empty result closes it
                        // in the else branch below.
                        dataReader.Close();

                        // Store Collection with Sql

                        if (radiators != null && radiators.Count > 0)
                        {
                            // Only non-empty results are cached, so a query that matches nothing
                            // runs again on every call.
                            m_radiatorCache.Set("RadiatorCollection:" + cacheKey, radiators, CacheType.Sliding);
                        }
                    }
                    else
                    {
                        dataReader.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures here include a TechnicsException from CreateRadiator, which is wrapped
                // again, so its text ends up nested inside this message.
                throw new TechnicsException(exception.ToString());
            }
            return radiators;
        }

        /// <summary>
        /// Looks up one radiator, by id when id is non-zero, otherwise by article number with an
        /// optional manufacturer code. It returns null without querying when neither is given.
        /// </summary>
        public Radiator getRadiator(int id, ManufacturerArticle manufacturerArticle)
        {
            Radiator radiator = null;
            // manufacturerArticle is only read when id is 0, so a null argument is fine for an id
            // lookup but fails on an id of 0.
            if (id == 0 && string.IsNullOrEmpty(manufacturerArticle.ArticleNumber))
            {
                return radiator;
            }

            try
            {
                SqlQuery radiatorQuery = RadiatorQuery;
                // Cleared here because getRadiatorCollection leaves Distinct set to true on the
                // shared template.
                radiatorQuery.Distinct = false;
                if (id != 0)
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.Numeric, id.ToString()), Operator.Equals, true));
                }
                else
                {
                    radiatorQuery.Wheres.Add(new Where(new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.Text, manufacturerArticle.ArticleNumber), Operator.Equals, true));
                    // Without a manufacturer code, the same article number from several
                    // manufacturers can match. Only the first row is used, and the query has no
                    // ordering.
                    if (!string.IsNullOrEmpty(manufacturerArticle.ManufacturerCode))
                    {
                        radiatorQuery.Wheres.Add(new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.Text, manufacturerArticle.ManufacturerCode), Operator.Equals, true));
                    }
                }

                string cacheKey = m_queryBuilder.RenderSql(radiatorQuery);
                if (m_radiatorCache.Contains("Radiator:" + cacheKey))
                {
                    radiator = (Radiator)m_radiatorCache["Radiator:" + cacheKey];
                }

                if (radiator == null)
                {
                    System.Data.Common.DbCommand command = m_database.CreateCommand(cacheKey);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        // Only the first row is mapped, and any further matches are ignored.
                        dataReader.Read();
                        radiator = CreateRadiator(dataReader);
                    }
                    dataReader.Close();

                    // Store Radiator with Sql

                    if (radiator != null)
                    {
                        // Only found radiators are cached, so misses query again each time.
                        m_radiatorCache.Set("Radiator:" + cacheKey, radiator, CacheType.Sliding);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new TechnicsException(exception.ToString());
            }
            return radiator;
        }

        /// <summary>
        /// Returns a Radiator holding only dimensions and radiator values for a part id, or null
        /// for id 0 or no match. Nothing is read from or written to the cache.
        /// </summary>
        public Radiator getRadiatorDetails(int id)
        {
            Radiator radiator = null;
            if (id == 0)
            {
                return radiator;
            }

            try
            {
                SqlQuery radiatorQuery = RadiatorDetailQuery;
                // The detail template has its own Distinct flag, set here on each call.
                radiatorQuery.Distinct = true;
                radiatorQuery.Wheres.Add(new Where(new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.Numeric, id.ToString()), Operator.Equals, true));

                string cacheKey = m_queryBuilder.RenderSql(radiatorQuery);
                // radiator is still null at this point, so this branch runs on every call that
                // reaches it.
                if (radiator == null)
                {
                    System.Data.Common.DbCommand command = m_database.CreateCommand(cacheKey);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        // Uses the reduced mapper, because the detail template lacks the columns
                        // CreateRadiator reads.
                        radiator = CreateRadiatorDetails(dataReader);
                    }
                    dataReader.Close();
                }
            }
            catch (Exception exception)
            {
                throw new TechnicsException(exception.ToString());
            }
            return radiator;
        }

        #endregion

        #region [ Privates ]

        /// <summary> 
        /// Creates a new Radiator
        /// </summary>
        private Radiator CreateRadiator(DbDataReaderHelper dataReader)
        {
            // Maps one row of the full radiator query to a new Radiator, using the helper
            // factories for nested objects. Any read failure becomes a TechnicsException.
            Radiator radiator = new Radiator();

            try
            {
                radiator.PartId = dataReader.GetInt("C010_ID").ToString();
                radiator.ArticleNr = dataReader.GetString("C010_ARTIKELNR");
                radiator.ShortDescription = dataReader.GetString("C010_VERKORT");
                radiator.EANNumber = dataReader.GetString("C010_EANNUMMER");
				// Falls back to the article number when no short description is stored.
				if (string.IsNullOrEmpty(radiator.ShortDescription))
                {
                    radiator.ShortDescription = radiator.ArticleNr;
                }
                radiator.SizeDescription = dataReader.GetString("C010_OMSAFMETING");
                radiator.Description = dataReader.GetString("C010_OMSCHRIJVING");
                radiator.FormulaArticleNr = dataReader.GetString("C010_FORMULEARTNR");
                // Only module, application and image are copied from the display; its code and
                // description are not used.
                Display display = CatalogDatabaseSource.CreateDisplay(dataReader);
                radiator.DisplayModule = display.DisplayModule;
                radiator.DisplayApplication = display.DisplayApplication;
                radiator.DisplayImage = display.DisplayImage;
                radiator.ComponentPart_Id = dataReader.GetInt("C005_ID");
                radiator.Weight = dataReader.GetInt("C010_GEWICHT");
                radiator.IsUserItem = dataReader.GetBoolean("C010_IS_USERCONTENT");

                radiator.SubType = CatalogDatabaseSource.CreateSubType(dataReader);
                radiator.Type = CatalogDatabaseSource.CreateType(dataReader);
                radiator.Interpretation = CatalogDatabaseSource.CreateInterpretation(dataReader);
                radiator.Domain = CatalogDatabaseSource.CreateDomain(dataReader);
                radiator.NodeImplementation = CatalogDatabaseSource.CreateNodeImplementation(dataReader);
                radiator.Material = CatalogDatabaseSource.CreateFittingMaterial(dataReader);
                radiator.Manufacturer = CatalogDatabaseSource.CreateManufacturer(dataReader);

                radiator.ComponentCode = dataReader.GetString("C064_CODE");
                // C064_BREEDTE maps to Length, C064_HOOGTE to Height and C064_DIEPTE to Width. The
                // length and height filters use the same first two columns.
                radiator.Length = dataReader.GetDouble("C064_BREEDTE");
                radiator.Height = dataReader.GetDouble("C064_HOOGTE");
                radiator.Width = dataReader.GetDouble("C064_DIEPTE");

                radiator.Model = dataReader.GetString("C075_MODEL");
                radiator.RadType = dataReader.GetString("C075_TYPE");
                // Capacity is the C075_AFGIFTE442 value that the output window in
                // getRadiatorCollection compares against.
                radiator.Capacity = dataReader.GetDouble("C075_AFGIFTE442");
                radiator.Volume = dataReader.GetDouble("C075_INHOUD");
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return radiator;
        }

        /// <summary> 
        /// Creates a new Radiator
        /// </summary>
        private Radiator CreateRadiatorDetails(DbDataReaderHelper dataReader)
        {
            // Fills only the part id, component code, dimensions, model, type, capacity and
            // volume. Every other Radiator property keeps the value a new Radiator has.
            Radiator radiator = new Radiator();

            try
            {
                radiator.PartId = dataReader.GetInt("C010_ID").ToString();
                radiator.ComponentCode = dataReader.GetString("C064_CODE");
                radiator.Length = dataReader.GetDouble("C064_BREEDTE");
                radiator.Height = dataReader.GetDouble("C064_HOOGTE");
                radiator.Width = dataReader.GetDouble("C064_DIEPTE");

                radiator.Model = dataReader.GetString("C075_MODEL");
                radiator.RadType = dataReader.GetString("C075_TYPE");
                radiator.Capacity = dataReader.GetDouble("C075_AFGIFTE442");
                radiator.Volume = dataReader.GetDouble("C075_INHOUD");
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return radiator;
        }

        #endregion

        #endregion
    }
}
