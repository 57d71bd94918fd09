/*
 * Reads rows of R149_VIEWTYPES into RvtViewType objects: either all rows ordered by
 * R149_OMSCHRIJVING, or one row chosen by id or code. Both methods take the single reusable
 * SqlQuery from ViewTypeQuery, add their own ordering or filter, and render it to SQL. That SQL
 * text, prefixed with ViewTypeCollection:, is the cache key. On a cache miss they run the SQL on
 * the default database connection, build objects through CatalogDatabaseSource.CreateViewType and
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
  public class RvtViewTypeController : Obsatia.Technics.Data.Controller, IRvtViewTypeController
  {
    private IDatabaseConnection m_database;
    private Cache m_viewTypeCache;

    private IQueryBuilder m_queryBuilder;
    /// <summary>
    /// Built on first use and then reused by every call, so its Wheres and OrderByFields are state
    /// shared between calls.
    /// </summary>
    private SqlQuery m_viewTypeQuery;

    /// <summary>
    /// Connection, query builder and cache are fetched once here; the cache is the Cache supplied
    /// by the Controller base class.
    /// </summary>
    public RvtViewTypeController()
    {
      m_database = DatabaseConnections.DefaultConnection;
      m_queryBuilder = m_database.QueryBuilder;
      m_viewTypeCache = Cache;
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
    protected SqlQuery ViewTypeQuery
    {
      get 
      {
        if (m_viewTypeQuery != null)
        {
          m_viewTypeQuery.Wheres.Clear();
          m_viewTypeQuery.OrderByFields.Clear();
          return m_viewTypeQuery;
        }

        if (m_viewTypeQuery == null)
        {
          // Selects only id, code and description, so the reader passed to CreateViewType carries
          // just these three columns.
          m_viewTypeQuery = new SqlQuery(QueryType.Select, "R149_VIEWTYPES");
          m_viewTypeQuery.Fields.Add(new Field("R149_VIEWTYPES", "R149_ID"));
          m_viewTypeQuery.Fields.Add(new Field("R149_VIEWTYPES", "R149_CODE"));
          m_viewTypeQuery.Fields.Add(new Field("R149_VIEWTYPES", "R149_OMSCHRIJVING"));
        }
        return m_viewTypeQuery; 
      }
    }

    #region Implementation of IRvtViewTypeController

    /// <summary>
    /// Verkrijg de ViewType collectie
    /// </summary>
    /// <returns>De ViewType collectie</returns>
    /// <exception cref="TechnicsException">Bij fouten zoals verbroken database verbinding</exception>
    public RvtViewTypeCollection getViewTypeCollection()
    {
      RvtViewTypeCollection viewTypeCollection = null;
      try
      {
        // Bouw het SqlStatement
        SqlQuery query = ViewTypeQuery;
        // The ordering becomes part of the rendered SQL and therefore part of the cache key.
        query.OrderByFields.Add(new OrderByField(true, 0, new Field("R149_VIEWTYPES", "R149_OMSCHRIJVING")));
        string sql = m_queryBuilder.RenderSql(query);
        // Because the key is the rendered SQL, each cached entry is tied to the exact ordering or
        // filter that was added to the query.
        if (m_viewTypeCache.Contains("ViewTypeCollection:" + sql))
        {
          viewTypeCollection = (RvtViewTypeCollection)m_viewTypeCache["ViewTypeCollection:" + sql];
        }
        if (viewTypeCollection == null)
        {
          viewTypeCollection = new RvtViewTypeCollection();
          DbCommand cmd = m_database.CreateCommand(sql);
          DbDataReaderHelper reader = m_database.ExecuteReader(cmd);
          // Disposing the command and filling the collection both sit inside this try, so the
          // finally closes the reader whichever step fails.
          try
          {
          cmd.Dispose();
          // With no rows, the empty collection is still cached and returned rather than null.
          if (reader.HasRows)
          {
            while (reader.Read())
            {
              // Vul de ViewType
              RvtViewType viewType = CatalogDatabaseSource.CreateViewType(reader);
              // A second row with the same code makes Add throw ArgumentException, which the catch
              // below turns into a TechnicsException.
              viewTypeCollection.Add(viewType);
            }
          }
          }
          finally
          {
            reader.Close();
          }
          // Zet de collectie in de cache
          m_viewTypeCache.Set("ViewTypeCollection:" + sql, viewTypeCollection, CacheType.Fixed);
        }
      }
      // Vang en geef alle (verwachte en onverwachte) excepties door aan de aanroepende functie
      catch (Exception e)
      {
        // Only the text of e.ToString(), including its stack trace, is passed on as the message.
        throw new TechnicsException(e.ToString());
      }

      return viewTypeCollection;
    }

    /// <summary>
    /// Verkrijg een specifieke ViewType
    /// </summary>
    /// <returns>De ViewType</returns>
    /// <exception cref="TechnicsException">Bij fouten zoals verbroken database verbinding</exception>
    public RvtViewType getViewType(int id, string code)
    {
      RvtViewType viewType = null;
      // With id 0 and a null or empty code, nothing is queried and null is returned.
      if (id == 0 && string.IsNullOrEmpty(code))
      {
        return viewType;
      }
      try
      {
        // Bouw het SqlStatement
        SqlQuery query = ViewTypeQuery;
        Field searchField;

        // Any non-zero id, negative ones included, wins over code. For example, getViewType(7,
        // "X") filters on R149_ID = 7 and ignores "X".
        if (id != 0)
        {
          searchField = new Field("R149_VIEWTYPES", "R149_ID", FieldType.Int, id.ToString());
        }
        else
        {
          searchField = new Field("R149_VIEWTYPES", "R149_CODE", FieldType.Text, code);
        }

        if (searchField != null)
        {
          query.Wheres.Add(new Where(searchField , Operator.Equal, true));
        }
        
        string sql = m_queryBuilder.RenderSql(query);
        // Single items are cached under the same prefix as the collection, keyed by their filtered
        // SQL.
        if (m_viewTypeCache.Contains("ViewTypeCollection:" + sql))
        {
          viewType = (RvtViewType)m_viewTypeCache["ViewTypeCollection:" + sql];
        }
        if (viewType == null)
        {
          // If no row matches, this empty RvtViewType (Id 0, empty Code) is returned and cached
          // instead of null.
          viewType = new RvtViewType();

          DbCommand cmd = m_database.CreateCommand(sql);
          DbDataReaderHelper reader = m_database.ExecuteReader(cmd);
          cmd.Dispose();
          // Only the first row is read; any further matching rows are ignored.
          if (reader.Read())
          {
            viewType = CatalogDatabaseSource.CreateViewType(reader);
          }
          reader.Close();

          if (viewType != null)
          {
            // Zet de ViewType in de cache
            m_viewTypeCache.Set("ViewTypeCollection:" + sql, viewType, CacheType.Fixed);
          }
        }
      }
      // Vang en geef alle (verwachte en onverwachte) excepties door aan de aanroepende functie
      catch (Exception e)
      {
        throw new TechnicsException(e.ToString());
      }

      return viewType;
    }

    #endregion
  }
}
