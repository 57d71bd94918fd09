/*
 * Holds one named parameter value; its string key identifies the parameter by name and keys the
 * group's keyed collection, so re-adding a key replaces the entry.
 */
using Definitions = RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
	public class XDataParameter : XDataParameterBase
	{


		public string _key = "";


		public XDataParameter(string key, object valueData, Definitions.RevitParameterType parameterType, bool isInstance, bool asFormula)
		{
			_key = key;
			_valueData = valueData;
			_parameterType = parameterType;
			_isInstance = isInstance;
			_asFormula = asFormula;

		}
	}
}
