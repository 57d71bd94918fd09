/*
 * Inserts the fittings that join two connected graph nodes. AddCouplings reads the part and
 * connector on each side and picks a direction that decides which side starts the lookup. It fills
 * a GlobaleProcedure with the starting part and connector, the target dimension and connection
 * method, the pipe systems, the application codes and the welding flag. It then runs the
 * procedure, or in unit-test mode builds the result list from the parts set on this object. The
 * resulting list is inserted into Candidate between the nodes, unless a single coupling between
 * two segments can be replaced by connection methods set directly on both connectors.
 */
using System;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;
using DecisionModel;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Decision
{
    /// <summary>
    /// Set From, PortFrom, To, PortTo, Candidate and PipeSystem before calling AddCouplings.
    /// CompositionErrors must also be set before any procedure error is raised, because AddError
    /// adds to it.
    /// </summary>
    public class Decider
    {
        public Solution Candidate;
        public GraphPartNode From;
        public int PortFrom;
        public GraphPartNode To;
        public int PortTo;
        public PipeSystem PipeSystem;
        public CompositionErrorCollection CompositionErrors = null;

        public bool AddWeldingSpace = false;

        private DecisionModel.Globaal.GlobaleProcedure m_procedure;
        /// <summary>
        /// True means From's part and connector start the procedure and To supplies the target
        /// dimension and method; false swaps these roles.
        /// </summary>
        private bool m_forward;
        /// <summary>
        /// Only set when InsertCoupling reaches the single-coupling check;
        /// SetSegmentConnectionMethods reads it.
        /// </summary>
        private SegmentConnectionMethods m_segmentConnectionMethods = null;

        private PartNode m_partNodeFrom;
        private Part m_partFrom;
        private Connector m_connectorFrom;
        private PartNode m_partNodeTo;
        private Part m_partTo;
        private Connector m_connectorTo;

        /// <summary>
        /// couplingPart, reducerPart and returnPart are read only when unitTest is true, where they
        /// stand in for the procedure's result.
        /// </summary>
        public Part couplingPart = null;
        public Part reducerPart = null;
        public Part returnPart = null;
        public bool unitTest;

        public void AddCouplings()
        {
            // A new procedure and reset state on each call, so nothing carries over from an
            // earlier pair.
            m_procedure = new DecisionModel.Globaal.GlobaleProcedure();
            m_forward = true;
            m_segmentConnectionMethods = null;
            
            // Any missing node value, part or connector ends the call with no change and no error.
            if(!SetPartFrom()) return;

            if (!SetPartTo()) return;

            // SetForward must run before the setters below, since they all branch on m_forward.
            SetForward();
            SetPart();
            SetDimension();
            SwapDimension();
            SetConnectionMethod();
            SetApplication();
            SetPipeSystem();
            SetWeldingSpace();

            RunProcedure();
            // When the procedure finds nothing, the candidate is left unchanged.
            if(m_procedure.RESLIST.Count == 0) return;

            // A false result means no fitting is inserted; the two segment connectors get the
            // coupling's connection methods instead.
            if (!InsertCoupling())
            {
                SetSegmentConnectionMethods();
                return;
            }
            AddResult();
        }


        private bool SetPartFrom()
        {
            m_partNodeFrom = From.Value;
            if(m_partNodeFrom == null) return false;

            m_partFrom = m_partNodeFrom.Part;
            if(m_partFrom == null) return false;
            m_connectorFrom = m_partFrom.GetConnector(PortFrom);
            if(m_connectorFrom == null) return false;
            return true;
        }

        private bool SetPartTo()
        {
            m_partNodeTo = To.Value;
            if (m_partNodeTo == null) return false;

            m_partTo = m_partNodeTo.Part;
            if (m_partTo == null) return false;
            m_connectorTo = m_partTo.GetConnector(PortTo);
            if (m_connectorTo == null) return false;
            return true;
        }

        /// <summary>
        /// The checks run in order of precedence: an appendage always starts, then the side that is
        /// not a segment starts, then the larger connector dimension starts. When From's dimension
        /// is greater than To's, From starts; when the dimensions are equal, From starts.
        /// </summary>
        private void SetForward()
        {
            if (m_partFrom.Domain.Code == Domain.Appendage.Code)
            {
                m_forward = true;
                return;
            }

            if (m_partTo.Domain.Code == Domain.Appendage.Code)
            {
                m_forward = false;
                return;
            }

            if (m_partNodeTo.IsSegment)
            {
                m_forward = true;
                return;
            }

            if (m_partNodeFrom.IsSegment)
            {
                m_forward = false;
                return;
            }

            if (m_connectorFrom.Dimension != m_connectorTo.Dimension)
            {
                m_forward = (m_connectorFrom.Dimension > m_connectorTo.Dimension);
                return;
            }


            m_forward = true;
        }

        private void SetPart()
        {
            if (m_forward)
            {
                m_procedure.PART1 = m_partFrom;
                m_procedure.RESCONN = m_connectorFrom;
            }
            else
            {
                m_procedure.PART1 = m_partTo;
                m_procedure.RESCONN = m_connectorTo;
            }
        }

        /// <summary>
        /// DIA2 is the dimension of the target connector, which is the opposite side to PART1.
        /// </summary>
        private void SetDimension()
        {
            if (m_forward)
            {
                m_procedure.DIA2 = To.Value.Part.GetConnector(PortTo).Dimension;
                return;
            }

            m_procedure.DIA2 = From.Value.Part.GetConnector(PortFrom).Dimension;
        }

        private void SwapDimension()
        {
            // An unequal rectangular target is swapped when the two ports' width directions are
            // nearly perpendicular (absolute dot product below 0.01). This makes its sides line up
            // with the starting connector.
            if (m_procedure.DIA2.IsUnequalRectangular() && Math.Abs(From.Value.GetWidthDirection(PortFrom).InProduct(To.Value.GetWidthDirection(PortTo)))< 0.01)
            {
                m_procedure.DIA2 = m_procedure.DIA2.Swap();
            }
        }

        private void SetConnectionMethod()
        {
            // A segment target gets a null AANSL2, so the procedure is not bound to that segment
            // connector's method.
            if (m_forward)
            {
                if (To.Value.IsSegment)
                {
                    m_procedure.AANSL2 = null;
                    return;
                }
                m_procedure.AANSL2 = To.Value.Part.GetConnector(PortTo).ConnectionMethod;
                return;
            }

            if (From.Value.IsSegment)
            {
                m_procedure.AANSL2 = null;
                return;
            }
            m_procedure.AANSL2 = From.Value.Part.GetConnector(PortFrom).ConnectionMethod;
        }

        private void SetApplication()
        {
            if (PipeSystem != null && PipeSystem.Parent != null)
            {
                m_procedure.NLSFB1 = PipeSystem.Parent.NlSFB;
                m_procedure.APPCODE1 = PipeSystem.Parent.ApplicationCode;
            }
        }

        private void SetPipeSystem()
        {
            // LS1 defaults to the Decider's own PipeSystem. A node's pipe system with a non-empty
            // code overrides it, and lands in LS1 when that node is the starting side and in LS2
            // when it is the target side.
            m_procedure.LS1 = PipeSystem;
            if ((From.Value.PipeSystem != null) && (From.Value.PipeSystem.Code != ""))
            {
                if (m_forward)
                {
                    m_procedure.LS1 = From.Value.PipeSystem;
                }
                else
                {
                    m_procedure.LS2 = From.Value.PipeSystem;
                }
            }

            if ((To.Value.PipeSystem != null) && (To.Value.PipeSystem.Code != ""))
            {
                if (m_forward)
                {
                    m_procedure.LS2 = To.Value.PipeSystem;
                }
                else
                {
                    m_procedure.LS1 = To.Value.PipeSystem;
                }
            }
        }

        private void SetWeldingSpace()
        {
            m_procedure.VoorlasOpening = AddWeldingSpace;
        }

        private void RunProcedure()
        {
            // The handler is attached only while the procedure runs and is removed in finally,
            // even if Init or Run throws.
            m_procedure.ErrorAsker.ErrorMessageEvent += AddError;

            try
            {
                if (!unitTest)
                {
                    // If Init fails, Run is skipped and RESLIST is left as the procedure has it.
                    if (!m_procedure.Init()) return;
                    m_procedure.Run();
                }
                else
                {
                    m_procedure.RESLIST = GetRESLIST();
                }
            }
            finally
            {
                m_procedure.ErrorAsker.ErrorMessageEvent -= AddError;
            }
        }

        private void AddError(object sender, DecisionModel.ErrorEvent.ErrorMessageEventArgs e)
        {
            // Each procedure message becomes a ReducerError that carries both end nodes and
            // connectors.
            CompositionError error = new ReducerError(e.Message, m_partNodeFrom, m_connectorFrom, m_partNodeTo, m_connectorTo);
            CompositionErrors.Add(error);
        }

        /// <summary>
        /// Returns true to insert the result list. It returns false only when the list is one part,
        /// both ends are segments, the part's type code is "RK", and SegmentConnectionMethods finds
        /// that both ends can take the coupling's methods directly.
        /// </summary>
        private bool InsertCoupling()
        {
            if (m_procedure.RESLIST.Count != 1) return true;
            if (!m_partNodeFrom.IsSegment || !m_partNodeTo.IsSegment) return true;
            Part couplingPart = m_procedure.RESLIST[0].Value.Part;
            if ((couplingPart == null) || (couplingPart.Type == null) || (couplingPart.Type.Code != "RK")) return true;

            m_segmentConnectionMethods = new SegmentConnectionMethods(couplingPart);
            return m_segmentConnectionMethods.InsertCoupling();
        }

        private void SetSegmentConnectionMethods()
        {
            // Going forward, From gets StartSegmentMethod, which comes from coupling connector 2,
            // and To gets EndSegmentMethod, which comes from connector 1; going backward these
            // swap.
            if (m_forward)
            {
                m_connectorFrom.ConnectionMethod = m_segmentConnectionMethods.StartSegmentMethod;
                m_connectorTo.ConnectionMethod = m_segmentConnectionMethods.EndSegmentMethod;
            }
            else
            {
                m_connectorFrom.ConnectionMethod = m_segmentConnectionMethods.EndSegmentMethod;
                m_connectorTo.ConnectionMethod = m_segmentConnectionMethods.StartSegmentMethod;
            }
        }

        private void AddResult()
        {
            if (m_procedure.RESLIST.Count == 0) return;

            // The result nodes are marked visited before insertion.
            foreach (var node in m_procedure.RESLIST)
            {
                node.Visited = true;
            }
            // The list is attached with its start at the side that started the procedure, so the
            // list's orientation matches PART1.
            if (m_forward)
            {
                Candidate.AddNewSolutionBetween(From, PortFrom, m_procedure.RESLIST, PortTo, To);
            }
            else
            {
                Candidate.AddNewSolutionBetween(To, PortTo, m_procedure.RESLIST, PortFrom, From);
            }
        }

        /// <summary>
        /// Used in unit-test mode only. The first non-null option wins: coupling plus reducer, then
        /// coupling alone, then reducer alone, then return part. It returns null when none of these
        /// parts is set.
        /// </summary>
        private ResultaatLijst GetRESLIST()
        {
            ResultaatLijst resList = GetRESLIST(couplingPart, reducerPart);
            if (resList == null)
            {
                resList = GetRESLIST(couplingPart);
            }
            if (resList == null)
            {
                resList = GetRESLIST(reducerPart);
            }
            if (resList == null)
            {
                resList = GetRESLIST(returnPart);
            }
            return resList;
        }

        private ResultaatLijst GetRESLIST(Part couplingPart, Part reducerPart)
        {
            if((couplingPart == null) || (reducerPart == null)) return null;

            ResultaatLijst resList = new ResultaatLijst(couplingPart, 1, false, 2);
            GraphPartNode reducerNode = new GraphPartNode(new PartNode(reducerPart, false, null, 0, 0));
            // The reducer node is attached after the coupling's end. EndNode and EndPort then move
            // to the reducer's port 2, so the list ends at the reducer.
            resList.AddAfter(resList.EndNode, resList.EndPort, 1, reducerNode, 2);
            resList.EndNode = reducerNode;
            resList.EndPort = 2;
            return resList;
        }

        private ResultaatLijst GetRESLIST(Part part)
        {
            // Only parts with exactly two connectors qualify.
            if ((part == null) || (part.Connectors.Count != 2)) return null;
            return new ResultaatLijst(part , 1, false, 2);
        }
    }

    /// <summary>
    /// Works out which connection method each segment end needs when a coupling is left out. Both
    /// start as NotApplicable and stay that way for any connector that is missing, has no method,
    /// or whose method does not pass on a segment.
    /// </summary>
    internal class SegmentConnectionMethods
    {
        public ConnectionMethod StartSegmentMethod = ConnectionMethod.NotApplicable;
        public ConnectionMethod EndSegmentMethod = ConnectionMethod.NotApplicable;
        private Part m_couplingPart;

        public SegmentConnectionMethods(Part couplingPart)
        {
            m_couplingPart = couplingPart;
            if(m_couplingPart == null) return;
            Connector connector1 = m_couplingPart.GetConnector(1);
            if (connector1 == null) return;
            ConnectionMethod connectionMethod1 = connector1.ConnectionMethod;
            if(connectionMethod1 == null) return;
            // A method that fits on itself is used as is; otherwise the segment end takes its
            // ContraMethod.
            if (connectionMethod1.PassOnSegment)
            {
                if (connectionMethod1.FitsOnSelf)
                {
                    EndSegmentMethod = connectionMethod1;
                }
                else
                {
                    EndSegmentMethod = connectionMethod1.ContraMethod;
                }
            }


            // If connector 1 or its method is missing, the constructor returns early, so connector
            // 2 is never read and StartSegmentMethod stays NotApplicable.
            Connector connector2 = m_couplingPart.GetConnector(2);
            if (connector2 == null) return;
            ConnectionMethod connectionMethod2 = connector2.ConnectionMethod;
            if (connectionMethod2 == null) return;
            if (connectionMethod2.PassOnSegment)
            {
                if (connectionMethod2.FitsOnSelf)
                {
                    StartSegmentMethod = connectionMethod2;
                }
                else
                {
                    StartSegmentMethod = connectionMethod2.ContraMethod;
                }
            }
        }

        public bool InsertCoupling()
        {
            if(m_couplingPart == null) return false;
            // Leaving the coupling out needs both derived methods to pass on a segment and to fit
            // on themselves. A ContraMethod that does not fit on itself keeps the coupling in.
            if (StartSegmentMethod.PassOnSegment &&
                EndSegmentMethod.PassOnSegment &&
                StartSegmentMethod.FitsOnSelf &&
                EndSegmentMethod.FitsOnSelf) return false;
            return true;
        }
    }
}
