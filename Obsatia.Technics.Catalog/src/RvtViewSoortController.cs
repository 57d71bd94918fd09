/*
 * Reads rows of R141_VIEWSOORTEN into RvtViewSoort objects: either all rows ordered by
 * R141_OMSCHRIJVING, or one row chosen by id or code. Both methods take the single reusable
 * SqlQuery from ViewSoortQuery, add their own ordering or filter, and render it to SQL. That SQL
 * text, prefixed with ViewSoortCollection:, is the cache key. On a cache miss they run the SQL on
 * the default database connection, build objects through CatalogDatabaseSource.CreateViewSoort and
 * store the result in the cache. Any exception is rethrown as a TechnicsException.
 */
using System;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data.Cache;

namespace Obsatia.Technics.Catalog
{
  public class RvtViewSoortController : Obsatia.Technics.Data.Controller, IRvtViewSoortController
  {
    private IDatabaseConnection m_database;
    private Cache m_viewSoortCache;

    private IQueryBuilder m_queryBuilder;
    /// <summary>
    /// Built on first use and then reused by every call, so its Wheres and OrderByFields are state
    /// shared between calls.
    /// </summary>
    private SqlQuery m_viewSoortQuery;

    /// <summary>
    /// Connection, query builder and cache are fetched once here; the cache is the Cache supplied
    /// by the Controller base class.
    /// </summary>
    public RvtViewSoortController()
    {
      m_database = DatabaseConnections.DefaultConnection;
      m_queryBuilder = m_database.QueryBuilder;
      m_viewSoortCache = Cache;
    }

    /// <summary>
    /// Always reports false and ignores any assigned value.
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
    /// Each access clears the previous Wheres and OrderByFields. Callers must therefore take the
    /// query first, then add their own clauses, and render it before the next access resets it.
    /// </summary>
    protected SqlQuery ViewSoortQuery
    {
      get
      {
        if (m_viewSoortQuery != null)
        {
          m_viewSoortQuery.Wheres.Clear();
          m_viewSoortQuery.OrderByFields.Clear();
          return m_viewSoortQuery;
        }

        if (m_viewSoortQuery == null)
        {
          // Selects only id, code and description, so the reader passed to CreateViewSoort carries
          // just these three columns.
          m_viewSoortQuery = new SqlQuery(QueryType.Select, "R141_VIEWSOORTEN");
          m_viewSoortQuery.Fields.Add(new Field("R141_VIEWSOORTEN", "R141_ID"));
          m_viewSoortQuery.Fields.Add(new Field("R141_VIEWSOORTEN", "R141_CODE"));
          m_viewSoortQuery.Fields.Add(new Field("R141_VIEWSOORTEN", "R141_OMSCHRIJVING"));
        }
        return m_viewSoortQuery;
      }
    }

    #region Implementation of IRvtViewSoortController

    /// <summary>
    /// Verkrijg de ViewSoort collectie
    /// </summary>
    /// <returns>De ViewSoort collectie</returns>
    /// <exception cref="TechnicsException">Bij fouten zoals verbroken database verbinding</exception>
    public RvtViewSoortCollection getViewSoortCollection()
    {
      RvtViewSoortCollection viewSoortCollection = null;
      try
      {
        // Bouw het SqlStatement
        SqlQuery query = ViewSoortQuery;
        // The ordering becomes part of the rendered SQL and therefore part of the cache key.
        query.OrderByFields.Add(new OrderByField(true, 0, new Field("R141_VIEWSOORTEN", "R141_OMSCHRIJVING")));
        string sql = m_queryBuilder.RenderSql(query);
        // Because the key is the rendered SQL, each cached entry is tied to the exact ordering or
        // filter that was added to the query.
        if (m_viewSoortCache.Contains("ViewSoortCollection:" + sql))
        {
          viewSoortCollection = (RvtViewSoortCollection)m_viewSoortCache["ViewSoortCollection:" + sql];
        }
        if (viewSoortCollection == null)
        {
          viewSoortCollection = new RvtViewSoortCollection();
          DbCommand cmd = m_database.CreateCommand(sql);
          // The command is disposed as soon as the reader exists; from here on only the reader is
          // used.
          DbDataReaderHelper reader = m_database.ExecuteReader(cmd);
          cmd.Dispose();
          // With no rows, the empty collection is still cached and returned rather than null.
          if (reader.HasRows)
          {
            while (reader.Read())
            {
              // Vul de ViewSoort
              RvtViewSoort viewSoort = CatalogDatabaseSource.CreateViewSoort(reader);
              // A second row with the same code makes Add throw ArgumentException, which the catch
              // below turns into a TechnicsException.
              viewSoortCollection.Add(viewSoort);
            }
          }
          reader.Close();
          // Zet de collectie in de cache
          m_viewSoortCache.Set("ViewSoortCollection:" + sql, viewSoortCollection, CacheType.Fixed);
        }
      }
      // Vang en geef alle (verwachte en onverwachte) excepties door aan de aanroepende functie
      catch (Exception e)
      {
        // Only the text of e.ToString(), including its stack trace, is passed on as the message.
        throw new TechnicsException(e.ToString() );
      }

      return viewSoortCollection;
    }

    /// <summary>
    /// Verkrijg een specifieke ViewSoort
    /// </summary>
    /// <returns>De ViewSoort</returns>
    /// <exception cref="TechnicsException">Bij fouten zoals verbroken database verbinding</exception>
    public RvtViewSoort getViewSoort(int id, string code)
    {
      RvtViewSoort viewSoort = null;
      // With id 0 and a null or empty code, nothing is queried and null is returned.
      if(id == 0 && string.IsNullOrEmpty(code))
      {
        return viewSoort;
      }
      try
      {
        // Bouw het SqlStatement
        SqlQuery query = ViewSoortQuery;
        Field searchField;

        // Any non-zero id, negative ones included, wins over code. For example, getViewSoort(7,
        // "X") filters on R141_ID = 7 and ignores "X".
        if (id != 0)
        {
          searchField = new Field("R141_VIEWSOORTEN", "R141_ID", FieldType.Int, id.ToString());
        }
        else
        {
          searchField = new Field("R141_VIEWSOORTEN", "R141_CODE", FieldType.Text, code);
        }

        if (searchField != null)
        {
          query.Wheres.Add(new Where(searchField, Operator.Equal, true));
        }
        
        string sql = m_queryBuilder.RenderSql(query);
        // Single items are cached under the same prefix as the collection, keyed by their filtered
        // SQL.
        if (m_viewSoortCache.Contains("ViewSoortCollection:" + sql))
        {
          viewSoort = (RvtViewSoort)m_viewSoortCache["ViewSoortCollection:" + sql];
        }
        if (viewSoort == null)
        {
          // If no row matches, this empty RvtViewSoort (Id 0, empty Code) is returned and cached
          // instead of null.
          viewSoort = new RvtViewSoort();

          DbCommand cmd = m_database.CreateCommand(sql);
          DbDataReaderHelper reader = m_database.ExecuteReader(cmd);
          cmd.Dispose();
          // Only the first row is read; any further matching rows are ignored.
          if (reader.Read())
          {
            viewSoort = CatalogDatabaseSource.CreateViewSoort(reader);
          }
          reader.Close();

          if (viewSoort != null)
          {
            // Zet de ViewSoort in de cache
            m_viewSoortCache.Set("ViewSoortCollection:" + sql, viewSoort, CacheType.Fixed);
          }
        }
      }
      // Vang en geef alle (verwachte en onverwachte) excepties door aan de aanroepende functie
      catch (Exception e)
      {
        throw new TechnicsException(e.ToString());
      }

      return viewSoort;
    }

    #endregion
  }
}
