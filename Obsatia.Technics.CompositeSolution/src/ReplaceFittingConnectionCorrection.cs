/*
 * Correction that walks the candidate's fittings and replaces any fitting whose connection methods
 * do not fit its neighbours. A fitting here is a node that is not a segment and whose part is in
 * the Hulpstuk domain. The replacement is looked up through the SingleSolver with the same type,
 * angle, pressure increment and dimensions. For each fitting, InitMembers clears the input, branch
 * and output fields, InitConnector fills them from each connected port according to the part's
 * port interpretation, and Replace asks GetReplacement for a part whose connectors fit every
 * recorded neighbour. If none fits, the input and output ports are swapped and the lookup is
 * retried; a hit then rewires the node's ports and flips its transform. The fields describe one
 * fitting at a time and are valid only in that call order.
 */
using System;
using Obsatia.Technics.Catalog;
using DecisionModel;
using DecisionModel.Resultaat;
using Obsatia.Technics.CompositeSolution.Solutions;

namespace Obsatia.Technics.CompositeSolution
{
    public class ReplaceFittingConnectionCorrection : Correction
    {
        /// <summary>
        /// Completes the dimensions of general parts returned by the solver before their connectors
        /// are checked.
        /// </summary>
        private MissingDimensions m_missingDimensions = new MissingDimensions();
        /// <summary>
        /// Set only by ModifyNode. InitMembers does not clear it, so a value set there is used by
        /// every later lookup on this instance.
        /// </summary>
        private SewerTurn m_sewerTurn;
        private ElbowType m_elbowType;
        private PartType m_partType;
        private PressureIncrement m_pressureIncrement;
        private double m_angle;
        private Interpretation m_portInterpretation;
        /// <summary>
        /// Per-role values filled by InitConnector. GetReplacement sends all three dimensions to
        /// the solver but only the input method and input contra method.
        /// </summary>
        private ShapeDimension m_inputDimension;
        private ShapeDimension m_branchDimension;
        private ShapeDimension m_outputDimension;
        private ConnectionMethod m_inputMethod;
        private ConnectionMethod m_branchMethod;
        private ConnectionMethod m_outputMethod;
        private ConnectionMethod m_inputContraMethod;
        private ConnectionMethod m_branchContraMethod;
        private ConnectionMethod m_outputContraMethod;
        private Material m_inputPipeMaterial;
        private Material m_branchPipeMaterial;
        private Material m_outputPipeMaterial;
        private int m_inputPort;
        private int m_branchPort;
        private int m_outputPort;
        /// <summary>
        /// -1 means no neighbour was recorded for that role. Replace tests input and output for
        /// this before comparing their dimensions.
        /// </summary>
        private int m_inputIndex = -1;
        private int m_branchIndex = -1;
        private int m_outputIndex = -1;
        /// <summary>
        /// The neighbour node and its connector for each role, which ConnectionFits uses to test a
        /// candidate replacement's connectors.
        /// </summary>
        private GraphPartNode m_inputNeighbor;
        private GraphPartNode m_branchNeighbor;
        private GraphPartNode m_outputNeighbor;
        private Connector m_inputNeighborConnector;
        private Connector m_branchNeighborConnector;
        private Connector m_outputNeighborConnector;

        public ReplaceFittingConnectionCorrection(Specification specification, SingleSolver singleSolver, ElbowType elbowType)
            : base(specification, singleSolver)
        {
            m_elbowType = elbowType;
        }

        public override void Modify(Solution candidate)
        {
            foreach (GraphPartNode gnode in candidate.GetOrderedNodeList())
            {
                // Segments and parts outside the Hulpstuk domain are never replaced.
                if (gnode.Value.IsSegment ||
                    (gnode.Value.Part.Domain.Code != Domain.Hulpstuk.Code))
                {
                    continue;
                }
                if (!ConnectionMethodFits(gnode))
                {
                    ReplaceFitting(candidate, gnode);
                }
            }
        }

        /// <summary>
        /// Returns false only when a fully known connection has methods that do not fit. A fully
        /// known connection has its port, connector, neighbour, neighbour port and neighbour
        /// connector all present. A node whose neighbour count or neighbour-port count differs from
        /// its port count is treated as fitting.
        /// </summary>
        public static bool ConnectionMethodFits(GraphPartNode gnode)
        {
            bool result = true;
            int portsCount = gnode.PortsCount;
            if (gnode.NeighborsCount != portsCount)
            {
                return result;
            }
            if (gnode.NeighborPortsCount != portsCount)
            {
                return result;
            }
            for (int i = 0; i < portsCount; i++)
            {
                // Port 0 marks an unused entry and is skipped, as is any port whose connector
                // cannot be found.
                int iPort = gnode.Ports(i);
                if (iPort == 0)
                {
                    continue;
                }
                Connector iConnector = gnode.Value.GetConnector(iPort);
                if (iConnector == null)
                {
                    continue;
                }
                GraphPartNode neighbor = gnode.Neighbors(i);
                if (neighbor == null)
                {
                    continue;
                }
                int j = gnode.NeighborPorts(i);
                if (j == 0)
                {
                    continue;
                }
                Connector jConnector = neighbor.Value.GetConnector(j);
                if (jConnector == null)
                {
                    continue;
                }
                if (!ConnectionMethodFits(iConnector, neighbor, jConnector))
                {
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// A segment neighbour is judged by the connector's own segment and material rules, and any
        /// other neighbour by whether the two methods fit. A missing neighbour or neighbour
        /// connector counts as a fit.
        /// </summary>
        private static bool ConnectionMethodFits(Connector connector, GraphPartNode neighBor, Connector neighBorConnector)
        {
            if (neighBor == null)
            {
                return true;   
            }
            ConnectionMethod method = connector.ConnectionMethod;
            if (neighBor.Value.IsSegment)
            {
                Material material = neighBor.Value.Part.Material;
                return method.FitsOnSegment && method.FitsOnMaterial(material);
            }
            if (neighBorConnector == null)
            {
                return true;
            }
            ConnectionMethod neighBorMethod = neighBorConnector.ConnectionMethod;
            return method.Fits(neighBorMethod);
        }

        /// <summary>
        /// Records each port's neighbour and neighbour connector before Replace runs. The count
        /// checks match ConnectionMethodFits, but unlike there a neighbour with port 0 is still
        /// recorded, just without a connector.
        /// </summary>
        public void ReplaceFitting(Solution candidate, GraphPartNode gnode)
        {
            InitMembers(gnode);
            int portsCount = gnode.PortsCount;
            if (gnode.NeighborsCount != portsCount)
            {
                return;
            }
            if (gnode.NeighborPortsCount != portsCount)
            {
                return;
            }
            for (int i = 0; i < portsCount; i++)
            {
                int port = gnode.Ports(i);
                if (port == 0)
                {
                    continue;
                }
                Connector connector = gnode.Value.GetConnector(port);
                if (connector == null)
                {
                    continue;
                }
                GraphPartNode neighBor = gnode.Neighbors(i);
                if (neighBor == null)
                {
                    continue;
                }
                int neighBorPort = gnode.NeighborPorts(i);
                Connector neighBorConnector = null;
                if (neighBorPort != 0)
                {
                    neighBorConnector = neighBor.Value.GetConnector(neighBorPort);
                }
                InitConnector(i, port, connector, neighBor, neighBorConnector);
            }
            Replace(gnode);
        }

        /// <summary>
        /// Clears all per-role state so nothing from the previous fitting carries into this one.
        /// Part type, pressure increment, angle and port interpretation come from the current part.
        /// </summary>
        private void InitMembers(GraphPartNode gnode)
        {
            m_partType = gnode.Value.Part.Type;
            m_pressureIncrement = gnode.Value.Part.PressureIncrement;
            m_angle = gnode.Value.Part.Angle;
            m_portInterpretation = gnode.Value.Part.Interpretation;
            m_inputDimension = ShapeDimension.Null;
            m_branchDimension = ShapeDimension.Null;
            m_outputDimension = ShapeDimension.Null;
            m_inputMethod = null;
            m_branchMethod = null;
            m_outputMethod = null;
            m_inputContraMethod = null;
            m_branchContraMethod = null;
            m_outputContraMethod = null;
            m_inputPipeMaterial = null;
            m_branchPipeMaterial = null;
            m_outputPipeMaterial = null;
            m_inputPort = 0;
            m_branchPort = 0;
            m_outputPort = 0;
            m_inputIndex = -1;
            m_branchIndex = -1;
            m_outputIndex = -1;
            m_inputNeighbor = null;
            m_branchNeighbor = null;
            m_outputNeighbor = null;
            m_inputNeighborConnector = null;
            m_branchNeighborConnector = null;
            m_outputNeighborConnector = null;
        }

        /// <summary>
        /// A segment neighbour lets any method that fits a segment be requested and records the
        /// pipe material. A fitting neighbour requests no method of its own but passes the
        /// neighbour's method as the contra method. The port is then filed as input, branch or
        /// output according to the port interpretation; a port that matches none of them is
        /// dropped.
        /// </summary>
        private void InitConnector(int i, int port, Connector connector, GraphPartNode neighBor, Connector neighBorConnector)
        {
            ShapeDimension connectorDimension = connector.Dimension;
            ConnectionMethod connectorMethod;
            ConnectionMethod neighBorMethod;
            Material pipeMaterial;
            if (neighBor.Value.IsSegment)
            {
                connectorMethod = ConnectionMethod.AnyMethodToSegment;
                neighBorMethod = null;
                pipeMaterial = neighBor.Value.Part.Material;
            }
            else
            {
                connectorMethod = null;
                if (neighBorConnector != null)
                {
                    neighBorMethod = neighBorConnector.ConnectionMethod;
                }
                else
                {
                    neighBorMethod = null;
                }
                pipeMaterial = null;
            }
            if (port == m_portInterpretation.InputPort)
            {
                SetInput(i, port, neighBor, neighBorConnector, connectorDimension, connectorMethod, neighBorMethod, pipeMaterial);
            }
            else if (port == m_portInterpretation.BranchPort)
            {
                SetBranch(i, port, neighBor, neighBorConnector, connectorDimension, connectorMethod, neighBorMethod, pipeMaterial);
            }
            else if (port == m_portInterpretation.OutputPort)
            {
                SetOutput(i, port, neighBor, neighBorConnector, connectorDimension, connectorMethod, neighBorMethod, pipeMaterial);
            }
        }

        private void SetInput(int i, int port, GraphPartNode neighBor, Connector neighBorConnector, ShapeDimension dimension, ConnectionMethod cm, ConnectionMethod cmContra, Material pipeMaterial)
        {
            m_inputDimension = dimension;
            m_inputMethod = cm;
            m_inputContraMethod = cmContra;
            m_inputPipeMaterial = pipeMaterial;
            m_inputPort = port;
            m_inputIndex = i;
            m_inputNeighbor = neighBor;
            m_inputNeighborConnector = neighBorConnector;
        }

        private void SetBranch(int i, int port, GraphPartNode neighBor, Connector neighBorConnector, ShapeDimension dimension, ConnectionMethod cm, ConnectionMethod cmContra, Material pipeMaterial)
        {
            m_branchDimension = dimension;
            m_branchMethod = cm;
            m_branchContraMethod = cmContra;
            m_branchPipeMaterial = pipeMaterial;
            m_branchPort = port;
            m_branchIndex = i;
            m_branchNeighbor = neighBor;
            m_branchNeighborConnector = neighBorConnector;
        }

        private void SetOutput(int i, int port, GraphPartNode neighBor, Connector neighBorConnector, ShapeDimension dimension, ConnectionMethod cm, ConnectionMethod cmContra, Material pipeMaterial)
        {
            m_outputDimension = dimension;
            m_outputMethod = cm;
            m_outputContraMethod = cmContra;
            m_outputPipeMaterial = pipeMaterial;
            m_outputPort = port;
            m_outputIndex = i;
            m_outputNeighbor = neighBor;
            m_outputNeighborConnector = neighBorConnector;
        }

        private void Replace(GraphPartNode gnode)
        {
            // The first try keeps the ports as they are. On a hit the node keeps its wiring and
            // transform.
            Part replacement = GetReplacement();
            if (replacement != null)
            {
                ReplacePart(gnode.Value, replacement);
                return;
            }
            // Reversal needs at least two connectors.
            if (gnode.Value.Part.Connectors.Count < 2)
            {
                return;
            }
            // When only one of input and output is connected, reversal is allowed whatever the
            // dimensions.
            if ((m_inputIndex != -1) && (m_outputIndex != -1))
            {
                // omkeren mag hier alleen als input- en outputdimensie gelijk zijn
                if (m_inputDimension != m_outputDimension)
                {
                    return;
                }
            }
            // ReversePorts changes only the port fields, while dimensions and methods stay with
            // their roles. The retry therefore asks for the same part but checks the input
            // neighbour against the output port, and the other way round.
            ReversePorts();
            replacement = GetReplacement();
            if (replacement == null)
            {
                return;
            }
            // Ports are rewired and the transform flipped only after a reversed hit, so a failed
            // retry leaves the node untouched.
            SetReversedPorts(gnode);
            ReplacePart(gnode.Value, replacement);
            ReverseTransform(gnode.Value);
        }

        /// <summary>
        /// Example with interpretation input 1 and output 2: ports 1 and 2 become 2 and 1. With
        /// only input 1 connected it becomes 2, and with only output 2 connected it becomes 1. The
        /// branch port is never touched, and nothing changes when both are 0.
        /// </summary>
        private void ReversePorts()
        {
            if (m_inputPort == 0)
            {
                if (m_outputPort != 0)
                {
                    m_outputPort = m_portInterpretation.InputPort;
                }
            }
            else if (m_outputPort == 0)
            {
                if (m_inputPort != 0)
                {
                    m_inputPort = m_portInterpretation.OutputPort;
                }
            }
            else
            {
                int temp = m_inputPort;
                m_inputPort = m_outputPort;
                m_outputPort = temp;
            }
        }

        /// <summary>
        /// ChangePort receives each neighbour together with the port it belongs to after reversal.
        /// </summary>
        private void SetReversedPorts(GraphPartNode gnode)
        {
            if (m_inputNeighbor != null)
            {
                gnode.ChangePort(m_inputPort, m_inputNeighbor);
            }
            if (m_outputNeighbor != null)
            {
                gnode.ChangePort(m_outputPort, m_outputNeighbor);
            }
        }

        private static void ReplacePart(PartNode node, Part replacement)
        {
            node.Part = replacement;
            node.PartChanged = true;
        }

        /// <summary>
        /// Flips the node between the resolved input and output ports and sets TransformChanged.
        /// Nothing happens when either port resolves to 0 or both resolve to the same port.
        /// </summary>
        private void ReverseTransform(PartNode node)
        {
            int inputPort = GetInputPort();
            int outputPort = GetOutputPort();
            if (inputPort == outputPort)
            {
                return;
            }
            if (inputPort == 0)
            {
                return;
            }
            if (outputPort == 0)
            {
                return;
            }
            node.PutBackwarts(inputPort, outputPort);
            node.TransformChanged = true;
        }

        /// <summary>
        /// With no output port recorded, one is derived from the input port. If there is no input,
        /// or the input is on the interpretation's input port, it is the interpretation's output
        /// port; otherwise it is the interpretation's input port. Example with input 1 and output
        /// 2: input moved to 2 by reversal gives output 1.
        /// </summary>
        private int GetOutputPort()
        {
            int result = m_outputPort;
            if (m_outputPort == 0)
            {
                if (m_inputPort == 0)
                {
                    result = m_portInterpretation.OutputPort;
                }
                else if (m_inputPort == m_portInterpretation.InputPort)
                {
                    result = m_portInterpretation.OutputPort;
                }
                else
                {
                    result = m_portInterpretation.InputPort;
                }
            }
            return result;
        }

        /// <summary>
        /// Mirror of GetOutputPort. Example: with only the output connected, reversal sets it to 1,
        /// so the input resolves to 2.
        /// </summary>
        private int GetInputPort()
        {
            int result = m_inputPort;
            if (m_inputPort == 0)
            {
                if (m_outputPort == 0)
                {
                    result = m_portInterpretation.InputPort;
                }
                else if (m_outputPort == m_portInterpretation.OutputPort)
                {
                    result = m_portInterpretation.InputPort;
                }
                else
                {
                    result = m_portInterpretation.OutputPort;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a SolutionType from the recorded type, pressure increment, dimensions, angle,
        /// input method, contra method and sewer turn. GetSilent returning false means no result.
        /// Otherwise MissingDimensions completes the parts, and the first one in list order that
        /// passes ConnectionFits is returned, so solver order decides which part wins.
        /// </summary>
        private Part GetReplacement()
        {
            PartCollection parts = new PartCollection();
            SolutionType st = new SolutionType(m_partType);
            st.PressureIncrement = m_pressureIncrement;
            st.Dimension = m_inputDimension;
            st.BranchDimension = m_branchDimension;
            st.OutputDimension = m_outputDimension;
            st.Angle = m_angle;
            st.ConnectionMethod = m_inputMethod;
            st.ContraMethod = m_inputContraMethod;
            st.SewerTurn = m_sewerTurn;
            if (!SingleSolver.GetSilent(parts, st))
            {
                return null;
            }
            m_missingDimensions.Set(parts);
            foreach (Part part in parts)
            {
                if (ConnectionFits(part))
                {
                    SetElbowType(part);
                    return part;
                }
            }
            return null;
        }

        /// <summary>
        /// Only parts with type code B get elbow parameters, and only when an elbow type was given
        /// at construction.
        /// </summary>
        private void SetElbowType(Part part)
        {
            if (part.Type.Code != "B")
            {
                return;
            }
            if (m_elbowType == null)
            {
                return;
            }
            m_elbowType.AddElbowParameters(part);
        }

        /// <summary>
        /// A part qualifies only if its port interpretation code matches the original's. Every
        /// connector on the recorded input, branch or output port must then fit its neighbour, and
        /// at least one must exist. Connectors on other ports are ignored, and a role with no
        /// neighbour fits trivially.
        /// </summary>
        private bool ConnectionFits(Part part)
        {
            if (part.Interpretation.Code != m_portInterpretation.Code)
            {
                return false;
            }
            bool atLeastOneConnectionFits = false;
            foreach (Connector connector in part.Connectors)
            {
                if (connector.Port == m_inputPort)
                {
                    if (ConnectionMethodFits(connector, m_inputNeighbor, m_inputNeighborConnector))
                    {
                        atLeastOneConnectionFits = true;
                    }
                    else
                    {
                        return false;
                    }
                    continue;
                }
                if (connector.Port == m_branchPort)
                {
                    if (ConnectionMethodFits(connector, m_branchNeighbor, m_branchNeighborConnector))
                    {
                        atLeastOneConnectionFits = true;
                    }
                    else
                    {
                        return false;
                    }
                    continue;
                }
                if (connector.Port == m_outputPort)
                {
                    if (ConnectionMethodFits(connector, m_outputNeighbor, m_outputNeighborConnector))
                    {
                        atLeastOneConnectionFits = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return atLeastOneConnectionFits;
        }

        /// <summary>
        /// Replaces one node using a given sewer turn. The sewer turn stays stored and also applies
        /// to later lookups by this instance.
        /// </summary>
        protected void ModifyNode(Solution candidate, GraphPartNode gnode, SewerTurn sewerTurn)
        {
            m_sewerTurn = sewerTurn;
            ReplaceFitting(candidate, gnode);
        }
    }
}
