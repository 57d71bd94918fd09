/*
 * Reads rows of R142_VIEWTEMPLATES into RvtViewTemplate objects: either all rows ordered by
 * R142_OMSCHRIJVING, or one row chosen by id or code. Both methods take the single reusable
 * SqlQuery from ViewTemplateQuery, add their own ordering or filter, and render it to SQL. That
 * SQL text, prefixed with ViewTemplateCollection:, is the cache key. On a cache miss they run the
 * SQL on the default database connection, build objects through
 * CatalogDatabaseSource.CreateViewTemplate and store the result in the cache. Any exception is
 * rethrown as a TechnicsException.
 */
using System;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using System.Data.Common;
using Obsatia.Technics.Data.Cache;

namespace Obsatia.Technics.Catalog
{
  public class RvtViewTemplateController : Obsatia.Technics.Data.Controller, IRvtViewTemplateController
  {
    private IDatabaseConnection m_database;
    private Cache m_viewTemplateCache;

    private IQueryBuilder m_queryBuilder;
    /// <summary>
    /// Built on first use and then reused by every call, so its Wheres and OrderByFields are state
    /// shared between calls.
    /// </summary>
    private SqlQuery m_viewTemplateQuery;

    /// <summary>
    /// Connection, query builder and cache are fetched once here; the cache is the Cache supplied
    /// by the Controller base class.
    /// </summary>
    public RvtViewTemplateController()
    {
      m_database = DatabaseConnections.DefaultConnection;
      m_queryBuilder = m_database.QueryBuilder;
      m_viewTemplateCache = Cache;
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
    protected SqlQuery ViewTemplateQuery
    {
      get
      {
        if (m_viewTemplateQuery != null)
        {
          m_viewTemplateQuery.Wheres.Clear();
          m_viewTemplateQuery.OrderByFields.Clear();
          return m_viewTemplateQuery;
        }

        if (m_viewTemplateQuery == null)
        {
          // Selects only id, code and description, so the reader passed to CreateViewTemplate
          // carries just these three columns.
          m_viewTemplateQuery = new SqlQuery(QueryType.Select, "R142_VIEWTEMPLATES");
          m_viewTemplateQuery.Fields.Add(new Field("R142_VIEWTEMPLATES", "R142_ID"));
          m_viewTemplateQuery.Fields.Add(new Field("R142_VIEWTEMPLATES", "R142_CODE"));
          m_viewTemplateQuery.Fields.Add(new Field("R142_VIEWTEMPLATES", "R142_OMSCHRIJVING"));
        }
        return m_viewTemplateQuery;
      }
    }

    #region Implementation of IRvtViewTemplateController

    /// <summary>
    /// Verkrijg de ViewTemplate collectie
    /// </summary>
    /// <returns>De ViewTemplate collectie</returns>
    /// <exception cref="TechnicsException">Bij fouten zoals verbroken database verbinding</exception>
    public RvtViewTemplateCollection getViewTemplateCollection()
    {
      RvtViewTemplateCollection viewTemplateCollection = null;
      try
      {
        // Bouw het SqlStatement
        SqlQuery query = ViewTemplateQuery;
        // The ordering becomes part of the rendered SQL and therefore part of the cache key.
        query.OrderByFields.Add(new OrderByField(true, 0, new Field("R142_VIEWTEMPLATES", "R142_OMSCHRIJVING")));
        string sql = m_queryBuilder.RenderSql(query);
        // Because the key is the rendered SQL, each cached entry is tied to the exact ordering or
        // filter that was added to the query.
        if (m_viewTemplateCache.Contains("ViewTemplateCollection:" + sql))
        {
          viewTemplateCollection = (RvtViewTemplateCollection)m_viewTemplateCache["ViewTemplateCollection:" + sql];
        }
        if (viewTemplateCollection == null)
        {
          viewTemplateCollection = new RvtViewTemplateCollection();
          DbCommand cmd = m_database.CreateCommand(sql);
          DbDataReaderHelper reader = m_database.ExecuteReader(cmd);
          // The command is disposed as soon as the reader exists; from here on only the reader is
          // used.
          cmd.Dispose();
          // The finally below closes the reader even when filling fails, for instance when a
          // duplicate code makes Add throw, before the catch wraps the exception.
          try
          {
          // With no rows, the empty collection is still cached and returned rather than null.
          if (reader.HasRows)
          {
            while (reader.Read())
            {
              // Vul de ViewTemplate
              RvtViewTemplate viewTemplate = CatalogDatabaseSource.CreateViewTemplate(reader);
              viewTemplateCollection.Add(viewTemplate);
            }
          }
          }
          finally
          {
            reader.Close();
          }
          // Zet de collectie in de cache
          m_viewTemplateCache.Set("ViewTemplateCollection:" + sql, viewTemplateCollection, CacheType.Fixed);
        }
      }
      // Vang en geef alle (verwachte en onverwachte) excepties door aan de aanroepende functie
      catch (Exception e)
      {
        // Only the text of e.ToString(), including its stack trace, is passed on as the message.
        throw new TechnicsException(e.ToString());
      }

      return viewTemplateCollection;
    }

    /// <summary>
    /// Verkrijg een specifieke ViewTemplate
    /// </summary>
    /// <returns>De ViewTemplate</returns>
    /// <exception cref="TechnicsException">Bij fouten zoals verbroken database verbinding</exception>
    public RvtViewTemplate getViewTemplate(int id, string code)
    {
      RvtViewTemplate viewTemplate = null;
      // With id 0 and a null or empty code, nothing is queried and null is returned.
      if (id == 0 && string.IsNullOrEmpty(code))
      {
        return viewTemplate;
      }
      try
      {
        // Bouw het SqlStatement
        SqlQuery query = ViewTemplateQuery;
        Field searchField;

        // Any non-zero id, negative ones included, wins over code. For example, getViewTemplate(7,
        // "X") filters on R142_ID = 7 and ignores "X".
        if (id != 0)
        {
          searchField = new Field("R142_VIEWTEMPLATES", "R142_ID", FieldType.Int, id.ToString());
        }
        else
        {
          searchField = new Field("R142_VIEWTEMPLATES", "R142_CODE", FieldType.Text, code);
        }

        if (searchField != null)
        {
          query.Wheres.Add(new Where(searchField , Operator.Equal, true));
        }
        
        string sql = m_queryBuilder.RenderSql(query);
        // Single items are cached under the same prefix as the collection, keyed by their filtered
        // SQL.
        if (m_viewTemplateCache.Contains("ViewTemplateCollection:" + sql))
        {
          viewTemplate = (RvtViewTemplate)m_viewTemplateCache["ViewTemplateCollection:" + sql];
        }
        if (viewTemplate == null)
        {
          // If no row matches, this empty RvtViewTemplate (Id 0, empty Code) is returned and
          // cached instead of null.
          viewTemplate = new RvtViewTemplate();

          DbCommand cmd = m_database.CreateCommand(sql);
          DbDataReaderHelper reader = m_database.ExecuteReader(cmd);
          cmd.Dispose();
          // Only the first row is read; any further matching rows are ignored.
          if (reader.Read())
          {
            viewTemplate = CatalogDatabaseSource.CreateViewTemplate(reader);
          }
          reader.Close();

          if (viewTemplate != null)
          {
            // Zet de ViewTemplate in de cache
            m_viewTemplateCache.Set("ViewTemplateCollection:" + sql, viewTemplate, CacheType.Fixed);
          }
        }
      }
      // Vang en geef alle (verwachte en onverwachte) excepties door aan de aanroepende functie
      catch (Exception e)
      {
        // Only the text of e.ToString() is passed on as the message.
        throw new TechnicsException(e.ToString());
      }

      return viewTemplate;
    }

    #endregion
  }
}
