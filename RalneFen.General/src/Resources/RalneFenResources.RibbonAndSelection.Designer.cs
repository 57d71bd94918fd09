namespace RalneFen.General.Resources {
    public partial class RalneFenResources {
        
        public static string RibbonDRevise {
            get {
                return ResourceManager.GetString("RibbonDRevise", resourceCulture);
            }
        }
        
        public static string RibbonE2dArrows {
            get {
                return ResourceManager.GetString("RibbonE2dArrows", resourceCulture);
            }
        }
        
        public static string RibbonE2dCai {
            get {
                return ResourceManager.GetString("RibbonE2dCai", resourceCulture);
            }
        }
        
        public static string RibbonE2dCCTV {
            get {
                return ResourceManager.GetString("RibbonE2dCCTV", resourceCulture);
            }
        }
        
        public static string RibbonE2dCommunication {
            get {
                return ResourceManager.GetString("RibbonE2dCommunication", resourceCulture);
            }
        }
        
        public static string RibbonE2dData {
            get {
                return ResourceManager.GetString("RibbonE2dData", resourceCulture);
            }
        }
        
        public static string RibbonE2dDevices {
            get {
                return ResourceManager.GetString("RibbonE2dDevices", resourceCulture);
            }
        }
        
        public static string RibbonE2dElctrical {
            get {
                return ResourceManager.GetString("RibbonE2dElctrical", resourceCulture);
            }
        }
        
        public static string RibbonE2dFire {
            get {
                return ResourceManager.GetString("RibbonE2dFire", resourceCulture);
            }
        }
        
        public static string RibbonE2dGrounding {
            get {
                return ResourceManager.GetString("RibbonE2dGrounding", resourceCulture);
            }
        }
        
        public static string RibbonE2dLightning {
            get {
                return ResourceManager.GetString("RibbonE2dLightning", resourceCulture);
            }
        }
        
        public static string RibbonE2dMedia {
            get {
                return ResourceManager.GetString("RibbonE2dMedia", resourceCulture);
            }
        }
        
        public static string RibbonE2dNurse {
            get {
                return ResourceManager.GetString("RibbonE2dNurse", resourceCulture);
            }
        }
        
        public static string RibbonE2dOutlet {
            get {
                return ResourceManager.GetString("RibbonE2dOutlet", resourceCulture);
            }
        }
        
        public static string RibbonE2dProtection {
            get {
                return ResourceManager.GetString("RibbonE2dProtection", resourceCulture);
            }
        }
        
        public static string RibbonE2dSecurity {
            get {
                return ResourceManager.GetString("RibbonE2dSecurity", resourceCulture);
            }
        }
        
        public static string RibbonE2dSwitches {
            get {
                return ResourceManager.GetString("RibbonE2dSwitches", resourceCulture);
            }
        }
        
        public static string RibbonEditRules {
            get {
                return ResourceManager.GetString("RibbonEditRules", resourceCulture);
            }
        }
        
        public static string RibbonEditRuleSets {
            get {
                return ResourceManager.GetString("RibbonEditRuleSets", resourceCulture);
            }
        }
        
        public static string RibbonEHV {
            get {
                return ResourceManager.GetString("RibbonEHV", resourceCulture);
            }
        }
        
        public static string RibbonEHVDevices {
            get {
                return ResourceManager.GetString("RibbonEHVDevices", resourceCulture);
            }
        }
        
        public static string RibbonEHVOutlet {
            get {
                return ResourceManager.GetString("RibbonEHVOutlet", resourceCulture);
            }
        }
        
        public static string RibbonEHVSwitch {
            get {
                return ResourceManager.GetString("RibbonEHVSwitch", resourceCulture);
            }
        }
        
        public static string RibbonElectrical {
            get {
                return ResourceManager.GetString("RibbonElectrical", resourceCulture);
            }
        }
        
        public static string RibbonEnorm {
            get {
                return ResourceManager.GetString("RibbonEnorm", resourceCulture);
            }
        }
        
        public static string RibbonExport {
            get {
                return ResourceManager.GetString("RibbonExport", resourceCulture);
            }
        }
        
        public static string RibbonFavorites {
            get {
                return ResourceManager.GetString("RibbonFavorites", resourceCulture);
            }
        }
        
        public static string RibbonGenerateGroups {
            get {
                return ResourceManager.GetString("RibbonGenerateGroups", resourceCulture);
            }
        }
        
        public static string RibbonGroupChanger {
            get {
                return ResourceManager.GetString("RibbonGroupChanger", resourceCulture);
            }
        }
        
        public static string RibbonGroupElements {
            get {
                return ResourceManager.GetString("RibbonGroupElements", resourceCulture);
            }
        }
        
        public static string RibbonHBoiler {
            get {
                return ResourceManager.GetString("RibbonHBoiler", resourceCulture);
            }
        }
        
        public static string RibbonHBuffer {
            get {
                return ResourceManager.GetString("RibbonHBuffer", resourceCulture);
            }
        }
        
        public static string RibbonHCoolingComponents {
            get {
                return ResourceManager.GetString("RibbonHCoolingComponents", resourceCulture);
            }
        }
        
        public static string RibbonHCoolingConnectors {
            get {
                return ResourceManager.GetString("RibbonHCoolingConnectors", resourceCulture);
            }
        }
        
        public static string RibbonHeating {
            get {
                return ResourceManager.GetString("RibbonHeating", resourceCulture);
            }
        }
        
        public static string RibbonHelp {
            get {
                return ResourceManager.GetString("RibbonHelp", resourceCulture);
            }
        }
        
        public static string RibbonHGKW {
            get {
                return ResourceManager.GetString("RibbonHGKW", resourceCulture);
            }
        }
        
        public static string RibbonHHeatExchanger {
            get {
                return ResourceManager.GetString("RibbonHHeatExchanger", resourceCulture);
            }
        }
        
        public static string RibbonHHeatingConnectors {
            get {
                return ResourceManager.GetString("RibbonHHeatingConnectors", resourceCulture);
            }
        }
        
        public static string RibbonHHeatingDevices {
            get {
                return ResourceManager.GetString("RibbonHHeatingDevices", resourceCulture);
            }
        }
        
        public static string RibbonHHeatingFittings {
            get {
                return ResourceManager.GetString("RibbonHHeatingFittings", resourceCulture);
            }
        }
        
        public static string RibbonHPipes {
            get {
                return ResourceManager.GetString("RibbonHPipes", resourceCulture);
            }
        }
        
        public static string RibbonHReplaceHeating {
            get {
                return ResourceManager.GetString("RibbonHReplaceHeating", resourceCulture);
            }
        }
        
        public static string RibbonIE {
            get {
                return ResourceManager.GetString("RibbonIE", resourceCulture);
            }
        }
        
        public static string RibbonIEFamilies {
            get {
                return ResourceManager.GetString("RibbonIEFamilies", resourceCulture);
            }
        }
        
        public static string RibbonIEScheme {
            get {
                return ResourceManager.GetString("RibbonIEScheme", resourceCulture);
            }
        }
        
        public static string RibbonIETechlineE {
            get {
                return ResourceManager.GetString("RibbonIETechlineE", resourceCulture);
            }
        }
        
        public static string RibbonIETechlineI {
            get {
                return ResourceManager.GetString("RibbonIETechlineI", resourceCulture);
            }
        }
        
        public static string RibbonLCreate {
            get {
                return ResourceManager.GetString("RibbonLCreate", resourceCulture);
            }
        }
        
        public static string RibbonLEmergency {
            get {
                return ResourceManager.GetString("RibbonLEmergency", resourceCulture);
            }
        }
        
        public static string RibbonLFixtures {
            get {
                return ResourceManager.GetString("RibbonLFixtures", resourceCulture);
            }
        }
        
        public static string RibbonLightning {
            get {
                return ResourceManager.GetString("RibbonLightning", resourceCulture);
            }
        }
        
        public static string RibbonLogin {
            get {
                return ResourceManager.GetString("RibbonLogin", resourceCulture);
            }
        }
        
        public static string RibbonLogout {
            get {
                return ResourceManager.GetString("RibbonLogout", resourceCulture);
            }
        }
        
        public static string RibbonLOutlet {
            get {
                return ResourceManager.GetString("RibbonLOutlet", resourceCulture);
            }
        }
        
        public static string RibbonLOutlet230V {
            get {
                return ResourceManager.GetString("RibbonLOutlet230V", resourceCulture);
            }
        }
        
        public static string RibbonLReplace {
            get {
                return ResourceManager.GetString("RibbonLReplace", resourceCulture);
            }
        }
        
        public static string RibbonLSwitch {
            get {
                return ResourceManager.GetString("RibbonLSwitch", resourceCulture);
            }
        }
        
        public static string RibbonM2dAir {
            get {
                return ResourceManager.GetString("RibbonM2dAir", resourceCulture);
            }
        }
        
        public static string RibbonM2dArrows {
            get {
                return ResourceManager.GetString("RibbonM2dArrows", resourceCulture);
            }
        }
        
        public static string RibbonM2dBoiler {
            get {
                return ResourceManager.GetString("RibbonM2dBoiler", resourceCulture);
            }
        }
        
        public static string RibbonM2dGas {
            get {
                return ResourceManager.GetString("RibbonM2dGas", resourceCulture);
            }
        }
        
        public static string RibbonM2dPipes {
            get {
                return ResourceManager.GetString("RibbonM2dPipes", resourceCulture);
            }
        }
        
        public static string RibbonM2dPump {
            get {
                return ResourceManager.GetString("RibbonM2dPump", resourceCulture);
            }
        }
        
        public static string RibbonM2dSymbols {
            get {
                return ResourceManager.GetString("RibbonM2dSymbols", resourceCulture);
            }
        }
        
        public static string RibbonM2dValve {
            get {
                return ResourceManager.GetString("RibbonM2dValve", resourceCulture);
            }
        }
        
        public static string RibbonM2dWater {
            get {
                return ResourceManager.GetString("RibbonM2dWater", resourceCulture);
            }
        }
        
        public static string RibbonMakeAssemblies {
            get {
                return ResourceManager.GetString("RibbonMakeAssemblies", resourceCulture);
            }
        }
        
        public static string RibbonMechanical {
            get {
                return ResourceManager.GetString("RibbonMechanical", resourceCulture);
            }
        }
        
        public static string RibbonOArticle {
            get {
                return ResourceManager.GetString("RibbonOArticle", resourceCulture);
            }
        }
        
        public static string RibbonOAutomatic {
            get {
                return ResourceManager.GetString("RibbonOAutomatic", resourceCulture);
            }
        }
        
        public static string RibbonOGroup {
            get {
                return ResourceManager.GetString("RibbonOGroup", resourceCulture);
            }
        }
        
        public static string RibbonOInherit {
            get {
                return ResourceManager.GetString("RibbonOInherit", resourceCulture);
            }
        }
        
        public static string RibbonOManual {
            get {
                return ResourceManager.GetString("RibbonOManual", resourceCulture);
            }
        }
        
        public static string RibbonOPosition {
            get {
                return ResourceManager.GetString("RibbonOPosition", resourceCulture);
            }
        }
        
        public static string RibbonOPrefab {
            get {
                return ResourceManager.GetString("RibbonOPrefab", resourceCulture);
            }
        }
        
        public static string RibbonOrganize {
            get {
                return ResourceManager.GetString("RibbonOrganize", resourceCulture);
            }
        }
        
        public static string RibbonParameterReplacer {
            get {
                return ResourceManager.GetString("RibbonParameterReplacer", resourceCulture);
            }
        }
        
        public static string RibbonPCSG {
            get {
                return ResourceManager.GetString("RibbonPCSG", resourceCulture);
            }
        }
        
        public static string RibbonPCSP {
            get {
                return ResourceManager.GetString("RibbonPCSP", resourceCulture);
            }
        }
        
        public static string RibbonPFaucet {
            get {
                return ResourceManager.GetString("RibbonPFaucet", resourceCulture);
            }
        }
        
        public static string RibbonPFireHose {
            get {
                return ResourceManager.GetString("RibbonPFireHose", resourceCulture);
            }
        }
        
        public static string RibbonPGasPipes {
            get {
                return ResourceManager.GetString("RibbonPGasPipes", resourceCulture);
            }
        }
        
        public static string RibbonPlumbing {
            get {
                return ResourceManager.GetString("RibbonPlumbing", resourceCulture);
            }
        }
        
        public static string RibbonProjectSelection {
            get {
                return ResourceManager.GetString("RibbonProjectSelection", resourceCulture);
            }
        }
        
        public static string RibbonPublish {
            get {
                return ResourceManager.GetString("RibbonPublish", resourceCulture);
            }
        }
        
        public static string RibbonPublishContent {
            get {
                return ResourceManager.GetString("RibbonPublishContent", resourceCulture);
            }
        }
        
        public static string RibbonPublishModel {
            get {
                return ResourceManager.GetString("RibbonPublishModel", resourceCulture);
            }
        }
        
        public static string RibbonPublishtoSharepoint {
            get {
                return ResourceManager.GetString("RibbonPublishtoSharepoint", resourceCulture);
            }
        }
        
        public static string RibbonPWaterPipes {
            get {
                return ResourceManager.GetString("RibbonPWaterPipes", resourceCulture);
            }
        }
        
        public static string RibbonRefreshViews {
            get {
                return ResourceManager.GetString("RibbonRefreshViews", resourceCulture);
            }
        }
        
        public static string RibbonRemote {
            get {
                return ResourceManager.GetString("RibbonRemote", resourceCulture);
            }
        }
        
        public static string RibbonRepairConsistency {
            get {
                return ResourceManager.GetString("RibbonRepairConsistency", resourceCulture);
            }
        }
        
        public static string RibbonRepairRules {
            get {
                return ResourceManager.GetString("RibbonRepairRules", resourceCulture);
            }
        }
        
        public static string RibbonReport {
            get {
                return ResourceManager.GetString("RibbonReport", resourceCulture);
            }
        }
        
        public static string RibbonRevisioning {
            get {
                return ResourceManager.GetString("RibbonRevisioning", resourceCulture);
            }
        }
        
        public static string RibbonRulesCheck {
            get {
                return ResourceManager.GetString("RibbonRulesCheck", resourceCulture);
            }
        }
        
        public static string RibbonSaveFamilies {
            get {
                return ResourceManager.GetString("RibbonSaveFamilies", resourceCulture);
            }
        }
        
        public static string RibbonSBeams {
            get {
                return ResourceManager.GetString("RibbonSBeams", resourceCulture);
            }
        }
        
        public static string RibbonSCCircuit {
            get {
                return ResourceManager.GetString("RibbonSCCircuit", resourceCulture);
            }
        }
        
        public static string RibbonScheme {
            get {
                return ResourceManager.GetString("RibbonScheme", resourceCulture);
            }
        }
        
        public static string RibbonSColumns {
            get {
                return ResourceManager.GetString("RibbonSColumns", resourceCulture);
            }
        }
        
        public static string RibbonSCPanel {
            get {
                return ResourceManager.GetString("RibbonSCPanel", resourceCulture);
            }
        }
        
        public static string RibbonSCWire {
            get {
                return ResourceManager.GetString("RibbonSCWire", resourceCulture);
            }
        }
        
        public static string RibbonSECCTV {
            get {
                return ResourceManager.GetString("RibbonSECCTV", resourceCulture);
            }
        }
        
        public static string RibbonSEFire {
            get {
                return ResourceManager.GetString("RibbonSEFire", resourceCulture);
            }
        }
        
        public static string RibbonSEHome {
            get {
                return ResourceManager.GetString("RibbonSEHome", resourceCulture);
            }
        }
        
        public static string RibbonSecurity {
            get {
                return ResourceManager.GetString("RibbonSecurity", resourceCulture);
            }
        }
        
        public static string RibbonSESecurity {
            get {
                return ResourceManager.GetString("RibbonSESecurity", resourceCulture);
            }
        }
        
        public static string RibbonSetCOGParameters {
            get {
                return ResourceManager.GetString("RibbonSetCOGParameters", resourceCulture);
            }
        }
        
        public static string RibbonSettings {
            get {
                return ResourceManager.GetString("RibbonSettings", resourceCulture);
            }
        }
        
        public static string RibbonSIsolated {
            get {
                return ResourceManager.GetString("RibbonSIsolated", resourceCulture);
            }
        }
        
        public static string RibbonSPFittings {
            get {
                return ResourceManager.GetString("RibbonSPFittings", resourceCulture);
            }
        }
        
        public static string RibbonSPHead {
            get {
                return ResourceManager.GetString("RibbonSPHead", resourceCulture);
            }
        }
        
        public static string RibbonSPile {
            get {
                return ResourceManager.GetString("RibbonSPile", resourceCulture);
            }
        }
        
        public static string RibbonSPPipes {
            get {
                return ResourceManager.GetString("RibbonSPPipes", resourceCulture);
            }
        }
        
        public static string RibbonSprinkler {
            get {
                return ResourceManager.GetString("RibbonSprinkler", resourceCulture);
            }
        }
        
        public static string RibbonStandard {
            get {
                return ResourceManager.GetString("RibbonStandard", resourceCulture);
            }
        }
        
        public static string RibbonStructure {
            get {
                return ResourceManager.GetString("RibbonStructure", resourceCulture);
            }
        }
        
        public static string RibbonSupport {
            get {
                return ResourceManager.GetString("RibbonSupport", resourceCulture);
            }
        }
        
        public static string RibbonSyncProjectInfo {
            get {
                return ResourceManager.GetString("RibbonSyncProjectInfo", resourceCulture);
            }
        }
        
        public static string RibbonTag {
            get {
                return ResourceManager.GetString("RibbonTag", resourceCulture);
            }
        }
        
        public static string RibbonTCalculateCOG {
            get {
                return ResourceManager.GetString("RibbonTCalculateCOG", resourceCulture);
            }
        }
        
        public static string RibbonTCOGProperties {
            get {
                return ResourceManager.GetString("RibbonTCOGProperties", resourceCulture);
            }
        }
        
        public static string RibbonTDialux {
            get {
                return ResourceManager.GetString("RibbonTDialux", resourceCulture);
            }
        }
        
        public static string RibbonTHideLinked {
            get {
                return ResourceManager.GetString("RibbonTHideLinked", resourceCulture);
            }
        }
        
        public static string RibbonTObject {
            get {
                return ResourceManager.GetString("RibbonTObject", resourceCulture);
            }
        }
        
        public static string RibbonTools {
            get {
                return ResourceManager.GetString("RibbonTools", resourceCulture);
            }
        }
        
        public static string RibbonTOpenings {
            get {
                return ResourceManager.GetString("RibbonTOpenings", resourceCulture);
            }
        }
        
        public static string RibbonTShowLinked {
            get {
                return ResourceManager.GetString("RibbonTShowLinked", resourceCulture);
            }
        }
        
        public static string RibbonTVABI {
            get {
                return ResourceManager.GetString("RibbonTVABI", resourceCulture);
            }
        }
        
        public static string RibbonUploadStandard {
            get {
                return ResourceManager.GetString("RibbonUploadStandard", resourceCulture);
            }
        }
        
        public static string RibbonUUpdate {
            get {
                return ResourceManager.GetString("RibbonUUpdate", resourceCulture);
            }
        }
        
        public static string RibbonVault {
            get {
                return ResourceManager.GetString("RibbonVault", resourceCulture);
            }
        }
        
        public static string RibbonViews {
            get {
                return ResourceManager.GetString("RibbonViews", resourceCulture);
            }
        }
        
        public static string Rise {
            get {
                return ResourceManager.GetString("Rise", resourceCulture);
            }
        }
        
        public static string Rod_diameter {
            get {
                return ResourceManager.GetString("Rod_diameter", resourceCulture);
            }
        }
        
        public static string Rod_length {
            get {
                return ResourceManager.GetString("Rod_length", resourceCulture);
            }
        }
        
        public static string RondeDakSparing {
            get {
                return ResourceManager.GetString("RondeDakSparing", resourceCulture);
            }
        }
        
        public static string RondeStaffel {
            get {
                return ResourceManager.GetString("RondeStaffel", resourceCulture);
            }
        }
        
        public static string RondeVloerSparing {
            get {
                return ResourceManager.GetString("RondeVloerSparing", resourceCulture);
            }
        }
        
        public static string RondeWandSparing {
            get {
                return ResourceManager.GetString("RondeWandSparing", resourceCulture);
            }
        }
        
        public static string Roof {
            get {
                return ResourceManager.GetString("Roof", resourceCulture);
            }
        }
        
        public static string Room_Space {
            get {
                return ResourceManager.GetString("Room_Space", resourceCulture);
            }
        }
        
        public static string Room_temperature {
            get {
                return ResourceManager.GetString("Room_temperature", resourceCulture);
            }
        }
        
        public static string RoomName {
            get {
                return ResourceManager.GetString("RoomName", resourceCulture);
            }
        }
        
        public static string RoomNumber {
            get {
                return ResourceManager.GetString("RoomNumber", resourceCulture);
            }
        }
        
        public static string Rooster {
            get {
                return ResourceManager.GetString("Rooster", resourceCulture);
            }
        }
        
        public static string Roosters {
            get {
                return ResourceManager.GetString("Roosters", resourceCulture);
            }
        }
        
        public static string RotateAroundX {
            get {
                return ResourceManager.GetString("RotateAroundX", resourceCulture);
            }
        }
        
        public static string RotateAroundXParameter {
            get {
                return ResourceManager.GetString("RotateAroundXParameter", resourceCulture);
            }
        }
        
        public static string RotateAroundY {
            get {
                return ResourceManager.GetString("RotateAroundY", resourceCulture);
            }
        }
        
        public static string RotateLeft {
            get {
                return ResourceManager.GetString("RotateLeft", resourceCulture);
            }
        }
        
        public static string RotateNone {
            get {
                return ResourceManager.GetString("RotateNone", resourceCulture);
            }
        }
        
        public static string RotateRight {
            get {
                return ResourceManager.GetString("RotateRight", resourceCulture);
            }
        }
        
        public static string Rotating {
            get {
                return ResourceManager.GetString("Rotating", resourceCulture);
            }
        }
        
        public static string Rotation {
            get {
                return ResourceManager.GetString("Rotation", resourceCulture);
            }
        }
        
        public static string RouteErrors {
            get {
                return ResourceManager.GetString("RouteErrors", resourceCulture);
            }
        }
        
        public static string RowLeftOffset {
            get {
                return ResourceManager.GetString("RowLeftOffset", resourceCulture);
            }
        }
        
        public static string RowNo {
            get {
                return ResourceManager.GetString("RowNo", resourceCulture);
            }
        }
        
        public static string RowNoProperties {
            get {
                return ResourceManager.GetString("RowNoProperties", resourceCulture);
            }
        }
        
        public static string RowTopOffset {
            get {
                return ResourceManager.GetString("RowTopOffset", resourceCulture);
            }
        }
        
        public static string s5_CollectionOnly {
            get {
                return ResourceManager.GetString("s5_CollectionOnly", resourceCulture);
            }
        }
        
        public static string s5_Distance {
            get {
                return ResourceManager.GetString("s5_Distance", resourceCulture);
            }
        }
        
        public static string s5_Height {
            get {
                return ResourceManager.GetString("s5_Height", resourceCulture);
            }
        }
        
        public static string s5_Kijkrichting {
            get {
                return ResourceManager.GetString("s5_Kijkrichting", resourceCulture);
            }
        }
        
        public static string s5_LookingDepth {
            get {
                return ResourceManager.GetString("s5_LookingDepth", resourceCulture);
            }
        }
        
        public static string s5_MiddleofObject {
            get {
                return ResourceManager.GetString("s5_MiddleofObject", resourceCulture);
            }
        }
        
        public static string s5_MultipleAreas {
            get {
                return ResourceManager.GetString("s5_MultipleAreas", resourceCulture);
            }
        }
        
        public static string s5_ViewTemplate {
            get {
                return ResourceManager.GetString("s5_ViewTemplate", resourceCulture);
            }
        }
        
        public static string s6_Verdiepingen {
            get {
                return ResourceManager.GetString("s6_Verdiepingen", resourceCulture);
            }
        }
        
        public static string SameDomain {
            get {
                return ResourceManager.GetString("SameDomain", resourceCulture);
            }
        }
        
        public static string SameShape {
            get {
                return ResourceManager.GetString("SameShape", resourceCulture);
            }
        }
        
        public static string SameSize {
            get {
                return ResourceManager.GetString("SameSize", resourceCulture);
            }
        }
        
        public static string SaveAndFinish {
            get {
                return ResourceManager.GetString("SaveAndFinish", resourceCulture);
            }
        }
        
        public static string SavedLayoutForReport {
            get {
                return ResourceManager.GetString("SavedLayoutForReport", resourceCulture);
            }
        }
        
        public static string SaveLayout {
            get {
                return ResourceManager.GetString("SaveLayout", resourceCulture);
            }
        }
        
        public static string SaveLayoutAndReturnToLayoutSelectionPage {
            get {
                return ResourceManager.GetString("SaveLayoutAndReturnToLayoutSelectionPage", resourceCulture);
            }
        }
        
        public static string SaveTableContents {
            get {
                return ResourceManager.GetString("SaveTableContents", resourceCulture);
            }
        }
        
        public static string ScheduleFilterType {
            get {
                return ResourceManager.GetString("ScheduleFilterType", resourceCulture);
            }
        }
        
        public static string Schedules {
            get {
                return ResourceManager.GetString("Schedules", resourceCulture);
            }
        }
        
        public static string ScheduleTemplate {
            get {
                return ResourceManager.GetString("ScheduleTemplate", resourceCulture);
            }
        }
        
        public static string Schema {
            get {
                return ResourceManager.GetString("Schema", resourceCulture);
            }
        }
        
        public static string SearchInLibrary {
            get {
                return ResourceManager.GetString("SearchInLibrary", resourceCulture);
            }
        }
        
        public static string SearchKeys {
            get {
                return ResourceManager.GetString("SearchKeys", resourceCulture);
            }
        }
        
        public static string SearchPageUserContent {
            get {
                return ResourceManager.GetString("SearchPageUserContent", resourceCulture);
            }
        }
        
        public static string SearchResult {
            get {
                return ResourceManager.GetString("SearchResult", resourceCulture);
            }
        }
        
        public static string SecondaryDimensionStyle {
            get {
                return ResourceManager.GetString("SecondaryDimensionStyle", resourceCulture);
            }
        }
        
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        public static string SectionFilters {
            get {
                return ResourceManager.GetString("SectionFilters", resourceCulture);
            }
        }
        
        public static string SeeDetailsForFailedItems {
            get {
                return ResourceManager.GetString("SeeDetailsForFailedItems", resourceCulture);
            }
        }
        
        public static string SegmentsNotParallel {
            get {
                return ResourceManager.GetString("SegmentsNotParallel", resourceCulture);
            }
        }
        
        public static string SegmentsParallel {
            get {
                return ResourceManager.GetString("SegmentsParallel", resourceCulture);
            }
        }
        
        public static string Select_Item {
            get {
                return ResourceManager.GetString("Select_Item", resourceCulture);
            }
        }
        
        public static string SelectBaseObject {
            get {
                return ResourceManager.GetString("SelectBaseObject", resourceCulture);
            }
        }
        
        public static string SelectCategoriesToFilter {
            get {
                return ResourceManager.GetString("SelectCategoriesToFilter", resourceCulture);
            }
        }
        
        public static string SelectCategory {
            get {
                return ResourceManager.GetString("SelectCategory", resourceCulture);
            }
        }
        
        public static string SelectColumns {
            get {
                return ResourceManager.GetString("SelectColumns", resourceCulture);
            }
        }
        
        public static string SelectConnector {
            get {
                return ResourceManager.GetString("SelectConnector", resourceCulture);
            }
        }
        
        public static string SelectConnectorToMove {
            get {
                return ResourceManager.GetString("SelectConnectorToMove", resourceCulture);
            }
        }
        
        public static string SelectConnectorToRotate {
            get {
                return ResourceManager.GetString("SelectConnectorToRotate", resourceCulture);
            }
        }
        
        public static string SelectCriterium {
            get {
                return ResourceManager.GetString("SelectCriterium", resourceCulture);
            }
        }
        
        public static string SelectDesiredSolution {
            get {
                return ResourceManager.GetString("SelectDesiredSolution", resourceCulture);
            }
        }
        
        public static string selectDesiredWorkflowLabel {
            get {
                return ResourceManager.GetString("selectDesiredWorkflowLabel", resourceCulture);
            }
        }
        
        public static string SelectDimensionsToReOrder {
            get {
                return ResourceManager.GetString("SelectDimensionsToReOrder", resourceCulture);
            }
        }
        
        public static string SelectedDocumentationTypeNotValidForLite {
            get {
                return ResourceManager.GetString("SelectedDocumentationTypeNotValidForLite", resourceCulture);
            }
        }
        
        public static string SelectedItems {
            get {
                return ResourceManager.GetString("SelectedItems", resourceCulture);
            }
        }
        
        public static string SelectedParameters {
            get {
                return ResourceManager.GetString("SelectedParameters", resourceCulture);
            }
        }
        
        public static string SelectedTooMuch {
            get {
                return ResourceManager.GetString("SelectedTooMuch", resourceCulture);
            }
        }
        
        public static string SelectElements {
            get {
                return ResourceManager.GetString("SelectElements", resourceCulture);
            }
        }
        
        public static string SelectElements_2 {
            get {
                return ResourceManager.GetString("SelectElements_2", resourceCulture);
            }
        }
        
        public static string SelectElements1 {
            get {
                return ResourceManager.GetString("SelectElements1", resourceCulture);
            }
        }
        
        public static string SelectElementToDistribute {
            get {
                return ResourceManager.GetString("SelectElementToDistribute", resourceCulture);
            }
        }
        
        public static string SelectFamilyForMapping {
            get {
                return ResourceManager.GetString("SelectFamilyForMapping", resourceCulture);
            }
        }
        
        public static string SelectFamilyInstance {
            get {
                return ResourceManager.GetString("SelectFamilyInstance", resourceCulture);
            }
        }
        
        public static string SelectFamilyTemplate {
            get {
                return ResourceManager.GetString("SelectFamilyTemplate", resourceCulture);
            }
        }
        
        public static string SelectFamilyToDistribute {
            get {
                return ResourceManager.GetString("SelectFamilyToDistribute", resourceCulture);
            }
        }
        
        public static string SelectFamilyToReadReferencePlanes {
            get {
                return ResourceManager.GetString("SelectFamilyToReadReferencePlanes", resourceCulture);
            }
        }
        
        public static string SelectFamilyTypeForCouplings {
            get {
                return ResourceManager.GetString("SelectFamilyTypeForCouplings", resourceCulture);
            }
        }
        
        public static string SelectFilterCategories {
            get {
                return ResourceManager.GetString("SelectFilterCategories", resourceCulture);
            }
        }
        
        public static string SelectFolderMsg_Families {
            get {
                return ResourceManager.GetString("SelectFolderMsg_Families", resourceCulture);
            }
        }
        
        public static string SelectFoundationBeam {
            get {
                return ResourceManager.GetString("SelectFoundationBeam", resourceCulture);
            }
        }
        
        public static string Selectie {
            get {
                return ResourceManager.GetString("Selectie", resourceCulture);
            }
        }
        
        public static string SelectIESFolder {
            get {
                return ResourceManager.GetString("SelectIESFolder", resourceCulture);
            }
        }
        
        public static string SelectImportFile {
            get {
                return ResourceManager.GetString("SelectImportFile", resourceCulture);
            }
        }
        
        public static string Selection {
            get {
                return ResourceManager.GetString("Selection", resourceCulture);
            }
        }
        
        public static string SelectionIsEmpty {
            get {
                return ResourceManager.GetString("SelectionIsEmpty", resourceCulture);
            }
        }
        
        public static string SelectItem {
            get {
                return ResourceManager.GetString("SelectItem", resourceCulture);
            }
        }
        
        public static string SelectItemToReplace {
            get {
                return ResourceManager.GetString("SelectItemToReplace", resourceCulture);
            }
        }
        
        public static string SelectLayout {
            get {
                return ResourceManager.GetString("SelectLayout", resourceCulture);
            }
        }
        
        public static string SelectLayoutCopySource {
            get {
                return ResourceManager.GetString("SelectLayoutCopySource", resourceCulture);
            }
        }
        
        public static string SelectLayoutFirst {
            get {
                return ResourceManager.GetString("SelectLayoutFirst", resourceCulture);
            }
        }
        
        public static string SelectLevelsViews {
            get {
                return ResourceManager.GetString("SelectLevelsViews", resourceCulture);
            }
        }
        
        public static string SelectMovingConnector {
            get {
                return ResourceManager.GetString("SelectMovingConnector", resourceCulture);
            }
        }
        
        public static string SelectObjectsInModel {
            get {
                return ResourceManager.GetString("SelectObjectsInModel", resourceCulture);
            }
        }
        
        public static string SelectOriginFamily {
            get {
                return ResourceManager.GetString("SelectOriginFamily", resourceCulture);
            }
        }
        
        public static string SelectPanels {
            get {
                return ResourceManager.GetString("SelectPanels", resourceCulture);
            }
        }
        
        public static string SelectPath {
            get {
                return ResourceManager.GetString("SelectPath", resourceCulture);
            }
        }
    }
}
