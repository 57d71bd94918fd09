/*
 * Replaces fittings whose connectors no longer match their neighbours' dimensions with catalog
 * parts sized to those neighbours. Nodes are visited in the solution's ordered list. For each
 * qualifying fitting, the mismatched input, branch and output dimensions are sent to the single
 * solver. Only a part with the same port interpretation is kept. If none is found, the search is
 * retried with the output, and then also the branch, set to the input dimension.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog.Preferences.MaterialTransition;
using SGraphPartNodeCollection = DecisionModel.Resultaat.GraphPartNodeCollection;

namespace Obsatia.Technics.CompositeSolution
{
	public class ReplaceFittingDimensionCorrection : Correction
	{
		private SewerTurn m_sewerTurn;
		private Solutions.ElbowType m_elbowType;

		public ReplaceFittingDimensionCorrection(Specification specification, SingleSolver singleSolver, Solutions.ElbowType elbowType)
			: base(specification, singleSolver)
		{
		  m_elbowType = elbowType;
		}

		public override void Modify(Solution candidate)
		{
			foreach (DecisionModel.Resultaat.GraphPartNode gnode in candidate.GetOrderedNodeList())
			{
				ModifyNode(candidate, gnode);
			}
		}

		private void ModifyNode(Solution candidate, DecisionModel.Resultaat.GraphPartNode gnode)
		{
			// Segments, reducers, couplings and parts outside the Hulpstuk domain are left alone.
			if (gnode.Value.IsSegment) return;
			if (gnode.Value.Part.Type.Code == PartType.Reducer.Code) return;
			if (gnode.Value.Part.Type.Code == PartType.Coupling.Code) return;
			if (gnode.Value.Part.Domain.Code != Domain.Hulpstuk.Code) return;
			PartType partType = gnode.Value.Part.Type;
			PressureIncrement pressureIncrement = gnode.Value.Part.PressureIncrement;
			ShapeDimension input = ShapeDimension.Null;
			ShapeDimension branch = ShapeDimension.Null;
			ShapeDimension output = ShapeDimension.Null;
			double angle = gnode.Value.Part.Angle;
			Interpretation interpretation = gnode.Value.Part.Interpretation;
			ConnectionMethod cm = null;
			ConnectionMethod cmContra = null;
			for (int i = 0; i < gnode.PortsCount; i++)
			{
				int port = gnode.Ports(i);
				if (port == 0) continue;
				DecisionModel.Resultaat.GraphPartNode neighbor = gnode.Neighbors(i);
				int neighborPort = gnode.NeighborPorts(i);
				// A neighbour port of 0 is read as port 1 so its connector can still be compared.
				if (neighborPort == 0) neighborPort = 1;
				Connector connector = gnode.Value.GetConnector(port);
				if (connector == null) continue;
				Vector widthDirection1 = gnode.Value.GetWidthDirection(connector);
				ShapeDimension dimension1 = connector.Dimension;
				DecisionModel.Resultaat.PartNode node = neighbor.Value;
				Connector neighborConnector = node.GetConnector(neighborPort);
				if (neighborConnector == null) continue;
				Vector widthDirection2 = node.GetWidthDirection(neighborConnector);
				// The neighbour dimension is aligned to this part's width direction before
				// comparing; matching ports leave their entry Null.
				ShapeDimension dimension2 = SwapDimension(widthDirection1, widthDirection2, neighborConnector.Dimension);
				if (dimension1 == dimension2) continue;
				if (port == interpretation.InputPort)
				{
					input = dimension2;
					// Connection methods come only from the input port; if the input matches, both
					// stay null in the request.
					cm = connector.ConnectionMethod;
					cmContra = neighborConnector.ConnectionMethod;
				}
				else if (port == interpretation.BranchPort)
				{
					branch = dimension2;
				}
				else if (port == interpretation.OutputPort)
				{
					output = dimension2;
				}
			}
			if (input.IsNull() && branch.IsNull() && output.IsNull()) return;
			// An unmismatched branch keeps its current dimension so the request still specifies
			// it.
			if (branch.IsNull())
			{
				Connector connector = gnode.Value.GetConnector(interpretation.BranchPort);
				if (connector != null) branch = connector.Dimension;
			}
			Part replacement = GetReplacement(partType, pressureIncrement, input, branch, output, angle, interpretation, cm, cmContra);
			if (replacement != null)
			{
			  gnode.Value.Part = replacement;
			  gnode.Value.PartChanged = true;
			}
			else if (!input.IsNull() && interpretation.OutputPort != 0 && !output.IsNull() && output != input)
			{
				// Retries with output forced to input; for example, input 110 with output 125
				// becomes a 110/110 request.
				replacement = GetReplacement(partType, pressureIncrement, input, branch, input, angle, interpretation, cm, cmContra);
				if (replacement != null)
				{
				  gnode.Value.Part = replacement;
				  gnode.Value.PartChanged = true;
				}
				else if (interpretation.BranchPort != 0 && !branch.IsNull() && branch != input)
				{
					// The last fallback also forces the branch to the input, but only when the
					// branch differed from it.
					replacement = GetReplacement(partType, pressureIncrement, input, input, input, angle, interpretation, cm, cmContra);
					if (replacement != null)
					{
					  gnode.Value.Part = replacement;
					  gnode.Value.PartChanged = true;
					}
				}
			}
		}

		private ShapeDimension SwapDimension(Vector widthDirection1, Vector widthDirection2, ShapeDimension dimension)
		{
			// Unequal rectangles are swapped when the absolute inner product of the width
			// directions is below 0.7. For example, perpendicular unit directions give 0 and swap;
			// parallel ones give 1 and keep.
			if (dimension.IsUnequalRectangular() && System.Math.Abs(widthDirection1.InProduct(widthDirection2)) < 0.7) return dimension.Swap();
			return dimension;
		}

		private Part GetReplacement(PartType partType, PressureIncrement pi, ShapeDimension inputDimension, ShapeDimension branchDimension, ShapeDimension outputDimension, double angle, Interpretation portInterpretation, ConnectionMethod cm, ConnectionMethod cmContra)
		{
			PartCollection partCollection = new PartCollection();
			SolutionType solutionType = new SolutionType(partType);
			solutionType.PressureIncrement = pi;
			solutionType.Dimension = inputDimension;
			solutionType.BranchDimension = branchDimension;
			solutionType.OutputDimension = outputDimension;
			solutionType.Angle = angle;
			solutionType.ConnectionMethod = cm;
			solutionType.ContraMethod = cmContra;
			solutionType.SewerTurn = m_sewerTurn;
			// A false result from GetSilent means no candidates, and null is returned.
			if (!SingleSolver.GetSilent(partCollection, solutionType)) return null;
			m_missingDimensions.Set(partCollection);
			foreach (Part part in partCollection)
			{
			  // The first candidate with the original interpretation code is returned; the rest
			  // are discarded.
			  if (part.Interpretation.Code == portInterpretation.Code)
				{
				  SetElbowType(part);
				  return part;
				}
			}
			return null;
		}

		private void SetElbowType(Part part)
		{
		  // Elbow parameters are added only for type code "B" and only when an elbow type was
		  // supplied.
		  if (part.Type.Code != "B") return;
			if (m_elbowType == null) return;
			m_elbowType.AddElbowParameters(part);
		}

		MissingDimensions m_missingDimensions = new MissingDimensions();

		/// <summary>
		/// The sewer turn stays in the field, so it applies to every later replacement request, not
		/// just this node.
		/// </summary>
		protected void ModifyNode(Solution candidate, DecisionModel.Resultaat.GraphPartNode gnode, SewerTurn sewerTurn)
		{
			m_sewerTurn = sewerTurn;
			ModifyNode(candidate, gnode);
		}
	}
}
