namespace RalneFen.General.Resources {
    public partial class RalneFenResources {

        public static string cmsAddPowerSupply {
            get {
                return ResourceManager.GetString("cmsAddPowerSupply", resourceCulture);
            }
        }

        public static string cmsCircuitMove {
            get {
                return ResourceManager.GetString("cmsCircuitMove", resourceCulture);
            }
        }

        public static string cmsCircuitRemove {
            get {
                return ResourceManager.GetString("cmsCircuitRemove", resourceCulture);
            }
        }

        public static string cmsCopyFamilyToClipboard {
            get {
                return ResourceManager.GetString("cmsCopyFamilyToClipboard", resourceCulture);
            }
        }

        public static string cmsCopyPropertiesToClipboard {
            get {
                return ResourceManager.GetString("cmsCopyPropertiesToClipboard", resourceCulture);
            }
        }

        public static string cmsFromCircuit {
            get {
                return ResourceManager.GetString("cmsFromCircuit", resourceCulture);
            }
        }

        public static string cmsFromCircuitCode {
            get {
                return ResourceManager.GetString("cmsFromCircuitCode", resourceCulture);
            }
        }

        public static string cmsFromPanel {
            get {
                return ResourceManager.GetString("cmsFromPanel", resourceCulture);
            }
        }

        public static string cmsFromPanelCode {
            get {
                return ResourceManager.GetString("cmsFromPanelCode", resourceCulture);
            }
        }

        public static string cmsGridAddPanelCompartmentAfterCircuit {
            get {
                return ResourceManager.GetString("cmsGridAddPanelCompartmentAfterCircuit", resourceCulture);
            }
        }

        public static string cmsGridRemovePanelCompartment {
            get {
                return ResourceManager.GetString("cmsGridRemovePanelCompartment", resourceCulture);
            }
        }

        public static string cmsGridRemovePanelCompartmentAfterCircuit {
            get {
                return ResourceManager.GetString("cmsGridRemovePanelCompartmentAfterCircuit", resourceCulture);
            }
        }

        public static string cmsGridResetPanelDivision {
            get {
                return ResourceManager.GetString("cmsGridResetPanelDivision", resourceCulture);
            }
        }

        public static string cmsMoveBack {
            get {
                return ResourceManager.GetString("cmsMoveBack", resourceCulture);
            }
        }

        public static string cmsMoveCheckedCircuits {
            get {
                return ResourceManager.GetString("cmsMoveCheckedCircuits", resourceCulture);
            }
        }

        public static string cmsMoveForward {
            get {
                return ResourceManager.GetString("cmsMoveForward", resourceCulture);
            }
        }

        public static string cmsNewCircuitPosition {
            get {
                return ResourceManager.GetString("cmsNewCircuitPosition", resourceCulture);
            }
        }

        public static string cmsPasteFamilyFromClipboard {
            get {
                return ResourceManager.GetString("cmsPasteFamilyFromClipboard", resourceCulture);
            }
        }

        public static string cmsPnAddPowerSupply {
            get {
                return ResourceManager.GetString("cmsPnAddPowerSupply", resourceCulture);
            }
        }

        public static string cmsPnApplyTemplate {
            get {
                return ResourceManager.GetString("cmsPnApplyTemplate", resourceCulture);
            }
        }

        public static string cmsPnRemovePowerSupply {
            get {
                return ResourceManager.GetString("cmsPnRemovePowerSupply", resourceCulture);
            }
        }

        public static string cmsPnSaveAsTemplate {
            get {
                return ResourceManager.GetString("cmsPnSaveAsTemplate", resourceCulture);
            }
        }

        public static string cmsPSAddSubRail {
            get {
                return ResourceManager.GetString("cmsPSAddSubRail", resourceCulture);
            }
        }

        public static string cmsPSMoveBack {
            get {
                return ResourceManager.GetString("cmsPSMoveBack", resourceCulture);
            }
        }

        public static string cmsPSMoveForward {
            get {
                return ResourceManager.GetString("cmsPSMoveForward", resourceCulture);
            }
        }

        public static string cmsPSRemove {
            get {
                return ResourceManager.GetString("cmsPSRemove", resourceCulture);
            }
        }

        public static string cmsPSRemoveSubRail {
            get {
                return ResourceManager.GetString("cmsPSRemoveSubRail", resourceCulture);
            }
        }

        public static string cmsPSRename {
            get {
                return ResourceManager.GetString("cmsPSRename", resourceCulture);
            }
        }

        public static string cmsRemove {
            get {
                return ResourceManager.GetString("cmsRemove", resourceCulture);
            }
        }

        public static string cmsReplacePropertiesByClipboard {
            get {
                return ResourceManager.GetString("cmsReplacePropertiesByClipboard", resourceCulture);
            }
        }

        public static string cmsReplacePropsCheckedCircuitsByClipboard {
            get {
                return ResourceManager.GetString("cmsReplacePropsCheckedCircuitsByClipboard", resourceCulture);
            }
        }

        public static string cmsSelectFamily {
            get {
                return ResourceManager.GetString("cmsSelectFamily", resourceCulture);
            }
        }

        public static string cmsSRMoveBack {
            get {
                return ResourceManager.GetString("cmsSRMoveBack", resourceCulture);
            }
        }

        public static string cmsSRMoveForward {
            get {
                return ResourceManager.GetString("cmsSRMoveForward", resourceCulture);
            }
        }

        public static string cmsSRRemove {
            get {
                return ResourceManager.GetString("cmsSRRemove", resourceCulture);
            }
        }

        public static string cmsSRRename {
            get {
                return ResourceManager.GetString("cmsSRRename", resourceCulture);
            }
        }

        public static string COGCalculation {
            get {
                return ResourceManager.GetString("COGCalculation", resourceCulture);
            }
        }

        public static string COGCalculationFull {
            get {
                return ResourceManager.GetString("COGCalculationFull", resourceCulture);
            }
        }

        public static string COGConditions {
            get {
                return ResourceManager.GetString("COGConditions", resourceCulture);
            }
        }

        public static string COGContent {
            get {
                return ResourceManager.GetString("COGContent", resourceCulture);
            }
        }

        public static string COGICTOffice {
            get {
                return ResourceManager.GetString("COGICTOffice", resourceCulture);
            }
        }

        public static string COGLong {
            get {
                return ResourceManager.GetString("COGLong", resourceCulture);
            }
        }

        public static string COGShort {
            get {
                return ResourceManager.GetString("COGShort", resourceCulture);
            }
        }

        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }

        public static string CollectingDataForPipeType {
            get {
                return ResourceManager.GetString("CollectingDataForPipeType", resourceCulture);
            }
        }

        public static string CollectingLatestProductData {
            get {
                return ResourceManager.GetString("CollectingLatestProductData", resourceCulture);
            }
        }

        public static string columnAnnotationCrop {
            get {
                return ResourceManager.GetString("columnAnnotationCrop", resourceCulture);
            }
        }

        public static string columnCropFramework {
            get {
                return ResourceManager.GetString("columnCropFramework", resourceCulture);
            }
        }

        public static string columnCropModel {
            get {
                return ResourceManager.GetString("columnCropModel", resourceCulture);
            }
        }

        public static string columnDirection {
            get {
                return ResourceManager.GetString("columnDirection", resourceCulture);
            }
        }

        public static string columnFase {
            get {
                return ResourceManager.GetString("columnFase", resourceCulture);
            }
        }

        public static string columnGeneratedName {
            get {
                return ResourceManager.GetString("columnGeneratedName", resourceCulture);
            }
        }

        public static string columnLinkTemplate {
            get {
                return ResourceManager.GetString("columnLinkTemplate", resourceCulture);
            }
        }

        public static string columnParameter {
            get {
                return ResourceManager.GetString("columnParameter", resourceCulture);
            }
        }

        public static string columnViewPort {
            get {
                return ResourceManager.GetString("columnViewPort", resourceCulture);
            }
        }

        public static string columnViewTemplate {
            get {
                return ResourceManager.GetString("columnViewTemplate", resourceCulture);
            }
        }

        public static string ColumnWidths {
            get {
                return ResourceManager.GetString("ColumnWidths", resourceCulture);
            }
        }

        public static string Commentaar {
            get {
                return ResourceManager.GetString("Commentaar", resourceCulture);
            }
        }

        public static string CommittingTransactions {
            get {
                return ResourceManager.GetString("CommittingTransactions", resourceCulture);
            }
        }

        public static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }

        public static string CommonSettings {
            get {
                return ResourceManager.GetString("CommonSettings", resourceCulture);
            }
        }

        public static string ComponentDistance {
            get {
                return ResourceManager.GetString("ComponentDistance", resourceCulture);
            }
        }

        public static string Compose {
            get {
                return ResourceManager.GetString("Compose", resourceCulture);
            }
        }

        public static string ComposeBuilding {
            get {
                return ResourceManager.GetString("ComposeBuilding", resourceCulture);
            }
        }

        public static string ComposeOptionSets {
            get {
                return ResourceManager.GetString("ComposeOptionSets", resourceCulture);
            }
        }

        public static string ConcreteWall {
            get {
                return ResourceManager.GetString("ConcreteWall", resourceCulture);
            }
        }

        public static string ConfirmDimensionDataCleared {
            get {
                return ResourceManager.GetString("ConfirmDimensionDataCleared", resourceCulture);
            }
        }

        public static string ConnectingElements {
            get {
                return ResourceManager.GetString("ConnectingElements", resourceCulture);
            }
        }

        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }

        public static string ConnectionErrorDetected {
            get {
                return ResourceManager.GetString("ConnectionErrorDetected", resourceCulture);
            }
        }

        public static string ConnectionErrorsInImport {
            get {
                return ResourceManager.GetString("ConnectionErrorsInImport", resourceCulture);
            }
        }

        public static string ConnectionProblems {
            get {
                return ResourceManager.GetString("ConnectionProblems", resourceCulture);
            }
        }

        public static string ConnectionsNotToBeMade {
            get {
                return ResourceManager.GetString("ConnectionsNotToBeMade", resourceCulture);
            }
        }

        public static string Connector {
            get {
                return ResourceManager.GetString("Connector", resourceCulture);
            }
        }

        public static string Connector_1 {
            get {
                return ResourceManager.GetString("Connector_1", resourceCulture);
            }
        }

        public static string Connector_2 {
            get {
                return ResourceManager.GetString("Connector_2", resourceCulture);
            }
        }

        public static string Connector_3 {
            get {
                return ResourceManager.GetString("Connector_3", resourceCulture);
            }
        }

        public static string ConnectorConnectedOrIsNotElectrical {
            get {
                return ResourceManager.GetString("ConnectorConnectedOrIsNotElectrical", resourceCulture);
            }
        }

        public static string ConnectorDimensionsNotEqual {
            get {
                return ResourceManager.GetString("ConnectorDimensionsNotEqual", resourceCulture);
            }
        }

        public static string ConnectorIsLacking {
            get {
                return ResourceManager.GetString("ConnectorIsLacking", resourceCulture);
            }
        }

        public static string Connectors {
            get {
                return ResourceManager.GetString("Connectors", resourceCulture);
            }
        }

        public static string ConnectorSizeZero_NotPlaceable {
            get {
                return ResourceManager.GetString("ConnectorSizeZero_NotPlaceable", resourceCulture);
            }
        }

        public static string ConnectorsNotReconnected {
            get {
                return ResourceManager.GetString("ConnectorsNotReconnected", resourceCulture);
            }
        }

        public static string Contact {
            get {
                return ResourceManager.GetString("Contact", resourceCulture);
            }
        }

        public static string ContactYourLocalOffice {
            get {
                return ResourceManager.GetString("ContactYourLocalOffice", resourceCulture);
            }
        }

        public static string Content {
            get {
                return ResourceManager.GetString("Content", resourceCulture);
            }
        }

        public static string ContinueGeneratingDiagram {
            get {
                return ResourceManager.GetString("ContinueGeneratingDiagram", resourceCulture);
            }
        }

        public static string ConvertingTechlineModel {
            get {
                return ResourceManager.GetString("ConvertingTechlineModel", resourceCulture);
            }
        }

        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        public static string Copying {
            get {
                return ResourceManager.GetString("Copying", resourceCulture);
            }
        }

        public static string CopyLayout {
            get {
                return ResourceManager.GetString("CopyLayout", resourceCulture);
            }
        }

        public static string CopyTag {
            get {
                return ResourceManager.GetString("CopyTag", resourceCulture);
            }
        }

        public static string CreatedViewDefinitions_3 {
            get {
                return ResourceManager.GetString("CreatedViewDefinitions_3", resourceCulture);
            }
        }

        public static string CreateNewItem {
            get {
                return ResourceManager.GetString("CreateNewItem", resourceCulture);
            }
        }

        public static string CreateNewLayout {
            get {
                return ResourceManager.GetString("CreateNewLayout", resourceCulture);
            }
        }

        public static string CreateNewOptionSetName {
            get {
                return ResourceManager.GetString("CreateNewOptionSetName", resourceCulture);
            }
        }

        public static string CreateNewPipeType {
            get {
                return ResourceManager.GetString("CreateNewPipeType", resourceCulture);
            }
        }

        public static string CreateOpenings {
            get {
                return ResourceManager.GetString("CreateOpenings", resourceCulture);
            }
        }

        public static string CreateScheduleDefinition {
            get {
                return ResourceManager.GetString("CreateScheduleDefinition", resourceCulture);
            }
        }

        public static string CreateSheetsForPlaceholders {
            get {
                return ResourceManager.GetString("CreateSheetsForPlaceholders", resourceCulture);
            }
        }

        public static string CreateViewDefs {
            get {
                return ResourceManager.GetString("CreateViewDefs", resourceCulture);
            }
        }

        public static string CreatingFamilies {
            get {
                return ResourceManager.GetString("CreatingFamilies", resourceCulture);
            }
        }

        public static string CreatingInserts {
            get {
                return ResourceManager.GetString("CreatingInserts", resourceCulture);
            }
        }

        public static string CreatingLibraryContentItems {
            get {
                return ResourceManager.GetString("CreatingLibraryContentItems", resourceCulture);
            }
        }

        public static string CreatingModel {
            get {
                return ResourceManager.GetString("CreatingModel", resourceCulture);
            }
        }

        public static string CreatingPipesAndDucts {
            get {
                return ResourceManager.GetString("CreatingPipesAndDucts", resourceCulture);
            }
        }

        public static string CreatingPipeType {
            get {
                return ResourceManager.GetString("CreatingPipeType", resourceCulture);
            }
        }

        public static string CreatingSheets {
            get {
                return ResourceManager.GetString("CreatingSheets", resourceCulture);
            }
        }

        public static string CreatingViews {
            get {
                return ResourceManager.GetString("CreatingViews", resourceCulture);
            }
        }

        public static string CreationDate {
            get {
                return ResourceManager.GetString("CreationDate", resourceCulture);
            }
        }

        public static string CreationOfViewsSheetsFailed {
            get {
                return ResourceManager.GetString("CreationOfViewsSheetsFailed", resourceCulture);
            }
        }

        public static string CurveObjectsNotSupported {
            get {
                return ResourceManager.GetString("CurveObjectsNotSupported", resourceCulture);
            }
        }

        public static string CustomSearchKeys {
            get {
                return ResourceManager.GetString("CustomSearchKeys", resourceCulture);
            }
        }

        public static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }

        public static string Dealer {
            get {
                return ResourceManager.GetString("Dealer", resourceCulture);
            }
        }

        public static string Decline {
            get {
                return ResourceManager.GetString("Decline", resourceCulture);
            }
        }

        public static string DecreaseLevelWith {
            get {
                return ResourceManager.GetString("DecreaseLevelWith", resourceCulture);
            }
        }

        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }

        public static string DefaultBusLineCode {
            get {
                return ResourceManager.GetString("DefaultBusLineCode", resourceCulture);
            }
        }

        public static string DefaultCircuitCode {
            get {
                return ResourceManager.GetString("DefaultCircuitCode", resourceCulture);
            }
        }

        public static string DefaultItemNotFound {
            get {
                return ResourceManager.GetString("DefaultItemNotFound", resourceCulture);
            }
        }

        public static string DefaultLengths {
            get {
                return ResourceManager.GetString("DefaultLengths", resourceCulture);
            }
        }

        public static string DefaultPanelCode {
            get {
                return ResourceManager.GetString("DefaultPanelCode", resourceCulture);
            }
        }

        public static string DefaultPowerSupplyCode {
            get {
                return ResourceManager.GetString("DefaultPowerSupplyCode", resourceCulture);
            }
        }

        public static string DefaultSubRailCode {
            get {
                return ResourceManager.GetString("DefaultSubRailCode", resourceCulture);
            }
        }

        public static string DefaultTemplate {
            get {
                return ResourceManager.GetString("DefaultTemplate", resourceCulture);
            }
        }

        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string DeleteContentItem {
            get {
                return ResourceManager.GetString("DeleteContentItem", resourceCulture);
            }
        }

        public static string DeleteFamilyMapping {
            get {
                return ResourceManager.GetString("DeleteFamilyMapping", resourceCulture);
            }
        }

        public static string DeleteLayout {
            get {
                return ResourceManager.GetString("DeleteLayout", resourceCulture);
            }
        }

        public static string DeleteLegend {
            get {
                return ResourceManager.GetString("DeleteLegend", resourceCulture);
            }
        }

        public static string DeleteSchedule {
            get {
                return ResourceManager.GetString("DeleteSchedule", resourceCulture);
            }
        }

        public static string DeleteSheet {
            get {
                return ResourceManager.GetString("DeleteSheet", resourceCulture);
            }
        }

        public static string Delimiters {
            get {
                return ResourceManager.GetString("Delimiters", resourceCulture);
            }
        }

        public static string descArticle {
            get {
                return ResourceManager.GetString("descArticle", resourceCulture);
            }
        }

        public static string descASP {
            get {
                return ResourceManager.GetString("descASP", resourceCulture);
            }
        }

        public static string descASPKracht {
            get {
                return ResourceManager.GetString("descASPKracht", resourceCulture);
            }
        }

        public static string descBusLine {
            get {
                return ResourceManager.GetString("descBusLine", resourceCulture);
            }
        }

        public static string descBusLineCode {
            get {
                return ResourceManager.GetString("descBusLineCode", resourceCulture);
            }
        }

        public static string descCableLength {
            get {
                return ResourceManager.GetString("descCableLength", resourceCulture);
            }
        }

        public static string descCableNumber {
            get {
                return ResourceManager.GetString("descCableNumber", resourceCulture);
            }
        }

        public static string descCableSize {
            get {
                return ResourceManager.GetString("descCableSize", resourceCulture);
            }
        }

        public static string descCableThickness {
            get {
                return ResourceManager.GetString("descCableThickness", resourceCulture);
            }
        }

        public static string descCableType {
            get {
                return ResourceManager.GetString("descCableType", resourceCulture);
            }
        }

        public static string descCharacteristics {
            get {
                return ResourceManager.GetString("descCharacteristics", resourceCulture);
            }
        }

        public static string descCircuit {
            get {
                return ResourceManager.GetString("descCircuit", resourceCulture);
            }
        }

        public static string descCircuitLower {
            get {
                return ResourceManager.GetString("descCircuitLower", resourceCulture);
            }
        }

        public static string descCircuitNumber {
            get {
                return ResourceManager.GetString("descCircuitNumber", resourceCulture);
            }
        }

        public static string descCode {
            get {
                return ResourceManager.GetString("descCode", resourceCulture);
            }
        }

        public static string descConnectorDescription {
            get {
                return ResourceManager.GetString("descConnectorDescription", resourceCulture);
            }
        }

        public static string descConstructionMethod {
            get {
                return ResourceManager.GetString("descConstructionMethod", resourceCulture);
            }
        }

        public static string descDataFamily {
            get {
                return ResourceManager.GetString("descDataFamily", resourceCulture);
            }
        }

        public static string descDemandFactor {
            get {
                return ResourceManager.GetString("descDemandFactor", resourceCulture);
            }
        }

        public static string descDemandLoad {
            get {
                return ResourceManager.GetString("descDemandLoad", resourceCulture);
            }
        }

        public static string descDemandLoadPhaseL1 {
            get {
                return ResourceManager.GetString("descDemandLoadPhaseL1", resourceCulture);
            }
        }

        public static string descDemandLoadPhaseL2 {
            get {
                return ResourceManager.GetString("descDemandLoadPhaseL2", resourceCulture);
            }
        }

        public static string descDemandLoadPhaseL3 {
            get {
                return ResourceManager.GetString("descDemandLoadPhaseL3", resourceCulture);
            }
        }

        public static string descDescription {
            get {
                return ResourceManager.GetString("descDescription", resourceCulture);
            }
        }

        public static string descDistanceToNext {
            get {
                return ResourceManager.GetString("descDistanceToNext", resourceCulture);
            }
        }

        public static string descDistanceToPrev {
            get {
                return ResourceManager.GetString("descDistanceToPrev", resourceCulture);
            }
        }

        public static string descEsLCOther {
            get {
                return ResourceManager.GetString("descEsLCOther", resourceCulture);
            }
        }

        public static string descEsLCPanel {
            get {
                return ResourceManager.GetString("descEsLCPanel", resourceCulture);
            }
        }

        public static string descEsLCUnknown {
            get {
                return ResourceManager.GetString("descEsLCUnknown", resourceCulture);
            }
        }

        public static string descFamily {
            get {
                return ResourceManager.GetString("descFamily", resourceCulture);
            }
        }

        public static string descFromCircuit {
            get {
                return ResourceManager.GetString("descFromCircuit", resourceCulture);
            }
        }

        public static string descFromPanel {
            get {
                return ResourceManager.GetString("descFromPanel", resourceCulture);
            }
        }

        public static string descGeneral {
            get {
                return ResourceManager.GetString("descGeneral", resourceCulture);
            }
        }

        public static string descHeight {
            get {
                return ResourceManager.GetString("descHeight", resourceCulture);
            }
        }

        public static string descHorizontalOrientation {
            get {
                return ResourceManager.GetString("descHorizontalOrientation", resourceCulture);
            }
        }

        public static string descIb {
            get {
                return ResourceManager.GetString("descIb", resourceCulture);
            }
        }

        public static string descInom {
            get {
                return ResourceManager.GetString("descInom", resourceCulture);
            }
        }

        public static string descInomFuseHolder {
            get {
                return ResourceManager.GetString("descInomFuseHolder", resourceCulture);
            }
        }

        public static string descInomGndFault {
            get {
                return ResourceManager.GetString("descInomGndFault", resourceCulture);
            }
        }

        public static string descInomSwitchIsolator {
            get {
                return ResourceManager.GetString("descInomSwitchIsolator", resourceCulture);
            }
        }

        public static string descIsSpareNode {
            get {
                return ResourceManager.GetString("descIsSpareNode", resourceCulture);
            }
        }

        public static string descIsUserNode {
            get {
                return ResourceManager.GetString("descIsUserNode", resourceCulture);
            }
        }

        public static string descIz {
            get {
                return ResourceManager.GetString("descIz", resourceCulture);
            }
        }

        public static string descLength {
            get {
                return ResourceManager.GetString("descLength", resourceCulture);
            }
        }

        public static string descLevel {
            get {
                return ResourceManager.GetString("descLevel", resourceCulture);
            }
        }

        public static string descLoadASP {
            get {
                return ResourceManager.GetString("descLoadASP", resourceCulture);
            }
        }

        public static string descLoadASPKracht {
            get {
                return ResourceManager.GetString("descLoadASPKracht", resourceCulture);
            }
        }

        public static string descLoadClassTotals {
            get {
                return ResourceManager.GetString("descLoadClassTotals", resourceCulture);
            }
        }

        public static string descLoadNoodverlichting {
            get {
                return ResourceManager.GetString("descLoadNoodverlichting", resourceCulture);
            }
        }

        public static string descLoadPhaseA_IsReadOnly {
            get {
                return ResourceManager.GetString("descLoadPhaseA_IsReadOnly", resourceCulture);
            }
        }

        public static string descLoadPhaseB_IsReadOnly {
            get {
                return ResourceManager.GetString("descLoadPhaseB_IsReadOnly", resourceCulture);
            }
        }

        public static string descLoadPhaseC_IsReadOnly {
            get {
                return ResourceManager.GetString("descLoadPhaseC_IsReadOnly", resourceCulture);
            }
        }

        public static string descLoadPhaseL1 {
            get {
                return ResourceManager.GetString("descLoadPhaseL1", resourceCulture);
            }
        }

        public static string descLoadPhaseL2 {
            get {
                return ResourceManager.GetString("descLoadPhaseL2", resourceCulture);
            }
        }

        public static string descLoadPhaseL3 {
            get {
                return ResourceManager.GetString("descLoadPhaseL3", resourceCulture);
            }
        }

        public static string descLoadVerlichting {
            get {
                return ResourceManager.GetString("descLoadVerlichting", resourceCulture);
            }
        }

        public static string descLoadWCD {
            get {
                return ResourceManager.GetString("descLoadWCD", resourceCulture);
            }
        }

        public static string descLoadWCDKracht {
            get {
                return ResourceManager.GetString("descLoadWCDKracht", resourceCulture);
            }
        }

        public static string descLocation {
            get {
                return ResourceManager.GetString("descLocation", resourceCulture);
            }
        }

        public static string descManufacturer {
            get {
                return ResourceManager.GetString("descManufacturer", resourceCulture);
            }
        }

        public static string descMaterial {
            get {
                return ResourceManager.GetString("descMaterial", resourceCulture);
            }
        }

        public static string descNA {
            get {
                return ResourceManager.GetString("descNA", resourceCulture);
            }
        }

        public static string descNoodverlichting {
            get {
                return ResourceManager.GetString("descNoodverlichting", resourceCulture);
            }
        }

        public static string descNumberASP {
            get {
                return ResourceManager.GetString("descNumberASP", resourceCulture);
            }
        }

        public static string descNumberASPKracht {
            get {
                return ResourceManager.GetString("descNumberASPKracht", resourceCulture);
            }
        }

        public static string descNumberNoodverlichting {
            get {
                return ResourceManager.GetString("descNumberNoodverlichting", resourceCulture);
            }
        }

        public static string descNumberWCD {
            get {
                return ResourceManager.GetString("descNumberWCD", resourceCulture);
            }
        }

        public static string descNumberWCDKracht {
            get {
                return ResourceManager.GetString("descNumberWCDKracht", resourceCulture);
            }
        }

        public static string descOverride {
            get {
                return ResourceManager.GetString("descOverride", resourceCulture);
            }
        }

        public static string descPanel {
            get {
                return ResourceManager.GetString("descPanel", resourceCulture);
            }
        }

        public static string descPanelCode {
            get {
                return ResourceManager.GetString("descPanelCode", resourceCulture);
            }
        }

        public static string descPanelCompartment {
            get {
                return ResourceManager.GetString("descPanelCompartment", resourceCulture);
            }
        }

        public static string descPanelLower {
            get {
                return ResourceManager.GetString("descPanelLower", resourceCulture);
            }
        }

        public static string descPanelPanelCompartment {
            get {
                return ResourceManager.GetString("descPanelPanelCompartment", resourceCulture);
            }
        }

        public static string descPhase {
            get {
                return ResourceManager.GetString("descPhase", resourceCulture);
            }
        }

        public static string descPhaseL1 {
            get {
                return ResourceManager.GetString("descPhaseL1", resourceCulture);
            }
        }

        public static string descPhaseL2 {
            get {
                return ResourceManager.GetString("descPhaseL2", resourceCulture);
            }
        }

        public static string descPhaseL3 {
            get {
                return ResourceManager.GetString("descPhaseL3", resourceCulture);
            }
        }

        public static string descPosition {
            get {
                return ResourceManager.GetString("descPosition", resourceCulture);
            }
        }

        public static string descPowerSupply {
            get {
                return ResourceManager.GetString("descPowerSupply", resourceCulture);
            }
        }

        public static string descPowerSupplyFrom {
            get {
                return ResourceManager.GetString("descPowerSupplyFrom", resourceCulture);
            }
        }

        public static string descPowerSupplyLower {
            get {
                return ResourceManager.GetString("descPowerSupplyLower", resourceCulture);
            }
        }

        public static string descProperties {
            get {
                return ResourceManager.GetString("descProperties", resourceCulture);
            }
        }

        public static string descProtectionLevel {
            get {
                return ResourceManager.GetString("descProtectionLevel", resourceCulture);
            }
        }

        public static string descRailFamily {
            get {
                return ResourceManager.GetString("descRailFamily", resourceCulture);
            }
        }

        public static string descRails {
            get {
                return ResourceManager.GetString("descRails", resourceCulture);
            }
        }

        public static string descRailWidth {
            get {
                return ResourceManager.GetString("descRailWidth", resourceCulture);
            }
        }

        public static string descReadOnly {
            get {
                return ResourceManager.GetString("descReadOnly", resourceCulture);
            }
        }

        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        public static string descRoom {
            get {
                return ResourceManager.GetString("descRoom", resourceCulture);
            }
        }

        public static string descShortCircuitPower {
            get {
                return ResourceManager.GetString("descShortCircuitPower", resourceCulture);
            }
        }

        public static string descSpace {
            get {
                return ResourceManager.GetString("descSpace", resourceCulture);
            }
        }

        public static string descSpacingOverride {
            get {
                return ResourceManager.GetString("descSpacingOverride", resourceCulture);
            }
        }

        public static string descSubRail {
            get {
                return ResourceManager.GetString("descSubRail", resourceCulture);
            }
        }

        public static string descSubRailLower {
            get {
                return ResourceManager.GetString("descSubRailLower", resourceCulture);
            }
        }

        public static string descTotalDemandLoad {
            get {
                return ResourceManager.GetString("descTotalDemandLoad", resourceCulture);
            }
        }

        public static string descTotalLoad {
            get {
                return ResourceManager.GetString("descTotalLoad", resourceCulture);
            }
        }

        public static string descTotals {
            get {
                return ResourceManager.GetString("descTotals", resourceCulture);
            }
        }

        public static string descTotalsPerPhase {
            get {
                return ResourceManager.GetString("descTotalsPerPhase", resourceCulture);
            }
        }

        public static string descType {
            get {
                return ResourceManager.GetString("descType", resourceCulture);
            }
        }

        public static string descUnitAmpere {
            get {
                return ResourceManager.GetString("descUnitAmpere", resourceCulture);
            }
        }

        public static string descUnitMeters {
            get {
                return ResourceManager.GetString("descUnitMeters", resourceCulture);
            }
        }

        public static string descUnitMilliMeters {
            get {
                return ResourceManager.GetString("descUnitMilliMeters", resourceCulture);
            }
        }

        public static string descUnitPct {
            get {
                return ResourceManager.GetString("descUnitPct", resourceCulture);
            }
        }

        public static string descUnitVA {
            get {
                return ResourceManager.GetString("descUnitVA", resourceCulture);
            }
        }

        public static string descUnitVoltage {
            get {
                return ResourceManager.GetString("descUnitVoltage", resourceCulture);
            }
        }

        public static string descUnitWatts {
            get {
                return ResourceManager.GetString("descUnitWatts", resourceCulture);
            }
        }

        public static string descVerlichting {
            get {
                return ResourceManager.GetString("descVerlichting", resourceCulture);
            }
        }
    }
}
