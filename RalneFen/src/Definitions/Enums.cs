/*
 * Declares the enumerations shared by the definitions: log levels, parameter error codes, binding
 * categories, documentation parameter and procedure kinds, element selection kinds, projection
 * directions, filter positions, part types and facet types. Several enums give one value more than
 * one name, so the stored numbers stay fixed while callers use their own names. A member without
 * an explicit value takes the previous value plus one, so declaration order is part of each stored
 * number.
 */
using System;

namespace RalneFen.Definitions
{
    public enum ELogType
    {
        Error = 0,
        Info = 1,
        Debug = 2
    }

    /// <summary>
    /// Missing, ParameterGroup and InvalidOperation follow OTHER, giving 4, 5 and 6.
    /// </summary>
    public enum EnumParameterError
    {
        FILENOTFOUND = 0,
        GROUPNOTFOUND = 1,
        PARAMETERNOTFOUND = 2,
        OTHER = 3,
        Missing,
        ParameterGroup,
        InvalidOperation
    }

    /// <summary>
    /// No member is 0, so a default AddonRequirement field holds an unnamed value.
    /// </summary>
    public enum AddonRequirement
    {
        Optional = 1,
        Required,
    }

    public enum BindCategory {
        ALL = 0,
        SHEET,
        PROJECTINFO,
        ALLFAMILIES,
        Project,
        AllCategories,
        OnlyDataStorage,
        OnlyProjectInformation
    }

    /// <summary>
    /// Delimiter is -1 and FreeText 0; the rest count up from 1, so ProjectParameter is 2 and Space
    /// is 17.
    /// </summary>
    public enum DocumentationParameterType
    {
        Delimiter = -1,
        FreeText = 0,
        ProjectInformationParameter,
        ProjectParameter,
        ViewParameter,
        DocumentationParameter,
        FamilyParameter,
        LevelParameter,
        SheetParameter,
        CircuitParameter,
        CategoryParameter,
        Attribute,
        DocumentInfoParameter,
        ElementBuiltInParameter,
        ElementParameter,
        LevelBuiltInParameter,
        ProjectInfoParameter,
        Separator,
        Space
    }

    /// <summary>
    /// Elements starts at 1 and the rest run to NewViewOnCurrentDocument at 9, leaving 0 unnamed,
    /// so a default value is neither Invalid nor a procedure.
    /// </summary>
    public enum DocumentationProcedureType {
        Invalid = -1,
        Elements = 1,
        SelectLevels,
        SpecifiedLevels,
        DependentViews,
        Accessibility,
        Exterior,
        LandscapeGarden,
        UCC,
        NewViewOnCurrentDocument
    }

    /// <summary>
    /// Values are grouped in ranges of hundreds, such as 301 and 302 for RevitAssembly and
    /// RevitGroup and 501 to 504 for the group variants.
    /// </summary>
    public enum DocumentationElementType
    {
        Invalid = -1,
        RevitElements = 101,
        RevitAssembly = 301,
        RevitGroup = 302,
        RalneFenGroup = 501,
        RalneFenGroupDetailOnly = 502,
        RalneFenGroupPrimaryOnly = 503,
        RalneFenGroupDetail = 504,
        RevitProject = 701,
        RevitProjectDependencies = 702,
        RevitScopeBox = 721,
        RevitScopeBoxDependencies = 722,
        RevitSpaces = 750,
        RalneFenProjectGroup = 901,
        RalneFenProjectGroupDependencies = 902,
        // The view repository's (Galritra.Revit) element kinds, numbered on from 1001.
        Assemblies = 1001,
        /// <summary>
        /// From here each member is the previous value plus one, so SingleElements is 1023 and
        /// Spaces_ScopeBox 1026; inserting or reordering a member shifts the number of every member
        /// after it.
        /// </summary>
        AssembliesAndGroupTypes,
        AssembliesPerProject,
        AssemblyTypes,
        CategoriesPerAssembly,
        CategoriesPerGroup,
        CategoriesPerLevel,
        CategoriesPerView,
        CategoryTypesPerCategory,
        CurrentProject,
        ElementTypes,
        ElementsPerView,
        GroupType,
        Groups,
        Levels,
        ProjectInformation_Level,
        ProjectInformation_Project,
        RevisionSchedule,
        Rooms,
        ScheduleView,
        Sheets,
        SheetsAndGroupedSheets,
        SingleElements,
        Spaces,
        Spaces_Level,
        Spaces_ScopeBox,
        // The sheet repository's names for the same selections.
        ElementsSingle = SingleElements,
        ElementsPerProject = CurrentProject
    }

    /// <summary>
    /// Grouped by hundreds: ThreeD 100, Front to SideR 101 to 104, the cuts 201 to 204, CutD and
    /// Top 301 and 302, CutU and Bottom 401 and 402.
    /// </summary>
    public enum Projections
    {
        Invalid = -1,
        Placeholder = 10,
        MultiPlaceHolder = 20,
        WallPlaceHolder = 30,
        ThreeD = 100,
        Front,
        Back,
        SideL,
        SideR,
        CutF = 201,
        CutB,
        CutL,
        CutR,
        CutD = 301,
        Top,
        CutU = 401,
        Bottom,
        None = 900,
        // Names the view repository (Galritra.Revit) uses; the aliases keep the stored values above.
        Elevation_Front = Front, ElevationFront = Front,
        Elevation_Back = Back, ElevationBack = Back,
        Left = SideL, Elevation_Left = SideL, ElevationLeft = SideL,
        Right = SideR, Elevation_Right = SideR, ElevationRight = SideR,
        Section_Front = CutF, SectionFront = CutF,
        Section_Back = CutB, SectionBack = CutB,
        Section_Left = CutL, SectionLeft = CutL,
        Section_Right = CutR, SectionRight = CutR,
        Plan_CutDown = CutD, CutDownCut = CutD,
        Plan_TopDown = Top, TopDown = Top,
        Plan_CutUp = CutU, CutUpCut = CutU,
        Plan_BottomUp = Bottom, BottomUp = Bottom,
        Isometric_View = ThreeD, ThreeDimensional = ThreeD, Twee3D = ThreeD,
        FloorPlaceholder = Placeholder,
        MultiFloorPlaceholder = MultiPlaceHolder,
        /// <summary>
        /// The explicit 501 matters: after MultiFloorPlaceholder, which is 20, an implicit value
        /// would be 21; the members after run on to RightFrontUp at 508.
        /// </summary>
        Plan = 501,
        Horizontal,
        Level,
        FrontLeftUp,
        FrontRightDown,
        FrontRightUp,
        LeftBackUp,
        RightFrontUp
    }

    /// <summary>
    /// Uses 0 and 1 for names that are 301 and 302 in Projections, so a numeric cast does not map
    /// one enum onto the other.
    /// </summary>
    public enum PlafondLevel
    {
        CutD = 0,
        Top = 1
    }

    /// <summary>
    /// Same pattern: CutU is 0 and Bottom 1, while the Projections members with these names are 401
    /// and 402.
    /// </summary>
    public enum PlattegrondLevel {
        CutU = 0,
        Bottom = 1
    }

    /// <summary>
    /// Ordered by value rather than declaration: First 10, Second 20, Replace 50, Last 90.
    /// </summary>
    public enum FilterPosition {
        First = 10,
        Last = 90,
        Replace = 50,
        Second = 20
    }

    /// <summary>
    /// Values have gaps: implicit members follow the last explicit one, so Opwekker is 11, Radiator
    /// is set to 13 and 12 has no name; Enum.IsDefined tells a named value from a gap.
    /// </summary>
    public enum FLPartType {
        Undefined = -1,
        T_stuk = 1,
        Bocht,
        Verloop,
        Pomp,
        Afsluiter,
        Eindkap,
        Vormverloop,
        Rechtekoppeling,
        Kruising,
        Afscheiders,
        Opwekker,
        Radiator = 13,
        Expansievat = 15,
        Luchtbehandeling,
        Eindcomponent,
        Ontstopping,
        Dubbelverloop,
        Overigen,
        Sifon,
        Bediening = 23,
        Compensator = 25,
        Filter,
        Flens,
        Meters,
        ReduceerenVeiligheid,
        Klep = 33,
        Trillingsdemper,
        Verwarmingsapparaat,
        Koelapparaat = 37,
        Vat,
        Drukverhoging,
        Kijk_enpeilglazen,
        Condenspot,
        Bevochtiger,
        Kast,
        Sprongstuk,
        Demper,
        Aftakking = 47,
        Splitsing,
        Leidingwerk,
        Kanaal,
        Goot,
        Rooster,
        LepeHoek = 54,
        Instortpot,
        Radiatoraansluitset,
        Lozingstoestellen = 58,
        Tappunten,
        Label,
        Muurplaat = 65,
        Leidingannotaties = 67,
        Schakelaars,
        Afnamepunt,
        Begincomponent,
        Transport = 72,
        Aarding,
        Voeding,
        Gebouwbeheer,
        Verlichting,
        Aansluitpunt,
        WCD230V,
        Communicatiecomponent,
        Kasten = 81,
        Signalering_E,
        Sparing,
        Ruimtecomponent,
        LBKComponent,
        Inspectie = 87,
        Symbool = 89,
        Signalering = 91,
        Brandbestrijdingsaccesoires,
        Dozen,
        Condensoren,
        Compressoren,
        Rookgasafvoer,
        WCD400V,
        Communicatiecoordinatie,
        Overdrachtunit = 101,
        Sanitairaccessoires = 102,
        Doseren = 108,
        Ondersteuningen,
        Warmtewisselaar,
        Expansiehulpstuk,
        Kabelannotaties = 114,
        Bouwelementen,
        Invoeren = 117,
        Ventilatoren,
        Luchtunits = 120,
        Instelbarekoppeling = 139,
        Afdichtingen = 141,
        Beugel,
        Volumeunit = 143,
        VerdelerVerzamelaar = 149,
        E_schemasymbolen = 150,
        Regelaars = 151,
        Ventilatiekap_voor_dakopstand = 152
    }

    /// <summary>
    /// Value is 0 and Range 1, so an unset field reads as Value.
    /// </summary>
    public enum FacetTypeCLAB {
        Value,
        Range
    }

}
