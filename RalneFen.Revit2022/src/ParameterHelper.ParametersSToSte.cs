/*
 * Translates one value of the project's RevitBuiltInParameter enum into the matching Revit
 * ForgeTypeId from Autodesk.Revit.DB.ParameterTypeId. It covers the members whose names run from
 * SCHEDULE_BASE_LEVEL_OFFSET_PARAM through STEEL_ELEM_ZCLIP_TYPE. The single static method walks a
 * chain of 573 equality tests in fixed order, keeps the property for the first member that
 * matches, and returns it from one exit after the chain. Any value not named in the chain leaves
 * the result at null, so callers get null rather than an exception and must test for it. No state
 * survives between calls, so calls need no set order and may repeat freely.
 */
namespace RalneFen.Revit2022
{
    internal partial class ParameterHelper
    {
        /// <summary>
        /// The enum argument is a value type, so it can never be null. An integer cast to the enum
        /// that matches no listed member goes down the same path as any unlisted member and yields
        /// null. Each pairing is written out member by member, so the result does not depend on the
        /// enum's numeric values or on its member names as text. Renumbering the project's enum
        /// leaves results unchanged. Renaming a member or a Revit property breaks the build here
        /// instead of failing at run time. Cost grows with position: one comparison for the first
        /// member, 573 for the last member or for an unmatched value.
        /// </summary>
        internal static Autodesk.Revit.DB.ForgeTypeId GetForgeTypeId_Part_S_STE(RalneFen.Definitions.RevitBuiltInParameter builtInParameter)
        {
            // Null is both the answer for an unmatched input and the definite starting value the
            // compiler needs. The chain below has no final else, so without this initializer the
            // return at the end would read a variable that is unassigned on the no-match path and
            // would not compile. Giving it any other start value would turn every unlisted member
            // into that value.
            Autodesk.Revit.DB.ForgeTypeId forgeTypeId = null;
            if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_BASE_LEVEL_OFFSET_PARAM)
            {
                // Tests run top to bottom, and the first member that equals the argument wins; its
                // branch assigns and every later test is skipped. If two enum members ever shared
                // one underlying value, only the earlier branch could fire and the later pairing
                // would be dead. The SCHEDULE_ members come first, at comparisons 1 to 13, so they
                // resolve fastest. Most pairs follow one rule: the property name is the member
                // name in Pascal case with the underscores dropped, e.g.
                // SCHEDULE_BASE_LEVEL_OFFSET_PARAM to ScheduleBaseLevelOffsetParam. That rule is
                // the quickest check when adding or reviewing a line.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleBaseLevelOffsetParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM)
            {
                // SCHEDULE_BASE_LEVEL_PARAM differs from the member above only by the missing
                // OFFSET word, and each maps to its own property. Pointing one at the other's
                // property would still compile and would silently hand callers the wrong
                // identifier. The compiler catches a misspelled property but never a swapped one,
                // and that holds for every branch in this method.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleBaseLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_CATEGORY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleCategory;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_EMBEDDED_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleEmbeddedParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_FIELDS_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleFieldsParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_FILTER_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleFilterParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_FORMAT_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleFormatParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_GROUP_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleGroupParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_LEVEL_PARAM)
            {
                // SCHEDULE_LEVEL_PARAM is a third level member beside SCHEDULE_BASE_LEVEL_PARAM
                // and SCHEDULE_TOP_LEVEL_PARAM at comparison 12. All three are compared as whole
                // enum values, not as name fragments, so a test for the short name never matches
                // the longer ones.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_SHEET_APPEARANCE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleSheetAppearanceParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_TOP_LEVEL_OFFSET_PARAM)
            {
                // The top pair, TOP_LEVEL_OFFSET_PARAM at comparison 11 and TOP_LEVEL_PARAM at 12,
                // mirrors the base pair at comparisons 1 and 2. Keep the four on their own
                // properties when editing, because each mix-up would compile.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleTopLevelOffsetParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_TOP_LEVEL_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleTopLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SCHEDULE_TYPE_FOR_BROWSER)
            {
                // SCHEDULE_TYPE_FOR_BROWSER closes the SCHEDULE_ block at comparison 13. The
                // SHEET_SCHEDULED member further down is not part of this block and has its own
                // branch in the SHEET_ group.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ScheduleTypeForBrowser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_ATTR_HEAD_TAG)
            {
                // SECTION_ members fill comparisons 14 to 23. SECTION_ATTR_HEAD_TAG,
                // SECTION_ATTR_TAIL_TAG and the bare SECTION_TAG at comparison 23 are three
                // separate members that all end in TAG, each with its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionAttrHeadTag;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_ATTR_TAIL_LENGTH)
            {
                // The TAIL members pair LENGTH with WIDTH and sit around TAIL_TAG. All three share
                // the SectionAttrTail prefix on the Revit side, so only the last word tells them
                // apart when reading a right-hand side.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionAttrTailLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_ATTR_TAIL_TAG)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionAttrTailTag;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_ATTR_TAIL_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionAttrTailWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_BROKEN_DISPLAY_STYLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionBrokenDisplayStyle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_COARSER_SCALE_PULLDOWN_IMPERIAL)
            {
                // The coarser-scale pair differs only in the closing IMPERIAL or METRIC word.
                // Swapping their right-hand sides would compile and would give each member the
                // other's identifier.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionCoarserScalePulldownImperial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_COARSER_SCALE_PULLDOWN_METRIC)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionCoarserScalePulldownMetric;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_PARENT_VIEW_NAME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionParentViewName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_SHOW_IN_ONE_VIEW_ONLY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionShowInOneViewOnly;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SECTION_TAG)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SectionTag;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SEEK_ITEM_ID)
            {
                // SEEK_ITEM_ID at comparison 24 and SELECTION_EDITABLE_ONLY at 25 stand alone
                // between the SECTION_ and SHEET_ blocks. A value reaching this point has already
                // failed 23 tests.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SeekItemId;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SELECTION_EDITABLE_ONLY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SelectionEditableOnly;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_APPROVED_BY)
            {
                // SHEET_ members span comparisons 26 to 58 and include two nested blocks:
                // SHEET_ASSEMBLY_ at 27 to 37 and SHEET_CURRENT_REVISION at 39 to 44.
                // SHEET_APPROVED_BY opens the block ahead of both.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetApprovedBy;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_ASSEMBLY_CODE)
            {
                // The SHEET_ASSEMBLY_ block holds 11 members. The doubled ASSEMBLY word is kept on
                // both sides, as in SheetAssemblyAssemblyCode. SHEET_ASSEMBLY_ASSEMBLY_DESCRIPTION
                // at comparison 28 and SHEET_ASSEMBLY_DESCRIPTION at 30 are two distinct members
                // with two distinct properties, separated only by SHEET_ASSEMBLY_COST.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyAssemblyCode;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_ASSEMBLY_DESCRIPTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyAssemblyDescription;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_COST)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyCost;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_DESCRIPTION)
            {
                // The single-ASSEMBLY description member is matched here, two tests after its
                // doubled-word lookalike. Dropping or adding one ASSEMBLY word on either side of
                // this line would point it at the other member's identifier.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyDescription;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_KEYNOTE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyKeynote;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_MANUFACTURER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyManufacturer;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_MODEL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyModel;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_NAME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_TYPE_COMMENTS)
            {
                // TYPE_COMMENTS and TYPE_MARK sit next to each other at comparisons 35 and 36.
                // They share the SheetAssemblyType prefix and map to separate properties.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyTypeComments;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_TYPE_MARK)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyTypeMark;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ASSEMBLY_URL)
            {
                // SHEET_ASSEMBLY_URL maps to SheetAssemblyUrl, with only the first letter of the
                // short word kept upper case. Property names here are copied as Revit spells them,
                // not produced by upper-casing each word of the member.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetAssemblyUrl;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_CHECKED_BY)
            {
                // SHEET_CHECKED_BY at comparison 38 sits between the assembly and revision blocks
                // because of where its name falls among the SHEET_ names.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetCheckedBy;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_CURRENT_REVISION)
            {
                // SHEET_CURRENT_REVISION is matched as its own whole value at comparison 39. The
                // five longer members that follow, DATE, DESCRIPTION, ISSUED, ISSUED_BY and
                // ISSUED_TO, are each a separate branch and a separate property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetCurrentRevision;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_CURRENT_REVISION_DATE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetCurrentRevisionDate;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_CURRENT_REVISION_DESCRIPTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetCurrentRevisionDescription;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_CURRENT_REVISION_ISSUED)
            {
                // SHEET_CURRENT_REVISION_ISSUED at comparison 42 is followed by ISSUED_BY at 43
                // and ISSUED_TO at 44. The three carry the same stem and differ only in the
                // ending, so check the last word of the property when editing any of them.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetCurrentRevisionIssued;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_CURRENT_REVISION_ISSUED_BY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetCurrentRevisionIssuedBy;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_CURRENT_REVISION_ISSUED_TO)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetCurrentRevisionIssuedTo;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_DATE)
            {
                // SHEET_DATE at comparison 45 is one of three date members in this block. The
                // others are SHEET_CURRENT_REVISION_DATE at 40 and SHEET_ISSUE_DATE at 51, and
                // each keeps its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetDate;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_DESIGNED_BY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetDesignedBy;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_DRAWN_BY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetDrawnBy;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_FILE_PATH)
            {
                // SHEET_FILE_PATH, SHEET_GUIDE_GRID and SHEET_HEIGHT follow at comparisons 48 to
                // 50. SHEET_HEIGHT pairs with SHEET_WIDTH at 58, and each maps to its own
                // property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetFilePath;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_GUIDE_GRID)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetGuideGrid;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_ISSUE_DATE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetIssueDate;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_KEY_NUMBER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetKeyNumber;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_NAME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_NUMBER)
            {
                // Worked trace for SHEET_NUMBER, the 54th comparison: 53 earlier tests fail, this
                // one matches, and SheetNumber is stored. Control then skips the remaining 519
                // branches and goes straight to the return. SHEET_NAME just above is the 53rd and
                // needs one fewer test.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetNumber;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_REVISIONS_ON_SHEET)
            {
                // SHEET_REVISIONS_ON_SHEET at comparison 55 is separate from the
                // SHEET_CURRENT_REVISION members higher up. Each of them returns a different
                // identifier.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetRevisionsOnSheet;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_SCALE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetScale;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_SCHEDULED)
            {
                // SHEET_SCHEDULED belongs to the SHEET_ block, not to the SCHEDULE_ block at the
                // top of the chain, and maps to SheetScheduled. SHEET_SCALE sits just before it at
                // comparison 56.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetScheduled;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHEET_WIDTH)
            {
                // SHEET_WIDTH closes the SHEET_ block at comparison 58. A value matched past here
                // has been through every SHEET_ test.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SheetWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHOW_ARROWHEAD_TO_CUTMARK)
            {
                // SHOW_ARROWHEAD_TO_CUTMARK maps to ShowArrowheadToCutMark, with a capital M that
                // the single CUTMARK word in the member name does not show. This is one of the
                // pairs where the plain Pascal-case rule does not give the property name, so the
                // Revit name has to be copied as written.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ShowArrowheadToCutMark;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHOW_ICON_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ShowIconParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SHOW_TITLE)
            {
                // SHOW_ICON_PARAM and SHOW_TITLE complete the three SHOW_ members at comparisons
                // 59 to 61.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.ShowTitle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SKETCH_GRID_SPACING_PARAM)
            {
                // SKETCH_GRID_SPACING_PARAM and SKETCH_PLANE_PARAM sit at comparisons 62 and 63.
                // The SLAB_EDGE_ material and profile pair follows at 64 and 65.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SketchGridSpacingParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SKETCH_PLANE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SketchPlaneParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLAB_EDGE_MATERIAL_PARAM)
            {
                // SLAB_EDGE_MATERIAL_PARAM and SLAB_EDGE_PROFILE_PARAM keep the PARAM ending on
                // both sides of the mapping.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlabEdgeMaterialParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLAB_EDGE_PROFILE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlabEdgeProfileParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLANTED_COLUMN_BASE_CUT_STYLE)
            {
                // SLANTED_COLUMN_ members fill comparisons 66 to 72. They come as BASE and TOP
                // pairs for cut style, extension and geometry treatment, followed by
                // SLANTED_COLUMN_TYPE_PARAM. Within each pair only BASE or TOP differs, so a
                // swapped right-hand side would compile unnoticed.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlantedColumnBaseCutStyle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLANTED_COLUMN_BASE_EXTENSION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlantedColumnBaseExtension;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLANTED_COLUMN_GEOMETRY_TREATMENT_BASE)
            {
                // The geometry-treatment pair puts BASE or TOP at the end of the name, unlike the
                // cut-style and extension pairs, which put it in the middle. The property names
                // follow the same word order, ending in Base or Top.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlantedColumnGeometryTreatmentBase;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLANTED_COLUMN_GEOMETRY_TREATMENT_TOP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlantedColumnGeometryTreatmentTop;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLANTED_COLUMN_TOP_CUT_STYLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlantedColumnTopCutStyle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLANTED_COLUMN_TOP_EXTENSION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlantedColumnTopExtension;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLANTED_COLUMN_TYPE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlantedColumnTypeParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLOPE_ARROW_LEVEL_END)
            {
                // SLOPE_ members take comparisons 73 to 76. The ARROW_LEVEL pair and the HEIGHT
                // pair each list END before START, matching their names, so the first test of each
                // pair is the END member.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlopeArrowLevelEnd;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLOPE_ARROW_LEVEL_START)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlopeArrowLevelStart;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLOPE_END_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlopeEndHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SLOPE_START_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SlopeStartHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_AIR_CHANGES_PER_HOUR)
            {
                // SPACE_ members fill comparisons 77 to 110, 34 in all, the largest block before
                // the STAIRS_ members. Every value here costs between 77 and 110 tests.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceAirChangesPerHour;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_AIRFLOW_PER_AREA_PARAM)
            {
                // SPACE_AIRFLOW_PER_AREA_PARAM keeps PARAM, while
                // SPACE_INFILTRATION_AIRFLOW_PER_AREA at comparison 90 and
                // SPACE_OUTDOOR_AIRFLOW_PER_AREA at 100 do not. The three are separate members
                // with separate properties, and only this one's property ends in Param.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceAirflowPerAreaParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_AREA)
            {
                // SPACE_AREA and SPACE_AREA_PER_PERSON_PARAM are separate values. The equality
                // test on SPACE_AREA matches only that exact member, never the longer one that
                // shares its prefix.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceArea;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_AREA_PER_PERSON_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceAreaPerPersonParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_ASSOC_ROOM_NAME)
            {
                // The associated room NAME and NUMBER pair sits at comparisons 81 and 82.
                // SPACE_ZONE_NAME at 110 is a third name member with its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceAssocRoomName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_ASSOC_ROOM_NUMBER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceAssocRoomNumber;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_CARPETING_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceCarpetingParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_COOLING_SET_POINT)
            {
                // Four set-point members appear here: COOLING, DEHUMIDIFICATION, HEATING and
                // HUMIDIFICATION. They are not all adjacent because
                // SPACE_ELEC_EQUIPMENT_RADIANT_PERCENTAGE_PARAM falls between DEHUMIDIFICATION and
                // HEATING by name. Each keeps its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceCoolingSetPoint;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_DEHUMIDIFICATION_SET_POINT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceDehumidificationSetPoint;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_ELEC_EQUIPMENT_RADIANT_PERCENTAGE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceElecEquipmentRadiantPercentageParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_HEATING_SET_POINT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceHeatingSetPoint;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_HUMIDIFICATION_SET_POINT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceHumidificationSetPoint;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_INFILTRATION_AIRFLOW)
            {
                // Three infiltration members follow one another: SPACE_INFILTRATION_AIRFLOW, its
                // PER_AREA form and SPACE_INFILTRATION_PARAM. They differ in their tails only, so
                // check the tail of each property when editing.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceInfiltrationAirflow;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_INFILTRATION_AIRFLOW_PER_AREA)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceInfiltrationAirflowPerArea;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_INFILTRATION_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceInfiltrationParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_IS_OCCUPIABLE)
            {
                // SPACE_IS_OCCUPIABLE and SPACE_IS_PLENUM at comparisons 75 and 76 of the block,
                // 87 and 88 overall, keep the IS word in their properties, as SpaceIsOccupiable
                // and SpaceIsPlenum.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceIsOccupiable;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_IS_PLENUM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceIsPlenum;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_LIGHTING_LOAD_PARAM)
            {
                // Lighting load has a plain and a per-area member here. The power load members at
                // comparisons 104 and 105 repeat the same pattern, so there are four load
                // properties that differ by one or two words.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceLightingLoadParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_LIGHTING_LOAD_PER_AREA_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceLightingLoadPerAreaParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_LIGHTING_SCHEDULE_PARAM)
            {
                // Three schedule members, LIGHTING, OCCUPANCY and POWER, sit at comparisons 91, 92
                // and 106. They are unrelated to the SCHEDULE_ block at the top and map to
                // SpaceLightingScheduleParam and its siblings.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceLightingScheduleParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_OCCUPANCY_SCHEDULE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceOccupancyScheduleParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_OUTDOOR_AIRFLOW)
            {
                // The outdoor airflow members come as plain, per area and per person at
                // comparisons 96 to 98. SPACE_PEOPLE_ members follow immediately after.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceOutdoorAirflow;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_OUTDOOR_AIRFLOW_PER_AREA)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceOutdoorAirflowPerArea;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_OUTDOOR_AIRFLOW_PER_PERSON)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceOutdoorAirflowPerPerson;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_PEOPLE_ACTIVITY_LEVEL_PARAM)
            {
                // SPACE_PEOPLE_ holds four members at comparisons 99 to 102: activity level,
                // latent heat gain, load and sensible heat gain. LATENT and SENSIBLE differ by one
                // word and map to separate properties.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacePeopleActivityLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_PEOPLE_LATENT_HEAT_GAIN_PER_PERSON_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacePeopleLatentHeatGainPerPersonParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_PEOPLE_LOAD_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacePeopleLoadParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_PEOPLE_SENSIBLE_HEAT_GAIN_PER_PERSON_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacePeopleSensibleHeatGainPerPersonParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_POWER_LOAD_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacePowerLoadParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_POWER_LOAD_PER_AREA_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacePowerLoadPerAreaParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_POWER_SCHEDULE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacePowerScheduleParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_REFERENCE_LEVEL_PARAM)
            {
                // The reference level, volume and zone name members close the SPACE_ block at
                // comparisons 108 to 110.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceReferenceLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_VOLUME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceVolume;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACE_ZONE_NAME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpaceZoneName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_APPEND)
            {
                // SPACING_ members fill comparisons 111 to 139, 29 in all. SPACING_APPEND comes
                // first, then four stems: JUSTIFICATION, LAYOUT, LENGTH and NUM_DIVISIONS. Each
                // stem appears in seven forms: plain, N1, N2, _HORIZ, U, V and _VERT, so 1 + 4 × 7
                // gives the 29.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingAppend;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_JUSTIFICATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingJustification;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_JUSTIFICATIONN1)
            {
                // In the N1 and N2 forms the property writes a lowercase n before the digit, as in
                // SpacingJustificationn1. U and V stay capital, and HORIZ and VERT become Horiz
                // and Vert. These spellings are copied from the Revit properties, not derived.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingJustificationn1;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_JUSTIFICATIONN2)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingJustificationn2;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_JUSTIFICATION_HORIZ)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingJustificationHoriz;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_JUSTIFICATIONU)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingJustificationU;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_JUSTIFICATIONV)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingJustificationV;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_JUSTIFICATION_VERT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingJustificationVert;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LAYOUT)
            {
                // The LAYOUT stem occupies comparisons 119 to 125, in the same seven-form order as
                // JUSTIFICATION. Its N1 and N2 properties likewise end in a lowercase n and digit.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLayout;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LAYOUTN1)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLayoutn1;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LAYOUTN2)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLayoutn2;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LAYOUT_HORIZ)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLayoutHoriz;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LAYOUTU)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLayoutU;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LAYOUTV)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLayoutV;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LAYOUT_VERT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLayoutVert;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LENGTH)
            {
                // The LENGTH stem takes comparisons 126 to 132. For example, SPACING_LENGTHV is
                // the 131st test and returns SpacingLengthV.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LENGTHN1)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLengthn1;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LENGTHN2)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLengthn2;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LENGTH_HORIZ)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLengthHoriz;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LENGTHU)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLengthU;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LENGTHV)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLengthV;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_LENGTH_VERT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingLengthVert;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_NUM_DIVISIONS)
            {
                // The NUM_DIVISIONS stem closes the SPACING_ block at comparisons 133 to 139. Its
                // properties keep NumDivisions as one Pascal-case run before the form suffix.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingNumDivisions;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_NUM_DIVISIONSN1)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingNumDivisionsn1;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_NUM_DIVISIONSN2)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingNumDivisionsn2;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_NUM_DIVISIONS_HORIZ)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingNumDivisionsHoriz;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_NUM_DIVISIONSU)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingNumDivisionsU;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_NUM_DIVISIONSV)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingNumDivisionsV;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPACING_NUM_DIVISIONS_VERT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpacingNumDivisionsVert;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPAN_DIR_INST_PARAM_ANGLE)
            {
                // SPAN_DIR_ members fill comparisons 140 to 144. There is one instance angle
                // member and four symbol members for the BOTTOM, LEFT, RIGHT and TOP sides, each
                // its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpanDirInstParamAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPAN_DIR_SYM_PARAM_BOTTOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpanDirSymParamBottom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPAN_DIR_SYM_PARAM_LEFT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpanDirSymParamLeft;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPAN_DIR_SYM_PARAM_RIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpanDirSymParamRight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPAN_DIR_SYM_PARAM_TOP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpanDirSymParamTop;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_CURRENT_NAME)
            {
                // SPATIAL_FIELD_MGR_ members fill comparisons 145 to 155, 11 in all, seven of them
                // under LEGEND_. SPATIAL_FIELD_MGR_DESCRIPTION at 146 and
                // SPATIAL_FIELD_MGR_LEGEND_SHOW_DESCRIPTION at 150 are separate members.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrCurrentName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_DESCRIPTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrDescription;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_LEGEND_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrLegendHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_LEGEND_HOR_ORIGIN_GAP)
            {
                // The horizontal and vertical origin gaps keep the short HOR and VERT words as Hor
                // and Vert in their properties, SpatialFieldMgrLegendHorOriginGap and
                // SpatialFieldMgrLegendVertOriginGap.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrLegendHorOriginGap;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_LEGEND_SHOW_CONFIG_NAME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrLegendShowConfigName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_LEGEND_SHOW_DESCRIPTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrLegendShowDescription;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_LEGEND_TEXT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrLegendTextType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_LEGEND_VERT_ORIGIN_GAP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrLegendVertOriginGap;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_LEGEND_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrLegendWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_RANGE)
            {
                // SPATIAL_FIELD_MGR_RANGE and RESULTS_VISIBILITY follow the LEGEND_ members and
                // close the block at 155.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrRange;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPATIAL_FIELD_MGR_RESULTS_VISIBILITY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpatialFieldMgrResultsVisibility;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPECIFY_SLOPE_OR_OFFSET)
            {
                // SPECIFY_SLOPE_OR_OFFSET is a lone member at comparison 156, between the SPATIAL_
                // and SPOT_ blocks.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpecifySlopeOrOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_BASE)
            {
                // SPOT_COORDINATE_ members fill comparisons 157 to 164: BASE, prefix and suffix
                // pairs for BOTTOM, ELEVATION and TOP, and INCLUDE_ELEVATION. In each pair only
                // PREFIX or SUFFIX differs.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateBase;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_BOTTOM_PREFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateBottomPrefix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_BOTTOM_SUFFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateBottomSuffix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_ELEVATION_PREFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateElevationPrefix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_ELEVATION_SUFFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateElevationSuffix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_INCLUDE_ELEVATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateIncludeElevation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_TOP_PREFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateTopPrefix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_COORDINATE_TOP_SUFFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotCoordinateTopSuffix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_DIM_LEADER)
            {
                // SPOT_DIM_ members take comparisons 165 to 168. SPOT_DIM_LEADER and
                // SPOT_DIM_LEADER_LINE are separate, as are SLOPE_UNITS and SLOPE_UNITS_ALT.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotDimLeader;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_DIM_LEADER_LINE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotDimLeaderLine;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_DIM_STYLE_SLOPE_UNITS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotDimStyleSlopeUnits;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_DIM_STYLE_SLOPE_UNITS_ALT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotDimStyleSlopeUnitsAlt;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_BASE)
            {
                // SPOT_ELEV_ members fill comparisons 169 to 198, 30 in all. Bottom-related names
                // appear three ways, as BOT_VALUE at 171, IND_BOTTOM at 174 and LOWER_VALUE at
                // 181, and each maps to its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevBase;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_BEND_LEADER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevBendLeader;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_BOT_VALUE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevBotValue;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_DISPLAY_ELEVATIONS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevDisplayElevations;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_FLIP_TEXT_VERT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevFlipTextVert;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_BOTTOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndBottom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_ELEVATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndElevation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_EW)
            {
                // The EW and NS members map to SpotElevIndEw and SpotElevIndNs, with only the
                // first letter of each two-letter word in capitals.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndEw;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_NS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndNs;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_TOP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndTop;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_TYPE)
            {
                // SPOT_ELEV_IND_TYPE is matched as a whole value. The three longer IND_TYPE_
                // members that follow, for BOTTOM, ELEVATION and TOP, are separate tests and
                // separate properties.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_TYPE_BOTTOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndTypeBottom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_TYPE_ELEVATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndTypeElevation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_IND_TYPE_TOP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevIndTypeTop;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_LEADER_ARROWHEAD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevLeaderArrowhead;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_LINE_PEN)
            {
                // SPOT_ELEV_LINE_PEN at comparison 178 and SPOT_ELEV_TICK_MARK_PEN at 196 are two
                // pen members with two properties.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevLinePen;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_LOWER_PREFIX)
            {
                // The LOWER prefix, suffix and value members at comparisons 179 to 181 mirror the
                // SINGLE_OR_UPPER members at 184 to 186. SPOT_ELEV_TOP_VALUE at 198 is separate
                // again from SINGLE_OR_UPPER_VALUE.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevLowerPrefix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_LOWER_SUFFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevLowerSuffix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_LOWER_VALUE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevLowerValue;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_RELATIVE_BASE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevRelativeBase;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_ROTATE_WITH_COMPONENT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevRotateWithComponent;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_SINGLE_OR_UPPER_PREFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevSingleOrUpperPrefix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_SINGLE_OR_UPPER_SUFFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevSingleOrUpperSuffix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_SINGLE_OR_UPPER_VALUE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevSingleOrUpperValue;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_SYMBOL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevSymbol;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_TEXT_HORIZ_OFFSET)
            {
                // Three text members, HORIZ_OFFSET, LOCATION and ORIENTATION, sit at comparisons
                // 192 to 194. SPOT_ELEV_TEXT_ORIENTATION is not the same member as
                // STAIRS_TEXT_ORIENTATION further down.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevTextHorizOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_TEXT_LOCATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevTextLocation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_TEXT_ORIENTATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevTextOrientation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_TICK_MARK_PEN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevTickMarkPen;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_ELEV_TOP_VALUE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotElevTopValue;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_SLOPE_LEADER_LENGTH)
            {
                // SPOT_SLOPE_ members fill comparisons 199 to 204. The doubled SLOPE word in
                // SLOPE_SLOPE_DIRECTION and SLOPE_SLOPE_REPRESENTATION is kept in the properties,
                // as SpotSlopeSlopeDirection and SpotSlopeSlopeRepresentation.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotSlopeLeaderLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_SLOPE_OFFSET_FROM_REFERENCE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotSlopeOffsetFromReference;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_SLOPE_PREFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotSlopePrefix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_SLOPE_SLOPE_DIRECTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotSlopeSlopeDirection;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_SLOPE_SLOPE_REPRESENTATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotSlopeSlopeRepresentation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_SLOPE_SUFFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotSlopeSuffix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.SPOT_TEXT_FROM_LEADER)
            {
                // SPOT_TEXT_FROM_LEADER at comparison 205 is the last SPOT_ member and is distinct
                // from SPOT_DIM_LEADER.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SpotTextFromLeader;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ACTUAL_NUM_RISERS)
            {
                // The STAIRS_ and STAIRSTYPE_ members run from comparison 206 to 458, 253 branches
                // and the bulk of the chain. STAIRS_ACTUAL_NUM_RISERS here and
                // STAIRS_ACTUAL_NUMBER_OF_RISERS next are two members with two properties. Four
                // more riser-count members appear later: the two DESIRED_ forms,
                // STAIRS_RUN_ACTUAL_NUMBER_OF_RISERS and STAIRS_TOTAL_NUMBER_OF_RISERS.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsActualNumRisers;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ACTUAL_NUMBER_OF_RISERS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsActualNumberOfRisers;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ACTUAL_RISER_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsActualRiserHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ACTUAL_TREAD_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsActualTreadDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_BODY_MATERIAL)
            {
                // STAIRS_ATTR_ members fill comparisons 210 to 251. At 42 members it is the
                // largest single block, so values here cost between 210 and 251 tests.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrBodyMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_BREAK_SYM_IN_CUTLINE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrBreakSymInCutline;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_CALC_ENABLED)
            {
                // The CALC_ENABLED, CALC_MAX and CALC_MIN members are separate from the
                // STAIRSTYPE_CALC_RULE_ members at comparisons 424 to 428. Their properties differ
                // in prefix as well.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrCalcEnabled;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_CALC_MAX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrCalcMax;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_CALC_MIN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrCalcMin;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_EQ_RESULT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrEqResult;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_FIRST_RISER)
            {
                // STAIRS_ATTR_FIRST_RISER at comparison 216 and STAIRS_ATTR_LAST_RISER at 219 are
                // split by two landing members, because of where their names fall.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrFirstRiser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_LANDING_CARRIAGE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrLandingCarriage;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_LANDINGS_OVERLAPPING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrLandingsOverlapping;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_LAST_RISER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrLastRiser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_LEFT_SIDE_STRINGER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrLeftSideStringer;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_MAX_RISER_HEIGHT)
            {
                // STAIRS_ATTR_MAX_RISER_HEIGHT here and STAIRSTYPE_MAXIMUM_RISER_HEIGHT at
                // comparison 436 are different members mapped to different properties. The same
                // holds for STAIRS_ATTR_MINIMUM_TREAD_DEPTH next and
                // STAIRSTYPE_MINIMUM_TREAD_DEPTH at 438.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrMaxRiserHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_MINIMUM_TREAD_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrMinimumTreadDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_MONOLITHIC_STAIRS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrMonolithicStairs;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_NOSING_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrNosingLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_NOSING_PLACEMENT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrNosingPlacement;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_NUM_MID_STRINGERS)
            {
                // STAIRS_ATTR_NUM_MID_STRINGERS maps to StairsAttrNumMidStringers. The short NUM
                // word stays short on the Revit side here, as it does in the NUM_ forms of the
                // riser members.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrNumMidStringers;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RIGHT_SIDE_STRINGER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRightSideStringer;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RISER_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRiserAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RISER_MATERIAL)
            {
                // The material members of this block, for BODY, RISER, STRINGER and TREAD, are
                // distinct from STAIRS_TRISERTYPE_RISER_MATERIAL and
                // STAIRS_TRISERTYPE_TREAD_MATERIAL at comparisons 406 and 412.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRiserMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RISER_MULT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRiserMult;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RISER_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRiserThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RISER_TREAD_CONNECT)
            {
                // STAIRS_ATTR_RISER_TREAD_CONNECT here and
                // STAIRS_TRISERTYPE_RISER_TREAD_CONNECTION at comparison 410 differ in their last
                // word and map to separate properties.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRiserTreadConnect;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RISER_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRiserType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_RISERS_PRESENT)
            {
                // STAIRS_ATTR_RISERS_PRESENT is distinct from STAIRS_STRINGERS_PRESENT at
                // comparison 366. The latter has no ATTR word and sits in a different part of the
                // chain.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrRisersPresent;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_SIDE_STRINGER_TYPE_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrSideStringerTypeParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STAIR_CALCULATOR)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStairCalculator;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STAIRS_BOTTOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStairsBottom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STAIRS_CUT_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStairsCutOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STRINGER_CARRIAGE)
            {
                // The STRINGER_ members of this block, for CARRIAGE, HEIGHT, MATERIAL, OFFSET and
                // THICKNESS, fill comparisons 239 to 243. The left and right side stringer members
                // and STAIRS_ATTR_NUM_MID_STRINGERS are elsewhere in the block.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStringerCarriage;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STRINGER_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStringerHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STRINGER_MATERIAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStringerMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STRINGER_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStringerOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_STRINGER_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrStringerThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TEXT_FONT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTextFont;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TEXT_SIZE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTextSize;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TREAD_FRONT_PROFILE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTreadFrontProfile;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TREAD_MATERIAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTreadMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TREAD_MULT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTreadMult;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TREAD_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTreadThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TREAD_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTreadWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ATTR_TRIM_TOP)
            {
                // STAIRS_ATTR_TRIM_TOP closes the ATTR_ block at comparison 251.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsAttrTrimTop;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_BASE_LEVEL)
            {
                // STAIRS_BASE_LEVEL and STAIRS_BASE_LEVEL_PARAM at comparisons 252 and 253 are
                // separate members with separate properties. The same split recurs with
                // STAIRS_TOP_LEVEL and STAIRS_TOP_LEVEL_PARAM at 386 and 387, so a test for the
                // shorter name never catches the longer one.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsBaseLevel;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_BASE_LEVEL_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsBaseLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_BASE_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsBaseOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_CURVE_TYPE)
            {
                // STAIRS_CURVE_TYPE at comparison 255 stands alone between the base offset member
                // and the DBG_ block.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsCurveType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_ANNOTATION_CUTMARK)
            {
                // STAIRS_DBG_ members fill comparisons 256 to 278, 23 in all. On the Revit side
                // DBG becomes Dbg, CUTMARK becomes CutMark, and a trailing 2D or 3D becomes 2d or
                // 3d. None of these spellings can be derived mechanically from the member names.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowAnnotationCutMark;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_BOUNDARY2D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowBoundary2d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_BOUNDARY3D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowBoundary3d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_LANDING_BOUNDARY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowLandingBoundary;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_LANDING_FACES)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowLandingFaces;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_LANDING_PATH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowLandingPath;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_LEFT_RUN_BOUNDARY2D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowLeftRunBoundary2d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_LEFT_RUN_BOUNDARY3D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowLeftRunBoundary3d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_MONOLITHIC_SUPPORT_CORSE_GEOM)
            {
                // Three members here are paired with a CORSE_GEOM form and a GEOM form:
                // MONOLITHIC_SUPPORT, RUN and TRISER. The names are used as they stand, and each
                // of the six maps to its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowMonolithicSupportCorseGeom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_MONOLITHIC_SUPPORT_GEOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowMonolithicSupportGeom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RIGHT_RUN_BOUNDARY2D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRightRunBoundary2d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RIGHT_RUN_BOUNDARY3D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRightRunBoundary3d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RUN_CORSE_GEOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRunCorseGeom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RUN_GEOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRunGeom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RUN_NOSING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRunNosing;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RUN_OUTLINE_FOR_PLAN)
            {
                // RUN_OUTLINE_FOR_PLAN, RUN_PATH2D and RUN_PATH3D sit at comparisons 271 to 273.
                // The two path members differ only in 2D or 3D and map to StairsDbgShowRunPath2d
                // and StairsDbgShowRunPath3d.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRunOutlineForPlan;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RUN_PATH2D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRunPath2d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RUN_PATH3D)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRunPath3d;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_RUN_RISER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowRunRiser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_SUPPORT_PATH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowSupportPath;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_TREAD_FACES)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowTreadFaces;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_TRISER_CORSE_GEOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowTriserCorseGeom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DBG_SHOW_TRISER_GEOM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDbgShowTriserGeom;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DESIRED_NUM_RISERS)
            {
                // STAIRS_DESIRED_NUM_RISERS and STAIRS_DESIRED_NUMBER_OF_RISERS at comparisons 279
                // and 280 repeat the NUM and NUMBER_OF split seen with the ACTUAL members.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDesiredNumRisers;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DESIRED_NUMBER_OF_RISERS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDesiredNumberOfRisers;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_DOWN_TEXT)
            {
                // STAIRS_DOWN_TEXT at comparison 281 is one of three down-text members, along with
                // STAIRS_SHOW_DOWN_TEXT at 363 and STAIRS_INST_DOWN_LABEL_TEXT at 287. The UP
                // forms mirror them at 415, 364 and 289.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsDownText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_ENABLE_CALCULATION_RULE_CHECKING)
            {
                // STAIRS_ENABLE_CALCULATION_RULE_CHECKING at comparison 282 is separate from
                // STAIRSTYPE_CALCULATION_RULES at 429.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsEnableCalculationRuleChecking;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_INST_ALWAYS_UP)
            {
                // STAIRS_INST_ members fill comparisons 283 to 289: ALWAYS_UP, then arrow-on,
                // label-on and label-text members for DOWN and again for UP. Each on and text
                // member is its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsInstAlwaysUp;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_INST_DOWN_ARROW_ON)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsInstDownArrowOn;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_INST_DOWN_LABEL_ON)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsInstDownLabelOn;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_INST_DOWN_LABEL_TEXT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsInstDownLabelText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_INST_UP_ARROW_ON)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsInstUpArrowOn;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_INST_UP_LABEL_ON)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsInstUpLabelOn;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_INST_UP_LABEL_TEXT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsInstUpLabelText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDING_BASE_ELEVATION)
            {
                // STAIRS_LANDING_ at comparisons 290 to 293 and STAIRS_LANDINGTYPE_ at 294 to 299
                // are separate blocks. STAIRS_LANDING_THICKNESS and STAIRS_LANDINGTYPE_THICKNESS
                // are different members with different properties.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingBaseElevation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDING_OVERRIDDEN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingOverridden;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDING_STRUCTURAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingStructural;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDING_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDINGTYPE_HAS_MONOLITHIC_SUPPORT)
            {
                // The LANDINGTYPE word becomes Landingtype, with a lowercase t, in these
                // properties, for example StairsLandingtypeHasMonolithicSupport.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingtypeHasMonolithicSupport;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDINGTYPE_LANDING_MATERIAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingtypeLandingMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDINGTYPE_STRUCTURE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingtypeStructure;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDINGTYPE_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingtypeThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDINGTYPE_TREADRISER_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingtypeTreadriserType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_LANDINGTYPE_USE_SAME_TRISER_AS_RUN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsLandingtypeUseSameTriserAsRun;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_MIN_AUTOMATIC_LANDING_DEPTH)
            {
                // STAIRS_MIN_AUTOMATIC_LANDING_DEPTH at comparison 300 is followed by the two
                // MULTISTORY members at 301 and 302, which keep the Multistory spelling on the
                // Revit side.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsMinAutomaticLandingDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_MULTISTORY_TOP_LEVEL_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsMultistoryTopLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_MULTISTORY_UP_TO_LEVEL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsMultistoryUpToLevel;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_PATH_FULL_STEP_ARROW)
            {
                // STAIRS_PATH_ members take comparisons 303 to 305. STAIRS_PATH_START_EXTENSION is
                // separate from the plain START_EXTENSION member at 459.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsPathFullStepArrow;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_PATH_START_EXTENSION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsPathStartExtension;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_PATH_START_FROM_RISER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsPathStartFromRiser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_ANGLED_CONNECTION)
            {
                // STAIRS_RAILING_ members fill comparisons 306 to 335, 30 in all. Fourteen concern
                // balusters: the 13 BALUSTER_ members at 307 to 319 and BALUSTERS_PER_TREAD at
                // 320.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingAngledConnection;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_BOTTOM_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterBottomAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_FAMILY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterFamily;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_IS_POST)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterIsPost;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_PLACEMENT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterPlacement;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_SHAPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterShape;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_SLOPE_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterSlopeAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_SPACING)
            {
                // STAIRS_RAILING_BALUSTER_SPACING and its SPACING_TYPE form at comparisons 317 and
                // 318 are separate values, with one property each.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterSpacing;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_SPACING_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterSpacingType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_TOP_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterTopAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTER_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalusterWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BALUSTERS_PER_TREAD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBalustersPerTread;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_BASE_LEVEL_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingBaseLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_CONNECTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingConnection;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_HEIGHT)
            {
                // Five height members in this block each return a different identifier:
                // RAILING_HEIGHT, HEIGHT_OFFSET, HEIGHT_SHIFT_TYPE, HEIGHT_SHIFT_VAL and
                // RAIL_HEIGHT. BALUSTER_HEIGHT at 309 is a sixth.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_HEIGHT_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingHeightOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_HEIGHT_SHIFT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingHeightShiftType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_HEIGHT_SHIFT_VAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingHeightShiftVal;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_PLACEMENT_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingPlacementOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_RAIL_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingRailHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_RAIL_NAME)
            {
                // The RAIL_ members for HEIGHT, NAME, OFFSET and STRUCTURE at comparisons 328 to
                // 331 are separate from the RAILING_ members around them, such as RAILING_HEIGHT
                // and RAILING_PLACEMENT_OFFSET.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingRailName;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_RAIL_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingRailOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_RAIL_STRUCTURE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingRailStructure;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_SHAPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingShape;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_TANGENT_CONNECTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingTangentConnection;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RAILING_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRailingWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_ACTUAL_NUMBER_OF_RISERS)
            {
                // STAIRS_RUN_ members fill comparisons 336 to 356, 21 in all. The ACTUAL_ members
                // at 336 to 340 are distinct from STAIRS_ACTUAL_ at 206 to 209, even where the
                // endings match.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunActualNumberOfRisers;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_ACTUAL_NUMBER_OF_TREADS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunActualNumberOfTreads;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_ACTUAL_RISER_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunActualRiserHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_ACTUAL_RUN_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunActualRunWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_ACTUAL_TREAD_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunActualTreadDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_BEGIN_WITH_RISER)
            {
                // BEGIN_WITH_RISER and END_WITH_RISER pair at comparisons 341 and 345. The
                // WINDER_BEGIN_WITH_STRAIGHT and WINDER_END_WITH_STRAIGHT pair at 355 and 356 is
                // separate from both.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunBeginWithRiser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_BOTTOM_ELEVATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunBottomElevation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_CCW)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunCcw;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_CENTER_MARK_VISIBLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunCenterMarkVisible;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_CREATE_AUTO_LANDING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunCreateAutoLanding;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_END_WITH_RISER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunEndWithRiser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_EXTEND_BELOW_RISER_BASE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunExtendBelowRiserBase;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_EXTEND_BELOW_TREAD_BASE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunExtendBelowTreadBase;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_LOCATIONPATH_JUSTFICATION)
            {
                // STAIRS_RUN_LOCATIONPATH_JUSTFICATION maps to StairsRunLocationpathJustfication.
                // The property is copied letter for letter from the Revit name, so re-typing
                // either side from memory would break the build.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunLocationpathJustfication;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_OVERRIDDEN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunOverridden;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_STRUCTURAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunStructural;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_TOP_ELEVATION)
            {
                // STAIRS_RUN_TOP_ELEVATION pairs with BOTTOM_ELEVATION at comparison 342.
                // STAIRS_RUN_HEIGHT at 349 is separate from STAIRS_STAIRS_HEIGHT at 365.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunTopElevation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_WIDTH_MEASUREMENT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunWidthMeasurement;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_WINDER_BEGIN_WITH_STRAIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunWinderBeginWithStraight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUN_WINDER_END_WITH_STRAIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRunWinderEndWithStraight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUNTYPE_HAS_MONOLITHIC_SUPPORT)
            {
                // STAIRS_RUNTYPE_ members at comparisons 357 to 362 form a different block from
                // STAIRS_RUN_, with the Runtype spelling on the Revit side. STRUCTURAL_DEPTH and
                // TOTAL_DEPTH here are two separate properties.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRuntypeHasMonolithicSupport;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUNTYPE_RUN_MATERIAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRuntypeRunMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUNTYPE_STRUCTURAL_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRuntypeStructuralDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUNTYPE_STRUCTURE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRuntypeStructure;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUNTYPE_TOTAL_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRuntypeTotalDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_RUNTYPE_UNDERSIDE_SURFACE_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsRuntypeUndersideSurfaceType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SHOW_DOWN_TEXT)
            {
                // The two SHOW text members, STAIRS_STAIRS_HEIGHT and STAIRS_STRINGERS_PRESENT
                // take comparisons 363 to 366, between the RUNTYPE_ and SUPPORT_ blocks.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsShowDownText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SHOW_UP_TEXT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsShowUpText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_STAIRS_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsStairsHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_STRINGERS_PRESENT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsStringersPresent;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORT_HORIZONTAL_OFFSET)
            {
                // STAIRS_SUPPORT_ members fill comparisons 367 to 373. LOWER_END_CUT and
                // UPPER_END_CUT differ by one word, and TRIM_SUPPORT_UPPER is separate from
                // UPPER_END_CUT.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupportHorizontalOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORT_LANDINGSUPPORT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupportLandingsupportType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORT_LOWER_END_CUT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupportLowerEndCut;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORT_OVERRIDDEN)
            {
                // STAIRS_SUPPORT_OVERRIDDEN is one of three overridden members, along with
                // STAIRS_LANDING_OVERRIDDEN at 291 and STAIRS_RUN_OVERRIDDEN at 350, each with its
                // own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupportOverridden;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORT_TRIM_SUPPORT_UPPER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupportTrimSupportUpper;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORT_UPPER_END_CUT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupportUpperEndCut;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORT_VERTICAL_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupportVerticalOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_FLIP_SECTION_PROFILE)
            {
                // STAIRS_SUPPORTTYPE_ members fill comparisons 374 to 383, with the Supporttype
                // spelling on the Revit side. The plain STRUCTURAL_DEPTH member and its ON_LANDING
                // and ON_RUN forms are three different values.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeFlipSectionProfile;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_MATERIAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_SECTION_PROFILE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeSectionProfile;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_STRUCTURAL_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeStructuralDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_STRUCTURAL_DEPTH_ON_LANDING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeStructuralDepthOnLanding;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_STRUCTURAL_DEPTH_ON_RUN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeStructuralDepthOnRun;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_TOPSIDE_SURFACE)
            {
                // TOPSIDE_SURFACE and UNDERSIDE_SURFACE in this block are separate from
                // STAIRS_RUNTYPE_UNDERSIDE_SURFACE_TYPE at 362.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeTopsideSurface;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_TOTAL_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeTotalDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_UNDERSIDE_SURFACE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeUndersideSurface;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_SUPPORTTYPE_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsSupporttypeWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TEXT_ORIENTATION)
            {
                // STAIRS_TEXT_ORIENTATION and STAIRS_TEXT_TYPE at comparisons 384 and 385 begin a
                // run of single STAIRS_ members that ends at 390.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTextOrientation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TEXT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTextType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TOP_LEVEL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTopLevel;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TOP_LEVEL_PARAM)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTopLevelParam;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TOP_OFFSET)
            {
                // STAIRS_TOP_OFFSET at comparison 388 mirrors STAIRS_BASE_OFFSET at 254, and each
                // maps to its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTopOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TOTAL_NUMBER_OF_RISERS)
            {
                // STAIRS_TOTAL_NUMBER_OF_RISERS and STAIRS_TOTAL_NUMBER_OF_TREADS at comparisons
                // 389 and 390 are separate from the STAIRS_RUN_ACTUAL_NUMBER_OF_ members at 336
                // and 337.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTotalNumberOfRisers;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TOTAL_NUMBER_OF_TREADS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTotalNumberOfTreads;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISER_IS_TYPE_OVERRIDDEN)
            {
                // STAIRS_TRISER_ members take comparisons 391 to 396 and use the Triser spelling
                // on the Revit side. The MARK and NUMBER members come as one riser form and one
                // tread form each.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTriserIsTypeOverridden;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISER_NUMBER_BASE_INDEX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTriserNumberBaseIndex;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISER_RISER_MARK)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTriserRiserMark;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISER_RISER_NUMBER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTriserRiserNumber;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISER_TREAD_MARK)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTriserTreadMark;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISER_TREAD_NUMBER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTriserTreadNumber;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_BACK_NOSING)
            {
                // STAIRS_TRISERTYPE_ members fill comparisons 397 to 414, 18 in all. They include
                // nosing members for BACK, FRONT, LEFT and RIGHT, along with NOSING_LENGTH,
                // NOSING_PLACEMENT and NOSING_PROFILE.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeBackNosing;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_FRONT_NOSING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeFrontNosing;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_LEFT_NOSING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeLeftNosing;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_NOSING_LENGTH)
            {
                // STAIRS_TRISERTYPE_NOSING_LENGTH and NOSING_PLACEMENT are separate from
                // STAIRS_ATTR_NOSING_LENGTH and STAIRS_ATTR_NOSING_PLACEMENT at 233 and 234.
                // Pointing one at the other's property would compile.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeNosingLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_NOSING_PLACEMENT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeNosingPlacement;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_NOSING_PROFILE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeNosingProfile;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RIGHT_NOSING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRightNosing;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RISER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRiser;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RISER_IS_SLANTED)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRiserIsSlanted;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RISER_MATERIAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRiserMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RISER_PROFILE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRiserProfile;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RISER_STYLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRiserStyle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RISER_THICKNESS)
            {
                // STAIRS_TRISERTYPE_RISER_THICKNESS here and STAIRS_ATTR_RISER_THICKNESS at
                // comparison 232 are separate. So are the two TREAD_THICKNESS members at 414 and
                // 249.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRiserThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_RISER_TREAD_CONNECTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeRiserTreadConnection;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_TREAD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeTread;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_TREAD_MATERIAL)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeTreadMaterial;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_TREAD_PROFILE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeTreadProfile;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_TRISERTYPE_TREAD_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsTrisertypeTreadThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_UP_TEXT)
            {
                // STAIRS_UP_TEXT at comparison 415 follows the TRISERTYPE_ block and is the UP
                // counterpart of STAIRS_DOWN_TEXT.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsUpText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_FILLET_INSIDE_CORNER)
            {
                // STAIRS_WINDERPATTERN_ members take comparisons 416 to 423, with the
                // Winderpattern spelling on the Revit side. The NUMBER_OF_STRAIGHT_STEPS_AT_BEGIN
                // and AT_END pair differs only in its last word.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternFilletInsideCorner;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_MINIMUM_WIDTH_CORNER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternMinimumWidthCorner;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_MINIMUM_WIDTH_INSIDE_WALKLINE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternMinimumWidthInsideWalkline;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_NUMBER_OF_STRAIGHT_STEPS_AT_BEGIN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternNumberOfStraightStepsAtBegin;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_NUMBER_OF_STRAIGHT_STEPS_AT_END)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternNumberOfStraightStepsAtEnd;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_RADIUS_INTERIOR)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternRadiusInterior;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_STAIR_PATH_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternStairPathOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRS_WINDERPATTERN_WINDER_STYLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairsWinderpatternWinderStyle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CALC_RULE_MAX_RESULT)
            {
                // STAIRSTYPE_ members, with no underscore after STAIRS, fill comparisons 424 to
                // 458, 35 in all, and map to properties starting with Stairstype. The block opens
                // with five CALC_RULE_ members.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeCalcRuleMaxResult;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CALC_RULE_MIN_RESULT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeCalcRuleMinResult;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CALC_RULE_RISER_MULTIPLIER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeCalcRuleRiserMultiplier;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CALC_RULE_TARGET_RESULT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeCalcRuleTargetResult;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CALC_RULE_TREAD_MULTIPLIER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeCalcRuleTreadMultiplier;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CALCULATION_RULES)
            {
                // STAIRSTYPE_CALCULATION_RULES at comparison 429 is separate from the five
                // CALC_RULE_ members before it.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeCalculationRules;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CONSTRUCTION_METHOD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeConstructionMethod;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_CUTMARK_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeCutmarkType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_GEOMUNJOINED_END_CUT_STYLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeGeomunjoinedEndCutStyle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_HAS_INTERMEDIATE_SUPPORT)
            {
                // The support members come as HAS_ flags for INTERMEDIATE, LEFT and RIGHT, plus
                // the INTERMEDIATE_SUPPORT_TYPE, LEFT_SIDE_SUPPORT_TYPE and
                // RIGHT_SIDE_SUPPORT_TYPE members. They also include lateral offsets for LEFT and
                // RIGHT and NUMBER_OF_INTERMEDIATE_SUPPORTS, each its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeHasIntermediateSupport;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_HAS_LEFT_SUPPORT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeHasLeftSupport;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_HAS_RIGHT_SUPPORT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeHasRightSupport;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_INTERMEDIATE_SUPPORT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeIntermediateSupportType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_IS_ASSEMBLED_STAIRS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeIsAssembledStairs;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_LANDING_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeLandingType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_LEFT_SIDE_SUPPORT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeLeftSideSupportType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_LEFT_SUPPORT_LATERAL_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeLeftSupportLateralOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_MAXIMUM_RISER_HEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeMaximumRiserHeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_MINIMUM_RUN_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeMinimumRunWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_MINIMUM_TREAD_DEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeMinimumTreadDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_MINIMUM_TREAD_WIDTH_INSIDE_BOUNDARY)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeMinimumTreadWidthInsideBoundary;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_NOTCH_CUSTOM_WIDTH)
            {
                // The six NOTCH_ members fill comparisons 445 to 450. NOTCH_CUSTOM_WIDTH and
                // NOTCH_WIDTH are separate, as are NOTCH_HORIZONTAL_GAP and NOTCH_VERTICAL_GAP.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeNotchCustomWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_NOTCH_EXTENSION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeNotchExtension;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_NOTCH_HORIZONTAL_GAP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeNotchHorizontalGap;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_NOTCH_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeNotchThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_NOTCH_VERTICAL_GAP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeNotchVerticalGap;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_NOTCH_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeNotchWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_NUMBER_OF_INTERMEDIATE_SUPPORTS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeNumberOfIntermediateSupports;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_RIGHT_SIDE_SUPPORT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeRightSideSupportType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_RIGHT_SUPPORT_LATERAL_OFFSET)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeRightSupportLateralOffset;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_RUN_TYPE)
            {
                // STAIRSTYPE_RUN_TYPE here and STAIRSTYPE_LANDING_TYPE at comparison 434 are
                // separate from the STAIRS_RUNTYPE_ and STAIRS_LANDINGTYPE_ blocks.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeRunType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_SHOW_CUTLINE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeShowCutline;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_SHOW_STAIR_PATH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeShowStairPath;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_SHOW_UPDOWN)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeShowUpdown;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STAIRSTYPE_WINDER_STEP_FRONT_MEASUREMENT)
            {
                // STAIRSTYPE_WINDER_STEP_FRONT_MEASUREMENT closes the STAIRSTYPE_ block at
                // comparison 458. It follows the three SHOW_ members for CUTLINE, STAIR_PATH and
                // UPDOWN.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StairstypeWinderStepFrontMeasurement;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.START_EXTENSION)
            {
                // START_ members fill comparisons 459 to 465. Single-letter axis words stay
                // capital in the properties, as StartYJustification and StartZOffsetValue.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StartExtension;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.START_JOIN_CUTBACK)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StartJoinCutback;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.START_SYMBOL_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StartSymbolType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.START_Y_JUSTIFICATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StartYJustification;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.START_Y_OFFSET_VALUE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StartYOffsetValue;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.START_Z_JUSTIFICATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StartZJustification;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.START_Z_OFFSET_VALUE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.StartZOffsetValue;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ANCHOR_ASSEMBLY)
            {
                // STEEL_ELEM_ members run from comparison 466 to the end of the chain at 573, 108
                // in all. ANCHOR_ members come first, at 466 to 472.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemAnchorAssembly;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ANCHOR_DIAMETER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemAnchorDiameter;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ANCHOR_GRADE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemAnchorGrade;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ANCHOR_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemAnchorLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ANCHOR_ORIENTATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemAnchorOrientation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ANCHOR_STANDARD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemAnchorStandard;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ANCHOR_TOTAL_WEIGHT)
            {
                // Seven weight members exist in the steel block: ANCHOR_TOTAL_WEIGHT,
                // BOLT_TOTAL_WEIGHT, EXACT_WEIGHT, PLATE_EXACT_WEIGHT, PLATE_WEIGHT,
                // SHEARSTUD_TOTAL_WEIGHT and STEEL_ELEM_WEIGHT. Each returns its own identifier.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemAnchorTotalWeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_ASSEMBLY)
            {
                // BOLT_ members fill comparisons 473 to 484. BOLT_GRIP_LENGTH and
                // BOLT_GRIP_LENGTH_INCREASE are separate, and BOLT_COATING differs from the plain
                // STEEL_ELEM_COATING at 485.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltAssembly;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_COATING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltCoating;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_DIAMETER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltDiameter;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_FINISH_CALCULATION_AT_GAP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltFinishCalculationAtGap;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_GRADE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltGrade;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_GRIP_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltGripLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_GRIP_LENGTH_INCREASE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltGripLengthIncrease;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_INVERTED)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltInverted;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_LOCATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltLocation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_STANDARD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltStandard;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_BOLT_TOTAL_WEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemBoltTotalWeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_COATING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCoating;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_CONTOUR_GAP_WIDTH)
            {
                // The three CONTOUR_ members take comparisons 486 to 488. In SIDE1DIST and
                // SIDE2DIST the digit joins the words, and the properties write them as Side1dist
                // and Side2dist.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemContourGapWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_CONTOUR_SIDE1DIST)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemContourSide1dist;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_CONTOUR_SIDE2DIST)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemContourSide2dist;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_COPE_AROUND_AXIS)
            {
                // COPE_ members fill comparisons 489 to 494. WIDTHX becomes Widthx, while X_ANGLE
                // and Z_ANGLE become XAngle and ZAngle. A letter that is joined to a word is
                // lowercased on the Revit side, while one set off by underscores stays capital.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCopeAroundAxis;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_COPE_AXIS_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCopeAxisAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_COPE_DISTANCE_AXIS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCopeDistanceAxis;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_COPE_WIDTHX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCopeWidthx;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_COPE_X_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCopeXAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_COPE_Z_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCopeZAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_CUT_LENGTH)
            {
                // CUT_LENGTH and CUT_TYPE at comparisons 495 and 496 precede EXACT_WEIGHT at 497,
                // the first of the steel weight members by position.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCutLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_CUT_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemCutType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_EXACT_WEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemExactWeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_ALPHA)
            {
                // HOLE_ members fill comparisons 498 to 510. HOLE_ALPHA and HOLE_ANGLE are
                // separate values, as are HOLE_TAPPING and HOLE_TAPPING_HOLE.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleAlpha;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_ANGLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_BACK_TAPER_THREAD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleBackTaperThread;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_DEFINITION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleDefinition;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_DEPTH)
            {
                // HOLE_DEPTH and HOLE_DEPTH_OF_BOLT_HEAD are separate members. So are
                // HOLE_DIAMETER and HOLE_HEAD_DIAMETER at 503 and 504.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleDepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_DEPTH_OF_BOLT_HEAD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleDepthOfBoltHead;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_DIAMETER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleDiameter;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_HEAD_DIAMETER)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleHeadDiameter;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_SLOT_DIRECTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleSlotDirection;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_SLOT_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleSlotLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_TAPPING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleTapping;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_TAPPING_HOLE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleTappingHole;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_HOLE_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemHoleType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PAINT_AREA)
            {
                // PAINT_AREA at comparison 511 is separate from PLATE_PAINT_AREA at 527 and
                // PLATE_AREA at 524.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPaintArea;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PARAM_BORINGOUT)
            {
                // PARAM_BORINGOUT and PARAM_RADIUS at comparisons 512 and 513 are separate from
                // PATTERN_RADIUS at 521.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemParamBoringout;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PARAM_RADIUS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemParamRadius;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_EDGE_DISTANCE_X)
            {
                // PATTERN_ members fill comparisons 514 to 523. EDGE_DISTANCE and
                // INTERMEDIATE_DISTANCE each come in X and Y forms and differ from
                // STEEL_ELEM_X_DISTANCE and Y_DISTANCE at 571 and 572.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternEdgeDistanceX;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_EDGE_DISTANCE_Y)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternEdgeDistanceY;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_INTERMEDIATE_DISTANCE_X)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternIntermediateDistanceX;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_INTERMEDIATE_DISTANCE_Y)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternIntermediateDistanceY;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_NUMBER)
            {
                // PATTERN_NUMBER and its X and Y forms at comparisons 518 to 520 are three
                // separate values, each with its own property.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternNumber;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_NUMBER_X)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternNumberX;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_NUMBER_Y)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternNumberY;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_RADIUS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternRadius;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_TOTAL_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternTotalLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PATTERN_TOTAL_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPatternTotalWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_AREA)
            {
                // PLATE_ members fill comparisons 524 to 536. PLATE_LENGTH, PLATE_WIDTH and
                // PLATE_THICKNESS are separate from the PROFILE_ and PATTERN_ members with similar
                // endings.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateArea;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_EXACT_WEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateExactWeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_JUSTIFICATION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateJustification;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_PAINT_AREA)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlatePaintArea;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_SHORTEN_ANGLE)
            {
                // The PLATE_SHORTEN_ members for ANGLE, CUTSTRAIGHT and SUCTION are separate from
                // the STEEL_ELEM_SHORTEN_ members at 545 to 547.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateShortenAngle;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_SHORTEN_CUTSTRAIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateShortenCutstraight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_SHORTEN_SUCTION)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateShortenSuction;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_VOLUME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateVolume;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_WEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateWeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PLATE_WIDTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemPlateWidth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PROFILE_LENGTH)
            {
                // PROFILE_ members take comparisons 537 to 539. PROFILE_LENGTH and PROFILE_VOLUME
                // differ from PLATE_LENGTH and PLATE_VOLUME.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemProfileLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PROFILE_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemProfileType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_PROFILE_VOLUME)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemProfileVolume;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHEARSTUD_DIAMETER)
            {
                // SHEARSTUD_ members fill comparisons 540 to 544, with Shearstud as one word on
                // the Revit side.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShearstudDiameter;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHEARSTUD_GRADE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShearstudGrade;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHEARSTUD_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShearstudLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHEARSTUD_STANDARD)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShearstudStandard;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHEARSTUD_TOTAL_WEIGHT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShearstudTotalWeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHORTEN_ANGLEY)
            {
                // The three SHORTEN_ members take comparisons 545 to 547. ANGLEY and ANGLEZ become
                // Angley and Anglez, and REFLENGTH becomes Reflength.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShortenAngley;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHORTEN_ANGLEZ)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShortenAnglez;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_SHORTEN_REFLENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemShortenReflength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WEIGHT)
            {
                // STEEL_ELEM_WEIGHT at comparison 548 is the plain weight member, separate from
                // the six other weight members in the block.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeight;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_CONTINUOUS)
            {
                // WELD_ members fill comparisons 549 to 570, 22 in all. They are CONTINUOUS, eight
                // DOUBLE_ members, LENGTH, LOCATION, eight MAIN_ members, PITCH, PREFIX and
                // TEXT_MODULE.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldContinuous;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_EFFECTIVETHROAT)
            {
                // The DOUBLE_ and MAIN_ sets carry the same eight endings: EFFECTIVETHROAT,
                // PREPDEPTH, ROOTOPENING, SURFACESHAPE, TEXT, THICKNESS, TYPE and WELDPREP.
                // Swapping DOUBLE and MAIN in any right-hand side would compile and return the
                // other set's identifier.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoubleEffectivethroat;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_PREPDEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoublePrepdepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_ROOTOPENING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoubleRootopening;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_SURFACESHAPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoubleSurfaceshape;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_TEXT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoubleText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoubleThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoubleType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_DOUBLE_WELDPREP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldDoubleWeldprep;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_LENGTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldLength;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_LOCATION)
            {
                // STEEL_ELEM_WELD_LOCATION here and STEEL_ELEM_BOLT_LOCATION at comparison 479 are
                // separate members.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldLocation;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_EFFECTIVETHROAT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainEffectivethroat;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_PREPDEPTH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainPrepdepth;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_ROOTOPENING)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainRootopening;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_SURFACESHAPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainSurfaceshape;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_TEXT)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainText;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_THICKNESS)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainThickness;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_TYPE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainType;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_MAIN_WELDPREP)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldMainWeldprep;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_PITCH)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldPitch;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_PREFIX)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldPrefix;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_WELD_TEXT_MODULE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemWeldTextModule;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_X_DISTANCE)
            {
                // STEEL_ELEM_X_DISTANCE and Y_DISTANCE at comparisons 571 and 572 are separate
                // from the PATTERN_ distance members.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemXDistance;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_Y_DISTANCE)
            {
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemYDistance;
            }
            else if (builtInParameter == RalneFen.Definitions.RevitBuiltInParameter.STEEL_ELEM_ZCLIP_TYPE)
            {
                // STEEL_ELEM_ZCLIP_TYPE is the 573rd and last test. An unlisted member, or an
                // integer cast that matches nothing, fails all 573 tests and leaves forgeTypeId at
                // its null start value.
                forgeTypeId = Autodesk.Revit.DB.ParameterTypeId.SteelElemZclipType;
            }
            // This is the single exit. It returns either the one property read in the branch that
            // matched or null. Nothing is cached, so each call re-runs the comparisons from the
            // top and re-reads the property.
            return forgeTypeId;
        }
    }
}
