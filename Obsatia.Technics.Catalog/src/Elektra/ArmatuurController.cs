/*
 * Loads Armatuur items from the catalog database as a filtered collection, as one part looked up
 * by id or by article number and manufacturer, or as a reduced detail record by id. Each public
 * method takes a shared SqlQuery from Query or DetailQuery, adds its own Where conditions, renders
 * the SQL through the connection's query builder and runs it. The rendered SQL text, with a prefix
 * for each result kind, is the key into the controller's Cache, so the collection and single-part
 * lookups reuse earlier results. CreateArmatuur or CreateArmatuurDetails turns rows into objects,
 * and failures while querying or reading are rethrown as TechnicsException.
 */
using System;
using System.Data.Common;

using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog.Elektra
{
	public class ArmatuurController : Controller, IArmatuurController
	{
        #region Private fields
		IDatabaseConnection m_database = null;
		IQueryBuilder m_queryBuilder = null;

		/// <summary>
		/// Built on first use and kept for the life of the controller, so every call on this
		/// instance works on the same two query objects.
		/// </summary>
		SqlQuery m_query = null;
        SqlQuery m_detailQuery = null;
		#endregion
		
		/// <summary>
		/// Connection and builder are fetched once from DatabaseConnections.DefaultConnection; the
		/// builder renders each query to SQL and the connection runs it.
		/// </summary>
		public ArmatuurController()
        {
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
		}

        #region Overrides
		/// <summary>
		/// Always reports false and discards assignments, so setting it has no effect.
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
        #endregion

		/// <summary>
		/// Returns the one SqlQuery this controller keeps for part lookups. The first access builds
		/// a select on C010_HULPSTUKKEN with the fields CatalogDatabaseSource adds, the part,
		/// material, manufacturer, component and E165_ARMATUREN columns, and the joins linking
		/// those tables. Later accesses clear Wheres and OrderByFields but keep fields, joins and
		/// the Distinct flag. Each caller must therefore add its conditions and render the SQL
		/// before the next access, and Distinct keeps whatever value the last caller set.
		/// </summary>
		protected SqlQuery Query
        {
			get
            {
				if (m_query != null)
                {
					m_query.Wheres.Clear();
					m_query.OrderByFields.Clear();
					return m_query;
				}
				
				if (m_query == null)
                {
					m_query = new SqlQuery(QueryType.Select, "C010_HULPSTUKKEN");
					CatalogDatabaseSource.AddSimplePartBaseFields(m_query);
                    CatalogDatabaseSource.AddDisplayFields(m_query);
                    CatalogDatabaseSource.AddBitmapCodeField(m_query);
                    CatalogDatabaseSource.AddSubTypeFields(m_query);
                    CatalogDatabaseSource.AddTypeFields(m_query);
                    CatalogDatabaseSource.AddDomainFields(m_query);
                    CatalogDatabaseSource.AddInterpretationFields(m_query);
                    CatalogDatabaseSource.AddAutocadSymbolFields(m_query);
                    CatalogDatabaseSource.AddNodeImplementationFields(m_query);

					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ID"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_VERKORT"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_EANNUMMER"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSAFMETING"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSCHRIJVING"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_FORMULEARTNR"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_GEWICHT"));
					m_query.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_IS_USERCONTENT"));
					
					m_query.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE"));
					m_query.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING"));
					
					m_query.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE"));
					m_query.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING"));
					m_query.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_GLN"));
					m_query.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_TIJDELIJK"));
					m_query.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_IS_USERCONTENT"));
					m_query.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_APPENDAGES"));
						
					m_query.Fields.Add(new Field("C064_COMPONENTEN", "C064_CODE"));
					m_query.Fields.Add(new Field("C064_COMPONENTEN", "C064_BREEDTE"));
					m_query.Fields.Add(new Field("C064_COMPONENTEN", "C064_HOOGTE"));
					m_query.Fields.Add(new Field("C064_COMPONENTEN", "C064_DIEPTE"));

					m_query.Fields.Add(new Field("E165_ARMATUREN", "E165_VERMOGEN"));
					m_query.Fields.Add(new Field("E165_ARMATUREN", "E165_LAMPTYPE"));
					m_query.Fields.Add(new Field("E165_ARMATUREN", "E165_AANTAL_LAMPEN"));

					// Material and manufacturer rows are joined through ids held on the part row,
					// the component through C010_ID and E165_ARMATUREN through C064_ID, so
					// CreateArmatuur can read all of them from one result row.
					m_query.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_ID")
                        , new Field("C010_HULPSTUKKEN", "C009_ID")));
					m_query.Joins.Add(new Join(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID")
                        , new Field("C010_HULPSTUKKEN", "C012_ID")));

					CatalogDatabaseSource.AddPartBaseJoin(m_query);
                    CatalogDatabaseSource.AddPartBaseJoins(m_query);

					m_query.Joins.Add(new Join(new Field("C064_COMPONENTEN", "C010_ID")
                        , new Field("C010_HULPSTUKKEN", "C010_ID")));
                    m_query.Joins.Add(new Join(new Field("E165_ARMATUREN", "C064_ID")
                        , new Field("C064_COMPONENTEN", "C064_ID")));
				}
				return m_query;
			}
		}

        /// <summary>
        /// Follows the same reuse rule as Query but selects only the part id and the component and
        /// E165_ARMATUREN columns, which are exactly what CreateArmatuurDetails reads.
        /// </summary>
        protected SqlQuery DetailQuery
        {
            get
            {
                if (m_detailQuery != null)
                {
                    m_detailQuery.Wheres.Clear();
                    m_detailQuery.OrderByFields.Clear();
                    return m_detailQuery;
                }

                if (m_detailQuery == null)
                {
                    m_detailQuery = new SqlQuery(QueryType.Select, "C010_HULPSTUKKEN");
                    m_detailQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ID"));
                    m_detailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_CODE"));
                    m_detailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_BREEDTE"));
                    m_detailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_HOOGTE"));
                    m_detailQuery.Fields.Add(new Field("C064_COMPONENTEN", "C064_DIEPTE"));

                    m_detailQuery.Fields.Add(new Field("E165_ARMATUREN", "E165_VERMOGEN"));
                    m_detailQuery.Fields.Add(new Field("E165_ARMATUREN", "E165_LAMPTYPE"));
                    m_detailQuery.Fields.Add(new Field("E165_ARMATUREN", "E165_AANTAL_LAMPEN"));

                    m_detailQuery.Joins.Add(new Join(new Field("C064_COMPONENTEN", "C010_ID")
                        , new Field("C010_HULPSTUKKEN", "C010_ID")));
                    m_detailQuery.Joins.Add(new Join(new Field("E165_ARMATUREN", "C064_ID")
                        , new Field("C064_COMPONENTEN", "C064_ID")));
                }
                return m_detailQuery;
            }
        }

		/// <summary>
		/// Returns the parts matching every supplied filter. A null or code-less manufacturer or
		/// subtype, or a bound of zero or less, adds no condition, so nulls and zeros return every
		/// row the joins produce. Example: minLength 0 with maxLength 1200 adds only C064_BREEDTE
		/// &lt;= 1200.
		/// </summary>
		public ArmatuurCollection getArmatuurCollection(Manufacturer manufacturer
        , SubType subtype
        , double minLength
        , double maxLength
        , double minHeight
        , double maxHeight
        , double minWidth
        , double maxWidth)
        {
			ArmatuurCollection items = null;
			try
            {
				SqlQuery query = Query;
				if (manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code))
                {
					query.Wheres.Add(new Where(
                        new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.Text, manufacturer.Code)
                        , Operator.Equal
				        , true));
				}
				
				if (subtype != null && !string.IsNullOrEmpty(subtype.Code))
                {
					// C022_SUBTYPE is not among the tables Query joins by itself.
					query.Wheres.Add(new Where(
                        new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, subtype.Code)
                        , Operator.Equal
				        , true));
				}
				
				// Length bounds compare against C064_BREEDTE and width bounds against C064_DIEPTE,
				// the columns CreateArmatuur fills Length and Width from.
				if (minLength > 0)
                {
					query.Wheres.Add(new Where(
                        new Field("C064_COMPONENTEN", "C064_BREEDTE", FieldType.Number, minLength.ToString())
                        , Operator.GreaterThenOrEqual
				        , true));
                }
				
				if (maxLength > 0)
                {
					query.Wheres.Add(new Where(
                        new Field("C064_COMPONENTEN", "C064_BREEDTE", FieldType.Number, maxLength.ToString())
			        	, Operator.SmallerThenOrEqual
				        , true));
				}
				
				if (minHeight > 0)
                {
					query.Wheres.Add(new Where(
                        new Field("C064_COMPONENTEN", "C064_HOOGTE", FieldType.Number, minHeight.ToString())
			        	, Operator.GreaterThenOrEqual
				        , true));
				}
				
				if (maxHeight > 0)
                {
					query.Wheres.Add(new Where(
                        new Field("C064_COMPONENTEN", "C064_HOOGTE", FieldType.Number, maxHeight.ToString())
				        , Operator.SmallerThenOrEqual
				        , true));
				}
				
				if (minWidth > 0)
                {
					query.Wheres.Add(new Where(
                        new Field("C064_COMPONENTEN", "C064_DIEPTE", FieldType.Number, minWidth.ToString())
				        , Operator.GreaterThenOrEqual
				        , true));
				}
				
				if (maxWidth > 0)
                {
					query.Wheres.Add(new Where(
                        new Field("C064_COMPONENTEN", "C064_DIEPTE", FieldType.Number, maxWidth.ToString())
				        , Operator.SmallerThenOrEqual
				        , true));
				}

				// Conditions are always added in the same order, so equal filter values render
				// equal SQL and hit the same cache entry, while any differing value creates a new
				// entry.
				string sql = m_queryBuilder.RenderSql(query);
				if (Cache.Contains("ArmatuurCollection:" + sql))
                {
					items = ((ArmatuurCollection)(Cache["ArmatuurCollection:" + sql]));
				}
				
				if (items == null)
                {
					items = new ArmatuurCollection();
					// The command is disposed as soon as ExecuteReader returns; the reader is
					// consumed afterwards and closed on both branches below.
					DbCommand command = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					// When there are no rows nothing is cached, so an empty result always goes
					// back to the database.
					if (dataReader.HasRows)
                    {
						while (dataReader.Read())
                        {
							Armatuur item = CreateArmatuur(dataReader);
							// Rows without an article number are dropped, so the collection can
							// hold fewer items than the rows returned.
							if ((item != null) && (!string.IsNullOrEmpty(item.ArticleNr)))
                            {
								items.Add(item);
							}
						}
						
						dataReader.Close();
						
						// Only a non-empty collection is cached; if every row was dropped, the
						// next call with these filters queries the database again.
						if (items != null && items.Count > 0)
                        {
							Cache.Set("ArmatuurCollection:" + sql, items, CacheType.Medium);
						}
					}
					else
                    {
						dataReader.Close();
					}
				}
			}
            catch (Exception e)
            {
				// Wrapping loses the original exception type but keeps its message and stack trace
				// as text through e.ToString().
				TechnicsException te = new TechnicsException(e.ToString());
				throw te;
			}
			
			return items;
		}

        /// <summary>
        /// Looks up one part. A non-zero id selects by C010_ID and ignores manufacturerArticle. Id
        /// 0 selects by article number, narrowed by manufacturer code when one is given, and
        /// returns null without any query when no article number is usable. The result is also null
        /// when no row matches.
        /// </summary>
        public Armatuur getArmatuur(int id, ManufacturerArticle manufacturerArticle)
        {
            Armatuur item = null;
            if (id == 0) //check other values when dummy
            {
                if ((manufacturerArticle.IsNull()) || (string.IsNullOrEmpty(manufacturerArticle.ArticleNumber)))
                    return item;
            }

            try
            {
                SqlQuery query = Query;
                // This setting stays on the shared query and carries over to the next
                // getArmatuurCollection call.
                query.Distinct = false;

                if (id != 0)
                {
                    query.Wheres.Add(new Where(new Field("C010_HULPSTUKKEN"
                        , "C010_ID"
                        , FieldType.Number
                        , id.ToString())
                        , Operator.Equal
                        , true));
                }
                else
                {
                    query.Wheres.Add(new Where(new Field("C010_HULPSTUKKEN"
                        , "C010_ARTIKELNR"
                        , FieldType.Text
                        , manufacturerArticle.ArticleNumber)
                        , Operator.Equal
                        , true));
                    if (!string.IsNullOrEmpty(manufacturerArticle.ManufacturerCode))
                    {
                        query.Wheres.Add(new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS"
                            , "C012_CODE"
                            , FieldType.Text
                            , manufacturerArticle.ManufacturerCode)
                            , Operator.Equal
                            , true));
                    }
                }

                string sql = m_queryBuilder.RenderSql(query);
                // The Armatuur: prefix keeps single-part keys apart from collection keys for the
                // same SQL.
                if (Cache.Contains("Armatuur:" + sql))
                {
                    item = (Armatuur)(Cache["Armatuur:" + sql]);
                }

                if (item == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (dataReader.HasRows)
                    {
                        // Only the first row is used, and no ordering is set, so when several rows
                        // match, the database decides which one comes first.
                        dataReader.Read();

                        item = CreateArmatuur(dataReader);
                    }

                    dataReader.Close();

                    // A miss is not cached, so looking up an unknown part goes to the database
                    // every time.
                    if (item != null)
                    {
                        Cache.Set("Armatuur:" + sql, item, CacheType.Medium);
                    }
                }
            }
            catch (Exception e)
            {
                TechnicsException te = new TechnicsException(e.ToString());
                throw te;
            }

            return item;
        }
		
        /// <summary>
        /// Returns the reduced DetailQuery record for one part id, or null for id 0 or no matching
        /// row. No cache is consulted, so every call runs the SQL.
        /// </summary>
        public Armatuur getArmatuurDetails(int id)
        {
            Armatuur item = null;
            if (id == 0)
                return item;

			try
            {
                SqlQuery query = DetailQuery;
                query.Distinct = true;
                query.Wheres.Add(new Where(
                    new Field("C010_HULPSTUKKEN", "C010_ID", FieldType.Number, id.ToString())
                    , Operator.Equal
                    , true));

                string sql = m_queryBuilder.RenderSql(query);

				if (item == null)
                {
					DbCommand command = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					if (dataReader.HasRows)
                    {
						dataReader.Read();
						
						item = CreateArmatuurDetails(dataReader);
					}
					
					dataReader.Close();
				}
			}
            catch (Exception e)
            {
				TechnicsException te = new TechnicsException(e.ToString());
				throw te;
			}
			
			return item;
		}

        /// <summary>
        /// Maps the current row of a Query reader into a new Armatuur; the reader must already be
        /// on a row. Any exception while reading, including those inside the CatalogDatabaseSource
        /// helpers, is rethrown, so a half-filled item is never returned. An empty C010_VERKORT
        /// falls back to the article number: article 12345 with no short text gets 12345.
        /// </summary>
        private Armatuur CreateArmatuur(DbDataReaderHelper dataReader)
        {
			Armatuur item = new Armatuur();

			try
            {
				item.PartId = dataReader.GetInt("C010_ID").ToString();
				item.ArticleNr = dataReader.GetString("C010_ARTIKELNR");
				item.ShortDescription = dataReader.GetString("C010_VERKORT");
				item.EANNumber = dataReader.GetString("C010_EANNUMMER");
				if (string.IsNullOrEmpty(item.ShortDescription))
                {
					item.ShortDescription = item.ArticleNr;
				}
				item.SizeDescription = dataReader.GetString("C010_OMSAFMETING");
				item.Description = dataReader.GetString("C010_OMSCHRIJVING");
				item.FormulaArticleNr = dataReader.GetString("C010_FORMULEARTNR");
				
				// Only the module, application and image of the Display are copied onto the item.
				Display display = CatalogDatabaseSource.CreateDisplay(dataReader);
				item.DisplayModule = display.DisplayModule;
				item.DisplayApplication = display.DisplayApplication;
				item.DisplayImage = display.DisplayImage;
                item.ComponentPart_Id = dataReader.GetInt("C005_ID");
				
				item.Weight = dataReader.GetInt("C010_GEWICHT");
				item.IsUserItem = dataReader.GetBoolean("C010_IS_USERCONTENT");
				
                item.SubType = CatalogDatabaseSource.CreateSubType(dataReader);
                item.Type = CatalogDatabaseSource.CreateType(dataReader);
                item.Interpretation = CatalogDatabaseSource.CreateInterpretation(dataReader);
                item.Domain = CatalogDatabaseSource.CreateDomain(dataReader);
                item.NodeImplementation = CatalogDatabaseSource.CreateNodeImplementation(dataReader);

                item.Material = CatalogDatabaseSource.CreateFittingMaterial(dataReader);
                item.Manufacturer = CatalogDatabaseSource.CreateManufacturer(dataReader);

                item.ComponentCode = dataReader.GetString("C064_CODE");
				// Length takes width, Height takes height and Width takes depth, as for radiators;
				// getArmatuurCollection filters on these same columns.
				item.Length = dataReader.GetDouble("C064_BREEDTE");
				item.Height = dataReader.GetDouble("C064_HOOGTE");
				item.Width = dataReader.GetDouble("C064_DIEPTE");

				item.Vermogen = dataReader.GetDouble("E165_VERMOGEN");
				item.NumLampen = dataReader.GetInt("E165_AANTAL_LAMPEN");
				item.LampType = dataReader.GetString("E165_LAMPTYPE");
			}
            catch (Exception e)
            {
				TechnicsException te = new TechnicsException(e.ToString());
				throw te;
			}

			return item;
		}

        /// <summary>
        /// Fills only the id, component code, dimensions and lamp values that DetailQuery selects,
        /// using the same dimension columns as CreateArmatuur. Every other Armatuur property keeps
        /// its default, so the result cannot stand in for one built by CreateArmatuur.
        /// </summary>
        private Armatuur CreateArmatuurDetails(DbDataReaderHelper dataReader)
        {
            Armatuur item = new Armatuur();

            try
            {
                item.PartId = dataReader.GetInt("C010_ID").ToString();
                item.ComponentCode = dataReader.GetString("C064_CODE");
                item.Length = dataReader.GetDouble("C064_BREEDTE");
                item.Height = dataReader.GetDouble("C064_HOOGTE");
                item.Width = dataReader.GetDouble("C064_DIEPTE");

                item.Vermogen = dataReader.GetDouble("E165_VERMOGEN");
                item.NumLampen = dataReader.GetInt("E165_AANTAL_LAMPEN");
                item.LampType = dataReader.GetString("E165_LAMPTYPE");
            }
            catch (Exception e)
            {
                TechnicsException te = new TechnicsException(e.ToString());
                throw te;
            }

            return item;
        }
    }
}
