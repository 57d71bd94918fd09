/*
 * Maps one value of RalneFen.Definitions.RevitBuiltInParameter to the matching
 * Autodesk.Revit.DB.ForgeTypeId taken from the static properties of ParameterTypeId, inside the
 * partial ParameterHelper class of the RalneFen.Revit2022 namespace. Every ParameterTypeId
 * property referenced here has a name starting with R, and an input with no line here comes back
 * as null. The method runs 791 independent equality tests in a fixed sequence, and each test may
 * overwrite a single local before that local is returned. It keeps no state between calls and
 * needs no particular order of calls, so it can be called at any time with any input.
 */
using Autodesk.Revit.DB;
using RalneFen.Definitions;

namespace RalneFen.Revit2022
{
    using Revit2022 = Autodesk.Revit;

    internal partial class ParameterHelper
    {
        /// <summary>
        /// Takes one RevitBuiltInParameter value and returns the ParameterTypeId entry paired with
        /// it below, or null when none of the tests match. There is no switch, no else and no early
        /// return, so every call evaluates all 791 comparisons whether the match is the first
        /// entry, the last, or absent; the cost is the same for every input. The declared return
        /// type ForgeTypeId comes from the Autodesk.Revit.DB import and is the same type that the
        /// local below names with its full path.
        /// </summary>
        internal static ForgeTypeId GetForgeTypeId_Part_R(Definitions.RevitBuiltInParameter builtInParameter)
        {
            // Starts as null so that an input matching none of the tests is returned as null
            // rather than as some default identifier; callers have to check for null before they
            // use the result. Assigning null compiles only because ForgeTypeId is a reference
            // type. Revit2022 here is the alias for Autodesk.Revit declared inside this namespace,
            // so Revit2022.DB.ForgeTypeId and Revit2022.DB.ParameterTypeId are the
            // Autodesk.Revit.DB types.
            Revit2022.DB.ForgeTypeId value = null;
            // The Definitions prefix resolves through the enclosing RalneFen namespace to
            // RalneFen.Definitions, and C# searches that before the namespaces brought in by the
            // using directives at the top. This pair shows that the source name and the Revit-side
            // name need not share any form: arcPropertyRadius becomes RadialArrayArcRadius. A
            // search or generator that assumed the target is the capitalised source name would
            // miss this entry and the next several.
            if (builtInParameter == Definitions.RevitBuiltInParameter.arcPropertyRadius) value = Revit2022.DB.ParameterTypeId.RadialArrayArcRadius;
            // The two dimLeader members land on RadiusSymbol targets, so they sit among the R
            // entries even though their own names start with dim. To find the line for a given
            // source member, search by the full source name, not by the first letter.
            if (builtInParameter == Definitions.RevitBuiltInParameter.dimLeaderDimentionRadialLocation) value = Revit2022.DB.ParameterTypeId.RadiusSymbolLocation;
            // Worked trace for dimLeaderRadialTextString: both tests above compare against other
            // members and fail, this test assigns ParameterTypeId.RadiusSymbolText, and every
            // later test fails and leaves value alone, so RadiusSymbolText is returned.
            if (builtInParameter == Definitions.RevitBuiltInParameter.dimLeaderRadialTextString) value = Revit2022.DB.ParameterTypeId.RadiusSymbolText;
            // The handrails members get a RailingSystem prefix on the target side that their
            // source names lack. When adding a sibling entry, take the target form from these
            // lines rather than from the source name, or the new ParameterTypeId member name will
            // not exist and the code will not compile.
            if (builtInParameter == Definitions.RevitBuiltInParameter.handrailsHeightParam) value = Revit2022.DB.ParameterTypeId.RailingSystemHandrailsHeightParam;
            // Here the target also drops the trailing Param of the source:
            // handrailsLatteralOffsetParam maps to RailingSystemHandrailsLatteralOffset, while
            // position and types keep Param on both sides. Both identifiers must be written
            // exactly as they are, including Latteral, for the member accesses to resolve.
            if (builtInParameter == Definitions.RevitBuiltInParameter.handrailsLatteralOffsetParam) value = Revit2022.DB.ParameterTypeId.RailingSystemHandrailsLatteralOffset;
            // handrailsPositionParam follows the prefix-only rule, so its target is
            // RailingSystemHandrailsPositionParam with Param kept.
            if (builtInParameter == Definitions.RevitBuiltInParameter.handrailsPositionParam) value = Revit2022.DB.ParameterTypeId.RailingSystemHandrailsPositionParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.handrailsTypesParam) value = Revit2022.DB.ParameterTypeId.RailingSystemHandrailsTypesParam;
            // railingSystemHasTopRail is the only railing entry whose source name already starts
            // with railingSystem, so its target is just the capitalised source name with no extra
            // prefix.
            if (builtInParameter == Definitions.RevitBuiltInParameter.railingSystemHasTopRail) value = Revit2022.DB.ParameterTypeId.RailingSystemHasTopRail;
            // The secondaryHandrails members repeat the handrails pattern: RailingSystem is
            // prepended on the target side and the rest of the name carries over, so
            // secondaryHandrailsHeightParam becomes RailingSystemSecondaryHandrailsHeightParam.
            if (builtInParameter == Definitions.RevitBuiltInParameter.secondaryHandrailsHeightParam) value = Revit2022.DB.ParameterTypeId.RailingSystemSecondaryHandrailsHeightParam;
            // As with the primary handrails offset, this target drops the Param ending that the
            // source has. The position and types entries after it keep Param on both sides, so the
            // rule cannot be applied uniformly across the group.
            if (builtInParameter == Definitions.RevitBuiltInParameter.secondaryHandrailsLatteralOffsetParam) value = Revit2022.DB.ParameterTypeId.RailingSystemSecondaryHandrailsLatteralOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.secondaryHandrailsPositionParam) value = Revit2022.DB.ParameterTypeId.RailingSystemSecondaryHandrailsPositionParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.secondaryHandrailsTypesParam) value = Revit2022.DB.ParameterTypeId.RailingSystemSecondaryHandrailsTypesParam;
            // toprail in the source becomes TopRail in the target, with a capital R, so even after
            // adding the RailingSystem prefix the target is not the capitalised source name. A
            // case-insensitive search for toprailheight still finds both names.
            if (builtInParameter == Definitions.RevitBuiltInParameter.toprailHeightParam) value = Revit2022.DB.ParameterTypeId.RailingSystemTopRailHeightParam;
            // toprailTypesParam follows the same TopRail recasing and keeps Param, giving
            // RailingSystemTopRailTypesParam.
            if (builtInParameter == Definitions.RevitBuiltInParameter.toprailTypesParam) value = Revit2022.DB.ParameterTypeId.RailingSystemTopRailTypesParam;
            // The ramp baluster members reorder their words on the target side: the side word
            // moves forward and AttachmentPoint shrinks to AttachPt, so
            // rampAttrBalusterAttachmentPointleft becomes RampAttrLeftBalusterAttachPt. The source
            // ends in lowercase left while its sibling ends in capital Right, and each must be
            // written exactly so to compile.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrBalusterAttachmentPointleft) value = Revit2022.DB.ParameterTypeId.RampAttrLeftBalusterAttachPt;
            // From rampAttrMaterial on, the ramp targets are the capitalised source names. The
            // lines are ordered by target name, which is why the Right baluster entry comes after
            // MinInvSlope instead of next to its Left partner; the order has no effect on which
            // identifier a given member returns.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrMaterial) value = Revit2022.DB.ParameterTypeId.RampAttrMaterial;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrMinInvSlope) value = Revit2022.DB.ParameterTypeId.RampAttrMinInvSlope;
            // Worked trace for rampAttrBalusterAttachmentPointRight: every test above compares
            // against a different member and fails, this test assigns
            // RampAttrRightBalusterAttachPt, and all later tests fail, so that identifier is
            // returned.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrBalusterAttachmentPointRight) value = Revit2022.DB.ParameterTypeId.RampAttrRightBalusterAttachPt;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrShape) value = Revit2022.DB.ParameterTypeId.RampAttrShape;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrTextFont) value = Revit2022.DB.ParameterTypeId.RampAttrTextFont;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrTextSize) value = Revit2022.DB.ParameterTypeId.RampAttrTextSize;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampAttrThickness) value = Revit2022.DB.ParameterTypeId.RampAttrThickness;
            // rampMaxRunLength has no Attr in its name, on either side; the pairing is still a
            // plain capitalisation.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rampMaxRunLength) value = Revit2022.DB.ParameterTypeId.RampMaxRunLength;
            // The raster entries map each source name to its capitalised form. Inner words such as
            // height, width, filename, pagenumber and viewname stay lowercase on both sides;
            // recasing them in an edit would name ParameterTypeId members that are not referenced
            // anywhere here and would fail to compile.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterEnableSnaps) value = Revit2022.DB.ParameterTypeId.RasterEnableSnaps;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterHorizontalScale) value = Revit2022.DB.ParameterTypeId.RasterHorizontalScale;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterLockProportions) value = Revit2022.DB.ParameterTypeId.RasterLockProportions;
            // rasterSheetheight and rasterSheetwidth keep lowercase inner words while
            // rasterSymbolHeight and rasterSymbolWidth capitalise them; each spelling has to be
            // copied exactly from its own line.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSheetheight) value = Revit2022.DB.ParameterTypeId.RasterSheetheight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSheetwidth) value = Revit2022.DB.ParameterTypeId.RasterSheetwidth;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolFilename) value = Revit2022.DB.ParameterTypeId.RasterSymbolFilename;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolHeight) value = Revit2022.DB.ParameterTypeId.RasterSymbolHeight;
            // rasterSymbolLinkloadStatus is tested with == like every other entry; this method
            // never reads a parameter value, it only picks which identifier to return.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolLinkloadStatus) value = Revit2022.DB.ParameterTypeId.RasterSymbolLinkloadStatus;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolPagenumber) value = Revit2022.DB.ParameterTypeId.RasterSymbolPagenumber;
            // Pixelheight and Pixelwidth are two separate members with separate targets, so asking
            // for one never yields the other.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolPixelheight) value = Revit2022.DB.ParameterTypeId.RasterSymbolPixelheight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolPixelwidth) value = Revit2022.DB.ParameterTypeId.RasterSymbolPixelwidth;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolResolution) value = Revit2022.DB.ParameterTypeId.RasterSymbolResolution;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolViewname) value = Revit2022.DB.ParameterTypeId.RasterSymbolViewname;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterSymbolWidth) value = Revit2022.DB.ParameterTypeId.RasterSymbolWidth;
            // rasterVerticalScale closes the raster run; its counterpart rasterHorizontalScale
            // appears earlier because the lines follow target-name order.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rasterVerticalScale) value = Revit2022.DB.ParameterTypeId.RasterVerticalScale;
            // The long Rbs run starts here. Across it the target is the source name with its first
            // letter raised, so a new entry can be made by copying a line and changing both names
            // together; changing only one side still compiles as long as the name exists, but it
            // would map one member to another's identifier without any error.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsAdditionalFlow) value = Revit2022.DB.ParameterTypeId.RbsAdditionalFlow;
            // rbsAdjustableConnector and rbsAdditionalFlow sit in target order (Add before Adj);
            // rbsAdditionalFlow is a different member from rbsPipeAdditionalFlowParam further
            // down, and each returns its own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsAdjustableConnector) value = Revit2022.DB.ParameterTypeId.RbsAdjustableConnector;
            // Constructionclass and Useloadcredits are run together in lowercase on both sides and
            // must be copied that way.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsBuildingConstructionclass) value = Revit2022.DB.ParameterTypeId.RbsBuildingConstructionclass;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsBuildingUseloadcredits) value = Revit2022.DB.ParameterTypeId.RbsBuildingUseloadcredits;
            // The Cabletray entries mix run-together words (Bendradius, Rungheight, Rungspace,
            // Rungwidth, Shapetype) with capitalised ones (HeightParam, WidthParam); the spelling
            // on each line is the one the ParameterTypeId property uses, so it cannot be
            // normalised.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayBendradius) value = Revit2022.DB.ParameterTypeId.RbsCabletrayBendradius;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayHeightParam) value = Revit2022.DB.ParameterTypeId.RbsCabletrayHeightParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayRungheight) value = Revit2022.DB.ParameterTypeId.RbsCabletrayRungheight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayRungspace) value = Revit2022.DB.ParameterTypeId.RbsCabletrayRungspace;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayRungwidth) value = Revit2022.DB.ParameterTypeId.RbsCabletrayRungwidth;
            // Worked trace for rbsCabletrayShapetype: the tests above fail because they compare
            // other members, this test assigns RbsCabletrayShapetype, and the remaining tests
            // fail, so that identifier comes back.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayShapetype) value = Revit2022.DB.ParameterTypeId.RbsCabletrayShapetype;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayThickness) value = Revit2022.DB.ParameterTypeId.RbsCabletrayThickness;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayWidthParam) value = Revit2022.DB.ParameterTypeId.RbsCabletrayWidthParam;
            // The Cabletrayconduit entries come after every plain Cabletray entry because the
            // lines are ordered character by character with uppercase letters before lowercase:
            // RbsCabletrayWidthParam sorts ahead of RbsCabletrayconduitBendorfitting since W
            // precedes c.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayconduitBendorfitting) value = Revit2022.DB.ParameterTypeId.RbsCabletrayconduitBendorfitting;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayconduitConnectorelemType) value = Revit2022.DB.ParameterTypeId.RbsCabletrayconduitConnectorelemType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayconduitSystemType) value = Revit2022.DB.ParameterTypeId.RbsCabletrayconduitSystemType;
            // The same character ordering puts rbsCabletrayconduitrunLengthParam after
            // rbsCabletrayconduitSystemType (S before r) and the two Cabletrayrun entries after
            // all Cabletrayconduit ones (c before r). Position matters only if two named members
            // shared one underlying value, in which case the later line would win.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayconduitrunLengthParam) value = Revit2022.DB.ParameterTypeId.RbsCabletrayconduitrunLengthParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayrunHeightParam) value = Revit2022.DB.ParameterTypeId.RbsCabletrayrunHeightParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCabletrayrunWidthParam) value = Revit2022.DB.ParameterTypeId.RbsCabletrayrunWidthParam;
            // rbsCalculatedSize is its own member, separate from rbsDuctCalculatedSize and
            // rbsPipeCalculatedSize further down; picking the wrong one of these close names
            // returns a different identifier with no error.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCalculatedSize) value = Revit2022.DB.ParameterTypeId.RbsCalculatedSize;
            // rbsComponentClassificationParam is distinct from the three SystemClassification
            // members (duct connector, pipe connector and plain); each has its own line and
            // target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsComponentClassificationParam) value = Revit2022.DB.ParameterTypeId.RbsComponentClassificationParam;
            // The conduit diameters come in two sets, Conduit and Conduitrun, each with Diameter,
            // InnerDiam and OuterDiam forms. Worked trace for rbsConduitrunInnerDiamParam: the
            // plain rbsConduitInnerDiamParam test compares a different member and fails, and only
            // its own test assigns RbsConduitrunInnerDiamParam.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitBendradius) value = Revit2022.DB.ParameterTypeId.RbsConduitBendradius;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitDiameterParam) value = Revit2022.DB.ParameterTypeId.RbsConduitDiameterParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitInnerDiamParam) value = Revit2022.DB.ParameterTypeId.RbsConduitInnerDiamParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitOuterDiamParam) value = Revit2022.DB.ParameterTypeId.RbsConduitOuterDiamParam;
            // rbsConduitTradesize keeps its lowercase size on both sides; it sits between the
            // plain Conduit and Conduitrun sets because T sorts before r.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitTradesize) value = Revit2022.DB.ParameterTypeId.RbsConduitTradesize;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitrunDiameterParam) value = Revit2022.DB.ParameterTypeId.RbsConduitrunDiameterParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitrunInnerDiamParam) value = Revit2022.DB.ParameterTypeId.RbsConduitrunInnerDiamParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConduitrunOuterDiamParam) value = Revit2022.DB.ParameterTypeId.RbsConduitrunOuterDiamParam;
            // The connector entries map directly. rbsConnectorOffsetObsolete is handled exactly
            // like every other member; a name ending in Obsolete gets no special treatment in this
            // method.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConnectorDescription) value = Revit2022.DB.ParameterTypeId.RbsConnectorDescription;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConnectorIsprimary) value = Revit2022.DB.ParameterTypeId.RbsConnectorIsprimary;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConnectorOffsetObsolete) value = Revit2022.DB.ParameterTypeId.RbsConnectorOffsetObsolete;
            // rbsConstructionSetParam and rbsConstructionTypeShadingfactorParam have look-alikes
            // later (roomConstructionSetParam, rbsProjectConstructionTypeShadingfactorParam); only
            // the full source name decides which identifier is returned, so keep the prefixes
            // intact when editing.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConstructionSetParam) value = Revit2022.DB.ParameterTypeId.RbsConstructionSetParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsConstructionTypeShadingfactorParam) value = Revit2022.DB.ParameterTypeId.RbsConstructionTypeShadingfactorParam;
            // The Ctc entries fall between Construction and Curve because in character order Co
            // precedes Ct and Ct precedes Cu.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCtcBottomElevation) value = Revit2022.DB.ParameterTypeId.RbsCtcBottomElevation;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCtcServiceType) value = Revit2022.DB.ParameterTypeId.RbsCtcServiceType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCtcTopElevation) value = Revit2022.DB.ParameterTypeId.RbsCtcTopElevation;
            // The Curve entries cover diameter, height, offsets, slopes, area and width.
            // rbsCurveSlope and rbsCurveUtslope are separate members with separate targets, so a
            // lookup for one never returns the other.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveDiameterParam) value = Revit2022.DB.ParameterTypeId.RbsCurveDiameterParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveHeightParam) value = Revit2022.DB.ParameterTypeId.RbsCurveHeightParam;
            // HorOffset and VertOffset are separate members; their lines are apart because the
            // ordering places Slope, SurfaceArea and Utslope between them.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveHorOffsetParam) value = Revit2022.DB.ParameterTypeId.RbsCurveHorOffsetParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveSlope) value = Revit2022.DB.ParameterTypeId.RbsCurveSlope;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveSurfaceArea) value = Revit2022.DB.ParameterTypeId.RbsCurveSurfaceArea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveUtslope) value = Revit2022.DB.ParameterTypeId.RbsCurveUtslope;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveVertOffsetParam) value = Revit2022.DB.ParameterTypeId.RbsCurveVertOffsetParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurveWidthParam) value = Revit2022.DB.ParameterTypeId.RbsCurveWidthParam;
            // The Curvetype default fittings pair each rbsCurvetypeDefault member with the target
            // of the same name. Worked trace for rbsCurvetypeDefaultTeeParam: the Teedown and
            // Teeup tests compare different members and fail, so value ends as
            // RbsCurvetypeDefaultTeeParam.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultBendParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultBendParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultCapParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultCapParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultCrossParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultCrossParam;
            // Elbow, Elbowdown and Elbowup are three distinct members; Elbowdown precedes Elbowup
            // only because d sorts before u.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultElbowParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultElbowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultElbowdownParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultElbowdownParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultElbowupParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultElbowupParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultHorizontalBendParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultHorizontalBendParam;
            // Mechjoint and Takeoff keep run-together spellings; copy them exactly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultMechjointParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultMechjointParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultTakeoffParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultTakeoffParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultTeeParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultTeeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultTeedownParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultTeedownParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultTeeupParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultTeeupParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultTransitionParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultTransitionParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeDefaultUnionParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeDefaultUnionParam;
            // MaxHeight and MaxWidth follow the defaults; the three Multishape transition members
            // after them differ only in their middle word (Ovalround, none, Rectoval), so each
            // must be matched to its own target when edited.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeMaxHeightParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeMaxHeightParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeMaxWidthParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeMaxWidthParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeMultishapeTransitionOvalroundParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeMultishapeTransitionOvalroundParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeMultishapeTransitionParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeMultishapeTransitionParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeMultishapeTransitionRectovalParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeMultishapeTransitionRectovalParam;
            // PreferredBranch and Roughness close the Curvetype entries;
            // rbsCurvetypeRoughnessParam is a different member from rbsPipeRoughnessParam and
            // returns a different identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypePreferredBranchParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypePreferredBranchParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsCurvetypeRoughnessParam) value = Revit2022.DB.ParameterTypeId.RbsCurvetypeRoughnessParam;
            // The Distributionsys entries use their abbreviations (Numwires, Vlg, Vll) as they
            // stand on both sides; only exact names resolve.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDistributionsysConfigParam) value = Revit2022.DB.ParameterTypeId.RbsDistributionsysConfigParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDistributionsysNumwiresParam) value = Revit2022.DB.ParameterTypeId.RbsDistributionsysNumwiresParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDistributionsysPhaseParam) value = Revit2022.DB.ParameterTypeId.RbsDistributionsysPhaseParam;
            // Vlg and Vll differ by one letter and are separate members with separate targets, so
            // a slip between them would silently swap the identifier returned.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDistributionsysVlgParam) value = Revit2022.DB.ParameterTypeId.RbsDistributionsysVlgParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDistributionsysVllParam) value = Revit2022.DB.ParameterTypeId.RbsDistributionsysVllParam;
            // The Duct entries start here: elevations, sizes, fitting loss, flow, pressure,
            // routing, slope, system and type, each mapped to the same-named target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctBottomElevation) value = Revit2022.DB.ParameterTypeId.RbsDuctBottomElevation;
            // rbsDuctCalculatedSize and rbsDuctSizeFormattedParam are two members; neither is
            // derived from the other here.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctCalculatedSize) value = Revit2022.DB.ParameterTypeId.RbsDuctCalculatedSize;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctConnectorSystemClassificationParam) value = Revit2022.DB.ParameterTypeId.RbsDuctConnectorSystemClassificationParam;
            // Three fitting-loss method members sit together and differ only in their endings:
            // MethodParam, MethodServerParam and MethodSettings. Check the full name on both sides
            // when editing; mixing them would return a neighbour's identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctFittingLossMethodParam) value = Revit2022.DB.ParameterTypeId.RbsDuctFittingLossMethodParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctFittingLossMethodServerParam) value = Revit2022.DB.ParameterTypeId.RbsDuctFittingLossMethodServerParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctFittingLossMethodSettings) value = Revit2022.DB.ParameterTypeId.RbsDuctFittingLossMethodSettings;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctFittingLossTableParam) value = Revit2022.DB.ParameterTypeId.RbsDuctFittingLossTableParam;
            // Flow configuration, flow direction and flow are three separate members;
            // rbsDuctFlowParam is not the same as rbsPipeFlowParam.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctFlowConfigurationParam) value = Revit2022.DB.ParameterTypeId.RbsDuctFlowConfigurationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctFlowDirectionParam) value = Revit2022.DB.ParameterTypeId.RbsDuctFlowDirectionParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctFlowParam) value = Revit2022.DB.ParameterTypeId.RbsDuctFlowParam;
            // rbsDuctPipeSystemAbbreviationParam is a different member from
            // rbsSystemAbbreviationParam near the end of the Rbs run, and each returns only its
            // own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctPipeSystemAbbreviationParam) value = Revit2022.DB.ParameterTypeId.RbsDuctPipeSystemAbbreviationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctPressureDrop) value = Revit2022.DB.ParameterTypeId.RbsDuctPressureDrop;
            // rbsDuctRoutingPreferenceParam is one of three routing-preference members in this
            // method, alongside rbsRoutingPreferenceParam and routingPreferenceParam.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctRoutingPreferenceParam) value = Revit2022.DB.ParameterTypeId.RbsDuctRoutingPreferenceParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctSizeFormattedParam) value = Revit2022.DB.ParameterTypeId.RbsDuctSizeFormattedParam;
            // rbsDuctSlope and rbsPipeSlope, like rbsDuctStaticPressure and rbsPipeStaticPressure,
            // are parallel pairs; the Duct or Pipe prefix on the source side alone selects the
            // prefixed target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctSlope) value = Revit2022.DB.ParameterTypeId.RbsDuctSlope;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctStaticPressure) value = Revit2022.DB.ParameterTypeId.RbsDuctStaticPressure;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctSystemCalculationParam) value = Revit2022.DB.ParameterTypeId.RbsDuctSystemCalculationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctSystemTypeParam) value = Revit2022.DB.ParameterTypeId.RbsDuctSystemTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctTopElevation) value = Revit2022.DB.ParameterTypeId.RbsDuctTopElevation;
            // rbsDuctTypeParam is separate from rbsFlexDuctTypeParam and rbsWireConduitTypeParam;
            // each type member has its own line.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsDuctTypeParam) value = Revit2022.DB.ParameterTypeId.RbsDuctTypeParam;
            // The Elec block is the largest single group of entries. Its targets again equal the
            // capitalised source names, including abbreviations such as Mcb, Numphases and
            // Totalestload, which stay as they are.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecAmbientTemperature) value = Revit2022.DB.ParameterTypeId.RbsElecAmbientTemperature;
            // AnalyticalAreaMeasurement and AnalyticalAreaParam are two members; the shorter name
            // is not a prefix match in this code, because == compares whole values.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecAnalyticalAreaMeasurement) value = Revit2022.DB.ParameterTypeId.RbsElecAnalyticalAreaMeasurement;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecAnalyticalAreaParam) value = Revit2022.DB.ParameterTypeId.RbsElecAnalyticalAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecAnalyticalLoadDensity) value = Revit2022.DB.ParameterTypeId.RbsElecAnalyticalLoadDensity;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecAnalyticalLoadNameParam) value = Revit2022.DB.ParameterTypeId.RbsElecAnalyticalLoadNameParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecAnalyticalLoadTypeParam) value = Revit2022.DB.ParameterTypeId.RbsElecAnalyticalLoadTypeParam;
            // Apparent current has an unphased member and Phasea, Phaseb and Phasec members;
            // asking for Phaseb returns RbsElecApparentCurrentPhasebParam and never the unphased
            // identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentCurrentParam) value = Revit2022.DB.ParameterTypeId.RbsElecApparentCurrentParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentCurrentPhaseaParam) value = Revit2022.DB.ParameterTypeId.RbsElecApparentCurrentPhaseaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentCurrentPhasebParam) value = Revit2022.DB.ParameterTypeId.RbsElecApparentCurrentPhasebParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentCurrentPhasecParam) value = Revit2022.DB.ParameterTypeId.RbsElecApparentCurrentPhasecParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentLoad) value = Revit2022.DB.ParameterTypeId.RbsElecApparentLoad;
            // Apparent load has both numbered (Phase1, Phase2, Phase3) and lettered (Phasea,
            // Phaseb, Phasec) members. They are separate values with separate targets; nothing
            // here treats Phase1 as the same as Phasea.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentLoadPhase1) value = Revit2022.DB.ParameterTypeId.RbsElecApparentLoadPhase1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentLoadPhase2) value = Revit2022.DB.ParameterTypeId.RbsElecApparentLoadPhase2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentLoadPhase3) value = Revit2022.DB.ParameterTypeId.RbsElecApparentLoadPhase3;
            // The lettered apparent-load members follow the numbered ones because digits sort
            // before lowercase letters.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentLoadPhasea) value = Revit2022.DB.ParameterTypeId.RbsElecApparentLoadPhasea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentLoadPhaseb) value = Revit2022.DB.ParameterTypeId.RbsElecApparentLoadPhaseb;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecApparentLoadPhasec) value = Revit2022.DB.ParameterTypeId.RbsElecApparentLoadPhasec;
            // rbsElecBalancedLoad maps directly; rbsElecCalcCoefficientUtilization is distinct
            // from rbsRoomCoefficientUtilization later on.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecBalancedLoad) value = Revit2022.DB.ParameterTypeId.RbsElecBalancedLoad;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCalcCoefficientUtilization) value = Revit2022.DB.ParameterTypeId.RbsElecCalcCoefficientUtilization;
            // The circuit members run in target order from ConnectionType to WireType. Because
            // each test is an exact comparison, a member like rbsElecCircuitName never picks up
            // the Naming, NamingIndex, Number or NumberingType lines beside it.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitConnectionTypeParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitConnectionTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitFrameParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitFrameParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitLengthParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitLengthParam;
            // Worked trace for rbsElecCircuitName: all earlier tests fail, this one assigns
            // RbsElecCircuitName, and the Naming and NamingIndex tests that follow compare
            // different members and fail, so RbsElecCircuitName is returned.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitName) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitNaming) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitNaming;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitNamingIndex) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitNamingIndex;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitNotesParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitNotesParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitNumber) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitNumber;
            // NumberOfElementsParam sits before NumberingType because uppercase O sorts before
            // lowercase i.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitNumberOfElementsParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitNumberOfElementsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitNumberingType) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitNumberingType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitPanelParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitPanelParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitPathModeParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitPathModeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitPathOffsetParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitPathOffsetParam;
            // Prefix and PrefixSeparator are two members: rbsElecCircuitPrefix returns
            // RbsElecCircuitPrefix and rbsElecCircuitPrefixSeparator returns
            // RbsElecCircuitPrefixSeparator.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitPrefix) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitPrefix;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitPrefixSeparator) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitPrefixSeparator;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitRatingParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitRatingParam;
            // SlotIndex and StartSlot are separate members; SlotIndex comes first because l sorts
            // before t.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitSlotIndex) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitSlotIndex;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitStartSlot) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitStartSlot;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitType) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitType;
            // The wire-count members for grounds, hots, neutrals and runs each return their own
            // Param identifier; WireSize and WireType finish the circuit entries.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitWireNumGroundsParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitWireNumGroundsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitWireNumHotsParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitWireNumHotsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitWireNumNeutralsParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitWireNumNeutralsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitWireNumRunsParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitWireNumRunsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitWireSizeParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitWireSizeParam;
            // rbsElecCircuitWireTypeParam differs from rbsElecWireType further down; they are two
            // lines and two targets.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecCircuitWireTypeParam) value = Revit2022.DB.ParameterTypeId.RbsElecCircuitWireTypeParam;
            // The demand-factor members are separate from the Loadsummary demand members below,
            // which carry Loadsummary in both names.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecDemandfactorDemandloadParam) value = Revit2022.DB.ParameterTypeId.RbsElecDemandfactorDemandloadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecDemandfactorLoadParam) value = Revit2022.DB.ParameterTypeId.RbsElecDemandfactorLoadParam;
            // Loadclassification is lowercase here and in the Loadsummary entry, while
            // rbsElecLoadClassification capitalises it; the three are distinct members and must be
            // spelled exactly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecDemandfactorLoadclassificationParam) value = Revit2022.DB.ParameterTypeId.RbsElecDemandfactorLoadclassificationParam;
            // Distribution-node entries: PowerSource and SupplyFrom in unnumbered, 1 and 2 forms,
            // each its own member and target. rbsElecPanelSupplyFromParam later is yet another
            // distinct member.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecDistributionNodePowerSource) value = Revit2022.DB.ParameterTypeId.RbsElecDistributionNodePowerSource;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecDistributionNodeSupplyFrom) value = Revit2022.DB.ParameterTypeId.RbsElecDistributionNodeSupplyFrom;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecDistributionNodeSupplyFrom1) value = Revit2022.DB.ParameterTypeId.RbsElecDistributionNodeSupplyFrom1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecDistributionNodeSupplyFrom2) value = Revit2022.DB.ParameterTypeId.RbsElecDistributionNodeSupplyFrom2;
            // rbsElecEditCircuitNamingSettingsParam maps directly and has no link here to the
            // CircuitNaming members above.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecEditCircuitNamingSettingsParam) value = Revit2022.DB.ParameterTypeId.RbsElecEditCircuitNamingSettingsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecEnclosure) value = Revit2022.DB.ParameterTypeId.RbsElecEnclosure;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadClassification) value = Revit2022.DB.ParameterTypeId.RbsElecLoadClassification;
            // The Loadsummary members cover connected and demand current and load, demand factor,
            // demand factor rule and load classification; each is an independent test, so none
            // inherits another's result.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadsummaryConnectedCurrentParam) value = Revit2022.DB.ParameterTypeId.RbsElecLoadsummaryConnectedCurrentParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadsummaryConnectedLoadParam) value = Revit2022.DB.ParameterTypeId.RbsElecLoadsummaryConnectedLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadsummaryDemandCurrentParam) value = Revit2022.DB.ParameterTypeId.RbsElecLoadsummaryDemandCurrentParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadsummaryDemandFactorParam) value = Revit2022.DB.ParameterTypeId.RbsElecLoadsummaryDemandFactorParam;
            // DemandFactorRuleParam is a separate member from DemandFactorParam even though its
            // name extends it.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadsummaryDemandFactorRuleParam) value = Revit2022.DB.ParameterTypeId.RbsElecLoadsummaryDemandFactorRuleParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadsummaryDemandLoadParam) value = Revit2022.DB.ParameterTypeId.RbsElecLoadsummaryDemandLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecLoadsummaryLoadclassificationParam) value = Revit2022.DB.ParameterTypeId.RbsElecLoadsummaryLoadclassificationParam;
            // Mains, MaxPoleBreakers, Modifications, Mounting, NumberOfCircuits and NumberOfPoles
            // map one to one; NumberOfCircuits precedes NumberOfPoles since C sorts before P.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecMains) value = Revit2022.DB.ParameterTypeId.RbsElecMains;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecMaxPoleBreakers) value = Revit2022.DB.ParameterTypeId.RbsElecMaxPoleBreakers;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecModifications) value = Revit2022.DB.ParameterTypeId.RbsElecModifications;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecMounting) value = Revit2022.DB.ParameterTypeId.RbsElecMounting;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecNumberOfCircuits) value = Revit2022.DB.ParameterTypeId.RbsElecNumberOfCircuits;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecNumberOfPoles) value = Revit2022.DB.ParameterTypeId.RbsElecNumberOfPoles;
            // Panel branch-circuit members split apparent load and current by lettered phase, six
            // members in all. Worked trace for rbsElecPanelBranchCircuitCurrentPhaseb: every test
            // above fails, this group's Phaseb current test assigns
            // RbsElecPanelBranchCircuitCurrentPhaseb, and no later test matches.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelBranchCircuitApparentLoadPhasea) value = Revit2022.DB.ParameterTypeId.RbsElecPanelBranchCircuitApparentLoadPhasea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelBranchCircuitApparentLoadPhaseb) value = Revit2022.DB.ParameterTypeId.RbsElecPanelBranchCircuitApparentLoadPhaseb;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelBranchCircuitApparentLoadPhasec) value = Revit2022.DB.ParameterTypeId.RbsElecPanelBranchCircuitApparentLoadPhasec;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelBranchCircuitCurrentPhasea) value = Revit2022.DB.ParameterTypeId.RbsElecPanelBranchCircuitCurrentPhasea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelBranchCircuitCurrentPhaseb) value = Revit2022.DB.ParameterTypeId.RbsElecPanelBranchCircuitCurrentPhaseb;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelBranchCircuitCurrentPhasec) value = Revit2022.DB.ParameterTypeId.RbsElecPanelBranchCircuitCurrentPhasec;
            // The remaining panel members run in target order: bussing, configuration, per-phase
            // current, feed, feed-through lugs, ground bus, location, mains type and ratings,
            // name, neutral entries, phases, wires, schedule notes, subfeed lugs, supply and
            // totals.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelBussingParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelBussingParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelConfigurationParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelConfigurationParam;
            // The panel per-phase current members are distinct from the branch-circuit and
            // feed-through-lugs per-phase current members; each group has its own three lines.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelCurrentPhaseaParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelCurrentPhaseaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelCurrentPhasebParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelCurrentPhasebParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelCurrentPhasecParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelCurrentPhasecParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedParam;
            // Feed-through lugs has apparent-load and current members per lettered phase plus an
            // unsuffixed FeedThruLugsParam, seven members in all, each with its own target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedThruLugsApparentLoadPhasea) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedThruLugsApparentLoadPhasea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedThruLugsApparentLoadPhaseb) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedThruLugsApparentLoadPhaseb;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedThruLugsApparentLoadPhasec) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedThruLugsApparentLoadPhasec;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedThruLugsCurrentPhasea) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedThruLugsCurrentPhasea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedThruLugsCurrentPhaseb) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedThruLugsCurrentPhaseb;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedThruLugsCurrentPhasec) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedThruLugsCurrentPhasec;
            // rbsElecPanelFeedThruLugsParam follows the phased members because P sorts before
            // lowercase letters only within the same prefix; here FeedThruLugsA... and
            // FeedThruLugsC... precede FeedThruLugsP... by the first letter after Lugs.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelFeedThruLugsParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelFeedThruLugsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelGroundBusParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelGroundBusParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelLocationParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelLocationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelMainstypeParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelMainstypeParam;
            // McbRatingParam keeps Mcb as written on both sides.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelMcbRatingParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelMcbRatingParam;
            // rbsElecPanelName is not tied in code to rbsElecCircuitPanelParam above; each has its
            // own test and target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelName) value = Revit2022.DB.ParameterTypeId.RbsElecPanelName;
            // NeutralBus and NeutralRating are separate members; neither test is satisfied by the
            // other's value.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelNeutralBusParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelNeutralBusParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelNeutralRatingParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelNeutralRatingParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelNumphasesParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelNumphasesParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelNumwiresParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelNumwiresParam;
            // Footer and header notes are two members; Footer precedes Header in target order.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelScheduleFooterNotesParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelScheduleFooterNotesParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelScheduleHeaderNotesParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelScheduleHeaderNotesParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelSubfeedLugsParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelSubfeedLugsParam;
            // rbsElecPanelSupplyFromParam is the panel's own supply member, distinct from the
            // distribution-node SupplyFrom members earlier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelSupplyFromParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelSupplyFromParam;
            // Panel totals: connected current, demand current, demand factor, then estimated load
            // (Totalestload) and load (Totalload), each in Hvac, Light, Other, Power and unsplit
            // forms. Estimated and plain totals are separate members, so
            // rbsElecPanelTotalloadHvacParam returns RbsElecPanelTotalloadHvacParam, never the
            // Totalestload one.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalConnectedCurrentParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalConnectedCurrentParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalDemandCurrentParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalDemandCurrentParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalDemandFactorParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalDemandFactorParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalestloadHvacParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalestloadHvacParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalestloadLightParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalestloadLightParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalestloadOtherParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalestloadOtherParam;
            // The unsplit Totalestload member sits between Other and Power because P sorts after
            // lowercase a in Param; only exact equality selects it.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalestloadParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalestloadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalestloadPowerParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalestloadPowerParam;
            // The plain Totalload set repeats the estimated set's five forms in the same order.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalloadHvacParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalloadHvacParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalloadLightParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalloadLightParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalloadOtherParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalloadOtherParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalloadParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalloadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPanelTotalloadPowerParam) value = Revit2022.DB.ParameterTypeId.RbsElecPanelTotalloadPowerParam;
            // PowerFactor and PowerFactorState are separate members; the State test is not met by
            // rbsElecPowerFactor because the comparison is on the whole value.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPowerFactor) value = Revit2022.DB.ParameterTypeId.RbsElecPowerFactor;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecPowerFactorState) value = Revit2022.DB.ParameterTypeId.RbsElecPowerFactorState;
            // The rbsElecRoom members (illumination, cavity ratio, calculation planes,
            // reflectivities) belong to the Elec block by prefix and have no link in code to the
            // room members near the end.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecRoomAverageIllumination) value = Revit2022.DB.ParameterTypeId.RbsElecRoomAverageIllumination;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecRoomCavityRatio) value = Revit2022.DB.ParameterTypeId.RbsElecRoomCavityRatio;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecRoomLightingCalcLuminaireplane) value = Revit2022.DB.ParameterTypeId.RbsElecRoomLightingCalcLuminaireplane;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecRoomLightingCalcWorkplane) value = Revit2022.DB.ParameterTypeId.RbsElecRoomLightingCalcWorkplane;
            // Ceiling, Floor and Walls reflectivity are three members; note the plural Walls,
            // which must be written exactly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecRoomReflectivityCeiling) value = Revit2022.DB.ParameterTypeId.RbsElecRoomReflectivityCeiling;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecRoomReflectivityFloor) value = Revit2022.DB.ParameterTypeId.RbsElecRoomReflectivityFloor;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecRoomReflectivityWalls) value = Revit2022.DB.ParameterTypeId.RbsElecRoomReflectivityWalls;
            // ShortCircuitRating and SwitchIdParam map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecShortCircuitRating) value = Revit2022.DB.ParameterTypeId.RbsElecShortCircuitRating;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecSwitchIdParam) value = Revit2022.DB.ParameterTypeId.RbsElecSwitchIdParam;
            // True current mirrors apparent current: an unphased member and three lettered phase
            // members, each returning its own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueCurrentParam) value = Revit2022.DB.ParameterTypeId.RbsElecTrueCurrentParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueCurrentPhaseaParam) value = Revit2022.DB.ParameterTypeId.RbsElecTrueCurrentPhaseaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueCurrentPhasebParam) value = Revit2022.DB.ParameterTypeId.RbsElecTrueCurrentPhasebParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueCurrentPhasecParam) value = Revit2022.DB.ParameterTypeId.RbsElecTrueCurrentPhasecParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueLoad) value = Revit2022.DB.ParameterTypeId.RbsElecTrueLoad;
            // True load mirrors apparent load with numbered and lettered phase members. Worked
            // trace for rbsElecTrueLoadPhase2: the Phase1 test fails, this test assigns
            // RbsElecTrueLoadPhase2, and the Phase3 and lettered tests fail, so
            // RbsElecTrueLoadPhase2 is returned.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueLoadPhase1) value = Revit2022.DB.ParameterTypeId.RbsElecTrueLoadPhase1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueLoadPhase2) value = Revit2022.DB.ParameterTypeId.RbsElecTrueLoadPhase2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueLoadPhase3) value = Revit2022.DB.ParameterTypeId.RbsElecTrueLoadPhase3;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueLoadPhasea) value = Revit2022.DB.ParameterTypeId.RbsElecTrueLoadPhasea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueLoadPhaseb) value = Revit2022.DB.ParameterTypeId.RbsElecTrueLoadPhaseb;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecTrueLoadPhasec) value = Revit2022.DB.ParameterTypeId.RbsElecTrueLoadPhasec;
            // rbsElecVoltage and rbsElecVoltageDropParam map directly; the rbsVoltagetype members
            // later are different values.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecVoltage) value = Revit2022.DB.ParameterTypeId.RbsElecVoltage;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecVoltageDropParam) value = Revit2022.DB.ParameterTypeId.RbsElecVoltageDropParam;
            // The wire members cover circuits, elevation, ground, hot and neutral adjustments,
            // shared ground and neutral, tickmark state and type.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireCircuits) value = Revit2022.DB.ParameterTypeId.RbsElecWireCircuits;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireElevation) value = Revit2022.DB.ParameterTypeId.RbsElecWireElevation;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireGroundAdjustment) value = Revit2022.DB.ParameterTypeId.RbsElecWireGroundAdjustment;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireHotAdjustment) value = Revit2022.DB.ParameterTypeId.RbsElecWireHotAdjustment;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireNeutralAdjustment) value = Revit2022.DB.ParameterTypeId.RbsElecWireNeutralAdjustment;
            // ShareGround and ShareNeutral are distinct from the ground and neutral adjustment
            // members above; each returns its own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireShareGround) value = Revit2022.DB.ParameterTypeId.RbsElecWireShareGround;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireShareNeutral) value = Revit2022.DB.ParameterTypeId.RbsElecWireShareNeutral;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireTickmarkState) value = Revit2022.DB.ParameterTypeId.RbsElecWireTickmarkState;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElecWireType) value = Revit2022.DB.ParameterTypeId.RbsElecWireType;
            // rbsElectricalData and rbsElectricalLoadZoneType come after every rbsElec member
            // because the character after Elec is uppercase in the earlier names and a lowercase t
            // here, and uppercase sorts first.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElectricalData) value = Revit2022.DB.ParameterTypeId.RbsElectricalData;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsElectricalLoadZoneType) value = Revit2022.DB.ParameterTypeId.RbsElectricalLoadZoneType;
            // rbsEndLevelParam and rbsEndOffsetParam pair with rbsStartLevelParam and
            // rbsStartOffsetParam near the end of the Rbs run; start and end are separate members
            // and never return each other's identifiers.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEndLevelParam) value = Revit2022.DB.ParameterTypeId.RbsEndLevelParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEndOffsetParam) value = Revit2022.DB.ParameterTypeId.RbsEndOffsetParam;
            // The energy-analysis members start here: envelope grid and resolution settings,
            // envelope determination, export options, ground plane, mode, phase, sliver tolerance,
            // surface properties and view modes.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisBuildingEnvelopeAnalyticalGridCellSize) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisBuildingEnvelopeAnalyticalGridCellSize;
            // SpaceIdentificationResolution and SurfaceIdentificationResolution differ in one
            // word; keep both names whole when editing.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisBuildingEnvelopeAnalyticalSpaceIdentificationResolution) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisBuildingEnvelopeAnalyticalSpaceIdentificationResolution;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisBuildingEnvelopeAnalyticalSurfaceIdentificationResolution) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisBuildingEnvelopeAnalyticalSurfaceIdentificationResolution;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisBuildingEnvelopeDeterminationParam) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisBuildingEnvelopeDeterminationParam;
            // The export members (category, complexity, gbXML defaults) are distinct from the
            // rbsGbxml surface members later.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisExportCategoryParam) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisExportCategoryParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisExportComplexityParam) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisExportComplexityParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisExportGbxmlDefaultsParam) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisExportGbxmlDefaultsParam;
            // GroundPlane, IncludeThermalProperties, Mode, ProjectPhase and SliverSpaceTolerance
            // map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisGroundPlaneParam) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisGroundPlaneParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisIncludeThermalProperties) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisIncludeThermalProperties;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisProjectPhaseParam) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisProjectPhaseParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSliverSpaceTolerance) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSliverSpaceTolerance;
            // AdjacentSpaceId1 and AdjacentSpaceId2 are numbered separately; a value of one never
            // satisfies the other test.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceAdjacentSpaceId1) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceAdjacentSpaceId1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceAdjacentSpaceId2) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceAdjacentSpaceId2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceAzimuth) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceAzimuth;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceCadobjectid) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceCadobjectid;
            // OriginX, OriginY and OriginZ are three members; the axis letter is part of each name
            // on both sides.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceOriginX) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceOriginX;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceOriginY) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceOriginY;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceOriginZ) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceOriginZ;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisSurfaceTilt) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisSurfaceTilt;
            // The view-mode members (building shell, coordinate axis, inner and outer shell, Rbe,
            // shading surfaces, surfaces, transparent) and the UpdateSurfaces member each return
            // their own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewBuildingShellMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewBuildingShellMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewCoordAxisMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewCoordAxisMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewInnerShellMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewInnerShellMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewOuterShellMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewOuterShellMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewRbeMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewRbeMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewShadingSurfacesMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewShadingSurfacesMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewSurfacesMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewSurfacesMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewTransparentMode) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewTransparentMode;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEnergyAnalysisViewUpdateSurfaces) value = Revit2022.DB.ParameterTypeId.RbsEnergyAnalysisViewUpdateSurfaces;
            // rbsEqDiameterParam differs from rbsHydraulicDiameterParam and the pipe and conduit
            // diameters; each has a separate line.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsEqDiameterParam) value = Revit2022.DB.ParameterTypeId.RbsEqDiameterParam;
            // The family-content members cover annotation display, distribution systems, offset
            // height and width, and three takeoff lengths.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentAnnotationDisplay) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentAnnotationDisplay;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentDistributionSystem) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentDistributionSystem;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentOffsetHeight) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentOffsetHeight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentOffsetWidth) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentOffsetWidth;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentSecondaryDistribsys) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentSecondaryDistribsys;
            // TakeoffFixedLength, TakeoffLength and TakeoffProjlength are three members; the plain
            // Length is not a fallback for the others.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentTakeoffFixedLength) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentTakeoffFixedLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentTakeoffLength) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentTakeoffLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFamilyContentTakeoffProjlength) value = Revit2022.DB.ParameterTypeId.RbsFamilyContentTakeoffProjlength;
            // The flex members: FlexDuctType, FlexPattern, FlexPipeType and FlexductRoundtype.
            // FlexductRoundtype comes last because lowercase d sorts after the uppercase letters
            // in the others.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFlexDuctTypeParam) value = Revit2022.DB.ParameterTypeId.RbsFlexDuctTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFlexPatternParam) value = Revit2022.DB.ParameterTypeId.RbsFlexPatternParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFlexPipeTypeParam) value = Revit2022.DB.ParameterTypeId.RbsFlexPipeTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFlexductRoundtypeParam) value = Revit2022.DB.ParameterTypeId.RbsFlexductRoundtypeParam;
            // FlowFactor and FlowObsolete map directly; the Obsolete ending carries no special
            // handling.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFlowFactorParam) value = Revit2022.DB.ParameterTypeId.RbsFlowFactorParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFlowObsolete) value = Revit2022.DB.ParameterTypeId.RbsFlowObsolete;
            // The sprinkler members cover coverage, KFactor, orifice and orifice size, pressure
            // class, response and temperature rating.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFpSprinklerCoverageParam) value = Revit2022.DB.ParameterTypeId.RbsFpSprinklerCoverageParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFpSprinklerKFactorParam) value = Revit2022.DB.ParameterTypeId.RbsFpSprinklerKFactorParam;
            // OrificeParam and OrificeSizeParam are two members; exact comparison keeps them
            // apart.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFpSprinklerOrificeParam) value = Revit2022.DB.ParameterTypeId.RbsFpSprinklerOrificeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFpSprinklerOrificeSizeParam) value = Revit2022.DB.ParameterTypeId.RbsFpSprinklerOrificeSizeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFpSprinklerPressureClassParam) value = Revit2022.DB.ParameterTypeId.RbsFpSprinklerPressureClassParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFpSprinklerResponseParam) value = Revit2022.DB.ParameterTypeId.RbsFpSprinklerResponseParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFpSprinklerTemperatureRatingParam) value = Revit2022.DB.ParameterTypeId.RbsFpSprinklerTemperatureRatingParam;
            // rbsFriction is separate from rbsPipeFrictionParam and rbsPipeFrictionFactorParam;
            // each returns its own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsFriction) value = Revit2022.DB.ParameterTypeId.RbsFriction;
            // The Gbxml members are opening type and surface area, name and type;
            // rbsGbxmlSurfaceArea is a different member from rbsCurveSurfaceArea.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsGbxmlOpeningType) value = Revit2022.DB.ParameterTypeId.RbsGbxmlOpeningType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsGbxmlSurfaceArea) value = Revit2022.DB.ParameterTypeId.RbsGbxmlSurfaceArea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsGbxmlSurfaceName) value = Revit2022.DB.ParameterTypeId.RbsGbxmlSurfaceName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsGbxmlSurfaceType) value = Revit2022.DB.ParameterTypeId.RbsGbxmlSurfaceType;
            // The Hvacload members pair area and cooling load for door, partition, roof, skylight,
            // wall and window, and add floor area and plenum cooling load, fourteen members in
            // all.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadDoorAreaParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadDoorAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadDoorCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadDoorCoolingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadFloorAreaParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadFloorAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadPartitionAreaParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadPartitionAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadPartitionCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadPartitionCoolingLoadParam;
            // PlenumCoolingLoad has no matching plenum area member among these lines.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadPlenumCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadPlenumCoolingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadRoofAreaParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadRoofAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadRoofCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadRoofCoolingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadSkylightAreaParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadSkylightAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadSkylightCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadSkylightCoolingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadWallAreaParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadWallAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadWallCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadWallCoolingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadWindowAreaParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadWindowAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHvacloadWindowCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RbsHvacloadWindowCoolingLoadParam;
            // rbsHydraulicDiameterParam maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsHydraulicDiameterParam) value = Revit2022.DB.ParameterTypeId.RbsHydraulicDiameterParam;
            // Insulation has a lining-volume member, a plain thickness and ForDuct and ForPipe
            // thicknesses; rbsPipeInsulationThickness and rbsReferenceInsulationThickness further
            // down are two more distinct members, and the caller chooses among them by the member
            // passed in.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsInsulationLiningVolume) value = Revit2022.DB.ParameterTypeId.RbsInsulationLiningVolume;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsInsulationThickness) value = Revit2022.DB.ParameterTypeId.RbsInsulationThickness;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsInsulationThicknessForDuct) value = Revit2022.DB.ParameterTypeId.RbsInsulationThicknessForDuct;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsInsulationThicknessForPipe) value = Revit2022.DB.ParameterTypeId.RbsInsulationThicknessForPipe;
            // rbsIsCustomFitting maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsIsCustomFitting) value = Revit2022.DB.ParameterTypeId.RbsIsCustomFitting;
            // Lining thickness has a plain and a ForDuct member, with no ForPipe counterpart in
            // this method; a ForPipe lining value, if one existed, would get null here.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsLiningThickness) value = Revit2022.DB.ParameterTypeId.RbsLiningThickness;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsLiningThicknessForDuct) value = Revit2022.DB.ParameterTypeId.RbsLiningThicknessForDuct;
            // LoadSubClassificationMotor, LookupTableName and LossCoefficient map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsLoadSubClassificationMotor) value = Revit2022.DB.ParameterTypeId.RbsLoadSubClassificationMotor;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsLookupTableName) value = Revit2022.DB.ParameterTypeId.RbsLookupTableName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsLossCoefficient) value = Revit2022.DB.ParameterTypeId.RbsLossCoefficient;
            // rbsMaxFlow and rbsMinFlow are a separate pair; Max precedes Min in target order.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsMaxFlow) value = Revit2022.DB.ParameterTypeId.RbsMaxFlow;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsMinFlow) value = Revit2022.DB.ParameterTypeId.RbsMinFlow;
            // rbsOffsetParam is a single member, distinct from the start, end and curve offsets.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsOffsetParam) value = Revit2022.DB.ParameterTypeId.RbsOffsetParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPanelScheduleSheetAppearanceInstParam) value = Revit2022.DB.ParameterTypeId.RbsPanelScheduleSheetAppearanceInstParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPanelScheduleSheetAppearanceParam) value = Revit2022.DB.ParameterTypeId.RbsPanelScheduleSheetAppearanceParam;
            // Parallel conduits and pipes each have horizontal and vertical number and offset
            // members, eight in all. Worked trace for rbsParallelpipesVerticalOffsetValue: the
            // four conduit tests and the three earlier pipe tests fail, and only this group's last
            // test assigns RbsParallelpipesVerticalOffsetValue.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelconduitsHorizontalNumber) value = Revit2022.DB.ParameterTypeId.RbsParallelconduitsHorizontalNumber;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelconduitsHorizontalOffsetValue) value = Revit2022.DB.ParameterTypeId.RbsParallelconduitsHorizontalOffsetValue;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelconduitsVerticalNumber) value = Revit2022.DB.ParameterTypeId.RbsParallelconduitsVerticalNumber;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelconduitsVerticalOffsetValue) value = Revit2022.DB.ParameterTypeId.RbsParallelconduitsVerticalOffsetValue;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelpipesHorizontalNumber) value = Revit2022.DB.ParameterTypeId.RbsParallelpipesHorizontalNumber;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelpipesHorizontalOffsetValue) value = Revit2022.DB.ParameterTypeId.RbsParallelpipesHorizontalOffsetValue;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelpipesVerticalNumber) value = Revit2022.DB.ParameterTypeId.RbsParallelpipesVerticalNumber;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsParallelpipesVerticalOffsetValue) value = Revit2022.DB.ParameterTypeId.RbsParallelpipesVerticalOffsetValue;
            // rbsPartType maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPartType) value = Revit2022.DB.ParameterTypeId.RbsPartType;
            // The Pipe members start here and run through to the pipe volume and WFU entries, each
            // mapped to the same-named target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeAdditionalFlowParam) value = Revit2022.DB.ParameterTypeId.RbsPipeAdditionalFlowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeBottomElevation) value = Revit2022.DB.ParameterTypeId.RbsPipeBottomElevation;
            // rbsPipeCalculatedSize and rbsPipeSizeFormattedParam are separate, just like their
            // duct counterparts.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeCalculatedSize) value = Revit2022.DB.ParameterTypeId.RbsPipeCalculatedSize;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeClassParam) value = Revit2022.DB.ParameterTypeId.RbsPipeClassParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeConnectiontypeParam) value = Revit2022.DB.ParameterTypeId.RbsPipeConnectiontypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeConnectorSystemClassificationParam) value = Revit2022.DB.ParameterTypeId.RbsPipeConnectorSystemClassificationParam;
            // Cwfu, Hwfu and Wfu are three members with their own targets; the abbreviations are
            // used as they stand.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeCwfuParam) value = Revit2022.DB.ParameterTypeId.RbsPipeCwfuParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeDiameterParam) value = Revit2022.DB.ParameterTypeId.RbsPipeDiameterParam;
            // The pipe fitting-loss members mirror the duct ones (MethodParam, MethodServerParam,
            // MethodSettings, TableParam) and add KfactorParam; the pipe-type fitting-loss members
            // further down are a separate set.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFittingLossKfactorParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFittingLossKfactorParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFittingLossMethodParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFittingLossMethodParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFittingLossMethodServerParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFittingLossMethodServerParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFittingLossMethodSettings) value = Revit2022.DB.ParameterTypeId.RbsPipeFittingLossMethodSettings;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFittingLossTableParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFittingLossTableParam;
            // rbsPipeFixtureUnitsParam and rbsPipeSystemFixtureUnitParam are different members
            // with different targets; note the plural Units only in this one.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFixtureUnitsParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFixtureUnitsParam;
            // Flow configuration, direction, flow and flow state are four members with four
            // targets.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFlowConfigurationParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFlowConfigurationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFlowDirectionParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFlowDirectionParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFlowParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFlowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFlowStateParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFlowStateParam;
            // Fluid density, temperature, type and viscosity map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFluidDensityParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFluidDensityParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFluidTemperatureParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFluidTemperatureParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFluidTypeParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFluidTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFluidViscosityParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFluidViscosityParam;
            // FrictionFactorParam precedes FrictionParam because F sorts before P; they are
            // separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFrictionFactorParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFrictionFactorParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeFrictionParam) value = Revit2022.DB.ParameterTypeId.RbsPipeFrictionParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeHwfuParam) value = Revit2022.DB.ParameterTypeId.RbsPipeHwfuParam;
            // InnerDiam is abbreviated while OuterDiameter below is spelled out; each name must be
            // copied as it stands on its own line.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeInnerDiamParam) value = Revit2022.DB.ParameterTypeId.RbsPipeInnerDiamParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeInsulationThickness) value = Revit2022.DB.ParameterTypeId.RbsPipeInsulationThickness;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeInvertElevation) value = Revit2022.DB.ParameterTypeId.RbsPipeInvertElevation;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeJointtypeParam) value = Revit2022.DB.ParameterTypeId.RbsPipeJointtypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeMaterialParam) value = Revit2022.DB.ParameterTypeId.RbsPipeMaterialParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeOuterDiameter) value = Revit2022.DB.ParameterTypeId.RbsPipeOuterDiameter;
            // rbsPipeReynoldsNumberParam differs from rbsReynoldsnumberParam later, which uses a
            // lowercase n and has its own target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipePressuredropParam) value = Revit2022.DB.ParameterTypeId.RbsPipePressuredropParam;
            // RelativeRoughnessParam and RoughnessParam are separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeRelativeRoughnessParam) value = Revit2022.DB.ParameterTypeId.RbsPipeRelativeRoughnessParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeReynoldsNumberParam) value = Revit2022.DB.ParameterTypeId.RbsPipeReynoldsNumberParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeRoughnessParam) value = Revit2022.DB.ParameterTypeId.RbsPipeRoughnessParam;
            // Segment, SizeFormatted, SizeMaximum and SizeMinimum map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSegmentParam) value = Revit2022.DB.ParameterTypeId.RbsPipeSegmentParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSizeFormattedParam) value = Revit2022.DB.ParameterTypeId.RbsPipeSizeFormattedParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSizeMaximum) value = Revit2022.DB.ParameterTypeId.RbsPipeSizeMaximum;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSizeMinimum) value = Revit2022.DB.ParameterTypeId.RbsPipeSizeMinimum;
            // Slope, SlopeDefParam and SlopeOptionsDefParam are three members; Slope alone does
            // not match the other two tests.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSlope) value = Revit2022.DB.ParameterTypeId.RbsPipeSlope;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSlopeDefParam) value = Revit2022.DB.ParameterTypeId.RbsPipeSlopeDefParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSlopeOptionsDefParam) value = Revit2022.DB.ParameterTypeId.RbsPipeSlopeOptionsDefParam;
            // StaticPressure, SystemCalculation, SystemFixtureUnit and TopElevation map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeStaticPressure) value = Revit2022.DB.ParameterTypeId.RbsPipeStaticPressure;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSystemCalculationParam) value = Revit2022.DB.ParameterTypeId.RbsPipeSystemCalculationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeSystemFixtureUnitParam) value = Revit2022.DB.ParameterTypeId.RbsPipeSystemFixtureUnitParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeTopElevation) value = Revit2022.DB.ParameterTypeId.RbsPipeTopElevation;
            // The pipe-type members cover fitting-loss Kfactor, method and table, the type itself
            // and valve-loss Cvfactor.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeTypeFittingLossKfactorParam) value = Revit2022.DB.ParameterTypeId.RbsPipeTypeFittingLossKfactorParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeTypeFittingLossMethodParam) value = Revit2022.DB.ParameterTypeId.RbsPipeTypeFittingLossMethodParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeTypeFittingLossTableParam) value = Revit2022.DB.ParameterTypeId.RbsPipeTypeFittingLossTableParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeTypeParam) value = Revit2022.DB.ParameterTypeId.RbsPipeTypeParam;
            // rbsPipeTypeValveLossCvfactorParam and rbsPipeValveLossCvfactorParam are separate
            // members with separate targets.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeTypeValveLossCvfactorParam) value = Revit2022.DB.ParameterTypeId.RbsPipeTypeValveLossCvfactorParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeValveLossCvfactorParam) value = Revit2022.DB.ParameterTypeId.RbsPipeValveLossCvfactorParam;
            // Velocity, Volume and Wfu close the Pipe members; rbsPipeVelocityParam differs from
            // rbsVelocity.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeVelocityParam) value = Revit2022.DB.ParameterTypeId.RbsPipeVelocityParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeVolumeParam) value = Revit2022.DB.ParameterTypeId.RbsPipeVolumeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipeWfuParam) value = Revit2022.DB.ParameterTypeId.RbsPipeWfuParam;
            // rbsPipingSystemTypeParam follows all the rbsPipe members because i sorts after e;
            // rbsPressureDrop and the rbsProject members come next.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPipingSystemTypeParam) value = Revit2022.DB.ParameterTypeId.RbsPipingSystemTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsPressureDrop) value = Revit2022.DB.ParameterTypeId.RbsPressureDrop;
            // rbsProjectConstructionTypeShadingfactorParam is distinct from
            // rbsConstructionTypeShadingfactorParam earlier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsProjectConstructionTypeShadingfactorParam) value = Revit2022.DB.ParameterTypeId.RbsProjectConstructionTypeShadingfactorParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsProjectLocationParam) value = Revit2022.DB.ParameterTypeId.RbsProjectLocationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsProjectReporttypeParam) value = Revit2022.DB.ParameterTypeId.RbsProjectReporttypeParam;
            // The Reference members cover free size, insulation thickness and type, lining
            // thickness and type, and overall size.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsReferenceFreesize) value = Revit2022.DB.ParameterTypeId.RbsReferenceFreesize;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsReferenceInsulationThickness) value = Revit2022.DB.ParameterTypeId.RbsReferenceInsulationThickness;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsReferenceInsulationType) value = Revit2022.DB.ParameterTypeId.RbsReferenceInsulationType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsReferenceLiningThickness) value = Revit2022.DB.ParameterTypeId.RbsReferenceLiningThickness;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsReferenceLiningType) value = Revit2022.DB.ParameterTypeId.RbsReferenceLiningType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsReferenceOverallsize) value = Revit2022.DB.ParameterTypeId.RbsReferenceOverallsize;
            // rbsReynoldsnumberParam maps directly to its lowercase-n target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsReynoldsnumberParam) value = Revit2022.DB.ParameterTypeId.RbsReynoldsnumberParam;
            // rbsRoomCoefficientUtilization belongs to the Rbs run by prefix; it is not one of the
            // room members near the end.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsRoomCoefficientUtilization) value = Revit2022.DB.ParameterTypeId.RbsRoomCoefficientUtilization;
            // rbsRoutingPreferenceParam differs from rbsDuctRoutingPreferenceParam and the
            // unprefixed routingPreferenceParam; each of the three returns its own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsRoutingPreferenceParam) value = Revit2022.DB.ParameterTypeId.RbsRoutingPreferenceParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSection) value = Revit2022.DB.ParameterTypeId.RbsSection;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSegmentDescriptionParam) value = Revit2022.DB.ParameterTypeId.RbsSegmentDescriptionParam;
            // ServiceType, ShowProfileType and SizeLock map directly; rbsServiceTypeParam differs
            // from rbsCtcServiceType earlier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsServiceTypeParam) value = Revit2022.DB.ParameterTypeId.RbsServiceTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsShowProfileType) value = Revit2022.DB.ParameterTypeId.RbsShowProfileType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSizeLock) value = Revit2022.DB.ParameterTypeId.RbsSizeLock;
            // rbsStartLevelParam and rbsStartOffsetParam pair with the End members earlier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsStartLevelParam) value = Revit2022.DB.ParameterTypeId.RbsStartLevelParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsStartOffsetParam) value = Revit2022.DB.ParameterTypeId.RbsStartOffsetParam;
            // The System members cover abbreviation, base element, classification, flow conversion
            // method, name and number of elements.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemAbbreviationParam) value = Revit2022.DB.ParameterTypeId.RbsSystemAbbreviationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemBaseElementParam) value = Revit2022.DB.ParameterTypeId.RbsSystemBaseElementParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemClassificationParam) value = Revit2022.DB.ParameterTypeId.RbsSystemClassificationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemFlowConversionMethodParam) value = Revit2022.DB.ParameterTypeId.RbsSystemFlowConversionMethodParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemNameParam) value = Revit2022.DB.ParameterTypeId.RbsSystemNameParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemNumElementsParam) value = Revit2022.DB.ParameterTypeId.RbsSystemNumElementsParam;
            // The rise/drop symbol members come in a 1line set of four (drop, rise, tee down, tee
            // up), a 2line set of two (drop, rise) and the unqualified RisedropParam; the names
            // are used as they stand.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemRisedrop1linedropsymbolParam) value = Revit2022.DB.ParameterTypeId.RbsSystemRisedrop1linedropsymbolParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemRisedrop1linerisesymbolParam) value = Revit2022.DB.ParameterTypeId.RbsSystemRisedrop1linerisesymbolParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemRisedrop1lineteedownsymbolParam) value = Revit2022.DB.ParameterTypeId.RbsSystemRisedrop1lineteedownsymbolParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemRisedrop1lineteeupsymbolParam) value = Revit2022.DB.ParameterTypeId.RbsSystemRisedrop1lineteeupsymbolParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemRisedrop2linedropsymbolParam) value = Revit2022.DB.ParameterTypeId.RbsSystemRisedrop2linedropsymbolParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemRisedrop2linerisesymbolParam) value = Revit2022.DB.ParameterTypeId.RbsSystemRisedrop2linerisesymbolParam;
            // RisedropParam follows the numbered members because P sorts after digits.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsSystemRisedropParam) value = Revit2022.DB.ParameterTypeId.RbsSystemRisedropParam;
            // Velocity and VelocityPressure map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsVelocity) value = Revit2022.DB.ParameterTypeId.RbsVelocity;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsVelocityPressure) value = Revit2022.DB.ParameterTypeId.RbsVelocityPressure;
            // The voltage-type members cover maximum, minimum and plain voltage; they are separate
            // from rbsElecVoltage.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsVoltagetypeMaxvoltageParam) value = Revit2022.DB.ParameterTypeId.RbsVoltagetypeMaxvoltageParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsVoltagetypeMinvoltageParam) value = Revit2022.DB.ParameterTypeId.RbsVoltagetypeMinvoltageParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsVoltagetypeVoltageParam) value = Revit2022.DB.ParameterTypeId.RbsVoltagetypeVoltageParam;
            // The Wire members close the Rbs run: circuit description and load name, conduit type,
            // insulation, material, maximum conductor size, neutral options, conductor count and
            // temperature rating.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireCircuitDescription) value = Revit2022.DB.ParameterTypeId.RbsWireCircuitDescription;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireCircuitLoadName) value = Revit2022.DB.ParameterTypeId.RbsWireCircuitLoadName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireConduitTypeParam) value = Revit2022.DB.ParameterTypeId.RbsWireConduitTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireInsulationParam) value = Revit2022.DB.ParameterTypeId.RbsWireInsulationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireMaterialParam) value = Revit2022.DB.ParameterTypeId.RbsWireMaterialParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireMaxConductorSizeParam) value = Revit2022.DB.ParameterTypeId.RbsWireMaxConductorSizeParam;
            // The neutral members IncludedInBalancedLoad, Mode and Multiplier are three values
            // with three targets.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireNeutralIncludedInBalancedLoadParam) value = Revit2022.DB.ParameterTypeId.RbsWireNeutralIncludedInBalancedLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireNeutralModeParam) value = Revit2022.DB.ParameterTypeId.RbsWireNeutralModeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireNeutralMultiplierParam) value = Revit2022.DB.ParameterTypeId.RbsWireNeutralMultiplierParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireNumConductorsParam) value = Revit2022.DB.ParameterTypeId.RbsWireNumConductorsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rbsWireTemperatureRatingParam) value = Revit2022.DB.ParameterTypeId.RbsWireTemperatureRatingParam;
            // The Rebar members start here; like the Rbs run, each target is the capitalised
            // source name.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarBarDeformationType) value = Revit2022.DB.ParameterTypeId.RebarBarDeformationType;
            // rebarBarDiameter is one of several diameter members (instance bar, instance model,
            // model bar, bend diameters), each with its own line.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarBarDiameter) value = Revit2022.DB.ParameterTypeId.RebarBarDiameter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarBarHookLengths) value = Revit2022.DB.ParameterTypeId.RebarBarHookLengths;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarBarMaximumBendRadius) value = Revit2022.DB.ParameterTypeId.RebarBarMaximumBendRadius;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarBarStirrupBendDiameter) value = Revit2022.DB.ParameterTypeId.RebarBarStirrupBendDiameter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarBarStyle) value = Revit2022.DB.ParameterTypeId.RebarBarStyle;
            // ContainerBarType and DistributionType map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarContainerBarType) value = Revit2022.DB.ParameterTypeId.RebarContainerBarType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarDistributionType) value = Revit2022.DB.ParameterTypeId.RebarDistributionType;
            // The rebarElem members cover spacing, end treatments, hook orientations, types and
            // style, host mark, layout rule, lengths, quantity and schedule mark.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemBarSpacing) value = Revit2022.DB.ParameterTypeId.RebarElemBarSpacing;
            // EndtreatmentEnd precedes EndtreatmentStart (E before S); they are separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemEndtreatmentEnd) value = Revit2022.DB.ParameterTypeId.RebarElemEndtreatmentEnd;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemEndtreatmentStart) value = Revit2022.DB.ParameterTypeId.RebarElemEndtreatmentStart;
            // HookEndOrient, HookEndType, HookStartOrient and HookStartType are four distinct
            // members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemHookEndOrient) value = Revit2022.DB.ParameterTypeId.RebarElemHookEndOrient;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemHookEndType) value = Revit2022.DB.ParameterTypeId.RebarElemHookEndType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemHookStartOrient) value = Revit2022.DB.ParameterTypeId.RebarElemHookStartOrient;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemHookStartType) value = Revit2022.DB.ParameterTypeId.RebarElemHookStartType;
            // rebarElemHookStyle differs from rebarHookStyle and rebarShapeHookStyle; three
            // members, three targets.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemHookStyle) value = Revit2022.DB.ParameterTypeId.RebarElemHookStyle;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemHostMark) value = Revit2022.DB.ParameterTypeId.RebarElemHostMark;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemLayoutRule) value = Revit2022.DB.ParameterTypeId.RebarElemLayoutRule;
            // rebarElemLength and rebarElemTotalLength are separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemLength) value = Revit2022.DB.ParameterTypeId.RebarElemLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemQuantityOfBars) value = Revit2022.DB.ParameterTypeId.RebarElemQuantityOfBars;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemScheduleMark) value = Revit2022.DB.ParameterTypeId.RebarElemScheduleMark;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElemTotalLength) value = Revit2022.DB.ParameterTypeId.RebarElemTotalLength;
            // rebarElementRounding and rebarElementVisibility follow the rebarElem members because
            // Element continues with e where the others have an uppercase letter.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElementRounding) value = Revit2022.DB.ParameterTypeId.RebarElementRounding;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarElementVisibility) value = Revit2022.DB.ParameterTypeId.RebarElementVisibility;
            // Free-form hook plane angles at end and start are two members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarFreeFormHookEndPlaneAngle) value = Revit2022.DB.ParameterTypeId.RebarFreeFormHookEndPlaneAngle;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarFreeFormHookStartPlaneAngle) value = Revit2022.DB.ParameterTypeId.RebarFreeFormHookStartPlaneAngle;
            // rebarGeometryType maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarGeometryType) value = Revit2022.DB.ParameterTypeId.RebarGeometryType;
            // The hook members cover angle, length override, line length factor, rotations at end
            // and start and style.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookAngle) value = Revit2022.DB.ParameterTypeId.RebarHookAngle;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookLengthOverride) value = Revit2022.DB.ParameterTypeId.RebarHookLengthOverride;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookLineLenFactor) value = Revit2022.DB.ParameterTypeId.RebarHookLineLenFactor;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookRotationAtEnd) value = Revit2022.DB.ParameterTypeId.RebarHookRotationAtEnd;
            // Each hook rotation has a separate SchedulesTagsFilters member. Worked trace for
            // rebarHookRotationAtEndSchedulesTagsFilters: the plain rebarHookRotationAtEnd test
            // compares a different member and fails, and only this test assigns
            // RebarHookRotationAtEndSchedulesTagsFilters.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookRotationAtEndSchedulesTagsFilters) value = Revit2022.DB.ParameterTypeId.RebarHookRotationAtEndSchedulesTagsFilters;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookRotationAtStart) value = Revit2022.DB.ParameterTypeId.RebarHookRotationAtStart;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookRotationAtStartSchedulesTagsFilters) value = Revit2022.DB.ParameterTypeId.RebarHookRotationAtStartSchedulesTagsFilters;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHookStyle) value = Revit2022.DB.ParameterTypeId.RebarHookStyle;
            // HostCategory, IncludeFirstBar and IncludeLastBar map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarHostCategory) value = Revit2022.DB.ParameterTypeId.RebarHostCategory;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarIncludeFirstBar) value = Revit2022.DB.ParameterTypeId.RebarIncludeFirstBar;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarIncludeLastBar) value = Revit2022.DB.ParameterTypeId.RebarIncludeLastBar;
            // The instance members cover bar diameter, bar model diameter, bend diameter and
            // stirrup-tie attachment.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInstanceBarDiameter) value = Revit2022.DB.ParameterTypeId.RebarInstanceBarDiameter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInstanceBarModelDiameter) value = Revit2022.DB.ParameterTypeId.RebarInstanceBarModelDiameter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInstanceBendDiameter) value = Revit2022.DB.ParameterTypeId.RebarInstanceBendDiameter;
            // rebarInstanceStirrupTieAttachment differs from rebarShapeStirrupTieAttachment later.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInstanceStirrupTieAttachment) value = Revit2022.DB.ParameterTypeId.RebarInstanceStirrupTieAttachment;
            // The internal multiplanar members are the base member plus ArcConnector, Duplicate,
            // EndConnector and StartConnector forms.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInternalMultiplanar) value = Revit2022.DB.ParameterTypeId.RebarInternalMultiplanar;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInternalMultiplanarArcConnector) value = Revit2022.DB.ParameterTypeId.RebarInternalMultiplanarArcConnector;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInternalMultiplanarDuplicate) value = Revit2022.DB.ParameterTypeId.RebarInternalMultiplanarDuplicate;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInternalMultiplanarEndConnector) value = Revit2022.DB.ParameterTypeId.RebarInternalMultiplanarEndConnector;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarInternalMultiplanarStartConnector) value = Revit2022.DB.ParameterTypeId.RebarInternalMultiplanarStartConnector;
            // MaxLength, MaximSuffix, MinLength and MinimSuffix are four members; Maxim and Minim
            // are used as spelled on both sides.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarMaxLength) value = Revit2022.DB.ParameterTypeId.RebarMaxLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarMaximSuffix) value = Revit2022.DB.ParameterTypeId.RebarMaximSuffix;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarMinLength) value = Revit2022.DB.ParameterTypeId.RebarMinLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarMinimSuffix) value = Revit2022.DB.ParameterTypeId.RebarMinimSuffix;
            // ModelBarDiameter, ModifiedSet, Number and NumberSuffix map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarModelBarDiameter) value = Revit2022.DB.ParameterTypeId.RebarModelBarDiameter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarModifiedSet) value = Revit2022.DB.ParameterTypeId.RebarModifiedSet;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarNumber) value = Revit2022.DB.ParameterTypeId.RebarNumber;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarNumberSuffix) value = Revit2022.DB.ParameterTypeId.RebarNumberSuffix;
            // rebarQuanityByDistrib has to be written with this exact spelling on both sides for
            // the member accesses to resolve.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarQuanityByDistrib) value = Revit2022.DB.ParameterTypeId.RebarQuanityByDistrib;
            // The rebarShape members cover allowed bar types, hook lengths and offsets, end
            // treatments, hook types, rotations and style, image, bend diameter, tangent lengths,
            // spiral settings and stirrup-tie attachment.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShape) value = Revit2022.DB.ParameterTypeId.RebarShape;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeAllowedBarTypes) value = Revit2022.DB.ParameterTypeId.RebarShapeAllowedBarTypes;
            // EndHookLength and EndHookOffset have StartHook counterparts further down; each is
            // its own member.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeEndHookLength) value = Revit2022.DB.ParameterTypeId.RebarShapeEndHookLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeEndHookOffset) value = Revit2022.DB.ParameterTypeId.RebarShapeEndHookOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeEndtreatmentEndType) value = Revit2022.DB.ParameterTypeId.RebarShapeEndtreatmentEndType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeEndtreatmentStartType) value = Revit2022.DB.ParameterTypeId.RebarShapeEndtreatmentStartType;
            // rebarShapeHookEndType differs from rebarElemHookEndType; the prefix decides the
            // target.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeHookEndType) value = Revit2022.DB.ParameterTypeId.RebarShapeHookEndType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeHookRotationAtEnd) value = Revit2022.DB.ParameterTypeId.RebarShapeHookRotationAtEnd;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeHookRotationAtStart) value = Revit2022.DB.ParameterTypeId.RebarShapeHookRotationAtStart;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeHookStartType) value = Revit2022.DB.ParameterTypeId.RebarShapeHookStartType;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeHookStyle) value = Revit2022.DB.ParameterTypeId.RebarShapeHookStyle;
            // rebarShapeImage maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeImage) value = Revit2022.DB.ParameterTypeId.RebarShapeImage;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeOutOfPlaneBendDiameter) value = Revit2022.DB.ParameterTypeId.RebarShapeOutOfPlaneBendDiameter;
            // EndHookTanLen and StartHookTanLen are two members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeParamEndHookTanLen) value = Revit2022.DB.ParameterTypeId.RebarShapeParamEndHookTanLen;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeParamStartHookTanLen) value = Revit2022.DB.ParameterTypeId.RebarShapeParamStartHookTanLen;
            // The spiral members cover base finishing turns, height, pitch and top finishing
            // turns.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeSpiralBaseFinishingTurns) value = Revit2022.DB.ParameterTypeId.RebarShapeSpiralBaseFinishingTurns;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeSpiralHeight) value = Revit2022.DB.ParameterTypeId.RebarShapeSpiralHeight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeSpiralPitch) value = Revit2022.DB.ParameterTypeId.RebarShapeSpiralPitch;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeSpiralTopFinishingTurns) value = Revit2022.DB.ParameterTypeId.RebarShapeSpiralTopFinishingTurns;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeStartHookLength) value = Revit2022.DB.ParameterTypeId.RebarShapeStartHookLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeStartHookOffset) value = Revit2022.DB.ParameterTypeId.RebarShapeStartHookOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarShapeStirrupTieAttachment) value = Revit2022.DB.ParameterTypeId.RebarShapeStirrupTieAttachment;
            // StandardBendDiameter and StandardHookBendDiameter are separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarStandardBendDiameter) value = Revit2022.DB.ParameterTypeId.RebarStandardBendDiameter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarStandardHookBendDiameter) value = Revit2022.DB.ParameterTypeId.RebarStandardHookBendDiameter;
            // The rebar system members start here. The Active, BarType, NumberOfLines and Spacing
            // families each have twelve members: Back and Front in Dirn1 and Dirn2, and Bottom and
            // Top in Dirn1, Dir1Generic, Dirn2 and Dir2Generic.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveBackDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveBackDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveBackDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveBackDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveBottomDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveBottomDirn1;
            // The Generic members sit between Dirn1 and Dirn2 instead of in strict character
            // order, where Dir1Generic would come before Dirn1. Do not assume sorted order when
            // searching or inserting; since each test stands alone, position does not change which
            // identifier a distinct member returns.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveBottomDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveBottomDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveBottomDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveBottomDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveBottomDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveBottomDir2Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveFrontDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveFrontDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveFrontDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveFrontDirn2;
            // Worked trace for rebarSystemActiveTopDirn1: the Back, Bottom and Front tests fail,
            // this test assigns RebarSystemActiveTopDirn1, and the Top Generic and Dirn2 tests
            // that follow fail.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveTopDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveTopDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveTopDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveTopDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveTopDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveTopDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemActiveTopDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemActiveTopDir2Generic;
            // Additional offsets for bottom, exterior, interior and top are four members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemAddlBottomOffset) value = Revit2022.DB.ParameterTypeId.RebarSystemAddlBottomOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemAddlExteriorOffset) value = Revit2022.DB.ParameterTypeId.RebarSystemAddlExteriorOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemAddlInteriorOffset) value = Revit2022.DB.ParameterTypeId.RebarSystemAddlInteriorOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemAddlTopOffset) value = Revit2022.DB.ParameterTypeId.RebarSystemAddlTopOffset;
            // The BarType family repeats the twelve-member Active layout.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeBackDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeBackDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeBackDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeBackDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeBottomDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeBottomDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeBottomDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeBottomDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeBottomDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeBottomDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeBottomDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeBottomDir2Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeFrontDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeFrontDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeFrontDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeFrontDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeTopDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeTopDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeTopDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeTopDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeTopDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeTopDirn2;
            // Worked trace for rebarSystemBarTypeTopDir2Generic: the Top Dirn2 test compares a
            // different member and fails, and this test assigns RebarSystemBarTypeTopDir2Generic.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBarTypeTopDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemBarTypeTopDir2Generic;
            // rebarSystemBottomMajorMatchesBottomMinor is one of four Matches members; the other
            // three appear near the end of the system members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemBottomMajorMatchesBottomMinor) value = Revit2022.DB.ParameterTypeId.RebarSystemBottomMajorMatchesBottomMinor;
            // Cover bottom, side and top are three members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemCoverBottom) value = Revit2022.DB.ParameterTypeId.RebarSystemCoverBottom;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemCoverSide) value = Revit2022.DB.ParameterTypeId.RebarSystemCoverSide;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemCoverTop) value = Revit2022.DB.ParameterTypeId.RebarSystemCoverTop;
            // The hook orientation family has only Dirn1 and Dirn2 for Back, Bottom, Front and
            // Top, eight members with no Generic forms.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientBackDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientBackDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientBackDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientBackDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientBottomDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientBottomDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientBottomDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientBottomDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientFrontDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientFrontDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientFrontDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientFrontDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientTopDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientTopDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookOrientTopDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookOrientTopDirn2;
            // The hook type family uses the same eight-member layout as hook orientation.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeBackDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeBackDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeBackDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeBackDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeBottomDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeBottomDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeBottomDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeBottomDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeFrontDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeFrontDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeFrontDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeFrontDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeTopDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeTopDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemHookTypeTopDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemHookTypeTopDirn2;
            // The layer summary members have NoSpacing and WithSpacing forms for BottomDir1,
            // BottomDir2, Dir1, Dir2, TopDir1 and TopDir2, plus unqualified NoSpacing and
            // WithSpacing, fourteen in all.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryBottomDir1NoSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryBottomDir1NoSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryBottomDir1WithSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryBottomDir1WithSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryBottomDir2NoSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryBottomDir2NoSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryBottomDir2WithSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryBottomDir2WithSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryDir1NoSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryDir1NoSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryDir1WithSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryDir1WithSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryDir2NoSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryDir2NoSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryDir2WithSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryDir2WithSpacing;
            // rebarSystemLayerSummaryNoSpacing is a separate member from its directional siblings
            // and returns only its own identifier.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryNoSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryNoSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryTopDir1NoSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryTopDir1NoSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryTopDir1WithSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryTopDir1WithSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryTopDir2NoSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryTopDir2NoSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryTopDir2WithSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryTopDir2WithSpacing;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayerSummaryWithSpacing) value = Revit2022.DB.ParameterTypeId.RebarSystemLayerSummaryWithSpacing;
            // rebarSystemLayoutRule differs from rebarElemLayoutRule.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemLayoutRule) value = Revit2022.DB.ParameterTypeId.RebarSystemLayoutRule;
            // The NumberOfLines family repeats the twelve-member Active layout.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesBackDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesBackDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesBackDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesBackDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesBottomDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesBottomDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesBottomDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesBottomDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesBottomDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesBottomDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesBottomDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesBottomDir2Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesFrontDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesFrontDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesFrontDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesFrontDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesTopDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesTopDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesTopDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesTopDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesTopDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesTopDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemNumberOfLinesTopDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemNumberOfLinesTopDir2Generic;
            // rebarSystemOverride stands alone between the NumberOfLines and Spacing families.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemOverride) value = Revit2022.DB.ParameterTypeId.RebarSystemOverride;
            // The Spacing family repeats the twelve-member layout; it is separate from
            // rebarElemBarSpacing.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingBackDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingBackDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingBackDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingBackDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingBottomDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingBottomDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingBottomDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingBottomDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingBottomDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingBottomDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingBottomDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingBottomDir2Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingFrontDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingFrontDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingFrontDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingFrontDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingTopDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingTopDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingTopDir1Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingTopDir1Generic;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingTopDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingTopDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpacingTopDir2Generic) value = Revit2022.DB.ParameterTypeId.RebarSystemSpacingTopDir2Generic;
            // SpanactiveDirn1 and SpanactiveDirn2 are followed by span hooks for BottomDirn2,
            // LeftDirn1, RightDirn1 and TopDirn2.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpanactiveDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemSpanactiveDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpanactiveDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemSpanactiveDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpanhookBottomDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemSpanhookBottomDirn2;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpanhookLeftDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemSpanhookLeftDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpanhookRightDirn1) value = Revit2022.DB.ParameterTypeId.RebarSystemSpanhookRightDirn1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemSpanhookTopDirn2) value = Revit2022.DB.ParameterTypeId.RebarSystemSpanhookTopDirn2;
            // The remaining three Matches members are distinct values; each test matches only its
            // own member.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemTopMajorMatchesBottomMajor) value = Revit2022.DB.ParameterTypeId.RebarSystemTopMajorMatchesBottomMajor;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemTopMajorMatchesTopMinor) value = Revit2022.DB.ParameterTypeId.RebarSystemTopMajorMatchesTopMinor;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarSystemTopMinorMatchesBottomMinor) value = Revit2022.DB.ParameterTypeId.RebarSystemTopMinorMatchesBottomMinor;
            // rebarWorkshopInstructions ends the rebar members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rebarWorkshopInstructions) value = Revit2022.DB.ParameterTypeId.RebarWorkshopInstructions;
            // The mullion members are thickness and two numbered widths.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rectMullionThick) value = Revit2022.DB.ParameterTypeId.RectMullionThick;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rectMullionWidth1) value = Revit2022.DB.ParameterTypeId.RectMullionWidth1;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rectMullionWidth2) value = Revit2022.DB.ParameterTypeId.RectMullionWidth2;
            // The reference-table element and parameter names are two members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.refTableElemName) value = Revit2022.DB.ParameterTypeId.RefTableElemName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.refTableParamName) value = Revit2022.DB.ParameterTypeId.RefTableParamName;
            // The reference members cover line subcategory, other-view entries and viewer entries;
            // referenceViewerTargetView and referenceViewerUiTargetView are distinct.
            if (builtInParameter == Definitions.RevitBuiltInParameter.referenceLineSubcategory) value = Revit2022.DB.ParameterTypeId.ReferenceLineSubcategory;
            if (builtInParameter == Definitions.RevitBuiltInParameter.referenceOtherViewUiRefView) value = Revit2022.DB.ParameterTypeId.ReferenceOtherViewUiRefView;
            if (builtInParameter == Definitions.RevitBuiltInParameter.referenceOtherViewUiToggle) value = Revit2022.DB.ParameterTypeId.ReferenceOtherViewUiToggle;
            if (builtInParameter == Definitions.RevitBuiltInParameter.referenceViewerAttrTag) value = Revit2022.DB.ParameterTypeId.ReferenceViewerAttrTag;
            if (builtInParameter == Definitions.RevitBuiltInParameter.referenceViewerTargetView) value = Revit2022.DB.ParameterTypeId.ReferenceViewerTargetView;
            if (builtInParameter == Definitions.RevitBuiltInParameter.referenceViewerUiTargetFilter) value = Revit2022.DB.ParameterTypeId.ReferenceViewerUiTargetFilter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.referenceViewerUiTargetView) value = Revit2022.DB.ParameterTypeId.ReferenceViewerUiTargetView;
            // referencedView follows all reference members because lowercase d sorts after the
            // uppercase letter that starts the next word in the others.
            if (builtInParameter == Definitions.RevitBuiltInParameter.referencedView) value = Revit2022.DB.ParameterTypeId.ReferencedView;
            // The reinforcement estimate members are bar length, bar volume and number of bars;
            // reinforcementVolume is a separate member.
            if (builtInParameter == Definitions.RevitBuiltInParameter.reinEstBarLength) value = Revit2022.DB.ParameterTypeId.ReinEstBarLength;
            if (builtInParameter == Definitions.RevitBuiltInParameter.reinEstBarVolume) value = Revit2022.DB.ParameterTypeId.ReinEstBarVolume;
            if (builtInParameter == Definitions.RevitBuiltInParameter.reinEstNumberOfBars) value = Revit2022.DB.ParameterTypeId.ReinEstNumberOfBars;
            if (builtInParameter == Definitions.RevitBuiltInParameter.reinforcementVolume) value = Revit2022.DB.ParameterTypeId.ReinforcementVolume;
            // relatedToMass maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.relatedToMass) value = Revit2022.DB.ParameterTypeId.RelatedToMass;
            // The render members are plant height, name and trim height, and the Rpc filename and
            // properties.
            if (builtInParameter == Definitions.RevitBuiltInParameter.renderPlantHeight) value = Revit2022.DB.ParameterTypeId.RenderPlantHeight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.renderPlantName) value = Revit2022.DB.ParameterTypeId.RenderPlantName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.renderPlantTrimHeight) value = Revit2022.DB.ParameterTypeId.RenderPlantTrimHeight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.renderRpcFilename) value = Revit2022.DB.ParameterTypeId.RenderRpcFilename;
            if (builtInParameter == Definitions.RevitBuiltInParameter.renderRpcProperties) value = Revit2022.DB.ParameterTypeId.RenderRpcProperties;
            // The repeating detail members are element, inside, layout, number, rotation and
            // spacing.
            if (builtInParameter == Definitions.RevitBuiltInParameter.repeatingDetailElement) value = Revit2022.DB.ParameterTypeId.RepeatingDetailElement;
            if (builtInParameter == Definitions.RevitBuiltInParameter.repeatingDetailInside) value = Revit2022.DB.ParameterTypeId.RepeatingDetailInside;
            if (builtInParameter == Definitions.RevitBuiltInParameter.repeatingDetailLayout) value = Revit2022.DB.ParameterTypeId.RepeatingDetailLayout;
            if (builtInParameter == Definitions.RevitBuiltInParameter.repeatingDetailNumber) value = Revit2022.DB.ParameterTypeId.RepeatingDetailNumber;
            if (builtInParameter == Definitions.RevitBuiltInParameter.repeatingDetailRotation) value = Revit2022.DB.ParameterTypeId.RepeatingDetailRotation;
            if (builtInParameter == Definitions.RevitBuiltInParameter.repeatingDetailSpacing) value = Revit2022.DB.ParameterTypeId.RepeatingDetailSpacing;
            // revealProfileParam maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.revealProfileParam) value = Revit2022.DB.ParameterTypeId.RevealProfileParam;
            // The revision cloud members cover revision, date, description, issued by, issued to
            // and number; this method returns identifiers only and reads no revision data.
            if (builtInParameter == Definitions.RevitBuiltInParameter.revisionCloudRevision) value = Revit2022.DB.ParameterTypeId.RevisionCloudRevision;
            if (builtInParameter == Definitions.RevitBuiltInParameter.revisionCloudRevisionDate) value = Revit2022.DB.ParameterTypeId.RevisionCloudRevisionDate;
            if (builtInParameter == Definitions.RevitBuiltInParameter.revisionCloudRevisionDescription) value = Revit2022.DB.ParameterTypeId.RevisionCloudRevisionDescription;
            if (builtInParameter == Definitions.RevitBuiltInParameter.revisionCloudRevisionIssuedBy) value = Revit2022.DB.ParameterTypeId.RevisionCloudRevisionIssuedBy;
            if (builtInParameter == Definitions.RevitBuiltInParameter.revisionCloudRevisionIssuedTo) value = Revit2022.DB.ParameterTypeId.RevisionCloudRevisionIssuedTo;
            if (builtInParameter == Definitions.RevitBuiltInParameter.revisionCloudRevisionNum) value = Revit2022.DB.ParameterTypeId.RevisionCloudRevisionNum;
            // Revolution end and start angles are two members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.revolutionEndAngle) value = Revit2022.DB.ParameterTypeId.RevolutionEndAngle;
            if (builtInParameter == Definitions.RevitBuiltInParameter.revolutionStartAngle) value = Revit2022.DB.ParameterTypeId.RevolutionStartAngle;
            // The RGB members appear as B, G, R, following target order; the order has no effect
            // on the result for distinct members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rgbBParam) value = Revit2022.DB.ParameterTypeId.RgbBParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rgbGParam) value = Revit2022.DB.ParameterTypeId.RgbGParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rgbRParam) value = Revit2022.DB.ParameterTypeId.RgbRParam;
            // The roof members cover thicknesses, levels and offsets, curve heights and slope
            // flag, eave cut, faces location, rafter or truss, slope, structure id and up-to
            // level.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofAttrDefaultThicknessParam) value = Revit2022.DB.ParameterTypeId.RoofAttrDefaultThicknessParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofAttrThicknessParam) value = Revit2022.DB.ParameterTypeId.RoofAttrThicknessParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofBaseLevelParam) value = Revit2022.DB.ParameterTypeId.RoofBaseLevelParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofConstraintLevelParam) value = Revit2022.DB.ParameterTypeId.RoofConstraintLevelParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofConstraintOffsetParam) value = Revit2022.DB.ParameterTypeId.RoofConstraintOffsetParam;
            // RoofCurveHeightAtWall and RoofCurveHeightOffset are separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofCurveHeightAtWall) value = Revit2022.DB.ParameterTypeId.RoofCurveHeightAtWall;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofCurveHeightOffset) value = Revit2022.DB.ParameterTypeId.RoofCurveHeightOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofCurveIsSlopeDefining) value = Revit2022.DB.ParameterTypeId.RoofCurveIsSlopeDefining;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofEaveCutParam) value = Revit2022.DB.ParameterTypeId.RoofEaveCutParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofFacesLocation) value = Revit2022.DB.ParameterTypeId.RoofFacesLocation;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofLevelOffsetParam) value = Revit2022.DB.ParameterTypeId.RoofLevelOffsetParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofRafterOrTrussParam) value = Revit2022.DB.ParameterTypeId.RoofRafterOrTrussParam;
            // roofSlope differs from the rbsCurveSlope and rbsPipeSlope members; prefixes keep
            // them apart.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofSlope) value = Revit2022.DB.ParameterTypeId.RoofSlope;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofStructureIdParam) value = Revit2022.DB.ParameterTypeId.RoofStructureIdParam;
            // roofUptoLevelOffsetParam precedes roofUptoLevelParam because O sorts before P.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofUptoLevelOffsetParam) value = Revit2022.DB.ParameterTypeId.RoofUptoLevelOffsetParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roofUptoLevelParam) value = Revit2022.DB.ParameterTypeId.RoofUptoLevelParam;
            // The room members start here: actual and design loads and airflows, areas, base
            // flags, calculated loads, calculation point, finishes, levels, offsets, names,
            // occupancy, outdoor air, people heat gains, perimeter, phase, space type, tag
            // orientation and volume.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomActualExhaustAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomActualExhaustAirflowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomActualLightingLoadParam) value = Revit2022.DB.ParameterTypeId.RoomActualLightingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomActualLightingLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomActualLightingLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomActualPowerLoadParam) value = Revit2022.DB.ParameterTypeId.RoomActualPowerLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomActualPowerLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomActualPowerLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomActualReturnAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomActualReturnAirflowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomActualSupplyAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomActualSupplyAirflowParam;
            // roomAirChangesPerHourParam and roomArea map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomAirChangesPerHourParam) value = Revit2022.DB.ParameterTypeId.RoomAirChangesPerHourParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomArea) value = Revit2022.DB.ParameterTypeId.RoomArea;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomAreaPerPersonParam) value = Revit2022.DB.ParameterTypeId.RoomAreaPerPersonParam;
            // The base members for heat, lighting, power and return airflow are four separate
            // flags.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomBaseHeatLoadOnParam) value = Revit2022.DB.ParameterTypeId.RoomBaseHeatLoadOnParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomBaseLightingLoadOnParam) value = Revit2022.DB.ParameterTypeId.RoomBaseLightingLoadOnParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomBasePowerLoadOnParam) value = Revit2022.DB.ParameterTypeId.RoomBasePowerLoadOnParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomBaseReturnAirflowOnParam) value = Revit2022.DB.ParameterTypeId.RoomBaseReturnAirflowOnParam;
            // The calculated cooling, heating and supply-airflow members each have a per-area
            // form.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomCalculatedCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RoomCalculatedCoolingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomCalculatedCoolingLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomCalculatedCoolingLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomCalculatedHeatingLoadParam) value = Revit2022.DB.ParameterTypeId.RoomCalculatedHeatingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomCalculatedHeatingLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomCalculatedHeatingLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomCalculatedSupplyAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomCalculatedSupplyAirflowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomCalculatedSupplyAirflowPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomCalculatedSupplyAirflowPerAreaParam;
            // roomCalculationPoint, roomComputationHeight and roomComputationMethod map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomCalculationPoint) value = Revit2022.DB.ParameterTypeId.RoomCalculationPoint;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomComputationHeight) value = Revit2022.DB.ParameterTypeId.RoomComputationHeight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomComputationMethod) value = Revit2022.DB.ParameterTypeId.RoomComputationMethod;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomConditionTypeParam) value = Revit2022.DB.ParameterTypeId.RoomConditionTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomConstructionSetParam) value = Revit2022.DB.ParameterTypeId.RoomConstructionSetParam;
            // roomDepartment maps directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDepartment) value = Revit2022.DB.ParameterTypeId.RoomDepartment;
            // The design members cover cooling, heating, lighting, power, mechanical and other
            // loads and airflows; the per-area forms are separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignCoolingLoadParam) value = Revit2022.DB.ParameterTypeId.RoomDesignCoolingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignExhaustAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomDesignExhaustAirflowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignHeatingLoadParam) value = Revit2022.DB.ParameterTypeId.RoomDesignHeatingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignLightingLoadParam) value = Revit2022.DB.ParameterTypeId.RoomDesignLightingLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignLightingLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomDesignLightingLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignMechanicalLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomDesignMechanicalLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignOtherLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomDesignOtherLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignPowerLoadParam) value = Revit2022.DB.ParameterTypeId.RoomDesignPowerLoadParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignPowerLoadPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomDesignPowerLoadPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignReturnAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomDesignReturnAirflowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomDesignSupplyAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomDesignSupplyAirflowParam;
            // EditElectricalLoads and EditPeopleLoads are two members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomEditElectricalLoadsParam) value = Revit2022.DB.ParameterTypeId.RoomEditElectricalLoadsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomEditPeopleLoadsParam) value = Revit2022.DB.ParameterTypeId.RoomEditPeopleLoadsParam;
            // The finish members are base, ceiling, floor and wall.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomFinishBase) value = Revit2022.DB.ParameterTypeId.RoomFinishBase;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomFinishCeiling) value = Revit2022.DB.ParameterTypeId.RoomFinishCeiling;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomFinishFloor) value = Revit2022.DB.ParameterTypeId.RoomFinishFloor;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomFinishWall) value = Revit2022.DB.ParameterTypeId.RoomFinishWall;
            // roomHeight, roomLevelId and roomLightingLoadUnitsParam map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomHeight) value = Revit2022.DB.ParameterTypeId.RoomHeight;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomLevelId) value = Revit2022.DB.ParameterTypeId.RoomLevelId;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomLightingLoadUnitsParam) value = Revit2022.DB.ParameterTypeId.RoomLightingLoadUnitsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomLowerOffset) value = Revit2022.DB.ParameterTypeId.RoomLowerOffset;
            // Worked trace for roomName: every earlier test fails, this test assigns RoomName, and
            // roomNumber and later tests fail, so RoomName is returned.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomName) value = Revit2022.DB.ParameterTypeId.RoomName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomNumber) value = Revit2022.DB.ParameterTypeId.RoomNumber;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomNumberOfPeopleParam) value = Revit2022.DB.ParameterTypeId.RoomNumberOfPeopleParam;
            // roomOccupancy and roomOccupancyUnitParam are separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomOccupancy) value = Revit2022.DB.ParameterTypeId.RoomOccupancy;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomOccupancyUnitParam) value = Revit2022.DB.ParameterTypeId.RoomOccupancyUnitParam;
            // The outdoor air members cover info, per area, per person, airflow and airflow
            // standard.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomOutdoorAirInfoParam) value = Revit2022.DB.ParameterTypeId.RoomOutdoorAirInfoParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomOutdoorAirPerAreaParam) value = Revit2022.DB.ParameterTypeId.RoomOutdoorAirPerAreaParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomOutdoorAirPerPersonParam) value = Revit2022.DB.ParameterTypeId.RoomOutdoorAirPerPersonParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomOutdoorAirflowParam) value = Revit2022.DB.ParameterTypeId.RoomOutdoorAirflowParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomOutdoorAirflowStandardParam) value = Revit2022.DB.ParameterTypeId.RoomOutdoorAirflowStandardParam;
            // People heat gain per person comes in latent, sensible and total members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPeopleLatentHeatGainPerPersonParam) value = Revit2022.DB.ParameterTypeId.RoomPeopleLatentHeatGainPerPersonParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPeopleSensibleHeatGainPerPersonParam) value = Revit2022.DB.ParameterTypeId.RoomPeopleSensibleHeatGainPerPersonParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPeopleTotalHeatGainPerPersonParam) value = Revit2022.DB.ParameterTypeId.RoomPeopleTotalHeatGainPerPersonParam;
            // roomPerimeter maps directly; roomPhase and roomPhaseId are two separate members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPerimeter) value = Revit2022.DB.ParameterTypeId.RoomPerimeter;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPhase) value = Revit2022.DB.ParameterTypeId.RoomPhase;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPhaseId) value = Revit2022.DB.ParameterTypeId.RoomPhaseId;
            // Plenum lighting, power load units, space type, tag orientation, upper level and
            // offset, and volume map directly.
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPlenumLightingParam) value = Revit2022.DB.ParameterTypeId.RoomPlenumLightingParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomPowerLoadUnitsParam) value = Revit2022.DB.ParameterTypeId.RoomPowerLoadUnitsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomSpaceTypeParam) value = Revit2022.DB.ParameterTypeId.RoomSpaceTypeParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomTagOrientationParam) value = Revit2022.DB.ParameterTypeId.RoomTagOrientationParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomUpperLevel) value = Revit2022.DB.ParameterTypeId.RoomUpperLevel;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomUpperOffset) value = Revit2022.DB.ParameterTypeId.RoomUpperOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.roomVolume) value = Revit2022.DB.ParameterTypeId.RoomVolume;
            // routeAnalysisSettingsParam and routingPreferenceParam map directly; the latter
            // differs from the two Rbs routing-preference members.
            if (builtInParameter == Definitions.RevitBuiltInParameter.routeAnalysisSettingsParam) value = Revit2022.DB.ParameterTypeId.RouteAnalysisSettingsParam;
            if (builtInParameter == Definitions.RevitBuiltInParameter.routingPreferenceParam) value = Revit2022.DB.ParameterTypeId.RoutingPreferenceParam;
            // The rvt members close the table: host and source levels, level offset, link file
            // name, link instance name, phase map and reference type.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rvtHostLevel) value = Revit2022.DB.ParameterTypeId.RvtHostLevel;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rvtLevelOffset) value = Revit2022.DB.ParameterTypeId.RvtLevelOffset;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rvtLinkFileNameWithoutExt) value = Revit2022.DB.ParameterTypeId.RvtLinkFileNameWithoutExt;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rvtLinkInstanceName) value = Revit2022.DB.ParameterTypeId.RvtLinkInstanceName;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rvtLinkPhaseMap) value = Revit2022.DB.ParameterTypeId.RvtLinkPhaseMap;
            if (builtInParameter == Definitions.RevitBuiltInParameter.rvtLinkReferenceType) value = Revit2022.DB.ParameterTypeId.RvtLinkReferenceType;
            // rvtSourceLevel is the last test; any value that reaches here unmatched leaves value
            // as null.
            if (builtInParameter == Definitions.RevitBuiltInParameter.rvtSourceLevel) value = Revit2022.DB.ParameterTypeId.RvtSourceLevel;
            // Returns whatever the matching test assigned, or null when nothing matched; for a
            // member with no line in this method, every comparison fails and null comes back.
            return value;
        }
    }
}
