/*
 * Holds one value meant for a Revit built-in parameter, keyed by its enum; the family controller
 * only updates such parameters and never creates them.
 */
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	public class XDataBuiltInParameter : XDataParameterBase
	{
		public Definitions.RevitBuiltInParameter _key = Definitions.RevitBuiltInParameter.INVALID;

		public XDataBuiltInParameter(Definitions.RevitBuiltInParameter key, object valueData, Definitions.RevitParameterType parameterType,
			bool isInstance, bool asFormula)
		{
			_key = key;
			_valueData = valueData;
			_parameterType = parameterType;
			_isInstance = isInstance;
			_asFormula = asFormula;
		}
	}
}
