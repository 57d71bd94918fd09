/*
 * Stores error texts keyed by family container id. For an element graph, it answers whether any
 * node's container has an error and collects those errors.
 */
using System;
using System.Collections.ObjectModel;

using RalneFen.SolutionBuilder.Definitions.Solution;

namespace RalneFen.Drawing.Parts
{
    public class ContainerError
    {
        public string Text;
        public int FamilyContainerId;
    }

    public class ContainerErrorCollection : KeyedCollection<int, ContainerError>
    {
        /// <summary>
        /// Each container id holds at most one error, and adding a second error with the same id
        /// throws, because KeyedCollection requires unique keys.
        /// </summary>
        protected override int GetKeyForItem(ContainerError item)
        {
            return item.FamilyContainerId;
        }

        public bool HasError(ElementGraph elementGraph)
        {
            // A null graph counts as having an error, whereas GetErrors returns an empty
            // collection for it.
            if (null == elementGraph)
            {
                return true;
            }

            foreach (ElementNode node in elementGraph.ElementNodes)
            {
                if (this.Contains(node.FamilyContainerId))
                {
                    return true;
                }
            }
            return false;
        }

        public ContainerErrorCollection GetErrors(ElementGraph elementGraph)
        {
            ContainerErrorCollection retValue = new ContainerErrorCollection();
            if (null == elementGraph)
            {
                return retValue;
            }

            foreach (ElementNode node in elementGraph.ElementNodes)
            {
                // The second check keeps one entry per container when several nodes share it,
                // since adding the same key twice would throw.
                if (this.Contains(node.FamilyContainerId) && !retValue.Contains(node.FamilyContainerId))
                {
                    ContainerError containerError = this[node.FamilyContainerId];
                    retValue.Add(containerError);
                }
            }
            return retValue;
        }
    }
}
