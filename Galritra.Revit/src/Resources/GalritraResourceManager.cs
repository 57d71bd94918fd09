/*
 * Maps fixed text keys to the English captions and progress texts that the repositories show. A
 * caller passes a key to GetResourceString, which looks it up in one static dictionary built when
 * the type is first used. The Language property is stored but the lookup never reads it, so every
 * culture gets the same English text. A key that is not in the table comes back as an empty
 * string, not as an error.
 */
using System.Collections.Generic;

namespace Galritra.Revit.Resources
{
    /// <summary>
    /// The repositories' display texts: tree captions, projection names, parameter captions and progress
    /// texts. No resource file ships with this assembly, so the texts are the ones the callers show
    /// (node names, dictionary keys and projections they label).
    /// </summary>
    public static class GalritraResourceManager
    {
        /// <summary>
        /// Built once by the type initializer and only read after that. Keys are compared with the
        /// default ordinal, case-sensitive string comparer, so "tnlevels" does not find "TNLevels".
        /// If a key is listed twice here, Add throws when the type is first touched. That surfaces
        /// as a TypeInitializationException on every member of the class, so each new entry needs a
        /// key that is not already present.
        /// </summary>
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "PreparingSheetData", "Preparing sheet data" },
            { "CreatingSheets", "Creating sheets" },
            { "CreatingViews", "Creating views" },
            { "NonePlaceHolder", "<None>" },
            { "TNLevels", "Levels" },
            { "TNViews", "Views" },
            { "DTRevitAssemblies", "Assemblies" },
            { "DTRevitElements", "Revit elements" },
            { "DTRevitGroups", "Revit groups" },
            { "DTRevitProject", "Revit project" },
            { "DTRevitProjectDependencies", "Revit project dependencies" },
            { "DTRevitScopebox", "Revit scope box" },
            { "DTRevitScopeboxDependencies", "Revit scope box dependencies" },
            { "DTRevitSpaces", "Revit spaces" },
            { "DTRevitRooms", "Revit rooms" },
            { "DTRalneFenGroup", "RalneFen group" },
            { "DTRalneFenGroupDetail", "RalneFen group detail" },
            { "DTRalneFenGroupDetailOnly", "RalneFen group detail only" },
            { "DTRalneFenGroupPrimary", "RalneFen group primary" },
            { "DTRalneFenProjectGroup", "RalneFen project group" },
            { "DTRalneFenProjectGroupDependencies", "RalneFen project group dependencies" },
            { "PRFloorPlan", "Floor plan" },
            { "PRCeilingPlan", "Ceiling plan" },
            { "PRStructuralPlan", "Structural plan" },
            { "PRElevations", "Elevations" },
            { "PRSection", "Section" },
            { "PR3DViews", "3D views" },
            { "PR3D", "3D" },
            { "PRDetailedPlanViews", "Detailed plan views" },
            { "PRDetailedCeilingPlan", "Detailed ceiling plan" },
            { "PRDetailedElevations", "Detailed elevations" },
            { "PRDetailedSection", "Detailed section" },
            { "PRCutDown", "Cut down" },
            { "PRCutUp", "Cut up" },
            { "PRTopDown", "Top down" },
            { "PRBottomUp", "Bottom up" },
            { "PRElevationFront", "Elevation front" },
            { "PRElevationBack", "Elevation back" },
            { "PRElevationLeft", "Elevation left" },
            { "PRElevationRight", "Elevation right" },
            { "PRSectionFront", "Section front" },
            { "PRSectionBack", "Section back" },
            { "PRSectionLeft", "Section left" },
            { "PRSectionRight", "Section right" },
            { "FloorPlaceholder", "Floor plan placeholder" },
            { "MultiFloorPlaceholder", "Multiple floor plans placeholder" },
            { "CeilingPlaceholder", "Ceiling plan placeholder" },
            { "StructuralPlaceholder", "Structural plan placeholder" },
            { "SectionPlaceholder", "Section placeholder" },
            { "DPProjectionName", "Projection name" },
            { "DPElementName", "Element name" },
            { "DPViewTemplateName", "View template name" },
            { "SPSheetName", "Sheet name" },
            { "SPElementName", "Element name" },
            { "FPFamilyCategory", "Family category" },
            { "FPFamilyName", "Family name" },
            { "FPFamilyType", "Family type" },
            { "FPMark", "Mark" },
            { "FPTypeMark", "Type mark" },
            { "FPManufacturer", "Manufacturer" },
            { "FPTypeComments", "Type comments" },
            { "FPComments", "Comments" },
            { "FPDescription", "Description" },
            { "FPKeynote", "Keynote" },
            { "FPAssemblyCode", "Assembly code" },
            { "FPAssemblyDescription", "Assembly description" },
            { "FPURL", "URL" },
            { "FPCost", "Cost" },
            { "FPModel", "Model" },
        };

        /// <summary>
        /// The culture name the texts are asked in; the repositories set it from their language argument.
        /// Only the English texts ship.
        /// </summary>
        public static string Language { get; set; } = "en-US";

        /// <summary>
        /// The text for the key; an unknown key gives an empty string, as the general resource manager does.
        /// </summary>
        public static string GetResourceString(string key)
        {
            // TryGetValue sets text only on a hit, and a miss returns the empty string. A caller
            // therefore cannot tell an unknown key from an entry whose text is empty: "PR3D" gives
            // "3D", while "PR4D" gives "". A null key is not handled here, and the dictionary
            // throws ArgumentNullException for it.
            return Texts.TryGetValue(key, out var text) ? text : string.Empty;
        }
    }
}
