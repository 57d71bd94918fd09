/*
 * Looks up a single display image in the C104_BITMAPS table by id or by code, and keeps each image
 * it finds in the controller cache. GetDisplayImage takes the shared DisplayImageQuery and adds
 * one filter. It renders the query to SQL with the default connection's query builder and uses
 * that SQL as the cache key. On a cache miss it runs the query, builds the image from the first
 * row through CreateDisplayImage and stores it as a temporary cache entry. The query object lives
 * in a field and is reset on each access, so all calls share one SqlQuery instance.
 */
using System;
using System.Text;
using System.ComponentModel;

using Obsatia.Technics;
using Obsatia.Technics.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.Catalog
{
    public class DisplayImageController : Controller, IDisplayImageController
    {
        private IDatabaseConnection m_database;
        private Cache m_displayImageCache;
        private IQueryBuilder m_queryBuilder;

        private SqlQuery m_displayImageQuery;

        /// <summary>
        /// Binds the controller to the default database connection and that connection's query
        /// builder, and takes its cache from the base controller's Cache.
        /// </summary>
        public DisplayImageController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_displayImageCache = Cache;
        }

        /// <summary>
        /// Always reports false and discards any assignment.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Built once with the four C104 columns and then reused. Each get clears the filters and
        /// sort fields so that one lookup's WHERE clause does not carry over into the next. Callers
        /// add their own filters after getting it.
        /// </summary>
        protected SqlQuery DisplayImageQuery
        {
            get
            {
                if (m_displayImageQuery != null)
                {
                    m_displayImageQuery.Wheres.Clear();
                    m_displayImageQuery.OrderByFields.Clear();
                    return m_displayImageQuery;
                }
                if (m_displayImageQuery == null)
                {
                    m_displayImageQuery = new SqlQuery(QueryType.Select, "C104_BITMAPS");
                    m_displayImageQuery.Fields.Add(new Field("C104_BITMAPS", "C104_ID"));
                    m_displayImageQuery.Fields.Add(new Field("C104_BITMAPS", "C104_CODE"));
                    m_displayImageQuery.Fields.Add(new Field("C104_BITMAPS", "C104_OMSCHRIJVING"));
                    m_displayImageQuery.Fields.Add(new Field("C104_BITMAPS", "C104_PAD"));
                }
                return m_displayImageQuery;
            }
        }

        /// <summary>
        /// Maps the current reader row to a DisplayImage by column name, so the reader must already
        /// be positioned on a row.
        /// </summary>
        protected DisplayImage CreateDisplayImage(DbDataReaderHelper dataReader)
        {
            var image = new DisplayImage();
            try
            {
                image.Id = dataReader.GetInt("C104_ID");
                image.Code = dataReader.GetString("C104_CODE");
                image.Description = dataReader.GetString("C104_OMSCHRIJVING");
                image.ImagePad = dataReader.GetString("C104_PAD");
            }
            catch(Exception ex)
            {
                ex.ToString();
            }
            return image;
        }

        public DisplayImage GetDisplayImage(int id, string code)
        {
            DisplayImage image = null;
            // With neither an id nor a code there is nothing to filter on, so null is returned
            // without touching the cache or the database.
            if (id == 0 && String.IsNullOrEmpty(code))
            {
                return image;
            }
            try
            {
                SqlQuery sqlQuery = DisplayImageQuery;
                // The id wins when both are given: GetDisplayImage(5, "ABC") filters only on
                // C104_ID = 5 and ignores the code. Any nonzero id is used, including a negative
                // one.
                if (id != 0)
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C104_BITMAPS", "C104_ID", FieldType.Int, id.ToString()), Data.Database.Query.Operator.Equal, true));
                }
                else if (!String.IsNullOrEmpty(code))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C104_BITMAPS", "C104_CODE", FieldType.String, code), Data.Database.Query.Operator.Equal, true));
                }

                sqlQuery.Distinct = true;
                string queryString = m_queryBuilder.RenderSql(sqlQuery);

                // The key is the rendered SQL, so looking up the same image by id and by code
                // creates two separate cache entries.
                if(m_displayImageCache.Contains("DisplayImage:" + queryString))
                {
                    image = (DisplayImage)m_displayImageCache["DisplayImage:" + queryString];
                }
                if (image == null)
                {
                    System.Data.Common.DbCommand dbCommand = m_database.CreateCommand(queryString);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(dbCommand);
                    dbCommand.Dispose();

                    // Only the first row is read, and any further matching rows are ignored.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        image = CreateDisplayImage(dataReader);
                    }
                    dataReader.Close();
                    // A lookup that finds no row is not cached, so it queries the database again
                    // on every call.
                    if (image != null)
                    {
                        m_displayImageCache.Set("DisplayImage:" + queryString, image, CacheType.Temporary);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the cache or the reader, surfaces as a
                // TechnicsException carrying the original exception's text.
                throw new TechnicsException(ex.ToString());
            }
            return image;
        }
    }
}
