// Stand-in for the Revit API (RevitAPI.dll): enums the parts name. Category values are the stand-in's own
// (the parts only convert between a category and its id, both of which come from here).
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds only these categories, and their numbers are not Revit's, so a category id number
    /// taken from a Revit model can name another member here or none at all.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Areas = -2000001,
        OST_Assemblies = -2000002,
        OST_CableTray = -2000003,
        OST_CableTrayFitting = -2000004,
        OST_CommunicationDevices = -2000005,
        OST_Conduit = -2000006,
        OST_ConduitFitting = -2000007,
        OST_DataDevices = -2000008,
        OST_DuctAccessory = -2000009,
        OST_DuctCurves = -2000010,
        OST_DuctFitting = -2000011,
        OST_DuctSystem = -2000012,
        OST_DuctTerminal = -2000013,
        OST_ElectricalCircuit = -2000014,
        OST_ElectricalEquipment = -2000015,
        OST_ElectricalFixtures = -2000016,
        OST_FireAlarmDevices = -2000017,
        OST_FlexDuctCurves = -2000018,
        OST_FlexPipeCurves = -2000019,
        OST_GenericAnnotation = -2000020,
        OST_GenericModel = -2000021,
        OST_IOSModelGroups = -2000022,
        OST_Levels = -2000023,
        OST_LightingDevices = -2000024,
        OST_LightingFixtures = -2000025,
        OST_MEPSpaces = -2000026,
        OST_Materials = -2000027,
        OST_MechanicalEquipment = -2000028,
        OST_MultiCategoryTags = -2000029,
        OST_NurseCallDevices = -2000030,
        OST_PipeAccessory = -2000031,
        OST_PipeCurves = -2000032,
        OST_PipeFitting = -2000033,
        OST_PipingSystem = -2000034,
        OST_PlaceHolderDucts = -2000035,
        OST_PlaceHolderPipes = -2000036,
        OST_PlumbingFixtures = -2000037,
        OST_ProjectInformation = -2000038,
        OST_Rooms = -2000039,
        OST_RvtLinks = -2000040,
        OST_SectionBox = -2000041,
        OST_SecurityDevices = -2000042,
        OST_Sheets = -2000043,
        OST_Sprinklers = -2000044,
        OST_StructuralColumns = -2000045,
        OST_StructuralFoundation = -2000046,
        OST_TitleBlocks = -2000047,
        OST_Views = -2000048,
        OST_VolumeOfInterest = -2000049,
    }

    /// <summary>Numbers as RalneFen's TMRoutingPreferenceRuleGroupType, which RalneFen.RevitLayer casts to this.</summary>
    public enum RoutingPreferenceRuleGroupType
    {
        Undefined = -1,
        Segments = 0,
        Elbows = 1,
        Junctions = 2,
        Crosses = 3,
        Transitions = 4,
        Unions = 5,
        TransitionsRectangularToRound = 6,
        TransitionsRectangularToOval = 7,
        TransitionsOvalToRound = 8,
    }

    public enum StorageType
    {
        None = 0,
        Integer = 1,
        Double = 2,
        String = 3,
        ElementId = 4,
    }
}
