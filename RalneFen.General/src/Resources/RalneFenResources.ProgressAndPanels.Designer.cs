namespace RalneFen.General.Resources {
    /// <summary>
    ///   Een sterk getypeerde resourceklasse, bedoeld voor het opzoeken van gelokaliseerde tekenreeksen enzovoort.
    /// </summary>
    // Deze klasse is door de klasse StronglyTypedResourceBuilder automatisch gegenereerd
    // met behulp van een hulpprogramma als ResGen of Visual Studio.
    // Als u een lid wilt toevoegen of verwijderen, bewerkt u het .ResX-bestand en voert u ResGen uit
    // met de optie /str, of u maakt het project opnieuw met Visual Studio.
    public partial class RalneFenResources {
        
        public static string NoMatchingDimensions {
            get {
                return ResourceManager.GetString("NoMatchingDimensions", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NonePlaceHolder {
            get {
                return ResourceManager.GetString("NonePlaceHolder", resourceCulture);
            }
        }

        public static string NoOriginFamilyInView {
            get {
                return ResourceManager.GetString("NoOriginFamilyInView", resourceCulture);
            }
        }
        
        public static string NoOriginSetForTemplate {
            get {
                return ResourceManager.GetString("NoOriginSetForTemplate", resourceCulture);
            }
        }
        
        public static string NoParametersSelectedForProcessing {
            get {
                return ResourceManager.GetString("NoParametersSelectedForProcessing", resourceCulture);
            }
        }
        
        public static string NoPartDefinition {
            get {
                return ResourceManager.GetString("NoPartDefinition", resourceCulture);
            }
        }
        
        public static string NoPartSelected {
            get {
                return ResourceManager.GetString("NoPartSelected", resourceCulture);
            }
        }
        
        public static string NoPipeSelected {
            get {
                return ResourceManager.GetString("NoPipeSelected", resourceCulture);
            }
        }
        
        public static string NoPipeSystemForPipeType {
            get {
                return ResourceManager.GetString("NoPipeSystemForPipeType", resourceCulture);
            }
        }
        
        public static string NoPort {
            get {
                return ResourceManager.GetString("NoPort", resourceCulture);
            }
        }
        
        public static string NoReferencePlane {
            get {
                return ResourceManager.GetString("NoReferencePlane", resourceCulture);
            }
        }
        
        public static string NoResult {
            get {
                return ResourceManager.GetString("NoResult", resourceCulture);
            }
        }
        
        public static string NoSelection {
            get {
                return ResourceManager.GetString("NoSelection", resourceCulture);
            }
        }
        
        public static string NoSelectionToWorkWith {
            get {
                return ResourceManager.GetString("NoSelectionToWorkWith", resourceCulture);
            }
        }
        
        public static string NoSheet {
            get {
                return ResourceManager.GetString("NoSheet", resourceCulture);
            }
        }
        
        public static string NoSlope {
            get {
                return ResourceManager.GetString("NoSlope", resourceCulture);
            }
        }

        public static string NoSlopeFromRotationPoint {
            get {
                return ResourceManager.GetString("NoSlopeFromRotationPoint", resourceCulture);
            }
        }

        public static string NoSolutionFound {
            get {
                return ResourceManager.GetString("NoSolutionFound", resourceCulture);
            }
        }
        
        public static string NoStartPointFoundInSelectionError {
            get {
                return ResourceManager.GetString("NoStartPointFoundInSelectionError", resourceCulture);
            }
        }
        
        public static string NoStartPointMultipleOpenConnectorsInSelectionError {
            get {
                return ResourceManager.GetString("NoStartPointMultipleOpenConnectorsInSelectionError", resourceCulture);
            }
        }
        
        public static string Not {
            get {
                return ResourceManager.GetString("Not", resourceCulture);
            }
        }
        
        public static string NotAllConnectorsHavePipesConnected {
            get {
                return ResourceManager.GetString("NotAllConnectorsHavePipesConnected", resourceCulture);
            }
        }
        
        public static string NotANumber {
            get {
                return ResourceManager.GetString("NotANumber", resourceCulture);
            }
        }
        
        public static string NotCalculated {
            get {
                return ResourceManager.GetString("NotCalculated", resourceCulture);
            }
        }
        
        public static string Notification {
            get {
                return ResourceManager.GetString("Notification", resourceCulture);
            }
        }
        
        public static string NotParallel {
            get {
                return ResourceManager.GetString("NotParallel", resourceCulture);
            }
        }
        
        public static string NoUnmappedFamilies {
            get {
                return ResourceManager.GetString("NoUnmappedFamilies", resourceCulture);
            }
        }
        
        public static string NoValidCouplingsInProject {
            get {
                return ResourceManager.GetString("NoValidCouplingsInProject", resourceCulture);
            }
        }
        
        public static string NoValidItemsToProcess {
            get {
                return ResourceManager.GetString("NoValidItemsToProcess", resourceCulture);
            }
        }
        
        public static string NoValueForLike {
            get {
                return ResourceManager.GetString("NoValueForLike", resourceCulture);
            }
        }
        
        public static string NoViewDefinitionsToCreate {
            get {
                return ResourceManager.GetString("NoViewDefinitionsToCreate", resourceCulture);
            }
        }
        
        public static string NoViewOfViewFamilyTypeInProject {
            get {
                return ResourceManager.GetString("NoViewOfViewFamilyTypeInProject", resourceCulture);
            }
        }
        
        public static string NoViewsCreated {
            get {
                return ResourceManager.GetString("NoViewsCreated", resourceCulture);
            }
        }
        
        public static string NoViewTemplates {
            get {
                return ResourceManager.GetString("NoViewTemplates", resourceCulture);
            }
        }
        
        public static string NoWallMEPElementIntersection {
            get {
                return ResourceManager.GetString("NoWallMEPElementIntersection", resourceCulture);
            }
        }
        
        public static string NoWriteAccessTo {
            get {
                return ResourceManager.GetString("NoWriteAccessTo", resourceCulture);
            }
        }

        public static string NumberOfCreatedItems {
            get {
                return ResourceManager.GetString("NumberOfCreatedItems", resourceCulture);
            }
        }

        public static string NumberOfDeletedItems {
            get {
                return ResourceManager.GetString("NumberOfDeletedItems", resourceCulture);
            }
        }

        public static string NumberOfFailedSheets {
            get {
                return ResourceManager.GetString("NumberOfFailedSheets", resourceCulture);
            }
        }
        
        public static string NumberOfObsoleteItems {
            get {
                return ResourceManager.GetString("NumberOfObsoleteItems", resourceCulture);
            }
        }
        
        public static string NumberOfSteps {
            get {
                return ResourceManager.GetString("NumberOfSteps", resourceCulture);
            }
        }
        
        public static string NumberOfToReviseItems {
            get {
                return ResourceManager.GetString("NumberOfToReviseItems", resourceCulture);
            }
        }
        
        public static string NumberOfUnchangedItems {
            get {
                return ResourceManager.GetString("NumberOfUnchangedItems", resourceCulture);
            }
        }
        
        public static string NumberShort {
            get {
                return ResourceManager.GetString("NumberShort", resourceCulture);
            }
        }
        
        public static string NumberSyntax {
            get {
                return ResourceManager.GetString("NumberSyntax", resourceCulture);
            }
        }
        
        public static string NumCouplingsAdded {
            get {
                return ResourceManager.GetString("NumCouplingsAdded", resourceCulture);
            }
        }
        
        public static string NumCouplingsReplaced {
            get {
                return ResourceManager.GetString("NumCouplingsReplaced", resourceCulture);
            }
        }
        
        public static string NumElementsInSolution {
            get {
                return ResourceManager.GetString("NumElementsInSolution", resourceCulture);
            }
        }
        
        public static string NumElementsUsedAndIgnored {
            get {
                return ResourceManager.GetString("NumElementsUsedAndIgnored", resourceCulture);
            }
        }
        
        public static string Numeric {
            get {
                return ResourceManager.GetString("Numeric", resourceCulture);
            }
        }
        
        public static string NumFamilyTypesLoaded {
            get {
                return ResourceManager.GetString("NumFamilyTypesLoaded", resourceCulture);
            }
        }
        
        public static string NumFamilyTypesNotLoaded {
            get {
                return ResourceManager.GetString("NumFamilyTypesNotLoaded", resourceCulture);
            }
        }
        
        public static string NumItems {
            get {
                return ResourceManager.GetString("NumItems", resourceCulture);
            }
        }
        
        public static string NumItems2Change {
            get {
                return ResourceManager.GetString("NumItems2Change", resourceCulture);
            }
        }
        
        public static string NumItemsReplaced {
            get {
                return ResourceManager.GetString("NumItemsReplaced", resourceCulture);
            }
        }
        
        public static string Nummer {
            get {
                return ResourceManager.GetString("Nummer", resourceCulture);
            }
        }
        
        public static string NummerPrefix {
            get {
                return ResourceManager.GetString("NummerPrefix", resourceCulture);
            }
        }
        
        public static string Oblique {
            get {
                return ResourceManager.GetString("Oblique", resourceCulture);
            }
        }
        
        public static string Offset {
            get {
                return ResourceManager.GetString("Offset", resourceCulture);
            }
        }
        
        public static string Offset_bottom {
            get {
                return ResourceManager.GetString("Offset_bottom", resourceCulture);
            }
        }
        
        public static string Offset_horizontal {
            get {
                return ResourceManager.GetString("Offset_horizontal", resourceCulture);
            }
        }
        
        public static string Offset_vertical {
            get {
                return ResourceManager.GetString("Offset_vertical", resourceCulture);
            }
        }
        
        public static string Offset1 {
            get {
                return ResourceManager.GetString("Offset1", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string OK1 {
            get {
                return ResourceManager.GetString("OK1", resourceCulture);
            }
        }
        
        public static string Older {
            get {
                return ResourceManager.GetString("Older", resourceCulture);
            }
        }
        
        public static string Only1ViewAllowed {
            get {
                return ResourceManager.GetString("Only1ViewAllowed", resourceCulture);
            }
        }
        
        public static string OnlySupport2018Up {
            get {
                return ResourceManager.GetString("OnlySupport2018Up", resourceCulture);
            }
        }
        
        public static string OpenConnectors {
            get {
                return ResourceManager.GetString("OpenConnectors", resourceCulture);
            }
        }
        
        public static string OpeningActions {
            get {
                return ResourceManager.GetString("OpeningActions", resourceCulture);
            }
        }
        
        public static string OpenWorksets {
            get {
                return ResourceManager.GetString("OpenWorksets", resourceCulture);
            }
        }
        
        public static string OperationWillCompleteInNminutes {
            get {
                return ResourceManager.GetString("OperationWillCompleteInNminutes", resourceCulture);
            }
        }
        
        public static string OperationWillCompleteInNseconds {
            get {
                return ResourceManager.GetString("OperationWillCompleteInNseconds", resourceCulture);
            }
        }
        
        public static string optBySection {
            get {
                return ResourceManager.GetString("optBySection", resourceCulture);
            }
        }
        
        public static string optDivided {
            get {
                return ResourceManager.GetString("optDivided", resourceCulture);
            }
        }
        
        public static string OptionActiveView {
            get {
                return ResourceManager.GetString("OptionActiveView", resourceCulture);
            }
        }
        
        public static string OptionAll {
            get {
                return ResourceManager.GetString("OptionAll", resourceCulture);
            }
        }
        
        public static string OptionModel {
            get {
                return ResourceManager.GetString("OptionModel", resourceCulture);
            }
        }
        
        public static string OptionNotPublish {
            get {
                return ResourceManager.GetString("OptionNotPublish", resourceCulture);
            }
        }
        
        public static string OptionPublish {
            get {
                return ResourceManager.GetString("OptionPublish", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string OptionSetNameAlreadyExistsReenterName {
            get {
                return ResourceManager.GetString("OptionSetNameAlreadyExistsReenterName", resourceCulture);
            }
        }
        
        public static string optLeft {
            get {
                return ResourceManager.GetString("optLeft", resourceCulture);
            }
        }
        
        public static string optRight {
            get {
                return ResourceManager.GetString("optRight", resourceCulture);
            }
        }
        
        public static string optVertical {
            get {
                return ResourceManager.GetString("optVertical", resourceCulture);
            }
        }
        
        public static string OrdinateOrigin {
            get {
                return ResourceManager.GetString("OrdinateOrigin", resourceCulture);
            }
        }
        
        public static string OrginalGroupMissingNewOneWithSameName {
            get {
                return ResourceManager.GetString("OrginalGroupMissingNewOneWithSameName", resourceCulture);
            }
        }
        
        public static string OriginalName {
            get {
                return ResourceManager.GetString("OriginalName", resourceCulture);
            }
        }
        
        public static string OriginalNameWas {
            get {
                return ResourceManager.GetString("OriginalNameWas", resourceCulture);
            }
        }
        
        public static string OriginFamilyNotInProject {
            get {
                return ResourceManager.GetString("OriginFamilyNotInProject", resourceCulture);
            }
        }
        
        public static string OriginHasNoValidReferences {
            get {
                return ResourceManager.GetString("OriginHasNoValidReferences", resourceCulture);
            }
        }
        
        public static string Orthogonal {
            get {
                return ResourceManager.GetString("Orthogonal", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string OverwriteAllStandards {
            get {
                return ResourceManager.GetString("OverwriteAllStandards", resourceCulture);
            }
        }
        
        public static string OverwriteAllStandardsAndKeys {
            get {
                return ResourceManager.GetString("OverwriteAllStandardsAndKeys", resourceCulture);
            }
        }
        
        public static string OverwriteDestinationOptionSets {
            get {
                return ResourceManager.GetString("OverwriteDestinationOptionSets", resourceCulture);
            }
        }
        
        public static string OverwriteExistingProductData {
            get {
                return ResourceManager.GetString("OverwriteExistingProductData", resourceCulture);
            }
        }
        
        public static string OverwriteExistingTypes {
            get {
                return ResourceManager.GetString("OverwriteExistingTypes", resourceCulture);
            }
        }
        
        public static string OverwriteFamilyAndRemoveMissingTypes {
            get {
                return ResourceManager.GetString("OverwriteFamilyAndRemoveMissingTypes", resourceCulture);
            }
        }
        
        public static string OverwriteFamilyAndTypes {
            get {
                return ResourceManager.GetString("OverwriteFamilyAndTypes", resourceCulture);
            }
        }
        
        public static string OverwriteGroup {
            get {
                return ResourceManager.GetString("OverwriteGroup", resourceCulture);
            }
        }
        
        public static string OverwriterForChangedElements {
            get {
                return ResourceManager.GetString("OverwriterForChangedElements", resourceCulture);
            }
        }
        
        public static string PanelBuildingBlocks {
            get {
                return ResourceManager.GetString("PanelBuildingBlocks", resourceCulture);
            }
        }
        
        public static string PanelGalritraTools {
            get {
                return ResourceManager.GetString("PanelGalritraTools", resourceCulture);
            }
        }
        
        public static string PanelContent {
            get {
                return ResourceManager.GetString("PanelContent", resourceCulture);
            }
        }
        
        public static string PanelCreateBM {
            get {
                return ResourceManager.GetString("PanelCreateBM", resourceCulture);
            }
        }
        
        public static string PanelCreateEM {
            get {
                return ResourceManager.GetString("PanelCreateEM", resourceCulture);
            }
        }
        
        public static string PanelCreateMM {
            get {
                return ResourceManager.GetString("PanelCreateMM", resourceCulture);
            }
        }
        
        public static string PanelMain {
            get {
                return ResourceManager.GetString("PanelMain", resourceCulture);
            }
        }
        
        public static string PanelManage {
            get {
                return ResourceManager.GetString("PanelManage", resourceCulture);
            }
        }
        
        public static string PanelManagement {
            get {
                return ResourceManager.GetString("PanelManagement", resourceCulture);
            }
        }
        
        public static string PanelModify {
            get {
                return ResourceManager.GetString("PanelModify", resourceCulture);
            }
        }
        
        public static string PanelName {
            get {
                return ResourceManager.GetString("PanelName", resourceCulture);
            }
        }
        
        public static string PanelProductivity {
            get {
                return ResourceManager.GetString("PanelProductivity", resourceCulture);
            }
        }
        
        public static string PanelProject {
            get {
                return ResourceManager.GetString("PanelProject", resourceCulture);
            }
        }
        
        public static string PanelSearch {
            get {
                return ResourceManager.GetString("PanelSearch", resourceCulture);
            }
        }
        
        public static string PanelShare {
            get {
                return ResourceManager.GetString("PanelShare", resourceCulture);
            }
        }
        
        public static string PanelStartCode {
            get {
                return ResourceManager.GetString("PanelStartCode", resourceCulture);
            }
        }
        
        public static string PanelTools {
            get {
                return ResourceManager.GetString("PanelTools", resourceCulture);
            }
        }
        
        public static string PanelVault {
            get {
                return ResourceManager.GetString("PanelVault", resourceCulture);
            }
        }
        
        public static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        public static string ParameterMapping {
            get {
                return ResourceManager.GetString("ParameterMapping", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string ParametersAdded {
            get {
                return ResourceManager.GetString("ParametersAdded", resourceCulture);
            }
        }
        
        public static string ParametersLinked {
            get {
                return ResourceManager.GetString("ParametersLinked", resourceCulture);
            }
        }
        
        public static string PathNotFound {
            get {
                return ResourceManager.GetString("PathNotFound", resourceCulture);
            }
        }
        
        public static string Patterns {
            get {
                return ResourceManager.GetString("Patterns", resourceCulture);
            }
        }
        
        public static string PD_SheetSize {
            get {
                return ResourceManager.GetString("PD_SheetSize", resourceCulture);
            }
        }
        
        public static string Peilmaat {
            get {
                return ResourceManager.GetString("Peilmaat", resourceCulture);
            }
        }
        
        public static string PeilmaatParameter {
            get {
                return ResourceManager.GetString("PeilmaatParameter", resourceCulture);
            }
        }
        
        public static string PickAllConnectorDimensions {
            get {
                return ResourceManager.GetString("PickAllConnectorDimensions", resourceCulture);
            }
        }
        
        public static string PickConnectorDimensions {
            get {
                return ResourceManager.GetString("PickConnectorDimensions", resourceCulture);
            }
        }
        
        public static string PipeAndDuctNeededInModel {
            get {
                return ResourceManager.GetString("PipeAndDuctNeededInModel", resourceCulture);
            }
        }
        
        public static string PipeConnector {
            get {
                return ResourceManager.GetString("PipeConnector", resourceCulture);
            }
        }
        
        public static string PipeDefinitions {
            get {
                return ResourceManager.GetString("PipeDefinitions", resourceCulture);
            }
        }
        
        public static string PipesAndOrDucts {
            get {
                return ResourceManager.GetString("PipesAndOrDucts", resourceCulture);
            }
        }
        
        public static string PipesDuctsCableTrays {
            get {
                return ResourceManager.GetString("PipesDuctsCableTrays", resourceCulture);
            }
        }
        
        public static string PipeSystems {
            get {
                return ResourceManager.GetString("PipeSystems", resourceCulture);
            }
        }
        
        public static string PipeType {
            get {
                return ResourceManager.GetString("PipeType", resourceCulture);
            }
        }
        
        public static string PipeTypeCreated {
            get {
                return ResourceManager.GetString("PipeTypeCreated", resourceCulture);
            }
        }
        
        public static string PipeTypeGenerationFailed {
            get {
                return ResourceManager.GetString("PipeTypeGenerationFailed", resourceCulture);
            }
        }
        
        public static string PipingLinear {
            get {
                return ResourceManager.GetString("PipingLinear", resourceCulture);
            }
        }
        
        public static string PlaatsenBijwerken {
            get {
                return ResourceManager.GetString("PlaatsenBijwerken", resourceCulture);
            }
        }
        
        public static string PlaceDimensionsOutsideBounds {
            get {
                return ResourceManager.GetString("PlaceDimensionsOutsideBounds", resourceCulture);
            }
        }
        
        public static string PlaceDimensionsOutsideBoundsTooltip {
            get {
                return ResourceManager.GetString("PlaceDimensionsOutsideBoundsTooltip", resourceCulture);
            }
        }
        
        public static string PlacementError {
            get {
                return ResourceManager.GetString("PlacementError", resourceCulture);
            }
        }
        
        public static string PlafondLevel_CutD {
            get {
                return ResourceManager.GetString("PlafondLevel_CutD", resourceCulture);
            }
        }
        
        public static string PlafondLevel_Top {
            get {
                return ResourceManager.GetString("PlafondLevel_Top", resourceCulture);
            }
        }
        
        public static string PlateOffset {
            get {
                return ResourceManager.GetString("PlateOffset", resourceCulture);
            }
        }
        
        public static string PlattegrondLevel_Bottom {
            get {
                return ResourceManager.GetString("PlattegrondLevel_Bottom", resourceCulture);
            }
        }
        
        public static string PlattegrondLevel_CutU {
            get {
                return ResourceManager.GetString("PlattegrondLevel_CutU", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap PointerHS {
            get {
                object obj = ResourceManager.GetObject("PointerHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PositionAnnotation {
            get {
                return ResourceManager.GetString("PositionAnnotation", resourceCulture);
            }
        }
        
        public static string PositiveSlope {
            get {
                return ResourceManager.GetString("PositiveSlope", resourceCulture);
            }
        }
        
        public static string PositiveSlopeInMM {
            get {
                return ResourceManager.GetString("PositiveSlopeInMM", resourceCulture);
            }
        }
        
        public static string PositiveSlopeInMMPerMFromRotationPoint {
            get {
                return ResourceManager.GetString("PositiveSlopeInMMPerMFromRotationPoint", resourceCulture);
            }
        }
        
        public static string PossibleErrorsConnecting {
            get {
                return ResourceManager.GetString("PossibleErrorsConnecting", resourceCulture);
            }
        }
        
        public static string PosXY {
            get {
                return ResourceManager.GetString("PosXY", resourceCulture);
            }
        }
        
        public static string powersupply {
            get {
                return ResourceManager.GetString("powersupply", resourceCulture);
            }
        }
        
        public static string PRBack {
            get {
                return ResourceManager.GetString("PRBack", resourceCulture);
            }
        }
        
        public static string PRBottom {
            get {
                return ResourceManager.GetString("PRBottom", resourceCulture);
            }
        }
        
        public static string PRCutB {
            get {
                return ResourceManager.GetString("PRCutB", resourceCulture);
            }
        }
        
        public static string PRCutD {
            get {
                return ResourceManager.GetString("PRCutD", resourceCulture);
            }
        }
        
        public static string PRCutF {
            get {
                return ResourceManager.GetString("PRCutF", resourceCulture);
            }
        }
        
        public static string PRCutL {
            get {
                return ResourceManager.GetString("PRCutL", resourceCulture);
            }
        }
        
        public static string PRCutR {
            get {
                return ResourceManager.GetString("PRCutR", resourceCulture);
            }
        }
        
        public static string PRCutU {
            get {
                return ResourceManager.GetString("PRCutU", resourceCulture);
            }
        }
        
        public static string PrefabNumber {
            get {
                return ResourceManager.GetString("PrefabNumber", resourceCulture);
            }
        }
        
        public static string PrefabPositionNumber {
            get {
                return ResourceManager.GetString("PrefabPositionNumber", resourceCulture);
            }
        }
        
        public static string PrepareRequest {
            get {
                return ResourceManager.GetString("PrepareRequest", resourceCulture);
            }
        }
        
        public static string PreparingSheetData {
            get {
                return ResourceManager.GetString("PreparingSheetData", resourceCulture);
            }
        }
        
        public static string PRFront {
            get {
                return ResourceManager.GetString("PRFront", resourceCulture);
            }
        }
        
        public static string prmApparentLoad {
            get {
                return ResourceManager.GetString("prmApparentLoad", resourceCulture);
            }
        }
        
        public static string prmConnectorDescription {
            get {
                return ResourceManager.GetString("prmConnectorDescription", resourceCulture);
            }
        }
        
        public static string prmDemandFactor {
            get {
                return ResourceManager.GetString("prmDemandFactor", resourceCulture);
            }
        }
        
        public static string prmLoadClassification {
            get {
                return ResourceManager.GetString("prmLoadClassification", resourceCulture);
            }
        }
        
        public static string PRMultiPlaceHolder {
            get {
                return ResourceManager.GetString("PRMultiPlaceHolder", resourceCulture);
            }
        }
        
        public static string PRNone {
            get {
                return ResourceManager.GetString("PRNone", resourceCulture);
            }
        }
        
        public static string ProceedStatusUpdate {
            get {
                return ResourceManager.GetString("ProceedStatusUpdate", resourceCulture);
            }
        }
        
        public static string Processed {
            get {
                return ResourceManager.GetString("Processed", resourceCulture);
            }
        }
        
        public static string ProcessedOpening {
            get {
                return ResourceManager.GetString("ProcessedOpening", resourceCulture);
            }
        }
        
        public static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        public static string ProcessingItemXofY {
            get {
                return ResourceManager.GetString("ProcessingItemXofY", resourceCulture);
            }
        }
        
        public static string ProcessingNonParameteric {
            get {
                return ResourceManager.GetString("ProcessingNonParameteric", resourceCulture);
            }
        }
        
        public static string ProcessingSelectionXofY {
            get {
                return ResourceManager.GetString("ProcessingSelectionXofY", resourceCulture);
            }
        }
        
        public static string ProcessingXItems {
            get {
                return ResourceManager.GetString("ProcessingXItems", resourceCulture);
            }
        }
        
        public static string ProcessRequest {
            get {
                return ResourceManager.GetString("ProcessRequest", resourceCulture);
            }
        }
        
        public static string ProcessStatus {
            get {
                return ResourceManager.GetString("ProcessStatus", resourceCulture);
            }
        }
        
        public static string Product {
            get {
                return ResourceManager.GetString("Product", resourceCulture);
            }
        }
        
        public static string ProductAlreadyExistsInLib {
            get {
                return ResourceManager.GetString("ProductAlreadyExistsInLib", resourceCulture);
            }
        }
        
        public static string ProductInfo {
            get {
                return ResourceManager.GetString("ProductInfo", resourceCulture);
            }
        }
        
        public static string Productivity {
            get {
                return ResourceManager.GetString("Productivity", resourceCulture);
            }
        }
        
        public static string ProgressAddingFormulas {
            get {
                return ResourceManager.GetString("ProgressAddingFormulas", resourceCulture);
            }
        }
        
        public static string ProgressAddParameters {
            get {
                return ResourceManager.GetString("ProgressAddParameters", resourceCulture);
            }
        }
        
        public static string ProgressAnalyzing {
            get {
                return ResourceManager.GetString("ProgressAnalyzing", resourceCulture);
            }
        }
        
        public static string ProgressAnalyzingProject {
            get {
                return ResourceManager.GetString("ProgressAnalyzingProject", resourceCulture);
            }
        }
        
        public static string ProgressCategories {
            get {
                return ResourceManager.GetString("ProgressCategories", resourceCulture);
            }
        }
        
        public static string ProgressCheckingConsistency {
            get {
                return ResourceManager.GetString("ProgressCheckingConsistency", resourceCulture);
            }
        }
        
        public static string ProgressCheckingParameterGroups {
            get {
                return ResourceManager.GetString("ProgressCheckingParameterGroups", resourceCulture);
            }
        }
        
        public static string ProgressCodingElements {
            get {
                return ResourceManager.GetString("ProgressCodingElements", resourceCulture);
            }
        }
        
        public static string ProgressCompletedPage {
            get {
                return ResourceManager.GetString("ProgressCompletedPage", resourceCulture);
            }
        }
        
        public static string ProgressConsistency {
            get {
                return ResourceManager.GetString("ProgressConsistency", resourceCulture);
            }
        }
        
        public static string ProgressConvertingFamilies {
            get {
                return ResourceManager.GetString("ProgressConvertingFamilies", resourceCulture);
            }
        }
        
        public static string ProgressCreateSheets {
            get {
                return ResourceManager.GetString("ProgressCreateSheets", resourceCulture);
            }
        }
        
        public static string ProgressCreatingPipeType {
            get {
                return ResourceManager.GetString("ProgressCreatingPipeType", resourceCulture);
            }
        }
        
        public static string ProgressDownloadFamily {
            get {
                return ResourceManager.GetString("ProgressDownloadFamily", resourceCulture);
            }
        }
        
        public static string ProgressExecutingCheck {
            get {
                return ResourceManager.GetString("ProgressExecutingCheck", resourceCulture);
            }
        }
        
        public static string ProgressExportingDWF {
            get {
                return ResourceManager.GetString("ProgressExportingDWF", resourceCulture);
            }
        }
        
        public static string ProgressExportinggbXML {
            get {
                return ResourceManager.GetString("ProgressExportinggbXML", resourceCulture);
            }
        }
        
        public static string ProgressFamilies {
            get {
                return ResourceManager.GetString("ProgressFamilies", resourceCulture);
            }
        }
        
        public static string ProgressGettingFamilies {
            get {
                return ResourceManager.GetString("ProgressGettingFamilies", resourceCulture);
            }
        }
        
        public static string ProgressGettingFamiliesOfRuleSets {
            get {
                return ResourceManager.GetString("ProgressGettingFamiliesOfRuleSets", resourceCulture);
            }
        }
        
        public static string ProgressGettingFamilyData {
            get {
                return ResourceManager.GetString("ProgressGettingFamilyData", resourceCulture);
            }
        }
        
        public static string ProgressGettingFamilyParameters {
            get {
                return ResourceManager.GetString("ProgressGettingFamilyParameters", resourceCulture);
            }
        }
        
        public static string ProgressGettingInstances {
            get {
                return ResourceManager.GetString("ProgressGettingInstances", resourceCulture);
            }
        }
        
        public static string ProgressGettingModelData {
            get {
                return ResourceManager.GetString("ProgressGettingModelData", resourceCulture);
            }
        }
        
        public static string ProgressGettingRuleSets {
            get {
                return ResourceManager.GetString("ProgressGettingRuleSets", resourceCulture);
            }
        }
        
        public static string ProgressGettingThumbnailOfModel {
            get {
                return ResourceManager.GetString("ProgressGettingThumbnailOfModel", resourceCulture);
            }
        }
        
        public static string ProgressGettingUsedCategories {
            get {
                return ResourceManager.GetString("ProgressGettingUsedCategories", resourceCulture);
            }
        }
        
        public static string ProgressLoadFamily {
            get {
                return ResourceManager.GetString("ProgressLoadFamily", resourceCulture);
            }
        }
        
        public static string ProgressLoadingPage {
            get {
                return ResourceManager.GetString("ProgressLoadingPage", resourceCulture);
            }
        }
        
        public static string ProgressLoadTypes {
            get {
                return ResourceManager.GetString("ProgressLoadTypes", resourceCulture);
            }
        }
        
        public static string ProgressMultiSheets {
            get {
                return ResourceManager.GetString("ProgressMultiSheets", resourceCulture);
            }
        }
        
        public static string ProgressPackaging {
            get {
                return ResourceManager.GetString("ProgressPackaging", resourceCulture);
            }
        }
        
        public static string ProgressProcessChanges {
            get {
                return ResourceManager.GetString("ProgressProcessChanges", resourceCulture);
            }
        }
        
        public static string ProgressReplacingParameterGroup {
            get {
                return ResourceManager.GetString("ProgressReplacingParameterGroup", resourceCulture);
            }
        }
        
        public static string ProgressReplacingParameters {
            get {
                return ResourceManager.GetString("ProgressReplacingParameters", resourceCulture);
            }
        }
        
        public static string ProgressRules {
            get {
                return ResourceManager.GetString("ProgressRules", resourceCulture);
            }
        }
        
        public static string ProgressSaveRanges {
            get {
                return ResourceManager.GetString("ProgressSaveRanges", resourceCulture);
            }
        }
        
        public static string ProgressSendFamilyRuleSet {
            get {
                return ResourceManager.GetString("ProgressSendFamilyRuleSet", resourceCulture);
            }
        }
        
        public static string ProgressSheets {
            get {
                return ResourceManager.GetString("ProgressSheets", resourceCulture);
            }
        }
        
        public static string ProgressStandards {
            get {
                return ResourceManager.GetString("ProgressStandards", resourceCulture);
            }
        }
        
        public static string ProgressUploadingBaseline {
            get {
                return ResourceManager.GetString("ProgressUploadingBaseline", resourceCulture);
            }
        }
        
        public static string ProgressUploadingData {
            get {
                return ResourceManager.GetString("ProgressUploadingData", resourceCulture);
            }
        }
    }
}
