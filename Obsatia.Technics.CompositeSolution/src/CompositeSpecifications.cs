using System;
using System.Linq;

using DecisionModel.Resultaat;


using Geom = Obsatia.Technics.Geometry;
using Cat = Obsatia.Technics.Catalog;
using DM = DecisionModel;

namespace Obsatia.Technics.CompositeSolution
{
    /// <summary>
    /// Class <c>Specification</c> is the base class that implements the composite specification pattern
    /// This will be the base class for all specifications for the composite ventilation, composite flex and composite velocitystack systems
    /// </summary>
    public abstract class Specification
    {
        /// <summary>
        /// Collected corrections live on the specification instance, so one instance shared between
        /// checks accumulates or mixes their results.
        /// </summary>
        CorrectionCollection m_corrections = new CorrectionCollection();

        /// <summary>
        /// Collection of corrections for the piping parts.
        /// </summary>
        /// 
        public CorrectionCollection Corrections
        {
            get { return m_corrections; }
        }

        /// <summary>
        /// Errors are cleared at the start of every traversal check, so they only describe the most
        /// recent IsSatisfiedBy or CheckNeighbors call.
        /// </summary>
        CompositionErrorCollection m_errors = new CompositionErrorCollection();

        /// <summary>
        /// Collection of composition errors
        /// </summary>
        /// 
        public CompositionErrorCollection CompositionErrors
        {
            get { return m_errors; }
        }

        /// <summary>
        /// Check a generic composition.
        /// </summary>
        ///<param name="candidate">The composition to check.</param> 
        public abstract bool IsSatisfiedBy(Solution candidate);

        ///<summary>
        /// Check a generic composition.
        /// When performing a indepth (traverse the whole graph) check, make sure the corrections are not calculated more then once.
        /// This might happen when a part has other parts connected that aren't connected to the startnode.
        /// In that case it can be that the corrections are corrected twice.
        ///</summary>
        ///<param name="candidate">The composition to check.</param>
        ///<param name="traverseWholeTree">Determines if the complete compomosition need to be checked</param>
        public bool IsSatisfiedBy(Solution candidate, bool traverseWholeTree)
        {
            // The && short-circuits, so once one subtree fails, no later node is checked and the
            // remaining errors are not gathered.
            bool result = true;

            //Make the begin node the start node.
            candidate.ResetVisited();
            m_errors.Clear();

            // With no start node, the first pass is skipped; with traverseWholeTree false the
            // result is then true.
            if (candidate.StartNode != null)
            {
                result = result && CheckNeighborsRecursive(candidate, candidate.StartNode);
            }

            //Now deal with the rest of the tree 
            if (traverseWholeTree)
            {
                // Nodes already reached from the start node are skipped, so each connection is
                // checked once even when the graph has parts not connected to the start node.
                foreach (var node in candidate)
                {
                    // The event fires for every node in the candidate, visited or not, so
                    // listeners see the full node count.
                    if (NextNode != null)
                        NextNode(this, new System.EventArgs());

                    if (!node.Visited)
                    {
                        result = result && CheckNeighborsRecursive(candidate, node);
                    }
                }
            }

            return result;
        }

        // This event is fired when the next (different) node is traversed.
        public event SpecificationEventHandler NextNode;

        ///<summary>
        /// Creation of the And specification
        ///</summary>
        ///<param name="other"> The specification that the candidate should either satisfy.</param>
        public Specification And(Specification other)
        {
            return new AndSpecification(this, other);
        }

        ///<summary>
        /// Creation of the Or specification
        ///</summary>
        ///<param name="other"> The specification that the candidate should either satisfy.</param>
        public Specification Or(Specification other)
        {
            return new OrSpecification(this, other);
        }

        ///<summary> 
        /// Creation of the Not specification
        ///</summary>
        public Specification Not()
        {
            return new NotSpecification(this);
        }

        ///<summary> 
        /// Returns whether this specification is a more general specification than the given specification.
        ///</summary>
        public virtual bool IsGeneralisationOf(Specification other)
        {
            return false;
        }

        /// <summary>
        /// Returns the remainder of this specification that is not yet satisfied by the candidate composition. 
        /// If this composition satisfies the candidate compositie then an empty collection is returned.
        /// </summary>
        public virtual SpecificationCollection RemainderUnsatifiedBy(Solution candidate)
        {
            // The whole specification is either satisfied or not; subclasses that can be partly
            // satisfied override this to return finer remainders.
            return IsSatisfiedBy(candidate) ?
                new SpecificationCollection() : new SpecificationCollection { this };
        }

        /// <summary>
        ///  Returns the remainder of this specification satisfied by the candidate composition.
        ///  If the candidate composition satisfies this specification then this specification is returned in a singleton collection.
        /// </summary>
        /// 
        public virtual SpecificationCollection RemainderSatifiedBy(Solution candidate)
        {
            return IsSatisfiedBy(candidate) ?
                new SpecificationCollection { this } : new SpecificationCollection();
        }

        ///<summary>
        /// Check the integrity of the composition starting from a certain start node.
        ///</summary>
        ///<returns>true only if the integrity of the composition can be guaranteed.</returns>
        ///<param name="candidate">The composition to check.</param>
        ///<param name="from">The start node for the check.</param>
        protected bool CheckNeighbors(Solution candidate, GraphPartNode from)
        {
            //Make the from node the start node.
            candidate.ResetVisited();
            m_errors.Clear();

            return CheckNeighborsRecursive(candidate, from);
        }

        /// <summary>
        /// Visited is set before the neighbours are walked, so cycles in the graph end instead of
        /// recursing forever, and a connection back to an already visited node is never checked.
        /// </summary>
        bool CheckNeighborsRecursive(Solution candidate, GraphPartNode from)
        {
            from.Visited = true;

            for (int i = 0; i < from.NeighborsCount; ++i)
            {
                GraphPartNode to = from.Neighbors(i);
                if (!to.Visited)
                {
                    // Ports(i) and NeighborPorts(i) share index i with Neighbors(i); port 0 means
                    // a segment or virtual wye branch rather than a real connector.
                    int portFrom = from.Ports(i); // From means the node we come from
                    int portTo = from.NeighborPorts(i); // The node only where we are travelling to

                    // Checking the connection between the two nodes
                    if (!CheckNeighbor(from, portFrom, to, portTo))
                        return false;

                    // Go one level deeper to the 'real' neighbors to check the corresponding connections
                    if (!CheckNeighborsRecursive(candidate, to))
                        return false;
                }
            }
            return true;
        }

        ///<summary>
        /// Check the integrity of the connection between two neighbor nodes. Default implementation does not check angle, as this
        /// check might need different angle validation rules
        ///</summary>
        ///<returns>true only if the integrity of the composition can be guaranteed.</returns>
        /// <param name="from">The start node of the connection.</param>
        /// <param name="portFrom">The start port of the connection. </param>
        /// <param name="to">The end node of the connection.</param>
        ///<param name="portTo">The end port of the connection.</param>
        protected virtual bool CheckNeighbor(GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            // The default accepts every connection, so a subclass that does not override this only
            // fails through its own IsSatisfiedBy.
            return true;
        }  // CheckNeighbor

        //Functions used to deal with the width direction, to check if the elbow legs are unequal rectangular
        ///<summary>
        /// Test if the dimension of a part need to be swapped and if so swap it.
        ///</summary>
        ///<returns>The dimension, possibly swapped</returns>
        ///<param name="gnode">The part of which the dimension is checked.</param>
        ///<param name="neighBor">The neighbor of the part of which the dimension is checked.</param>
        ///<param name="connector">The connector/port of the part that is connected to the neighbor of which the dimension is checked.</param>
        ///<param name="neighBorConnector">The connector/port of the neigbor that is connected to the part of which the dimension is checked.</param>
        ///<param name="dimension">The dimension of the part of which the dimension is checked.</param>
        public Cat.ShapeDimension SwapDimension(GraphPartNode gnode, GraphPartNode neighBor, Cat.Connector connector, Cat.Connector neighBorConnector, Cat.ShapeDimension dimension)
        {
            // An inner product below 0.7 means the width directions are more than about 45 degrees
            // apart (cos 45 ≈ 0.707), so the rectangle is turned and width and height are swapped.
            // Both parts must already have transforms, otherwise no direction is known and the
            // dimension is left as is.
            if (dimension.IsUnequalRectangular() && gnode.Value.TransformSet && neighBor.Value.TransformSet && Math.Abs(neighBor.Value.GetWidthDirection(neighBorConnector).InProduct(gnode.Value.GetWidthDirection(connector))) < 0.7)
            {
                return dimension.Swap();
            }
            return dimension;
        }
    }

    ///<summary>
    /// Classe used to store a collection of specifications.
    ///</summary>	
    public class SpecificationCollection : System.Collections.ObjectModel.Collection<Specification>
    { /* Implemented entirely by the base class. */    }
}
