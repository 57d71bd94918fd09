/*
 * Moves every segment in a solution to mapped materials and dimensions and to this changer's
 * manufacturer. Each segment's dimension is looked up in the transition table. On a match, the
 * material, connectors and article are rebuilt; an unmapped dimension is recorded as an error
 * instead. Each ChangePipeMaterial call clears the previous call's errors, so read Errors after
 * it.
 */
using Obsatia.Technics.CompositeSolution.Solutions;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences.MaterialTransition;
using SGraphPartNodeCollection = DecisionModel.Resultaat.GraphPartNodeCollection;

namespace Obsatia.Technics.CompositeSolution
{
	public class MaterialChanger
	{
		private TransitionCollection m_transitions;
		CompositionErrorCollection m_errors = new CompositionErrorCollection();
		private Manufacturer m_manufacturer = null;

		public MaterialChanger(TransitionCollection transitions, Manufacturer manufacturer)
		{
			m_transitions = transitions;
			m_manufacturer = manufacturer;
		}

		public void ChangePipeMaterial(Solution candidate)
		{
			m_errors.Clear();
			foreach (DecisionModel.Resultaat.GraphPartNode gnode in candidate)
			{
				if (!gnode.Value.IsSegment)  continue;
				SetMaterial(gnode.Value);
				SetManufacturer(gnode.Value);
			}
		}

		private void SetMaterial(DecisionModel.Resultaat.PartNode partNode)
		{
			Part part = partNode.Part;
			// Only connector 1's dimension is the lookup key, but every connector is then set to
			// the mapped dimension.
			ShapeDimension partDimension = part.GetConnector(1).Dimension;
			Transition pipeMaterialTransition = m_transitions.FindMapped(partDimension);
			if (pipeMaterialTransition != null)
			{
				Material material = pipeMaterialTransition.PipeMaterialTo;
				ShapeDimension shapeDimension = pipeMaterialTransition.To;
				// Nothing changes when the material already matches and the dimension already
				// equals the target. If only the dimension differs, connectors and the article are
				// still rebuilt.
				if (part.Material.Code != material.Code)
				{
				  part.Material = material;
				}
				else if (partDimension == pipeMaterialTransition.To) return;

				foreach (Connector connector in part.Connectors)
				{
				  connector.Dimension = shapeDimension;
				}
				Segment segment = new Segment();
				segment.SetMaterial(material, material);
				segment.Dimension = shapeDimension;
				segment.GeneratePartArticle(part);
				partNode.PartChanged = true;
			}
			else
			{
				MaterialError materialError = new MaterialError(part.Material, partDimension, MaterialErrorType.NotMapped);
				materialError.Node = partNode;
				// The error is placed halfway between the port 1 and port 2 positions; for
				// example, ends at x=0 and x=4 give x=2.
				materialError.Position = partNode.GetPosition(1) + (partNode.GetPosition(2) - partNode.GetPosition(1)).MultiplyBy(0.5);
				m_errors.Add(materialError);
			}
		}

		private void SetManufacturer(DecisionModel.Resultaat.PartNode partNode)
		{
			Part part = partNode.Part;
			// Manufacturers are compared by code, so a part with the same code is left unchanged
			// and is not flagged.
			if (part.Manufacturer.Code != m_manufacturer.Code)
			{
			  part.Manufacturer = m_manufacturer;
			  partNode.PartChanged = true;
			}
		}

		public CompositionErrorCollection Errors
		{
			get { return m_errors; }
		}
	}

}
