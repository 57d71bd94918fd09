/*
 * Builds a list of diameter transitions from a source pipe system to a target pipe system. GetMap
 * resolves the material sizes of both systems and collects the distinct pipe materials on each
 * side. If each side has exactly one material and the codes match, every source diameter simply
 * maps to itself. Otherwise transitions are read from the database for every pair of source and
 * target materials, and each source diameter is then covered, falling back to the nearest target
 * diameter where needed. The result is exposed through Map, which is cleared at the start of every
 * GetMap call.
 */
using System;
using Obsatia.Technics.Data;
using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog.Preferences.MaterialTransition
{
	///<summary></summary>
	public class MaterialSizesMapper
	{
		private PipeSystem m_pipeSystemFrom;
		private PipeSystem m_pipeSystemTo;
		private MaterialSizes m_materialSizesFrom;
		private MaterialSizes m_materialSizesTo;
		private MaterialCollection m_pipeMaterialFrom;
		private MaterialCollection m_pipeMaterialTo;
		/// <summary>
		/// Holds the result of the last GetMap call. Because Map returns this same instance, a
		/// later GetMap call changes a collection the caller already holds.
		/// </summary>
		private TransitionCollection m_transitions = new TransitionCollection();
		private MaterialSizesController m_materialSizesController = new MaterialSizesController();
		private MaterialRecipeController m_materialRecipeController = new MaterialRecipeController();
		private TransitionController m_transitionController = new MaterialTransition.TransitionController();

		///<summary></summary>
		public TransitionCollection Map
		{
			get{ return m_transitions; }
		}

		/// <summary></summary>
		public MaterialSizesMapper(PipeSystem pipeSystemFrom, PipeSystem pipeSystemTo)
		{
			m_pipeSystemFrom = pipeSystemFrom;
			m_pipeSystemTo = pipeSystemTo;
		}

		/// <summary></summary>
		public bool GetMap()
		{
			m_transitions.Clear();

			GetMaterialSizesFrom();
			GetMaterialSizesTo();
			// With no target sizes, GetMap returns false and leaves Map empty.
			if (m_materialSizesTo == null)
			{
				return false;
			}
			GetMaterialFrom();
			GetMaterialTo();
			
			// For example, if both sides have only material code "A", each diameter maps to
			// itself. If the source has materials "A" and "B", the database lookup path is taken
			// instead.
			if (MaterialEqual()) 
			{
				GetDefaultTransitions();
			}
			else
			{
				GetTransitions();
				ComplementTransitions();
			}

			return true;
		}

		private void GetDefaultTransitions()
		{
			foreach (Diameter diameter in m_materialSizesFrom.DiameterCollection)
			{
				ShapeDimension dimension = new ShapeDimension(diameter.Value, diameter.ValueInner, diameter.ValueOuter, 0, 0, 0);
				Material material = diameter.PipeMaterial;

				// The same ShapeDimension is used on both sides, and each side gets its own
				// CloneValues copy of the material.
				Transition transition = new Transition();
				transition.From = dimension;
				transition.PipeMaterialFrom = material.CloneValues();
				transition.To = dimension;
				transition.PipeMaterialTo = material.CloneValues();

				m_transitions.Add(transition);
			}
		}

		private void GetMaterialSizesFrom()
		{
			// Needs the pipe system's Parent, with its NlSFB and ApplicationCode set. Only the
			// first recipe, and the first material sizes set built from it, are used.
			MaterialRecipeCollection recipes = m_materialRecipeController.GetRecipes(
				m_pipeSystemFrom.Code, 
				m_pipeSystemFrom.Parent.NlSFB.Code, 
				m_pipeSystemFrom.Parent.ApplicationCode.Code);
			MaterialSizesCollection materialSizesCollection = m_materialSizesController.getMaterialSizesCollection(recipes[0]);
			
			m_materialSizesFrom = materialSizesCollection[0];
		}

		private void GetMaterialSizesTo()
		{
			// With no target system the target sizes stay null, and GetMap then returns false
			// without building a map.
			if(m_pipeSystemTo != null)
			{
				MaterialRecipeCollection recipes = m_materialRecipeController.GetRecipes(
					m_pipeSystemTo.Code, 
					m_pipeSystemTo.Parent.NlSFB.Code, 
					m_pipeSystemTo.Parent.ApplicationCode.Code);
				MaterialSizesCollection materialSizesCollection = m_materialSizesController.getMaterialSizesCollection(recipes[0]);
            	
				m_materialSizesTo = materialSizesCollection[0];
			}
		}

		private void GetMaterialFrom()
		{
			m_pipeMaterialFrom = new MaterialCollection();
			// Materials are de-duplicated by Code, so the order in which diameters come determines
			// which Material instance is kept for each code.
			foreach (Diameter item in m_materialSizesFrom.DiameterCollection)
			{
				if (!m_pipeMaterialFrom.Contains(item.PipeMaterial.Code))
				{
					m_pipeMaterialFrom.Add(item.PipeMaterial);
				}
			}
		}

		private void GetMaterialTo()
		{
			m_pipeMaterialTo = new MaterialCollection();
			foreach (Diameter item in m_materialSizesTo.DiameterCollection)
			{
				if (!m_pipeMaterialTo.Contains(item.PipeMaterial.Code))
				{
					m_pipeMaterialTo.Add(item.PipeMaterial);
				}
			}
		}

		private bool MaterialEqual()
		{
			return (m_pipeMaterialFrom.Count == 1 && m_pipeMaterialTo.Count == 1 &&
				m_pipeMaterialFrom[0].Code == m_pipeMaterialTo[0].Code);
		}

		/// <summary></summary>
		private void GetTransitions()
		{
			// Every source and target material pair is queried, so the number of database lookups
			// is the product of the two material counts.
			foreach (Material materialFrom in m_pipeMaterialFrom)
			{
				foreach (Material materialTo in m_pipeMaterialTo)
				{
					foreach (Transition transition in m_transitionController.GetTransitions(materialFrom, materialTo))
					{
						m_transitions.Add(transition);
					}
				}
			}
		}

		private void ComplementTransitions()
		{
			// Runs after GetTransitions. Each source diameter gets either the transition already
			// found with exactly the same dimension, or a new one built from the nearest target
			// diameter. The result is appended to the list.
			foreach (Diameter diameterFrom in m_materialSizesFrom.DiameterCollection)
			{
				Transition transition = m_transitions.FindMapped(new ShapeDimension(diameterFrom.Value, diameterFrom.ValueInner, diameterFrom.ValueOuter, 0, 0, 0));
				if (transition == null)
				{
					transition = CreateTransition(diameterFrom);
				}
				m_transitions.Add(transition);
			}
		}

		private Transition CreateTransition(Diameter diameterFrom)
		{
			Transition transition = new Transition
			{
				From = new ShapeDimension(diameterFrom.Value, 
					diameterFrom.ValueInner, 
					diameterFrom.ValueOuter, 
					0, 
					0, 
					0), 
					PipeMaterialFrom = diameterFrom.PipeMaterial
			};

			// The target diameter is whichever entry GetNearest returns for the source diameter's
			// Value. Its own pipe material becomes the target material.
			Diameter diameterTo = m_materialSizesTo.DiameterCollection.GetNearest(diameterFrom.Value);
			transition.To = new ShapeDimension(diameterTo.Value, 
				diameterTo.ValueInner, 
				diameterTo.ValueOuter, 
				0, 
				0, 
				0);
			transition.PipeMaterialTo = diameterTo.PipeMaterial;

			return transition;
		}
	}
}
