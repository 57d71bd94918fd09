/*
 * Writes part data into a Revit family document by creating, valuing and locking family parameters
 * through its FamilyManager. Write turns a PartXData into grouped XData with ToRvtXData and hands
 * it to SetParameters, which first stamps the owner family's FLEX_FCOMBI part type from the
 * inherited Part. It then walks each group in three passes: shared parameters found by external
 * definition, named parameters found by key, and built-in parameters that are only updated.
 * Parameters that are missing are created in the group's Revit parameter group. Values become
 * formulas only when m_noUseFormulas is false.
 */
using GARDENIA.Flexline.XData;
using System;
using System.Linq;
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// A collection of method for creating, writing and copy XData to a Revit Object.
	/// </summary>
	public class PartXDataController : PartXDataControllerBase
	{
		private Autodesk.Revit.DB.Document m_familyDocument;
		/// <summary>
		/// Every write goes through this manager; when it is null, SetParameters and the add/update
		/// helpers return null without touching the document.
		/// </summary>
		public Autodesk.Revit.DB.FamilyManager FamilyManager { get; set; }
		public Autodesk.Revit.DB.DefinitionFile SPDefinitionFile { get; set; }

		/// <summary>
		/// Gets the family document.
		/// </summary>
		/// <value>
		/// The family document.
		/// </value>
		public Autodesk.Revit.DB.Document FamilyDocument
		{
			get
			{
				return m_familyDocument;
			}
		}

		/// <summary>Details if the parameter operations are done without formulas.</summary>
		private bool m_noUseFormulas = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="PartXDataController" /> class.
		/// </summary>
		/// <param name="familyDocument">The family document.</param>
		public PartXDataController(Autodesk.Revit.ApplicationServices.Application application, Autodesk.Revit.DB.Document familyDocument)
		{
			m_familyDocument = familyDocument;
			// FamilyManager is taken only from a non-null document, so a controller built with
			// null does nothing in SetParameters unless FamilyManager is assigned separately.
			if (familyDocument != null)
				FamilyManager = familyDocument.FamilyManager;
		}

		/// <summary>Writes the specified part xdata.</summary>
		/// <param name="partXData">The part xdata.</param>
		public void Write(PartXData partXData)
		{
			// The FamilyParameterSet returned by SetParameters is dropped here.
			XData xData = partXData.ToRvtXData();
			SetParameters(xData);
		}

		/// <summary>
		/// Returns null when there is no FamilyManager; otherwise returns the shared and named
		/// family parameters that were found or created, which may be an empty set. Built-in
		/// parameters are never included.
		/// </summary>
		public Autodesk.Revit.DB.FamilyParameterSet SetParameters(XData xData)
		{
			if (FamilyManager == null)
				return null;
			
			// The part type is stamped before any group is processed, using the Part property
			// inherited from the base controller.
			SetFamilyPartType();

			var familySubParameters = new Autodesk.Revit.DB.FamilyParameterSet();

			// Groups come in the insertion order of XData's keyed collection, and within each
			// group shared parameters are written before named and built-in ones.
			foreach (XDataParameterGroup xdataGroup in xData)
			{
				// set the parameters in the parameter group
				foreach (var xdataSharedParameter in xdataGroup._xdataSharedParameters)
				{
					// A null result, for example after a failed creation, is skipped so that one
					// failed parameter does not stop the rest of the group.
					var familyParameter = AddOrUpdateSharedParameter(xdataGroup._parameterGroup, xdataSharedParameter);
					if (familyParameter != null)
						familySubParameters.Insert(familyParameter);
				}

				// set the parameters in the parameter group
				foreach (XDataParameter xdataParameter in xdataGroup)
				{
					// Enumerating the group yields only its named XDataParameter entries; shared
					// and built-in entries live in separate public collections.
					var familyParameter = AddOrUpdateParameter(xdataGroup._parameterGroup, xdataParameter);
					if (familyParameter != null)
						familySubParameters.Insert(familyParameter);
				}

				// set the parameters in the parameter group
				foreach (var xdataParameter in xdataGroup._xdataBuiltInParameters)
				{
					// The returned parameter is ignored, and a built-in parameter that is absent
					// from the family is skipped rather than created.
					UpdateBuiltInParameter(xdataParameter);
				}

			}

			return familySubParameters;
		}

		/// <summary>
		/// Adds or updates the parameter.
		/// </summary>
		/// <param name="parameterGroup">The parameter group.</param>
		/// <param name="xdParameter">The xdata parameter.</param>
		/// <returns>The family parameter which is changed or set.</returns>
		private Autodesk.Revit.DB.FamilyParameter AddOrUpdateParameter(Definitions.RevitBuiltInParameterGroup parameterGroup,
			XDataParameter xdParameter)
		{
			if (FamilyManager == null)
				return null;

			// The lookup is by parameter name, so an existing family parameter with the same name
			// is reused, whatever its group or type.
			var familyParameter = FamilyManager.get_Parameter(xdParameter._key);

			if (familyParameter == null)
				familyParameter = RalneFen.Revit20xx.baseLess.AddFamilyManagerParameter(FamilyManager, xdParameter._key,
					parameterGroup, xdParameter._parameterType, xdParameter._isInstance);

			if (familyParameter == null)
				return null;

			SetParameterValue(xdParameter, familyParameter);

			// Here the value is written before locking, whereas the shared-parameter path locks
			// first and then writes the value.
			if (FamilyManager.IsParameterLockable(familyParameter))
				FamilyManager.SetParameterLocked(familyParameter, true);

			return familyParameter;
		}

		/// <summary>
		/// Updates the built-in parameter.
		/// </summary>
		/// <param name="xdParameter">The xdata parameter.</param>
		/// <returns>The family parameter which is changed.</returns>
		private Autodesk.Revit.DB.FamilyParameter UpdateBuiltInParameter(XDataBuiltInParameter xdParameter)
		{
			if (FamilyManager == null)
				return null;

			// Built-in parameters are only looked up by their enum key through the helper; a
			// missing one yields null and nothing is created.
			var familyParameter = RalneFen.Revit20xx.baseLess.GetFamilyManagerParameter(FamilyManager, xdParameter._key);
			if (familyParameter == null)
				return null;

			SetBuiltInParameterValue(xdParameter, familyParameter);

			return familyParameter;
		}

		/// <summary>
		/// Adds or updates the shared parameter.
		/// </summary>
		/// <param name="parameterGroup">The parameter group.</param>
		/// <param name="xdParameter">The xdata shared parameter.</param>
		/// <returns>The family parameter which is changed or set.</returns>
		private Autodesk.Revit.DB.FamilyParameter AddOrUpdateSharedParameter(Definitions.RevitBuiltInParameterGroup parameterGroup,
			XDataSharedParameter xdParameter)
		{
			if (FamilyManager == null)
				return null;

			// Shared parameters are matched by their external definition rather than by name.
			var familyParameter = FamilyManager.get_Parameter(xdParameter._externalDefinition);
			if(familyParameter == null)
			{
				try
				{
					// Any exception thrown while adding the shared parameter is swallowed and
					// turned into null, which SetParameters then skips.
					familyParameter = RalneFen.Revit20xx.baseLess.AddFamilyManagerParameter(FamilyManager, xdParameter._externalDefinition, parameterGroup, xdParameter._isInstance);
				}
				catch(Exception)
				{
					return null;
				}
			}

			if (familyParameter == null)
				return null;

			if (FamilyManager.IsParameterLockable(familyParameter))
				FamilyManager.SetParameterLocked(familyParameter, true);

			SetParameterValue(xdParameter, familyParameter);

			return familyParameter;
		}


		/// <summary>
		/// Sets the type of the family part.
		/// </summary>
		private void SetFamilyPartType()
		{
			// OwnerFamily is read from the family document; without an owner family the part type
			// is left alone.
			var family = FamilyDocument.OwnerFamily;
			if (family == null)
				return;
			// Families whose category Id equals -2008126 keep their FLEX_FCOMBI value unchanged.
			if (RalneFen.RevitLayer.baseLess.GetFamilyCategory(family).Id.IntegerValue == -2008126)
				return;
			var fcombiParam = RalneFen.Revit20xx.baseLess.GetParameter(family, Definitions.RevitBuiltInParameter.FLEX_FCOMBI);

			// The parameter receives the integer value of the family part type derived from Part.
			if (fcombiParam != null)
				fcombiParam.Set((int)RalneFen.RevitLayer.RvtInterface.PartToFamilyPartType(Part));
		}

		/// <summary>
		/// Sets the value of the parameter.
		/// </summary>
		/// <param name="xdataParameter">The xdata parameter.</param>
		/// <param name="familyParameter">The family parameter.</param>
		private void SetParameterValue(XDataParameter xdataParameter, Autodesk.Revit.DB.FamilyParameter familyParameter)
		{
			// A null value or a missing family parameter writes nothing.
			if (xdataParameter._valueData == null || familyParameter == null)
				return;

			// The formula path needs three things at once: the xdata requests a formula, the
			// family parameter can take one, and m_noUseFormulas is false.
			if (xdataParameter._asFormula && familyParameter.CanAssignFormula && !m_noUseFormulas)
			{
				var valueStr = xdataParameter.ToString();
				// A value that contains a double quote cannot be wrapped as a formula string. The
				// flag is cleared on the xdata object itself, so this write and any later write of
				// it take the plain-value path.
				if (valueStr.Contains("\""))
				{
					xdataParameter._asFormula = false;
					SetParameterValue(xdataParameter, familyParameter);
					return;
				}

				// Text values become formula string literals, for example abc becomes "abc". For
				// doubles the comma is swapped for a dot, so 1,5 becomes 1.5 and reads as a number
				// in the formula.
				if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
					valueStr = "\"" + valueStr + "\"";
				else if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
					valueStr = valueStr.Replace(",", ".");

				FamilyManager.SetFormula(familyParameter, valueStr);
				return;
			}

			// Any existing formula is cleared first, so the plain value set below is not left
			// driven by an earlier formula.
			if (familyParameter.CanAssignFormula)
				FamilyManager.SetFormula(familyParameter, null);

			// The overload is chosen from the runtime type of _valueData. A bool is stored as 1 or
			// 0, and a short goes through its text to int. Values of any other type write nothing.
			if (xdataParameter.GetSystemType() == typeof(string))
				FamilyManager.Set(familyParameter, xdataParameter.ToString());
			else if (xdataParameter.GetSystemType() == typeof(double))
				FamilyManager.Set(familyParameter, (double)xdataParameter._valueData);
			else if (xdataParameter.GetSystemType() == typeof(bool))
				FamilyManager.Set(familyParameter, (bool)xdataParameter._valueData ? 1 : 0);
			else if (xdataParameter.GetSystemType() == typeof(int))
				FamilyManager.Set(familyParameter, (int)xdataParameter._valueData);
			else if (xdataParameter.GetSystemType() == typeof(short))
				FamilyManager.Set(familyParameter, int.Parse(xdataParameter._valueData.ToString()));
		}

		/// <summary>
		/// Sets the value of the parameter.
		/// </summary>
		/// <param name="xdataParameter">The xdata parameter.</param>
		/// <param name="familyParameter">The family parameter.</param>
		private void SetParameterValue(XDataSharedParameter xdataParameter, Autodesk.Revit.DB.FamilyParameter familyParameter)
		{
			// Same formula handling as the XDataParameter overload, but the plain-value path below
			// dispatches on the family parameter's storage type first.
			if (xdataParameter._valueData == null || familyParameter == null)
				return;

			if (xdataParameter._asFormula && familyParameter.CanAssignFormula && !m_noUseFormulas)
			{
				var valueStr = xdataParameter.ToString();
				if(valueStr.Contains("\""))
				{
					xdataParameter._asFormula = false;
					SetParameterValue(xdataParameter, familyParameter);
					return;
				}
				
				if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
					valueStr = "\"" + valueStr + "\"";
				else if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
					valueStr = valueStr.Replace(",", ".");

				FamilyManager.SetFormula(familyParameter, valueStr);
				return;
			}

			if (familyParameter.CanAssignFormula)
				FamilyManager.SetFormula(familyParameter, null);

			// String storage takes the text of any value. Double storage accepts double, bool and
			// short values, so an int value writes nothing there.
			if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
				FamilyManager.Set(familyParameter, xdataParameter._valueData.ToString());
			else if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
			{
				if (xdataParameter.GetSystemType() == typeof(double))
					FamilyManager.Set(familyParameter, (double)xdataParameter._valueData);
				else if (xdataParameter.GetSystemType() == typeof(bool))
					FamilyManager.Set(familyParameter, (bool)xdataParameter._valueData ? 1 : 0);
				else if (xdataParameter.GetSystemType() == typeof(short))
					FamilyManager.Set(familyParameter, int.Parse(xdataParameter._valueData.ToString()));

			}
			else if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.Integer)
			{
				// Integer storage accepts double, bool, int and short values. A double value goes
				// to the double overload of Set.
				if (xdataParameter.GetSystemType() == typeof(double))
					FamilyManager.Set(familyParameter, (double)xdataParameter._valueData);
				else if (xdataParameter.GetSystemType() == typeof(bool))
					FamilyManager.Set(familyParameter, (bool)xdataParameter._valueData ? 1 : 0);
				else if (xdataParameter.GetSystemType() == typeof(int))
					FamilyManager.Set(familyParameter, (int)xdataParameter._valueData);
				else if (xdataParameter.GetSystemType() == typeof(short))
					FamilyManager.Set(familyParameter, int.Parse(xdataParameter._valueData.ToString()));

			}
			else//ElementId
			{
				// The remaining storage kinds accept all five supported value types, using the
				// same conversions as above.
				if (xdataParameter.GetSystemType() == typeof(string))
					FamilyManager.Set(familyParameter, xdataParameter._valueData.ToString());
				else if (xdataParameter.GetSystemType() == typeof(double))
					FamilyManager.Set(familyParameter, (double)xdataParameter._valueData);
				else if (xdataParameter.GetSystemType() == typeof(bool))
					FamilyManager.Set(familyParameter, (bool)xdataParameter._valueData ? 1 : 0);
				else if (xdataParameter.GetSystemType() == typeof(int))
					FamilyManager.Set(familyParameter, (int)xdataParameter._valueData);
				else if (xdataParameter.GetSystemType() == typeof(short))
					FamilyManager.Set(familyParameter, int.Parse(xdataParameter._valueData.ToString()));
			}
		}



		/// <summary>
		/// Sets the value of the parameter.
		/// </summary>
		/// <param name="xdataParameter">The xdata parameter.</param>
		/// <param name="familyParameter">The family parameter.</param>
		private void SetBuiltInParameterValue(XDataBuiltInParameter xdataParameter, Autodesk.Revit.DB.FamilyParameter familyParameter)
		{
			// Mirrors the XDataParameter overload, including the quote fallback that permanently
			// clears _asFormula on the built-in xdata object.
			if (xdataParameter._valueData == null || familyParameter == null)
				return;

			if (xdataParameter._asFormula && familyParameter.CanAssignFormula && !m_noUseFormulas)
			{
				var valueStr = xdataParameter.ToString();
				if (valueStr.Contains("\""))
				{
					xdataParameter._asFormula = false;
					// After _asFormula is cleared, this recursive call can only take the
					// plain-value path, so it recurses at most once.
					SetBuiltInParameterValue(xdataParameter, familyParameter);
					return;
				}

				if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
					valueStr = "\"" + valueStr + "\"";
				else if (familyParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
					valueStr = valueStr.Replace(",", ".");

				FamilyManager.SetFormula(familyParameter, valueStr);
				return;
			}

			if (familyParameter.CanAssignFormula)
				FamilyManager.SetFormula(familyParameter, null);

			// As with named parameters, values of an unlisted runtime type, for example long,
			// write nothing.
			if (xdataParameter.GetSystemType() == typeof(string))
				FamilyManager.Set(familyParameter, xdataParameter.ToString());
			else if (xdataParameter.GetSystemType() == typeof(double))
				FamilyManager.Set(familyParameter, (double)xdataParameter._valueData);
			else if (xdataParameter.GetSystemType() == typeof(bool))
				FamilyManager.Set(familyParameter, (bool)xdataParameter._valueData ? 1 : 0);
			else if (xdataParameter.GetSystemType() == typeof(int))
				FamilyManager.Set(familyParameter, (int)xdataParameter._valueData);
			else if (xdataParameter.GetSystemType() == typeof(short))
				FamilyManager.Set(familyParameter, int.Parse(xdataParameter._valueData.ToString()));
		}

	}
}
