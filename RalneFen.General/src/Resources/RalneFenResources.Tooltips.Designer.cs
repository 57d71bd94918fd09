namespace RalneFen.General.Resources {
    public partial class RalneFenResources {
        
        public static string TitleMap3DElementsToAnnotation {
            get {
                return ResourceManager.GetString("TitleMap3DElementsToAnnotation", resourceCulture);
            }
        }
        
        public static string TitleMinor {
            get {
                return ResourceManager.GetString("TitleMinor", resourceCulture);
            }
        }
        
        public static string TitleNewName {
            get {
                return ResourceManager.GetString("TitleNewName", resourceCulture);
            }
        }
        
        public static string TitleNoReleaseNotes {
            get {
                return ResourceManager.GetString("TitleNoReleaseNotes", resourceCulture);
            }
        }
        
        public static string TitleOpenESchemaTemplate {
            get {
                return ResourceManager.GetString("TitleOpenESchemaTemplate", resourceCulture);
            }
        }
        
        public static string TitlePanel {
            get {
                return ResourceManager.GetString("TitlePanel", resourceCulture);
            }
        }
        
        public static string TitlePatch {
            get {
                return ResourceManager.GetString("TitlePatch", resourceCulture);
            }
        }
        
        public static string TitlePowerSupply {
            get {
                return ResourceManager.GetString("TitlePowerSupply", resourceCulture);
            }
        }
        
        public static string TitleProcessSelection {
            get {
                return ResourceManager.GetString("TitleProcessSelection", resourceCulture);
            }
        }
        
        public static string TitleProgress {
            get {
                return ResourceManager.GetString("TitleProgress", resourceCulture);
            }
        }
        
        public static string TitleProjectSelector {
            get {
                return ResourceManager.GetString("TitleProjectSelector", resourceCulture);
            }
        }
        
        public static string TitlePublishContent {
            get {
                return ResourceManager.GetString("TitlePublishContent", resourceCulture);
            }
        }
        
        public static string TitlePublishModel {
            get {
                return ResourceManager.GetString("TitlePublishModel", resourceCulture);
            }
        }
        
        public static string TitleReplaceParameters {
            get {
                return ResourceManager.GetString("TitleReplaceParameters", resourceCulture);
            }
        }
        
        public static string TitleReport {
            get {
                return ResourceManager.GetString("TitleReport", resourceCulture);
            }
        }
        
        public static string TitleRevision {
            get {
                return ResourceManager.GetString("TitleRevision", resourceCulture);
            }
        }
        
        public static string TitleRFADropper {
            get {
                return ResourceManager.GetString("TitleRFADropper", resourceCulture);
            }
        }
        
        public static string TitleRulesCheckPrint {
            get {
                return ResourceManager.GetString("TitleRulesCheckPrint", resourceCulture);
            }
        }
        
        public static string TitleSaveAsTemplate {
            get {
                return ResourceManager.GetString("TitleSaveAsTemplate", resourceCulture);
            }
        }
        
        public static string TitleSearchRFA {
            get {
                return ResourceManager.GetString("TitleSearchRFA", resourceCulture);
            }
        }
        
        public static string TitleSelect {
            get {
                return ResourceManager.GetString("TitleSelect", resourceCulture);
            }
        }
        
        public static string TitleSelectPanel {
            get {
                return ResourceManager.GetString("TitleSelectPanel", resourceCulture);
            }
        }
        
        public static string TitleSelectPanels {
            get {
                return ResourceManager.GetString("TitleSelectPanels", resourceCulture);
            }
        }
        
        public static string TitleSelectPipeTypeToCreate {
            get {
                return ResourceManager.GetString("TitleSelectPipeTypeToCreate", resourceCulture);
            }
        }
        
        public static string TitleSelectSectionView {
            get {
                return ResourceManager.GetString("TitleSelectSectionView", resourceCulture);
            }
        }
        
        public static string TitleSettings {
            get {
                return ResourceManager.GetString("TitleSettings", resourceCulture);
            }
        }
        
        public static string TitleSubRail {
            get {
                return ResourceManager.GetString("TitleSubRail", resourceCulture);
            }
        }
        
        public static string TitleSyncCompleted {
            get {
                return ResourceManager.GetString("TitleSyncCompleted", resourceCulture);
            }
        }
        
        public static string TitleSyncProjectInfo {
            get {
                return ResourceManager.GetString("TitleSyncProjectInfo", resourceCulture);
            }
        }
        
        public static string TitleRalneFenUpdate {
            get {
                return ResourceManager.GetString("TitleRalneFenUpdate", resourceCulture);
            }
        }
        
        public static string TitleUploadCompleted {
            get {
                return ResourceManager.GetString("TitleUploadCompleted", resourceCulture);
            }
        }
        
        public static string TitleUploadStandard {
            get {
                return ResourceManager.GetString("TitleUploadStandard", resourceCulture);
            }
        }
        
        public static string TitleUpToDate {
            get {
                return ResourceManager.GetString("TitleUpToDate", resourceCulture);
            }
        }
        
        public static string TitleVabiCalculation {
            get {
                return ResourceManager.GetString("TitleVabiCalculation", resourceCulture);
            }
        }
        
        public static string TitleVaultFailed {
            get {
                return ResourceManager.GetString("TitleVaultFailed", resourceCulture);
            }
        }
        
        public static string TitleViewCreator {
            get {
                return ResourceManager.GetString("TitleViewCreator", resourceCulture);
            }
        }
        
        public static string tmiExit {
            get {
                return ResourceManager.GetString("tmiExit", resourceCulture);
            }
        }
        
        public static string tmiFile {
            get {
                return ResourceManager.GetString("tmiFile", resourceCulture);
            }
        }
        
        public static string tmiGenBlokschemaFromPanel {
            get {
                return ResourceManager.GetString("tmiGenBlokschemaFromPanel", resourceCulture);
            }
        }
        
        public static string tmiGenerateAllSchemas {
            get {
                return ResourceManager.GetString("tmiGenerateAllSchemas", resourceCulture);
            }
        }
        
        public static string tmiGenerateBlokschema {
            get {
                return ResourceManager.GetString("tmiGenerateBlokschema", resourceCulture);
            }
        }
        
        public static string tmiGenerateInstSchema {
            get {
                return ResourceManager.GetString("tmiGenerateInstSchema", resourceCulture);
            }
        }
        
        public static string tmiGenInstSchemasSelection {
            get {
                return ResourceManager.GetString("tmiGenInstSchemasSelection", resourceCulture);
            }
        }
        
        public static string tmiImportCircuits {
            get {
                return ResourceManager.GetString("tmiImportCircuits", resourceCulture);
            }
        }
        
        public static string tmiNew {
            get {
                return ResourceManager.GetString("tmiNew", resourceCulture);
            }
        }
        
        public static string tmiOpen {
            get {
                return ResourceManager.GetString("tmiOpen", resourceCulture);
            }
        }
        
        public static string tmiRevitIO {
            get {
                return ResourceManager.GetString("tmiRevitIO", resourceCulture);
            }
        }
        
        public static string tmiSave {
            get {
                return ResourceManager.GetString("tmiSave", resourceCulture);
            }
        }
        
        public static string tmiSaveAs {
            get {
                return ResourceManager.GetString("tmiSaveAs", resourceCulture);
            }
        }
        
        public static string tmiSettings {
            get {
                return ResourceManager.GetString("tmiSettings", resourceCulture);
            }
        }
        
        public static string tmiUpdateSchema {
            get {
                return ResourceManager.GetString("tmiUpdateSchema", resourceCulture);
            }
        }
        
        public static string ToImport {
            get {
                return ResourceManager.GetString("ToImport", resourceCulture);
            }
        }
        
        public static string ToleranceValue {
            get {
                return ResourceManager.GetString("ToleranceValue", resourceCulture);
            }
        }
        
        public static string TooltipAbout {
            get {
                return ResourceManager.GetString("TooltipAbout", resourceCulture);
            }
        }
        
        public static string TooltipACAccessoiry {
            get {
                return ResourceManager.GetString("TooltipACAccessoiry", resourceCulture);
            }
        }
        
        public static string TooltipAccessoiry {
            get {
                return ResourceManager.GetString("TooltipAccessoiry", resourceCulture);
            }
        }
        
        public static string TooltipACCompensators {
            get {
                return ResourceManager.GetString("TooltipACCompensators", resourceCulture);
            }
        }
        
        public static string TooltipACControls {
            get {
                return ResourceManager.GetString("TooltipACControls", resourceCulture);
            }
        }
        
        public static string TooltipACCreate {
            get {
                return ResourceManager.GetString("TooltipACCreate", resourceCulture);
            }
        }
        
        public static string TooltipACCreateTanks {
            get {
                return ResourceManager.GetString("TooltipACCreateTanks", resourceCulture);
            }
        }
        
        public static string TooltipACFilters {
            get {
                return ResourceManager.GetString("TooltipACFilters", resourceCulture);
            }
        }
        
        public static string TooltipACMeters {
            get {
                return ResourceManager.GetString("TooltipACMeters", resourceCulture);
            }
        }
        
        public static string TooltipACPumps {
            get {
                return ResourceManager.GetString("TooltipACPumps", resourceCulture);
            }
        }
        
        public static string TooltipACReplace {
            get {
                return ResourceManager.GetString("TooltipACReplace", resourceCulture);
            }
        }
        
        public static string TooltipACSeperator {
            get {
                return ResourceManager.GetString("TooltipACSeperator", resourceCulture);
            }
        }
        
        public static string TooltipACTanks {
            get {
                return ResourceManager.GetString("TooltipACTanks", resourceCulture);
            }
        }
        
        public static string TooltipACValves {
            get {
                return ResourceManager.GetString("TooltipACValves", resourceCulture);
            }
        }
        
        public static string TooltipAFixed {
            get {
                return ResourceManager.GetString("TooltipAFixed", resourceCulture);
            }
        }
        
        public static string TooltipAIAccessoiry {
            get {
                return ResourceManager.GetString("TooltipAIAccessoiry", resourceCulture);
            }
        }
        
        public static string TooltipAIConcrete {
            get {
                return ResourceManager.GetString("TooltipAIConcrete", resourceCulture);
            }
        }
        
        public static string TooltipAICreateTerminal {
            get {
                return ResourceManager.GetString("TooltipAICreateTerminal", resourceCulture);
            }
        }
        
        public static string TooltipAICreateUnit {
            get {
                return ResourceManager.GetString("TooltipAICreateUnit", resourceCulture);
            }
        }
        
        public static string TooltipAIExhaust {
            get {
                return ResourceManager.GetString("TooltipAIExhaust", resourceCulture);
            }
        }
        
        public static string TooltipAIExhaustTerminal {
            get {
                return ResourceManager.GetString("TooltipAIExhaustTerminal", resourceCulture);
            }
        }
        
        public static string TooltipAIFittings {
            get {
                return ResourceManager.GetString("TooltipAIFittings", resourceCulture);
            }
        }
        
        public static string TooltipAILBK {
            get {
                return ResourceManager.GetString("TooltipAILBK", resourceCulture);
            }
        }
        
        public static string TooltipAILBKComponents {
            get {
                return ResourceManager.GetString("TooltipAILBKComponents", resourceCulture);
            }
        }
        
        public static string TooltipAir {
            get {
                return ResourceManager.GetString("TooltipAir", resourceCulture);
            }
        }
        
        public static string TooltipAIRectangular {
            get {
                return ResourceManager.GetString("TooltipAIRectangular", resourceCulture);
            }
        }
        
        public static string TooltipAIReplaceTerminal {
            get {
                return ResourceManager.GetString("TooltipAIReplaceTerminal", resourceCulture);
            }
        }
        
        public static string TooltipAIRound {
            get {
                return ResourceManager.GetString("TooltipAIRound", resourceCulture);
            }
        }
        
        public static string TooltipAIVolumeUnits {
            get {
                return ResourceManager.GetString("TooltipAIVolumeUnits", resourceCulture);
            }
        }
        
        public static string TooltipAMovable {
            get {
                return ResourceManager.GetString("TooltipAMovable", resourceCulture);
            }
        }
        
        public static string TooltipANElectrical {
            get {
                return ResourceManager.GetString("TooltipANElectrical", resourceCulture);
            }
        }
        
        public static string TooltipANLabel {
            get {
                return ResourceManager.GetString("TooltipANLabel", resourceCulture);
            }
        }
        
        public static string TooltipANMechanical {
            get {
                return ResourceManager.GetString("TooltipANMechanical", resourceCulture);
            }
        }
        
        public static string TooltipANMultiSheet {
            get {
                return ResourceManager.GetString("TooltipANMultiSheet", resourceCulture);
            }
        }
        
        public static string TooltipANMultiTag {
            get {
                return ResourceManager.GetString("TooltipANMultiTag", resourceCulture);
            }
        }
        
        public static string TooltipAnnotate {
            get {
                return ResourceManager.GetString("TooltipAnnotate", resourceCulture);
            }
        }
        
        public static string TooltipANPipe {
            get {
                return ResourceManager.GetString("TooltipANPipe", resourceCulture);
            }
        }
        
        public static string TooltipAPlumbing {
            get {
                return ResourceManager.GetString("TooltipAPlumbing", resourceCulture);
            }
        }
        
        public static string TooltipARailing {
            get {
                return ResourceManager.GetString("TooltipARailing", resourceCulture);
            }
        }
        
        public static string TooltipArchitecture {
            get {
                return ResourceManager.GetString("TooltipArchitecture", resourceCulture);
            }
        }
        
        public static string TooltipARoofFinish {
            get {
                return ResourceManager.GetString("TooltipARoofFinish", resourceCulture);
            }
        }
        
        public static string TooltipARoofOpening {
            get {
                return ResourceManager.GetString("TooltipARoofOpening", resourceCulture);
            }
        }
        
        public static string TooltipAStairs {
            get {
                return ResourceManager.GetString("TooltipAStairs", resourceCulture);
            }
        }
        
        public static string TooltipATerrain {
            get {
                return ResourceManager.GetString("TooltipATerrain", resourceCulture);
            }
        }
        
        public static string TooltipAWFE {
            get {
                return ResourceManager.GetString("TooltipAWFE", resourceCulture);
            }
        }
        
        public static string TooltipAWFI {
            get {
                return ResourceManager.GetString("TooltipAWFI", resourceCulture);
            }
        }
        
        public static string TooltipAWOE {
            get {
                return ResourceManager.GetString("TooltipAWOE", resourceCulture);
            }
        }
        
        public static string TooltipAWOI {
            get {
                return ResourceManager.GetString("TooltipAWOI", resourceCulture);
            }
        }
        
        public static string TooltipCCommunication {
            get {
                return ResourceManager.GetString("TooltipCCommunication", resourceCulture);
            }
        }
        
        public static string TooltipCData {
            get {
                return ResourceManager.GetString("TooltipCData", resourceCulture);
            }
        }
        
        public static string TooltipCECableLadder {
            get {
                return ResourceManager.GetString("TooltipCECableLadder", resourceCulture);
            }
        }
        
        public static string TooltipCECableLadderFitting {
            get {
                return ResourceManager.GetString("TooltipCECableLadderFitting", resourceCulture);
            }
        }
        
        public static string TooltipCECableTray {
            get {
                return ResourceManager.GetString("TooltipCECableTray", resourceCulture);
            }
        }
        
        public static string TooltipCECableTrayFitting {
            get {
                return ResourceManager.GetString("TooltipCECableTrayFitting", resourceCulture);
            }
        }
        
        public static string TooltipCECreateCableTray {
            get {
                return ResourceManager.GetString("TooltipCECreateCableTray", resourceCulture);
            }
        }
        
        public static string TooltipCEDozen {
            get {
                return ResourceManager.GetString("TooltipCEDozen", resourceCulture);
            }
        }
        
        public static string TooltipCEGK {
            get {
                return ResourceManager.GetString("TooltipCEGK", resourceCulture);
            }
        }
        
        public static string TooltipCentral {
            get {
                return ResourceManager.GetString("TooltipCentral", resourceCulture);
            }
        }
        
        public static string TooltipCERailKokers {
            get {
                return ResourceManager.GetString("TooltipCERailKokers", resourceCulture);
            }
        }
        
        public static string TooltipCEVK {
            get {
                return ResourceManager.GetString("TooltipCEVK", resourceCulture);
            }
        }
        
        public static string TooltipCEVloergoten {
            get {
                return ResourceManager.GetString("TooltipCEVloergoten", resourceCulture);
            }
        }
        
        public static string TooltipCEWandgoten {
            get {
                return ResourceManager.GetString("TooltipCEWandgoten", resourceCulture);
            }
        }
        
        public static string TooltipCEZuilen {
            get {
                return ResourceManager.GetString("TooltipCEZuilen", resourceCulture);
            }
        }
        
        public static string TooltipChangeDatabase {
            get {
                return ResourceManager.GetString("TooltipChangeDatabase", resourceCulture);
            }
        }
        
        public static string TooltipChangeUser {
            get {
                return ResourceManager.GetString("TooltipChangeUser", resourceCulture);
            }
        }
        
        public static string TooltipCHConsistency {
            get {
                return ResourceManager.GetString("TooltipCHConsistency", resourceCulture);
            }
        }
        
        public static string TooltipCheck {
            get {
                return ResourceManager.GetString("TooltipCheck", resourceCulture);
            }
        }
        
        public static string TooltipCheckAll {
            get {
                return ResourceManager.GetString("TooltipCheckAll", resourceCulture);
            }
        }
        
        public static string TooltipCheckNone {
            get {
                return ResourceManager.GetString("TooltipCheckNone", resourceCulture);
            }
        }
        
        public static string TooltipCHModel {
            get {
                return ResourceManager.GetString("TooltipCHModel", resourceCulture);
            }
        }
        
        public static string TooltipCloud {
            get {
                return ResourceManager.GetString("TooltipCloud", resourceCulture);
            }
        }
        
        public static string TooltipCMedia {
            get {
                return ResourceManager.GetString("TooltipCMedia", resourceCulture);
            }
        }
        
        public static string TooltipCNurse {
            get {
                return ResourceManager.GetString("TooltipCNurse", resourceCulture);
            }
        }
        
        public static string TooltipCommunication {
            get {
                return ResourceManager.GetString("TooltipCommunication", resourceCulture);
            }
        }
        
        public static string TooltipCopyItemToClipboard {
            get {
                return ResourceManager.GetString("TooltipCopyItemToClipboard", resourceCulture);
            }
        }
        
        public static string TooltipCopySubrailToClipboard {
            get {
                return ResourceManager.GetString("TooltipCopySubrailToClipboard", resourceCulture);
            }
        }
        
        public static string TooltipCSound {
            get {
                return ResourceManager.GetString("TooltipCSound", resourceCulture);
            }
        }
        
        public static string TooltipCSwitchboards {
            get {
                return ResourceManager.GetString("TooltipCSwitchboards", resourceCulture);
            }
        }
        
        public static string TooltipDBlock {
            get {
                return ResourceManager.GetString("TooltipDBlock", resourceCulture);
            }
        }
        
        public static string TooltipDCS {
            get {
                return ResourceManager.GetString("TooltipDCS", resourceCulture);
            }
        }
        
        public static string TooltipDEscheme {
            get {
                return ResourceManager.GetString("TooltipDEscheme", resourceCulture);
            }
        }
        
        public static string TooltipDFittings {
            get {
                return ResourceManager.GetString("TooltipDFittings", resourceCulture);
            }
        }
        
        public static string TooltipDObject {
            get {
                return ResourceManager.GetString("TooltipDObject", resourceCulture);
            }
        }
        
        public static string TooltipDocumentation {
            get {
                return ResourceManager.GetString("TooltipDocumentation", resourceCulture);
            }
        }
        
        public static string TooltipDownloads {
            get {
                return ResourceManager.GetString("TooltipDownloads", resourceCulture);
            }
        }
        
        public static string TooltipDPipes {
            get {
                return ResourceManager.GetString("TooltipDPipes", resourceCulture);
            }
        }
        
        public static string TooltipDPlumbing {
            get {
                return ResourceManager.GetString("TooltipDPlumbing", resourceCulture);
            }
        }
        
        public static string TooltipDProject {
            get {
                return ResourceManager.GetString("TooltipDProject", resourceCulture);
            }
        }
        
        public static string TooltipDrain {
            get {
                return ResourceManager.GetString("TooltipDrain", resourceCulture);
            }
        }
        
        public static string TooltipDRefresh {
            get {
                return ResourceManager.GetString("TooltipDRefresh", resourceCulture);
            }
        }
        
        public static string TooltipDRevise {
            get {
                return ResourceManager.GetString("TooltipDRevise", resourceCulture);
            }
        }
        
        public static string TooltipE2Communication {
            get {
                return ResourceManager.GetString("TooltipE2Communication", resourceCulture);
            }
        }
        
        public static string TooltipE2dArrows {
            get {
                return ResourceManager.GetString("TooltipE2dArrows", resourceCulture);
            }
        }
        
        public static string TooltipE2dCai {
            get {
                return ResourceManager.GetString("TooltipE2dCai", resourceCulture);
            }
        }
        
        public static string TooltipE2dCCTV {
            get {
                return ResourceManager.GetString("TooltipE2dCCTV", resourceCulture);
            }
        }
        
        public static string TooltipE2dData {
            get {
                return ResourceManager.GetString("TooltipE2dData", resourceCulture);
            }
        }
        
        public static string TooltipE2dDevices {
            get {
                return ResourceManager.GetString("TooltipE2dDevices", resourceCulture);
            }
        }
        
        public static string TooltipE2dElctrical {
            get {
                return ResourceManager.GetString("TooltipE2dElctrical", resourceCulture);
            }
        }
        
        public static string TooltipE2dFire {
            get {
                return ResourceManager.GetString("TooltipE2dFire", resourceCulture);
            }
        }
        
        public static string TooltipE2dGrounding {
            get {
                return ResourceManager.GetString("TooltipE2dGrounding", resourceCulture);
            }
        }
        
        public static string TooltipE2dLightning {
            get {
                return ResourceManager.GetString("TooltipE2dLightning", resourceCulture);
            }
        }
        
        public static string TooltipE2dMedia {
            get {
                return ResourceManager.GetString("TooltipE2dMedia", resourceCulture);
            }
        }
        
        public static string TooltipE2dNurse {
            get {
                return ResourceManager.GetString("TooltipE2dNurse", resourceCulture);
            }
        }
        
        public static string TooltipE2dOutlet {
            get {
                return ResourceManager.GetString("TooltipE2dOutlet", resourceCulture);
            }
        }
        
        public static string TooltipE2dProtection {
            get {
                return ResourceManager.GetString("TooltipE2dProtection", resourceCulture);
            }
        }
        
        public static string TooltipE2dSecurity {
            get {
                return ResourceManager.GetString("TooltipE2dSecurity", resourceCulture);
            }
        }
        
        public static string TooltipE2dSwitches {
            get {
                return ResourceManager.GetString("TooltipE2dSwitches", resourceCulture);
            }
        }
        
        public static string TooltipEHV {
            get {
                return ResourceManager.GetString("TooltipEHV", resourceCulture);
            }
        }
        
        public static string TooltipEHVDevices {
            get {
                return ResourceManager.GetString("TooltipEHVDevices", resourceCulture);
            }
        }
        
        public static string TooltipEHVOutlet {
            get {
                return ResourceManager.GetString("TooltipEHVOutlet", resourceCulture);
            }
        }
        
        public static string TooltipEHVSwitch {
            get {
                return ResourceManager.GetString("TooltipEHVSwitch", resourceCulture);
            }
        }
        
        public static string TooltipElectrical {
            get {
                return ResourceManager.GetString("TooltipElectrical", resourceCulture);
            }
        }
        
        public static string TooltipHBoiler {
            get {
                return ResourceManager.GetString("TooltipHBoiler", resourceCulture);
            }
        }
        
        public static string TooltipHBuffer {
            get {
                return ResourceManager.GetString("TooltipHBuffer", resourceCulture);
            }
        }
        
        public static string TooltipHCoolingComponents {
            get {
                return ResourceManager.GetString("TooltipHCoolingComponents", resourceCulture);
            }
        }
        
        public static string TooltipHCoolingConnectors {
            get {
                return ResourceManager.GetString("TooltipHCoolingConnectors", resourceCulture);
            }
        }
        
        public static string TooltipHeating {
            get {
                return ResourceManager.GetString("TooltipHeating", resourceCulture);
            }
        }
        
        public static string TooltipHelp {
            get {
                return ResourceManager.GetString("TooltipHelp", resourceCulture);
            }
        }
        
        public static string TooltipHGKW {
            get {
                return ResourceManager.GetString("TooltipHGKW", resourceCulture);
            }
        }
        
        public static string TooltipHHeatExchanger {
            get {
                return ResourceManager.GetString("TooltipHHeatExchanger", resourceCulture);
            }
        }
        
        public static string TooltipHHeatingConnectors {
            get {
                return ResourceManager.GetString("TooltipHHeatingConnectors", resourceCulture);
            }
        }
        
        public static string TooltipHHeatingDevices {
            get {
                return ResourceManager.GetString("TooltipHHeatingDevices", resourceCulture);
            }
        }
        
        public static string TooltipHHeatingFittings {
            get {
                return ResourceManager.GetString("TooltipHHeatingFittings", resourceCulture);
            }
        }
        
        public static string TooltipHPipes {
            get {
                return ResourceManager.GetString("TooltipHPipes", resourceCulture);
            }
        }
        
        public static string TooltipHReplaceHeating {
            get {
                return ResourceManager.GetString("TooltipHReplaceHeating", resourceCulture);
            }
        }
        
        public static string TooltipIE {
            get {
                return ResourceManager.GetString("TooltipIE", resourceCulture);
            }
        }
        
        public static string TooltipIEFamilies {
            get {
                return ResourceManager.GetString("TooltipIEFamilies", resourceCulture);
            }
        }
        
        public static string TooltipIEScheme {
            get {
                return ResourceManager.GetString("TooltipIEScheme", resourceCulture);
            }
        }
        
        public static string TooltipIETechlineE {
            get {
                return ResourceManager.GetString("TooltipIETechlineE", resourceCulture);
            }
        }
        
        public static string TooltipIETechlineI {
            get {
                return ResourceManager.GetString("TooltipIETechlineI", resourceCulture);
            }
        }
        
        public static string TooltipLCreate {
            get {
                return ResourceManager.GetString("TooltipLCreate", resourceCulture);
            }
        }
        
        public static string TooltipLEmergency {
            get {
                return ResourceManager.GetString("TooltipLEmergency", resourceCulture);
            }
        }
        
        public static string TooltipLFixtures {
            get {
                return ResourceManager.GetString("TooltipLFixtures", resourceCulture);
            }
        }
        
        public static string TooltipLightning {
            get {
                return ResourceManager.GetString("TooltipLightning", resourceCulture);
            }
        }
        
        public static string TooltipLogin {
            get {
                return ResourceManager.GetString("TooltipLogin", resourceCulture);
            }
        }
        
        public static string TooltipLogout {
            get {
                return ResourceManager.GetString("TooltipLogout", resourceCulture);
            }
        }
        
        public static string TooltipLOutlet {
            get {
                return ResourceManager.GetString("TooltipLOutlet", resourceCulture);
            }
        }
        
        public static string TooltipLOutlet230V {
            get {
                return ResourceManager.GetString("TooltipLOutlet230V", resourceCulture);
            }
        }
        
        public static string TooltipLReplace {
            get {
                return ResourceManager.GetString("TooltipLReplace", resourceCulture);
            }
        }
        
        public static string TooltipLSwitch {
            get {
                return ResourceManager.GetString("TooltipLSwitch", resourceCulture);
            }
        }
        
        public static string TooltipM2dAir {
            get {
                return ResourceManager.GetString("TooltipM2dAir", resourceCulture);
            }
        }
        
        public static string TooltipM2dArrows {
            get {
                return ResourceManager.GetString("TooltipM2dArrows", resourceCulture);
            }
        }
        
        public static string TooltipM2dBoiler {
            get {
                return ResourceManager.GetString("TooltipM2dBoiler", resourceCulture);
            }
        }
        
        public static string TooltipM2dGas {
            get {
                return ResourceManager.GetString("TooltipM2dGas", resourceCulture);
            }
        }
        
        public static string TooltipM2dPipes {
            get {
                return ResourceManager.GetString("TooltipM2dPipes", resourceCulture);
            }
        }
        
        public static string TooltipM2dPump {
            get {
                return ResourceManager.GetString("TooltipM2dPump", resourceCulture);
            }
        }
        
        public static string TooltipM2dSymbols {
            get {
                return ResourceManager.GetString("TooltipM2dSymbols", resourceCulture);
            }
        }
        
        public static string TooltipM2dValve {
            get {
                return ResourceManager.GetString("TooltipM2dValve", resourceCulture);
            }
        }
        
        public static string TooltipM2dWater {
            get {
                return ResourceManager.GetString("TooltipM2dWater", resourceCulture);
            }
        }
        
        public static string TooltipManageUserProfile {
            get {
                return ResourceManager.GetString("TooltipManageUserProfile", resourceCulture);
            }
        }
        
        public static string TooltipMechanical {
            get {
                return ResourceManager.GetString("TooltipMechanical", resourceCulture);
            }
        }
        
        public static string TooltipOArticle {
            get {
                return ResourceManager.GetString("TooltipOArticle", resourceCulture);
            }
        }
        
        public static string TooltipOAutomatic {
            get {
                return ResourceManager.GetString("TooltipOAutomatic", resourceCulture);
            }
        }
        
        public static string TooltipOGroup {
            get {
                return ResourceManager.GetString("TooltipOGroup", resourceCulture);
            }
        }
        
        public static string TooltipOInherit {
            get {
                return ResourceManager.GetString("TooltipOInherit", resourceCulture);
            }
        }
        
        public static string TooltipOManual {
            get {
                return ResourceManager.GetString("TooltipOManual", resourceCulture);
            }
        }
        
        public static string TooltipOPosition {
            get {
                return ResourceManager.GetString("TooltipOPosition", resourceCulture);
            }
        }
        
        public static string TooltipOPrefab {
            get {
                return ResourceManager.GetString("TooltipOPrefab", resourceCulture);
            }
        }
        
        public static string TooltipOrganize {
            get {
                return ResourceManager.GetString("TooltipOrganize", resourceCulture);
            }
        }
        
        public static string TooltipPCSG {
            get {
                return ResourceManager.GetString("TooltipPCSG", resourceCulture);
            }
        }
        
        public static string TooltipPCSP {
            get {
                return ResourceManager.GetString("TooltipPCSP", resourceCulture);
            }
        }
        
        public static string TooltipPFaucet {
            get {
                return ResourceManager.GetString("TooltipPFaucet", resourceCulture);
            }
        }
        
        public static string TooltipPFireHose {
            get {
                return ResourceManager.GetString("TooltipPFireHose", resourceCulture);
            }
        }
        
        public static string TooltipPGasPipes {
            get {
                return ResourceManager.GetString("TooltipPGasPipes", resourceCulture);
            }
        }
        
        public static string TooltipPlumbing {
            get {
                return ResourceManager.GetString("TooltipPlumbing", resourceCulture);
            }
        }
        
        public static string TooltipPublish {
            get {
                return ResourceManager.GetString("TooltipPublish", resourceCulture);
            }
        }
        
        public static string TooltipPWaterPipes {
            get {
                return ResourceManager.GetString("TooltipPWaterPipes", resourceCulture);
            }
        }
        
        public static string TooltipRemote {
            get {
                return ResourceManager.GetString("TooltipRemote", resourceCulture);
            }
        }
        
        public static string TooltipSBeams {
            get {
                return ResourceManager.GetString("TooltipSBeams", resourceCulture);
            }
        }
        
        public static string TooltipSCCircuit {
            get {
                return ResourceManager.GetString("TooltipSCCircuit", resourceCulture);
            }
        }
        
        public static string TooltipScheme {
            get {
                return ResourceManager.GetString("TooltipScheme", resourceCulture);
            }
        }
        
        public static string TooltipSColumns {
            get {
                return ResourceManager.GetString("TooltipSColumns", resourceCulture);
            }
        }
        
        public static string TooltipSCPanel {
            get {
                return ResourceManager.GetString("TooltipSCPanel", resourceCulture);
            }
        }
        
        public static string TooltipSCWire {
            get {
                return ResourceManager.GetString("TooltipSCWire", resourceCulture);
            }
        }
        
        public static string TooltipSECCTV {
            get {
                return ResourceManager.GetString("TooltipSECCTV", resourceCulture);
            }
        }
        
        public static string TooltipSecurity {
            get {
                return ResourceManager.GetString("TooltipSecurity", resourceCulture);
            }
        }
        
        public static string TooltipSEFire {
            get {
                return ResourceManager.GetString("TooltipSEFire", resourceCulture);
            }
        }
        
        public static string TooltipSEHome {
            get {
                return ResourceManager.GetString("TooltipSEHome", resourceCulture);
            }
        }
        
        public static string TooltipSESecurity {
            get {
                return ResourceManager.GetString("TooltipSESecurity", resourceCulture);
            }
        }
        
        public static string TooltipSettings {
            get {
                return ResourceManager.GetString("TooltipSettings", resourceCulture);
            }
        }
        
        public static string TooltipSIsolated {
            get {
                return ResourceManager.GetString("TooltipSIsolated", resourceCulture);
            }
        }
    }
}
