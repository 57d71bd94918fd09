/*
 * Keeps one cached node implementation per code, so that items with the same code resolve to a
 * single shared instance. Lookup returns the cached entry when there is one. Otherwise it loads
 * the code through the node-implementation controller, caches what it gets and returns that. When
 * loading gives nothing, the caller's own item is returned unchanged.
 */
using System;

using Obsatia.Technics.Catalog;
using GARDENIA.WebServices;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary>
    /// Manager class that holds and mimizes the number of nodeimplementations.
    /// </summary>
    /// <remarks>
    /// This operation really shirnks the memory used by parts.
    /// </remarks>
    public class NodeImplementationManager
    {
        public NodeImplementation Lookup(NodeImplementation item)
        {
            if (item == null)
            {
                // Null items and items without a code pass straight through and are never cached.
                return item;
            }

            if (item.Code == "")
            {
                // Only customer item have no code.
                return item;
            }

            if (m_nodeImplementations.Contains(item.Code))
            {
                return m_nodeImplementations[item.Code];
            }

            // Add may cache nothing, because the controller or the item can be null, so the
            // collection is checked again.
            Add(item.Code);
            if (m_nodeImplementations.Contains(item.Code))
            {
                return m_nodeImplementations[item.Code];
            }

            return item;
        }

        private void Add(string code)
        {
            INodeImplementationController nodeImplementationcontroller = ControllerFactory.Instance.CreateNodeImplementationController();
            if (nodeImplementationcontroller == null)
            {
                return;
            }

            // A null result is not cached, so a later Lookup for the same code tries the load
            // again.
            NodeImplementation item = nodeImplementationcontroller.getNodeImplementation(0, code);
            if (item != null)
            {
                m_nodeImplementations.Add(item);
            }
        }

        private NodeImplementationCollection m_nodeImplementations = new NodeImplementationCollection();
    }
}
