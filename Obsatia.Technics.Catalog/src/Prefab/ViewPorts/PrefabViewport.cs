/*
 * Loads up to three viewport descriptions for one drawing template from a single row of the
 * template table, looked up by code or by id, and caches the result globally. On a cache miss the
 * controller builds a select query that lists every slot's height, width, centre, scale and view
 * name plus the shared layer column, then runs it on the default connection. Each usable slot
 * becomes a PrefabViewport through one of three factory methods that differ only in their columns,
 * direction and Index. Both the cached path and the freshly read path return CloneValues copies,
 * so the cached collection and its arrays are never handed to callers.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog.Prefab.ViewPorts
{
    /// <summary>
    /// Describes one viewport in a drawing template. Index is the template slot, 1 to 3.
    /// </summary>
    public class PrefabViewport
    {
        /// <summary>
        /// Set by the factory methods to a three-element array holding the template's X, Y and a Z
        /// of 0.
        /// </summary>
        public double[] Center;
        public double   Width;
        public double   Height;
        /// <summary>
        /// Dir is fixed per slot in code, not read from the database.
        /// </summary>
        public double[] Dir;
        public double   Scale;
        public string   NamedView;
        public string   VPLayer;
        public int      Index;
        public bool     Section;

        internal PrefabViewport CloneValues()
        {
            PrefabViewport result = MemberwiseClone() as PrefabViewport;
            // The arrays are copied because MemberwiseClone would otherwise share them with the
            // cached instance.
            result.Center = Center.Clone() as double[];
            result.Dir = Dir.Clone() as double[];
            return result;
        }
    }

    public class PrefabViewportCollection : Collection<PrefabViewport>
    {
        /// <summary>
        /// Viewports are cloned in their current order, so the copy keeps the same positions and
        /// Index values as the original.
        /// </summary>
        public PrefabViewportCollection CloneValues() 
        {
            PrefabViewportCollection result = new PrefabViewportCollection();
            foreach (PrefabViewport pf in this)
            {
                result.Add(pf.CloneValues());
            }
            return result;
        }
    }

    public class PrefabViewPortController : Controller
    {
        /// <summary>
        /// Taken from DatabaseConnections.DefaultConnection in the constructor, so every query from
        /// this controller runs on that connection.
        /// </summary>
        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Replaced with a new query on every cache miss and used only within that same call.
        /// </summary>
        private SqlQuery m_autocadTemplateQuery;

        /// <summary>
        /// Reports false whatever is assigned, because the setter discards the value.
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

        public PrefabViewPortController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
        }

        /// <summary>
        /// A non-null code takes precedence and id is then ignored. The cache key names which one
        /// was used, e.g. "code:X" or "id:5".
        /// </summary>
        public PrefabViewportCollection GetPrefabViewports(int id, string code)
        {
            string cacheItemName;
            // The key carries only the code or only the id, so two calls with the same code but
            // different ids share one cache entry.
            if (code != null)
            {
                cacheItemName = "code:" + code;
            } 
            else
            {
                cacheItemName = "id:" + id.ToString();
            }
            if (Cache.Contains(cacheItemName))
            {
                // A copy is returned so callers cannot change the cached viewports.
                return (Cache[cacheItemName] as PrefabViewportCollection).CloneValues();
            }

            m_autocadTemplateQuery = new SqlQuery(QueryType.Select, "C058_AUTOCADTEMPLATES");
            // The reader looks columns up by name, so the order in which they are added here does
            // not change the results.
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP1HOOGTE"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP1BREEDTE"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP1X"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP1Y"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP1SCHAAL"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VPNAME1"));

            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP2HOOGTE"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP2BREEDTE"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP2X"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP2Y"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP2SCHAAL"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VPNAME2"));

            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP3HOOGTE"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP3BREEDTE"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP3X"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP3Y"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VP3SCHAAL"));
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VPNAME3"));
 
            m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_VPLAYER"));
            if (code != null)
            {
                // The code path matches C058_CODE as a string; the id path matches C058_ID,
                // passing the id as text marked FieldType.Integer for the query builder to render.
                m_autocadTemplateQuery.Wheres.Add(new Where(new Field("C058_AUTOCADTEMPLATES", "C058_CODE", FieldType.String, code),Operator.Equals, true));
            }
            else
            {
                m_autocadTemplateQuery.Wheres.Add(new Where(new Field("C058_AUTOCADTEMPLATES", "C058_ID", FieldType.Integer, id.ToString()), Operator.Equals, true));
            }
            // The query object is rendered to SQL by the connection's query builder before a
            // command is created from it.
            System.Data.Common.DbCommand command = m_database.CreateCommand(m_queryBuilder.RenderSql(m_autocadTemplateQuery));
            DbDataReaderHelper reader = m_database.ExecuteReader(command);
            PrefabViewportCollection result = new PrefabViewportCollection();
            // Only the first matching template row is read. If nothing matches, an empty
            // collection is cached and returned.
            if (reader.Read())
            {
                // Slots with zero height or width are left out, so the collection may hold 0 to 3
                // viewports, but each keeps its slot number in Index.
                PrefabViewport pf1 = CreatePrefabViewport1(reader);
                // Null means that slot's height or width was zero. For example, with heights 100,
                // 0 and 50 and non-zero widths, the result holds two viewports, and result[1] has
                // Index 3, not 2.
                if (pf1 != null)
                {
                    result.Add(pf1);
                }
                PrefabViewport pf2 = CreatePrefabViewport2(reader);
                if (pf2 != null)
                {
                    result.Add(pf2);
                    
                }
                PrefabViewport pf3 = CreatePrefabViewport3(reader);
                if (pf3 != null)
                {
                    result.Add(pf3);
                }
                // All viewports on one template share this layer value.
                SetLayer(reader, result);
            }
            // The reader is closed after at most one Read, whether or not a row was found.
            reader.Close();
            // The uncloned collection is stored, and the clone returned next keeps callers from
            // changing what later calls copy.
            Cache.Set(cacheItemName, result, Data.Cache.CacheType.Global);
            return result.CloneValues();
        }

        /// <summary>
        /// Reads C058_VPLAYER from the current row once per viewport; with no usable slots the loop
        /// body never runs and the layer is not read.
        /// </summary>
        private void SetLayer(DbDataReaderHelper reader, PrefabViewportCollection prefabViewports)
        {
            foreach (PrefabViewport pf in prefabViewports)
            {
                pf.VPLayer = reader.GetString("C058_VPLAYER");
            }
        }

        private PrefabViewport CreatePrefabViewport1(DbDataReaderHelper reader)
        {
            PrefabViewport result = new PrefabViewport();
            // Height is checked before Width is read, so a slot with zero height returns without
            // reading any of its other columns.
            result.Height = reader.GetDouble("C058_VP1HOOGTE");
            // A zero height or width marks the slot as unused.
            if (result.Height == 0)
            {
                return null;
            }
            result.Width = reader.GetDouble("C058_VP1BREEDTE");
            if (result.Width == 0)
            {
                return null;
            }
            // The template stores only X and Y, so Z is always set to 0 here.
            result.Center = new double[] { reader.GetDouble("C058_VP1X"), reader.GetDouble("C058_VP1Y"), 0 };
            result.Scale = reader.GetDouble("C058_VP1SCHAAL");
            result.NamedView = reader.GetString("C058_VPNAME1");
            // Slots 1 and 3 look along (0,0,1); slot 2 uses direction (1,-1,1).
            result.Dir = new double[] { 0, 0, 1 };
            result.Index = 1;
            return result;
        }

        /// <summary>
        /// Follows the same steps as slot 1 with the VP2 columns; only the direction and Index
        /// differ.
        /// </summary>
        private PrefabViewport CreatePrefabViewport2(DbDataReaderHelper reader)
        {
            PrefabViewport result = new PrefabViewport();
            result.Height = reader.GetDouble("C058_VP2HOOGTE");
            if (result.Height == 0)
            {
                return null;
            }
            result.Width = reader.GetDouble("C058_VP2BREEDTE");
            if (result.Width == 0)
            {
                return null;
            }
            result.Center = new double[] { reader.GetDouble("C058_VP2X"), reader.GetDouble("C058_VP2Y"), 0 };
            result.Scale = reader.GetDouble("C058_VP2SCHAAL");
            result.NamedView = reader.GetString("C058_VPNAME2");
            result.Dir = new double[] { 1, -1, 1 };
            result.Index = 2;
            return result;
        }

        /// <summary>
        /// Same as slot 1 apart from the VP3 columns and Index 3, including the (0,0,1) direction.
        /// </summary>
        private PrefabViewport CreatePrefabViewport3(DbDataReaderHelper reader)
        {
            PrefabViewport result = new PrefabViewport();
            result.Height = reader.GetDouble("C058_VP3HOOGTE");
            if (result.Height == 0)
            {
                return null;
            }
            result.Width = reader.GetDouble("C058_VP3BREEDTE");
            if (result.Width == 0)
            {
                return null;
            }
            result.Center = new double[] { reader.GetDouble("C058_VP3X"), reader.GetDouble("C058_VP3Y"), 0 };
            result.Scale = reader.GetDouble("C058_VP3SCHAAL");
            result.NamedView = reader.GetString("C058_VPNAME3");
            result.Dir = new double[] { 0, 0, 1 };
            result.Index = 3;
            return result;
        }
    }
}
