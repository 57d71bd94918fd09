/*
 * Reads every row of the C038_LEIDINGDEFINITIES table into a PipeDefinitionLayerCollection, taking
 * each row's ID and layer column. The select query is built on first use by GetQuery and kept in a
 * field. GetAll therefore has to call GetQuery before GetReader renders the query and runs it on
 * the default connection.
 */
using System.Linq;
using System.Text;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog.Preferences
{
    public class PipeDefinitionLayerController : IPipeDefinitionLayerController
    {
        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Stays null until GetQuery builds it, then is reused by every later GetAll call.
        /// </summary>
        private SqlQuery m_pipeDefinitionLayerQuery;

        public PipeDefinitionLayerController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
        }

        public PipeDefinitionLayerCollection GetAll()
        {
            // GetReader renders m_pipeDefinitionLayerQuery directly, so it must already exist at
            // this point.
            this.GetQuery(); // ensure query exists

            DbDataReaderHelper reader = this.GetReader();
            PipeDefinitionLayerCollection layers = new PipeDefinitionLayerCollection();

            while (reader.Read())
            {
                PipeDefinitionLayer def = new PipeDefinitionLayer();
                def.PipeDefinitionId = reader.GetInt("C038_ID");
                def.PipeLayer = reader.GetString("C038_LAYERLEIDING");

                // Keyed by C038_ID, so two rows with the same ID make this Add throw and end the
                // read.
                layers.Add(def);
            }
            reader.Close();

            return layers;
        }

        private DbDataReaderHelper GetReader()
        {
            string sqlQuery = m_queryBuilder.RenderSql(m_pipeDefinitionLayerQuery);
            System.Data.Common.DbCommand command = m_database.CreateCommand(sqlQuery);
            DbDataReaderHelper reader = m_database.ExecuteReader(command);
            command.Dispose();
            return reader;
        }

        private void GetQuery()
        {
            // Builds the query only once; later calls leave the existing query untouched.
            if (m_pipeDefinitionLayerQuery == null)
            {
                m_pipeDefinitionLayerQuery = new SqlQuery(QueryType.Select, "C038_LEIDINGDEFINITIES");

                m_pipeDefinitionLayerQuery.Fields.Add(new Field("C038_LEIDINGDEFINITIES", "C038_ID"));
                m_pipeDefinitionLayerQuery.Fields.Add(new Field("C038_LEIDINGDEFINITIES", "C038_LAYERLEIDING"));
            }
        }
    }
}
