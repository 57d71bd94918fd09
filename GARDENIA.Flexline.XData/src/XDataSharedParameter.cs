using Revit = Autodesk.Revit.DB;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// A shared parameter object.
	/// </summary>
	public class XDataSharedParameter : XDataParameterBase
	{
		//shared parameter definition
		public Revit.ExternalDefinition _externalDefinition;

        /// <summary>Initializes a new instance of the <see cref="XDataSharedParameter" /> class.</summary>
        /// <param name="externalDefinition">The external definition.</param>
        /// <param name="valueData">The value data.</param>
        /// <param name="isInstance">if set to <c>true</c> instance.</param>
        /// <param name="asFormula">if set to <c>true</c> asformula.</param>
        public XDataSharedParameter(Revit.ExternalDefinition externalDefinition, object valueData, bool isInstance, bool asFormula)
		{
			_externalDefinition = externalDefinition;
			// The type is derived from the definition rather than passed in, so it always matches
			// the shared parameter.
			_parameterType = RalneFen.Revit20xx.baseLess.GetParameterType(externalDefinition);
			_valueData = valueData;
			_isInstance = isInstance;
			_asFormula = asFormula;
		}

    }
}
