namespace RalneFen.General.Resources {
    using System;
    
    
    public partial class RalneFenResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Voltmeting.
        /// </summary>
        public static string descVoltage {
            get {
                return ResourceManager.GetString("descVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WCD.
        /// </summary>
        public static string descWCD {
            get {
                return ResourceManager.GetString("descWCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WCD Kracht.
        /// </summary>
        public static string descWCDKracht {
            get {
                return ResourceManager.GetString("descWCDKracht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design sheets.
        /// </summary>
        public static string DesignSheets {
            get {
                return ResourceManager.GetString("DesignSheets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detect clashes.
        /// </summary>
        public static string DetectClashes {
            get {
                return ResourceManager.GetString("DetectClashes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detect web requests url each computer.
        /// </summary>
        public static string DetectRequests {
            get {
                return ResourceManager.GetString("DetectRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEBUG ONLY.
        /// </summary>
        public static string DetectRequestsDesc {
            get {
                return ResourceManager.GetString("DetectRequestsDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcCropboxVisible.
        /// </summary>
        public static string dgcCropboxVisible {
            get {
                return ResourceManager.GetString("dgcCropboxVisible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcCutType.
        /// </summary>
        public static string dgcCutType {
            get {
                return ResourceManager.GetString("dgcCutType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcCutTypeBySection.
        /// </summary>
        public static string dgcCutTypeBySection {
            get {
                return ResourceManager.GetString("dgcCutTypeBySection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcCutTypeDefault.
        /// </summary>
        public static string dgcCutTypeDefault {
            get {
                return ResourceManager.GetString("dgcCutTypeDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcDimensions.
        /// </summary>
        public static string dgcDimensions {
            get {
                return ResourceManager.GetString("dgcDimensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcDimensionType.
        /// </summary>
        public static string dgcDimensionType {
            get {
                return ResourceManager.GetString("dgcDimensionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcElementOnly.
        /// </summary>
        public static string dgcElementOnly {
            get {
                return ResourceManager.GetString("dgcElementOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcElements.
        /// </summary>
        public static string dgcElements {
            get {
                return ResourceManager.GetString("dgcElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcFarClip.
        /// </summary>
        public static string dgcFarClip {
            get {
                return ResourceManager.GetString("dgcFarClip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcLayoutName.
        /// </summary>
        public static string dgcLayoutName {
            get {
                return ResourceManager.GetString("dgcLayoutName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcProjectGroup.
        /// </summary>
        public static string dgcProjectGroup {
            get {
                return ResourceManager.GetString("dgcProjectGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcRangeName.
        /// </summary>
        public static string dgcRangeName {
            get {
                return ResourceManager.GetString("dgcRangeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewName.
        /// </summary>
        public static string dgcViewName {
            get {
                return ResourceManager.GetString("dgcViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewName3D.
        /// </summary>
        public static string dgcViewName3D {
            get {
                return ResourceManager.GetString("dgcViewName3D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameBack.
        /// </summary>
        public static string dgcViewNameBack {
            get {
                return ResourceManager.GetString("dgcViewNameBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameBottom.
        /// </summary>
        public static string dgcViewNameBottom {
            get {
                return ResourceManager.GetString("dgcViewNameBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameFront.
        /// </summary>
        public static string dgcViewNameFront {
            get {
                return ResourceManager.GetString("dgcViewNameFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameLeftSide.
        /// </summary>
        public static string dgcViewNameLeftSide {
            get {
                return ResourceManager.GetString("dgcViewNameLeftSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameLegend.
        /// </summary>
        public static string dgcViewNameLegend {
            get {
                return ResourceManager.GetString("dgcViewNameLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameRightSide.
        /// </summary>
        public static string dgcViewNameRightSide {
            get {
                return ResourceManager.GetString("dgcViewNameRightSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameSchedule.
        /// </summary>
        public static string dgcViewNameSchedule {
            get {
                return ResourceManager.GetString("dgcViewNameSchedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameSectionBack.
        /// </summary>
        public static string dgcViewNameSectionBack {
            get {
                return ResourceManager.GetString("dgcViewNameSectionBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameSectionDown.
        /// </summary>
        public static string dgcViewNameSectionDown {
            get {
                return ResourceManager.GetString("dgcViewNameSectionDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameSectionFront.
        /// </summary>
        public static string dgcViewNameSectionFront {
            get {
                return ResourceManager.GetString("dgcViewNameSectionFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameSectionLeft.
        /// </summary>
        public static string dgcViewNameSectionLeft {
            get {
                return ResourceManager.GetString("dgcViewNameSectionLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameSectionRight.
        /// </summary>
        public static string dgcViewNameSectionRight {
            get {
                return ResourceManager.GetString("dgcViewNameSectionRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameSectionUp.
        /// </summary>
        public static string dgcViewNameSectionUp {
            get {
                return ResourceManager.GetString("dgcViewNameSectionUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewNameTop.
        /// </summary>
        public static string dgcViewNameTop {
            get {
                return ResourceManager.GetString("dgcViewNameTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewPort.
        /// </summary>
        public static string dgcViewPort {
            get {
                return ResourceManager.GetString("dgcViewPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewTemplate.
        /// </summary>
        public static string dgcViewTemplate {
            get {
                return ResourceManager.GetString("dgcViewTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dgcViewType.
        /// </summary>
        public static string dgcViewType {
            get {
                return ResourceManager.GetString("dgcViewType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagram settings.
        /// </summary>
        public static string DiagramSettings {
            get {
                return ResourceManager.GetString("DiagramSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose Diagram Type.
        /// </summary>
        public static string DiagramType {
            get {
                return ResourceManager.GetString("DiagramType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dialux files (*.lpv)|*.lpv|All files (*.*)|*.*.
        /// </summary>
        public static string DialuxFileFormat {
            get {
                return ResourceManager.GetString("DialuxFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameter.
        /// </summary>
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameter_leg.
        /// </summary>
        public static string Diameter_leg {
            get {
                return ResourceManager.GetString("Diameter_leg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameter_tank.
        /// </summary>
        public static string Diameter_tank {
            get {
                return ResourceManager.GetString("Diameter_tank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameter.
        /// </summary>
        public static string DiameterShort {
            get {
                return ResourceManager.GetString("DiameterShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameters are not equal.
        /// </summary>
        public static string DiametersNotEqual {
            get {
                return ResourceManager.GetString("DiametersNotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameters should be equal.
        /// </summary>
        public static string DiametersShouldBeEqual {
            get {
                return ResourceManager.GetString("DiametersShouldBeEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameter should not be 0.0.
        /// </summary>
        public static string DiameterZero {
            get {
                return ResourceManager.GetString("DiameterZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension.
        /// </summary>
        public static string Dimension {
            get {
                return ResourceManager.GetString("Dimension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension_description.
        /// </summary>
        public static string Dimension_description {
            get {
                return ResourceManager.GetString("Dimension_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension moves with the selected element, when the zone is picked. When do not pick, the dimension stays at its position during the placement of the selected element.
        /// </summary>
        public static string DimensionBottomTooltip {
            get {
                return ResourceManager.GetString("DimensionBottomTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimensioning.
        /// </summary>
        public static string DimensioningHeader {
            get {
                return ResourceManager.GetString("DimensioningHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension.
        /// </summary>
        public static string DimensionLabel {
            get {
                return ResourceManager.GetString("DimensionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension moves with the selected element, when the zone is picked. When do not pick, the dimension stays at its position during the placement of the selected element.
        /// </summary>
        public static string DimensionLeftTooltip {
            get {
                return ResourceManager.GetString("DimensionLeftTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension line.
        /// </summary>
        public static string DimensionLine {
            get {
                return ResourceManager.GetString("DimensionLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension moves with the selected element, when the zone is picked. When do not pick, the dimension stays at its position during the placement of the selected element.
        /// </summary>
        public static string DimensionRightTooltip {
            get {
                return ResourceManager.GetString("DimensionRightTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension moves with the selected element, when the zone is picked. When do not pick, the dimension stays at its position during the placement of the selected element.
        /// </summary>
        public static string DimensionTopTooltip {
            get {
                return ResourceManager.GetString("DimensionTopTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction&apos;s vector is zero vector.
        /// </summary>
        public static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction&apos;s vector is zero vector.
        /// </summary>
        public static string DirectionZero {
            get {
                return ResourceManager.GetString("DirectionZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discipline.
        /// </summary>
        public static string Discipline {
            get {
                return ResourceManager.GetString("Discipline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formaat diepte/diam gat.
        /// </summary>
        public static string DisplaySparingGridCompact {
            get {
                return ResourceManager.GetString("DisplaySparingGridCompact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance between connectors.
        /// </summary>
        public static string Distance_between_connectors {
            get {
                return ResourceManager.GetString("Distance_between_connectors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance connector-connector horizontal.
        /// </summary>
        public static string Distance_horizontal_between_connectors {
            get {
                return ResourceManager.GetString("Distance_horizontal_between_connectors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance to next connector.
        /// </summary>
        public static string Distance_to_connector {
            get {
                return ResourceManager.GetString("Distance_to_connector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance to floor.
        /// </summary>
        public static string Distance_to_floor {
            get {
                return ResourceManager.GetString("Distance_to_floor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance to wall.
        /// </summary>
        public static string Distance_to_wall {
            get {
                return ResourceManager.GetString("Distance_to_wall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance connector-connector vertical.
        /// </summary>
        public static string Distance_vertical_between_connectors {
            get {
                return ResourceManager.GetString("Distance_vertical_between_connectors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distances.
        /// </summary>
        public static string Distances {
            get {
                return ResourceManager.GetString("Distances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Te ver - Af&quot;.
        /// </summary>
        public static string DistanceToElement {
            get {
                return ResourceManager.GetString("DistanceToElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verdelen.
        /// </summary>
        public static string Distribute {
            get {
                return ResourceManager.GetString("Distribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribution and Organisation.
        /// </summary>
        public static string DistributeHeader {
            get {
                return ResourceManager.GetString("DistributeHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distributie.
        /// </summary>
        public static string Distribution {
            get {
                return ResourceManager.GetString("Distribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legenda weergeven over n aantal kolommen.
        /// </summary>
        public static string DivideViewsInRows {
            get {
                return ResourceManager.GetString("DivideViewsInRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voortzetten?.
        /// </summary>
        public static string DoContinue {
            get {
                return ResourceManager.GetString("DoContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Document_New {
            get {
                object obj = ResourceManager.GetObject("Document_New", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Documentatie voltooid.
        /// </summary>
        public static string DocumentationFinished {
            get {
                return ResourceManager.GetString("DocumentationFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Domein.
        /// </summary>
        public static string Domain {
            get {
                return ResourceManager.GetString("Domain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DoSet.
        /// </summary>
        public static string DoSet {
            get {
                return ResourceManager.GetString("DoSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neer.
        /// </summary>
        public static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading Family Definitions from Modelbuilder....
        /// </summary>
        public static string DownloadingFamilyDefinitions {
            get {
                return ResourceManager.GetString("DownloadingFamilyDefinitions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download van updates in de achtergrond...
        ///Stap 1: downloaden van nieuwe bestanden..
        ///Even geduld a.u.b...
        ///Venster mag gesloten worden.
        ///.
        /// </summary>
        public static string DownloadingUpdatedFiles {
            get {
                return ResourceManager.GetString("DownloadingUpdatedFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DrawItem geslaagd.
        /// </summary>
        public static string DrawItem {
            get {
                return ResourceManager.GetString("DrawItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laat los.
        /// </summary>
        public static string Drop {
            get {
                return ResourceManager.GetString("Drop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duct Connector.
        /// </summary>
        public static string DuctConnector {
            get {
                return ResourceManager.GetString("DuctConnector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oval Duct Connector.
        /// </summary>
        public static string DuctConnectorOval {
            get {
                return ResourceManager.GetString("DuctConnectorOval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rechthoekige Duct Connector.
        /// </summary>
        public static string DuctConnectorRectangular {
            get {
                return ResourceManager.GetString("DuctConnectorRectangular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ronde Duct Connector.
        /// </summary>
        public static string DuctConnectorRound {
            get {
                return ResourceManager.GetString("DuctConnectorRound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DuctType.
        /// </summary>
        public static string DuctType {
            get {
                return ResourceManager.GetString("DuctType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DWG Export.
        /// </summary>
        public static string DWGExport {
            get {
                return ResourceManager.GetString("DWGExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element.
        /// </summary>
        public static string Element {
            get {
                return ResourceManager.GetString("Element", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element ID.
        /// </summary>
        public static string ElementId {
            get {
                return ResourceManager.GetString("ElementId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elementoorsprong.
        /// </summary>
        public static string ElementOrigin {
            get {
                return ResourceManager.GetString("ElementOrigin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elementen liggen boven het picked-point. Selecteer andere ruimte(n) waaraan u elementen wilt toevoegen.
        /// </summary>
        public static string ElementsAreAboveSpace {
            get {
                return ResourceManager.GetString("ElementsAreAboveSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elementen liggen onder het picked-point. Selecteer andere ruimte(n) waaraan u elementen wilt toevoegen.
        /// </summary>
        public static string ElementsAreBelowSpace {
            get {
                return ResourceManager.GetString("ElementsAreBelowSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element weight.
        /// </summary>
        public static string ElementWeight {
            get {
                return ResourceManager.GetString("ElementWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Familiemap in UploadFiles/Objects ontbreekt of is leeg. U heeft die map zelf aangemaakt of de objecten ontbreken.
        /// </summary>
        public static string EmptyFamilyContainer {
            get {
                return ResourceManager.GetString("EmptyFamilyContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waarden-set is leeg. Vul waarden in of cancel voor terug.
        /// </summary>
        public static string EmptySet {
            get {
                return ResourceManager.GetString("EmptySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eindpunt.
        /// </summary>
        public static string EndPoint {
            get {
                return ResourceManager.GetString("EndPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beweeg de muis naar stopplaats voor %1%:.
        /// </summary>
        public static string EnterEndPointFor {
            get {
                return ResourceManager.GetString("EnterEndPointFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer nieuwe naam in voor %1%.
        /// </summary>
        public static string EnterNameFor {
            get {
                return ResourceManager.GetString("EnterNameFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer een naam in voor dit Favoriet.
        /// </summary>
        public static string EnterNameForFavorite {
            get {
                return ResourceManager.GetString("EnterNameForFavorite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer nieuwe naam in voor dit kopie-tekening.
        /// </summary>
        public static string EnterNameForLayoutCopy {
            get {
                return ResourceManager.GetString("EnterNameForLayoutCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer nieuwe naam in voor deze tekening.
        /// </summary>
        public static string EnterNameForNewLayout {
            get {
                return ResourceManager.GetString("EnterNameForNewLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer een naam in voor dit Tekening.
        /// </summary>
        public static string EnterNameForSheet {
            get {
                return ResourceManager.GetString("EnterNameForSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer een naam in voor dit Standaard.
        /// </summary>
        public static string EnterNameForStandard {
            get {
                return ResourceManager.GetString("EnterNameForStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer de nieuwe naam in voor dit %1% en druk de ENTER-toets in, of druk op ESCAPE om te annuleren.
        /// </summary>
        public static string EnterNewNameFor {
            get {
                return ResourceManager.GetString("EnterNewNameFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer nieuwe naam in voor deze tekening.
        /// </summary>
        public static string EnterNewNameForLayout {
            get {
                return ResourceManager.GetString("EnterNewNameForLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer nieuwe Naam voor deze %1%.
        /// </summary>
        public static string EnterOptionSetName {
            get {
                return ResourceManager.GetString("EnterOptionSetName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer het pad in voor het %1% en druk op ENTER, of druk op ESCAPE om te annuleren.
        /// </summary>
        public static string EnterPathForItem {
            get {
                return ResourceManager.GetString("EnterPathForItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Klik om punt in te voeren.
        /// </summary>
        public static string EnterPoint {
            get {
                return ResourceManager.GetString("EnterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer positie voor eerste bemaating.
        /// </summary>
        public static string EnterPositionFor1stDimension {
            get {
                return ResourceManager.GetString("EnterPositionFor1stDimension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer toekomstige %1% Prefix voor hernoemde elementen in zoals jij ook wilt dat ze beginnen. Laat leeg om niks te doen met elementen met dezelfde %1%.
        /// </summary>
        public static string EnterPrefix {
            get {
                return ResourceManager.GetString("EnterPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beweeg de muis naar startpunt voor %1%: !!Geen snaptypes!!.
        /// </summary>
        public static string EnterStartingPointFor {
            get {
                return ResourceManager.GetString("EnterStartingPointFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer begin nummer in voor nieuw %1% .
        /// </summary>
        public static string EnterStartNumber {
            get {
                return ResourceManager.GetString("EnterStartNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer nieuwe naam in voor %1%.
        /// </summary>
        public static string EnterTypeName {
            get {
                return ResourceManager.GetString("EnterTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voer %1 in, of kies een optie.
        /// </summary>
        public static string EnterValueOrChooseOption {
            get {
                return ResourceManager.GetString("EnterValueOrChooseOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equal.
        /// </summary>
        public static string Equal {
            get {
                return ResourceManager.GetString("Equal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equal bemating.
        /// </summary>
        public static string EqualDimensionHeader {
            get {
                return ResourceManager.GetString("EqualDimensionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blokschema is niet gegenereerd.
        /// </summary>
        public static string err_BlokschemaNotGenerated {
            get {
                return ResourceManager.GetString("err_BlokschemaNotGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Busleiding niet aangemaakt. Een busleiding met dit busleidingnummer bestaat al.
        ///&quot;1&quot;.
        /// </summary>
        public static string err_BusLineAlreadyExists {
            get {
                return ResourceManager.GetString("err_BusLineAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Busleiding niet gevonden.
        /// </summary>
        public static string err_BusLineNotFound {
            get {
                return ResourceManager.GetString("err_BusLineNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Busleidingouder niet gevonden.
        /// </summary>
        public static string err_BusLineParentNotFound {
            get {
                return ResourceManager.GetString("err_BusLineParentNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ongeldige scheme selectie.
        ///Kan dit scheme niet plaatsen onder/boven:.
        ///{0}.
        /// </summary>
        public static string err_CantPlaceFamilyInView {
            get {
                return ResourceManager.GetString("err_CantPlaceFamilyInView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check (een van) de vervangingen is mislukt! Controleer het resultaat aangezien de geschetste wijzigingen niet kloppen met het uiteindelijke resultaat.
        ///Voer opnieuw &apos;aanpassingen controleren&apos; uit om de verschillen weer te geven.
        ///Melding: .
        /// </summary>
        public static string err_CheckOneOrMoreReplacementsFailed {
            get {
                return ResourceManager.GetString("err_CheckOneOrMoreReplacementsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check van de vervanging is mislukt! Controleer het resultaat aangezien de geschetste wijzigingen niet kloppen met het uiteindelijke resultaat.
        ///Voer opnieuw &apos;aanpassingen controleren&apos; uit om de verschillen weer te geven.
        ///Melding: .
        /// </summary>
        public static string err_CheckReplacementFailed {
            get {
                return ResourceManager.GetString("err_CheckReplacementFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circuit niet aangemaakt. Een circuit met dit circuitnummer bestaat al onder de kast.
        ///&quot;1&quot;.
        /// </summary>
        public static string err_CircuitAlreadyExists {
            get {
                return ResourceManager.GetString("err_CircuitAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kon circuitlegenda niet aanmaken.
        /// </summary>
        public static string err_CircuitLegendNotCreated {
            get {
                return ResourceManager.GetString("err_CircuitLegendNotCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plaats circuiten binnen een &apos;E- schema&apos; . U kunt geen losstaande circuiten aanmaken zonder %1%.
        /// </summary>
        public static string err_CircuitLocationNotAllowed {
            get {
                return ResourceManager.GetString("err_CircuitLocationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circuit niet gevonden.
        /// </summary>
        public static string err_CircuitNotFound {
            get {
                return ResourceManager.GetString("err_CircuitNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circuitantwoorden uit bestand kloppen niet en zullen onjuiste resultaten opleveren bij gebruik van %1%.
        ///In &apos;Instellingen&apos; tabblad, omlijntype, ben je gemigreerd. Reset dit bestand naar default %2%.
        ///
        ///Sluit AutoCad af, loop naar map %3%, verwijder kopieVeelvoudigeAntwoorden.txt en alle enkele circuiten, start AutoCad opnieuw op, run aanmaken schema&apos;s..
        /// </summary>
        public static string err_CircuitOrderGetsIncorrect {
            get {
                return ResourceManager.GetString("err_CircuitOrderGetsIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circuitouder niet gevonden. Circuit kon niet aangemaakt worden.
        /// </summary>
        public static string err_CircuitParentNotFound {
            get {
                return ResourceManager.GetString("err_CircuitParentNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circulaire verbinding gevonden. Verbinding uit lus nemen voor het maken van de schema&apos;s.
        /// </summary>
        public static string err_CircularSupplyPanelReference {
            get {
                return ResourceManager.GetString("err_CircularSupplyPanelReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel kolommen komen niet overeen met parameters in model.
        /// </summary>
        public static string err_ColumnsAndPropertiesNotEqual {
            get {
                return ResourceManager.GetString("err_ColumnsAndPropertiesNotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Een of meer connectoren uit this set niet gevonden in huidige selectie.
        /// </summary>
        public static string Err_ConnectorIsNotInSelection {
            get {
                return ResourceManager.GetString("Err_ConnectorIsNotInSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Er is een fout opgetreden bij het aanmaken van het type. Voer de actie opnieuw uit. Gaat dit niet goed... neem contact op met ondersteuning. Foutmelding: .
        /// </summary>
        public static string Err_CreatingType {
            get {
                return ResourceManager.GetString("Err_CreatingType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standaard instelling kon niet geladen worden.
        /// </summary>
        public static string err_DefaultItemNotFound {
            get {
                return ResourceManager.GetString("err_DefaultItemNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The definition is incorrect!.
        /// </summary>
        public static string err_DefinitionIncorrect {
            get {
                return ResourceManager.GetString("err_DefinitionIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No ViewFamilyTypes found with name `Doorsnedes`, `Partier aanzichten` or `Elevations`!.
        /// </summary>
        public static string err_Documentation_NoViewFamilyTypesFound {
            get {
                return ResourceManager.GetString("err_Documentation_NoViewFamilyTypesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M-modellen moeten worden voorbereid voor documentatie met behulp van  `Externe verbindingen`..
        /// </summary>
        public static string err_Documentation_ProjectNotReadyForDocumentation {
            get {
                return ResourceManager.GetString("err_Documentation_ProjectNotReadyForDocumentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Documentation cannot be executed because the project is not saved..
        /// </summary>
        public static string err_Documentation_ProjectNotSaved {
            get {
                return ResourceManager.GetString("err_Documentation_ProjectNotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waarde in parameter discipline is leeg.
        /// </summary>
        public static string err_Documentation_SubDisciplineParameterEmpty {
            get {
                return ResourceManager.GetString("err_Documentation_SubDisciplineParameterEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document is niet voorzien van parameter discipline.
        /// </summary>
        public static string err_Documentation_SubDisciplineParameterMissing {
            get {
                return ResourceManager.GetString("err_Documentation_SubDisciplineParameterMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voorvertoningstekening is niet aangemaakt.
        /// </summary>
        public static string err_DraftingViewNotCreated {
            get {
                return ResourceManager.GetString("err_DraftingViewNotCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout bij het aanmaken van tabellen.
        /// </summary>
        public static string err_ErrorCreatingTables {
            get {
                return ResourceManager.GetString("err_ErrorCreatingTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout bij het updaten van panelen.
        /// </summary>
        public static string err_ErrorUpdatingPanels {
            get {
                return ResourceManager.GetString("err_ErrorUpdatingPanels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rapporten niet aangemaakt.
        /// </summary>
        public static string err_ESchemaSchedulesNotProcessedTitle {
            get {
                return ResourceManager.GetString("err_ESchemaSchedulesNotProcessedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bestand is in gebruik..
        /// </summary>
        public static string Err_FileInUse {
            get {
                return ResourceManager.GetString("Err_FileInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kon geen bestand vinden voor dit familie type.
        /// </summary>
        public static string err_FileNotFound {
            get {
                return ResourceManager.GetString("err_FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header is leeg.
        /// </summary>
        public static string err_HeaderIsEmpty {
            get {
                return ResourceManager.GetString("err_HeaderIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verplaatsen naar bron &apos;1&apos; uit selectie &apos;2&apos; niet gelukt.
        /// </summary>
        public static string err_IncorrectSupplySourceForMove {
            get {
                return ResourceManager.GetString("err_IncorrectSupplySourceForMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element met invalidecode gevonden.
        /// </summary>
        public static string err_InvalidCode {
            get {
                return ResourceManager.GetString("err_InvalidCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ongeldige klasse voor Next circuits. Let op &apos;&lt;&gt;&apos; zal worden toegevoegd.
        /// </summary>
        public static string err_InvalidLoadClassInNextCircuits {
            get {
                return ResourceManager.GetString("err_InvalidLoadClassInNextCircuits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ongeldig aantal polen op de kast &apos;1&apos;.
        /// </summary>
        public static string err_InvalidPanelBoardPoleNumber {
            get {
                return ResourceManager.GetString("err_InvalidPanelBoardPoleNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Handeling kan uitgevoerd worden omdat deze in een Familie-document staat...&quot;1&quot;.
        /// </summary>
        public static string err_IsFamilyDocument {
            get {
                return ResourceManager.GetString("err_IsFamilyDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Niveaus niet aangemaakt.
        /// </summary>
        public static string err_LevelsNotCreated {
            get {
                return ResourceManager.GetString("err_LevelsNotCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;1&apos; heeft meerdere voedingen.
        /// </summary>
        public static string err_ModelOneSupplyPerPrefixErrorForTemplate {
            get {
                return ResourceManager.GetString("err_ModelOneSupplyPerPrefixErrorForTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefix &apos;1&apos; komt niet voor in de opbouw.
        /// </summary>
        public static string err_ModelPrefixErrorForTemplate {
            get {
                return ResourceManager.GetString("err_ModelPrefixErrorForTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Het project schema komt niet overeen:.
        ///&apos;1&apos;.
        /// </summary>
        public static string err_ModelStructureErrorForTemplate {
            get {
                return ResourceManager.GetString("err_ModelStructureErrorForTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen actieve %1%!.
        /// </summary>
        public static string err_NoActivePanel {
            get {
                return ResourceManager.GetString("err_NoActivePanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen blokschemadata gevonden.
        /// </summary>
        public static string err_NoBlokschemaData {
            get {
                return ResourceManager.GetString("err_NoBlokschemaData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen circuits om te controleren.
        /// </summary>
        public static string err_NoCircuitsChecked {
            get {
                return ResourceManager.GetString("err_NoCircuitsChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen familie geselecteerd.
        /// </summary>
        public static string err_NoFamilySelected {
            get {
                return ResourceManager.GetString("err_NoFamilySelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen importeerbare circuit-elementen gevonden in het Revit-model.
        /// </summary>
        public static string err_NoImportableElectricalCircuitFoundInRevitModel {
            get {
                return ResourceManager.GetString("err_NoImportableElectricalCircuitFoundInRevitModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen importeerbare elementen (&apos;1&apos;) gevonden in het Revit-model.
        /// </summary>
        public static string err_NoImportableElementsFoundInRevitModel {
            get {
                return ResourceManager.GetString("err_NoImportableElementsFoundInRevitModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen panelen gevonden, geen gegevens om blokschemaverslag voor te maken.
        /// </summary>
        public static string err_NoPanelDataForBlokschema {
            get {
                return ResourceManager.GetString("err_NoPanelDataForBlokschema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen panelen zijn gevonden in het Revit-model.
        /// </summary>
        public static string err_NoPanelsFoundInRevitModel {
            get {
                return ResourceManager.GetString("err_NoPanelsFoundInRevitModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen panelen geïmporteerd; kontroleer het ophalen van circuit-elementen aan het beginpunt van het importeren.
        /// </summary>
        public static string err_NoPanelsImported {
            get {
                return ResourceManager.GetString("err_NoPanelsImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen rechten om settings-bestand op te slaan.
        /// </summary>
        public static string err_NoPermissionOnSettingsFile {
            get {
                return ResourceManager.GetString("err_NoPermissionOnSettingsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen rapportage kolommen zijn beschikbaar .
        /// </summary>
        public static string err_NoReportColumns {
            get {
                return ResourceManager.GetString("err_NoReportColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout op connectoren! Controleer en vergelijk deze met de connectors uit de DBase. Misschien zijn er gaten gedicht die niet verwijderd mogen worden, kijk of je wijzigingen aangebracht hebt aan het pakket. Of neem contact op met RalneFen voor ondersteuning..
        /// </summary>
        public static string Err_OnConnectors {
            get {
                return ResourceManager.GetString("Err_OnConnectors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eén of meer schema&apos;s konden niet worden geplaatst. 
        ///In de root van project vindt u een &apos;Foutenlogbestand&apos; waarin de gevonden iems en fouten staan..
        /// </summary>
        public static string err_OneOrMoreFamiliesFailedToInsert {
            get {
                return ResourceManager.GetString("err_OneOrMoreFamiliesFailedToInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kast sub of tableau niet aangemaakt. Een kast met het kastnummer bestaat al.
        ///&quot;&apos;1&apos;&quot;.
        /// </summary>
        public static string err_PanelAlreadyExists {
            get {
                return ResourceManager.GetString("err_PanelAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout bij aanpassen van paneelindeling.
        /// </summary>
        public static string err_PanelDivisionChangeFailed {
            get {
                return ResourceManager.GetString("err_PanelDivisionChangeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout bij het invoegen van paneelindeling.
        /// </summary>
        public static string err_PanelDivisionFailedToInsert {
            get {
                return ResourceManager.GetString("err_PanelDivisionFailedToInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elke kast moet een prefix hebben binnen het project met dezelfde prefix. De kast &apos;1&apos; heeft 2 maal dezelfde prefix!.
        /// </summary>
        public static string err_PanelPrefixError {
            get {
                return ResourceManager.GetString("err_PanelPrefixError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Het aanmaken van voedingscircuiten voor alle kasten is mislukt.
        /// </summary>
        public static string err_PanelsPowerSupplyCircuitsNotCreated {
            get {
                return ResourceManager.GetString("err_PanelsPowerSupplyCircuitsNotCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %1% in model toegevoegd, vervangen en/of verwijderd.
        /// </summary>
        public static string err_panelsReplacedOrRemovedInModel {
            get {
                return ResourceManager.GetString("err_panelsReplacedOrRemovedInModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Het pad &apos;1&apos;. bestaat niet. Controleer pad..
        /// </summary>
        public static string err_PathDoesNotExist {
            get {
                return ResourceManager.GetString("err_PathDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document moet zijn voorzien van een parameter discipline..
        /// </summary>
        public static string ERR_PD_MissingSubDisciplineParameter {
            get {
                return ResourceManager.GetString("ERR_PD_MissingSubDisciplineParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout bij het positioneren.
        /// </summary>
        public static string err_PositionCalculationFailed {
            get {
                return ResourceManager.GetString("err_PositionCalculationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hoofdvoeding niet aangemaakt. Een hoofdvoeding met dit hoofdvoedingnummer bestaat al.
        ///&quot;1&quot;.
        /// </summary>
        public static string err_PowerSupplyAlreadyExists {
            get {
                return ResourceManager.GetString("err_PowerSupplyAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Er worden nog Hoofdvoedingen gemaakt onder dit %1%, verwijder eerst deze hoofdvoedingen.
        /// </summary>
        public static string err_PowerSupplyNotEmpty {
            get {
                return ResourceManager.GetString("err_PowerSupplyNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hoofdvoeding niet gevonden.
        /// </summary>
        public static string err_PowerSupplyNotFound {
            get {
                return ResourceManager.GetString("err_PowerSupplyNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hoofdvoedingsouder niet gevonden.
        /// </summary>
        public static string err_PowerSupplyParentNotFound {
            get {
                return ResourceManager.GetString("err_PowerSupplyParentNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eigenschap niet op te halen.
        /// </summary>
        public static string err_PropertyNotRetrievable {
            get {
                return ResourceManager.GetString("err_PropertyNotRetrievable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eigenschap van header &apos;1&apos; is leeg.
        /// </summary>
        public static string err_PropertyOfHeaderEmpty {
            get {
                return ResourceManager.GetString("err_PropertyOfHeaderEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resetten van systeemfamilie&apos;s gefaald...
        /// </summary>
        public static string err_ResetSystemFamiliesFailed {
            get {
                return ResourceManager.GetString("err_ResetSystemFamiliesFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schema is niet gegenereerd.
        /// </summary>
        public static string err_SchemaNotGenerated {
            get {
                return ResourceManager.GetString("err_SchemaNotGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elk schema moet een eigenschap hebben genaamd `&apos;1&apos;` welke niet leeg is in het schemafamilietype..
        /// </summary>
        public static string err_SchemaPrefixError {
            get {
                return ResourceManager.GetString("err_SchemaPrefixError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aanmaken van scheme&apos;s en projectparameters gefaald...
        ///&quot;Flow beëindigd&quot;.
        /// </summary>
        public static string err_SchemeGroupingFailed {
            get {
                return ResourceManager.GetString("err_SchemeGroupingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formaat voor schema&apos;s niet gevonden op bestandspad: .
        /// </summary>
        public static string err_SectionForPanelSortingNotFound {
            get {
                return ResourceManager.GetString("err_SectionForPanelSortingNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen busleiding node geselecteerd.
        /// </summary>
        public static string err_SelectedNodeNoBusLine {
            get {
                return ResourceManager.GetString("err_SelectedNodeNoBusLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen circuit node geselecteerd.
        /// </summary>
        public static string err_SelectedNodeNoCircuit {
            get {
                return ResourceManager.GetString("err_SelectedNodeNoCircuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen kast node geselecteerd.
        /// </summary>
        public static string err_SelectedNodeNoPanel {
            get {
                return ResourceManager.GetString("err_SelectedNodeNoPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen hoofdvoeding node geselecteerd.
        /// </summary>
        public static string err_SelectedNodeNoPowerSupply {
            get {
                return ResourceManager.GetString("err_SelectedNodeNoPowerSupply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen hoofdvoeding node en geen subrail node geselecteerd.
        /// </summary>
        public static string err_SelectedNodeNoPowerSupplyOrSubRail {
            get {
                return ResourceManager.GetString("err_SelectedNodeNoPowerSupplyOrSubRail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen subrail node geselecteerd.
        /// </summary>
        public static string err_SelectedNodeNoSubRail {
            get {
                return ResourceManager.GetString("err_SelectedNodeNoSubRail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen gebruikerscircuit node geselecteerd.
        /// </summary>
        public static string err_SelectedNodeNoUserCircuit {
            get {
                return ResourceManager.GetString("err_SelectedNodeNoUserCircuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geselecteerde kast is niet actief.
        /// </summary>
        public static string err_SelectedPanelNotActive {
            get {
                return ResourceManager.GetString("err_SelectedPanelNotActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settingsbestand back-up niet verwijderd.
        /// </summary>
        public static string err_SettingsBakFileNotRemoved {
            get {
                return ResourceManager.GetString("err_SettingsBakFileNotRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settingsbestand is read-only. Geen rechten om te wijzigen.
        /// </summary>
        public static string err_SettingsFileReadOnly {
            get {
                return ResourceManager.GetString("err_SettingsFileReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bron en doel zijn hetzelfde. Vergeet niet het doeleinde aan te passen.
        /// </summary>
        public static string Err_SourceAndTargetAreSame {
            get {
                return ResourceManager.GetString("Err_SourceAndTargetAreSame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subrail niet aangemaakt. Een subrail met dit subrailnummer bestaat al.
        ///&quot;1&quot;.
        /// </summary>
        public static string err_SubRailAlreadyExists {
            get {
                return ResourceManager.GetString("err_SubRailAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Er worden nog busleidingen gemaakt onder deze subrail. Verwijder eerst deze busleidingen.
        /// </summary>
        public static string err_SubRailNotEmpty {
            get {
                return ResourceManager.GetString("err_SubRailNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subrail niet gevonden.
        /// </summary>
        public static string err_SubRailNotFound {
            get {
                return ResourceManager.GetString("err_SubRailNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subrailouder niet gevonden.
        /// </summary>
        public static string err_SubRailParentNotFound {
            get {
                return ResourceManager.GetString("err_SubRailParentNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Doelconnector is al gekoppeld.
        /// </summary>
        public static string Err_TargetConnectorIsConnected {
            get {
                return ResourceManager.GetString("Err_TargetConnectorIsConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circuit &apos;1&apos; heeft ongeldig circuitnummer of circuitbenaming.
        ///Circuitnummer kan niet eindigen met een &apos;.&apos;, heeft je wel een &apos;.&apos; nodig? Kies dan een benaming..
        /// </summary>
        public static string err_TemplateCircuitCodeError {
            get {
                return ResourceManager.GetString("err_TemplateCircuitCodeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefix &apos;1&apos; bestaat meerdere malen.
        /// </summary>
        public static string err_TemplatePrefixError {
            get {
                return ResourceManager.GetString("err_TemplatePrefixError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout bij verwerken pijpleiding data: parameter &apos;1&apos; bestaat niet voor type &apos;2&apos;.
        /// </summary>
        public static string err_UnableToProcessDataForPipeType {
            get {
                return ResourceManager.GetString("err_UnableToProcessDataForPipeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circuitnummers zullen onjuist worden geupdatet, herschrijving airflow antwoorden niet uitgevoerd.
        ///Verwijder bestand, of corrigeer het.
        ///Het aanmaken van schema&apos;s is correct uitgevoerd..
        /// </summary>
        public static string err_UpdateNotExecutedBecauseOfError {
            get {
                return ResourceManager.GetString("err_UpdateNotExecutedBecauseOfError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sommige circuiten in het model zijn overschreven, hierdoor kloppen de bestandsantwoorden niet meer. Verwijder het bestand onder map Fout/%1% en ken circuitnaam toe met &apos;CONTROLEREN&apos; als functie.
        ///.
        /// </summary>
        public static string err_UserCircuitsOverWritten {
            get {
                return ResourceManager.GetString("err_UserCircuitsOverWritten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rechtop zetten van elementen is mislukt.
        /// </summary>
        public static string err_VerticalOrientationFailed {
            get {
                return ResourceManager.GetString("err_VerticalOrientationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toevoegen mislukt.
        ///Afboeken mislukt.
        ///Verbinden towJackpanels mislukt.
        ///Verbinden Kast en Jackpanel mislukt.
        ///.
        /// </summary>
        public static string errAdditionFailed {
            get {
                return ResourceManager.GetString("errAdditionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geannoteerde tekening kan niet op een 3D-zicht worden gemaat.
        /// </summary>
        public static string ErrCantPlaceAnnotationOn3DView {
            get {
                return ResourceManager.GetString("ErrCantPlaceAnnotationOn3DView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kan elementen eigenschappen niet plaatsen.
        /// </summary>
        public static string ErrCantPlaceSelection {
            get {
                return ResourceManager.GetString("ErrCantPlaceSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wijzigen content mislukt.
        ///.
        /// </summary>
        public static string errChangeContentFailed {
            get {
                return ResourceManager.GetString("errChangeContentFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copieren naar klembord mislukt.
        ///.
        /// </summary>
        public static string errCopyToClipboardFailed {
            get {
                return ResourceManager.GetString("errCopyToClipboardFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fout bij het aanmaken van het type. Foutmelding: .
        /// </summary>
        public static string ErrCreatingSolution {
            get {
                return ResourceManager.GetString("ErrCreatingSolution", resourceCulture);
            }
        }
    }
}
