using GARDENIA.Flexline.XData;
using System;
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// A collection of method for creating, writing and copy XData to a Revit Object.
	/// </summary>
	public class PartXDataSymbolController : PartXDataControllerBase
	{
		private Autodesk.Revit.DB.FamilyInstance m_familyInstance;
		private Autodesk.Revit.DB.FamilySymbol m_familySymbol;
		public Autodesk.Revit.DB.DefinitionFile SPDefinitionFile { get; set; }

		/// <summary>
		/// Gets or sets the family instance.
		/// </summary>
		/// <value>
		/// The family instance.
		/// </value>
		public Autodesk.Revit.DB.FamilyInstance FamilyInstance
		{
			get
			{
				return m_familyInstance;
			}
			set
			{
				m_familyInstance = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PartXDataSymbolController" /> class.
		/// </summary>
		/// <param name="familysymbol">The family symbol.</param>
		public PartXDataSymbolController(Autodesk.Revit.ApplicationServices.Application application, Autodesk.Revit.DB.FamilySymbol familysymbol)
		{
			// A null symbol is accepted; writes then find no parameters, and MainDocument stays
			// null.
			m_familySymbol = familysymbol;
			if (familysymbol != null)
				m_mainDocument = familysymbol.Document;
		}

		/// <summary>Writes the specified part xdata.</summary>
		/// <param name="partXData">The part xdata.</param>
		public void Write(PartXData partXData)
		{
			try
			{
				// The main document is filled in only when the caller has not set one, so a
				// document set by the caller is kept.
				if (partXData.WorkingDocument == null)
					partXData.WorkingDocument = m_mainDocument;

				XData xData = partXData.ToRvtXData();
				SetParameters(m_familySymbol, m_familyInstance, xData);
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Sets the type of the family part.
		/// </summary>
		/// <param name="familySymbol">The family symbol.</param>
		private void SetFamilyPartType(Autodesk.Revit.DB.FamilySymbol familySymbol)
		{
			if (familySymbol == null)
				return;
			var family = familySymbol.Family;
			if (family == null)
				return;
			var fcombiParam = RalneFen.Revit20xx.baseLess.GetParameter(family, Definitions.RevitBuiltInParameter.FLEX_FCOMBI);

			if (fcombiParam != null)
				fcombiParam.Set((int)RalneFen.RevitLayer.RvtInterface.PartToFamilyPartType(Part));

		}

		/// <summary>
		/// Writes each value to the type first and falls back to the placed instance when the type
		/// has no writable parameter with that name. Only the parameters written on the type are
		/// returned; built-in parameters are written on the type only.
		/// </summary>
		public Autodesk.Revit.DB.ParameterSet SetParameters(Autodesk.Revit.DB.FamilySymbol familySymbol, Autodesk.Revit.DB.FamilyInstance familyInstance, XData xData)
		{
			Autodesk.Revit.DB.ParameterSet paramset = new Autodesk.Revit.DB.ParameterSet();

			SetFamilyPartType(familySymbol);

			foreach (XDataParameterGroup xdataGroup in xData)
			{
				// set the parameters in the parameter group
				foreach (XDataSharedParameter xdataSharedParameter in xdataGroup._xdataSharedParameters)
				{
					Autodesk.Revit.DB.Parameter parameter = UpdateParameter(familySymbol, xdataSharedParameter);
					if (parameter != null)
					{
						paramset.Insert(parameter);
						// A value accepted by the type is not also written to the instance.
						continue;
					}

					if (familyInstance != null)
						parameter = UpdateParameter(familyInstance, xdataSharedParameter);
				}

				// set the parameters in the parameter group
				foreach (XDataParameter xdataParameter in xdataGroup)
				{
					Autodesk.Revit.DB.Parameter parameter = UpdateParameter(familySymbol, xdataParameter);

					if (parameter != null)
					{
						paramset.Insert(parameter);
						continue;
					}
					if (familyInstance != null)
						parameter = UpdateParameter(familyInstance, xdataParameter);
				}

				// set the parameters in the parameter group
				foreach (XDataBuiltInParameter xdataParameter in xdataGroup._xdataBuiltInParameters)
				{
					UpdateBuiltInParameter(familySymbol, xdataParameter);
				}
			}

			return paramset;
		}

		/// <summary>
		/// Updates the parameters.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="xdParameter">The xdata parameter.</param>
		/// <returns>The changed parameter.</returns>
		private Autodesk.Revit.DB.Parameter UpdateParameter(Autodesk.Revit.DB.Element element, XDataSharedParameter xdParameter)
		{
			if (element == null)
				return null;

			// Shared parameters are matched by their GUID, so the match works even when the
			// parameter is named differently in the element.
			var parameter = element.get_Parameter(xdParameter._externalDefinition.GUID);
			if (parameter == null)
				return null;

			if (SetParameterValue(xdParameter, parameter))
				return parameter;
			else
				return null;
		}

		/// <summary>
		/// Updates the parameters.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="xdParameter">The xdata parameter.</param>
		/// <returns>The changed parameter.</returns>
		private Autodesk.Revit.DB.Parameter UpdateParameter(Autodesk.Revit.DB.Element element, XDataParameter xdParameter)
		{
			if (element == null)
				return null;

			var parameter = RalneFen.RevitLayer.baseLess.GetParameter(element, xdParameter._key);
			if (parameter == null)
				return null;

			if (SetParameterValue(xdParameter, parameter))
				return parameter;
			else
				return null;
		}

		/// <summary>
		/// Updates the parameters.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="xdParameter">The xdata parameter.</param>
		/// <returns>The changed parameter.</returns>
		private Autodesk.Revit.DB.Parameter UpdateBuiltInParameter(Autodesk.Revit.DB.Element element, XDataBuiltInParameter xdParameter)
		{
			if (element == null)
				return null;

			var parameter = RalneFen.Revit20xx.baseLess.GetParameter(element, xdParameter._key);
			if (parameter == null)
				return null;

			if (SetParameterValue(xdParameter, parameter))
				return parameter;
			else
				return null;
		}

		/// <summary>
		/// Sets the value of the parameter.
		/// </summary>
		/// <param name="xdataParameter">The xdata parameter.</param>
		/// <param name="parameter">The parameter.</param>
		private bool SetParameterValue(XDataParameterBase xdataParameter, Autodesk.Revit.DB.Parameter parameter)
		{
			// Returns true only when Revit accepted the value; a read-only parameter, a null value
			// or an unsupported type gives false, which triggers the fallback to the instance.
			bool result = false;

			if (xdataParameter._valueData == null || parameter == null || parameter.IsReadOnly)
				return result;

			// string
			if (xdataParameter.GetSystemType() == typeof(string))
				result = parameter.Set(xdataParameter.ToString());
			// double
			else if (xdataParameter.GetSystemType() == typeof(double))
			{
				double value = (double)xdataParameter._valueData;
				result = parameter.Set(value);
			}
			// boolean
			else if (xdataParameter.GetSystemType() == typeof(bool))
				result = parameter.Set(((bool)xdataParameter._valueData ? 1 : 0));
			// integer
			else if (xdataParameter.GetSystemType() == typeof(int))
			{
				var value = (int)xdataParameter._valueData;
				// Only int values pass through unit conversion to internal units; double values
				// are written as they are.
				result = parameter.Set(Convert.ToInt32(RalneFen.Util.Unit.ConvertToAPI(Convert.ToDouble(value), parameter)));
			}
			else if (xdataParameter.GetSystemType() == typeof(short))
				result = parameter.Set(int.Parse(xdataParameter._valueData.ToString()));

			return result;
		}

	}
}
