/*
 * Translates one value of the program's RevitBuiltInParameter enum into the ForgeTypeId that Revit
 * 2022's ParameterTypeId class exposes for it, through one static method built as a long chain of
 * equality tests. Control enters at the top and compares the input against one enum member per
 * branch. It leaves at the first match with that member's identifier, or falls through to the end
 * with null. No state is kept between calls and nothing is written, so calls need no order and
 * repeated calls with the same input give the same answer. Many identifiers are the enum name
 * rewritten in Pascal case, e.g. ALTERNATE_UNITS_PREFIX becomes AlternateUnitsPrefix, but others
 * differ, so each pairing must be read from its branch rather than derived.
 */
using Autodesk.Revit.DB;

namespace RalneFen.Revit2022
{
    /// <summary>
    /// Maps the program's own RevitBuiltInParameter values to Revit 2022 ParameterTypeId
    /// identifiers. Only members whose names begin with A through F are handled here.
    /// </summary>
    internal class ParameterHelper
    {
        /// <summary>
        /// Returns the ParameterTypeId for a known member and null for any other value, including
        /// members outside A through F. Callers must check for null before reading or writing a
        /// parameter. Each branch returns at once, so the order of the checks has no effect on the
        /// result.
        /// </summary>
        internal static ForgeTypeId GetForgeTypeId_Part_A_F(RalneFen.Definitions.RevitBuiltInParameter builtInParameter)
        {
            // Stays null unless a branch below matches, so the final return yields null for an
            // unmatched value.
            ForgeTypeId forgeTypeId = null;
            // Each test uses the enum == operator, which compares underlying numeric values. If
            // two RevitBuiltInParameter members ever shared a value, the first branch naming
            // either would answer for both. A value cast from an integer that names no member
            // matches nothing and ends as null. This first branch already departs from the naming
            // pattern: the enum name has no PARAM segment, yet the identifier
            // ActualMaxRidgeHeightParam ends in Param, so the pairing has to be copied rather than
            // derived.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ACTUAL_MAX_RIDGE_HEIGHT)
            {
                forgeTypeId = ParameterTypeId.ActualMaxRidgeHeightParam;
                // Returning inside the branch ends the search at the first match. Every branch
                // below has the same assign-then-return shape, so the variable never carries a
                // value from one branch into another.
                return forgeTypeId;
            }
            // The ALIGNMENT_STATION members follow the plain rule: split on underscores,
            // capitalise the first letter of each segment, lower the rest, and join. Traced for
            // ALIGNMENT_STATION_LABEL_DISTANCE: Alignment + Station + Label + Distance gives
            // AlignmentStationLabelDistance. A short segment such as IND is treated the same way
            // and becomes Ind.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelDistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_INCLUDE_STATION)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelIncludeStation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_IND_STATION)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelIndStation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_SET_END_STATION)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelSetEndStation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_SET_INTERVAL)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelSetInterval;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_SET_OFFSET)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelSetOffset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_SET_START_STATION)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelSetStartStation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_LABEL_STATION_VALUE)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationLabelStationValue;
                return forgeTypeId;
            }
            // PREFIX and SUFFIX close the ALIGNMENT_STATION group. They have no LABEL segment in
            // either name, AlignmentStationPrefix and AlignmentStationSuffix, so a search for
            // AlignmentStationLabel will not find them.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_PREFIX)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationPrefix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALIGNMENT_STATION_SUFFIX)
            {
                forgeTypeId = ParameterTypeId.AlignmentStationSuffix;
                return forgeTypeId;
            }
            // ALL_GRID_ROTATION_FOR_DIVISION_RULE keeps every segment, including the short FOR,
            // and gives AllGridRotationForDivisionRule. Its place ahead of the ALL_MODEL branches
            // only helps reading, because branch order does not change results.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_GRID_ROTATION_FOR_DIVISION_RULE)
            {
                forgeTypeId = ParameterTypeId.AllGridRotationForDivisionRule;
                return forgeTypeId;
            }
            // The ALL_MODEL members pair with AllModel identifiers segment for segment, for
            // example ALL_MODEL_INSTANCE_COMMENTS to AllModelInstanceComments. The one member that
            // breaks the pattern has its own note just below.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_DESCRIPTION)
            {
                forgeTypeId = ParameterTypeId.AllModelDescription;
                return forgeTypeId;
            }
            // This member does not follow the naming pattern: ALL_MODEL_FAMILY_NAME maps to
            // SymbolFamilyNameParam rather than to an AllModel identifier.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_FAMILY_NAME)
            {
                forgeTypeId = ParameterTypeId.SymbolFamilyNameParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_IMAGE)
            {
                forgeTypeId = ParameterTypeId.AllModelImage;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS)
            {
                forgeTypeId = ParameterTypeId.AllModelInstanceComments;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_MANUFACTURER)
            {
                forgeTypeId = ParameterTypeId.AllModelManufacturer;
                return forgeTypeId;
            }
            // ALL_MODEL_MODEL repeats MODEL, and the identifier keeps both copies as
            // AllModelModel. No segment is merged or dropped when it repeats the one before it.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_MODEL)
            {
                forgeTypeId = ParameterTypeId.AllModelModel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_TYPE_COMMENTS)
            {
                forgeTypeId = ParameterTypeId.AllModelTypeComments;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_TYPE_IMAGE)
            {
                forgeTypeId = ParameterTypeId.AllModelTypeImage;
                return forgeTypeId;
            }
            // ALL_MODEL_TYPE_MARK maps to AllModelTypeMark, which differs from the identifier
            // that ELEM_FAMILY_AND_TYPE_PARAM returns further down. Each of the two inputs
            // therefore gives its own output.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_TYPE_MARK)
            {
                forgeTypeId = ParameterTypeId.AllModelTypeMark;
                return forgeTypeId;
            }
            // An all-capital segment is lowered after its first letter, so URL becomes Url and the
            // identifier is AllModelUrl, not AllModelURL.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALL_MODEL_URL)
            {
                forgeTypeId = ParameterTypeId.AllModelUrl;
                return forgeTypeId;
            }
            // This pairing cannot be derived. AUTOEMBED is a single enum segment, which the plain
            // rule would turn into Allowautoembed, yet the identifier splits it as AllowAutoEmbed.
            // Keep the pairing as written if the branch is moved or copied.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALLOW_AUTOEMBED)
            {
                forgeTypeId = ParameterTypeId.AllowAutoEmbed;
                return forgeTypeId;
            }
            // The three ALTERNATE_UNITS members share their first two segments. The bare member
            // and its PREFIX and SUFFIX variants each need their own branch, because an
            // exact-match test gives a shared leading part no special meaning.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALTERNATE_UNITS)
            {
                forgeTypeId = ParameterTypeId.AlternateUnits;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALTERNATE_UNITS_PREFIX)
            {
                forgeTypeId = ParameterTypeId.AlternateUnitsPrefix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALTERNATE_UNITS_SUFFIX)
            {
                forgeTypeId = ParameterTypeId.AlternateUnitsSuffix;
                return forgeTypeId;
            }
            // ALWAYS_ZERO_LENGTH follows the plain rule and gives AlwaysZeroLength. Nothing in its
            // name is abbreviated or merged.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ALWAYS_ZERO_LENGTH)
            {
                forgeTypeId = ParameterTypeId.AlwaysZeroLength;
                return forgeTypeId;
            }
            // ANALYTIC_CONSTRUCTION, without AL, is a separate prefix from the ANALYTICAL members
            // that follow, and each keeps its own spelling in the identifier. TYPEID is one
            // segment, so the identifier ends in Typeid with a lower-case i:
            // AnalyticConstructionGbxmlTypeid.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTIC_CONSTRUCTION_GBXML_TYPEID)
            {
                forgeTypeId = ParameterTypeId.AnalyticConstructionGbxmlTypeid;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTIC_CONSTRUCTION_LOOKUP_TABLE)
            {
                forgeTypeId = ParameterTypeId.AnalyticConstructionLookupTable;
                return forgeTypeId;
            }
            // The first ANALYTICAL run follows the plain rule. For example,
            // ANALYTICAL_DEFINE_THERMAL_PROPERTIES_BY gives AnalyticalDefineThermalPropertiesBy,
            // with the trailing BY kept as its own capitalised word.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_ABSORPTANCE)
            {
                forgeTypeId = ParameterTypeId.AnalyticalAbsorptance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_DEFINE_THERMAL_PROPERTIES_BY)
            {
                forgeTypeId = ParameterTypeId.AnalyticalDefineThermalPropertiesBy;
                return forgeTypeId;
            }
            // ANALYTICAL_GEOMETRY_IS_VALID keeps the short IS as a word,
            // AnalyticalGeometryIsValid. The same treatment of IS appears in the CURVE_IS and
            // ELEM_IS branches further down.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_GEOMETRY_IS_VALID)
            {
                forgeTypeId = ParameterTypeId.AnalyticalGeometryIsValid;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_HEAT_TRANSFER_COEFFICIENT)
            {
                forgeTypeId = ParameterTypeId.AnalyticalHeatTransferCoefficient;
                return forgeTypeId;
            }
            // The LINK_RELEASE branches form a ROTATION set and a TRANSLATION set of three axes
            // each. A single-letter segment such as X is already a capital, so
            // ANALYTICAL_LINK_RELEASE_ROTATION_X gives AnalyticalLinkReleaseRotationX. Each axis
            // has its own branch, and no branch stands in for another.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_LINK_RELEASE_ROTATION_X)
            {
                forgeTypeId = ParameterTypeId.AnalyticalLinkReleaseRotationX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_LINK_RELEASE_ROTATION_Y)
            {
                forgeTypeId = ParameterTypeId.AnalyticalLinkReleaseRotationY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_LINK_RELEASE_ROTATION_Z)
            {
                forgeTypeId = ParameterTypeId.AnalyticalLinkReleaseRotationZ;
                return forgeTypeId;
            }
            // The TRANSLATION axes mirror the ROTATION axes above, with TRANSLATION in place of
            // ROTATION in both names, e.g. AnalyticalLinkReleaseTranslationX.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_LINK_RELEASE_TRANSLATION_X)
            {
                forgeTypeId = ParameterTypeId.AnalyticalLinkReleaseTranslationX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_LINK_RELEASE_TRANSLATION_Y)
            {
                forgeTypeId = ParameterTypeId.AnalyticalLinkReleaseTranslationY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_LINK_RELEASE_TRANSLATION_Z)
            {
                forgeTypeId = ParameterTypeId.AnalyticalLinkReleaseTranslationZ;
                return forgeTypeId;
            }
            // ALL_NONZERO departs from the plain rule. NONZERO would become Nonzero, but the
            // identifier is AnalyticalMemberForceEndAllNonZero with a capital Z. The START
            // counterpart further down has the same form.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_END_ALL_NONZERO)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceEndAllNonZero;
                return forgeTypeId;
            }
            // The six END component branches use two-letter segments FX, FY, FZ, MX, MY and MZ.
            // Each becomes one capitalised word, FX to Fx and MZ to Mz, so the identifiers read
            // AnalyticalMemberForceEndFx through AnalyticalMemberForceEndMz.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_END_FX)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceEndFx;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_END_FY)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceEndFy;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_END_FZ)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceEndFz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_END_MX)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceEndMx;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_END_MY)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceEndMy;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_END_MZ)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceEndMz;
                return forgeTypeId;
            }
            // The START branches mirror the END block member for member, with START in place of
            // END in both names, including the NonZero spelling of the first one.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_START_ALL_NONZERO)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceStartAllNonZero;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_START_FX)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceStartFx;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_START_FY)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceStartFy;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_START_FZ)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceStartFz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_START_MX)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceStartMx;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_START_MY)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceStartMy;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MEMBER_FORCE_START_MZ)
            {
                forgeTypeId = ParameterTypeId.AnalyticalMemberForceStartMz;
                return forgeTypeId;
            }
            // The ANALYTICAL_MODEL block is the longest run that shares one prefix, and its names
            // follow the plain rule. Traced for ANALYTICAL_MODEL_COLUMN_BASE_EXTENSION: Analytical
            // + Model + Column + Base + Extension gives AnalyticalModelColumnBaseExtension.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_AREA)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelArea;
                return forgeTypeId;
            }
            // ALIGNMENT_METHOD appears under BASE, END, FLOOR, SKETCH, START, TOP and WALL, and
            // each is a separate member with a separate identifier, such as
            // AnalyticalModelBaseAlignmentMethod. Matching one of them never matches another.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_BASE_ALIGNMENT_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelBaseAlignmentMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_BASE_EXTENSION_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelBaseExtensionMethod;
                return forgeTypeId;
            }
            // A lone axis letter keeps its capital and runs into the next word, so
            // ANALYTICAL_MODEL_BASE_Y_PROJECTION becomes AnalyticalModelBaseYProjection. The END,
            // START and TOP projection branches below have the same shape.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_BASE_Y_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelBaseYProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_BASE_Z_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelBaseZProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_CODE_CHECKING)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelCodeChecking;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_COLUMN_BASE_EXTENSION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelColumnBaseExtension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_COLUMN_TOP_EXTENSION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelColumnTopExtension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_END_ALIGNMENT_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelEndAlignmentMethod;
                return forgeTypeId;
            }
            // PROJECTION_ORTHOGONAL occurs here for END and, further down, for START. In both it
            // becomes ProjectionOrthogonal after the position word, e.g.
            // AnalyticalModelEndProjectionOrthogonal.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_END_PROJECTION_ORTHOGONAL)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelEndProjectionOrthogonal;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_END_Y_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelEndYProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_END_Z_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelEndZProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_FLOOR_ALIGNMENT_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelFloorAlignmentMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_FLOOR_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelFloorProjection;
                return forgeTypeId;
            }
            // The MARK members each map to their own AnalyticalModel...Mark identifier. These are
            // FOUNDATIONS here and NODES, STICK_ELEMENTS and SURFACE_ELEMENTS further down.
            // STICK_ELEMENTS gives StickElements as two words.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_FOUNDATIONS_MARK)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelFoundationsMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_LENGTH)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelLength;
                return forgeTypeId;
            }
            // ANALYTICAL_MODEL_MANUALLY_ADJUSTED follows the plain rule and gives
            // AnalyticalModelManuallyAdjusted.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_MANUALLY_ADJUSTED)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelManuallyAdjusted;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_NODES_MARK)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelNodesMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_PERIMETER)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelPerimeter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_PHYSICAL_TYPE)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelPhysicalType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_ROTATION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelRotation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_SKETCH_ALIGNMENT_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelSketchAlignmentMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_SKETCH_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelSketchProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_START_ALIGNMENT_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelStartAlignmentMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_START_PROJECTION_ORTHOGONAL)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelStartProjectionOrthogonal;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_START_Y_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelStartYProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_START_Z_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelStartZProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_STICK_ELEMENTS_MARK)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelStickElementsMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_SURFACE_ELEMENTS_MARK)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelSurfaceElementsMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_TOP_ALIGNMENT_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelTopAlignmentMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_TOP_EXTENSION_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelTopExtensionMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_TOP_Y_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelTopYProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_TOP_Z_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelTopZProjection;
                return forgeTypeId;
            }
            // The WALL branches come in four forms: ALIGNMENT_METHOD, BASE_PROJECTION, PROJECTION
            // and TOP_PROJECTION. The bare WALL_PROJECTION is its own member and does not catch
            // the BASE or TOP forms.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_WALL_ALIGNMENT_METHOD)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelWallAlignmentMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_WALL_BASE_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelWallBaseProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_WALL_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelWallProjection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_MODEL_WALL_TOP_PROJECTION)
            {
                forgeTypeId = ParameterTypeId.AnalyticalModelWallTopProjection;
                return forgeTypeId;
            }
            // After the ANALYTICAL_MODEL block the chain returns to ANALYTICAL members with
            // shorter names. ROUGHNESS through VISUAL_LIGHT_TRANSMITTANCE all follow the plain
            // rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_ROUGHNESS)
            {
                forgeTypeId = ParameterTypeId.AnalyticalRoughness;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_SOLAR_HEAT_GAIN_COEFFICIENT)
            {
                forgeTypeId = ParameterTypeId.AnalyticalSolarHeatGainCoefficient;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_THERMAL_MASS)
            {
                forgeTypeId = ParameterTypeId.AnalyticalThermalMass;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_THERMAL_RESISTANCE)
            {
                forgeTypeId = ParameterTypeId.AnalyticalThermalResistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANALYTICAL_VISUAL_LIGHT_TRANSMITTANCE)
            {
                forgeTypeId = ParameterTypeId.AnalyticalVisualLightTransmittance;
                return forgeTypeId;
            }
            // The ANYCATEGORY_FILL_PATTERN_ID names map to the AnyPatternIdParam identifiers,
            // whose names differ from the enum names.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANYCATEGORY_FILL_PATTERN_ID)
            {
                forgeTypeId = ParameterTypeId.AnyPatternIdParam;
                return forgeTypeId;
            }
            // The NONNULL member maps to the NoNo variant of the identifier.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ANYCATEGORY_FILL_PATTERN_ID_NONNULL)
            {
                forgeTypeId = ParameterTypeId.AnyPatternIdParamNoNo;
                return forgeTypeId;
            }
            // The ARC branches start the AR names. ARC_LEADER_PARAM keeps its PARAM segment as
            // Param, unlike ARROWHEAD_TYPE_PARAM further down, which loses it.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARC_CENTER_MARK)
            {
                forgeTypeId = ParameterTypeId.ArcCenterMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARC_LEADER_PARAM)
            {
                forgeTypeId = ParameterTypeId.ArcLeaderParam;
                return forgeTypeId;
            }
            // Abbreviated segments are kept as written rather than expanded: CNTR and MRK become
            // Cntr and Mrk, giving ArcWallCntrMrkVisible.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARC_WALL_CNTR_MRK_VISIBLE)
            {
                forgeTypeId = ParameterTypeId.ArcWallCntrMrkVisible;
                return forgeTypeId;
            }
            // AREA_TYPE and AREA_TYPE_TEXT are separate members and need separate tests, because
            // matching is exact and AREA_TYPE never catches AREA_TYPE_TEXT. AREA_SCHEME_ID and
            // AREA_SCHEME_NAME are likewise distinct.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AREA_SCHEME_ID)
            {
                forgeTypeId = ParameterTypeId.AreaSchemeId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AREA_SCHEME_NAME)
            {
                forgeTypeId = ParameterTypeId.AreaSchemeName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AREA_TYPE)
            {
                forgeTypeId = ParameterTypeId.AreaType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AREA_TYPE_TEXT)
            {
                forgeTypeId = ParameterTypeId.AreaTypeText;
                return forgeTypeId;
            }
            // The ARROW members come before ARROWHEAD. ARROW_TYPE and ARROWHEAD_TYPE_PARAM are
            // different members and return different identifiers, ArrowType and ArrowheadType.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARROW_CENTERED)
            {
                forgeTypeId = ParameterTypeId.ArrowCentered;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARROW_CLOSED)
            {
                forgeTypeId = ParameterTypeId.ArrowClosed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARROW_FILLED)
            {
                forgeTypeId = ParameterTypeId.ArrowFilled;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARROW_SIZE)
            {
                forgeTypeId = ParameterTypeId.ArrowSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARROW_TYPE)
            {
                forgeTypeId = ParameterTypeId.ArrowType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARROWHEAD_END_AT_RISER)
            {
                forgeTypeId = ParameterTypeId.ArrowheadEndAtRiser;
                return forgeTypeId;
            }
            // This pairing drops the last segment: ARROWHEAD_TYPE_PARAM maps to ArrowheadType, not
            // ArrowheadTypeParam. Copy it as written rather than deriving it.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ARROWHEAD_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ArrowheadType;
                return forgeTypeId;
            }
            // The ASSEMBLY, ASSIGN and ASSOCIATED branches follow the plain rule.
            // ASSOCIATED_LEVEL_OFFSET gives AssociatedLevelOffset and has its own test, separate
            // from ASSOCIATED_LEVEL.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ASSEMBLY_NAME)
            {
                forgeTypeId = ParameterTypeId.AssemblyName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ASSEMBLY_NAMING_CATEGORY)
            {
                forgeTypeId = ParameterTypeId.AssemblyNamingCategory;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ASSEMBLY_PRECAST_FREEZE)
            {
                forgeTypeId = ParameterTypeId.AssemblyPrecastFreeze;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ASSIGN_TEMPLATE_ON_VIEW_CREATION)
            {
                forgeTypeId = ParameterTypeId.AssignTemplateOnViewCreation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ASSOCIATED_LEVEL)
            {
                forgeTypeId = ParameterTypeId.AssociatedLevel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ASSOCIATED_LEVEL_OFFSET)
            {
                forgeTypeId = ParameterTypeId.AssociatedLevelOffset;
                return forgeTypeId;
            }
            // AUTO_JOIN_CONDITION and its WALL variant are separate exact matches. AUTO_PANEL
            // further down has the same pairing of a bare member and a WALL member.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_JOIN_CONDITION)
            {
                forgeTypeId = ParameterTypeId.AutoJoinCondition;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_JOIN_CONDITION_WALL)
            {
                forgeTypeId = ParameterTypeId.AutoJoinConditionWall;
                return forgeTypeId;
            }
            // AUTO_MULLION names carry a digit fused to a word, as in BORDER1_GRID1, and the digit
            // stays with its segment. Traced: Auto + Mullion + Border1 + Grid1 gives
            // AutoMullionBorder1Grid1. The block covers BORDER1, BORDER2 and INTERIOR, each with
            // GRID1, GRID2, HORIZ and VERT, twelve branches in all.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER1_GRID1)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder1Grid1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER1_GRID2)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder1Grid2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER1_HORIZ)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder1Horiz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER1_VERT)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder1Vert;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER2_GRID1)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder2Grid1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER2_GRID2)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder2Grid2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER2_HORIZ)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder2Horiz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_BORDER2_VERT)
            {
                forgeTypeId = ParameterTypeId.AutoMullionBorder2Vert;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_INTERIOR_GRID1)
            {
                forgeTypeId = ParameterTypeId.AutoMullionInteriorGrid1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_INTERIOR_GRID2)
            {
                forgeTypeId = ParameterTypeId.AutoMullionInteriorGrid2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_INTERIOR_HORIZ)
            {
                forgeTypeId = ParameterTypeId.AutoMullionInteriorHoriz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_MULLION_INTERIOR_VERT)
            {
                forgeTypeId = ParameterTypeId.AutoMullionInteriorVert;
                return forgeTypeId;
            }
            // AUTO_PANEL and AUTO_PANEL_WALL end the AUTO names. They map to AutoPanel and
            // AutoPanelWall.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_PANEL)
            {
                forgeTypeId = ParameterTypeId.AutoPanel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.AUTO_PANEL_WALL)
            {
                forgeTypeId = ParameterTypeId.AutoPanelWall;
                return forgeTypeId;
            }
            // Pattern id and color members in this block map to identifiers that end in Param,
            // although the enum names do not.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BACKGROUND_DRAFT_PATTERN_ID)
            {
                forgeTypeId = ParameterTypeId.BackgroundDraftPatternIdParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BACKGROUND_PATTERN_COLOR)
            {
                forgeTypeId = ParameterTypeId.BackgroundPatternColorParam;
                return forgeTypeId;
            }
            // BASELINE_DIM_OFFSET follows the plain rule and gives BaselineDimOffset. Unlike the
            // BACKGROUND members just above, no Param is added.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BASELINE_DIM_OFFSET)
            {
                forgeTypeId = ParameterTypeId.BaselineDimOffset;
                return forgeTypeId;
            }
            // The BASEPOINT members keep their PARAM suffix. Compound segments such as EASTWEST
            // and NORTHSOUTH each become one word, Eastwest and Northsouth, not EastWest or
            // NorthSouth.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BASEPOINT_ANGLETON_PARAM)
            {
                forgeTypeId = ParameterTypeId.BasepointAngletonParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BASEPOINT_EASTWEST_PARAM)
            {
                forgeTypeId = ParameterTypeId.BasepointEastwestParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BASEPOINT_ELEVATION_PARAM)
            {
                forgeTypeId = ParameterTypeId.BasepointElevationParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BASEPOINT_LATITUDE_PARAM)
            {
                forgeTypeId = ParameterTypeId.BasepointLatitudeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BASEPOINT_LONGITUDE_PARAM)
            {
                forgeTypeId = ParameterTypeId.BasepointLongitudeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.BasepointNorthsouthParam;
                return forgeTypeId;
            }
            // This pairing cannot be derived. HJUSTIFICATION is one enum segment, which the plain
            // rule would turn into Hjustification, but the identifier splits it as
            // BeamHJustification. BEAM_VJUSTIFICATION and its OTHER_VALUE variant below split in
            // the same way.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BEAM_HJUSTIFICATION)
            {
                forgeTypeId = ParameterTypeId.BeamHJustification;
                return forgeTypeId;
            }
            // A segment that mixes a digit and a letter is lowered after its first character, so
            // 3D becomes 3d and BEAM_SYSTEM_3D_PARAM gives BeamSystem3dParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BEAM_SYSTEM_3D_PARAM)
            {
                forgeTypeId = ParameterTypeId.BeamSystem3dParam;
                return forgeTypeId;
            }
            // Here PARAM sits in the middle of the name and stays as Param, giving
            // BeamSystemTagInstParamAngle. The LEFT and RIGHT tag branches keep it in the same
            // position.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BEAM_SYSTEM_TAG_INST_PARAM_ANGLE)
            {
                forgeTypeId = ParameterTypeId.BeamSystemTagInstParamAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BEAM_SYSTEM_TAG_PARAM_LEFT)
            {
                forgeTypeId = ParameterTypeId.BeamSystemTagParamLeft;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BEAM_SYSTEM_TAG_PARAM_RIGHT)
            {
                forgeTypeId = ParameterTypeId.BeamSystemTagParamRight;
                return forgeTypeId;
            }
            // BEAM_VJUSTIFICATION and BEAM_VJUSTIFICATION_OTHER_VALUE both use the split
            // VJustification form. The OTHER_VALUE member is its own exact match and returns
            // BeamVJustificationOtherValue.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BEAM_VJUSTIFICATION)
            {
                forgeTypeId = ParameterTypeId.BeamVJustification;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BEAM_VJUSTIFICATION_OTHER_VALUE)
            {
                forgeTypeId = ParameterTypeId.BeamVJustificationOtherValue;
                return forgeTypeId;
            }
            // The BENT_FABRIC branches follow the plain rule.
            // BENT_FABRIC_PARAM_LONGITUDINAL_CUT_LENGTH keeps PARAM as a middle word, giving
            // BentFabricParamLongitudinalCutLength.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BENT_FABRIC_PARAM_BEND_DIRECTION)
            {
                forgeTypeId = ParameterTypeId.BentFabricParamBendDirection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BENT_FABRIC_PARAM_LONGITUDINAL_CUT_LENGTH)
            {
                forgeTypeId = ParameterTypeId.BentFabricParamLongitudinalCutLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BENT_FABRIC_PARAM_STRAIGHT_WIRES_LOCATION)
            {
                forgeTypeId = ParameterTypeId.BentFabricParamStraightWiresLocation;
                return forgeTypeId;
            }
            // BLEND_END_PARAM and BLEND_START_PARAM map to BlendEndParam and BlendStartParam. END
            // is tested before START here, but either order gives the same results.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BLEND_END_PARAM)
            {
                forgeTypeId = ParameterTypeId.BlendEndParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BLEND_START_PARAM)
            {
                forgeTypeId = ParameterTypeId.BlendStartParam;
                return forgeTypeId;
            }
            // The BOUNDARY block is long and regular. Its axis branches come in threes, X, Y and
            // Z, under AREA_RESTRAINT, DIRECTION, DIRECTION_ROT, RESTRAINT and RESTRAINT_ROT.
            // LINEAR_RESTRAINT has X, Y and Z, but its ROT form is tested for X only.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_AREA_RESTRAINT_X)
            {
                forgeTypeId = ParameterTypeId.BoundaryAreaRestraintX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_AREA_RESTRAINT_Y)
            {
                forgeTypeId = ParameterTypeId.BoundaryAreaRestraintY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_AREA_RESTRAINT_Z)
            {
                forgeTypeId = ParameterTypeId.BoundaryAreaRestraintZ;
                return forgeTypeId;
            }
            // BOUNDARY_BEARING and the BOUNDARY_CONDITIONS members use whole words. IS_EXT gives
            // IsExt, so the identifier is BoundaryConditionsIsExt.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_BEARING)
            {
                forgeTypeId = ParameterTypeId.BoundaryBearing;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_CONDITIONS_IS_EXT)
            {
                forgeTypeId = ParameterTypeId.BoundaryConditionsIsExt;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_CONDITIONS_TYPE)
            {
                forgeTypeId = ParameterTypeId.BoundaryConditionsType;
                return forgeTypeId;
            }
            // The ROT abbreviation is kept as Rot, so DIRECTION_ROT_X gives BoundaryDirectionRotX.
            // The BOUNDARY_X_ROTATION branches further down spell ROTATION in full, and the two
            // spellings are different members.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_DIRECTION_ROT_X)
            {
                forgeTypeId = ParameterTypeId.BoundaryDirectionRotX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_DIRECTION_ROT_Y)
            {
                forgeTypeId = ParameterTypeId.BoundaryDirectionRotY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_DIRECTION_ROT_Z)
            {
                forgeTypeId = ParameterTypeId.BoundaryDirectionRotZ;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_DIRECTION_X)
            {
                forgeTypeId = ParameterTypeId.BoundaryDirectionX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_DIRECTION_Y)
            {
                forgeTypeId = ParameterTypeId.BoundaryDirectionY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_DIRECTION_Z)
            {
                forgeTypeId = ParameterTypeId.BoundaryDirectionZ;
                return forgeTypeId;
            }
            // BOUNDARY_DISTANCE and, later, BOUNDARY_RADIUS are single-word tails that give
            // BoundaryDistance and BoundaryRadius.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.BoundaryDistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_LINEAR_RESTRAINT_ROT_X)
            {
                forgeTypeId = ParameterTypeId.BoundaryLinearRestraintRotX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_LINEAR_RESTRAINT_X)
            {
                forgeTypeId = ParameterTypeId.BoundaryLinearRestraintX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_LINEAR_RESTRAINT_Y)
            {
                forgeTypeId = ParameterTypeId.BoundaryLinearRestraintY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_LINEAR_RESTRAINT_Z)
            {
                forgeTypeId = ParameterTypeId.BoundaryLinearRestraintZ;
                return forgeTypeId;
            }
            // BOUNDARY_PARAM_PRESET and its AREA and LINEAR variants are three separate members
            // with three separate identifiers. PARAM is a middle word here, giving
            // BoundaryParamPresetArea.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_PARAM_PRESET)
            {
                forgeTypeId = ParameterTypeId.BoundaryParamPreset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_PARAM_PRESET_AREA)
            {
                forgeTypeId = ParameterTypeId.BoundaryParamPresetArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_PARAM_PRESET_LINEAR)
            {
                forgeTypeId = ParameterTypeId.BoundaryParamPresetLinear;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_RADIUS)
            {
                forgeTypeId = ParameterTypeId.BoundaryRadius;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_RESTRAINT_ROT_X)
            {
                forgeTypeId = ParameterTypeId.BoundaryRestraintRotX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_RESTRAINT_ROT_Y)
            {
                forgeTypeId = ParameterTypeId.BoundaryRestraintRotY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_RESTRAINT_ROT_Z)
            {
                forgeTypeId = ParameterTypeId.BoundaryRestraintRotZ;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_RESTRAINT_X)
            {
                forgeTypeId = ParameterTypeId.BoundaryRestraintX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_RESTRAINT_Y)
            {
                forgeTypeId = ParameterTypeId.BoundaryRestraintY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_RESTRAINT_Z)
            {
                forgeTypeId = ParameterTypeId.BoundaryRestraintZ;
                return forgeTypeId;
            }
            // These branches put the axis letter before the quantity: BOUNDARY_X_ROTATION_FIXED
            // gives BoundaryXRotationFixed. Each axis has ROTATION and TRANSLATION, each with
            // FIXED and SPRING, so four branches per axis and twelve in all.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_X_ROTATION_FIXED)
            {
                forgeTypeId = ParameterTypeId.BoundaryXRotationFixed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_X_ROTATION_SPRING)
            {
                forgeTypeId = ParameterTypeId.BoundaryXRotationSpring;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_X_TRANSLATION_FIXED)
            {
                forgeTypeId = ParameterTypeId.BoundaryXTranslationFixed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_X_TRANSLATION_SPRING)
            {
                forgeTypeId = ParameterTypeId.BoundaryXTranslationSpring;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Y_ROTATION_FIXED)
            {
                forgeTypeId = ParameterTypeId.BoundaryYRotationFixed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Y_ROTATION_SPRING)
            {
                forgeTypeId = ParameterTypeId.BoundaryYRotationSpring;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Y_TRANSLATION_FIXED)
            {
                forgeTypeId = ParameterTypeId.BoundaryYTranslationFixed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Y_TRANSLATION_SPRING)
            {
                forgeTypeId = ParameterTypeId.BoundaryYTranslationSpring;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Z_ROTATION_FIXED)
            {
                forgeTypeId = ParameterTypeId.BoundaryZRotationFixed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Z_ROTATION_SPRING)
            {
                forgeTypeId = ParameterTypeId.BoundaryZRotationSpring;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Z_TRANSLATION_FIXED)
            {
                forgeTypeId = ParameterTypeId.BoundaryZTranslationFixed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BOUNDARY_Z_TRANSLATION_SPRING)
            {
                forgeTypeId = ParameterTypeId.BoundaryZTranslationSpring;
                return forgeTypeId;
            }
            // BR_ORG keeps its two short segments as Br and Org, giving BrOrgFilter and
            // BrOrgFolders.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BR_ORG_FILTER)
            {
                forgeTypeId = ParameterTypeId.BrOrgFilter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BR_ORG_FOLDERS)
            {
                forgeTypeId = ParameterTypeId.BrOrgFolders;
                return forgeTypeId;
            }
            // The BUILDING names keep their PARAM suffixes. BUILDING_CURVE_GSTYLE_PLUS_INVISIBLE
            // traces to Building + Curve + Gstyle + Plus + Invisible, and BUILDING_CURVE_GSTYLE is
            // tested separately.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILDING_CLOSING_TIME_PARAM)
            {
                forgeTypeId = ParameterTypeId.BuildingClosingTimeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILDING_CURVE_GSTYLE)
            {
                forgeTypeId = ParameterTypeId.BuildingCurveGstyle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILDING_CURVE_GSTYLE_PLUS_INVISIBLE)
            {
                forgeTypeId = ParameterTypeId.BuildingCurveGstylePlusInvisible;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILDING_OPENING_TIME_PARAM)
            {
                forgeTypeId = ParameterTypeId.BuildingOpeningTimeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILDING_UNOCCUPIED_COOLING_SET_POINT_PARAM)
            {
                forgeTypeId = ParameterTypeId.BuildingUnoccupiedCoolingSetPointParam;
                return forgeTypeId;
            }
            // BUILDINGPAD is one segment and becomes Buildingpad, and HEIGHTABOVELEVEL likewise
            // becomes Heightabovelevel. The same one-word treatment of HEIGHTABOVELEVEL recurs in
            // the CEILING and FLOOR branches.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILDINGPAD_HEIGHTABOVELEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.BuildingpadHeightabovelevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILDINGPAD_THICKNESS)
            {
                forgeTypeId = ParameterTypeId.BuildingpadThickness;
                return forgeTypeId;
            }
            // The misspelling BUILIDING appears in both the enum member and the Revit identifier.
            // Keep the two spellings matched, or the code will not compile.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.BUILIDINGPAD_STRUCTURE_ID_PARAM)
            {
                forgeTypeId = ParameterTypeId.BuilidingPadStructureIdParam;
                return forgeTypeId;
            }
            // CABLETRAY and MINBENDMULTIPLIER are single segments, so the identifier is
            // CabletrayMinbendmultiplierParam with only three capitals.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CABLETRAY_MINBENDMULTIPLIER_PARAM)
            {
                forgeTypeId = ParameterTypeId.CabletrayMinbendmultiplierParam;
                return forgeTypeId;
            }
            // The CALLOUT branches follow the plain rule. CALLOUT_SYNCRONIZE_BOUND_OFFSET_FAR
            // keeps the enum's spelling in its identifier, CalloutSyncronizeBoundOffsetFar.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CALLOUT_ATTR_HEAD_TAG)
            {
                forgeTypeId = ParameterTypeId.CalloutAttrHeadTag;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CALLOUT_CORNER_SHEET_RADIUS)
            {
                forgeTypeId = ParameterTypeId.CalloutCornerSheetRadius;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CALLOUT_SYNCRONIZE_BOUND_OFFSET_FAR)
            {
                forgeTypeId = ParameterTypeId.CalloutSyncronizeBoundOffsetFar;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CALLOUT_TAG)
            {
                forgeTypeId = ParameterTypeId.CalloutTag;
                return forgeTypeId;
            }
            // The CEILING_ATTR members keep the ATTR abbreviation as Attr. SYSTEMNAME is one
            // segment and becomes Systemname.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_ATTR_DEFAULT_HEIGHT_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingAttrDefaultHeightParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_ATTR_PATTERN_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingAttrPatternParam;
                return forgeTypeId;
            }
            // A segment that is only a digit joins the word before it with no separator.
            // CEILING_ATTR_SPACING_1_PARAM traces to Ceiling + Attr + Spacing + 1 + Param, giving
            // CeilingAttrSpacing1Param.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_ATTR_SPACING_1_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingAttrSpacing1Param;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_ATTR_SPACING_2_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingAttrSpacing2Param;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_ATTR_SYSTEMNAME_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingAttrSystemnameParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_HAS_THICKNESS_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingHasThicknessParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_HEIGHTABOVELEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingHeightabovelevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_STRUCTURE_ID_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingStructureIdParam;
                return forgeTypeId;
            }
            // CEILING_THICKNESS and CEILING_THICKNESS_PARAM are distinct members with distinct
            // identifiers, CeilingThickness and CeilingThicknessParam. The shorter test does not
            // match the longer name.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_THICKNESS)
            {
                forgeTypeId = ParameterTypeId.CeilingThickness;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CEILING_THICKNESS_PARAM)
            {
                forgeTypeId = ParameterTypeId.CeilingThicknessParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CENTER_MARK_SIZE)
            {
                forgeTypeId = ParameterTypeId.CenterMarkSize;
                return forgeTypeId;
            }
            // CIRC_MULLION_RADIUS is unrelated to the CIRCUIT branches after it despite the shared
            // letters. CIRC stays Circ.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CIRC_MULLION_RADIUS)
            {
                forgeTypeId = ParameterTypeId.CircMullionRadius;
                return forgeTypeId;
            }
            // The CIRCUIT branches all keep PARAM. CIRCUIT_LOAD_CLASSIFICATION_ABBREVIATION_PARAM
            // is tested separately from CIRCUIT_LOAD_CLASSIFICATION_PARAM.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CIRCUIT_LOAD_CLASSIFICATION_ABBREVIATION_PARAM)
            {
                forgeTypeId = ParameterTypeId.CircuitLoadClassificationAbbreviationParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CIRCUIT_LOAD_CLASSIFICATION_PARAM)
            {
                forgeTypeId = ParameterTypeId.CircuitLoadClassificationParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CIRCUIT_PHASE_PARAM)
            {
                forgeTypeId = ParameterTypeId.CircuitPhaseParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CIRCUIT_WAYS_PARAM)
            {
                forgeTypeId = ParameterTypeId.CircuitWaysParam;
                return forgeTypeId;
            }
            // The bare CLEAR_COVER member and its BOTTOM, EXTERIOR, INTERIOR, OTHER and TOP
            // variants map one to one by the plain rule, e.g. ClearCoverExterior.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLEAR_COVER)
            {
                forgeTypeId = ParameterTypeId.ClearCover;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLEAR_COVER_BOTTOM)
            {
                forgeTypeId = ParameterTypeId.ClearCoverBottom;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLEAR_COVER_EXTERIOR)
            {
                forgeTypeId = ParameterTypeId.ClearCoverExterior;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLEAR_COVER_INTERIOR)
            {
                forgeTypeId = ParameterTypeId.ClearCoverInterior;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLEAR_COVER_OTHER)
            {
                forgeTypeId = ParameterTypeId.ClearCoverOther;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLEAR_COVER_TOP)
            {
                forgeTypeId = ParameterTypeId.ClearCoverTop;
                return forgeTypeId;
            }
            // CLIENT_NAME gives ClientName. CLINE_SUBCATEGORY keeps CLINE as the single word
            // Cline.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLIENT_NAME)
            {
                forgeTypeId = ParameterTypeId.ClientName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CLINE_SUBCATEGORY)
            {
                forgeTypeId = ParameterTypeId.ClineSubcategory;
                return forgeTypeId;
            }
            // The two COARSE_SCALE branches treat the Param suffix differently. The COLOR member
            // maps to CoarseScaleFillPatternColor with no suffix, while the ID member below maps
            // to CoarseScaleFillPatternIdParam with one added. BACKGROUND_PATTERN_COLOR above did
            // gain Param, so neither form can be predicted from the enum name alone.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COARSE_SCALE_FILL_PATTERN_COLOR)
            {
                forgeTypeId = ParameterTypeId.CoarseScaleFillPatternColor;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COARSE_SCALE_FILL_PATTERN_ID)
            {
                forgeTypeId = ParameterTypeId.CoarseScaleFillPatternIdParam;
                return forgeTypeId;
            }
            // The COLOR_FILL branches keep their PARAM suffix. SWATCH_HEIGHT and SWATCH_WIDTH are
            // separate members.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLOR_FILL_FILTERED_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColorFillFilteredParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLOR_FILL_SWATCH_HEIGHT_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColorFillSwatchHeightParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLOR_FILL_SWATCH_WIDTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColorFillSwatchWidthParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLOR_SCHEME_LOCATION)
            {
                forgeTypeId = ParameterTypeId.ColorSchemeLocation;
                return forgeTypeId;
            }
            // The COLUMN_BASE and COLUMN_TOP blocks mirror each other with four members each:
            // ATTACH_CUT, ATTACH_JUSTIFICATION, ATTACHED and ATTACHMENT_OFFSET, all ending in
            // Param. ATTACHED and ATTACHMENT are different words and give different identifiers.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_BASE_ATTACH_CUT_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnBaseAttachCutParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_BASE_ATTACH_JUSTIFICATION_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnBaseAttachJustificationParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_BASE_ATTACHED_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnBaseAttachedParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_BASE_ATTACHMENT_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnBaseAttachmentOffsetParam;
                return forgeTypeId;
            }
            // COLUMN_LOCATION_MARK sits between the BASE and TOP attachment blocks and gives
            // ColumnLocationMark.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_LOCATION_MARK)
            {
                forgeTypeId = ParameterTypeId.ColumnLocationMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_TOP_ATTACH_CUT_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnTopAttachCutParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_TOP_ATTACH_JUSTIFICATION_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnTopAttachJustificationParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_TOP_ATTACHED_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnTopAttachedParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COLUMN_TOP_ATTACHMENT_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.ColumnTopAttachmentOffsetParam;
                return forgeTypeId;
            }
            // CONCEPTUALCONSTRUCTION is one enum segment, but the identifier splits it:
            // ConceptualConstructionMaterial rather than ConceptualconstructionMaterial. Keep this
            // pairing as written.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONCEPTUALCONSTRUCTION_MATERIAL)
            {
                forgeTypeId = ParameterTypeId.ConceptualConstructionMaterial;
                return forgeTypeId;
            }
            // CONDUIT_STANDARD_TYPE_PARAM follows the plain rule and gives
            // ConduitStandardTypeParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONDUIT_STANDARD_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ConduitStandardTypeParam;
                return forgeTypeId;
            }
            // The CONNECTOR block follows the plain rule. CONNECTOR_ANGLE and
            // CONNECTOR_ANGLE_OF_DEFLECTION are separate exact matches, and CONNECTOR_INDEX is
            // distinct from CONNECTOR_REFERENCE_INDEX.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_ANGLE)
            {
                forgeTypeId = ParameterTypeId.ConnectorAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_ANGLE_OF_DEFLECTION)
            {
                forgeTypeId = ParameterTypeId.ConnectorAngleOfDeflection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_DIAMETER)
            {
                forgeTypeId = ParameterTypeId.ConnectorDiameter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_ENGAGEMENT_LENGTH)
            {
                forgeTypeId = ParameterTypeId.ConnectorEngagementLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_GENDER_TYPE)
            {
                forgeTypeId = ParameterTypeId.ConnectorGenderType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_HEIGHT)
            {
                forgeTypeId = ParameterTypeId.ConnectorHeight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_INDEX)
            {
                forgeTypeId = ParameterTypeId.ConnectorIndex;
                return forgeTypeId;
            }
            // CONNECTOR_INSIDE_DIAMETER and CONNECTOR_DIAMETER are separate members,
            // ConnectorInsideDiameter and ConnectorDiameter.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_INSIDE_DIAMETER)
            {
                forgeTypeId = ParameterTypeId.ConnectorInsideDiameter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_JOINT_TYPE)
            {
                forgeTypeId = ParameterTypeId.ConnectorJointType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_LENGTH)
            {
                forgeTypeId = ParameterTypeId.ConnectorLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_PROFILE_TYPE)
            {
                forgeTypeId = ParameterTypeId.ConnectorProfileType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_RADIUS)
            {
                forgeTypeId = ParameterTypeId.ConnectorRadius;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_REFERENCE_INDEX)
            {
                forgeTypeId = ParameterTypeId.ConnectorReferenceIndex;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_UTILITY_PARAM)
            {
                forgeTypeId = ParameterTypeId.ConnectorUtilityParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_VISIBLE_SIZE)
            {
                forgeTypeId = ParameterTypeId.ConnectorVisibleSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONNECTOR_WIDTH)
            {
                forgeTypeId = ParameterTypeId.ConnectorWidth;
                return forgeTypeId;
            }
            // CONSTRAINT_FIXED_OFFSET gives ConstraintFixedOffset. It comes before the CONT names
            // that need their own note.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONSTRAINT_FIXED_OFFSET)
            {
                forgeTypeId = ParameterTypeId.ConstraintFixedOffset;
                return forgeTypeId;
            }
            // CONTFOOTING members map to ContinuousFooting identifiers, so the names differ
            // between the two sides.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_BEARING_WIDTH)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingBearingWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_BOTTOM_HEEL)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingBottomHeel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_BOTTOM_TOE)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingBottomToe;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_BREAK_AT_INSERTS_DISABLE)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingBreakAtInsertsDisable;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_DEFAULT_END_EXTENSION_LENGTH)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingDefaultEndExtensionLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_ECCENTRICITY)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingEccentricity;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_LENGTH)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_STRUCTURAL_USAGE)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingStructuralUsage;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_TOP_HEEL)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingTopHeel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_TOP_TOE)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingTopToe;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTFOOTING_WIDTH)
            {
                forgeTypeId = ParameterTypeId.ContinuousFootingWidth;
                return forgeTypeId;
            }
            // CONTINUOUSRAIL stays one word with a lower-case r, giving Continuousrail. The
            // CONTFOOTING branches above expand to ContinuousFooting with a capital F, so the two
            // prefixes cannot be converted by one rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_BEGINNING_TERMINATION_ATTACHMENT_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailBeginningTerminationAttachmentParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_BEGINNING_TERMINATION_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailBeginningTerminationTypeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_DEFAULT_JOIN_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailDefaultJoinTypeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_END_EXTENSION_LENGTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailEndExtensionLengthParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_END_TERMINATION_ATTACHMENT_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailEndTerminationAttachmentParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_END_TERMINATION_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailEndTerminationTypeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_EXTENSION_LENGTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailExtensionLengthParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_FILLET_RADIUS_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailFilletRadiusParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_JOIN_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailJoinTypeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_LENGTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailLengthParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_MATERIALS_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailMaterialsParam;
                return forgeTypeId;
            }
            // PLUS_TREAD_DEPTH keeps PLUS as a word, giving ContinuousrailPlusTreadDepthParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_PLUS_TREAD_DEPTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailPlusTreadDepthParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_PROFILE_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailProfileTypeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTINUOUSRAIL_TRANSITION_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ContinuousrailTransitionTypeParam;
                return forgeTypeId;
            }
            // CONTOUR_ELEVATION and CONTOUR_ELEVATION_STEP are separate members. The
            // CONTOUR_LABELS members keep abbreviations such as ELEV as Elev, giving
            // ContourLabelsElevBaseType.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTOUR_ELEVATION)
            {
                forgeTypeId = ParameterTypeId.ContourElevation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTOUR_ELEVATION_STEP)
            {
                forgeTypeId = ParameterTypeId.ContourElevationStep;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTOUR_LABELS_ELEV_BASE_TYPE)
            {
                forgeTypeId = ParameterTypeId.ContourLabelsElevBaseType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTOUR_LABELS_LINEAR_UNITS)
            {
                forgeTypeId = ParameterTypeId.ContourLabelsLinearUnits;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTOUR_LABELS_PRIMARY_ONLY)
            {
                forgeTypeId = ParameterTypeId.ContourLabelsPrimaryOnly;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTOUR_LABELS_RELATIVE_BASE)
            {
                forgeTypeId = ParameterTypeId.ContourLabelsRelativeBase;
                return forgeTypeId;
            }
            // CONTOUR_SUBCATEGORY maps to the Id variant, ContourSubcategoryId.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CONTOUR_SUBCATEGORY)
            {
                forgeTypeId = ParameterTypeId.ContourSubcategoryId;
                return forgeTypeId;
            }
            // The COUPLER branches come in COUPLED and MAIN pairs for BAR_SIZE, ENDTREATMENT and
            // ENGAGEMENT. ENDTREATMENT is one segment and becomes Endtreatment.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_CODE)
            {
                forgeTypeId = ParameterTypeId.CouplerCode;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_COUPLED_BAR_SIZE)
            {
                forgeTypeId = ParameterTypeId.CouplerCoupledBarSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_COUPLED_ENDTREATMENT)
            {
                forgeTypeId = ParameterTypeId.CouplerCoupledEndtreatment;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_COUPLED_ENGAGEMENT)
            {
                forgeTypeId = ParameterTypeId.CouplerCoupledEngagement;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_LENGTH)
            {
                forgeTypeId = ParameterTypeId.CouplerLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_MAIN_BAR_SIZE)
            {
                forgeTypeId = ParameterTypeId.CouplerMainBarSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_MAIN_ENDTREATMENT)
            {
                forgeTypeId = ParameterTypeId.CouplerMainEndtreatment;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_MAIN_ENGAGEMENT)
            {
                forgeTypeId = ParameterTypeId.CouplerMainEngagement;
                return forgeTypeId;
            }
            // COUPLER_MARK, NUMBER, QUANTITY, WEIGHT and WIDTH each use a single-word tail, e.g.
            // CouplerQuantity.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_MARK)
            {
                forgeTypeId = ParameterTypeId.CouplerMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_NUMBER)
            {
                forgeTypeId = ParameterTypeId.CouplerNumber;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_QUANTITY)
            {
                forgeTypeId = ParameterTypeId.CouplerQuantity;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_WEIGHT)
            {
                forgeTypeId = ParameterTypeId.CouplerWeight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COUPLER_WIDTH)
            {
                forgeTypeId = ParameterTypeId.CouplerWidth;
                return forgeTypeId;
            }
            // COVER_TYPE_LENGTH and COVER_TYPE_NAME follow the plain rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COVER_TYPE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.CoverTypeLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.COVER_TYPE_NAME)
            {
                forgeTypeId = ParameterTypeId.CoverTypeName;
                return forgeTypeId;
            }
            // CURTAIN_GRID_BASE_ORIENTATION has an underscore after CURTAIN and gives
            // CurtainGridBaseOrientation with a capital G. The CURTAINGRID branches below are
            // written as one segment and give Curtaingrid with a lower-case g.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAIN_GRID_BASE_ORIENTATION)
            {
                forgeTypeId = ParameterTypeId.CurtainGridBaseOrientation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAIN_VERSION_PARAM)
            {
                forgeTypeId = ParameterTypeId.CurtainVersionParam;
                return forgeTypeId;
            }
            // In the CURTAIN_WALL branches, SYSPANEL is one segment, giving
            // CurtainWallSyspanelOffset and CurtainWallSyspanelThickness. PANELS_HEIGHT and
            // PANELS_WIDTH keep PANELS plural.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAIN_WALL_PANEL_HOST_ID)
            {
                forgeTypeId = ParameterTypeId.CurtainWallPanelHostId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAIN_WALL_PANELS_HEIGHT)
            {
                forgeTypeId = ParameterTypeId.CurtainWallPanelsHeight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAIN_WALL_PANELS_WIDTH)
            {
                forgeTypeId = ParameterTypeId.CurtainWallPanelsWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAIN_WALL_SYSPANEL_OFFSET)
            {
                forgeTypeId = ParameterTypeId.CurtainWallSyspanelOffset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAIN_WALL_SYSPANEL_THICKNESS)
            {
                forgeTypeId = ParameterTypeId.CurtainWallSyspanelThickness;
                return forgeTypeId;
            }
            // In CURTAINGRID names, N1 and N2 are fused to the word before them, so BORDERN1
            // becomes the single word Bordern1 with a lower-case n, giving
            // CurtaingridAdjustBordern1. The ADJUST_BORDER, ANGLE and ORIGIN properties each
            // appear for N1, N2, HORIZ, U, V and VERT.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ADJUST_BORDERN1)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAdjustBordern1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ADJUST_BORDERN2)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAdjustBordern2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ADJUST_BORDER_HORIZ)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAdjustBorderHoriz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ADJUST_BORDER_U)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAdjustBorderU;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ADJUST_BORDER_V)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAdjustBorderV;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ADJUST_BORDER_VERT)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAdjustBorderVert;
                return forgeTypeId;
            }
            // The ANGLE branches follow the same six forms, e.g. ANGLEN1 gives CurtaingridAnglen1
            // and ANGLE_U gives CurtaingridAngleU.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ANGLEN1)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAnglen1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ANGLEN2)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAnglen2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ANGLE_HORIZ)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAngleHoriz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ANGLE_U)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAngleU;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ANGLE_V)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAngleV;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ANGLE_VERT)
            {
                forgeTypeId = ParameterTypeId.CurtaingridAngleVert;
                return forgeTypeId;
            }
            // The BELT branches have the six directional forms plus four ratio members, ten in
            // all. Their order here does not matter for results.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELTN1)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltn1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELTN2)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltn2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_HORIZ)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltHoriz;
                return forgeTypeId;
            }
            // BELT_RATION1 and BELT_RATION2 fuse the digit onto RATION, giving
            // CurtaingridBeltRation1. BELT_RATIO_U and BELT_RATIO_V keep RATIO and the axis letter
            // apart, giving CurtaingridBeltRatioU. The two forms are distinct members.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_RATION1)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltRation1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_RATION2)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltRation2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_RATIO_U)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltRatioU;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_RATIO_V)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltRatioV;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_U)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltU;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_V)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltV;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_BELT_VERT)
            {
                forgeTypeId = ParameterTypeId.CurtaingridBeltVert;
                return forgeTypeId;
            }
            // The ORIGIN branches follow the six directional forms, e.g. ORIGINN2 gives
            // CurtaingridOriginn2.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ORIGINN1)
            {
                forgeTypeId = ParameterTypeId.CurtaingridOriginn1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ORIGINN2)
            {
                forgeTypeId = ParameterTypeId.CurtaingridOriginn2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ORIGIN_HORIZ)
            {
                forgeTypeId = ParameterTypeId.CurtaingridOriginHoriz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ORIGIN_U)
            {
                forgeTypeId = ParameterTypeId.CurtaingridOriginU;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ORIGIN_V)
            {
                forgeTypeId = ParameterTypeId.CurtaingridOriginV;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_ORIGIN_VERT)
            {
                forgeTypeId = ParameterTypeId.CurtaingridOriginVert;
                return forgeTypeId;
            }
            // USE_CURVE_DIST has a bare member as well as the six directional ones, so seven
            // branches start with CURTAINGRID_USE_CURVE_DIST. DISTN1 becomes Distn1.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_USE_CURVE_DIST)
            {
                forgeTypeId = ParameterTypeId.CurtaingridUseCurveDist;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_USE_CURVE_DISTN1)
            {
                forgeTypeId = ParameterTypeId.CurtaingridUseCurveDistn1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_USE_CURVE_DISTN2)
            {
                forgeTypeId = ParameterTypeId.CurtaingridUseCurveDistn2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_USE_CURVE_DIST_HORIZ)
            {
                forgeTypeId = ParameterTypeId.CurtaingridUseCurveDistHoriz;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_USE_CURVE_DIST_U)
            {
                forgeTypeId = ParameterTypeId.CurtaingridUseCurveDistU;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_USE_CURVE_DIST_V)
            {
                forgeTypeId = ParameterTypeId.CurtaingridUseCurveDistV;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURTAINGRID_USE_CURVE_DIST_VERT)
            {
                forgeTypeId = ParameterTypeId.CurtaingridUseCurveDistVert;
                return forgeTypeId;
            }
            // The CURVE branches follow the plain rule. CURVE_BY_POINTS_PROJECTION_TYPE keeps the
            // short BY as its own word.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_BY_POINTS_PROJECTION_TYPE)
            {
                forgeTypeId = ParameterTypeId.CurveByPointsProjectionType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_DETERMINES_ORIENTATION)
            {
                forgeTypeId = ParameterTypeId.CurveDeterminesOrientation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_EDGE_OFFSET)
            {
                forgeTypeId = ParameterTypeId.CurveEdgeOffset;
                return forgeTypeId;
            }
            // The CURVE_ELEM_ARC members are END_ANGLE, RADIUS, RANGE and START_ANGLE.
            // CURVE_ELEM_DEFINES_SLOPE and CURVE_IS_SLOPE_DEFINING below are different members
            // with different identifiers.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_ELEM_ARC_END_ANGLE)
            {
                forgeTypeId = ParameterTypeId.CurveElemArcEndAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_ELEM_ARC_RADIUS)
            {
                forgeTypeId = ParameterTypeId.CurveElemArcRadius;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_ELEM_ARC_RANGE)
            {
                forgeTypeId = ParameterTypeId.CurveElemArcRange;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_ELEM_ARC_START_ANGLE)
            {
                forgeTypeId = ParameterTypeId.CurveElemArcStartAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_ELEM_DEFINES_SLOPE)
            {
                forgeTypeId = ParameterTypeId.CurveElemDefinesSlope;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_ELEM_LENGTH)
            {
                forgeTypeId = ParameterTypeId.CurveElemLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_ELEM_LINE_ANGLE)
            {
                forgeTypeId = ParameterTypeId.CurveElemLineAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_HEIGHT_OFFSET)
            {
                forgeTypeId = ParameterTypeId.CurveHeightOffset;
                return forgeTypeId;
            }
            // The four CURVE_IS members, DETAIL, FILLED, REFERENCE_LINE and SLOPE_DEFINING, keep
            // IS as a word, e.g. CurveIsReferenceLine.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_IS_DETAIL)
            {
                forgeTypeId = ParameterTypeId.CurveIsDetail;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_IS_FILLED)
            {
                forgeTypeId = ParameterTypeId.CurveIsFilled;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_IS_REFERENCE_LINE)
            {
                forgeTypeId = ParameterTypeId.CurveIsReferenceLine;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_IS_SLOPE_DEFINING)
            {
                forgeTypeId = ParameterTypeId.CurveIsSlopeDefining;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_LEVEL)
            {
                forgeTypeId = ParameterTypeId.CurveLevel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_NUMBER_OF_SEGMENTS)
            {
                forgeTypeId = ParameterTypeId.CurveNumberOfSegments;
                return forgeTypeId;
            }
            // Here PARAM is a middle segment, giving CurveParamConcreteCantilever and
            // CurveParamSteelCantilever. It is a word to keep, not a suffix to drop.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_PARAM_CONCRETE_CANTILEVER)
            {
                forgeTypeId = ParameterTypeId.CurveParamConcreteCantilever;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_PARAM_STEEL_CANTILEVER)
            {
                forgeTypeId = ParameterTypeId.CurveParamSteelCantilever;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_SUPPORT_OFFSET)
            {
                forgeTypeId = ParameterTypeId.CurveSupportOffset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_VISIBILITY_PARAM)
            {
                forgeTypeId = ParameterTypeId.CurveVisibilityParam;
                return forgeTypeId;
            }
            // CURVE_WALL_OFFSET and CURVE_WALL_OFFSET_ROOFS are separate exact matches with
            // separate identifiers.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_WALL_OFFSET)
            {
                forgeTypeId = ParameterTypeId.CurveWallOffset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CURVE_WALL_OFFSET_ROOFS)
            {
                forgeTypeId = ParameterTypeId.CurveWallOffsetRoofs;
                return forgeTypeId;
            }
            // WIDTH1 and WIDTH2 fuse their digits, giving CustMullionWidth1 and CustMullionWidth2.
            // THICK stays Thick, giving CustMullionThick.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUST_MULLION_THICK)
            {
                forgeTypeId = ParameterTypeId.CustMullionThick;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUST_MULLION_WIDTH1)
            {
                forgeTypeId = ParameterTypeId.CustMullionWidth1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUST_MULLION_WIDTH2)
            {
                forgeTypeId = ParameterTypeId.CustMullionWidth2;
                return forgeTypeId;
            }
            // The CUT_LINE members ANGLE, DISTANCE, EXTENSION and TYPE follow the plain rule.
            // CUT_MARK_SYMBOL and its SIZE variant follow them.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUT_LINE_ANGLE)
            {
                forgeTypeId = ParameterTypeId.CutLineAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUT_LINE_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.CutLineDistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUT_LINE_EXTENSION)
            {
                forgeTypeId = ParameterTypeId.CutLineExtension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUT_LINE_TYPE)
            {
                forgeTypeId = ParameterTypeId.CutLineType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUT_MARK_SYMBOL)
            {
                forgeTypeId = ParameterTypeId.CutMarkSymbol;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CUT_MARK_SYMBOL_SIZE)
            {
                forgeTypeId = ParameterTypeId.CutMarkSymbolSize;
                return forgeTypeId;
            }
            // The CWP branches keep CWP as Cwp. They fall into ADD members for grid and level
            // prefixes and suffixes, COPY members for floor, roof and wall inserts, and REUSE
            // members for grids and levels.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_ADD_GRID_PREFIX)
            {
                forgeTypeId = ParameterTypeId.CwpAddGridPrefix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_ADD_GRID_SUFFIX)
            {
                forgeTypeId = ParameterTypeId.CwpAddGridSuffix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_ADD_LEVEL_PREFIX)
            {
                forgeTypeId = ParameterTypeId.CwpAddLevelPrefix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_ADD_LEVEL_SUFFIX)
            {
                forgeTypeId = ParameterTypeId.CwpAddLevelSuffix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_COPY_FLOOR_INSERTS)
            {
                forgeTypeId = ParameterTypeId.CwpCopyFloorInserts;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_COPY_ROOF_INSERTS)
            {
                forgeTypeId = ParameterTypeId.CwpCopyRoofInserts;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_COPY_WALL_INSERTS)
            {
                forgeTypeId = ParameterTypeId.CwpCopyWallInserts;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_LEVEL_OFFSET)
            {
                forgeTypeId = ParameterTypeId.CwpLevelOffset;
                return forgeTypeId;
            }
            // CWP_LINKED_ROOM_PARAMS keeps PARAMS plural as Params, unlike the singular Param
            // elsewhere.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_LINKED_ROOM_PARAMS)
            {
                forgeTypeId = ParameterTypeId.CwpLinkedRoomParams;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_LINKED_ROOM_PHASES)
            {
                forgeTypeId = ParameterTypeId.CwpLinkedRoomPhases;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_REUSE_EXISTING_GRIDS)
            {
                forgeTypeId = ParameterTypeId.CwpReuseExistingGrids;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_REUSE_EXISTING_LEVELS)
            {
                forgeTypeId = ParameterTypeId.CwpReuseExistingLevels;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_REUSE_GRIDS_SAME_NAME)
            {
                forgeTypeId = ParameterTypeId.CwpReuseGridsSameName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_REUSE_LEVELS_SAME_NAME)
            {
                forgeTypeId = ParameterTypeId.CwpReuseLevelsSameName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.CWP_SPLIT_COLUMNS_AT_LEVELS)
            {
                forgeTypeId = ParameterTypeId.CwpSplitColumnsAtLevels;
                return forgeTypeId;
            }
            // DATUM_BUBBLE_ENDN1 and ENDN2 fuse N1 and N2 onto END, giving DatumBubbleEndn1. The
            // remaining DATUM members follow the plain rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DATUM_BUBBLE_ENDN1)
            {
                forgeTypeId = ParameterTypeId.DatumBubbleEndn1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DATUM_BUBBLE_ENDN2)
            {
                forgeTypeId = ParameterTypeId.DatumBubbleEndn2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DATUM_BUBBLE_LOCATION_IN_ELEV)
            {
                forgeTypeId = ParameterTypeId.DatumBubbleLocationInElev;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DATUM_PLANE_DEFINES_ORIGIN)
            {
                forgeTypeId = ParameterTypeId.DatumPlaneDefinesOrigin;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DATUM_PLANE_DEFINES_WALL_CLOSURE)
            {
                forgeTypeId = ParameterTypeId.DatumPlaneDefinesWallClosure;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DATUM_TEXT)
            {
                forgeTypeId = ParameterTypeId.DatumText;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DATUM_VOLUME_OF_INTEREST)
            {
                forgeTypeId = ParameterTypeId.DatumVolumeOfInterest;
                return forgeTypeId;
            }
            // The four DEBUGTAB members differ only in their last segment: BOOLEAN, DOUBLE, ENUM
            // and INTEGER. DATABOUNDCONTROLSDEMO is one segment and becomes Databoundcontrolsdemo.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEBUGTAB_DATABOUNDCONTROLSDEMO_BOOLEAN)
            {
                forgeTypeId = ParameterTypeId.DebugtabDataboundcontrolsdemoBoolean;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEBUGTAB_DATABOUNDCONTROLSDEMO_DOUBLE)
            {
                forgeTypeId = ParameterTypeId.DebugtabDataboundcontrolsdemoDouble;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEBUGTAB_DATABOUNDCONTROLSDEMO_ENUM)
            {
                forgeTypeId = ParameterTypeId.DebugtabDataboundcontrolsdemoEnum;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEBUGTAB_DATABOUNDCONTROLSDEMO_INTEGER)
            {
                forgeTypeId = ParameterTypeId.DebugtabDataboundcontrolsdemoInteger;
                return forgeTypeId;
            }
            // The DECAL branches follow the plain rule. DECAL_SUBCATEGORY_ID keeps ID as Id,
            // giving DecalSubcategoryId.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DECAL_ATTRIBUTES)
            {
                forgeTypeId = ParameterTypeId.DecalAttributes;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DECAL_HEIGHT)
            {
                forgeTypeId = ParameterTypeId.DecalHeight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DECAL_LOCK_PROPORTIONS)
            {
                forgeTypeId = ParameterTypeId.DecalLockProportions;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DECAL_SUBCATEGORY_ID)
            {
                forgeTypeId = ParameterTypeId.DecalSubcategoryId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DECAL_WIDTH)
            {
                forgeTypeId = ParameterTypeId.DecalWidth;
                return forgeTypeId;
            }
            // DEFAULT_CONSTRUCTION_EXT_WALL_UNDERGROUND is the only member in this run without
            // MASS, and EXT stays Ext. The rest carry MASS before the element name, e.g.
            // DefaultConstructionMassInteriorWall.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_EXT_WALL_UNDERGROUND)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionExtWallUnderground;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_EXTERIOR_WALL)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassExteriorWall;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_FLOOR)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassFloor;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_GLAZING)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassGlazing;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_INTERIOR_WALL)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassInteriorWall;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_OPENING)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassOpening;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_ROOF)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassRoof;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_SHADE)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassShade;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_SKYLIGHT)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassSkylight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_CONSTRUCTION_MASS_SLAB)
            {
                forgeTypeId = ParameterTypeId.DefaultConstructionMassSlab;
                return forgeTypeId;
            }
            // DEFAULT_VIEW_TEMPLATE and DEFINES_CONSTANT_HEIGHT follow the plain rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFAULT_VIEW_TEMPLATE)
            {
                forgeTypeId = ParameterTypeId.DefaultViewTemplate;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DEFINES_CONSTANT_HEIGHT)
            {
                forgeTypeId = ParameterTypeId.DefinesConstantHeight;
                return forgeTypeId;
            }
            // DESIGN_OPTION_ID and DESIGN_OPTION_PARAM are separate members, DesignOptionId and
            // DesignOptionParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DESIGN_OPTION_ID)
            {
                forgeTypeId = ParameterTypeId.DesignOptionId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DESIGN_OPTION_PARAM)
            {
                forgeTypeId = ParameterTypeId.DesignOptionParam;
                return forgeTypeId;
            }
            // The DIAMETER_SYMBOL members LOCATION and TEXT follow the plain rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIAMETER_SYMBOL_LOCATION)
            {
                forgeTypeId = ParameterTypeId.DiameterSymbolLocation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIAMETER_SYMBOL_TEXT)
            {
                forgeTypeId = ParameterTypeId.DiameterSymbolText;
                return forgeTypeId;
            }
            // The DIM block is regular apart from compressed segments. DIM_DISPLAY_EQ keeps EQ as
            // Eq.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_DISPLAY_EQ)
            {
                forgeTypeId = ParameterTypeId.DimDisplayEq;
                return forgeTypeId;
            }
            // ISREPORTING is one segment, giving DimIsreporting with a lower-case r.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_ISREPORTING)
            {
                forgeTypeId = ParameterTypeId.DimIsreporting;
                return forgeTypeId;
            }
            // DIM_LABEL, DIM_LABEL_GP_SHOW and DIM_LABEL_IS_INSTANCE are three separate members.
            // GP becomes Gp.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LABEL)
            {
                forgeTypeId = ParameterTypeId.DimLabel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LABEL_GP_SHOW)
            {
                forgeTypeId = ParameterTypeId.DimLabelGpShow;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LABEL_IS_INSTANCE)
            {
                forgeTypeId = ParameterTypeId.DimLabelIsInstance;
                return forgeTypeId;
            }
            // DIM_LEADER has four longer variants, ARROWHEAD, DISPLAY_CONDITION, SHOULDER_LENGTH
            // and TYPE, and each has its own branch besides the bare member.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LEADER)
            {
                forgeTypeId = ParameterTypeId.DimLeader;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LEADER_ARROWHEAD)
            {
                forgeTypeId = ParameterTypeId.DimLeaderArrowhead;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LEADER_DISPLAY_CONDITION)
            {
                forgeTypeId = ParameterTypeId.DimLeaderDisplayCondition;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LEADER_SHOULDER_LENGTH)
            {
                forgeTypeId = ParameterTypeId.DimLeaderShoulderLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LEADER_TYPE)
            {
                forgeTypeId = ParameterTypeId.DimLeaderType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_LINE_EXTENSION)
            {
                forgeTypeId = ParameterTypeId.DimLineExtension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_NOT_MODIFIABLE)
            {
                forgeTypeId = ParameterTypeId.DimNotModifiable;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_PREFIX)
            {
                forgeTypeId = ParameterTypeId.DimPrefix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_REFERENCE_COUNT)
            {
                forgeTypeId = ParameterTypeId.DimReferenceCount;
                return forgeTypeId;
            }
            // The DIM_STYLE branches keep ALT as Alt. DIM_STYLE_ANGULAR_UNITS_ALT gives
            // DimStyleAngularUnitsAlt and is separate from the plain ANGULAR_UNITS.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_ANGULAR_UNITS)
            {
                forgeTypeId = ParameterTypeId.DimStyleAngularUnits;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_ANGULAR_UNITS_ALT)
            {
                forgeTypeId = ParameterTypeId.DimStyleAngularUnitsAlt;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_CENTERLINE_PATTERN)
            {
                forgeTypeId = ParameterTypeId.DimStyleCenterlinePattern;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_CENTERLINE_SYMBOL)
            {
                forgeTypeId = ParameterTypeId.DimStyleCenterlineSymbol;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_CENTERLINE_TICK_MARK)
            {
                forgeTypeId = ParameterTypeId.DimStyleCenterlineTickMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_DIM_LINE_SNAP_DIST)
            {
                forgeTypeId = ParameterTypeId.DimStyleDimLineSnapDist;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_FLIPPED_DIM_LINE_EXTENSION)
            {
                forgeTypeId = ParameterTypeId.DimStyleFlippedDimLineExtension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_INTERIOR_TICK_MARK)
            {
                forgeTypeId = ParameterTypeId.DimStyleInteriorTickMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_LEADER_TICK_MARK)
            {
                forgeTypeId = ParameterTypeId.DimStyleLeaderTickMark;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_LINEAR_UNITS)
            {
                forgeTypeId = ParameterTypeId.DimStyleLinearUnits;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_LINEAR_UNITS_ALT)
            {
                forgeTypeId = ParameterTypeId.DimStyleLinearUnitsAlt;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_READ_CONVENTION)
            {
                forgeTypeId = ParameterTypeId.DimStyleReadConvention;
                return forgeTypeId;
            }
            // SHOW_OPENING_HT keeps HT as Ht, giving DimStyleShowOpeningHt.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_SHOW_OPENING_HT)
            {
                forgeTypeId = ParameterTypeId.DimStyleShowOpeningHt;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_STYLE_SUPPRESS_SPACES)
            {
                forgeTypeId = ParameterTypeId.DimStyleSuppressSpaces;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_SUFFIX)
            {
                forgeTypeId = ParameterTypeId.DimSuffix;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_TEXT_BACKGROUND)
            {
                forgeTypeId = ParameterTypeId.DimTextBackground;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_TEXT_LOCATION_FOR_LEADER)
            {
                forgeTypeId = ParameterTypeId.DimTextLocationForLeader;
                return forgeTypeId;
            }
            // DIM_TO_INSERT_TYPE and DIM_TO_INSERTS are different members, DimToInsertType and
            // DimToInserts.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_TO_INSERT_TYPE)
            {
                forgeTypeId = ParameterTypeId.DimToInsertType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_TO_INSERTS)
            {
                forgeTypeId = ParameterTypeId.DimToInserts;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_TO_INTERSECTING_GRIDS)
            {
                forgeTypeId = ParameterTypeId.DimToIntersectingGrids;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_TO_INTERSECTING_WALLS)
            {
                forgeTypeId = ParameterTypeId.DimToIntersectingWalls;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_TOTAL_LENGTH)
            {
                forgeTypeId = ParameterTypeId.DimTotalLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_VALUE_ANGLE)
            {
                forgeTypeId = ParameterTypeId.DimValueAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_VALUE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.DimValueLength;
                return forgeTypeId;
            }
            // WITNS and CNTRL are kept as written, Witns and Cntrl, giving DimWitnsLineCntrl.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_WITNS_LINE_CNTRL)
            {
                forgeTypeId = ParameterTypeId.DimWitnsLineCntrl;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIM_WITNS_LINE_EXTENSION_BELOW)
            {
                forgeTypeId = ParameterTypeId.DimWitnsLineExtensionBelow;
                return forgeTypeId;
            }
            // DIRECTCONTEXT3D is one segment with a digit inside, lowered after its first letter
            // to Directcontext3d. All five DIRECTCONTEXT3D branches share that prefix.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIRECTCONTEXT3D_APPLICATION_ID)
            {
                forgeTypeId = ParameterTypeId.Directcontext3dApplicationId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIRECTCONTEXT3D_LOADED)
            {
                forgeTypeId = ParameterTypeId.Directcontext3dLoaded;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIRECTCONTEXT3D_NAME)
            {
                forgeTypeId = ParameterTypeId.Directcontext3dName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIRECTCONTEXT3D_SERVER_ID)
            {
                forgeTypeId = ParameterTypeId.Directcontext3dServerId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIRECTCONTEXT3D_SOURCE_ID)
            {
                forgeTypeId = ParameterTypeId.Directcontext3dSourceId;
                return forgeTypeId;
            }
            // The DISPLACED_ELEMENT_DISPLACEMENT members end in the axis letters X, Y and Z, which
            // stay capitals.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DISPLACED_ELEMENT_DISPLACEMENT_X)
            {
                forgeTypeId = ParameterTypeId.DisplacedElementDisplacementX;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DISPLACED_ELEMENT_DISPLACEMENT_Y)
            {
                forgeTypeId = ParameterTypeId.DisplacedElementDisplacementY;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DISPLACED_ELEMENT_DISPLACEMENT_Z)
            {
                forgeTypeId = ParameterTypeId.DisplacedElementDisplacementZ;
                return forgeTypeId;
            }
            // DISPLACEMENT_PATH_DEPTH, DISPLACEMENT_PATH_STYLE and DISTANCE_TO_CUT_MARK follow the
            // plain rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DISPLACEMENT_PATH_DEPTH)
            {
                forgeTypeId = ParameterTypeId.DisplacementPathDepth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DISPLACEMENT_PATH_STYLE)
            {
                forgeTypeId = ParameterTypeId.DisplacementPathStyle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DISTANCE_TO_CUT_MARK)
            {
                forgeTypeId = ParameterTypeId.DistanceToCutMark;
                return forgeTypeId;
            }
            // The DIVIDED_SURFACE block keeps compound segments as one word, e.g.
            // DISCARDEDDIVISIONLINES becomes Discardeddivisionlines.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_ALL_GRID_ROTATION)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceAllGridRotation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_ALL_POINTS)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceAllPoints;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_COMPONENT_TRIM_TYPE)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceComponentTrimType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_COVER_FACE_COMPLETELY)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceCoverFaceCompletely;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_COMPONENTS)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplayComponents;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_DISCARDEDDIVISIONLINES)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplayDiscardeddivisionlines;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_GRIDLINES)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplayGridlines;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_NODES)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplayNodes;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_ORIGINAL_SURFACE)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplayOriginalSurface;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_PATTERN_FILL)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplayPatternFill;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_PATTERN_LINES)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplayPatternLines;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_DISPLAY_SURFACE_OPTION)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceDisplaySurfaceOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_EDGE_NUMBER)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceEdgeNumber;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_FACET_NUMBER)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceFacetNumber;
                return forgeTypeId;
            }
            // GRID_OPTION_PARAMN1 fuses N1 onto PARAM, giving DividedSurfaceGridOptionParamn1.
            // PATTERN_INDENTN1 below is fused in the same way.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_GRID_OPTION_PARAMN1)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceGridOptionParamn1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_GRID_OPTION_PARAMN2)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceGridOptionParamn2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_GRIDLINES_STYLE)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceGridlinesStyle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_OFFSET_FROM_SURFACE)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceOffsetFromSurface;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_ORIGINAL_SURFACE_MATERIAL)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceOriginalSurfaceMaterial;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePattern;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN_FILL_MATERIAL)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePatternFillMaterial;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN_FLIP)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePatternFlip;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN_INDENTN1)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePatternIndentn1;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN_INDENTN2)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePatternIndentn2;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN_LINES_STYLE)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePatternLinesStyle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN_MIRROR)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePatternMirror;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_PATTERN_ROTATION_ANGLE)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePatternRotationAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_POINT_NUMBER)
            {
                forgeTypeId = ParameterTypeId.DividedSurfacePointNumber;
                return forgeTypeId;
            }
            // RULE_1_SUSPENSION has a digit-only segment that joins the word before it, giving
            // DividedSurfaceRule1Suspension.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_RULE_1_SUSPENSION)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceRule1Suspension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_RULE_2_SUSPENSION)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceRule2Suspension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_SURFACE_AREA)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceSurfaceArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_TILE_BORDER)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceTileBorder;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDED_SURFACE_TOTAL_EDGE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.DividedSurfaceTotalEdgeLength;
                return forgeTypeId;
            }
            // DIVIDEDPATH is one segment, so the prefix is Dividedpath with a lower-case p.
            // DividedSurface above has a capital S because the enum had an underscore there.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_BEGINNING_INDENT)
            {
                forgeTypeId = ParameterTypeId.DividedpathBeginningIndent;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_DISPLAY_NODE_NUMBERS)
            {
                forgeTypeId = ParameterTypeId.DividedpathDisplayNodeNumbers;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_DISPLAY_NODES)
            {
                forgeTypeId = ParameterTypeId.DividedpathDisplayNodes;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_DISPLAY_REFERENCE_CURVES)
            {
                forgeTypeId = ParameterTypeId.DividedpathDisplayReferenceCurves;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.DividedpathDistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_END_INDENT)
            {
                forgeTypeId = ParameterTypeId.DividedpathEndIndent;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_FLIP_DIRECTION)
            {
                forgeTypeId = ParameterTypeId.DividedpathFlipDirection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_JUSTIFICATION)
            {
                forgeTypeId = ParameterTypeId.DividedpathJustification;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_LAYOUT)
            {
                forgeTypeId = ParameterTypeId.DividedpathLayout;
                return forgeTypeId;
            }
            // DIVIDEDPATH_LAYOUT and DIVIDEDPATH_LAYOUT_FIXED_NUM_POINT are separate members. The
            // latter traces to Dividedpath + Layout + Fixed + Num + Point.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_LAYOUT_FIXED_NUM_POINT)
            {
                forgeTypeId = ParameterTypeId.DividedpathLayoutFixedNumPoint;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_MAX_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.DividedpathMaxDistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_MEASUREMENT_TYPE)
            {
                forgeTypeId = ParameterTypeId.DividedpathMeasurementType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_MERGED_POINT_NUM)
            {
                forgeTypeId = ParameterTypeId.DividedpathMergedPointNum;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_MIN_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.DividedpathMinDistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVIDEDPATH_TOTAL_PATH_LENGTH)
            {
                forgeTypeId = ParameterTypeId.DividedpathTotalPathLength;
                return forgeTypeId;
            }
            // The DIVISION branches follow the plain rule. DIVISION_RULE_PARAM gives
            // DivisionRuleParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVISION_PATTERN)
            {
                forgeTypeId = ParameterTypeId.DivisionPattern;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVISION_PROFILE_WIDTH)
            {
                forgeTypeId = ParameterTypeId.DivisionProfileWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVISION_RULE_PARAM)
            {
                forgeTypeId = ParameterTypeId.DivisionRuleParam;
                return forgeTypeId;
            }
            // DIVISION_SKETCH_CURVE members are long but regular. The next one keeps the enum's
            // spelling EXTENTD and the short SILH as Extentd and Silh.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVISION_SKETCH_CURVE_DIVISION_PARAMS_OVERRIDE_PARAM)
            {
                forgeTypeId = ParameterTypeId.DivisionSketchCurveDivisionParamsOverrideParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DIVISION_SKETCH_CURVE_EXTENTD_TO_SILH_PARAM)
            {
                forgeTypeId = ParameterTypeId.DivisionSketchCurveExtentdToSilhParam;
                return forgeTypeId;
            }
            // The DOOR branches follow the plain rule, e.g. DoorEvacuationExitType.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_CONSTRUCTION_TYPE)
            {
                forgeTypeId = ParameterTypeId.DoorConstructionType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_COST)
            {
                forgeTypeId = ParameterTypeId.DoorCost;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_EVACUATION_EXIT_TYPE)
            {
                forgeTypeId = ParameterTypeId.DoorEvacuationExitType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_FINISH)
            {
                forgeTypeId = ParameterTypeId.DoorFinish;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_FRAME_MATERIAL)
            {
                forgeTypeId = ParameterTypeId.DoorFrameMaterial;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_FRAME_TYPE)
            {
                forgeTypeId = ParameterTypeId.DoorFrameType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_NUMBER)
            {
                forgeTypeId = ParameterTypeId.DoorNumber;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DOOR_OPERATION_TYPE)
            {
                forgeTypeId = ParameterTypeId.DoorOperationType;
                return forgeTypeId;
            }
            // DPART stays one word, Dpart. Several DPART members come in plain and BY_ORIGINAL
            // forms, such as DPART_BASE_LEVEL and DPART_BASE_LEVEL_BY_ORIGINAL, and each needs its
            // own exact test.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_AREA_COMPUTED)
            {
                forgeTypeId = ParameterTypeId.DpartAreaComputed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_BASE_LEVEL)
            {
                forgeTypeId = ParameterTypeId.DpartBaseLevel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_BASE_LEVEL_BY_ORIGINAL)
            {
                forgeTypeId = ParameterTypeId.DpartBaseLevelByOriginal;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_CAN_HOST_REBAR)
            {
                forgeTypeId = ParameterTypeId.DpartCanHostRebar;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_EXCLUDED)
            {
                forgeTypeId = ParameterTypeId.DpartExcluded;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_HEIGHT_COMPUTED)
            {
                forgeTypeId = ParameterTypeId.DpartHeightComputed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_LAYER_CONSTRUCTION)
            {
                forgeTypeId = ParameterTypeId.DpartLayerConstruction;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_LAYER_FUNCTION)
            {
                forgeTypeId = ParameterTypeId.DpartLayerFunction;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_LAYER_INDEX)
            {
                forgeTypeId = ParameterTypeId.DpartLayerIndex;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_LAYER_WIDTH)
            {
                forgeTypeId = ParameterTypeId.DpartLayerWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_LENGTH_COMPUTED)
            {
                forgeTypeId = ParameterTypeId.DpartLengthComputed;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_MATERIAL_BY_ORIGINAL)
            {
                forgeTypeId = ParameterTypeId.DpartMaterialByOriginal;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_MATERIAL_ID_PARAM)
            {
                forgeTypeId = ParameterTypeId.DpartMaterialIdParam;
                return forgeTypeId;
            }
            // DPART_ORIGINAL_CATEGORY and DPART_ORIGINAL_CATEGORY_ID are distinct members,
            // DpartOriginalCategory and DpartOriginalCategoryId.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_ORIGINAL_CATEGORY)
            {
                forgeTypeId = ParameterTypeId.DpartOriginalCategory;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_ORIGINAL_CATEGORY_ID)
            {
                forgeTypeId = ParameterTypeId.DpartOriginalCategoryId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_ORIGINAL_FAMILY)
            {
                forgeTypeId = ParameterTypeId.DpartOriginalFamily;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_ORIGINAL_TYPE)
            {
                forgeTypeId = ParameterTypeId.DpartOriginalType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_PHASE_CREATED_BY_ORIGINAL)
            {
                forgeTypeId = ParameterTypeId.DpartPhaseCreatedByOriginal;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_PHASE_DEMOLISHED_BY_ORIGINAL)
            {
                forgeTypeId = ParameterTypeId.DpartPhaseDemolishedByOriginal;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_SHAPE_MODIFIED)
            {
                forgeTypeId = ParameterTypeId.DpartShapeModified;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DPART_VOLUME_COMPUTED)
            {
                forgeTypeId = ParameterTypeId.DpartVolumeComputed;
                return forgeTypeId;
            }
            // DRAW_FOR_EACH_RUN, DUCT_TERMINAL_ENGAGEMENT_LENGTH, EDGE_LINEWORK and EDITED_BY
            // follow the plain rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DRAW_FOR_EACH_RUN)
            {
                forgeTypeId = ParameterTypeId.DrawForEachRun;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.DUCT_TERMINAL_ENGAGEMENT_LENGTH)
            {
                forgeTypeId = ParameterTypeId.DuctTerminalEngagementLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EDGE_LINEWORK)
            {
                forgeTypeId = ParameterTypeId.EdgeLinework;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EDITED_BY)
            {
                forgeTypeId = ParameterTypeId.EditedBy;
                return forgeTypeId;
            }
            // ELECTICAL is spelled the same in the enum and in the identifiers,
            // ElecticalEquipVoltage and ElecticalEquipWattage.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELECTICAL_EQUIP_VOLTAGE)
            {
                forgeTypeId = ParameterTypeId.ElecticalEquipVoltage;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELECTICAL_EQUIP_WATTAGE)
            {
                forgeTypeId = ParameterTypeId.ElecticalEquipWattage;
                return forgeTypeId;
            }
            // ELEM_CATEGORY_PARAM and ELEM_CATEGORY_PARAM_MT are separate members. MT becomes Mt.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_CATEGORY_PARAM)
            {
                forgeTypeId = ParameterTypeId.ElemCategoryParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_CATEGORY_PARAM_MT)
            {
                forgeTypeId = ParameterTypeId.ElemCategoryParamMt;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_DELETABLE_IN_FAMILY)
            {
                forgeTypeId = ParameterTypeId.ElemDeletableInFamily;
                return forgeTypeId;
            }
            // This identifier is returned only for ELEM_FAMILY_AND_TYPE_PARAM.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ElemFamilyAndTypeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_FAMILY_PARAM)
            {
                forgeTypeId = ParameterTypeId.ElemFamilyParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_IS_REFERENCE)
            {
                forgeTypeId = ParameterTypeId.ElemIsReference;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_PARTITION_PARAM)
            {
                forgeTypeId = ParameterTypeId.ElemPartitionParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_REFERENCE_NAME)
            {
                forgeTypeId = ParameterTypeId.ElemReferenceName;
                return forgeTypeId;
            }
            // The segment 2D becomes 2d and XZ becomes Xz, giving ElemReferenceName2dXz, separate
            // from ELEM_REFERENCE_NAME.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_REFERENCE_NAME_2D_XZ)
            {
                forgeTypeId = ParameterTypeId.ElemReferenceName2dXz;
                return forgeTypeId;
            }
            // The ELEM_ROOM members ID, NAME and NUMBER map to ElemRoomId, ElemRoomName and
            // ElemRoomNumber.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_ROOM_ID)
            {
                forgeTypeId = ParameterTypeId.ElemRoomId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_ROOM_NAME)
            {
                forgeTypeId = ParameterTypeId.ElemRoomName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_ROOM_NUMBER)
            {
                forgeTypeId = ParameterTypeId.ElemRoomNumber;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_TYPE_LABEL)
            {
                forgeTypeId = ParameterTypeId.ElemTypeLabel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEM_TYPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.ElemTypeParam;
                return forgeTypeId;
            }
            // ELEMENT_ is a separate prefix from ELEM_. ELEMENT_IS_CUTTING gives ElementIsCutting,
            // not ElemIsCutting.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEMENT_IS_CUTTING)
            {
                forgeTypeId = ParameterTypeId.ElementIsCutting;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEMENT_LOCKED_PARAM)
            {
                forgeTypeId = ParameterTypeId.ElementLockedParam;
                return forgeTypeId;
            }
            // The ELEV branches keep the abbreviation: ELEV_ASSOC_DATUM gives ElevAssocDatum and
            // ELEV_SYMBOL_ID gives ElevSymbolId.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_ARROW_ANGLE)
            {
                forgeTypeId = ParameterTypeId.ElevArrowAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_ARROW_FILLED)
            {
                forgeTypeId = ParameterTypeId.ElevArrowFilled;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_ASSOC_DATUM)
            {
                forgeTypeId = ParameterTypeId.ElevAssocDatum;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_REFERENCE_LABEL_POS)
            {
                forgeTypeId = ParameterTypeId.ElevReferenceLabelPos;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_SHAPE)
            {
                forgeTypeId = ParameterTypeId.ElevShape;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_SHOW_VIEW_NAME)
            {
                forgeTypeId = ParameterTypeId.ElevShowViewName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_SYMBOL_ID)
            {
                forgeTypeId = ParameterTypeId.ElevSymbolId;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_TEXT_POS)
            {
                forgeTypeId = ParameterTypeId.ElevTextPos;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_VIEW_NAME_POS)
            {
                forgeTypeId = ParameterTypeId.ElevViewNamePos;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEV_WIDTH)
            {
                forgeTypeId = ParameterTypeId.ElevWidth;
                return forgeTypeId;
            }
            // ELEVATN is kept as one abbreviated word, ElevatnTag.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELEVATN_TAG)
            {
                forgeTypeId = ParameterTypeId.ElevatnTag;
                return forgeTypeId;
            }
            // In the ELLIPSE branches the axis letter stays a capital, giving EllipseXParam and
            // EllipseYParam. MRK stays Mrk in EllipseFocusMrkVisible.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELLIPSE_FOCUS_MRK_VISIBLE)
            {
                forgeTypeId = ParameterTypeId.EllipseFocusMrkVisible;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELLIPSE_X_PARAM)
            {
                forgeTypeId = ParameterTypeId.EllipseXParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ELLIPSE_Y_PARAM)
            {
                forgeTypeId = ParameterTypeId.EllipseYParam;
                return forgeTypeId;
            }
            // The END branches pair Y and Z justification with offset values. END_Y_OFFSET_VALUE
            // gives EndYOffsetValue.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.END_EXTENSION)
            {
                forgeTypeId = ParameterTypeId.EndExtension;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.END_JOIN_CUTBACK)
            {
                forgeTypeId = ParameterTypeId.EndJoinCutback;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.END_TREATMENT)
            {
                forgeTypeId = ParameterTypeId.EndTreatment;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.END_Y_JUSTIFICATION)
            {
                forgeTypeId = ParameterTypeId.EndYJustification;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.END_Y_OFFSET_VALUE)
            {
                forgeTypeId = ParameterTypeId.EndYOffsetValue;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.END_Z_JUSTIFICATION)
            {
                forgeTypeId = ParameterTypeId.EndZJustification;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.END_Z_OFFSET_VALUE)
            {
                forgeTypeId = ParameterTypeId.EndZOffsetValue;
                return forgeTypeId;
            }
            // The ENERGY_ANALYSIS branches follow the plain rule, with HVAC becoming Hvac.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_ADVANCED_OPTIONS)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisAdvancedOptions;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_BUILDING_OPERATING_SCHEDULE)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisBuildingOperatingSchedule;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_CONCEPTUAL_CONSTRUCTION)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisConceptualConstruction;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_CREATE_ANALYTICAL_MODEL)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisCreateAnalyticalModel;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_GLAZING_IS_SHADED)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisGlazingIsShaded;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_HORIZONTAL_VOID_THRESHOLD)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisHorizontalVoidThreshold;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_HVAC_SYSTEM)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisHvacSystem;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_MASS_ZONING)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisMassZoning;
                return forgeTypeId;
            }
            // MASSZONE is one segment, and so are COREOFFSET, DIVIDEPERIMETER and
            // USEENERGYDATASETTINGS, giving EnergyAnalysisMasszoneCoreoffset and so on.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_MASSZONE_COREOFFSET)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisMasszoneCoreoffset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_MASSZONE_DIVIDEPERIMETER)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisMasszoneDivideperimeter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_MASSZONE_USEENERGYDATASETTINGS)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisMasszoneUseenergydatasettings;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_OUTDOOR_AIR_INFORMATION_PARAM)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisOutdoorAirInformationParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_PERCENTAGE_GLAZING)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisPercentageGlazing;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_PERCENTAGE_SKYLIGHTS)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisPercentageSkylights;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_PROJECT_PHASE)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisProjectPhase;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_SHADE_DEPTH)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisShadeDepth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_SILL_HEIGHT)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisSillHeight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_SKYLIGHT_WIDTH)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisSkylightWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_SPACE_BOUNDING_PARAM)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisSpaceBoundingParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.ENERGY_ANALYSIS_VERTICAL_VOID_THRESHOLD)
            {
                forgeTypeId = ParameterTypeId.EnergyAnalysisVerticalVoidThreshold;
                return forgeTypeId;
            }
            // The EQUALITY branches follow the plain rule. EQUALITY_TEXT_FOR_CONTINUOUS_LINEAR_DIM
            // keeps FOR as a word.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EQUALITY_FORMULA)
            {
                forgeTypeId = ParameterTypeId.EqualityFormula;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EQUALITY_TEXT_FOR_ANGULAR_DIM)
            {
                forgeTypeId = ParameterTypeId.EqualityTextForAngularDim;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EQUALITY_TEXT_FOR_CONTINUOUS_LINEAR_DIM)
            {
                forgeTypeId = ParameterTypeId.EqualityTextForContinuousLinearDim;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EQUALITY_WITNESS_DISPLAY)
            {
                forgeTypeId = ParameterTypeId.EqualityWitnessDisplay;
                return forgeTypeId;
            }
            // EXTRUSION_AUTO_PARAMS keeps PARAMS plural. The END, LENGTH and START members follow
            // it.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EXTRUSION_AUTO_PARAMS)
            {
                forgeTypeId = ParameterTypeId.ExtrusionAutoParams;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EXTRUSION_END_PARAM)
            {
                forgeTypeId = ParameterTypeId.ExtrusionEndParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EXTRUSION_LENGTH)
            {
                forgeTypeId = ParameterTypeId.ExtrusionLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.EXTRUSION_START_PARAM)
            {
                forgeTypeId = ParameterTypeId.ExtrusionStartParam;
                return forgeTypeId;
            }
            // FABRIC_ members come before FABRICATION_ ones and form a separate prefix. A FABRIC
            // test never matches a FABRICATION member, because matching is by whole value.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_BEND_DIAMETER)
            {
                forgeTypeId = ParameterTypeId.FabricBendDiameter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_NUMBER)
            {
                forgeTypeId = ParameterTypeId.FabricNumber;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_COVER_OFFSET)
            {
                forgeTypeId = ParameterTypeId.FabricParamCoverOffset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_CUT_BY_HOST)
            {
                forgeTypeId = ParameterTypeId.FabricParamCutByHost;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_CUT_OVERALL_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricParamCutOverallLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_CUT_OVERALL_WIDTH)
            {
                forgeTypeId = ParameterTypeId.FabricParamCutOverallWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_CUT_SHEET_MASS)
            {
                forgeTypeId = ParameterTypeId.FabricParamCutSheetMass;
                return forgeTypeId;
            }
            // LAPSPLICE is one segment, giving FabricParamLapsplicePosition. The MAJOR and MINOR
            // LAPSPLICE_LENGTH branches follow it.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_LAPSPLICE_POSITION)
            {
                forgeTypeId = ParameterTypeId.FabricParamLapsplicePosition;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_LOCATION_GENERIC)
            {
                forgeTypeId = ParameterTypeId.FabricParamLocationGeneric;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_LOCATION_SLAB)
            {
                forgeTypeId = ParameterTypeId.FabricParamLocationSlab;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_LOCATION_WALL)
            {
                forgeTypeId = ParameterTypeId.FabricParamLocationWall;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_MAJOR_LAPSPLICE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricParamMajorLapspliceLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_MINOR_LAPSPLICE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricParamMinorLapspliceLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_ROUNDING)
            {
                forgeTypeId = ParameterTypeId.FabricParamRounding;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SHARED_FAMILY_KEY)
            {
                forgeTypeId = ParameterTypeId.FabricParamSharedFamilyKey;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SHEET_TYPE)
            {
                forgeTypeId = ParameterTypeId.FabricParamSheetType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_BOTTOM)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymBottom;
                return forgeTypeId;
            }
            // The SPAN_SYM_D members keep the lone D as a capital, giving
            // FabricParamSpanSymDBottom. Each of BOTTOM, LEFT, RIGHT and TOP has a D form and a
            // plain form.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_D_BOTTOM)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymDBottom;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_D_LEFT)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymDLeft;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_D_RIGHT)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymDRight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_D_TOP)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymDTop;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_LEFT)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymLeft;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_RIGHT)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymRight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_SYM_TOP)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanSymTop;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_SPAN_TAG_COMPONENT_REFERENCE)
            {
                forgeTypeId = ParameterTypeId.FabricParamSpanTagComponentReference;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_TAG_VIEW)
            {
                forgeTypeId = ParameterTypeId.FabricParamTagView;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_PARAM_TOTAL_SHEET_MASS)
            {
                forgeTypeId = ParameterTypeId.FabricParamTotalSheetMass;
                return forgeTypeId;
            }
            // The FABRIC_SHEET branches come in MAJOR and MINOR pairs for DIRECTION_WIRE_TYPE,
            // END_OVERHANG, LAYOUT_PATTERN, NUMBER_OF_WIRES, REINFORCEMENT_AREA, SPACING and
            // START_OVERHANG. The DEFAULT lap splice lengths come first.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_DEFAULT_MAJOR_LAPSPLICE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricSheetDefaultMajorLapspliceLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_DEFAULT_MINOR_LAPSPLICE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricSheetDefaultMinorLapspliceLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricSheetLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MAJOR_DIRECTION_WIRE_TYPE)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMajorDirectionWireType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MAJOR_END_OVERHANG)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMajorEndOverhang;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MAJOR_LAYOUT_PATTERN)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMajorLayoutPattern;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MAJOR_NUMBER_OF_WIRES)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMajorNumberOfWires;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MAJOR_REINFORCEMENT_AREA)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMajorReinforcementArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MAJOR_SPACING)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMajorSpacing;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MAJOR_START_OVERHANG)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMajorStartOverhang;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MASS)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMass;
                return forgeTypeId;
            }
            // MASSUNIT is one segment, so the identifier is FabricSheetMassunit, separate from
            // FABRIC_SHEET_MASS.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MASSUNIT)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMassunit;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MINOR_DIRECTION_WIRE_TYPE)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMinorDirectionWireType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MINOR_END_OVERHANG)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMinorEndOverhang;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MINOR_LAYOUT_PATTERN)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMinorLayoutPattern;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MINOR_NUMBER_OF_WIRES)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMinorNumberOfWires;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MINOR_REINFORCEMENT_AREA)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMinorReinforcementArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MINOR_SPACING)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMinorSpacing;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_MINOR_START_OVERHANG)
            {
                forgeTypeId = ParameterTypeId.FabricSheetMinorStartOverhang;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_OVERALL_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricSheetOverallLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_OVERALL_WIDTH)
            {
                forgeTypeId = ParameterTypeId.FabricSheetOverallWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_PHYSICAL_MATERIAL_ASSET)
            {
                forgeTypeId = ParameterTypeId.FabricSheetPhysicalMaterialAsset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_SHEET_WIDTH)
            {
                forgeTypeId = ParameterTypeId.FabricSheetWidth;
                return forgeTypeId;
            }
            // The FABRIC_WIRE members DIAMETER, DISTANCE, LENGTH, OFFSET and TYPE follow the plain
            // rule.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_WIRE_DIAMETER)
            {
                forgeTypeId = ParameterTypeId.FabricWireDiameter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_WIRE_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.FabricWireDistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_WIRE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricWireLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_WIRE_OFFSET)
            {
                forgeTypeId = ParameterTypeId.FabricWireOffset;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRIC_WIRE_TYPE)
            {
                forgeTypeId = ParameterTypeId.FabricWireType;
                return forgeTypeId;
            }
            // The FABRICATION block is the largest in the chain. Long members such as
            // FABRICATION_BOTTOM_ELEVATION_INCLUDE_INSULATION_OF_PART follow the plain rule,
            // keeping OF as Of.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_BOTTOM_ELEVATION_INCLUDE_INSULATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationBottomElevationIncludeInsulationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_BOTTOM_ELEVATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationBottomElevationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_BOTTOM_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationBottomOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_BRA_SIZE)
            {
                forgeTypeId = ParameterTypeId.FabricationBraSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_CENTERLINE_ELEVATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationCenterlineElevationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_CHANGE_SERVICE_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationChangeServiceParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_DOUBLEWALL_MATERIAL_ABBREVIATION)
            {
                forgeTypeId = ParameterTypeId.FabricationDoublewallMaterialAbbreviation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_END_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationEndOffsetParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_END_SIZE)
            {
                forgeTypeId = ParameterTypeId.FabricationEndSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_FITTING_DESCRIPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationFittingDescription;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_INSULATION_ABBREVIATION)
            {
                forgeTypeId = ParameterTypeId.FabricationInsulationAbbreviation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_INSULATION_MATERIAL_FINISH)
            {
                forgeTypeId = ParameterTypeId.FabricationInsulationMaterialFinish;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_INSULATION_SPEC)
            {
                forgeTypeId = ParameterTypeId.FabricationInsulationSpec;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_INSULATION_SPECIFICATION_ABBREVIATION)
            {
                forgeTypeId = ParameterTypeId.FabricationInsulationSpecificationAbbreviation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_LEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationLevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_MATERIAL_ABBREVIATION)
            {
                forgeTypeId = ParameterTypeId.FabricationMaterialAbbreviation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationOffsetParam;
                return forgeTypeId;
            }
            // The FABRICATION_PART dimension branches come in pairs of a value and an _OPTION
            // form, for ANGLE, DEPTH_IN, DEPTH_OUT, DIAMETER_IN, DIAMETER_OUT, LENGTH, WIDTH_IN
            // and WIDTH_OUT. Each form has its own identifier.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_ALIAS)
            {
                forgeTypeId = ParameterTypeId.FabricationPartAlias;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_ANGLE)
            {
                forgeTypeId = ParameterTypeId.FabricationPartAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_ANGLE_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartAngleOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_BOUGHT_OUT)
            {
                forgeTypeId = ParameterTypeId.FabricationPartBoughtOut;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_CUT_TYPE)
            {
                forgeTypeId = ParameterTypeId.FabricationPartCutType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DEPTH_IN)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDepthIn;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DEPTH_IN_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDepthInOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DEPTH_OUT)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDepthOut;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DEPTH_OUT_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDepthOutOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DIAMETER_IN)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDiameterIn;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DIAMETER_IN_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDiameterInOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DIAMETER_OUT)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDiameterOut;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DIAMETER_OUT_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDiameterOutOption;
                return forgeTypeId;
            }
            // DOUBLEWALL is one segment, giving FabricationPartDoublewallMaterial and its AREA and
            // THICKNESS variants.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DOUBLEWALL_MATERIAL)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDoublewallMaterial;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DOUBLEWALL_MATERIAL_AREA)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDoublewallMaterialArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_DOUBLEWALL_MATERIAL_THICKNESS)
            {
                forgeTypeId = ParameterTypeId.FabricationPartDoublewallMaterialThickness;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_INSULATION_AREA)
            {
                forgeTypeId = ParameterTypeId.FabricationPartInsulationArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_ITEM_NUMBER)
            {
                forgeTypeId = ParameterTypeId.FabricationPartItemNumber;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FabricationPartLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_LENGTH_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartLengthOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_LINING_AREA)
            {
                forgeTypeId = ParameterTypeId.FabricationPartLiningArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_MATERIAL)
            {
                forgeTypeId = ParameterTypeId.FabricationPartMaterial;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_MATERIAL_THICKNESS)
            {
                forgeTypeId = ParameterTypeId.FabricationPartMaterialThickness;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_NOTES)
            {
                forgeTypeId = ParameterTypeId.FabricationPartNotes;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_PAT_NO)
            {
                forgeTypeId = ParameterTypeId.FabricationPartPatNo;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_SHEETMETAL_AREA)
            {
                forgeTypeId = ParameterTypeId.FabricationPartSheetmetalArea;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_TAKEOFF_DIALOG_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationPartTakeoffDialogParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_WEIGHT)
            {
                forgeTypeId = ParameterTypeId.FabricationPartWeight;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_WIDTH_IN)
            {
                forgeTypeId = ParameterTypeId.FabricationPartWidthIn;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_WIDTH_IN_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartWidthInOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_WIDTH_OUT)
            {
                forgeTypeId = ParameterTypeId.FabricationPartWidthOut;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PART_WIDTH_OUT_OPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationPartWidthOutOption;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PIPE_INVERT_ELEVATION)
            {
                forgeTypeId = ParameterTypeId.FabricationPipeInvertElevation;
                return forgeTypeId;
            }
            // PRI and SEC are kept as Pri and Sec, giving FabricationPriSize and, further down,
            // FabricationSecSize.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRI_SIZE)
            {
                forgeTypeId = ParameterTypeId.FabricationPriSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_CODE)
            {
                forgeTypeId = ParameterTypeId.FabricationProductCode;
                return forgeTypeId;
            }
            // The PRODUCT_DATA branches each end in one descriptor, e.g.
            // FabricationProductDataOem. OEM becomes Oem.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_FINISH_DESCRIPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataFinishDescription;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_INSTALL_TYPE)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataInstallType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_ITEM_DESCRIPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataItemDescription;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_LONG_DESCRIPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataLongDescription;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_MATERIAL_DESCRIPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataMaterialDescription;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_OEM)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataOem;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_PRODUCT)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataProduct;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_RANGE)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataRange;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_SIZE_DESCRIPTION)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataSizeDescription;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_DATA_SPECIFICATION)
            {
                forgeTypeId = ParameterTypeId.FabricationProductDataSpecification;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_PRODUCT_ENTRY)
            {
                forgeTypeId = ParameterTypeId.FabricationProductEntry;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_RELATIVE_FILENAME)
            {
                forgeTypeId = ParameterTypeId.FabricationRelativeFilename;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_ROUTING_SOLUTIONS_UI_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationRoutingSolutionsUiParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SEC_SIZE)
            {
                forgeTypeId = ParameterTypeId.FabricationSecSize;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SERVICE_ABBREVIATION)
            {
                forgeTypeId = ParameterTypeId.FabricationServiceAbbreviation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SERVICE_NAME)
            {
                forgeTypeId = ParameterTypeId.FabricationServiceName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SERVICE_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationServiceParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SET_UP_DOWN_TAG)
            {
                forgeTypeId = ParameterTypeId.FabricationSetUpDownTag;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SET_UP_DOWN_TAG_FROM_BOTTOM)
            {
                forgeTypeId = ParameterTypeId.FabricationSetUpDownTagFromBottom;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SLOPE_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationSlopeParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SPECIFICATION)
            {
                forgeTypeId = ParameterTypeId.FabricationSpecification;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SPECIFICATION_ABBREVIATION)
            {
                forgeTypeId = ParameterTypeId.FabricationSpecificationAbbreviation;
                return forgeTypeId;
            }
            // The SPOT elevation branches mirror the non-SPOT ones, and each comes with an
            // INCLUDE_INSULATION variant.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SPOT_BOTTOM_ELEVATION_INCLUDE_INSULATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationSpotBottomElevationIncludeInsulationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SPOT_BOTTOM_ELEVATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationSpotBottomElevationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SPOT_TOP_ELEVATION_INCLUDE_INSULATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationSpotTopElevationIncludeInsulationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_SPOT_TOP_ELEVATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationSpotTopElevationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_START_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.FabricationStartOffsetParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_TOP_ELEVATION_INCLUDE_INSULATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationTopElevationIncludeInsulationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_TOP_ELEVATION_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationTopElevationOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_TOP_OF_PART)
            {
                forgeTypeId = ParameterTypeId.FabricationTopOfPart;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_VENDOR)
            {
                forgeTypeId = ParameterTypeId.FabricationVendor;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FABRICATION_VENDOR_CODE)
            {
                forgeTypeId = ParameterTypeId.FabricationVendorCode;
                return forgeTypeId;
            }
            // FACEROOF is one segment, giving FaceroofLevelParam and FaceroofOffsetParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FACEROOF_LEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.FaceroofLevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FACEROOF_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.FaceroofOffsetParam;
                return forgeTypeId;
            }
            // FAM_PROFILE uses the short FAM and gives FamProfileDefinition. It is a separate
            // prefix from FAMILY.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAM_PROFILE_DEFINITION)
            {
                forgeTypeId = ParameterTypeId.FamProfileDefinition;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAM_PROFILE_USAGE)
            {
                forgeTypeId = ParameterTypeId.FamProfileUsage;
                return forgeTypeId;
            }
            // The FAMILY branches follow the plain rule. FAMILY_AUTOJOIN keeps AUTOJOIN as one
            // word, Autojoin, unlike AllowAutoEmbed.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ALLOW_CUT_WITH_VOIDS)
            {
                forgeTypeId = ParameterTypeId.FamilyAllowCutWithVoids;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ALWAYS_VERTICAL)
            {
                forgeTypeId = ParameterTypeId.FamilyAlwaysVertical;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_AUTOJOIN)
            {
                forgeTypeId = ParameterTypeId.FamilyAutojoin;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyBaseLevelOffsetParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_BASE_LEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyBaseLevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CAN_HOST_REBAR)
            {
                forgeTypeId = ParameterTypeId.FamilyCanHostRebar;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CATEGORY_PSEUDO_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyCategoryPseudoParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CONTENT_PART_TYPE)
            {
                forgeTypeId = ParameterTypeId.FamilyContentPartType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CURVE_ATTACHMENT_PROPORTION)
            {
                forgeTypeId = ParameterTypeId.FamilyCurveAttachmentProportion;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CURVE_GSTYLE_FOR_2010_MASS)
            {
                forgeTypeId = ParameterTypeId.FamilyCurveGstyleFor2010Mass;
                return forgeTypeId;
            }
            // The FAMILY_CURVE_GSTYLE variants stack PLUS and MINUS words, and each combination is
            // a separate member and identifier. The longest traces to
            // FamilyCurveGstylePlusInvisiblePlusStickSymMinusAnalytical.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CURVE_GSTYLE_PLUS_INVISIBLE)
            {
                forgeTypeId = ParameterTypeId.FamilyCurveGstylePlusInvisible;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CURVE_GSTYLE_PLUS_INVISIBLE_MINUS_ANALYTICAL)
            {
                forgeTypeId = ParameterTypeId.FamilyCurveGstylePlusInvisibleMinusAnalytical;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CURVE_GSTYLE_PLUS_INVISIBLE_PLUS_STICK_SYM)
            {
                forgeTypeId = ParameterTypeId.FamilyCurveGstylePlusInvisiblePlusStickSym;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_CURVE_GSTYLE_PLUS_INVISIBLE_PLUS_STICK_SYM_MINUS_ANALYTICAL)
            {
                forgeTypeId = ParameterTypeId.FamilyCurveGstylePlusInvisiblePlusStickSymMinusAnalytical;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ELECTRICAL_MAINTAIN_ANNOTATION_ORIENTATION)
            {
                forgeTypeId = ParameterTypeId.FamilyElectricalMaintainAnnotationOrientation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ELEM_SUBCATEGORY)
            {
                forgeTypeId = ParameterTypeId.FamilyElemSubcategory;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ENABLE_CUTTING_IN_VIEWS)
            {
                forgeTypeId = ParameterTypeId.FamilyEnableCuttingInViews;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_EXPORT_AS_GEOMETRY)
            {
                forgeTypeId = ParameterTypeId.FamilyExportAsGeometry;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_FREEINST_DEFAULT_ELEVATION)
            {
                forgeTypeId = ParameterTypeId.FamilyFreeinstDefaultElevation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_HEIGHT_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyHeightParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_HOSTING_BEHAVIOR)
            {
                forgeTypeId = ParameterTypeId.FamilyHostingBehavior;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_IS_ELEVATION_MARK_BODY)
            {
                forgeTypeId = ParameterTypeId.FamilyIsElevationMarkBody;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_IS_PARAMETRIC)
            {
                forgeTypeId = ParameterTypeId.FamilyIsParametric;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_KEEP_TEXT_READABLE)
            {
                forgeTypeId = ParameterTypeId.FamilyKeepTextReadable;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_KEY_EXT_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyKeyExtParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_KEYWORD_PROTECTED)
            {
                forgeTypeId = ParameterTypeId.FamilyKeywordProtected;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_LEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyLevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_LINE_LENGTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyLineLengthParam;
                return forgeTypeId;
            }
            // The PSEUDO_PARAM members keep PSEUDO as Pseudo. RFA becomes Rfa in
            // FamilyRfaPathPseudoParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_NAME_PSEUDO_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyNamePseudoParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_RENDERING_TYPE)
            {
                forgeTypeId = ParameterTypeId.FamilyRenderingType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_RFA_PATH_PSEUDO_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyRfaPathPseudoParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ROTATE_TEXT_WITH_COMPONENT)
            {
                forgeTypeId = ParameterTypeId.FamilyRotateTextWithComponent;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ROTATE_WITH_COMPONENT)
            {
                forgeTypeId = ParameterTypeId.FamilyRotateWithComponent;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ROUGH_HEIGHT_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyRoughHeightParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ROUGH_WIDTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyRoughWidthParam;
                return forgeTypeId;
            }
            // ROUNDCONNECTOR and DIMENSIONTYPE are single segments, giving
            // FamilyRoundconnectorDimensiontype.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_ROUNDCONNECTOR_DIMENSIONTYPE)
            {
                forgeTypeId = ParameterTypeId.FamilyRoundconnectorDimensiontype;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_SHARED)
            {
                forgeTypeId = ParameterTypeId.FamilyShared;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_STRUCT_FOOTING_USE_CAP_TOP)
            {
                forgeTypeId = ParameterTypeId.FamilyStructFootingUseCapTop;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_STRUCT_MATERIAL_TYPE)
            {
                forgeTypeId = ParameterTypeId.FamilyStructMaterialType;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_SYMBOLIC_REP)
            {
                forgeTypeId = ParameterTypeId.FamilySymbolicRep;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_THICKNESS_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyThicknessParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyTopLevelOffsetParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_TOP_LEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyTopLevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_USAGE_PSEUDO_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyUsagePseudoParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_USE_PRECUT_SHAPE)
            {
                forgeTypeId = ParameterTypeId.FamilyUsePrecutShape;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_WIDTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyWidthParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_WINDOW_INSET_PARAM)
            {
                forgeTypeId = ParameterTypeId.FamilyWindowInsetParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_WORK_PLANE_BASED)
            {
                forgeTypeId = ParameterTypeId.FamilyWorkPlaneBased;
                return forgeTypeId;
            }
            // WPB stays Wpb, giving FamilyWpbDefaultElevation.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FAMILY_WPB_DEFAULT_ELEVATION)
            {
                forgeTypeId = ParameterTypeId.FamilyWpbDefaultElevation;
                return forgeTypeId;
            }
            // The FASCIA branches DEPTH, MATERIAL and PROFILE all keep PARAM.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FASCIA_DEPTH_PARAM)
            {
                forgeTypeId = ParameterTypeId.FasciaDepthParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FASCIA_MATERIAL_PARAM)
            {
                forgeTypeId = ParameterTypeId.FasciaMaterialParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FASCIA_PROFILE_PARAM)
            {
                forgeTypeId = ParameterTypeId.FasciaProfileParam;
                return forgeTypeId;
            }
            // The FBX branches keep FBX as Fbx, e.g. FbxAssetType.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_ASSET_TYPE)
            {
                forgeTypeId = ParameterTypeId.FbxAssetType;
                return forgeTypeId;
            }
            // A single-letter word inside a name stays a capital, so AT_A_DISTANCE gives
            // FbxLightAtADistance.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_AT_A_DISTANCE)
            {
                forgeTypeId = ParameterTypeId.FbxLightAtADistance;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_BALLAST_LOSS)
            {
                forgeTypeId = ParameterTypeId.FbxLightBallastLoss;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_COLOR_FILTER)
            {
                forgeTypeId = ParameterTypeId.FbxLightColorFilter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_DIMMING_LIGHT_COLOR)
            {
                forgeTypeId = ParameterTypeId.FbxLightDimmingLightColor;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_EFFICACY)
            {
                forgeTypeId = ParameterTypeId.FbxLightEfficacy;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_EMIT_CIRCLE_DIAMETER)
            {
                forgeTypeId = ParameterTypeId.FbxLightEmitCircleDiameter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_EMIT_LINE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FbxLightEmitLineLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_EMIT_RECTANGLE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FbxLightEmitRectangleLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_EMIT_RECTANGLE_WIDTH)
            {
                forgeTypeId = ParameterTypeId.FbxLightEmitRectangleWidth;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_EMIT_SHAPE_VISIBLE)
            {
                forgeTypeId = ParameterTypeId.FbxLightEmitShapeVisible;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_ILLUMINANCE)
            {
                forgeTypeId = ParameterTypeId.FbxLightIlluminance;
                return forgeTypeId;
            }
            // INITIAL_COLOR_CTRL, INITIAL_COLOR_NAME and INITIAL_COLOR_TEMPERATURE are three
            // separate members. CTRL stays Ctrl.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_INITIAL_COLOR_CTRL)
            {
                forgeTypeId = ParameterTypeId.FbxLightInitialColorCtrl;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_INITIAL_COLOR_NAME)
            {
                forgeTypeId = ParameterTypeId.FbxLightInitialColorName;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_INITIAL_COLOR_TEMPERATURE)
            {
                forgeTypeId = ParameterTypeId.FbxLightInitialColorTemperature;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_INITIAL_INTENSITY)
            {
                forgeTypeId = ParameterTypeId.FbxLightInitialIntensity;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_INITIAL_INTENSITY_INPUT_METHOD)
            {
                forgeTypeId = ParameterTypeId.FbxLightInitialIntensityInputMethod;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_LAMP_LUMEN_DEPR)
            {
                forgeTypeId = ParameterTypeId.FbxLightLampLumenDepr;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_LAMP_TILT_LOSS)
            {
                forgeTypeId = ParameterTypeId.FbxLightLampTiltLoss;
                return forgeTypeId;
            }
            // The misspelling LIMUNOUS is matched on both sides, as the Revit identifier spells
            // it.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_LIMUNOUS_FLUX)
            {
                forgeTypeId = ParameterTypeId.FbxLightLimunousFlux;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_LIMUNOUS_INTENSITY)
            {
                forgeTypeId = ParameterTypeId.FbxLightLimunousIntensity;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_LOSS_FACTOR_CTRL)
            {
                forgeTypeId = ParameterTypeId.FbxLightLossFactorCtrl;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_LOSS_FACTOR_METHOD)
            {
                forgeTypeId = ParameterTypeId.FbxLightLossFactorMethod;
                return forgeTypeId;
            }
            // LUMENAIRE is kept as spelled in the enum, giving FbxLightLumenaireDirt.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_LUMENAIRE_DIRT)
            {
                forgeTypeId = ParameterTypeId.FbxLightLumenaireDirt;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_PHOTOMETRIC_FILE)
            {
                forgeTypeId = ParameterTypeId.FbxLightPhotometricFile;
                return forgeTypeId;
            }
            // FBX_LIGHT_PHOTOMETRIC_FILE and its CACHE variant are distinct members, and so are
            // FBX_LIGHT_PHOTOMETRICS and its FAM variant.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_PHOTOMETRIC_FILE_CACHE)
            {
                forgeTypeId = ParameterTypeId.FbxLightPhotometricFileCache;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_PHOTOMETRICS)
            {
                forgeTypeId = ParameterTypeId.FbxLightPhotometrics;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_PHOTOMETRICS_FAM)
            {
                forgeTypeId = ParameterTypeId.FbxLightPhotometricsFam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_SOURCE_DIAMETER)
            {
                forgeTypeId = ParameterTypeId.FbxLightSourceDiameter;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_SOURCE_LENGTH)
            {
                forgeTypeId = ParameterTypeId.FbxLightSourceLength;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_SPOT_BEAM_ANGLE)
            {
                forgeTypeId = ParameterTypeId.FbxLightSpotBeamAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_SPOT_FIELD_ANGLE)
            {
                forgeTypeId = ParameterTypeId.FbxLightSpotFieldAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_SPOT_TILT_ANGLE)
            {
                forgeTypeId = ParameterTypeId.FbxLightSpotTiltAngle;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_SURFACE_LOSS)
            {
                forgeTypeId = ParameterTypeId.FbxLightSurfaceLoss;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_TEMPERATURE_LOSS)
            {
                forgeTypeId = ParameterTypeId.FbxLightTemperatureLoss;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_TOTAL_LIGHT_LOSS)
            {
                forgeTypeId = ParameterTypeId.FbxLightTotalLightLoss;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_VOLTAGE_LOSS)
            {
                forgeTypeId = ParameterTypeId.FbxLightVoltageLoss;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FBX_LIGHT_WATTAGE)
            {
                forgeTypeId = ParameterTypeId.FbxLightWattage;
                return forgeTypeId;
            }
            // FILL_PATTERN_ID_PARAM and its NO_NO variant follow the plain rule, giving
            // FillPatternIdParam and FillPatternIdParamNoNo. ANYCATEGORY_FILL_PATTERN_ID_NONNULL
            // above reached a NoNo identifier without NO_NO in its own name.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FILL_PATTERN_ID_PARAM)
            {
                forgeTypeId = ParameterTypeId.FillPatternIdParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FILL_PATTERN_ID_PARAM_NO_NO)
            {
                forgeTypeId = ParameterTypeId.FillPatternIdParamNoNo;
                return forgeTypeId;
            }
            // FILLED_REGION_MASKING is a different prefix from FILL_ and gives
            // FilledRegionMasking.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FILLED_REGION_MASKING)
            {
                forgeTypeId = ParameterTypeId.FilledRegionMasking;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FIRE_RATING)
            {
                forgeTypeId = ParameterTypeId.FireRating;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FIXED_ROTATION)
            {
                forgeTypeId = ParameterTypeId.FixedRotation;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLEXIBLE_INSTANCE_FLIP)
            {
                forgeTypeId = ParameterTypeId.FlexibleInstanceFlip;
                return forgeTypeId;
            }
            // FLOOR_ATTR_DEFAULT_THICKNESS_PARAM and FLOOR_ATTR_THICKNESS_PARAM are distinct
            // members. HEIGHTABOVELEVEL is again one word, giving FloorHeightabovelevelParam.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLOOR_ATTR_DEFAULT_HEIGHT_PARAM)
            {
                forgeTypeId = ParameterTypeId.FloorAttrDefaultHeightParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLOOR_ATTR_DEFAULT_THICKNESS_PARAM)
            {
                forgeTypeId = ParameterTypeId.FloorAttrDefaultThicknessParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM)
            {
                forgeTypeId = ParameterTypeId.FloorAttrThicknessParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM)
            {
                forgeTypeId = ParameterTypeId.FloorHeightabovelevelParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL)
            {
                forgeTypeId = ParameterTypeId.FloorParamIsStructural;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLOOR_PARAM_SPAN_DIRECTION)
            {
                forgeTypeId = ParameterTypeId.FloorParamSpanDirection;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FLOOR_STRUCTURE_ID_PARAM)
            {
                forgeTypeId = ParameterTypeId.FloorStructureIdParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FOLLOW_SURFACE)
            {
                forgeTypeId = ParameterTypeId.FollowSurface;
                return forgeTypeId;
            }
            // FOREGROUND pattern members map to identifiers that end in Param.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FOREGROUND_ANY_PATTERN_ID)
            {
                forgeTypeId = ParameterTypeId.ForegroundAnyPatternIdParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FOREGROUND_DRAFT_PATTERN_ID)
            {
                forgeTypeId = ParameterTypeId.ForegroundDraftPatternIdParam;
                return forgeTypeId;
            }
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FOREGROUND_PATTERN_COLOR)
            {
                forgeTypeId = ParameterTypeId.ForegroundPatternColorParam;
                return forgeTypeId;
            }
            // ROUNDOFF is one segment, giving FramingLengthRoundoff.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FRAMING_LENGTH_ROUNDOFF)
            {
                forgeTypeId = ParameterTypeId.FramingLengthRoundoff;
                return forgeTypeId;
            }
            // FUNCTION_PARAM is the last member tested. An input that fails this test has already
            // been compared with every branch above, so a member near the end costs one comparison
            // per branch before it.
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.FUNCTION_PARAM)
            {
                forgeTypeId = ParameterTypeId.FunctionParam;
                return forgeTypeId;
            }

            // This line is reached only when no branch matched, so the method returns null.
            return forgeTypeId;
        }
    }
}
