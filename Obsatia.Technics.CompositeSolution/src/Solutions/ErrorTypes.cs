/*
 * Enumerations for classifying material and fitting errors. FittingErrorType's first member is
 * NoError, so its default value means no error.
 */
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;


using Obsatia.Technics.CompositeSolution.Decision;
using DecisionModel;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    public enum MaterialErrorType
    {
        NotMapped
    }

    public enum FittingErrorType
    {
        NoError,
        NoDimension,
        DimensionNotMapped,
        NoConnectorDimension,
        NoReplacementFound,
        GeneralReplacement,
        ReplacementGeneral,
        NotFound
    }
}
