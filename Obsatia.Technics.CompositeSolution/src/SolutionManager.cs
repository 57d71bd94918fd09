/*
 * Builds an input solution from part nodes and passes it to one solver chosen by the pipe system
 * and the requested type. Nodes are inserted with the construction gap. Nodes whose own connectors
 * coincide are parked and inserted later by the coinciding passes. GetSilent initialises the
 * chosen solver with the input, the type and the single solver, adopts that solver's error
 * collection, and returns its solutions. CreateInputSolution adds nodes, drilled connections and
 * the start node, in that order.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using SGraphPartNodeCollection = DecisionModel.Resultaat.GraphPartNodeCollection;

using CompositeSolver = Obsatia.Technics.CompositeSolution.CompositeSolver;
using SewerSolver = Obsatia.Technics.CompositeSolution.Solver.SewerSolver;
using SewerTeeSolver = Obsatia.Technics.CompositeSolution.Solver.SewerTeeSolver;
using TeeSolver = Obsatia.Technics.CompositeSolution.Solver.TeeSolver;
using ElbowSolver = Obsatia.Technics.CompositeSolution.Solver.ElbowSolver;
using SewerElbowSolver = Obsatia.Technics.CompositeSolution.Solver.SewerSolvers.SewerElbowSolver;
using ElbowPathSolver = Obsatia.Technics.CompositeSolution.Solver.ElbowPathSolver;
using SewerElbowPathSolver = Obsatia.Technics.CompositeSolution.Solver.SewerSolvers.SewerElbowPathSolver;
using TeePathSolver = Obsatia.Technics.CompositeSolution.Solver.TeePathSolver;

namespace Obsatia.Technics.CompositeSolution
{
	public class SolutionManager
	{
		private CompositeSolver m_defaultSolver = new CompositeSolver();
		private SewerSolver m_sewerSolver = new SewerSolver();
		private SewerTeeSolver m_sewerTeeSolver = new SewerTeeSolver();
		private SingleSolver m_singleSolver = new SingleSolver();
		private TeeSolver m_teeSolver = new TeeSolver();
		private ElbowSolver m_elbowSolver = new ElbowSolver();
		private SewerElbowSolver m_sewerElbowSolver = new SewerElbowSolver();
		private ElbowPathSolver m_elbowPathSolver = new ElbowPathSolver();
		private SewerElbowPathSolver m_sewerElbowPathSolver = new SewerElbowPathSolver();
		private TeePathSolver m_teePathSolver = new TeePathSolver();
		private SolutionType m_type = new SolutionType();
		private Solution m_inputSolution;
		private Discipline m_discipline;
		/// <summary>
		/// When set, node implementations are kept as given instead of being looked up in the
		/// implementation manager.
		/// </summary>
		private bool m_isRalneFenClient = false;
		public bool IsRalneFenClient
		{
		  get { return m_isRalneFenClient; }
			set { m_isRalneFenClient = value; }
		}
		/// <summary>
		/// Defaults to LayoutBase.MaximalConnectorDistance, which returns 1.
		/// </summary>
		private double m_constructionGap = LayoutBase.MaximalConnectorDistance();
		private CompositionErrorCollection m_compositionErrors = new CompositionErrorCollection();
		private PartNodeCollection m_coincidingInputNodes = null;
		private Solutions.NodeImplementationManager m_nodeImplementationManager = new Solutions.NodeImplementationManager();

		public SingleSolver SingleSolver
		{
			get { return m_singleSolver; }
			set { m_singleSolver = value; }
		}
		public SolutionType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public Discipline Discipline
		{
			get { return m_discipline; }
			set { m_discipline = value; }
		}

		public Solution InputSolution
		{
			get { return m_inputSolution; }
			set { m_inputSolution = value; }
		}

		public double ConstructionGap
		{
			get { return m_constructionGap; }
			set { m_constructionGap = value; }
		}

		/// <summary>
		/// GetSilent replaces this with the chosen solver's collection on each call, so read it
		/// after that call.
		/// </summary>
		public CompositionErrorCollection CompositionErrors
		{ get { return m_compositionErrors; } }

		public SolutionCollection GetSilent()
		{
			if (m_inputSolution == null)
			{
				m_compositionErrors = new CompositionErrorCollection();
				return new SolutionCollection(); // 29-07-2010 Handle start pipe without connected parts
			}
			// Pipe systems with BranchAsSewer use only the sewer solver family, and the later
			// checks never run for them.
			if ((SingleSolver != null && SingleSolver.PipeSystem != null && SingleSolver.PipeSystem.BranchAsSewer))
			{
				if (m_type.IsPartType && m_type.PartType.Code == PartType.Tee.Code || m_type.IsPart && m_type.Part.Type.Code == PartType.Tee.Code)
				{
					// Tee path options need a TeeSegmentSolution input; any other input goes to
					// the sewer tee solver, even when path options are requested.
					if (m_type.GenerateElbowPathOptions && m_inputSolution is Solutions.TeeSolutions.TeeSegmentSolution)
					{
							// Path options assume the input is a tee segment solution; other
							// inputs use the sewer tee solver.
							m_teePathSolver.Init((Solutions.TeeSolutions.TeeSegmentSolution)m_inputSolution, m_type, m_singleSolver);
							m_compositionErrors = m_teePathSolver.CompositionErrors;
							return m_teePathSolver.GetSilent();
					}
					else
					{
						m_sewerTeeSolver.Init(m_inputSolution, m_type, m_singleSolver);
						m_compositionErrors = m_sewerTeeSolver.CompositionErrors;
						return m_sewerTeeSolver.GetSilent();
					}
				}
				else if ((m_type.IsPartType && m_type.PartType.Code == PartType.Elbow.Code) || (m_type.IsPart && m_type.Part.Type.Code == PartType.Elbow.Code))
				{
					if (m_type.GenerateElbowPathOptions)
					{
						m_sewerElbowPathSolver.Init(m_inputSolution, m_type, m_singleSolver);
						m_compositionErrors = m_sewerElbowPathSolver.CompositionErrors;
						return m_sewerElbowPathSolver.GetSilent();
					}
					else
					{
						m_sewerElbowSolver.Init(m_inputSolution, m_type, m_singleSolver);
						m_compositionErrors = m_sewerElbowSolver.CompositionErrors;
						return m_sewerElbowSolver.GetSilent();
					}
				}
				else
				{
					m_sewerSolver.Init(m_inputSolution, m_type, m_singleSolver);
					m_compositionErrors = m_sewerSolver.CompositionErrors;
					return m_sewerSolver.GetSilent();
				}
			}
			// Type codes T and A go to the tee solvers. With path options but an input that is not
			// a TeeSegmentSolution, nothing returns here. Control then falls through, past the B
			// check, to the default solver.
			if ((m_type.IsPartType && (m_type.PartType.Code == "T" || m_type.PartType.Code == "A")) || (m_type.IsPart && (m_type.Part.Type.Code == "T" || m_type.Part.Type.Code == "A")))
			{
				if (m_type.GenerateElbowPathOptions)
				{
					if (m_inputSolution is Solutions.TeeSolutions.TeeSegmentSolution)
					{
						m_teePathSolver.Init((Solutions.TeeSolutions.TeeSegmentSolution)m_inputSolution, m_type, m_singleSolver);
						m_compositionErrors = m_teePathSolver.CompositionErrors;
						return m_teePathSolver.GetSilent();
					}
				}
				else
				{
					m_teeSolver.Init(m_inputSolution, m_type, m_singleSolver);
					m_compositionErrors = m_teeSolver.CompositionErrors;
					return m_teeSolver.GetSilent();
				}
			}
			// Type code B goes to the elbow solver, or to the elbow path solver when path options
			// are requested.
			if ((m_type.IsPartType && m_type.PartType.Code == "B") || (m_type.IsPart && m_type.Part.Type.Code == "B"))
			{
				if (m_type.GenerateElbowPathOptions)
				{
					m_elbowPathSolver.Init(m_inputSolution, m_type, m_singleSolver);
					m_compositionErrors = m_elbowPathSolver.CompositionErrors;
					return m_elbowPathSolver.GetSilent();
				}
				else
				{
					m_elbowSolver.Init(m_inputSolution, m_type, m_singleSolver);
					m_compositionErrors = m_elbowSolver.CompositionErrors;
					return m_elbowSolver.GetSilent();
				}
			}


			// All other types, and the tee fallthrough above, use the default composite solver.
			m_defaultSolver.Init(m_inputSolution, m_type, m_singleSolver);
			m_compositionErrors = m_defaultSolver.CompositionErrors;
			return m_defaultSolver.GetSilent();
		}

		public void CreateInputSolution(PartNodeCollection inputNodes)
		{
			// Starts a fresh solution and discards earlier input, but nodes parked in
			// m_coincidingInputNodes are kept.
			m_inputSolution = new Solution();
			AddNodes(inputNodes);
			AddDrilledConnections();
			InitStartNode();
		}

		private void AddNodes(PartNodeCollection inputNodes)
		{
			foreach (PartNode inputNode in inputNodes)
			{
				AddToInputSolution(inputNode);
			}
		}

		public void AddToInputSolution(PartNode inputNode)
		{
			// Restored before insertion, except for ralneFen client.
			RestoreTruncatedNodeImplementation(inputNode);
			if (m_inputSolution == null) m_inputSolution = new Solution();
			// When ConnectorsCoincide is true for the gap, the node is parked for
			// AddCoincidingConnections or RevisitCoincidingConnections instead of being inserted.
			if (!inputNode.ConnectorsCoincide(m_constructionGap))
			{
			  m_inputSolution.Insert(inputNode, m_constructionGap);
				return;
			}
			if (m_coincidingInputNodes == null) m_coincidingInputNodes = new PartNodeCollection();
			m_coincidingInputNodes.Add(inputNode);
		}

		public void RestoreTruncatedNodeImplementation(PartNode inputNode)
		{
			if (!m_isRalneFenClient)
			{
				inputNode.Part.NodeImplementation = m_nodeImplementationManager.Lookup(inputNode.Part.NodeImplementation);
			}
		}

		public void AddDrilledConnections()
		{
			if (m_inputSolution == null) m_inputSolution = new Solution();
			m_inputSolution.AddDrilledConnections(m_constructionGap);
		}

		public void AddSupportConnections()
		{
			if (m_inputSolution == null) m_inputSolution = new Solution();
			m_inputSolution.AddSupportConnections(m_constructionGap);
		}

		public void AddCoincidingConnections()
		{
			if (m_coincidingInputNodes == null) return;
			// Uses m_inputSolution without a null check, so an input solution must exist; inserted
			// nodes stay in the parked list.
			foreach (PartNode coincidingNode in m_coincidingInputNodes)
			{
				m_inputSolution.InsertCoinciding(coincidingNode, m_constructionGap);
			}
		}
		private PartNodeCollection UnsolvedNodes(PartNodeCollection inputNodes)
		{
			PartNodeCollection unsolvedNodes = new PartNodeCollection();
			foreach (PartNode inputNode in inputNodes)
			{
				if (!Solved(inputNode)) unsolvedNodes.Add(inputNode);
			}
			return unsolvedNodes;
		}

		/// <summary>
		/// Compares by reference, so a node counts as solved only if that exact object is in the
		/// solution.
		/// </summary>
		private bool Solved(PartNode inputNode)
		{
			foreach (GraphPartNode gnode in m_inputSolution)
				if (gnode.Value == inputNode) return true;
			return false;
		}

		public void RevisitCoincidingConnections()
		{
			if (m_coincidingInputNodes == null) return;
			double cachedConnectionDistance = m_constructionGap;
			// The retry gap is half the current gap but at least 1: a gap of 4 gives 2, and a gap
			// of 1 gives max(0.5, 1) = 1.
			m_constructionGap = Math.Max(0.5 * m_constructionGap, 1);
			PartNodeCollection unsolved = UnsolvedNodes(m_coincidingInputNodes);
			// When every parked node is already placed, the gap is restored and nothing else
			// changes.
			if (unsolved.Count == 0)
			{
				m_constructionGap = cachedConnectionDistance;
				return;
			}
			// AddToInputSolution refills the cleared list, so afterwards it holds only nodes that
			// still coincide under the new gap.
			m_coincidingInputNodes.Clear();
			foreach (PartNode inputNode in unsolved) AddToInputSolution(inputNode);
			AddDrilledConnections();
			AddSupportConnections();
			// Those remaining nodes are added directly as graph nodes, without the gap-based
			// Insert.
			foreach (PartNode inputNode in m_coincidingInputNodes)
			{
				GraphPartNode input = new GraphPartNode(inputNode);
				m_inputSolution.AddNode(input);
			}
			// Restores the original gap for later calls.
			m_constructionGap = cachedConnectionDistance;
		}

		public void InitStartNode()
		{
			// Requires an input solution, so call this after nodes are added.
			m_inputSolution.InitStartNode();
		}
	}
}
