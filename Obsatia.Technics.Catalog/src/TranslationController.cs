/*
 * Looks up translated text for a row and field in S212_TRANSLATE, using a cache and an optional
 * en-US fallback. The constructor binds to the default database connection, its query builder and
 * the base controller's cache. Each GetFieldTranslation call reuses one select query held in a
 * field: it clears that query's filters through TranslationQuery, adds new ones, and renders the
 * SQL. It then checks the cache, keyed on that SQL, before reading the database. Because the query
 * object is shared, calls on one instance must run one at a time.
 */
using System;

using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog
{
  public class TranslationController : Controller
  {
    IDatabaseConnection m_database;
    IQueryBuilder m_queryBuilder;
    SqlQuery m_translationQuery;
    Cache m_translationCache;

    public TranslationController()
    {
      m_database = DatabaseConnections.DefaultConnection;
      m_queryBuilder = m_database.QueryBuilder;
      m_translationCache = Cache;
    }

    /// <summary>
    /// Returns the stored query with its where and order-by lists emptied, so filters from an
    /// earlier call don't carry over; the selected fields stay. The query is built on first use.
    /// </summary>
    protected SqlQuery TranslationQuery
    {
      get
      {
        if (m_translationQuery != null)
        {
          m_translationQuery.Wheres.Clear();
          m_translationQuery.OrderByFields.Clear();
          return m_translationQuery;
        }

        if (m_translationQuery == null)
        {
          m_translationQuery = GetNewTranslationQuery();
        }

        return m_translationQuery;
      }
    }

    SqlQuery GetNewTranslationQuery()
    {
      string tableName = "S212_TRANSLATE";

      SqlQuery query = new SqlQuery(QueryType.Select, tableName);

      query.Fields.Add(new Field(tableName, "S212_TABELCODE"));
      query.Fields.Add(new Field(tableName, "S212_KEY"));
      query.Fields.Add(new Field(tableName, "S212_CULTURE"));
      query.Fields.Add(new Field(tableName, "S212_FIELD"));
      query.Fields.Add(new Field(tableName, "S212_VALUE"));
      query.Fields.Add(new Field(tableName, "S213_STANDARD"));

      return query;
    }

    /// <summary>
    /// Fixed at false; assignments are ignored.
    /// </summary>
    protected override bool ReadAll
    {
      get
      {
        //We doen het niet lokaal
        return false;
      }
      set
      {
      }
    }

    /// <summary>
    /// Read translation field for given table.
    /// </summary>
    /// <param name="tableCode">The code that identifies the table with the data to translate.</param>
    /// <param name="objectCode">The key of the object to translate.</param>
    /// <param name="fieldName">The name of the field/property to translate. May be empty.</param>
    /// <param name="culture">The culture to use; en-GB is read as en-US.</param>
    /// <param name="standardName">The name of the standard to use. May be emptly.</param>
    /// <param name="defaultValue">The default value to return if no value available.</param>
    /// <param name="useFallback">If true, the en-US translation is read when none is found for the given culture.</param>
    /// <returns>If available the translation for the given arguments; otherwise the default value given as argument.</returns>
    public string GetFieldTranslation(string tableCode, string objectCode, string fieldName, string culture, string standardName, string defaultValue, bool useFallback = true)
    {
      // Returns null, not defaultValue, when tableCode, objectCode or culture is null or empty.
      string value = null;

      if (string.IsNullOrEmpty(tableCode))
        return value;

      if (string.IsNullOrEmpty(objectCode))
        return value;

      if (string.IsNullOrEmpty(culture))
        return value;
      // en-GB is mapped before the query is built, so it shares en-US rows and cache entries.
      if (culture.Equals("en-GB", StringComparison.InvariantCultureIgnoreCase))
      {
        culture = "en-US";
      }

      try
      {
        SqlQuery selectQuery = TranslationQuery;
        selectQuery.Wheres.Add(new Where(new Field("S212_TRANSLATE", "S212_TABELCODE", FieldType.FieldName, tableCode), Operator.Equals, true));
        selectQuery.Wheres.Add(new Where(new Field("S212_TRANSLATE", "S212_KEY", FieldType.FieldName, objectCode), Operator.Equals, true));
        Where cultureWhere = new Where(new Field("S212_TRANSLATE", "S212_CULTURE", FieldType.FieldName, culture), Operator.Equals, true);
        selectQuery.Wheres.Add(cultureWhere);

        if (!string.IsNullOrEmpty(fieldName))
        { 
          selectQuery.Wheres.Add(new Where(new Field("S212_TRANSLATE", "S212_FIELD", FieldType.FieldName, fieldName), Operator.Equals, true));
        }
        else
        {
          // With no field name, the filter compares the field with an empty string and carries a
          // nested is-null condition on the same column.
          Where fieldNameWhere = null;
          fieldNameWhere = new Where(new Field("S212_TRANSLATE", "S212_FIELD", FieldType.FieldName, ""), Operator.Equals, true);
          fieldNameWhere.Wheres.Add(new Where(new Field("S212_TRANSLATE", "S212_FIELD", FieldType.Constant, " is null"), Operator.IsNull, false));
          selectQuery.Wheres.Add(fieldNameWhere);
        }

        // The standard filter is built the same way, as an equality on the name with a nested
        // is-null condition on S213_STANDARD.
        if (!string.IsNullOrEmpty(standardName))
        {
          Where standardNameWhere = null;
          standardNameWhere = new Where(new Field("S212_TRANSLATE", "S213_STANDARD", FieldType.FieldName, standardName), Operator.Equals, true);
          standardNameWhere.Wheres.Add(new Where(new Field("S212_TRANSLATE", "S213_STANDARD", FieldType.Constant, " is null"), Operator.IsNull, false));
          selectQuery.Wheres.Add(standardNameWhere);
        }
        else
        {
          Where fieldNameWhere = null;
          fieldNameWhere = new Where(new Field("S212_TRANSLATE", "S213_STANDARD", FieldType.FieldName, ""), Operator.Equals, true);
          fieldNameWhere.Wheres.Add(new Where(new Field("S212_TRANSLATE", "S213_STANDARD", FieldType.Constant, " is null"), Operator.IsNull, false));
          selectQuery.Wheres.Add(fieldNameWhere);
        }

        selectQuery.Distinct = true;
        string sql = m_queryBuilder.RenderSql(selectQuery);

        // The rendered SQL is the cache key, so different arguments get separate entries. A cached
        // empty string is not null, so the database is skipped and defaultValue is returned.
        if (m_translationCache.Contains("Translate:" + sql))
        {
          value = (string)m_translationCache["Translate:" + sql];
        }

        if (value == null)
        {
          var command = m_database.CreateCommand(sql);
          var reader = m_database.ExecuteReader(command);
          command.Dispose();

          // Only the first row is read. A null S212_VALUE becomes "", which is cached and then
          // replaced by defaultValue.
          if (reader.HasRows)
          {
            reader.Read();
            value = reader.GetString("S212_VALUE") ?? "";
          }
          else if (useFallback)
          {
            // The culture filter is already in the query, so changing its value and rendering
            // again gives the en-US query without rebuilding the other filters.
            reader.Close();

            cultureWhere.Field.Value = "en-US";

            sql = m_queryBuilder.RenderSql(selectQuery);
            command = m_database.CreateCommand(sql);
            reader = m_database.ExecuteReader(command);
            command.Dispose();

            if (reader.HasRows)
            {
              reader.Read();
              value = reader.GetString("S212_VALUE") ?? "";
            }
          }

          reader.Close();

          // Stored under the last rendered SQL. After a fallback that is the en-US query, so a
          // later call for the original culture misses the cache and reads the database again.
          // When no row is found, nothing is cached.
          if (value != null)
            m_translationCache.Set("Translate:" + sql, value, CacheType.ToBeValidated);
        }
      }
      catch (Exception exception)
      {
        // Any failure in rendering, reading or caching is rethrown as TechnicsException carrying
        // the original exception's text.
        throw new Exceptions.TechnicsException((exception).ToString());
      }

      // A missing translation and an empty one both give defaultValue.
      if (string.IsNullOrEmpty(value))
      {
        value = defaultValue;
      }

      return value;
    }
  }
}
