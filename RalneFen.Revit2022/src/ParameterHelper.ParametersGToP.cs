/*
 * Translates a numeric built-in parameter code into the matching Revit ForgeTypeId taken from
 * ParameterTypeId, for target names running from GenericDepth through PropertySubcategoryId. The
 * single method casts the incoming enum to its integer value and walks one long if/else-if chain
 * of literal comparisons. The first literal that equals the code picks the ForgeTypeId, and
 * nothing after it is tested. No field is read or written, so calls do not depend on each other
 * and need no particular order. The code -1 and any code the chain does not list come back as
 * null, so callers have to handle a null result.
 */
using Autodesk.Revit.DB;
using RalneFen.Definitions;

namespace RalneFen.Revit2022 {
    internal partial class ParameterHelper {
        /// <summary>
        /// Returns the ParameterTypeId entry whose branch literal equals the integer value of
        /// builtInParameter, or null when no branch matches. The lookup is a linear scan. For input
        /// -1010003 it stops at the very first test, while input -1012607 matches only at the last
        /// test, after every earlier literal has been compared and rejected. Matching is on the
        /// number alone, so the enum member's name plays no part: a RevitBuiltInParameter member
        /// whose numeric value differs from the literal here is not found, even if its name
        /// resembles the target property.
        /// </summary>
        internal static ForgeTypeId GetForgeTypeId_Part_G_P(RevitBuiltInParameter builtInParameter) {
            // Starting at null makes null the answer for every unlisted code. When none of the
            // branches below is entered, nothing overwrites this value and it is returned
            // unchanged at the end. For example, an input whose integer value is 0 fails every
            // test and the method returns null.
            ForgeTypeId result = null;

            // The cast compares the enum by its underlying integer, so each literal below must
            // equal the numeric value of the intended enum member exactly. The cast is written
            // again in every condition and runs once for each test reached. A code near the end of
            // the chain therefore pays for all the earlier comparisons before it matches.
            if ((int)builtInParameter == -1010003) {
                result = ParameterTypeId.GenericDepth;
            } else if ((int)builtInParameter == -1155116) {
                result = ParameterTypeId.GenericZoneName;
            } else if ((int)builtInParameter == -1007720) {
                result = ParameterTypeId.GeoLocation;
            } else if ((int)builtInParameter == -1001808) {
                result = ParameterTypeId.GeomVisibilityParam;
            } else if ((int)builtInParameter == -1005173) {
                result = ParameterTypeId.GraphicDisplayOptions;
            } else if ((int)builtInParameter == -1005135) {
                result = ParameterTypeId.GraphicDisplayOptionsBackground;
            } else if ((int)builtInParameter == -1005136) {
                result = ParameterTypeId.GraphicDisplayOptionsFog;
            } else if ((int)builtInParameter == -1005133) {
                result = ParameterTypeId.GraphicDisplayOptionsLighting;
            } else if ((int)builtInParameter == -1005131) {
                result = ParameterTypeId.GraphicDisplayOptionsModel;
            } else if ((int)builtInParameter == -1005137) {
                result = ParameterTypeId.GraphicDisplayOptionsPhotoExposure;
            } else if ((int)builtInParameter == -1005132) {
                result = ParameterTypeId.GraphicDisplayOptionsShadows;
            } else if ((int)builtInParameter == -1154615) {
                result = ParameterTypeId.GraphicDisplayOptionsSketchyLines;
            } else if ((int)builtInParameter == -1005134) {
                result = ParameterTypeId.GraphicDisplayOptionsSsIntensity;
            } else if ((int)builtInParameter == -1114396) {
                result = ParameterTypeId.GridBankColNum;
            } else if ((int)builtInParameter == -1114398) {
                result = ParameterTypeId.GridBankColWidth;
            } else if ((int)builtInParameter == -1114397) {
                result = ParameterTypeId.GridBankRowHeight;
            } else if ((int)builtInParameter == -1114395) {
                result = ParameterTypeId.GridBankRowNum;
            } else if ((int)builtInParameter == -1008004) {
                result = ParameterTypeId.GridBubbleEndn1;
            } else if ((int)builtInParameter == -1008005) {
                result = ParameterTypeId.GridBubbleEndn2;
            } else if ((int)builtInParameter == -1006703) {
                result = ParameterTypeId.GridBubbleLinePen;
            } else if ((int)builtInParameter == -1006706) {
                result = ParameterTypeId.GridCenterSegmentColor;
            } else if ((int)builtInParameter == -1006707) {
                result = ParameterTypeId.GridCenterSegmentPattern;
            } else if ((int)builtInParameter == -1006704) {
                result = ParameterTypeId.GridCenterSegmentStyle;
            } else if ((int)builtInParameter == -1006705) {
                result = ParameterTypeId.GridCenterSegmentWeight;
            } else if ((int)builtInParameter == -1006709) {
                result = ParameterTypeId.GridEndSegmentColor;
            } else if ((int)builtInParameter == -1006710) {
                result = ParameterTypeId.GridEndSegmentPattern;
            } else if ((int)builtInParameter == -1006708) {
                result = ParameterTypeId.GridEndSegmentWeight;
            } else if ((int)builtInParameter == -1006711) {
                result = ParameterTypeId.GridEndSegmentsLength;
            } else if ((int)builtInParameter == -1006700) {
                result = ParameterTypeId.GridHeadTag;
            } else if ((int)builtInParameter == -1013448) {
                result = ParameterTypeId.GridNetLocationMark;
            } else if ((int)builtInParameter == -1013308) {
                result = ParameterTypeId.GridlineSpecStatus;
            } else if ((int)builtInParameter == -1133502) {
                result = ParameterTypeId.GroupAllowedViewTypes;
            } else if ((int)builtInParameter == -1133503) {
                result = ParameterTypeId.GroupAttachedParentName;
            } else if ((int)builtInParameter == -1133500) {
                result = ParameterTypeId.GroupLevel;
            } else if ((int)builtInParameter == -1133501) {
                result = ParameterTypeId.GroupOffsetFromLevel;
            } else if ((int)builtInParameter == -1010018) {
                result = ParameterTypeId.GroupnameParam;
            } else if ((int)builtInParameter == -1013002) {
                result = ParameterTypeId.GuideGridNameParam;
            } else if ((int)builtInParameter == -1013001) {
                result = ParameterTypeId.GuideGridSpacingParam;
            } else if ((int)builtInParameter == -1012823) {
                result = ParameterTypeId.GutterMaterialParam;
            } else if ((int)builtInParameter == -1012836) {
                result = ParameterTypeId.GutterProfileParam;
            } else if ((int)builtInParameter == -1150342) {
                result = ParameterTypeId.HandrailHandClearanceParam;
            } else if ((int)builtInParameter == -1150340) {
                result = ParameterTypeId.HandrailHeightParam;
            } else if ((int)builtInParameter == -1150341) {
                result = ParameterTypeId.HandrailProjectionParam;
            } else if ((int)builtInParameter == -1150355) {
                result = ParameterTypeId.HandrailSupportsJustificationParam;
            } else if ((int)builtInParameter == -1150352) {
                result = ParameterTypeId.HandrailSupportsLayoutParam;
            } else if ((int)builtInParameter == -1150354) {
                result = ParameterTypeId.HandrailSupportsNumberParam;
            } else if ((int)builtInParameter == -1150353) {
                result = ParameterTypeId.HandrailSupportsSpacingParam;
            } else if ((int)builtInParameter == -1150351) {
                result = ParameterTypeId.HandrailSupportsTypeParam;
            } else if ((int)builtInParameter == -1006206) {
                result = ParameterTypeId.HeadOnPlacementMethod;
            } else if ((int)builtInParameter == -1006447) {
                result = ParameterTypeId.HeavyEndPen;
            } else if ((int)builtInParameter == -1006420) {
                result = ParameterTypeId.HeavyTickMarkPen;
            } else if ((int)builtInParameter == -1012805) {
                result = ParameterTypeId.HostAreaComputed;
            } else if ((int)builtInParameter == -1002108) {
                result = ParameterTypeId.HostIdParam;
            } else if ((int)builtInParameter == -1001124) {
                result = ParameterTypeId.HostPanelScheduleAsPanelParam;
            } else if ((int)builtInParameter == -1001953) {
                result = ParameterTypeId.HostPerimeterComputed;
            } else if ((int)builtInParameter == -1001603) {
                result = ParameterTypeId.HostSseCurvedEdgeConditionParam;
            } else if ((int)builtInParameter == -1012806) {
                result = ParameterTypeId.HostVolumeComputed;
            } else if ((int)builtInParameter == -1010017) {
                result = ParameterTypeId.IconIndexParam;
            } else if ((int)builtInParameter == -1002100) {
                result = ParameterTypeId.IdParam;
            } else if ((int)builtInParameter == -1019009) {
                result = ParameterTypeId.IfcApplicationName;
            } else if ((int)builtInParameter == -1019010) {
                result = ParameterTypeId.IfcApplicationVersion;
            } else if ((int)builtInParameter == -1019003) {
                result = ParameterTypeId.IfcBuildingGuid;
            } else if ((int)builtInParameter == -1019000) {
                result = ParameterTypeId.IfcGuid;
            } else if ((int)builtInParameter == -1019011) {
                result = ParameterTypeId.IfcOrganization;
            } else if ((int)builtInParameter == -1019002) {
                result = ParameterTypeId.IfcProjectGuid;
            } else if ((int)builtInParameter == -1019004) {
                result = ParameterTypeId.IfcSiteGuid;
            } else if ((int)builtInParameter == -1019001) {
                result = ParameterTypeId.IfcTypeGuid;
            } else if ((int)builtInParameter == -1007733) {
                result = ParameterTypeId.ImportAdtComponentsDesc;
            } else if ((int)builtInParameter == -1007734) {
                result = ParameterTypeId.ImportAdtEntityHeight;
            } else if ((int)builtInParameter == -1007736) {
                result = ParameterTypeId.ImportAdtEntityLength;
            } else if ((int)builtInParameter == -1007738) {
                result = ParameterTypeId.ImportAdtEntityRoll;
            } else if ((int)builtInParameter == -1007731) {
                result = ParameterTypeId.ImportAdtEntityStructType;
            } else if ((int)builtInParameter == -1007732) {
                result = ParameterTypeId.ImportAdtEntityStyle;
            } else if ((int)builtInParameter == -1007737) {
                result = ParameterTypeId.ImportAdtEntityThickness;
            } else if ((int)builtInParameter == -1007730) {
                result = ParameterTypeId.ImportAdtEntityType;
            } else if ((int)builtInParameter == -1007735) {
                result = ParameterTypeId.ImportAdtEntityWidth;
            } else if ((int)builtInParameter == -1007705) {
                result = ParameterTypeId.ImportBackground;
            } else if ((int)builtInParameter == -1007702) {
                result = ParameterTypeId.ImportBaseLevel;
            } else if ((int)builtInParameter == -1007703) {
                result = ParameterTypeId.ImportBaseLevelOffset;
            } else if ((int)builtInParameter == -1007704) {
                result = ParameterTypeId.ImportDisplayUnits;
            } else if ((int)builtInParameter == -1007706) {
                result = ParameterTypeId.ImportInstanceScale;
            } else if ((int)builtInParameter == -1007701) {
                result = ParameterTypeId.ImportScale;
            } else if ((int)builtInParameter == -1007700) {
                result = ParameterTypeId.ImportSymbolName;
            } else if ((int)builtInParameter == -1155213) {
                result = ParameterTypeId.InfrastructureAlignmentDescription;
            } else if ((int)builtInParameter == -1155211) {
                result = ParameterTypeId.InfrastructureAlignmentDisplayedEndStation;
            } else if ((int)builtInParameter == -1155212) {
                result = ParameterTypeId.InfrastructureAlignmentDisplayedStartStation;
            } else if ((int)builtInParameter == -1155214) {
                result = ParameterTypeId.InfrastructureAlignmentName;
            } else if ((int)builtInParameter == -1001834) {
                result = ParameterTypeId.InsertOrientation;
            } else if ((int)builtInParameter == -1001360) {
                result = ParameterTypeId.InstanceElevationParam;
            } else if ((int)builtInParameter == -1001364) {
                result = ParameterTypeId.InstanceFreeHostOffsetParam;
            } else if ((int)builtInParameter == -1001363) {
                result = ParameterTypeId.InstanceFreeHostParam;
            } else if ((int)builtInParameter == -1001362) {
                result = ParameterTypeId.InstanceHeadHeightParam;
            } else if ((int)builtInParameter == -1001375) {
                result = ParameterTypeId.InstanceLengthParam;
            } else if ((int)builtInParameter == -1150173) {
                result = ParameterTypeId.InstanceMoveBaseWithGrids;
            } else if ((int)builtInParameter == -1150172) {
                result = ParameterTypeId.InstanceMoveTopWithGrids;
            } else if ((int)builtInParameter == -1001371) {
                result = ParameterTypeId.InstanceMovesWithGridParam;
            } else if ((int)builtInParameter == -1001370) {
                result = ParameterTypeId.InstanceOffsetPosParam;
            } else if ((int)builtInParameter == -1001383) {
                result = ParameterTypeId.InstanceReferenceLevelParam;
            } else if ((int)builtInParameter == -1001365) {
                result = ParameterTypeId.InstanceScheduleOnlyLevelParam;
            } else if ((int)builtInParameter == -1001361) {
                result = ParameterTypeId.InstanceSillHeightParam;
            } else if ((int)builtInParameter == -1001381) {
                result = ParameterTypeId.InstanceStructUsageParam;
            } else if ((int)builtInParameter == -1011101) {
                result = ParameterTypeId.InsulationScale;
            } else if ((int)builtInParameter == -1011100) {
                result = ParameterTypeId.InsulationWidth;
            } else if ((int)builtInParameter == -1006523) {
                result = ParameterTypeId.InteriorTickDisplay;
            } else if ((int)builtInParameter == -1) {
                result = null;
            } else if ((int)builtInParameter == -1006205) {
                result = ParameterTypeId.IsVisibleParam;
            } else if ((int)builtInParameter == -1012870) {
                result = ParameterTypeId.JoinStrengthOrder;
            } else if ((int)builtInParameter == -1013432) {
                result = ParameterTypeId.JoistSystemClearSpacingParam;
            } else if ((int)builtInParameter == -1140757) {
                result = ParameterTypeId.JoistSystemElemTagNewMembersView;
            } else if ((int)builtInParameter == -1013431) {
                result = ParameterTypeId.JoistSystemFixedSpacingParam;
            } else if ((int)builtInParameter == -1013409) {
                result = ParameterTypeId.JoistSystemJustificationParam;
            } else if ((int)builtInParameter == -1013410) {
                result = ParameterTypeId.JoistSystemLayoutRuleParam;
            } else if ((int)builtInParameter == -1013430) {
                result = ParameterTypeId.JoistSystemMaximumSpacingParam;
            } else if ((int)builtInParameter == -1013419) {
                result = ParameterTypeId.JoistSystemNewBeamTypeNoFamNameParam;
            } else if ((int)builtInParameter == -1013411) {
                result = ParameterTypeId.JoistSystemNewBeamTypeParam;
            } else if ((int)builtInParameter == -1013415) {
                result = ParameterTypeId.JoistSystemNumBeamsSameType;
            } else if ((int)builtInParameter == -1013407) {
                result = ParameterTypeId.JoistSystemNumberOfLinesParam;
            } else if ((int)builtInParameter == -1013408) {
                result = ParameterTypeId.JoistSystemSpacingParam;
            } else if ((int)builtInParameter == -1006503) {
                result = ParameterTypeId.KeepReadable;
            } else if ((int)builtInParameter == -1140423) {
                result = ParameterTypeId.KeySourceParam;
            } else if ((int)builtInParameter == -1140418) {
                result = ParameterTypeId.KeyValue;
            } else if ((int)builtInParameter == -1140421) {
                result = ParameterTypeId.KeynoteNumber;
            } else if ((int)builtInParameter == -1140422) {
                result = ParameterTypeId.KeynoteParam;
            } else if ((int)builtInParameter == -1140419) {
                result = ParameterTypeId.KeynoteText;
            } else if ((int)builtInParameter == -1142000) {
                result = ParameterTypeId.LayoutnodeCurvetypeParam;
            } else if ((int)builtInParameter == -1006426) {
                result = ParameterTypeId.LeaderArrowWidth;
            } else if ((int)builtInParameter == -1006315) {
                result = ParameterTypeId.LeaderArrowhead;
            } else if ((int)builtInParameter == -1150230) {
                result = ParameterTypeId.LeaderLeftAttachment;
            } else if ((int)builtInParameter == -1006502) {
                result = ParameterTypeId.LeaderLine;
            } else if ((int)builtInParameter == -1006501) {
                result = ParameterTypeId.LeaderOffsetSheet;
            } else if ((int)builtInParameter == -1150231) {
                result = ParameterTypeId.LeaderRightAttachment;
            } else if ((int)builtInParameter == -1133750) {
                result = ParameterTypeId.LegendComponent;
            } else if ((int)builtInParameter == -1133753) {
                result = ParameterTypeId.LegendComponentDetailLevel;
            } else if ((int)builtInParameter == -1133752) {
                result = ParameterTypeId.LegendComponentLength;
            } else if ((int)builtInParameter == -1133751) {
                result = ParameterTypeId.LegendComponentView;
            } else if ((int)builtInParameter == -1006941) {
                result = ParameterTypeId.LevelAttrRoomComputationAutomatic;
            } else if ((int)builtInParameter == -1006940) {
                result = ParameterTypeId.LevelAttrRoomComputationHeight;
            } else if ((int)builtInParameter == -1012010) {
                result = ParameterTypeId.LevelDataFloorArea;
            } else if ((int)builtInParameter == -1012009) {
                result = ParameterTypeId.LevelDataFloorPerimeter;
            } else if ((int)builtInParameter == -1012017) {
                result = ParameterTypeId.LevelDataMassFamilyAndTypeParam;
            } else if ((int)builtInParameter == -1012016) {
                result = ParameterTypeId.LevelDataMassFamilyParam;
            } else if ((int)builtInParameter == -1012019) {
                result = ParameterTypeId.LevelDataMassInstanceComments;
            } else if ((int)builtInParameter == -1012018) {
                result = ParameterTypeId.LevelDataMassTypeComments;
            } else if ((int)builtInParameter == -1012020) {
                result = ParameterTypeId.LevelDataMassTypeDescription;
            } else if ((int)builtInParameter == -1012013) {
                result = ParameterTypeId.LevelDataMassTypeParam;
            } else if ((int)builtInParameter == -1012014) {
                result = ParameterTypeId.LevelDataOwningLevel;
            } else if ((int)builtInParameter == -1012015) {
                result = ParameterTypeId.LevelDataSpaceUsage;
            } else if ((int)builtInParameter == -1012011) {
                result = ParameterTypeId.LevelDataSurfaceArea;
            } else if ((int)builtInParameter == -1012012) {
                result = ParameterTypeId.LevelDataVolume;
            } else if ((int)builtInParameter == -1007102) {
                result = ParameterTypeId.LevelElev;
            } else if ((int)builtInParameter == -1007100) {
                result = ParameterTypeId.LevelHeadTag;
            } else if ((int)builtInParameter == -1007111) {
                result = ParameterTypeId.LevelIsBuildingStory;
            } else if ((int)builtInParameter == -1150195) {
                result = ParameterTypeId.LevelIsGroundPlane;
            } else if ((int)builtInParameter == -1007112) {
                result = ParameterTypeId.LevelIsStructural;
            } else if ((int)builtInParameter == -1007101) {
                result = ParameterTypeId.LevelName;
            } else if ((int)builtInParameter == -1001952) {
                result = ParameterTypeId.LevelParam;
            } else if ((int)builtInParameter == -1007109) {
                result = ParameterTypeId.LevelRelativeBaseType;
            } else if ((int)builtInParameter == -1006939) {
                result = ParameterTypeId.LevelRoomComputationHeight;
            } else if ((int)builtInParameter == -1007110) {
                result = ParameterTypeId.LevelUpToLevel;
            } else if ((int)builtInParameter == -1010501) {
                result = ParameterTypeId.LightingFixtureLamp;
            } else if ((int)builtInParameter == -1010508) {
                result = ParameterTypeId.LightingFixtureLightEmitter;
            } else if ((int)builtInParameter == -1010500) {
                result = ParameterTypeId.LightingFixtureWattage;
            } else if ((int)builtInParameter == -1006304) {
                result = ParameterTypeId.LineColor;
            } else if ((int)builtInParameter == -1006305) {
                result = ParameterTypeId.LinePattern;
            } else if ((int)builtInParameter == -1006303) {
                result = ParameterTypeId.LinePen;
            } else if ((int)builtInParameter == -1006624) {
                result = ParameterTypeId.LineShapeAtCorner;
            } else if ((int)builtInParameter == -1006467) {
                result = ParameterTypeId.LinearDimType;
            } else if ((int)builtInParameter == -1015080) {
                result = ParameterTypeId.LoadAllNon0Loads;
            } else if ((int)builtInParameter == -1015069) {
                result = ParameterTypeId.LoadAreaArea;
            } else if ((int)builtInParameter == -1015060) {
                result = ParameterTypeId.LoadAreaForceFx1;
            } else if ((int)builtInParameter == -1015063) {
                result = ParameterTypeId.LoadAreaForceFx2;
            } else if ((int)builtInParameter == -1015066) {
                result = ParameterTypeId.LoadAreaForceFx3;
            } else if ((int)builtInParameter == -1015061) {
                result = ParameterTypeId.LoadAreaForceFy1;
            } else if ((int)builtInParameter == -1015064) {
                result = ParameterTypeId.LoadAreaForceFy2;
            } else if ((int)builtInParameter == -1015067) {
                result = ParameterTypeId.LoadAreaForceFy3;
            } else if ((int)builtInParameter == -1015062) {
                result = ParameterTypeId.LoadAreaForceFz1;
            } else if ((int)builtInParameter == -1015065) {
                result = ParameterTypeId.LoadAreaForceFz2;
            } else if ((int)builtInParameter == -1015068) {
                result = ParameterTypeId.LoadAreaForceFz3;
            } else if ((int)builtInParameter == -1015070) {
                result = ParameterTypeId.LoadAreaIsProjected;
            } else if ((int)builtInParameter == -1015205) {
                result = ParameterTypeId.LoadArrowSeparation;
            } else if ((int)builtInParameter == -1015207) {
                result = ParameterTypeId.LoadAttrAreaForceScaleFactor;
            } else if ((int)builtInParameter == -1015200) {
                result = ParameterTypeId.LoadAttrForceArrowType;
            } else if ((int)builtInParameter == -1015201) {
                result = ParameterTypeId.LoadAttrForceScaleFactor;
            } else if ((int)builtInParameter == -1015206) {
                result = ParameterTypeId.LoadAttrLinearForceScaleFactor;
            } else if ((int)builtInParameter == -1015202) {
                result = ParameterTypeId.LoadAttrMomentArrowArc;
            } else if ((int)builtInParameter == -1015203) {
                result = ParameterTypeId.LoadAttrMomentArrowLine;
            } else if ((int)builtInParameter == -1015204) {
                result = ParameterTypeId.LoadAttrMomentScaleFactor;
            } else if ((int)builtInParameter == -1015000) {
                result = ParameterTypeId.LoadCaseId;
            } else if ((int)builtInParameter == -1015250) {
                result = ParameterTypeId.LoadCaseName;
            } else if ((int)builtInParameter == -1015252) {
                result = ParameterTypeId.LoadCaseNature;
            } else if ((int)builtInParameter == -1015082) {
                result = ParameterTypeId.LoadCaseNatureText;
            } else if ((int)builtInParameter == -1015251) {
                result = ParameterTypeId.LoadCaseNumber;
            } else if ((int)builtInParameter == -1015253) {
                result = ParameterTypeId.LoadCaseSubcategory;
            } else if ((int)builtInParameter == -1015256) {
                result = ParameterTypeId.LoadCombinationFactor;
            } else if ((int)builtInParameter == -1015255) {
                result = ParameterTypeId.LoadCombinationName;
            } else if ((int)builtInParameter == -1015083) {
                result = ParameterTypeId.LoadComments;
            } else if ((int)builtInParameter == -1015084) {
                result = ParameterTypeId.LoadDescription;
            } else if ((int)builtInParameter == -1015010) {
                result = ParameterTypeId.LoadForceFx;
            } else if ((int)builtInParameter == -1015011) {
                result = ParameterTypeId.LoadForceFy;
            } else if ((int)builtInParameter == -1015012) {
                result = ParameterTypeId.LoadForceFz;
            } else if ((int)builtInParameter == -1015004) {
                result = ParameterTypeId.LoadIsCreatedByApi;
            } else if ((int)builtInParameter == -1015006) {
                result = ParameterTypeId.LoadIsHosted;
            } else if ((int)builtInParameter == -1015042) {
                result = ParameterTypeId.LoadIsProjected;
            } else if ((int)builtInParameter == -1015005) {
                result = ParameterTypeId.LoadIsReaction;
            } else if ((int)builtInParameter == -1015003) {
                result = ParameterTypeId.LoadIsUniform;
            } else if ((int)builtInParameter == -1015030) {
                result = ParameterTypeId.LoadLinearForceFx1;
            } else if ((int)builtInParameter == -1015033) {
                result = ParameterTypeId.LoadLinearForceFx2;
            } else if ((int)builtInParameter == -1015031) {
                result = ParameterTypeId.LoadLinearForceFy1;
            } else if ((int)builtInParameter == -1015034) {
                result = ParameterTypeId.LoadLinearForceFy2;
            } else if ((int)builtInParameter == -1015032) {
                result = ParameterTypeId.LoadLinearForceFz1;
            } else if ((int)builtInParameter == -1015035) {
                result = ParameterTypeId.LoadLinearForceFz2;
            } else if ((int)builtInParameter == -1015043) {
                result = ParameterTypeId.LoadLinearLength;
            } else if ((int)builtInParameter == -1015013) {
                result = ParameterTypeId.LoadMomentMx;
            } else if ((int)builtInParameter == -1015036) {
                result = ParameterTypeId.LoadMomentMx1;
            } else if ((int)builtInParameter == -1015039) {
                result = ParameterTypeId.LoadMomentMx2;
            } else if ((int)builtInParameter == -1015014) {
                result = ParameterTypeId.LoadMomentMy;
            } else if ((int)builtInParameter == -1015037) {
                result = ParameterTypeId.LoadMomentMy1;
            } else if ((int)builtInParameter == -1015040) {
                result = ParameterTypeId.LoadMomentMy2;
            } else if ((int)builtInParameter == -1015015) {
                result = ParameterTypeId.LoadMomentMz;
            } else if ((int)builtInParameter == -1015038) {
                result = ParameterTypeId.LoadMomentMz1;
            } else if ((int)builtInParameter == -1015041) {
                result = ParameterTypeId.LoadMomentMz2;
            } else if ((int)builtInParameter == -1015254) {
                result = ParameterTypeId.LoadNatureName;
            } else if ((int)builtInParameter == -1015259) {
                result = ParameterTypeId.LoadUsageName;
            } else if ((int)builtInParameter == -1015001) {
                result = ParameterTypeId.LoadUseLocalCoordinateSystem;
            } else if ((int)builtInParameter == -1150163) {
                result = ParameterTypeId.LockedBaseOffset;
            } else if ((int)builtInParameter == -1150165) {
                result = ParameterTypeId.LockedEndOffset;
            } else if ((int)builtInParameter == -1150164) {
                result = ParameterTypeId.LockedStartOffset;
            } else if ((int)builtInParameter == -1150162) {
                result = ParameterTypeId.LockedTopOffset;
            } else if ((int)builtInParameter == -1007354) {
                result = ParameterTypeId.LvMullionLeg1;
            } else if ((int)builtInParameter == -1007355) {
                result = ParameterTypeId.LvMullionLeg2;
            } else if ((int)builtInParameter == -1133902) {
                result = ParameterTypeId.MarkupsCreated;
            } else if ((int)builtInParameter == -1133903) {
                result = ParameterTypeId.MarkupsCreator;
            } else if ((int)builtInParameter == -1133906) {
                result = ParameterTypeId.MarkupsHistory;
            } else if ((int)builtInParameter == -1133904) {
                result = ParameterTypeId.MarkupsLabel;
            } else if ((int)builtInParameter == -1133901) {
                result = ParameterTypeId.MarkupsModified;
            } else if ((int)builtInParameter == -1133907) {
                result = ParameterTypeId.MarkupsNotes;
            } else if ((int)builtInParameter == -1133908) {
                result = ParameterTypeId.MarkupsPrivate;
            } else if ((int)builtInParameter == -1133905) {
                result = ParameterTypeId.MarkupsStatus;
            } else if ((int)builtInParameter == -1012030) {
                result = ParameterTypeId.MassDataConceptualConstruction;
            } else if ((int)builtInParameter == -1012040) {
                result = ParameterTypeId.MassDataGlazingIsShaded;
            } else if ((int)builtInParameter == -1012032) {
                result = ParameterTypeId.MassDataMassExteriorWallArea;
            } else if ((int)builtInParameter == -1012033) {
                result = ParameterTypeId.MassDataMassInteriorWallArea;
            } else if ((int)builtInParameter == -1012037) {
                result = ParameterTypeId.MassDataMassOpeningArea;
            } else if ((int)builtInParameter == -1012034) {
                result = ParameterTypeId.MassDataMassRoofArea;
            } else if ((int)builtInParameter == -1012036) {
                result = ParameterTypeId.MassDataMassSkylightArea;
            } else if ((int)builtInParameter == -1012035) {
                result = ParameterTypeId.MassDataMassWindowArea;
            } else if ((int)builtInParameter == -1012039) {
                result = ParameterTypeId.MassDataPercentageGlazing;
            } else if ((int)builtInParameter == -1012043) {
                result = ParameterTypeId.MassDataPercentageSkylights;
            } else if ((int)builtInParameter == -1012041) {
                result = ParameterTypeId.MassDataShadeDepth;
            } else if ((int)builtInParameter == -1012042) {
                result = ParameterTypeId.MassDataSillHeight;
            } else if ((int)builtInParameter == -1012044) {
                result = ParameterTypeId.MassDataSkylightWidth;
            } else if ((int)builtInParameter == -1012098) {
                result = ParameterTypeId.MassDataSlab;
            } else if ((int)builtInParameter == -1012031) {
                result = ParameterTypeId.MassDataSubcategory;
            } else if ((int)builtInParameter == -1012045) {
                result = ParameterTypeId.MassDataSurfaceDataSource;
            } else if ((int)builtInParameter == -1012038) {
                result = ParameterTypeId.MassDataUnderground;
            } else if ((int)builtInParameter == -1012005) {
                result = ParameterTypeId.MassFloorAreaLevels;
            } else if ((int)builtInParameter == -1012004) {
                result = ParameterTypeId.MassGrossArea;
            } else if ((int)builtInParameter == -1012006) {
                result = ParameterTypeId.MassGrossSurfaceArea;
            } else if ((int)builtInParameter == -1012007) {
                result = ParameterTypeId.MassGrossVolume;
            } else if ((int)builtInParameter == -1012023) {
                result = ParameterTypeId.MassSurfacedataMaterial;
            } else if ((int)builtInParameter == -1012027) {
                result = ParameterTypeId.MassZoneConditionTypeParam;
            } else if ((int)builtInParameter == -1012025) {
                result = ParameterTypeId.MassZoneFloorArea;
            } else if ((int)builtInParameter == -1012022) {
                result = ParameterTypeId.MassZoneMaterial;
            } else if ((int)builtInParameter == -1012026) {
                result = ParameterTypeId.MassZoneSpaceTypeParam;
            } else if ((int)builtInParameter == -1012021) {
                result = ParameterTypeId.MassZoneVolume;
            } else if ((int)builtInParameter == -1012000) {
                result = ParameterTypeId.MassingIntegrationLevel;
            } else if ((int)builtInParameter == -1140752) {
                result = ParameterTypeId.MatchlineBottomOffset;
            } else if ((int)builtInParameter == -1140754) {
                result = ParameterTypeId.MatchlineBottomPlane;
            } else if ((int)builtInParameter == -1140751) {
                result = ParameterTypeId.MatchlineTopOffset;
            } else if ((int)builtInParameter == -1140753) {
                result = ParameterTypeId.MatchlineTopPlane;
            } else if ((int)builtInParameter == -1140360) {
                result = ParameterTypeId.MaterialArea;
            } else if ((int)builtInParameter == -1140359) {
                result = ParameterTypeId.MaterialAspaint;
            } else if ((int)builtInParameter == -1152337) {
                result = ParameterTypeId.MaterialAssetParamAssetLibId;
            } else if ((int)builtInParameter == -1152338) {
                result = ParameterTypeId.MaterialAssetParamCommonSharedAsset;
            } else if ((int)builtInParameter == -1152339) {
                result = ParameterTypeId.MaterialAssetParamExternalMaterialId;
            } else if ((int)builtInParameter == -1152340) {
                result = ParameterTypeId.MaterialAssetParamSource;
            } else if ((int)builtInParameter == -1152341) {
                result = ParameterTypeId.MaterialAssetParamSourceUrl;
            } else if ((int)builtInParameter == -1002107) {
                result = ParameterTypeId.MaterialIdParam;
            } else if ((int)builtInParameter == -1140355) {
                result = ParameterTypeId.MaterialName;
            } else if ((int)builtInParameter == -1002550) {
                result = ParameterTypeId.MaterialParamColor;
            } else if ((int)builtInParameter == -1002552) {
                result = ParameterTypeId.MaterialParamGlow;
            } else if ((int)builtInParameter == -1002554) {
                result = ParameterTypeId.MaterialParamShininess;
            } else if ((int)builtInParameter == -1002553) {
                result = ParameterTypeId.MaterialParamSmoothness;
            } else if ((int)builtInParameter == -1002551) {
                result = ParameterTypeId.MaterialParamTransparency;
            } else if ((int)builtInParameter == -1140361) {
                result = ParameterTypeId.MaterialVolume;
            } else if ((int)builtInParameter == -1001120) {
                result = ParameterTypeId.MeasureFromStructure;
            } else if ((int)builtInParameter == -1153112) {
                result = ParameterTypeId.MechanicalEquipmentSetIdParam;
            } else if ((int)builtInParameter == -1153111) {
                result = ParameterTypeId.MechanicalEquipmentSetName;
            } else if ((int)builtInParameter == -1153109) {
                result = ParameterTypeId.MechanicalEquipmentSetOnDuty;
            } else if ((int)builtInParameter == -1153110) {
                result = ParameterTypeId.MechanicalEquipmentSetOnStandby;
            } else if ((int)builtInParameter == -1153511) {
                result = ParameterTypeId.MepAirloopFantype;
            } else if ((int)builtInParameter == -1153504) {
                result = ParameterTypeId.MepAirloopHeatexchangerType;
            } else if ((int)builtInParameter == -1153505) {
                result = ParameterTypeId.MepAirloopPreheatCoiltype;
            } else if ((int)builtInParameter == -1153106) {
                result = ParameterTypeId.MepAnalyticalCriticalpathParam;
            } else if ((int)builtInParameter == -1153518) {
                result = ParameterTypeId.MepAnalyticalEquipmentName;
            } else if ((int)builtInParameter == -1153113) {
                result = ParameterTypeId.MepAnalyticalLoopBoundaryParam;
            } else if ((int)builtInParameter == -1153500) {
                result = ParameterTypeId.MepAnalyticalLoopName;
            } else if ((int)builtInParameter == -1153105) {
                result = ParameterTypeId.MepAnalyticalPipeDesignflow;
            } else if ((int)builtInParameter == -1153510) {
                result = ParameterTypeId.MepChilledWaterLoop;
            } else if ((int)builtInParameter == -1153503) {
                result = ParameterTypeId.MepCondenserWaterLoop;
            } else if ((int)builtInParameter == -1153509) {
                result = ParameterTypeId.MepCoolingCoilType;
            } else if ((int)builtInParameter == -1153529) {
                result = ParameterTypeId.MepElecZoneEquipmentType;
            } else if ((int)builtInParameter == -1153103) {
                result = ParameterTypeId.MepEquipmentCalcPipingflowParam;
            } else if ((int)builtInParameter == -1153104) {
                result = ParameterTypeId.MepEquipmentCalcPipingpressuredropParam;
            } else if ((int)builtInParameter == -1153100) {
                result = ParameterTypeId.MepEquipmentClassification;
            } else if ((int)builtInParameter == -1153507) {
                result = ParameterTypeId.MepHeatingCoilType;
            } else if ((int)builtInParameter == -1153508) {
                result = ParameterTypeId.MepHeatingHotwaterLoop;
            } else if ((int)builtInParameter == -1153114) {
                result = ParameterTypeId.MepIgnoreFlowAnalysis;
            } else if ((int)builtInParameter == -1153506) {
                result = ParameterTypeId.MepPreheatHotwaterLoop;
            } else if ((int)builtInParameter == -1140259) {
                result = ParameterTypeId.MepProfileTypeParam;
            } else if ((int)builtInParameter == -1153514) {
                result = ParameterTypeId.MepReheatCoilType;
            } else if ((int)builtInParameter == -1153526) {
                result = ParameterTypeId.MepReheatHotwaterLoop;
            } else if ((int)builtInParameter == -1133418) {
                result = ParameterTypeId.MepSystemFillGraphicsOverridesParam;
            } else if ((int)builtInParameter == -1140331) {
                result = ParameterTypeId.MepSystemLineGraphicsOverridesParam;
            } else if ((int)builtInParameter == -1153527) {
                result = ParameterTypeId.MepVrfLoop;
            } else if ((int)builtInParameter == -1153502) {
                result = ParameterTypeId.MepWaterloopChillertype;
            } else if ((int)builtInParameter == -1153501) {
                result = ParameterTypeId.MepWaterloopType;
            } else if ((int)builtInParameter == -1153516) {
                result = ParameterTypeId.MepZoneAirLoop;
            } else if ((int)builtInParameter == -1153519) {
                result = ParameterTypeId.MepZoneEquipment;
            } else if ((int)builtInParameter == -1153513) {
                result = ParameterTypeId.MepZoneEquipmentBehavior;
            } else if ((int)builtInParameter == -1153528) {
                result = ParameterTypeId.MepZoneEquipmentDrawVentilation;
            } else if ((int)builtInParameter == -1153512) {
                result = ParameterTypeId.MepZoneEquipmentType;
            } else if ((int)builtInParameter == -1153517) {
                result = ParameterTypeId.MepZoneHotwaterLoop;
            } else if ((int)builtInParameter == -1002109) {
                result = ParameterTypeId.ModelCategoryIdParam;
            } else if ((int)builtInParameter == -1005165) {
                result = ParameterTypeId.ModelGraphicsStyle;
            } else if ((int)builtInParameter == -1005172) {
                result = ParameterTypeId.ModelGraphicsStyleAnonDraft;
            } else if ((int)builtInParameter == -1001818) {
                result = ParameterTypeId.ModelOrSymbolic;
            } else if ((int)builtInParameter == -1006336) {
                result = ParameterTypeId.ModelTextSize;
            } else if ((int)builtInParameter == -1155220) {
                result = ParameterTypeId.MovesWithGridParam;
            } else if ((int)builtInParameter == -1007363) {
                result = ParameterTypeId.MullionAngle;
            } else if ((int)builtInParameter == -1007353) {
                result = ParameterTypeId.MullionCornerType;
            } else if ((int)builtInParameter == -1007356) {
                result = ParameterTypeId.MullionDepth;
            } else if ((int)builtInParameter == -1007357) {
                result = ParameterTypeId.MullionDepth1;
            } else if ((int)builtInParameter == -1007358) {
                result = ParameterTypeId.MullionDepth2;
            } else if ((int)builtInParameter == -1007352) {
                result = ParameterTypeId.MullionFamType;
            } else if ((int)builtInParameter == -1007351) {
                result = ParameterTypeId.MullionOffset;
            } else if ((int)builtInParameter == -1007362) {
                result = ParameterTypeId.MullionPosition;
            } else if ((int)builtInParameter == -1007361) {
                result = ParameterTypeId.MullionProfile;
            } else if ((int)builtInParameter == -1007009) {
                result = ParameterTypeId.MultiLeaderTagUi;
            } else if ((int)builtInParameter == -1007053) {
                result = ParameterTypeId.MultiReferenceAnnotationDimensionStyle;
            } else if ((int)builtInParameter == -1007052) {
                result = ParameterTypeId.MultiReferenceAnnotationGroupTagHeads;
            } else if ((int)builtInParameter == -1007050) {
                result = ParameterTypeId.MultiReferenceAnnotationReferenceCategory;
            } else if ((int)builtInParameter == -1007054) {
                result = ParameterTypeId.MultiReferenceAnnotationShowDimensionText;
            } else if ((int)builtInParameter == -1007051) {
                result = ParameterTypeId.MultiReferenceAnnotationTagType;
            } else if ((int)builtInParameter == -1154634) {
                result = ParameterTypeId.MultistoryStairsActualTreadDepth;
            } else if ((int)builtInParameter == -1154630) {
                result = ParameterTypeId.MultistoryStairsRefLevel;
            } else if ((int)builtInParameter == -1001597) {
                result = ParameterTypeId.NodeConnectionStatus;
            } else if ((int)builtInParameter == -1154614) {
                result = ParameterTypeId.NumberPartitionParam;
            } else if ((int)builtInParameter == -1006643) {
                result = ParameterTypeId.NumberSystemDisplayRule;
            } else if ((int)builtInParameter == -1006641) {
                result = ParameterTypeId.NumberSystemJustify;
            } else if ((int)builtInParameter == -1006637) {
                result = ParameterTypeId.NumberSystemJustifyOffset;
            } else if ((int)builtInParameter == -1006639) {
                result = ParameterTypeId.NumberSystemOrientation;
            } else if ((int)builtInParameter == -1006642) {
                result = ParameterTypeId.NumberSystemReference;
            } else if ((int)builtInParameter == -1006638) {
                result = ParameterTypeId.NumberSystemReferenceOffset;
            } else if ((int)builtInParameter == -1006644) {
                result = ParameterTypeId.NumberSystemTagType;
            } else if ((int)builtInParameter == -1006645) {
                result = ParameterTypeId.NumberSystemTextSize;
            } else if ((int)builtInParameter == -1002113) {
                result = ParameterTypeId.ObjectStyleMaterialIdParam;
            } else if ((int)builtInParameter == -1001131) {
                result = ParameterTypeId.OffsetfacesShowShapeHandles;
            } else if ((int)builtInParameter == -1002502) {
                result = ParameterTypeId.OmniclassCode;
            } else if ((int)builtInParameter == -1002503) {
                result = ParameterTypeId.OmniclassDescription;
            } else if ((int)builtInParameter == -1133602) {
                result = ParameterTypeId.OptionName;
            } else if ((int)builtInParameter == -1133603) {
                result = ParameterTypeId.OptionSetId;
            } else if ((int)builtInParameter == -1133600) {
                result = ParameterTypeId.OptionSetName;
            } else if ((int)builtInParameter == -1006468) {
                result = ParameterTypeId.OrdinateDimSetting;
            } else if ((int)builtInParameter == -1012200) {
                result = ParameterTypeId.OrientByView;
            } else if ((int)builtInParameter == -1013366) {
                result = ParameterTypeId.PaddingLength;
            } else if ((int)builtInParameter == -1140168) {
                result = ParameterTypeId.PanelScheduleName;
            } else if ((int)builtInParameter == -1150624) {
                result = ParameterTypeId.PartMakerDivisionProfileOffset;
            } else if ((int)builtInParameter == -1150603) {
                result = ParameterTypeId.PartMakerSplitterProfile;
            } else if ((int)builtInParameter == -1150622) {
                result = ParameterTypeId.PartMakerSplitterProfileEdgeMatch;
            } else if ((int)builtInParameter == -1150604) {
                result = ParameterTypeId.PartMakerSplitterProfileFlipAcross;
            } else if ((int)builtInParameter == -1150605) {
                result = ParameterTypeId.PartMakerSplitterProfileFlipAlong;
            } else if ((int)builtInParameter == -1150601) {
                result = ParameterTypeId.PartmakerParamDivisionGap;
            } else if ((int)builtInParameter == -1155202) {
                result = ParameterTypeId.PathOfTravelFromRoom;
            } else if ((int)builtInParameter == -1155093) {
                result = ParameterTypeId.PathOfTravelLevelName;
            } else if ((int)builtInParameter == -1155123) {
                result = ParameterTypeId.PathOfTravelSpeed;
            } else if ((int)builtInParameter == -1155090) {
                result = ParameterTypeId.PathOfTravelTime;
            } else if ((int)builtInParameter == -1155201) {
                result = ParameterTypeId.PathOfTravelToRoom;
            } else if ((int)builtInParameter == -1155094) {
                result = ParameterTypeId.PathOfTravelViewName;
            } else if ((int)builtInParameter == -1018322) {
                result = ParameterTypeId.PathReinAddlOffset;
            } else if ((int)builtInParameter == -1018321) {
                result = ParameterTypeId.PathReinAltOffset;
            } else if ((int)builtInParameter == -1018304) {
                result = ParameterTypeId.PathReinAlternating;
            } else if ((int)builtInParameter == -1018317) {
                result = ParameterTypeId.PathReinEndHookOrient1Slab;
            } else if ((int)builtInParameter == -1018319) {
                result = ParameterTypeId.PathReinEndHookOrient1Wall;
            } else if ((int)builtInParameter == -1018318) {
                result = ParameterTypeId.PathReinEndHookOrient2Slab;
            } else if ((int)builtInParameter == -1018320) {
                result = ParameterTypeId.PathReinEndHookOrient2Wall;
            } else if ((int)builtInParameter == -1018315) {
                result = ParameterTypeId.PathReinEndHookTypen1;
            } else if ((int)builtInParameter == -1018316) {
                result = ParameterTypeId.PathReinEndHookTypen2;
            } else if ((int)builtInParameter == -1018356) {
                result = ParameterTypeId.PathReinEndSpanhookAlt;
            } else if ((int)builtInParameter == -1018355) {
                result = ParameterTypeId.PathReinEndSpanhookPrim;
            } else if ((int)builtInParameter == -1018300) {
                result = ParameterTypeId.PathReinFaceSlab;
            } else if ((int)builtInParameter == -1018301) {
                result = ParameterTypeId.PathReinFaceWall;
            } else if ((int)builtInParameter == -1018311) {
                result = ParameterTypeId.PathReinHookOrient1Slab;
            } else if ((int)builtInParameter == -1018313) {
                result = ParameterTypeId.PathReinHookOrient1Wall;
            } else if ((int)builtInParameter == -1018312) {
                result = ParameterTypeId.PathReinHookOrient2Slab;
            } else if ((int)builtInParameter == -1018314) {
                result = ParameterTypeId.PathReinHookOrient2Wall;
            } else if ((int)builtInParameter == -1018309) {
                result = ParameterTypeId.PathReinHookTypen1;
            } else if ((int)builtInParameter == -1018310) {
                result = ParameterTypeId.PathReinHookTypen2;
            } else if ((int)builtInParameter == -1018307) {
                result = ParameterTypeId.PathReinLengthn1;
            } else if ((int)builtInParameter == -1018308) {
                result = ParameterTypeId.PathReinLengthn2;
            } else if ((int)builtInParameter == -1018303) {
                result = ParameterTypeId.PathReinNumberOfBars;
            } else if ((int)builtInParameter == -1018361) {
                result = ParameterTypeId.PathReinShapen1;
            } else if ((int)builtInParameter == -1018362) {
                result = ParameterTypeId.PathReinShapen2;
            } else if ((int)builtInParameter == -1018302) {
                result = ParameterTypeId.PathReinSpacing;
            } else if ((int)builtInParameter == -1018351) {
                result = ParameterTypeId.PathReinSpanhookAlt;
            } else if ((int)builtInParameter == -1018350) {
                result = ParameterTypeId.PathReinSpanhookPrim;
            } else if ((int)builtInParameter == -1018360) {
                result = ParameterTypeId.PathReinSpanlengthAltOffset;
            } else if ((int)builtInParameter == -1018359) {
                result = ParameterTypeId.PathReinSpanlengthBarlengthAlt;
            } else if ((int)builtInParameter == -1018358) {
                result = ParameterTypeId.PathReinSpanlengthBarlengthPrim;
            } else if ((int)builtInParameter == -1018353) {
                result = ParameterTypeId.PathReinSpanlengthBottomAlt;
            } else if ((int)builtInParameter == -1018352) {
                result = ParameterTypeId.PathReinSpanlengthBottomPrim;
            } else if ((int)builtInParameter == -1018357) {
                result = ParameterTypeId.PathReinSpanlengthTopAlt;
            } else if ((int)builtInParameter == -1018354) {
                result = ParameterTypeId.PathReinSummary;
            } else if ((int)builtInParameter == -1018305) {
                result = ParameterTypeId.PathReinTypen1;
            } else if ((int)builtInParameter == -1018306) {
                result = ParameterTypeId.PathReinTypen2;
            } else if ((int)builtInParameter == -1152347) {
                result = ParameterTypeId.PatternIndent1ForDivisionRule;
            } else if ((int)builtInParameter == -1152348) {
                result = ParameterTypeId.PatternIndent2ForDivisionRule;
            } else if ((int)builtInParameter == -1152350) {
                result = ParameterTypeId.PatternMirrorForDivisionRule;
            } else if ((int)builtInParameter == -1114818) {
                result = ParameterTypeId.PeakAirflowParam;
            } else if ((int)builtInParameter == -1114801) {
                result = ParameterTypeId.PeakCoolingLoadParam;
            } else if ((int)builtInParameter == -1114800) {
                result = ParameterTypeId.PeakHeatingLoadParam;
            } else if ((int)builtInParameter == -1114819) {
                result = ParameterTypeId.PeakLatentCoolingLoad;
            } else if ((int)builtInParameter == -1012100) {
                result = ParameterTypeId.PhaseCreated;
            } else if ((int)builtInParameter == -1012101) {
                result = ParameterTypeId.PhaseDemolished;
            } else if ((int)builtInParameter == -1012110) {
                result = ParameterTypeId.PhaseName;
            } else if ((int)builtInParameter == -1012111) {
                result = ParameterTypeId.PhaseSequenceNumber;
            } else if ((int)builtInParameter == -1152317) {
                result = ParameterTypeId.PhyMaterialParamAverageModulus;
            } else if ((int)builtInParameter == -1140322) {
                result = ParameterTypeId.PhyMaterialParamBehavior;
            } else if ((int)builtInParameter == -1140414) {
                result = ParameterTypeId.PhyMaterialParamBending;
            } else if ((int)builtInParameter == -1140315) {
                result = ParameterTypeId.PhyMaterialParamBendingReinforcement;
            } else if ((int)builtInParameter == -1150464) {
                result = ParameterTypeId.PhyMaterialParamClass;
            } else if ((int)builtInParameter == -1140407) {
                result = ParameterTypeId.PhyMaterialParamCompressionParallel;
            } else if ((int)builtInParameter == -1140408) {
                result = ParameterTypeId.PhyMaterialParamCompressionPerpendicular;
            } else if ((int)builtInParameter == -1140314) {
                result = ParameterTypeId.PhyMaterialParamConcreteCompression;
            } else if ((int)builtInParameter == -1140415) {
                result = ParameterTypeId.PhyMaterialParamExpCoeff;
            } else if ((int)builtInParameter == -1152306) {
                result = ParameterTypeId.PhyMaterialParamExpCoeff1;
            } else if ((int)builtInParameter == -1152307) {
                result = ParameterTypeId.PhyMaterialParamExpCoeff2;
            } else if ((int)builtInParameter == -1140310) {
                result = ParameterTypeId.PhyMaterialParamExpCoeff1;
            } else if ((int)builtInParameter == -1140311) {
                result = ParameterTypeId.PhyMaterialParamExpCoeff2;
            } else if ((int)builtInParameter == -1140312) {
                result = ParameterTypeId.PhyMaterialParamExpCoeff3;
            } else if ((int)builtInParameter == -1152318) {
                result = ParameterTypeId.PhyMaterialParamFivepercentModulusOfElacticity;
            } else if ((int)builtInParameter == -1140417) {
                result = ParameterTypeId.PhyMaterialParamGrade;
            } else if ((int)builtInParameter == -1140323) {
                result = ParameterTypeId.PhyMaterialParamLightWeight;
            } else if ((int)builtInParameter == -1140319) {
                result = ParameterTypeId.PhyMaterialParamMinimumTensileStrength;
            } else if ((int)builtInParameter == -1140318) {
                result = ParameterTypeId.PhyMaterialParamMinimumYieldStress;
            } else if ((int)builtInParameter == -1140412) {
                result = ParameterTypeId.PhyMaterialParamPoissonMod;
            } else if ((int)builtInParameter == -1152303) {
                result = ParameterTypeId.PhyMaterialParamPoissonMod12;
            } else if ((int)builtInParameter == -1152304) {
                result = ParameterTypeId.PhyMaterialParamPoissonMod23;
            } else if ((int)builtInParameter == -1140303) {
                result = ParameterTypeId.PhyMaterialParamPoissonMod1;
            } else if ((int)builtInParameter == -1140304) {
                result = ParameterTypeId.PhyMaterialParamPoissonMod2;
            } else if ((int)builtInParameter == -1140305) {
                result = ParameterTypeId.PhyMaterialParamPoissonMod3;
            } else if ((int)builtInParameter == -1140320) {
                result = ParameterTypeId.PhyMaterialParamReductionFactor;
            } else if ((int)builtInParameter == -1140321) {
                result = ParameterTypeId.PhyMaterialParamResistanceCalcStrength;
            } else if ((int)builtInParameter == -1140413) {
                result = ParameterTypeId.PhyMaterialParamShearMod;
            } else if ((int)builtInParameter == -1152305) {
                result = ParameterTypeId.PhyMaterialParamShearMod12;
            } else if ((int)builtInParameter == -1140306) {
                result = ParameterTypeId.PhyMaterialParamShearMod1;
            } else if ((int)builtInParameter == -1140307) {
                result = ParameterTypeId.PhyMaterialParamShearMod2;
            } else if ((int)builtInParameter == -1140308) {
                result = ParameterTypeId.PhyMaterialParamShearMod3;
            } else if ((int)builtInParameter == -1140409) {
                result = ParameterTypeId.PhyMaterialParamShearParallel;
            } else if ((int)builtInParameter == -1140410) {
                result = ParameterTypeId.PhyMaterialParamShearPerpendicular;
            } else if ((int)builtInParameter == -1140316) {
                result = ParameterTypeId.PhyMaterialParamShearReinforcement;
            } else if ((int)builtInParameter == -1140317) {
                result = ParameterTypeId.PhyMaterialParamShearStrengthReduction;
            } else if ((int)builtInParameter == -1140416) {
                result = ParameterTypeId.PhyMaterialParamSpecies;
            } else if ((int)builtInParameter == -1152313) {
                result = ParameterTypeId.PhyMaterialParamStructuralDensity;
            } else if ((int)builtInParameter == -1152312) {
                result = ParameterTypeId.PhyMaterialParamStructuralSpecificHeat;
            } else if ((int)builtInParameter == -1152314) {
                result = ParameterTypeId.PhyMaterialParamStructuralThermalTreated;
            } else if ((int)builtInParameter == -1150465) {
                result = ParameterTypeId.PhyMaterialParamSubclass;
            } else if ((int)builtInParameter == -1152315) {
                result = ParameterTypeId.PhyMaterialParamTensionParallel;
            } else if ((int)builtInParameter == -1152316) {
                result = ParameterTypeId.PhyMaterialParamTensionPerpendicular;
            } else if ((int)builtInParameter == -1152308) {
                result = ParameterTypeId.PhyMaterialParamThermalConductivity;
            } else if ((int)builtInParameter == -1152309) {
                result = ParameterTypeId.PhyMaterialParamThermalConductivityX;
            } else if ((int)builtInParameter == -1152310) {
                result = ParameterTypeId.PhyMaterialParamThermalConductivityY;
            } else if ((int)builtInParameter == -1152311) {
                result = ParameterTypeId.PhyMaterialParamThermalConductivityZ;
            } else if ((int)builtInParameter == -1140400) {
                result = ParameterTypeId.PhyMaterialParamType;
            } else if ((int)builtInParameter == -1140309) {
                result = ParameterTypeId.PhyMaterialParamUnitWeight;
            } else if ((int)builtInParameter == -1152319) {
                result = ParameterTypeId.PhyMaterialParamWoodConstruction;
            } else if ((int)builtInParameter == -1140401) {
                result = ParameterTypeId.PhyMaterialParamYoungMod;
            } else if ((int)builtInParameter == -1152301) {
                result = ParameterTypeId.PhyMaterialParamYoungMod1;
            } else if ((int)builtInParameter == -1152302) {
                result = ParameterTypeId.PhyMaterialParamYoungMod2;
            } else if ((int)builtInParameter == -1140300) {
                result = ParameterTypeId.PhyMaterialParamYoungMod1;
            } else if ((int)builtInParameter == -1140301) {
                result = ParameterTypeId.PhyMaterialParamYoungMod2;
            } else if ((int)builtInParameter == -1140302) {
                result = ParameterTypeId.PhyMaterialParamYoungMod3;
            } else if ((int)builtInParameter == -1150467) {
                result = ParameterTypeId.PhyMaterialProperties;
            } else if ((int)builtInParameter == -1115973) {
                result = ParameterTypeId.PipingConnectionType;
            } else if ((int)builtInParameter == -1115974) {
                result = ParameterTypeId.PipingGenderType;
            } else if ((int)builtInParameter == -1013103) {
                result = ParameterTypeId.PlanRegionViewRange;
            } else if ((int)builtInParameter == -1005155) {
                result = ParameterTypeId.PlanViewCutPlaneHeight;
            } else if ((int)builtInParameter == -1005166) {
                result = ParameterTypeId.PlanViewLevel;
            } else if ((int)builtInParameter == -1005168) {
                result = ParameterTypeId.PlanViewNorth;
            } else if ((int)builtInParameter == -1005162) {
                result = ParameterTypeId.PlanViewRange;
            } else if ((int)builtInParameter == -1005159) {
                result = ParameterTypeId.PlanViewTopClipHeight;
            } else if ((int)builtInParameter == -1008209) {
                result = ParameterTypeId.PlanViewViewDir;
            } else if ((int)builtInParameter == -1010705) {
                result = ParameterTypeId.PlumbingFixturesCwConnection;
            } else if ((int)builtInParameter == -1010702) {
                result = ParameterTypeId.PlumbingFixturesDrain;
            } else if ((int)builtInParameter == -1010704) {
                result = ParameterTypeId.PlumbingFixturesHwConnection;
            } else if ((int)builtInParameter == -1010700) {
                result = ParameterTypeId.PlumbingFixturesSupplyFitting;
            } else if ((int)builtInParameter == -1010701) {
                result = ParameterTypeId.PlumbingFixturesSupplyPipe;
            } else if ((int)builtInParameter == -1010703) {
                result = ParameterTypeId.PlumbingFixturesTrap;
            } else if ((int)builtInParameter == -1010707) {
                result = ParameterTypeId.PlumbingFixturesVentConnection;
            } else if ((int)builtInParameter == -1010706) {
                result = ParameterTypeId.PlumbingFixturesWasteConnection;
            } else if ((int)builtInParameter == -1008208) {
                result = ParameterTypeId.PocheMatId;
            } else if ((int)builtInParameter == -1152332) {
                result = ParameterTypeId.PointAdaptiveConstrained;
            } else if ((int)builtInParameter == -1152334) {
                result = ParameterTypeId.PointAdaptiveNumParam;
            } else if ((int)builtInParameter == -1152331) {
                result = ParameterTypeId.PointAdaptiveOrientationType;
            } else if ((int)builtInParameter == -1152333) {
                result = ParameterTypeId.PointAdaptiveShowNumber;
            } else if ((int)builtInParameter == -1150155) {
                result = ParameterTypeId.PointAdaptiveTypeParam;
            } else if ((int)builtInParameter == -1150226) {
                result = ParameterTypeId.PointElementAngle;
            } else if ((int)builtInParameter == -1150225) {
                result = ParameterTypeId.PointElementChordLength;
            } else if ((int)builtInParameter == -1150145) {
                result = ParameterTypeId.PointElementDriven;
            } else if ((int)builtInParameter == -1150153) {
                result = ParameterTypeId.PointElementDriving;
            } else if ((int)builtInParameter == -1150166) {
                result = ParameterTypeId.PointElementHostedOnFaceUParam;
            } else if ((int)builtInParameter == -1150167) {
                result = ParameterTypeId.PointElementHostedOnFaceVParam;
            } else if ((int)builtInParameter == -1150146) {
                result = ParameterTypeId.PointElementHostedParam;
            } else if ((int)builtInParameter == -1150227) {
                result = ParameterTypeId.PointElementMeasureFrom;
            } else if ((int)builtInParameter == -1150220) {
                result = ParameterTypeId.PointElementMeasurementType;
            } else if ((int)builtInParameter == -1150169) {
                result = ParameterTypeId.PointElementMirrored;
            } else if ((int)builtInParameter == -1150221) {
                result = ParameterTypeId.PointElementNonNormalizedCurveParamater;
            } else if ((int)builtInParameter == -1150222) {
                result = ParameterTypeId.PointElementNormalizedCurveParamater;
            } else if ((int)builtInParameter == -1150224) {
                result = ParameterTypeId.PointElementNormalizedSegmentLength;
            } else if ((int)builtInParameter == -1150144) {
                result = ParameterTypeId.PointElementOffset;
            } else if ((int)builtInParameter == -1150322) {
                result = ParameterTypeId.PointElementRotationAngle;
            } else if ((int)builtInParameter == -1150223) {
                result = ParameterTypeId.PointElementSegmentLength;
            } else if ((int)builtInParameter == -1150197) {
                result = ParameterTypeId.PointElementShowNormalPlaneOnly;
            } else if ((int)builtInParameter == -1150148) {
                result = ParameterTypeId.PointElementShowPlanes;
            } else if ((int)builtInParameter == -1150168) {
                result = ParameterTypeId.PointElementZflipped;
            } else if ((int)builtInParameter == -1012400) {
                result = ParameterTypeId.PointElevation;
            } else if ((int)builtInParameter == -1150157) {
                result = ParameterTypeId.PointFlexibleConstrained;
            } else if ((int)builtInParameter == -1150209) {
                result = ParameterTypeId.PointFlexibleNumParam;
            } else if ((int)builtInParameter == -1150320) {
                result = ParameterTypeId.PointFlexibleOrientationType;
            } else if ((int)builtInParameter == -1150158) {
                result = ParameterTypeId.PointFlexibleShowNumber;
            } else if ((int)builtInParameter == -1150156) {
                result = ParameterTypeId.PointNameParam;
            } else if ((int)builtInParameter == -1150149) {
                result = ParameterTypeId.PointVisibilityParam;
            } else if ((int)builtInParameter == -1150600) {
                result = ParameterTypeId.PointcloudinstanceName;
            } else if ((int)builtInParameter == -1150500) {
                result = ParameterTypeId.PointcloudtypeScale;
            } else if ((int)builtInParameter == -1133601) {
                result = ParameterTypeId.PrimaryOptionId;
            } else if ((int)builtInParameter == -1001817) {
                result = ParameterTypeId.ProfileAngle;
            } else if ((int)builtInParameter == -1001816) {
                result = ParameterTypeId.ProfileFamType;
            } else if ((int)builtInParameter == -1001832) {
                result = ParameterTypeId.ProfileFamTypePlusNone;
            } else if ((int)builtInParameter == -1001815) {
                result = ParameterTypeId.ProfileFlippedHor;
            } else if ((int)builtInParameter == -1001813) {
                result = ParameterTypeId.ProfileOffsetX;
            } else if ((int)builtInParameter == -1001814) {
                result = ParameterTypeId.ProfileOffsetY;
            } else if ((int)builtInParameter == -1001833) {
                result = ParameterTypeId.ProfileParamAlongPath;
            } else if ((int)builtInParameter == -1001826) {
                result = ParameterTypeId.Profile1Angle;
            } else if ((int)builtInParameter == -1001825) {
                result = ParameterTypeId.Profile1FamType;
            } else if ((int)builtInParameter == -1001824) {
                result = ParameterTypeId.Profile1FlippedHor;
            } else if ((int)builtInParameter == -1001822) {
                result = ParameterTypeId.Profile1OffsetX;
            } else if ((int)builtInParameter == -1001823) {
                result = ParameterTypeId.Profile1OffsetY;
            } else if ((int)builtInParameter == -1001831) {
                result = ParameterTypeId.Profile2Angle;
            } else if ((int)builtInParameter == -1001830) {
                result = ParameterTypeId.Profile2FamType;
            } else if ((int)builtInParameter == -1001829) {
                result = ParameterTypeId.Profile2FlippedHor;
            } else if ((int)builtInParameter == -1001827) {
                result = ParameterTypeId.Profile2OffsetX;
            } else if ((int)builtInParameter == -1001828) {
                result = ParameterTypeId.Profile2OffsetY;
            } else if ((int)builtInParameter == -1006318) {
                result = ParameterTypeId.ProjectAddress;
            } else if ((int)builtInParameter == -1019005) {
                result = ParameterTypeId.ProjectAuthor;
            } else if ((int)builtInParameter == -1019006) {
                result = ParameterTypeId.ProjectBuildingName;
            } else if ((int)builtInParameter == -1114168) {
                result = ParameterTypeId.ProjectBuildingType;
            } else if ((int)builtInParameter == -1006321) {
                result = ParameterTypeId.ProjectIssueDate;
            } else if ((int)builtInParameter == -1006317) {
                result = ParameterTypeId.ProjectName;
            } else if ((int)builtInParameter == -1006316) {
                result = ParameterTypeId.ProjectNumber;
            } else if ((int)builtInParameter == -1019007) {
                result = ParameterTypeId.ProjectOrganizationDescription;
            } else if ((int)builtInParameter == -1019008) {
                result = ParameterTypeId.ProjectOrganizationName;
            } else if ((int)builtInParameter == -1114169) {
                result = ParameterTypeId.ProjectPostalCode;
            } else if ((int)builtInParameter == -1011956) {
                result = ParameterTypeId.ProjectRevisionEnumeration;
            } else if ((int)builtInParameter == -1011953) {
                result = ParameterTypeId.ProjectRevisionRevisionDate;
            } else if ((int)builtInParameter == -1011952) {
                result = ParameterTypeId.ProjectRevisionRevisionDescription;
            } else if ((int)builtInParameter == -1011957) {
                result = ParameterTypeId.ProjectRevisionRevisionIssued;
            } else if ((int)builtInParameter == -1011955) {
                result = ParameterTypeId.ProjectRevisionRevisionIssuedBy;
            } else if ((int)builtInParameter == -1011954) {
                result = ParameterTypeId.ProjectRevisionRevisionIssuedTo;
            } else if ((int)builtInParameter == -1011951) {
                result = ParameterTypeId.ProjectRevisionRevisionNum;
            } else if ((int)builtInParameter == -1011950) {
                result = ParameterTypeId.ProjectRevisionSequenceNum;
            } else if ((int)builtInParameter == -1006320) {
                result = ParameterTypeId.ProjectStatus;
            } else if ((int)builtInParameter == -1012610) {
                result = ParameterTypeId.ProjectedSurfaceArea;
            } else if ((int)builtInParameter == -1012600) {
                result = ParameterTypeId.PropertyArea;
            } else if ((int)builtInParameter == -1012606) {
                result = ParameterTypeId.PropertyAreaOpen;
            } else if ((int)builtInParameter == -1012612) {
                result = ParameterTypeId.PropertyAreaUnits;
            } else if ((int)builtInParameter == -1012613) {
                result = ParameterTypeId.PropertyLengthUnits;
            } else if ((int)builtInParameter == -1012616) {
                result = ParameterTypeId.PropertySegmentBearing;
            } else if ((int)builtInParameter == -1012614) {
                result = ParameterTypeId.PropertySegmentDistance;
            } else if ((int)builtInParameter == -1012617) {
                result = ParameterTypeId.PropertySegmentEW;
            } else if ((int)builtInParameter == -1012619) {
                result = ParameterTypeId.PropertySegmentLR;
            } else if ((int)builtInParameter == -1012615) {
                result = ParameterTypeId.PropertySegmentNS;
            } else if ((int)builtInParameter == -1012618) {
                result = ParameterTypeId.PropertySegmentRadius;
            } else if ((int)builtInParameter == -1012620) {
                result = ParameterTypeId.PropertySegmentSubcategoryId;
            } else if ((int)builtInParameter == -1150481) {
                result = ParameterTypeId.PropertySetDescription;
            } else if ((int)builtInParameter == -1152342) {
                result = ParameterTypeId.PropertySetKeywords;
            } else if ((int)builtInParameter == -1150480) {
                result = ParameterTypeId.PropertySetMaterialAspect;
            } else if ((int)builtInParameter == -1150466) {
                result = ParameterTypeId.PropertySetName;
            } else if ((int)builtInParameter == -1012607) {
                result = ParameterTypeId.PropertySubcategoryId;
            }

            // There is one exit. The value is either the single ForgeTypeId chosen by the first
            // matching branch or null for -1 and for every unlisted code, so callers need a null
            // check before using the result as a parameter identifier.
            return result;
        }
    }
}
