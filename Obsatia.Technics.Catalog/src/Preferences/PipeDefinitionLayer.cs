/*
 * Pairs a pipe definition ID with a layer name, and keeps such pairs in a collection that is
 * looked up and kept unique by that ID.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Preferences
{
    public class PipeDefinitionLayer
    {
        private int m_pipeDefinitionId;
        private string m_pipeLayer;

        public int PipeDefinitionId
        {
            get { return m_pipeDefinitionId; }
            set { m_pipeDefinitionId = value; }
        }

        public string PipeLayer
        {
            get { return m_pipeLayer; }
            set { m_pipeLayer = value; }
        }

    }

    public class PipeDefinitionLayerCollection : KeyedCollection<int, PipeDefinitionLayer>
    {
        /// <summary>
        /// The collection is keyed by PipeDefinitionId, so adding a second item with an ID already
        /// present throws instead of adding a duplicate.
        /// </summary>
        protected override int GetKeyForItem(PipeDefinitionLayer item)
        {
            return item.PipeDefinitionId;
        }
    }
}
