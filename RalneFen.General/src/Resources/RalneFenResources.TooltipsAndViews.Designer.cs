namespace RalneFen.General.Resources {
    using System;
    
    
    public partial class RalneFenResources {
        
        /// <summary>
        ///   Looks up a localized string similar to SP - fittings.
        /// </summary>
        public static string TooltipSPFittings {
            get {
                return ResourceManager.GetString("TooltipSPFittings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SP - heads.
        /// </summary>
        public static string TooltipSPHead {
            get {
                return ResourceManager.GetString("TooltipSPHead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SP - piles.
        /// </summary>
        public static string TooltipSPile {
            get {
                return ResourceManager.GetString("TooltipSPile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SP - pipes.
        /// </summary>
        public static string TooltipSPPipes {
            get {
                return ResourceManager.GetString("TooltipSPPipes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SP - sprinkler.
        /// </summary>
        public static string TooltipSprinkler {
            get {
                return ResourceManager.GetString("TooltipSprinkler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        public static string TooltipStandard {
            get {
                return ResourceManager.GetString("TooltipStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Structure.
        /// </summary>
        public static string TooltipStructure {
            get {
                return ResourceManager.GetString("TooltipStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support.
        /// </summary>
        public static string TooltipSupport {
            get {
                return ResourceManager.GetString("TooltipSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate COG.
        /// </summary>
        public static string TooltipTCalculateCOG {
            get {
                return ResourceManager.GetString("TooltipTCalculateCOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties for COG calculation.
        /// </summary>
        public static string TooltipTCOGProperties {
            get {
                return ResourceManager.GetString("TooltipTCOGProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download VABI elements.
        /// </summary>
        public static string TooltipTDialux {
            get {
                return ResourceManager.GetString("TooltipTDialux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show or hide all linked families.
        /// </summary>
        public static string TooltipTHideLinked {
            get {
                return ResourceManager.GetString("TooltipTHideLinked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download object.
        /// </summary>
        public static string TooltipTObject {
            get {
                return ResourceManager.GetString("TooltipTObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tools.
        /// </summary>
        public static string TooltipTools {
            get {
                return ResourceManager.GetString("TooltipTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process templates.
        /// </summary>
        public static string TooltipTOpenings {
            get {
                return ResourceManager.GetString("TooltipTOpenings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show or hide all fitting families that are linked with the selected element.
        /// </summary>
        public static string TooltipTShowLinked {
            get {
                return ResourceManager.GetString("TooltipTShowLinked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download VABI elements.
        /// </summary>
        public static string TooltipTVABI {
            get {
                return ResourceManager.GetString("TooltipTVABI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vault.
        /// </summary>
        public static string TooltipVault {
            get {
                return ResourceManager.GetString("TooltipVault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show.
        /// </summary>
        public static string Toon {
            get {
                return ResourceManager.GetString("Toon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to shown.
        /// </summary>
        public static string ToonInLijst {
            get {
                return ResourceManager.GetString("ToonInLijst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Totalised.
        /// </summary>
        public static string Totalised {
            get {
                return ResourceManager.GetString("Totalised", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total items imported: {0}.
        /// </summary>
        public static string TotalItemsImported {
            get {
                return ResourceManager.GetString("TotalItemsImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total pipe length.
        /// </summary>
        public static string TotalPipeLength {
            get {
                return ResourceManager.GetString("TotalPipeLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total weight.
        /// </summary>
        public static string TotalWeightOf {
            get {
                return ResourceManager.GetString("TotalWeightOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Trash {
            get {
                object obj = ResourceManager.GetObject("Trash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add free text.
        /// </summary>
        public static string ttAddFreeText {
            get {
                return ResourceManager.GetString("ttAddFreeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add a new sheet from a sheetmaster.
        /// </summary>
        public static string ttAddSheet {
            get {
                return ResourceManager.GetString("ttAddSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset from bottom of bounding box for bottom viewport (Default 100mm).
        /// </summary>
        public static string ttBoundingBoxBottomOffset {
            get {
                return ResourceManager.GetString("ttBoundingBoxBottomOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset from bounding box to edge of titleblock (Default 100mm).
        /// </summary>
        public static string ttBoundingBoxSideOffset {
            get {
                return ResourceManager.GetString("ttBoundingBoxSideOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset from top of bounding box for top viewport (Default 100mm).
        /// </summary>
        public static string ttBoundingBoxTopOffset {
            get {
                return ResourceManager.GetString("ttBoundingBoxTopOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Syntax.NET for the parameter value.
        ///If syntax is empty the maketype as specified in the settings will be used.
        ///
        ///For example {Cat.OmschrijvingIT}_{0}X {ItemSysteem.Type}.
        ///
        ///Note: Check syntax statement by clicking &quot;Show example&quot;.
        /// 1st item gets quantity (so far only support for Quantity example).
        ///Use {0}, for instance, in case separated by X and quantity is 2, it will result into X.
        ///Use {UCX1 | LCX1 | CamelCaseX1}. [rest of string was truncated]&quot;;.
        /// </summary>
        public static string ttBuildSyntaxName {
            get {
                return ResourceManager.GetString("ttBuildSyntaxName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure supplied layout from current settings.
        /// </summary>
        public static string ttConfigureLayout {
            get {
                return ResourceManager.GetString("ttConfigureLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy existing layout for configuration as new layout.
        /// </summary>
        public static string ttCopyExistingLayout {
            get {
                return ResourceManager.GetString("ttCopyExistingLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create legend from drag and drop legend form a Revit project.
        /// </summary>
        public static string ttCreateLegend {
            get {
                return ResourceManager.GetString("ttCreateLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new layout .
        /// </summary>
        public static string ttCreateNewLayout {
            get {
                return ResourceManager.GetString("ttCreateNewLayout", resourceCulture);
            }
        }
        
        public static string ttCreateViewDefinition {
            get {
                return ResourceManager.GetString("ttCreateViewDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete free text.
        /// </summary>
        public static string ttDeleteFreeText {
            get {
                return ResourceManager.GetString("ttDeleteFreeText", resourceCulture);
            }
        }
        
        public static string ttDeleteLayout {
            get {
                return ResourceManager.GetString("ttDeleteLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the legend from the sheet and all references in schedule.
        /// </summary>
        public static string ttDeleteLegend {
            get {
                return ResourceManager.GetString("ttDeleteLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete schedule with hard delete(Ctrl all steps from Revit).
        ///In Revit doing soft delete(Steps in Revit is 9).
        ///Please set your preferences in Revit, Modus left panel, Settings, Tools, Delete settings.
        ///(User setting).
        /// </summary>
        public static string ttDeleteSchedule {
            get {
                return ResourceManager.GetString("ttDeleteSchedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected sheetmaster.
        /// </summary>
        public static string ttDeleteSheet {
            get {
                return ResourceManager.GetString("ttDeleteSheet", resourceCulture);
            }
        }
        
        public static string ttDeleteViewDefinition {
            get {
                return ResourceManager.GetString("ttDeleteViewDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import supplied file as new layout.
        /// </summary>
        public static string ttImportLayout {
            get {
                return ResourceManager.GetString("ttImportLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset from left edge of titleblock for row number column (Default 20mm).
        /// </summary>
        public static string ttLeftOffsetRowNo {
            get {
                return ResourceManager.GetString("ttLeftOffsetRowNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new schedule from specified layout.
        /// </summary>
        public static string ttNewSchedule {
            get {
                return ResourceManager.GetString("ttNewSchedule", resourceCulture);
            }
        }
        
        public static string ttReloadDefaultPatterns {
            get {
                return ResourceManager.GetString("ttReloadDefaultPatterns", resourceCulture);
            }
        }
        
        public static string ttRenameLayout {
            get {
                return ResourceManager.GetString("ttRenameLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename the selected sheetmaster.
        /// </summary>
        public static string ttRenameSheet {
            get {
                return ResourceManager.GetString("ttRenameSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal distance from anchor to center of element on sheet (Default 50mm).
        /// </summary>
        public static string ttRowHorizontalOffset {
            get {
                return ResourceManager.GetString("ttRowHorizontalOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall height of titleblocks in schedule as specified by the Autodesk Revit API (Default 210 mm).
        /// </summary>
        public static string ttTitleBlockHeight {
            get {
                return ResourceManager.GetString("ttTitleBlockHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall width of titleblocks in schedule as specified by the Autodesk Revit API (Default 210 mm).
        /// </summary>
        public static string ttTitleBlockWidth {
            get {
                return ResourceManager.GetString("ttTitleBlockWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset from top edge of titleblock for row number column (Default 20mm).
        /// </summary>
        public static string ttTopOffsetRowNo {
            get {
                return ResourceManager.GetString("ttTopOffsetRowNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal offset of all views relative to placement anchor on sheet (Default 50mm).
        /// </summary>
        public static string ttViewsetHorizontalOffset {
            get {
                return ResourceManager.GetString("ttViewsetHorizontalOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical offset of all views relative to placement anchor on sheet (Default 10mm).
        /// </summary>
        public static string ttViewsetVerticalOffset {
            get {
                return ResourceManager.GetString("ttViewsetVerticalOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2D annotation.
        /// </summary>
        public static string TwoDAnnotation {
            get {
                return ResourceManager.GetString("TwoDAnnotation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type1 {
            get {
                return ResourceManager.GetString("Type1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} already exists, use this existing Type.
        /// </summary>
        public static string TypenameExisted {
            get {
                return ResourceManager.GetString("TypenameExisted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} doesn&apos;t exists, can&apos;t load from model.
        /// </summary>
        public static string TypeNotInModel {
            get {
                return ResourceManager.GetString("TypeNotInModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to get placeable family.
        /// </summary>
        public static string UnableGetPlaceableFamily {
            get {
                return ResourceManager.GetString("UnableGetPlaceableFamily", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to download lookups.
        /// </summary>
        public static string UnableToDownloadLookup {
            get {
                return ResourceManager.GetString("UnableToDownloadLookup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to login.
        /// </summary>
        public static string UnableToLogin {
            get {
                return ResourceManager.GetString("UnableToLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to translate specified product to family.
        /// </summary>
        public static string UnableToTranslateProductToFamily {
            get {
                return ResourceManager.GetString("UnableToTranslateProductToFamily", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uncheck all.
        /// </summary>
        public static string UncheckAll {
            get {
                return ResourceManager.GetString("UncheckAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Under.
        /// </summary>
        public static string Under {
            get {
                return ResourceManager.GetString("Under", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unhighlight selection.
        /// </summary>
        public static string UnHighLightSelection {
            get {
                return ResourceManager.GetString("UnHighLightSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data could not be matched {0} to {3}, that belongs to row: {1} and column: {2}.
        /// </summary>
        public static string UnknownDataInNode {
            get {
                return ResourceManager.GetString("UnknownDataInNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This file isn&apos;t linked with a pattern, make a new pattern or select a existing pattern.
        /// </summary>
        public static string UnlinkedPattern {
            get {
                return ResourceManager.GetString("UnlinkedPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmapped details.
        /// </summary>
        public static string UnmappedDetailsHeader {
            get {
                return ResourceManager.GetString("UnmappedDetailsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not all families within this circuit could be mapped. Fix mapping using the diagram editor.
        /// </summary>
        public static string UnmappedFamiliesFound {
            get {
                return ResourceManager.GetString("UnmappedFamiliesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; with index {1} wasn&apos;t mapped. Fix mapping using the diagram editor..
        /// </summary>
        public static string UnmappedFamilyInCircuit {
            get {
                return ResourceManager.GetString("UnmappedFamilyInCircuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unnamed.
        /// </summary>
        public static string Unnamed {
            get {
                return ResourceManager.GetString("Unnamed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unselect all.
        /// </summary>
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported characters.
        /// </summary>
        public static string UnsupportedChars {
            get {
                return ResourceManager.GetString("UnsupportedChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Up.
        /// </summary>
        public static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update current result.
        /// </summary>
        public static string UpdateCurrentResult {
            get {
                return ResourceManager.GetString("UpdateCurrentResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updated local files.
        /// </summary>
        public static string UpdatedLocalFiles {
            get {
                return ResourceManager.GetString("UpdatedLocalFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update search keys.
        /// </summary>
        public static string UpdateSearchKeys {
            get {
                return ResourceManager.GetString("UpdateSearchKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connectors used.
        /// </summary>
        public static string Used_connectors {
            get {
                return ResourceManager.GetString("Used_connectors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use existing group.
        /// </summary>
        public static string UseExistingGroup {
            get {
                return ResourceManager.GetString("UseExistingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User defined from MEP.
        /// </summary>
        public static string UserDefinedFromMEP {
            get {
                return ResourceManager.GetString("UserDefinedFromMEP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User defined wall.
        /// </summary>
        public static string UserDefinedFromWall {
            get {
                return ResourceManager.GetString("UserDefinedFromWall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User defined.
        /// </summary>
        public static string UserDefinedManual {
            get {
                return ResourceManager.GetString("UserDefinedManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User symbol.
        /// </summary>
        public static string UserSymbol {
            get {
                return ResourceManager.GetString("UserSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use specific levels from layout.
        /// </summary>
        public static string UseSpecifiedLevelsFromLayout {
            get {
                return ResourceManager.GetString("UseSpecifiedLevelsFromLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use field EIBI from NEN 3595.
        /// </summary>
        public static string UseTypeCatalog {
            get {
                return ResourceManager.GetString("UseTypeCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VABI elements files (Xml files).
        /// </summary>
        public static string VabiElementsFileFormat {
            get {
                return ResourceManager.GetString("VabiElementsFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Craft.
        /// </summary>
        public static string Vakgebied {
            get {
                return ResourceManager.GetString("Vakgebied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validation error.
        /// </summary>
        public static string ValidationError {
            get {
                return ResourceManager.GetString("ValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some connectors in this circuit aren&apos;t connected with another connector.
        /// </summary>
        public static string ValidationErrorsInCircuit {
            get {
                return ResourceManager.GetString("ValidationErrorsInCircuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validation resulted in some errors, double click to get a better view.
        /// </summary>
        public static string ValidationResultedInError {
            get {
                return ResourceManager.GetString("ValidationResultedInError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string ValueHeader {
            get {
                return ResourceManager.GetString("ValueHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value is greater than 65000.
        /// </summary>
        public static string ValueIsLargerThanValue {
            get {
                return ResourceManager.GetString("ValueIsLargerThanValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value is smaller than 0 and not allowed.
        /// </summary>
        public static string ValueIsSmallerThanValueNotAllowed {
            get {
                return ResourceManager.GetString("ValueIsSmallerThanValueNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value must be numeric.
        /// </summary>
        public static string ValuMustBeNumeric {
            get {
                return ResourceManager.GetString("ValuMustBeNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical offset.
        /// </summary>
        public static string Vertical_offset {
            get {
                return ResourceManager.GetString("Vertical_offset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verticale connectoren alleen.
        /// </summary>
        public static string VerticalConnectorsOnly {
            get {
                return ResourceManager.GetString("VerticalConnectorsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alleen verticale connectoren meenemen met richtingsvector.
        /// </summary>
        public static string VerticalConnectorsOnlyTooltip {
            get {
                return ResourceManager.GetString("VerticalConnectorsOnlyTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verwijderd.
        /// </summary>
        public static string Verwijderd {
            get {
                return ResourceManager.GetString("Verwijderd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        public static string ViewAspects_Back {
            get {
                return ResourceManager.GetString("ViewAspects_Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Front.
        /// </summary>
        public static string ViewAspects_Front {
            get {
                return ResourceManager.GetString("ViewAspects_Front", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Side left.
        /// </summary>
        public static string ViewAspects_SideL {
            get {
                return ResourceManager.GetString("ViewAspects_SideL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Side right.
        /// </summary>
        public static string ViewAspects_SideR {
            get {
                return ResourceManager.GetString("ViewAspects_SideR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View definition.
        /// </summary>
        public static string ViewDefinition {
            get {
                return ResourceManager.GetString("ViewDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View filter.
        /// </summary>
        public static string ViewFilter {
            get {
                return ResourceManager.GetString("ViewFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View has not active work plane.
        /// </summary>
        public static string ViewHasNoActiveWorkplane {
            get {
                return ResourceManager.GetString("ViewHasNoActiveWorkplane", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cutting plane at bottom.
        /// </summary>
        public static string ViewIntersection_CutB {
            get {
                return ResourceManager.GetString("ViewIntersection_CutB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut plane at the front.
        /// </summary>
        public static string ViewIntersection_CutF {
            get {
                return ResourceManager.GetString("ViewIntersection_CutF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cutting plane at the left.
        /// </summary>
        public static string ViewIntersection_CutL {
            get {
                return ResourceManager.GetString("ViewIntersection_CutL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cutting plane at right.
        /// </summary>
        public static string ViewIntersection_CutR {
            get {
                return ResourceManager.GetString("ViewIntersection_CutR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View is marked as up to date.
        /// </summary>
        public static string ViewIsMarkedUpToDate {
            get {
                return ResourceManager.GetString("ViewIsMarkedUpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View list.
        /// </summary>
        public static string ViewList {
            get {
                return ResourceManager.GetString("ViewList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the possible syntax. It&apos;s also possible to use the wiki button.
        ///Optional: Allow multiple lines in syntax by using /r/n. It&apos;s multiple lines in webservice and multiple columns in schedule.
        ///It&apos;s possible to supply a property within the syntax {prop1, prop2}.
        ///
        ///For example &apos;{KoppelFamilie}_{Type}_{KvS} /r/n {ItemSysteem.Type}&apos;.
        ///
        ///Note: Check syntax statement by clicking &quot;Show example&quot;. [rest of string was truncated]&quot;;.
        /// </summary>
        public static string ViewNameSyntax {
            get {
                return ResourceManager.GetString("ViewNameSyntax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View parameter.
        /// </summary>
        public static string ViewParameter {
            get {
                return ResourceManager.GetString("ViewParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View parameter inclusions.
        /// </summary>
        public static string ViewParameterInclusions {
            get {
                return ResourceManager.GetString("ViewParameterInclusions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase.
        /// </summary>
        public static string ViewPhase {
            get {
                return ResourceManager.GetString("ViewPhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string ViewPort {
            get {
                return ResourceManager.GetString("ViewPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View properties.
        /// </summary>
        public static string ViewProperties {
            get {
                return ResourceManager.GetString("ViewProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Views.
        /// </summary>
        public static string Views {
            get {
                return ResourceManager.GetString("Views", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Viewset horizontal offset.
        /// </summary>
        public static string ViewsetHorizontalOffset {
            get {
                return ResourceManager.GetString("ViewsetHorizontalOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Viewset vertical offset.
        /// </summary>
        public static string ViewsetVerticalOffset {
            get {
                return ResourceManager.GetString("ViewsetVerticalOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View type.
        /// </summary>
        public static string ViewType {
            get {
                return ResourceManager.GetString("ViewType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View variable.
        /// </summary>
        public static string ViewVariable {
            get {
                return ResourceManager.GetString("ViewVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visibility.
        /// </summary>
        public static string Visibility {
            get {
                return ResourceManager.GetString("Visibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre selected.
        /// </summary>
        public static string Voorselectie {
            get {
                return ResourceManager.GetString("Voorselectie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress.
        /// </summary>
        public static string Voortgang {
            get {
                return ResourceManager.GetString("Voortgang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search progress.
        /// </summary>
        public static string VoortgangZoeken {
            get {
                return ResourceManager.GetString("VoortgangZoeken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap wait {
            get {
                object obj = ResourceManager.GetObject("wait", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wall.
        /// </summary>
        public static string Wall {
            get {
                return ResourceManager.GetString("Wall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wall with no direction.
        /// </summary>
        public static string WallDirectionNotFound {
            get {
                return ResourceManager.GetString("WallDirectionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wall without face.
        /// </summary>
        public static string WallFaceNotFound {
            get {
                return ResourceManager.GetString("WallFaceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fire resistance.
        /// </summary>
        public static string WandBrandwerendheidParameter {
            get {
                return ResourceManager.GetString("WandBrandwerendheidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wall category.
        /// </summary>
        public static string WandCategorie {
            get {
                return ResourceManager.GetString("WandCategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wall material.
        /// </summary>
        public static string WandMateriaal {
            get {
                return ResourceManager.GetString("WandMateriaal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wall type.
        /// </summary>
        public static string WandType {
            get {
                return ResourceManager.GetString("WandType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning you are going to modify {0} items, this may take a while, and continue?.
        /// </summary>
        public static string WarnModifyXItemsTakeLongTime {
            get {
                return ResourceManager.GetString("WarnModifyXItemsTakeLongTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WCD.
        /// </summary>
        public static string WCD {
            get {
                return ResourceManager.GetString("WCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weight.
        /// </summary>
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depth (mm).
        /// </summary>
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width 1.
        /// </summary>
        public static string Width_1 {
            get {
                return ResourceManager.GetString("Width_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width 2.
        /// </summary>
        public static string Width_2 {
            get {
                return ResourceManager.GetString("Width_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width (mm).
        /// </summary>
        public static string Width_plates {
            get {
                return ResourceManager.GetString("Width_plates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection on the first snap is not exceptable.
        /// </summary>
        public static string WidthDirectionZero {
            get {
                return ResourceManager.GetString("WidthDirectionZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection should be perpendicular.
        /// </summary>
        public static string WidthNotPerpendicular {
            get {
                return ResourceManager.GetString("WidthNotPerpendicular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width (W).
        /// </summary>
        public static string WidthShort {
            get {
                return ResourceManager.GetString("WidthShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to with different search keys.
        /// </summary>
        public static string WithDifferentSearchKeys {
            get {
                return ResourceManager.GetString("WithDifferentSearchKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Without stored pre rotations.
        /// </summary>
        public static string WithoutStoredPreRotations {
            get {
                return ResourceManager.GetString("WithoutStoredPreRotations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to With stored pre rotations.
        /// </summary>
        public static string WithStoredPreRotations {
            get {
                return ResourceManager.GetString("WithStoredPreRotations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select an element and start updating product from Object Catalogus towards Revit types..
        /// </summary>
        public static string workflowExplanation {
            get {
                return ResourceManager.GetString("workflowExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item.
        /// </summary>
        public static string xmlItemHeader {
            get {
                return ResourceManager.GetString("xmlItemHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items.
        /// </summary>
        public static string xmlItemsHeader {
            get {
                return ResourceManager.GetString("xmlItemsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string xmlNameAttribute {
            get {
                return ResourceManager.GetString("xmlNameAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string xmlPropertiesHeader {
            get {
                return ResourceManager.GetString("xmlPropertiesHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property.
        /// </summary>
        public static string xmlPropertyHeader {
            get {
                return ResourceManager.GetString("xmlPropertyHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting.
        /// </summary>
        public static string xmlSettingHeader {
            get {
                return ResourceManager.GetString("xmlSettingHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YMV K12.
        /// </summary>
        public static string YmvK12 {
            get {
                return ResourceManager.GetString("YmvK12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YMV K15.
        /// </summary>
        public static string YmvK15 {
            get {
                return ResourceManager.GetString("YmvK15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom to selection.
        /// </summary>
        public static string ZoomToSelection {
            get {
                return ResourceManager.GetString("ZoomToSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom to selection (one by one).
        /// </summary>
        public static string ZoomToSelection1By1 {
            get {
                return ResourceManager.GetString("ZoomToSelection1By1", resourceCulture);
            }
        }
    }
}
